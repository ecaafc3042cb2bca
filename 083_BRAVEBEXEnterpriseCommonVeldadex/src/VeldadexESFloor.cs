/*
 * Represents a Veldadex landing whose properties are mostly kept in the object's string-keyed
 * indexer. An absent entry reads as int.MinValue, false, an empty string or a fixed Guid,
 * depending on the property. FloorStatus, GUID and ObjectID defer to the base Landing. Deleting a
 * landing first removes every Kiosk record whose LandingGUID matches this GUID, then every
 * VeldadexElevatorActionItems record whose DeviceGUID matches it, and only then calls base.Delete.
 * All lookups and deletions go through the shared ClientServerConnection instance.
 */
#region Usings

using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;

#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
    /// <summary>
    /// This is a Veldadex landing. Deleting it also removes every record that references its GUID.
    /// </summary>
    public class VeldadexESFloor : Landing
    {
        #region Properties

        public override Guid ElevatorGUID
        {
            get
            {
                // A null entry returns the Guid parsed from the literal. A non-null entry must be
                // a boxed Guid, or the cast throws.
                var value = this["ElevatorGUID"];

                if (value == null)
                    return new Guid("00000000000000000000000000000000");
                else
                    return (Guid)value;
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }
        public override int LandingIndex
        {
            get
            {
                // int.MinValue is the unset value, so a stored index of int.MinValue cannot be
                // told apart from an unset one.
                var value = this["LandingIndex"];

                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["LandingIndex"] = value;
            }
        }
        public override int ElevatorObjectID
        {
            get
            {
                var value = this["ElevatorObjectID"];

                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }
        /// <summary>
        /// FloorStatus is not kept in the indexer; both of its accessors defer to the base Landing.
        /// </summary>
        public override BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus FloorStatus
        {
            get
            {
                return base.FloorStatus;
            }
            set
            {
                base.FloorStatus = value;
            }
        }
        public override int FolderID
        {
            get
            {
                var value = this["FolderID"];

                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        public override string Description
        {
            get
            {
                var value = this["Description"];

                if (value == null)
                    return "";
                else
                    return (string)value;
            }
            set
            {
                this["Description"] = value;
            }
        }

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// There is no setter, so ObjectID is read-only through this type.
        /// </summary>
        public override int ObjectID
        {
            get { return base.ObjectID; }
        }

        public override string Name
        {
            get
            {
                var value = this["Name"];

                if (value == null)
                    return "";
                else
                    return (string)value;
            }
            set
            {
                this["Name"] = value;
            }
        }

        public override int PartitionID
        {
            get
            {
                var value = this["PartitionID"];

                if (value == null)
                    return int.MinValue;
                else
                    return (int)value;
            }
            set
            {
                this["PartitionID"] = value;
            }
        }
        
        /// <summary>
        /// Template reads as false when unset, so only an explicitly stored true marks the landing
        /// as a template.
        /// </summary>
        public override bool Template
        {
            get
            {
                var value = this["Template"];

                if (value == null)
                    return false;
                else
                    return (bool)value;
            }
            set
            {
                this["Template"] = value;
            }
        }
        #endregion

        #region Methods
        protected override void Delete()
        {
            //First Delete CallSecurity Landing
            const string whereLanding = "LandingGUID = ?";
            // Kiosks are matched by this landing's GUID, not by its ObjectID.
            object[] valuesLanding = { GUID };
            DataServiceCollection landingList =
                ClientServerConnection.Instance.FindCollection(typeof(Kiosk), whereLanding, valuesLanding) as
                DataServiceCollection;

            // Each match is deleted by its ObjectKey, one call per record. An empty result deletes
            // nothing.
            foreach (IDataServiceObject current in landingList)
            {
                ClientServerConnection.Instance.DeleteObject(current.ObjectKey);
            }

            landingList.Dispose();

            //Delete if present object reference persent in VeldadexElevatorActionItems table.
            const string whereLandingKioskMap = "DeviceGUID = ?";
            // The action items are matched on DeviceGUID using the same GUID as the kiosks, so
            // items recorded against this landing as a device are removed.
            object[] valuesLandingKioskMap = {GUID};
            DataServiceCollection landingKioskMapList =
                ClientServerConnection.Instance.FindCollection(typeof(VeldadexElevatorActionItems), whereLandingKioskMap, valuesLandingKioskMap) as
                DataServiceCollection;

            foreach (IDataServiceObject current in landingKioskMapList)
            {
                ClientServerConnection.Instance.DeleteObject(current.ObjectKey);
            }

            // Each collection is disposed once its delete loop has finished.
            landingKioskMapList.Dispose();

            
            // The landing itself is deleted last, after both dependent sets have been removed.
            base.Delete();
        }
        #endregion
    }
}
