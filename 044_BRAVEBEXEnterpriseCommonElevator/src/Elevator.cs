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
    ///     The Elevator object class
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Enterprise.Common.ElevatorObjects")]
    [PersistentClass("Elevator", false)]
    [Guid("4877CE40-D37F-4B8B-A8E1-F4234F4C5C06")]
    public class Elevator: CoreDevice
    {
        #region constructors 
        /// <summary>
        /// A parameterless constructor is kept so the persistence layer and data contract
        /// serializer can create instances.
        /// </summary>
        public Elevator()
        {
        }
        #endregion

        #region persistent properties 
        /// <summary>
        /// Property to store the group ID of the elevator to communicate with
        /// </summary>
        [PersistentProperty("GroupID", DbType.Int32, Nullable=false, IsIndex=false, DefaultValue=1)]
        public virtual int GroupID
        {
            get
            {
                // This getter does not apply the declared DefaultValue of 1; an empty bag reads as
                // int.MinValue.
                object obj = this["GroupID"];
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["GroupID"] = value;
            }
        }
        /// <summary>
        /// Property to store the IP Address of the primary server to communicate with
        /// </summary>
        [PersistentProperty("ServerIPAddress", DbType.String, Nullable=true, IsIndex=false)]
        public virtual string ServerIPAddress
        {
            get
            {
                object obj = this["ServerIPAddress"];
                // An unset address reads as string.Empty; the text format is not checked here.
                if (obj == null) return string.Empty;
                return (string)obj;
            }
            set
            {
                this["ServerIPAddress"] = value;
            }
        }
        /// <summary>
        /// Property to store the IP Address of the master server to communicate with (will be different for primary and backup servers)
        /// </summary>
        [PersistentProperty("MasterIPAddress", DbType.String, Nullable=true, IsIndex=false)]
        public virtual string MasterIPAddress
        {
            get
            {
                object obj = this["MasterIPAddress"];
                // Stored as free text; any address validation must happen before this setter is
                // called.
                if (obj == null) return string.Empty;
                return (string)obj;
            }
            set
            {
                this["MasterIPAddress"] = value;
            }
        }
        /// <summary>
        /// Property to store the IP Address of the backup master server to communicate with (will be different for primary and backup servers)
        /// </summary>
        [PersistentProperty("BackupIPAddress", DbType.String, Nullable=true, IsIndex=false)]
        public virtual string BackupIPAddress
        {
            get
            {
                object obj = this["BackupIPAddress"];
                // An empty string means no backup master address is configured.
                if (obj == null) return string.Empty;
                return (string)obj;
            }
            set
            {
                this["BackupIPAddress"] = value;
            }
        }
        /// <summary>
        /// Property to store the subnet mask of the server IP address
        /// </summary>
        [PersistentProperty("ServerIPAddressSubnetMask", DbType.String, Nullable=true, IsIndex=false, DefaultValue="255.255.255.0")]
        public virtual string ServerIPAddressSubnetMask
        {
            get
            {
                object obj = this["ServerIPAddressSubnetMask"];
                if (obj == null) return string.Empty;
                return (string)obj;
            }
            set
            {
                this["ServerIPAddressSubnetMask"] = value;
            }
        }
        /// <summary>
        /// Property to store the poll time to check for groups outside the Master Server
        /// </summary>
        [PersistentProperty("PollTime", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=6)]
        public virtual int PollTime
        {
            get
            {
                object obj = this["PollTime"];
                // The declared default is 6, but an unfilled object reads as int.MinValue; the
                // unit is not set here.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["PollTime"] = value;
            }
        }
        /// <summary>
        /// Property to store the default connected ID of Landing Matrix
        /// </summary>
        [PersistentProperty("GlobalConnectedLandingMatrixID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int GlobalConnectedLandingMatrixID
        {
            get
            {
                object obj = this["GlobalConnectedLandingMatrixID"];
                // int.MinValue means no group-wide connected matrix is set.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["GlobalConnectedLandingMatrixID"] = value;
            }
        }
        /// <summary>
        /// Property to store the default disconnected ID of Landing Matrix
        /// </summary>
        [PersistentProperty("GlobalDisconnectedLandingMatrixID", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int GlobalDisconnectedLandingMatrixID
        {
            get
            {
                object obj = this["GlobalDisconnectedLandingMatrixID"];
                // int.MinValue means no group-wide disconnected matrix is set.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["GlobalDisconnectedLandingMatrixID"] = value;
            }
        }
        /// <summary>
        /// Property to store the global DOP disconnect mask
        /// </summary>
        [PersistentProperty("GlobalDisconnectedMaskID", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=DOPDisconnectLock.Open)]
        public virtual DOPDisconnectLock GlobalDisconnectedMaskID
        {
            get
            {
                object obj = this["GlobalDisconnectedMaskID"];
                // Falls back to Open, matching the declared DefaultValue.
                if (obj == null) return DOPDisconnectLock.Open;
                return (DOPDisconnectLock)obj;
            }
            set
            {
                this["GlobalDisconnectedMaskID"] = value;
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
        /// <summary>
        /// Property to store the port number used for communication
        /// </summary>
        [PersistentProperty("PortNumber", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int PortNumber
        {
            get
            {
                object obj = this["PortNumber"];
                // The column is nullable and no range check is made; int.MinValue means no port is
                // configured.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["PortNumber"] = value;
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
                // The primary link status is held by the base class; the backup and EDA statuses
                // below are stored separately.
                return base.CommunicationStatus;
            }
            set
            {
                base.CommunicationStatus = value;
            }
        }
        #endregion
        #region comms client 
        /// <summary>
        /// Property to store the status of the Backup Router used for Elevator Helper.
        /// </summary>
        [PersistentProperty("BackupCommunicationStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=CommunicationStateEnum.Off)]
        public virtual CommunicationStateEnum BackupCommunicationStatus
        {
            get
            {
                object obj = this["BackupCommunicationStatus"];
                // Each router status defaults to Off, so an unreported link never reads as
                // connected.
                if (obj == null) return CommunicationStateEnum.Off;
                return (CommunicationStateEnum)obj;
            }
            set
            {
                this["BackupCommunicationStatus"] = value;
            }
        }
        /// <summary>
        /// Property to store the status of the Primary EDA Router used for Elevator Helper.
        /// </summary>
        [PersistentProperty("EDAPrimaryCommunicationStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=CommunicationStateEnum.Off)]
        public virtual CommunicationStateEnum EDAPrimaryCommunicationStatus
        {
            get
            {
                object obj = this["EDAPrimaryCommunicationStatus"];
                // Defaults to Off until a status has been stored.
                if (obj == null) return CommunicationStateEnum.Off;
                return (CommunicationStateEnum)obj;
            }
            set
            {
                this["EDAPrimaryCommunicationStatus"] = value;
            }
        }
        /// <summary>
        /// Property to store the status of the Backup EDA Router used for Elevator Helper.
        /// </summary>
        [PersistentProperty("EDABackupCommunicationStatus", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=CommunicationStateEnum.Off)]
        public virtual CommunicationStateEnum EDABackupCommunicationStatus
        {
            get
            {
                object obj = this["EDABackupCommunicationStatus"];
                // Defaults to Off until a status has been stored.
                if (obj == null) return CommunicationStateEnum.Off;
                return (CommunicationStateEnum)obj;
            }
            set
            {
                this["EDABackupCommunicationStatus"] = value;
            }
        }
        #endregion
        #region group 
        [PersistentProperty("ExemptionGroup", DbType.Int32, Nullable=true, IsIndex=false)]
        public virtual int ExemptionGroup
        {
            get
            {
                object obj = this["ExemptionGroup"];
                // An unset value reads as int.MinValue.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["ExemptionGroup"] = value;
            }
        }
        /// <summary>
        /// Property to store the total number of floors that are supported by this elevator group
        /// </summary>
        [PersistentProperty("NumberOfFloors", DbType.Int32, Nullable=true, IsIndex=false, DefaultValue=0)]
        public virtual int NumberOfFloors
        {
            get
            {
                object obj = this["NumberOfFloors"];
                // An unset value reads as int.MinValue, not the declared default of 0.
                if (obj == null) return int.MinValue;
                return (int)obj;
            }
            set
            {
                this["NumberOfFloors"] = value;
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
        public override bool Enabled
        {
            get
            {
                object obj = this["Enabled"];
                // A group with no stored flag reads as disabled.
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
