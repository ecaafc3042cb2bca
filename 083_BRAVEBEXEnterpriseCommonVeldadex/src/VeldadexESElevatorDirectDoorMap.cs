/*
 * Maps a door, floor, terminal and source side to a parent Veldadex direct call, storing the
 * parent's ObjectID in ElevatorDirectCallObjectID. Most properties pass straight through to the
 * base ElevatorDirectDoorMap. DoorName wraps DoorID in an ObjectKey for Door, so the door can be
 * looked up and set by key. Validate accepts the object only when its Aggregate is a
 * VeldadexESElevatorDirectCall, copying that parent's ObjectID first, and throws otherwise. For
 * field-change audit records, IDs are converted to names before the base builds them.
 */
#region Usings

using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
    /// <summary>
    /// The first attribute pairs DoorName and DoorID with Door's ObjectID and Name. The second ties
    /// ElevatorDirectCallObjectID to the direct call's GUID and is not importable.
    /// </summary>
    [LookUpID(typeof (Door), "DoorName", "DoorID", "ObjectID", "Name")]
    [LookUpID(typeof (ElevatorDirectCall), "GUID", "ElevatorDirectCallObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class VeldadexESElevatorDirectDoorMap : ElevatorDirectDoorMap
    {
        #region Public properties

        public override int ElevatorDirectCallObjectID
        {
            get
            {
                return base.ElevatorDirectCallObjectID;
            }

            set
            {
                base.ElevatorDirectCallObjectID = value;
            }
        }
        
        public override int DoorID
        {
            get
            {
                return base.DoorID;
            }

            set
            {
                base.DoorID = value;
            }
        }

        /// <summary>
        /// The attribute takes DoorID, the property this key is read from and written to.
        /// </summary>
        [PropertyCacheEnabledAttribute("DoorID")]
        public ObjectKey DoorName
        {
            get
            {
                // An unset DoorID becomes 0 in the key. For example, DoorID 42 gives an ObjectKey
                // for Door holding 42, and DoorID int.MinValue gives one holding 0.
                return new ObjectKey(typeof(Door), (DoorID == int.MinValue ? 0 : DoorID));
            }
            set
            {
                // Values must be an object array whose first element is a boxed int. That element
                // is stored as DoorID and any further elements are ignored.
                DoorID = (int)((object[])value.Values)[0];
            }
        }

        public override int FloorID
        {
            get
            {
                return base.FloorID;
            }

            set
            {
                base.FloorID = value;
            }
        }
        
        public override int TerminalID
        {
            get
            {
                return base.TerminalID;
            }

            set
            {
                base.TerminalID = value;
            }
        }
        
        public override FloorSide SourceSide
        {
            get
            {
                return base.SourceSide;
            }

            set
            {
                base.SourceSide = value;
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

            // The only accepted parent is a VeldadexESElevatorDirectCall. Any other parent, or none,
            // throws InvalidParent, and the object is not saved.
            if (Aggregate is VeldadexESElevatorDirectCall)
            {
                // Dummy setting to force aggregate copy.
                ElevatorDirectCallObjectID = (Aggregate as VeldadexESElevatorDirectCall).ObjectID;
                return;
            }
            // The exception carries the message key, this type and ObjectID, with
            // ExternalValidationException as its reason code.
            throw new DataServiceException(
                "VeldadexESElevatorDirectDoorMapInvalidParent", typeof(VeldadexESElevatorDirectDoorMap), new object[] { ObjectID })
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
            // The audit rule matches the direct call's: IDs become names only for ObjectChanged
            // messages with field audit on and non-null args and auditProperties.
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
