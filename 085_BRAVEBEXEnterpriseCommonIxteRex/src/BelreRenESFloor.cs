/*
 * Specializes Landing as a floor of an elevator, with properties that read named values through
 * the object's indexer and fall back to fixed values when null. Its Delete override first looks up
 * kiosks whose LandingGUID, and action items whose DeviceGUID, equal this floor's GUID. It deletes
 * each one through its own server call, then runs base.Delete. The elevator's Delete gathers its
 * dependents into the Container, but these removals are issued one by one before the floor itself
 * is deleted.
 */
using System;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// Floor object
    /// </summary>
    [LookUpID(typeof(ElevatorObjects.Elevator), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(ElevatorObjects.Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class BelreRenESFloor : Landing
    {
        #region Standard Properties
        /// <summary>
        /// ElevatorGUID value for saving to the database.
        /// </summary>
        public override Guid ElevatorGUID
        {
            get
            {
                object retval = this["ElevatorGUID"];
                if (retval != null)
                {
                    return ((Guid)retval);
                }
                return new Guid("00000000000000000000000000000000");
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }

        /// <summary>
        /// ElevatorObjectID value for saving to the database.
        /// </summary>
        public override int ElevatorObjectID
        {
            get
            {
                object retval = this["ElevatorObjectID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                // Int32.MinValue marks an unset elevator ID, as in the elevator and matrix
                // classes.
                return Int32.MinValue;
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }

        /// <summary>
        /// LandingIndex value for saving to the database.
        /// </summary>
        public override int LandingIndex
        {
            get
            {
                object retval = this["LandingIndex"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                // An unset landing index reads as Int32.MinValue, so it can be told apart from a
                // stored index of 0.
                return Int32.MinValue;
            }
            set
            {
                this["LandingIndex"] = value;
            }
        }
        /// <summary>
        /// FolderID value for saving to the database.
        /// </summary>
        public override int FolderID
        {
            get
            {
                object retval = this["FolderID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                return Int32.MinValue;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Description property
        /// </summary>
        public override string Description
        {
            get
            {
                object retval = this["Description"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["Description"] = value;
            }
        }
        /// <summary>
        /// GUID
        /// </summary>
        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// ObjectID
        /// </summary>
        public override int ObjectID { get { return base.ObjectID; } }
        /// <summary>
        /// Gets or sets the FloorStatus database property.
        /// </summary>
        /// <value>The floor status.</value>
        public override ElevatorObjects.FloorStatus FloorStatus
        {
            // Passes straight to the base property, with no storage name or fallback of its own.
            get { return (base.FloorStatus); }
            set { base.FloorStatus = value; }
        }

        /// <summary>
        /// Get/Set the Name property
        /// </summary>
        public override string Name
        {
            get
            {
                object retval = this["Name"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        ///  Partition.
        /// </summary>
        /// <value>The partition ID.</value>
        public override Int32 PartitionID
        {
            get
            {
                // The matrix's PartitionID defers to the base, but this override reads the
                // PartitionID value itself and returns Int32.MinValue when it is unset.
                object retval = this["PartitionID"];
                if (retval != null)
                {
                    return ((Int32)retval);
                }
                return Int32.MinValue;
            }
            set
            {
                this["PartitionID"] = value;
            }
        }

        /// <summary>
        /// True for Template.
        /// </summary>
        public override bool Template
        {
            get
            {
                object retval = this["Template"];
                if (retval != null)
                {
                    return ((bool)retval);
                }
                // A floor with no stored Template flag reads as false.
                return false;
            }
            set
            {
                this["Template"] = value;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Deletes objects that are related to a floor when it is deleted.
        /// </summary>
        protected override void Delete()
        {
            // Kiosks are tied to a floor through their LandingGUID.
            string filter = "LandingGUID = ?";
            // This array holds the floor's GUID and serves both queries below: first against
            // LandingGUID, then against DeviceGUID.
            object[] paramList = { base.GUID };

            DataServiceCollection kioskList = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(Kiosk), filter, paramList) as DataServiceCollection;
            foreach (IDataServiceObject kiosk in kioskList)
            {
                 // Each kiosk is deleted at once by its ObjectKey through the shared connection.
                 // An exception here ends Delete with the kiosks already processed deleted and
                 // base.Delete not called.
                 LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.DeleteObject(kiosk.ObjectKey);
            }
            kioskList.Dispose();

            // Only the filter text changes. The floor GUID parameter stays, so this matches action
            // items whose DeviceGUID is this floor's GUID.
            filter = "DeviceGUID = ?";
            DataServiceCollection actions = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                    typeof(BelreRenActionItems), filter, paramList) as DataServiceCollection;
            foreach (IDataServiceObject dso in actions)
            {
                // Each matching action item is removed by its ObjectKey in its own server call.
                LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.DeleteObject(dso.ObjectKey);
            }
            actions.Dispose();
            // The floor itself goes last, once both kinds of dependent have been deleted.
            base.Delete();
        }

        #endregion
    }
}
