using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Common.ElevatorObjects
{
    /// <summary>
    ///     The COP object class
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Enterprise.Common.ElevatorObjects")]
    [PersistentClass("COP", false)]
    public class COP: CoreEdgeDevice
    {
        #region constructors 
        /// <summary>
        /// A parameterless constructor is kept so the persistence layer and data contract
        /// serializer can create instances.
        /// </summary>
        public COP()
        {
        }
        #endregion

        #region persistent properties 
        /// <summary>
        /// Property to store the ID of the parent Elevator
        /// </summary>
        [PersistentProperty("ElevatorID", DbType.Int32, Nullable=false, IsIndex=false, DefaultValue=1)]
        public virtual int ElevatorID
        {
            get
            {
                // This getter does not apply the declared DefaultValue of 1; an empty bag reads as
                // int.MinValue.
                object obj = this["ElevatorID"];
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["ElevatorID"] = value;
            }
        }
        /// <summary>
        /// Property to store the GUID of the parent Elevator
        /// </summary>
        [PersistentProperty("ElevatorGUID", DbType.Guid, Nullable=false, IsIndex=false)]
        public virtual Guid ElevatorGUID
        {
            get
            {
                // Declared non-nullable, but an unfilled object still reads as the all-zero GUID
                // here.
                object obj = this["ElevatorGUID"];
                if (obj == null) return new Guid("00000000000000000000000000000000");
                return (Guid)obj;
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }
        /// <summary>
        /// Property to store the Object ID of the parent Elevator
        /// </summary>
        [PersistentProperty("ElevatorObjectID", DbType.Int32, Nullable=false, IsIndex=false)]
        public virtual int ElevatorObjectID
        {
            get
            {
                object obj = this["ElevatorObjectID"];
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }
        /// <summary>
        /// Property to store the Default Landing Matrix ID that will be sent to LMUs when there is a connected state.
        /// </summary>
        [PersistentProperty("DefaultLandingMatrixID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int DefaultLandingMatrixID
        {
            get
            {
                // int.MinValue means no connected default has been chosen for this panel.
                object obj = this["DefaultLandingMatrixID"];
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["DefaultLandingMatrixID"] = value;
            }
        }
        /// <summary>
        /// Property to store the Default Landing Matrix ID that will be sent to LMUs when there is a disconnected state.
        /// </summary>
        [PersistentProperty("DefaultDisconnectedLandingMatrixID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int DefaultDisconnectedLandingMatrixID
        {
            get
            {
                // int.MinValue means no disconnected default has been chosen for this panel.
                object obj = this["DefaultDisconnectedLandingMatrixID"];
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["DefaultDisconnectedLandingMatrixID"] = value;
            }
        }
        /// <summary>
        /// Property to store the DOP disconnect lock mode used when in a Disconnected State.
        /// </summary>
        [PersistentProperty("DisconnectedMaskID", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=DOPDisconnectLock.Open)]
        public virtual DOPDisconnectLock DisconnectedMaskID
        {
            get
            {
                object obj = this["DisconnectedMaskID"];
                // Falls back to Open, matching the declared DefaultValue, when no lock mode is
                // stored.
                if (obj == null) return DOPDisconnectLock.Open;
                return (DOPDisconnectLock)obj;
            }
            set
            {
                this["DisconnectedMaskID"] = value;
            }
        }
        /// <summary>
        /// Property to store the ID of the front door of this COP.
        /// </summary>
        [PersistentProperty("FrontDoorID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int FrontDoorID
        {
            get
            {
                object obj = this["FrontDoorID"];
                // The column is nullable; int.MinValue means the panel has no front door assigned.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["FrontDoorID"] = value;
            }
        }
        /// <summary>
        /// Property to store the ID of the rear door of this COP.
        /// </summary>
        [PersistentProperty("RearDoorID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int RearDoorID
        {
            get
            {
                object obj = this["RearDoorID"];
                // int.MinValue means the panel has no rear door assigned.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["RearDoorID"] = value;
            }
        }
        /// <summary>
        /// Property to store the total number of floors that are supported by this COP
        /// </summary>
        [PersistentProperty("NumberOfFloors", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=0)]
        public virtual int NumberOfFloors
        {
            get
            {
                object obj = this["NumberOfFloors"];
                // An unset value reads as int.MinValue, not the declared default of 0; treat any
                // value below zero as unknown.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["NumberOfFloors"] = value;
            }
        }
        /// <summary>
        /// Property to store the FolderID of the folder where this object resides
        /// </summary>
        [PersistentProperty("FolderID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int FolderID
        {
            get
            {
                object obj = this["FolderID"];
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        #endregion

        #region inherited properties 
        #region communication unit properties 
        /// <summary>
        ///     Property to store the communication status of the device.
        /// </summary>
        public override CommunicationStateEnum CommunicationStatus
        {
            get
            {
                // The status is held by the base class and is only passed through here.
                return base.CommunicationStatus;
            }
            set
            {
                base.CommunicationStatus = value;
            }
        }
        #endregion
        #region core properties 
        /// <summary>
        /// Property to store the globally unique identifier of this object
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, AutoGenerated = true, IsIndex = false)]
        public override Guid GUID
        {
            get
            {
                object obj = this["GUID"];
                // The GUID is generated on save, so it reads as all zeros until then.
                if (obj == null) return new Guid("00000000000000000000000000000000");
                return (Guid)obj;
            }
            set
            {
                this["GUID"] = value;
            }
        }
        #endregion
        #region xPort
        #region from basesettings
        public override int ObjectID
        {
            get
            {
                // Read-only; assigned by the base class.
                return base.ObjectID;
            }
        }
        public override string Name
        {
            get
            {
                object obj = this["Name"];
                // A missing name reads as an empty string.
                if (obj == null) return "";
                return (string)obj;
            }
            set
            {
                this["Name"] = value;
            }
        }
        public override string Description
        {
            get
            {
                object obj = this["Description"];
                // A missing description reads as an empty string.
                if (obj == null) return "";
                return (string)obj;
            }
            set
            {
                this["Description"] = value;
            }
        }
        #region partition property
        /// <summary>
        /// Passed straight through to the base class partition value.
        /// </summary>
        public override int PartitionID
        {
            get
            {
                return base.PartitionID;
            }
            set
            {
                base.PartitionID = value;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// An unset device GUID reads as the all-zero GUID, never null.
        /// </summary>
        public override Guid DeviceGUID
        {
            get
            {
                object obj = this["DeviceGUID"];
                if (obj == null) return new Guid("00000000000000000000000000000000");
                return (Guid)obj;
            }
            set
            {
                this["DeviceGUID"] = value;
            }
        }
        public override bool Enabled
        {
            get
            {
                object obj = this["Enabled"];
                // A panel with no stored flag reads as disabled.
                if (obj == null) return false;
                return (bool)obj;
            }
            set
            {
                this["Enabled"] = value;
            }
        }
        #endregion
        #endregion
    }
}
