using System;
using System.Collections;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.LogMessageFormats;

namespace BRAVEBEX.Enterprise.Common.IxteRex.Objects
{
    /// <summary>
    /// Represents a clearance level that needs to be associated with a kiosk.
    /// </summary>
    [LookUpID(typeof(Clearance), "ClearanceName", "ClearanceObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(TimeSpec), "ScheduleName", "ScheduleID", "ObjectID", "Name")]
    [LookUpID(typeof(BRAVEBEX.Enterprise.Common.ElevatorObjects.Kiosk), "GUID", "KioskObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class TKDecClearanceMapObject : TKDecClearanceMap
    {
        /// <summary>
        /// Validates the parent of this DecClearanceObject to determine the object is
        /// being used correctly
        /// </summary>
        protected override void Validate()
        {
            // Takes KioskObjectID from a BelreRen kiosk parent. Unlike the schedule maps, any
            // other parent is accepted without error and keeps the KioskObjectID it already has.
            if (Aggregate is BelreRenESKiosk)
            {
                KioskObjectID = ((BelreRenESKiosk)Aggregate).ObjectID;
            }
        }

        public override int ClearanceObjectID
        {
            set
            {
                base.ClearanceObjectID = value;
            }
            get
            {
                return base.ClearanceObjectID;
            }
        }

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

        /// <summary>
        /// The name key follows ClearanceObjectID through the property cache, so an import can name
        /// the clearance instead of giving its ID.
        /// </summary>
        [PropertyCacheEnabled("ClearanceObjectID")]
        public ObjectKey ClearanceName
        {
            set
            {
                // The first key value must be the clearance's boxed int ObjectID.
                this.ClearanceObjectID = (int)((object[])(value).Values)[0];
            }
            get
            {
                // An unset ID (int.MinValue) is sent to the lookup as 0.
                return new ObjectKey(typeof(Clearance), this.ClearanceObjectID == int.MinValue? 0 : this.ClearanceObjectID);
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
            set
            {
                // The first key value must be the schedule's boxed int ObjectID.
                this.ScheduleID = (int)((object[])(value).Values)[0];
            }
            get
            {
                return new ObjectKey(typeof(TimeSpec), this.ScheduleID == int.MinValue ? 0 : this.ScheduleID);
            }
        }

        /// <summary>
        /// This method constructs the data used for audit messages related to the 
        /// TKDecClearanceMapObject class.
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
            // Names replace IDs only for field audit of ObjectChanged messages that have both args
            // and auditProperties.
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
