/*
 * Links a kiosk, identified by KioskObjectID, to a default landing matrix and a TimeSpec schedule.
 * LandingMatrixName and ScheduleName expose the two IDs as ObjectKeys, so each can be set and
 * looked up by key, and each maps int.MinValue to 0. Validate accepts only a VeldadexESCOP or a
 * VeldadexESDOP as Aggregate, copying that parent's ObjectID into KioskObjectID, and throws for
 * any other parent or none. For field-change audit entries, IDs are converted to names before the
 * base builds them.
 */
#region Usings

using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
    /// <summary>
    /// The first two attributes pair the Name-based key properties with LandingMatrixID and
    /// ScheduleID. The third ties LandingMatrixID to a DefaultLandingMatrix GUID and is not
    /// importable.
    /// </summary>
    [LookUpID(typeof(VeldadexESDefaultLandingMatrix), "LandingMatrixName", "LandingMatrixID", "ObjectID", "Name")]
    [LookUpID(typeof(TimeSpec), "ScheduleName", "ScheduleID", "ObjectID", "Name")]
    [LookUpID(typeof(DefaultLandingMatrix), "GUID", "LandingMatrixID", "ObjectID", "GUID", IsImportable = false)]
    public class VeldadexESLandingMatrixScheduleMap : LandingMatrixScheduleMap
    {
        #region Public properties
        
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

        public override int LandingMatrixID
        {
            get
            {
                return base.LandingMatrixID;
            }
            set
            {
                base.LandingMatrixID = value;
            }
        }

        public override int ScheduleID
        {
            get
            {
                return  base.ScheduleID;
            }
            set
            {
                base.ScheduleID = value;
            }
        }

        public override Type ClassType
        {
            get
            {
                return  base.ClassType;
            }
        }

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        [PropertyCacheEnabledAttribute("LandingMatrixID")]
        public ObjectKey LandingMatrixName
        {
            get
            {
                // For example, LandingMatrixID 7 gives an ObjectKey for
                // VeldadexESDefaultLandingMatrix holding 7, and an unset ID (int.MinValue) gives
                // one holding 0.
                return new ObjectKey(typeof(VeldadexESDefaultLandingMatrix), (LandingMatrixID == int.MinValue ? 0 : LandingMatrixID));
            }
            set
            {
                // Values must be an object array whose first element is a boxed int; that element
                // becomes LandingMatrixID.
                LandingMatrixID = (int)((object[])value.Values)[0];
            }
        }

        [PropertyCacheEnabledAttribute("ScheduleID")]
        public ObjectKey ScheduleName
        {
            get
            {
                // This follows the same rule as LandingMatrixName but is keyed to TimeSpec, so an
                // unset ScheduleID appears as 0.
                return new ObjectKey(typeof(TimeSpec), (ScheduleID == int.MinValue ? 0 : ScheduleID));
            }
            set
            {
                // The first element of Values becomes ScheduleID, and any other elements are
                // ignored.
                ScheduleID = (int)((object[])value.Values)[0];
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Determines if this object is valid so that it can be saved.
        /// </summary>
        /// <exception cref="DataServiceException">
        /// An exception that describes the validation error that happened. The <see cref="IDataValidationException.ErrorKey"/> 
        /// property of the exception object should be set so that the client application may determine the cause 
        /// of the error from the exception.
        /// </exception>
        protected override void Validate()
        {

            // The parent must be a VeldadexESCOP or a VeldadexESDOP. KioskObjectID is then set from the
            // parent's ObjectID. Any other parent throws InvalidParent.
            if (Aggregate is VeldadexESCOP)
            {
                // Dummy setting to force aggregate copy.
                KioskObjectID = (Aggregate as VeldadexESCOP).ObjectID;
                return;
            }
            // This check comes after the VeldadexESCOP one. Each branch returns after its copy, so
            // only one of them can set KioskObjectID.
            if (Aggregate is VeldadexESDOP)
            {
                // Dummy setting to force aggregate copy.
                KioskObjectID = (Aggregate as VeldadexESDOP).ObjectID;
                return;
            }
            // Reached only when neither parent type matched. The exception carries the message
            // key, this type and ObjectID, with ExternalValidationException as its reason code.
            throw new DataServiceException(
                "VeldadexESLandingMatrixScheduleMapInvalidParent", typeof(VeldadexESLandingMatrixScheduleMap), new object[] { ObjectID })
                {
                    ReasonCode = DataServiceLayerExceptionCode.ExternalValidationException
                };
        }

        protected override object[] ObjectAuditInfo(
            string messageType,
            PropertyChangedEventArgs[] args,
            System.Collections.Hashtable noAuditDetailList,
            System.Collections.Hashtable auditProperties,
            bool enableFieldAudit,
            bool enableNoDetailAudit,
            object reserved)
        {
            // IDs become names only for ObjectChanged messages with field audit on and both args
            // and auditProperties present. Other messages reach the base with args as given.
            if (enableFieldAudit &&
                messageType.Equals("ObjectChanged") &&
                args != null && auditProperties != null)
            {
                LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
            }

            return base.ObjectAuditInfo(
                messageType,
                args,
                noAuditDetailList,
                auditProperties,
                enableFieldAudit,
                enableNoDetailAudit,
                reserved);
        }
        #endregion
    }
}
