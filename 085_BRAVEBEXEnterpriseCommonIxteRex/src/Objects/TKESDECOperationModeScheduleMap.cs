using System;
using System.Collections;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.LogMessageFormats;

namespace BRAVEBEX.Enterprise.Common.IxteRex.Objects
{
    /// <summary>
    /// The schedule can be given by name on import; the GUID lookups for the schedule and the kiosk
    /// are not importable.
    /// </summary>
    [LookUpID(typeof(TimeSpec), "ScheduleName", "ScheduleID", "ObjectID", "Name")]
    [LookUpID(typeof(TimeSpec), "GUID", "ScheduleID", "ObjectID", "GUID", IsImportable = false)]
    [LookUpID(typeof(Kiosk), "GUID", "KioskObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class TKESDECOperationModeScheduleMap : BRAVEBEX.Enterprise.Common.IxteRex.Objects.DecOperationModeScheduleMap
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

        public override int OperationModeID
        {
            set
            {
                base.OperationModeID = value;
            }
            get
            {
                return base.OperationModeID;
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

        /// <summary>
        /// A name-keyed view over ScheduleID; an unset ID (int.MinValue) is returned as key 0.
        /// </summary>
        [PropertyCacheEnabled("ScheduleID")]
        public ObjectKey ScheduleName
        {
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
            // The map is accepted only under a BelreRen kiosk, and its KioskObjectID is always
            // reset to that kiosk's ObjectID.
            if (Aggregate is BelreRenESKiosk)
            {
                KioskObjectID = ((BelreRenESKiosk)Aggregate).ObjectID;
                return;
            }

            object[] args = { ObjectID };
            // The message key is used as written; a caller that looks up this error must use the
            // same string.
            DataServiceException ex = new DataServiceException("OTISESDECOperationModeScheduleMapInvalidParent", typeof(TKESDECOperationModeScheduleMap), args);
            ex.ReasonCode = DataServiceLayerExceptionCode.ContainmentHierarchyViolation;
            throw ex;
        }

        /// <summary>
        /// This method constructs the data used for audit messages related to the 
        /// DecOperationModeScheduleMap class.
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
            // IDs are converted to names only when field audit is on and the message is
            // ObjectChanged.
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
