using System;
using System.Collections;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using ElevatorObjects = BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// The importable lookups let an import give the matrix and schedule by name; the GUID lookups
    /// are used only for export and audit.
    /// </summary>
    [LookUpID(typeof(ElevatorObjects.DefaultLandingMatrix), "GUID", "LandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(BelreRenESDefaultLandingMatrix), "LandingMatrixName", "LandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(TimeSpec), "ScheduleName", "ScheduleID", "ObjectID", "Name")]
    [LookUpID(typeof(ElevatorObjects.Kiosk), "GUID", "KioskObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class BelreRenESLandingMatrixScheduleMap : ElevatorObjects.LandingMatrixScheduleMap
    {
        #region Public Properties
        public override int KioskObjectID
        {
            set
            {
                base.KioskObjectID = value;
            }
            get
            {
                return base.KioskObjectID;
            }
        }

        public override int LandingMatrixID
        {
            set
            {
                base.LandingMatrixID = value;
            }
            get
            {
                return base.LandingMatrixID;
            }
        }

        /// <summary>
        /// A name-keyed view over LandingMatrixID; the property cache follows LandingMatrixID, so a
        /// change to either stays in step.
        /// </summary>
        [PropertyCacheEnabled("LandingMatrixID")]
        public ObjectKey LandingMatrixName
        {
            set
            {
                // The key's first value must be a boxed int ObjectID, otherwise the cast throws.
                this.LandingMatrixID = (int)((object[])(value).Values)[0];
            }
            get
            {
                // An unset ID (int.MinValue) becomes key 0, so the lookup gets a plain
                // non-negative ID instead of the sentinel.
                return new ObjectKey(typeof(BelreRenESDefaultLandingMatrix), this.LandingMatrixID == int.MinValue ? 0 : this.LandingMatrixID);
            }
        }

        public override int ScheduleID
        {
            set
            {
                base.ScheduleID = value;
            }
            get
            {
                return base.ScheduleID;
            }
        }

        [PropertyCacheEnabled("ScheduleID")]
        public ObjectKey ScheduleName
        {
            // As with LandingMatrixName, the first key value must be the schedule's int ObjectID.
            set
            {
                this.ScheduleID = (int)((object[])(value).Values)[0];
            }
            get
            {
                return new ObjectKey(typeof(TimeSpec), this.ScheduleID == int.MinValue ? 0 : this.ScheduleID);
            }
        }

        public override System.Type ClassType
        {
            get
            {
                return base.ClassType;
            }
        }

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
        #endregion

        /// <summary>
        /// Validates the parent of this DecMap to determine the object is
        /// being used correctly
        /// </summary>
        protected override void Validate()
        {
            // A map may be saved only as a child of a BelreRen kiosk; KioskObjectID is always
            // taken from that parent, so any value set earlier is overwritten.
            if (Aggregate is BelreRenESKiosk)
            {
                KioskObjectID = ((BelreRenESKiosk)Aggregate).ObjectID;
                return;
            }

            // Any other parent, or none, rejects the save with a containment-hierarchy error that
            // carries this map's ObjectID.
            object[] args = { ObjectID };
            DataServiceException ex = new DataServiceException("BelreRenESLandingMatrixScheduleMapInvalidParent", typeof(BelreRenESLandingMatrixScheduleMap), args);
            ex.ReasonCode = DataServiceLayerExceptionCode.ContainmentHierarchyViolation;
            throw ex;
        }

        /// <summary>
        /// This method constructs the data used for audit messages related to the 
        /// LandingMatrixScheduleMap class.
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
            // Turns ID changes into names for field audit, using the LookUpID attributes on this
            // class.
            if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null
                && auditProperties != null)
            {
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }

            return base.ObjectAuditInfo(messageType, args, noAuditDetailList,
                                        auditProperties, enableFieldAudit,
                                        enableNoDetailAudit, reserved);
        }
    }
}
