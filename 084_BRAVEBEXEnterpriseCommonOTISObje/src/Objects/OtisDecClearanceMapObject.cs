/*
 * Links a kiosk to a clearance and a schedule, storing both as object IDs and exposing each as an
 * ObjectKey for lookups. The two LookUpIDAttribute declarations pair ClearanceName with
 * ClearanceObjectID over Clearance, and ScheduleName with ScheduleID over TimeSpec.
 * ObjectAuditInfo relies on those pairings so change audits show names instead of IDs. Validate
 * fills KioskObjectID from an OTISESDOP parent.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Collections;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// OtisDecClearanceMapObject class
    /// </summary>
    [LookUpIDAttribute(typeof(Clearance), "ClearanceName", "ClearanceObjectID", "ObjectID", "Name")]
    [LookUpIDAttribute(typeof(TimeSpec), "ScheduleName", "ScheduleID", "ObjectID", "Name")]
    public class OtisDecClearanceMapObject : OtisDecClearanceMap
    {
        /// <summary>
        /// The Validator method call.
        /// </summary>
        protected override void Validate()
        {
            // Under any other parent nothing is changed and no error is raised, so KioskObjectID
            // keeps whatever value it already had.
            if (this.Aggregate is OTISESDOP)
            {
                this.KioskObjectID = (this.Aggregate as OTISESDOP).ObjectID;
            }           
        }

        public override int ClearanceObjectID
        {
            get
            {
                return base.ClearanceObjectID;
            }
            set
            {
                base.ClearanceObjectID = value;
            }
        }

        [PropertyCacheEnabled("ClearanceObjectID")]
        public ObjectKey ClearanceName
        {
            get
            {
                // A ClearanceObjectID of int.MinValue is keyed as 0, while an ID such as 7 gives a
                // Clearance key for 7.
                ObjectIdentifier Key = new ObjectKey(typeof(Clearance), ((ClearanceObjectID == int.MinValue) ? 0 : ClearanceObjectID));
                return (ObjectKey)Key;
            }
            set
            {
                // Only the first value of the key is used, cast to int. A null key or a non-int
                // first value throws.
                ClearanceObjectID = (int)((object[])((ObjectIdentifier)value).Values)[0];
            }
        }

        public override int ScheduleID
        {
            get
            {
                return base.ScheduleID;
            }
            set
            {
                base.ScheduleID = value;
            }
        }

        [PropertyCacheEnabled("ScheduleID")]
        public ObjectKey ScheduleName
        {
            get
            {
                // Same rule as the clearance key: int.MinValue becomes 0, and any other ScheduleID
                // is used as is.
                ObjectIdentifier Key = new ObjectKey(typeof(TimeSpec), ((ScheduleID == int.MinValue) ? 0 : ScheduleID));
                return (ObjectKey)Key;
            }
            set
            {
                // Writes through ScheduleID, and since the getter rebuilds the key from that ID,
                // the two stay in step.
                ScheduleID = (int)((object[])((ObjectIdentifier)value).Values)[0];
            }
        }

        /// <summary>
        /// Audit Details for this Object
        /// </summary>
        protected override object[] ObjectAuditInfo(string messageType,
                                                    PropertyChangedEventArgs[] args,
                                                    Hashtable noAuditDetailList,
                                                    Hashtable auditProperties,
                                                    bool enableFieldAudit,
                                                    bool enableNoDetailAudit,
                                                    object reserved)
        {
            //Swap "ClearanceObjectID" with "ClearanceName" and "ScheduleID" with "ScheduleName" in args
            //if AuditTrail enabled
            if (enableFieldAudit
                && messageType.Equals("ObjectChanged")
                && args != null
                && auditProperties != null)
            {
                // Runs only for field-level ObjectChanged audits with args and auditProperties
                // present. Any other message type reaches the base call with args unchanged.
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }
    }
}
