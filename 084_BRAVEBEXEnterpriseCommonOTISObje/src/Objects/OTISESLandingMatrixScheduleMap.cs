/*
 * Links a landing matrix and a schedule to a kiosk, keeping each as a raw integer ID and also
 * exposing it as an ObjectKey for the OTISESDefaultLandingMatrix or TimeSpec type. The class-level
 * LookUpID attributes pair each key property with its ID property so that field audits can show
 * names instead of numbers. Validation takes the kiosk ID from the parent aggregate.
 */
using System;
using System.Collections;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    [LookUpIDAttribute(typeof (OTISESDefaultLandingMatrix), "LandingMatrixName", "LandingMatrixID", "ObjectID", "Name")]
    [LookUpIDAttribute(typeof (TimeSpec), "ScheduleName", "ScheduleID", "ObjectID", "Name")]
    public class OTISESLandingMatrixScheduleMap : LandingMatrixScheduleMap
    {
        #region ' Properties
        public override int KioskObjectID
        {
            get => base.KioskObjectID;
            set => base.KioskObjectID = value;
        }

        public override int LandingMatrixID
        {
            get => base.LandingMatrixID;
            set => base.LandingMatrixID = value;
        }

        [PropertyCacheEnabled("LandingMatrixID")]
        public ObjectKey LandingMatrixName
        {
            get
            {
                // int.MinValue means no matrix is set and becomes key value 0, so an unset ID
                // yields ObjectKey(OTISESDefaultLandingMatrix, 0).
                return new ObjectKey(typeof (OTISESDefaultLandingMatrix), int.MinValue == LandingMatrixID ? 0 : LandingMatrixID);
            }
            set
            {
                ObjectIdentifier id = value;
                // Only the first key value is used, and it must hold an int for the cast to
                // succeed.
                LandingMatrixID = (int) id.Values[0];
            }
        }

        public override int ScheduleID
        {
            get => base.ScheduleID;
            set => base.ScheduleID = value;
        }
        [PropertyCacheEnabled("ScheduleID")]
        public ObjectKey ScheduleName
        {
            // As with the matrix key, an unset ScheduleID of int.MinValue becomes key value 0.
            get { return new ObjectKey(typeof(TimeSpec), int.MinValue == ScheduleID ? 0 : ScheduleID); }
            set
            {
                ObjectIdentifier id = value;
                ScheduleID = (int)id.Values[0];
            }
        }

        public override Type ClassType => base.ClassType;

        public override Guid GUID
        {
            get => base.GUID;
            set => base.GUID = value;
        }
        #endregion

        protected override void Validate()
        {
            // KioskObjectID is always overwritten from the parent's ObjectID. Any other parent, or
            // none, raises RequiredParameterMissing.
            if (Aggregate is OTISESDOP)
                KioskObjectID = ((OTISESDOP) Aggregate).ObjectID;
            else
                throw new DataServiceException("OTISESLandingMatrixScheduleMapInvalidParent", typeof(OTISESLandingMatrixScheduleMap), ObjectID)
                {ReasonCode = DataServiceLayerExceptionCode.RequiredParameterMissing};
        }

        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            if (enableFieldAudit)
            {
                // Only ObjectChanged audits with both args and auditProperties present get their
                // IDs turned into names. The args array is replaced by ref before it reaches the
                // base call.
                if (messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
                    LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }
            return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }
    }
}
