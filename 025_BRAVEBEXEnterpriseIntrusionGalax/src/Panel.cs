/*
 * Galaxy panel record layered on IntrusionPanel. Every member overrides a base property and
 * forwards get and set straight to the base, adding no checks, conversions or storage of its own,
 * so each value a caller reads or writes is the one IntrusionPanel keeps. Connection settings (IP
 * addresses, ports, MAC address), identity and firmware details, channel and synchronisation
 * status, and timestamps all follow this same pass-through pattern.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    /// <summary>
    /// The Guid attribute gives this class a fixed type identifier, and the DataContract attribute
    /// places it in the Galaxy objects namespace for serialization.
    /// </summary>
    [Guid("AB1E0012-D2D9-4C93-9B9E-B31197BEC816")]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
    public class Panel : BRAVEBEX.Enterprise.Common.IntrusionObjects.IntrusionPanel
    {
        #region Overridden Properties

        /// <summary>
        /// FolderID
        /// </summary>
        public override int FolderID
        {
            get
            {
                return base.FolderID;
            }
            set
            {
                base.FolderID = value;
            }
        }


        /// <summary>
        /// Panel Account Number
        /// </summary>
        public override string PanelAccountNumber
        {
            get
            {
                return base.PanelAccountNumber;
            }
            set
            {
                base.PanelAccountNumber = value;
            }
        }


        /// <summary>
        /// AlarmPort
        /// </summary>
        public override int AlarmPort
        {
            // This override adds no port range check; the integer goes to the base as given, so
            // any validation is the base's.
            get
            {
                return base.AlarmPort;
            }
            set
            {
                base.AlarmPort = value;
            }
        }


        /// <summary>
        /// CommandPort
        /// </summary>
        public override int CommandPort
        {
            // The command port is a separate property from AlarmPort, and nothing here checks that
            // the two differ.
            get
            {
                return base.CommandPort;
            }
            set
            {
                base.CommandPort = value;
            }
        }


        /// <summary>
        /// IPAddress
        /// </summary>
        public override string IPAddress
        {
            // The address string is passed through without parsing or trimming, so its format is
            // whatever the caller supplies.
            get
            {
                return base.IPAddress;
            }
            set
            {
                base.IPAddress = value;
            }
        }


        /// <summary>
        /// PanelType
        /// </summary>
        public override int PanelType
        {
            get
            {
                return base.PanelType;
            }
            set
            {
                base.PanelType = value;
            }
        }


        /// <summary>
        /// FirmwareVersion
        /// </summary>
        public override string FirmwareVersion
        {
            get
            {
                return base.FirmwareVersion;
            }
            set
            {
                base.FirmwareVersion = value;
            }
        }


        /// <summary>
        /// SynchronizationStatus
        /// </summary>
        public override PanelSynchronizeStatus SynchronizationStatus
        {
            // The PanelSynchronizeStatus value is forwarded as is; this class does not update it
            // itself, for example when LastSynchronizeTime changes.
            get
            {
                return base.SynchronizationStatus;
            }
            set
            {
                base.SynchronizationStatus = value;
            }
        }


        /// <summary>
        /// CommandChannelStatus
        /// </summary>
        public override ChannelStatusEnum CommandChannelStatus
        {
            // Command and alarm channel status are separate ChannelStatusEnum values, and setting
            // one here has no effect on the other.
            get
            {
                return base.CommandChannelStatus;
            }
            set
            {
                base.CommandChannelStatus = value;
            }
        }


        /// <summary>
        /// AlarmChannelStatus
        /// </summary>
        public override ChannelStatusEnum AlarmChannelStatus
        {
            get
            {
                return base.AlarmChannelStatus;
            }
            set
            {
                base.AlarmChannelStatus = value;
            }
        }


        /// <summary>
        /// MACAddress
        /// </summary>
        public override string MACAddress
        {
            get
            {
                return base.MACAddress;
            }
            set
            {
                base.MACAddress = value;
            }
        }



        /// <summary>
        /// LastModifiedTime
        /// </summary>
        public override DateTime LastModifiedTime
        {
            // The DateTime is forwarded without conversion, so its Kind (local or UTC) is whatever
            // the caller assigned.
            get
            {
                return base.LastModifiedTime;
            }
            set
            {
                base.LastModifiedTime = value;
            }
        }


        /// <summary>
        /// LastSynchronizeTime
        /// </summary>
        public override DateTime LastSynchronizeTime
        {
            get
            {
                return base.LastSynchronizeTime;
            }
            set
            {
                base.LastSynchronizeTime = value;
            }
        }


        /// <summary>
        /// HostIPAddress
        /// </summary>
        public override string HostIPAddress
        {
            // HostIPAddress is separate from IPAddress, and neither setter touches the other.
            get
            {
                return base.HostIPAddress;
            }
            set
            {
                base.HostIPAddress = value;
            }
        }
        #endregion
    }
}
