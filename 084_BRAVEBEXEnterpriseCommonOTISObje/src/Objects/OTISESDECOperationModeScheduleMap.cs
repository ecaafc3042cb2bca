/*
 * Ties a kiosk, through KioskObjectID, to an operation mode and a schedule, and keeps that link
 * bound to its parent. Validate copies the ObjectID of an OTISESDOP aggregate into KioskObjectID
 * and refuses to save the map under any other parent. ScheduleName is a key view of ScheduleID
 * over TimeSpec, which the LookUpIDAttribute pairs by ObjectID and Name. ObjectAuditInfo uses that
 * pairing so change audits show schedule names rather than raw IDs.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Collections;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// OTISESDOP Operation mode schedule map class
    /// </summary>
    [LookUpIDAttribute(typeof(TimeSpec), "ScheduleName", "ScheduleID", "ObjectID", "Name")]
    public class OTISESDECOperationModeScheduleMap : DecOperationModeScheduleMap
    {
        public override int KioskObjectID
        {
            get
            {
                return base.KioskObjectID;
            }
            set
            {
                base.KioskObjectID = value;
            }
        }

        public override int OperationModeID
        {
            get
            {
                return base.OperationModeID;
            }
            set
            {
                base.OperationModeID = value;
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
                // An unset ScheduleID of int.MinValue becomes 0 in the key. ScheduleID 42 yields a
                // TimeSpec key for 42, while int.MinValue yields one for 0.
                ObjectIdentifier Key = new ObjectKey(typeof(TimeSpec), ((ScheduleID == int.MinValue) ? 0 : ScheduleID));
                return (ObjectKey)Key;
            }            
            set
            {
                // Takes the first entry of the key's Values as the new ScheduleID. A null key, or
                // one whose first value is not a boxed int, makes the casts throw.
                ScheduleID = (int)((object[])((ObjectIdentifier)value).Values)[0];
            }
        }

        #region Overriden

        public override Type ClassType
        {
            get { return base.ClassType; }
        }

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// The Validator method call.
        /// </summary>
        protected override void Validate()
        {
            if (this.Aggregate is OTISESDOP)
            {
                // KioskObjectID is overwritten from the parent on every validation, so a value set
                // directly is replaced before save.
                this.KioskObjectID = (this.Aggregate as OTISESDOP).ObjectID;
            }
            else
            {
                // The map's own ObjectID is passed as the message argument. The CannotSave reason
                // code makes the save fail instead of storing a map with no valid parent.
                Object[] msgArgs ={ ObjectID };
                throw new DataServiceException("OTISESDECOperationModeScheduleMapInvalidParent",
                    typeof(OTISESDECOperationModeScheduleMap), msgArgs)
                { ReasonCode = DataServiceLayerExceptionCode.CannotSave };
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
            //Swap "ScheduleID" with "ScheduleName" in args
            //if AuditTrail enabled
            if (enableFieldAudit
                && messageType.Equals("ObjectChanged")
                && args != null
                && auditProperties != null)
            {
                // args is passed by reference so the helper can hand back the rewritten array,
                // which the base call then audits.
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }
        #endregion
    }
}
