/*
 * Links a kiosk to a door, storing the door as DoorObjectID and exposing it as a DoorName key over
 * Door, which the LookUpIDAttribute pairs by ObjectID and Name. Validate fills KioskObjectID from
 * an OTISESDOP parent. ObjectAuditInfo uses the pairing so change audits name the door rather than
 * giving its ID.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Collections;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// OtisDecDoor Map class
    /// </summary>
    [LookUpIDAttribute(typeof(Door), "DoorName", "DoorObjectID", "ObjectID", "Name")]
    public class OtisDecDoorMapObject : OtisDecDoorMap
    {
        /// <summary>
        /// The Validator method call.
        /// </summary>
        protected override void  Validate()
        {
            // With any other parent, validation passes silently and KioskObjectID is left as it
            // was.
            if (this.Aggregate is OTISESDOP)
            {
                this.KioskObjectID = (this.Aggregate as OTISESDOP).ObjectID;
            }           
        }

        public override int DoorObjectID
        {
            get
            {
                return base.DoorObjectID;
            }
            set
            {
                base.DoorObjectID = value;
            }
        }

        [PropertyCacheEnabled("DoorObjectID")]
        public ObjectKey DoorName
        {
            get
            { 
                // An unset DoorObjectID of int.MinValue is keyed as 0, while an ID of 12 gives a
                // Door key for 12.
                ObjectIdentifier Key = new ObjectKey(typeof(Door), ((DoorObjectID == int.MinValue) ? 0 : DoorObjectID));
                return (ObjectKey)Key;
            }           
            set
            {
                // Reads only the key's first value as an int. A null key or a non-int value makes
                // the cast throw.
                DoorObjectID = (int)((object[])((ObjectIdentifier)value).Values)[0];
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
            //Swap "DoorObjectID" with "DoorName" in args
            //if AuditTrail enabled
            if (enableFieldAudit
                && messageType.Equals("ObjectChanged")
                && args != null
                && auditProperties != null)
            {
                // Skipped unless field audit is on for an ObjectChanged message with args and
                // auditProperties given. Otherwise the base call gets args untouched.
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }
    }
}
