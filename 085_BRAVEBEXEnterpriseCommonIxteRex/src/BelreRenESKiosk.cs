/*
 * Stores a kiosk's settings in the base object's named value slots and, on deletion, takes its
 * child schedule and clearance maps with it. Each typed property reads a slot by name and turns an
 * unset slot into a sentinel: int.MinValue for IDs and indexes, Guid.Empty for GUIDs, an empty
 * string for text and false for flags. Delete queries three child map types by KioskObjectID,
 * marks each hit for deletion and adds it to this kiosk's Container before the base deletion runs.
 * ObjectAuditInfo converts ID values in change events to names before the base builds the audit
 * data.
 */
using System;
using System.Collections;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;

using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// The four LookUpID attributes pair ID properties with the types they refer to:
    /// ElevatorObjectID with Elevator, DefaultLandingMatrixID with DefaultLandingMatrix, and both
    /// FolderID and LandingObjectID with Landing.
    /// </summary>
    [LookUpID(typeof(BRAVEBEX.Enterprise.Common.ElevatorObjects.Elevator), "GUID", "ElevatorObjectID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(DefaultLandingMatrix), "GUID", "DefaultLandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(Landing), "GUID", "FolderID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(Landing), "GUID", "LandingObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class BelreRenESKiosk : Kiosk
    {
        #region Public Properties
        /// <summary>
        /// Returns int.MinValue when the slot is unset, so callers must treat that value, not 0, as
        /// no index; a stored value that is not a boxed int makes the cast throw.
        /// </summary>
        public override int KioskIndex
        {
            get
            {
                object objectValue = this["KioskIndex"];
                if (objectValue == null)
                    return int.MinValue;

                return (int)objectValue;
            }
            set
            {
                this["KioskIndex"] = value;
            }
        }

        /// <summary>
        /// Guid.Empty stands for an unset elevator; the elevator's integer key is kept separately
        /// in ElevatorObjectID, and setting one of the pair does not update the other.
        /// </summary>
        public override Guid ElevatorGUID
        {
            get
            {
                object objectValue = this["ElevatorGUID"];
                if (objectValue == null)
                    return Guid.Empty;

                return (Guid)objectValue;
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }

        public override int ElevatorObjectID
        {
            get
            {
                object objectValue = this["ElevatorObjectID"];
                if (objectValue == null)
                    return int.MinValue;

                return (int)objectValue;
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }

        /// <summary>
        /// LandingGUID and LandingObjectID are stored independently in the same way as the elevator
        /// pair above.
        /// </summary>
        public override Guid LandingGUID
        {
            get
            {
                object objectValue = this["LandingGUID"];
                if (objectValue == null)
                    return Guid.Empty;

                return (Guid)objectValue;
            }
            set
            {
                this["LandingGUID"] = value;
            }
        }

        public override int LandingObjectID
        {
            get
            {
                object objectValue = this["LandingObjectID"];
                if (objectValue == null)
                    return int.MinValue;

                return (int)objectValue;
            }
            set
            {
                this["LandingObjectID"] = value;
            }
        }

        /// <summary>
        /// A new kiosk with no matrix assigned reads int.MinValue here, not 0, so a check for a
        /// missing matrix must compare against int.MinValue.
        /// </summary>
        public override int DefaultLandingMatrixID
        {
            get
            {
                object objectValue = this["DefaultLandingMatrixID"];
                if (objectValue == null)
                    return int.MinValue;

                return (int)objectValue;
            }
            set
            {
                this["DefaultLandingMatrixID"] = value;
            }
        }

        public override int DoorID
        {
            get
            {
                object objectValue = this["DoorID"];
                if (objectValue == null)
                    return int.MinValue;

                return (int)objectValue;
            }
            set
            {
                this["DoorID"] = value;
            }
        }

        /// <summary>
        /// Paired by a LookUpID attribute with Landing, whereas the default landing matrix class
        /// pairs its FolderID with HardwareFolder.
        /// </summary>
        public override int FolderID
        {
            get
            {
                object objectValue = this["FolderID"];
                if (objectValue == null)
                    return int.MinValue;

                return (int)objectValue;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// GUID, ObjectID, CommunicationStatus and PartitionID add no behaviour of their own and
        /// pass straight through to the base class.
        /// </summary>
        public override System.Guid GUID
        {
            set
            {
                base.GUID = value;
            }
            get
            {
                return base.GUID;
            }
        }

        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Name and Description read as an empty string when the slot is unset, so callers never
        /// receive null from these getters.
        /// </summary>
        public override string Name
        {
            get
            {
                object objectValue = this["Name"];
                if (objectValue == null)
                    return string.Empty;

                return (string)objectValue;
            }
            set
            {
                this["Name"] = value;
            }
        }

        public override string Description
        {
            get
            {
                object objectValue = this["Description"];
                if (objectValue == null)
                    return string.Empty;

                return (string)objectValue;
            }
            set
            {
                this["Description"] = value;
            }
        }

        public override CommunicationStateEnum CommunicationStatus
        {
            set
            {
                base.CommunicationStatus = value;
            }
            get
            {
                return base.CommunicationStatus;
            }
        }

        public override int PartitionID
        {
            set
            {
                base.PartitionID = value;
            }
            get
            {
                return base.PartitionID;
            }
        }

        /// <summary>
        /// DeviceGUID follows the same Guid.Empty sentinel for an unset slot.
        /// </summary>
        public override System.Guid DeviceGUID
        {
            get
            {
                object objectValue = this["DeviceGUID"];
                if (objectValue == null)
                    return Guid.Empty;

                return (Guid)objectValue;
            }
            set
            {
                this["DeviceGUID"] = value;
            }
        }

        public override bool Enabled
        {
            set
            {
                this["Enabled"] = true;
            }
            // Reads false when the slot is unset.
            get
            {
                object objectValue = this["Enabled"];
                if (objectValue == null)
                    return false;

                return (bool)objectValue;
            }
        }

        /// <summary>
        /// Template defaults to false when unset, the same value as a stored false.
        /// </summary>
        public override bool Template
        {
            get
            {
                object objectValue = this["Template"];
                if (objectValue == null)
                    return false;

                return (bool)objectValue;
            }
            set
            {
                this["Template"] = value;
            }
        }
        #endregion

        /// <summary>
        /// Override Delete method to allow deletion of TKDecClearanceMapObject object since 
        /// the following have a parent/child relationship
        /// Elevator/Kiosk/DecClearanceMap/TKDecClearanceMapObject
        /// </summary>
        protected override void Delete()
        {
            // Child maps are marked and added to this kiosk's container before base.Delete runs,
            // so they are deleted together with the kiosk rather than left pointing at a removed
            // KioskObjectID.
            // Deleting LandingMatrixScheduleMap objects.
            String queryString = "KioskObjectID = ?";
            // The same parameter array serves the first two queries; the third query builds its
            // own array holding the same ObjectID.
            Object[] parameterValues = { this.ObjectID };
            // Finds every LandingMatrixScheduleMap whose KioskObjectID equals this kiosk's
            // ObjectID, supplied through the ? placeholder.
            DataServiceCollection myQueryCollection = ClientServerConnection.Instance.FindCollection(typeof(LandingMatrixScheduleMap),
                queryString, parameterValues) as DataServiceCollection;
            // Set before the loop because it governs how the collection behaves while it is
            // enumerated; each item is then added to Container explicitly inside the loop.
            myQueryCollection.LoadContainerOnEnumeration = false;
            foreach (IDataServiceObject dso in myQueryCollection)
            {
                dso.MarkForDeletion = true;
                Container.Add(dso);
            }
            // Only the query collection is disposed; the maps it returned were added to Container
            // and remain in use there.
            myQueryCollection.Dispose();

            // Deleting DECOperationModeScheduleMapObject objects.
            DataServiceCollection myDecMapCollection = ClientServerConnection.Instance.FindCollection(
                typeof(BRAVEBEX.Enterprise.Common.IxteRex.Objects.DecOperationModeScheduleMap), queryString, parameterValues) as DataServiceCollection;
            // A null result from the as cast skips the DecOperationModeScheduleMap step, and the
            // clearance step and base deletion still run.
            if (myDecMapCollection != null)
            {
                myDecMapCollection.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject dso in myDecMapCollection)
                {
                    dso.MarkForDeletion = true;
                    Container.Add(dso);
                }
                myDecMapCollection.Dispose();
            }


            // Finds clearance maps tied to this kiosk by the same KioskObjectID filter; items are
            // enumerated as DataServiceObject, so foreach casts each one to that class.
            DataServiceCollection altCollection = ClientServerConnection.Instance.FindCollection(
                typeof(BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKDecClearanceMapObject), queryString,
                new Object[] { this.ObjectID }) as DataServiceCollection;
            // A null or empty result skips this step entirely.
            if ((null != altCollection) && (altCollection.Count > 0))
            {
                foreach (DataServiceObject alt in altCollection)
                {
                    alt.MarkForDeletion = true;
                    this.Container.Add(alt);
                }
                altCollection.Dispose();
            }
            // Any exception from the queries or from base.Delete is passed on to the caller.
            base.Delete();
        }

        /// <summary>
        /// This method constructs the data used for audit messages related to the 
        /// BelreRenESKiosk class.
        /// </summary>
        /// <param name="messageType">The type of audit message to be generated.</param>
        /// <param name="args">Audit event args<see cref="LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs"/>.</param>
        /// <param name="noAuditDetailList">Event tag categories with no audit detail <see cref="System.Collections.Hashtable"/>.</param>
        /// <param name="auditProperties">The properties <see cref="System.Collections.Hashtable"/> that are audited.</param>
        /// <param name="enableFieldAudit">Flag indicating if field audit is enabled.</param>
        /// <param name="enableNoDetailAudit">Flag indicating if no detail audit is enabled.</param>
        /// <param name="reserved">This parameter is reserved for future use and this value will always be null.</param>
        /// <returns>An object array containing the data used for constructing an audit message.</returns>
        protected override object[] ObjectAuditInfo(string messageType,
                                                    PropertyChangedEventArgs[] args,
                                                    Hashtable noAuditDetailList,
                                                    Hashtable auditProperties,
                                                    bool enableFieldAudit,
                                                    bool enableNoDetailAudit,
                                                    object reserved)
        {
            // Names are substituted only for field audits of ObjectChanged messages with both args
            // and auditProperties present; because && short-circuits, messageType is dereferenced
            // only when enableFieldAudit is true and must then be non-null.
            if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null
                && auditProperties != null)
            {
                // args is passed by ref, so ConvertIdsToNames may replace the array, and the
                // replaced array is what the base call below receives.
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }

            // Every path ends here, so other message types, or a disabled field audit, reach the
            // base with args unchanged.
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList,
                                        auditProperties, enableFieldAudit,
                                        enableNoDetailAudit, reserved);
        }
    }
}
