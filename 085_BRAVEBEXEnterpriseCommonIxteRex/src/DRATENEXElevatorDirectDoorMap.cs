using System;
using System.Collections;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// This class represents the mapping of an elevator direct call to a door,
    /// floor, terminal and source side, aggregated by its direct call.
    /// </summary>
    [LookUpID(typeof(Group), "GroupName", "DoorID", "ObjectID", "Name")]
    [LookUpID(typeof(ElevatorDirectCall), "GUID", "ElevatorDirectCallObjectID", "ObjectID", "GUID", IsImportable = false)]
    public class DRATENEXElevatorDirectDoorMap : ElevatorDirectDoorMap
    {
        // Public Properties


        #region ElevatorDirectDoorMap overrides

        /// <summary>
        /// Gets and sets the ElevatorDirectCallObjectID property, this property is the
        /// object ID of the direct call this mapping belongs to
        /// </summary>
        public override int ElevatorDirectCallObjectID
        {
            // Gets the value of the ElevatorDirectCallObjectID property. 
            get
            {
                return base.ElevatorDirectCallObjectID;
            }

            // Sets the value of the property.
            set
            {
                base.ElevatorDirectCallObjectID = value;
            }
        }




        /// <summary>
        /// Gets and sets the DoorID property, this property is the value of 
        /// door ID that mapped with the direct call for this object.
        /// </summary>
        public override int DoorID
        {
            // Gets the value of the DoorID property. 
            get
            {
                return base.DoorID;
            }

            // Sets the value of the property.
            set
            {
                base.DoorID = value;
            }
        }

        /// <summary>
        /// Gets and sets the GroupName property, this property is used to
        /// convert the DoorID into a name
        /// </summary>
        [PropertyCacheEnabled("DoorID")]
        public ObjectKey GroupName
        {

            get
            {
                // An unset door becomes key 0 so the lookup key never carries the Int32.MinValue
                // sentinel.
                return new ObjectKey(typeof(Group), (DoorID == Int32.MinValue) ? 0 : DoorID);
            }

            // Set the DoorID from the first value of the ObjectKey 
            // that is being passed in
            set
            {
                // Takes only the first key value and casts it to int; a key whose first value is
                // not an int throws.
                DoorID = (int)((object[])value.Values)[0];
            }
        }


        /// <summary>
        /// Gets and sets the FloorID property, this property is the value of 
        /// floor ID that mapped with the direct call for this object.
        /// </summary>
        public override int FloorID
        {
            // Gets the value of the FloorID property. 
            get
            {
                return base.FloorID;
            }

            // Sets the value of the property.
            set
            {
                base.FloorID = value;
            }
        }


        /// <summary>
        /// Gets and sets the TerminalID property, this property is the value of 
        /// terminal ID that mapped with the direct call for this object.
        /// </summary>
        public override int TerminalID
        {
            // Gets the value of the TerminalID property. 
            get
            {
                return base.TerminalID;
            }
            // Sets the value of the property.
            set
            {
                base.TerminalID = value;
            }
        }

        /// <summary>
        /// Gets and sets the SourceSide property, this property is the value of 
        /// source direction that mapped with the direct call for this object.
        /// </summary>
        public override FloorSide SourceSide
        {
            // Gets the value of the SourceSide property. 
            get
            {
                return base.SourceSide;
            }
            // Sets the value of the property.
            set
            {
                base.SourceSide = value;
            }
        }

        /// <summary>
        /// Gets the ClassType property, this property is the value of 
        /// ClassType of the DataServiceObject.
        /// </summary>
        public override Type ClassType
        {
            get
            {
                return base.ClassType;
            }
        }

        /// <summary>
        /// Gets and sets the GUID property, this property is the value of 
        /// key of this object.
        /// </summary>
        public override System.Guid GUID
        {
            // Gets the value of the GUID property. 
            get
            {
                return base.GUID;
            }

            // Sets the value of the property.
            set
            {
                base.GUID = value;
            }
        }


        #endregion

        #region DRATENEXElevatorDirectDoorMap overrides

        /// <summary>
        /// This method takes the direct call ID from the aggregate of the 
        /// DataServiceObject and fails when the aggregate is not a direct call.
        /// </summary>
        protected override void Validate()
        {
            // A map can only be saved under a direct call; the parent's ID is copied in on every
            // validation, overriding any value set directly.
            if (Aggregate is DRATENEXElevatorDirectCall)
            {
                ElevatorDirectCallObjectID = (Aggregate as DRATENEXElevatorDirectCall).ObjectID;
                return;
            }

            // Any other parent, or none, fails validation with this resource key and the map's own
            // ID as argument.
            object[] args = new object[] { this.ObjectID };
            DataServiceException exc = new DataServiceException("OTISESElevatorDirectDoorMapInvalidParent", typeof(DRATENEXElevatorDirectDoorMap), args);
            exc.ReasonCode = DataServiceLayerExceptionCode.ClientValidationFailed;
            throw exc;
        }


        /// <summary>
        /// This function is used to change the current IDs provided for LookUpIDs props
        /// to Name values provided by the ID for audit logging purposes
        /// 
        /// </summary>
        protected override object[] ObjectAuditInfo(
            string messageType,
            PropertyChangedEventArgs[] args,
            Hashtable noAuditDetailList,
            Hashtable auditProperties,
            bool enableFieldAudit,
            bool enableNoDetailAudit,
            object reserved)
        {
            // Names replace IDs only for field-level audits of changes; other message types pass
            // to the base as they are.
            if (enableFieldAudit)
            {
                if (messageType.Equals("ObjectChanged"))
                {
                    if (args != null && auditProperties != null)
                    {
                        // ConvertIdsToNames rewrites args by reference, so the base receives the
                        // converted array.
                        LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
                    }
                }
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
