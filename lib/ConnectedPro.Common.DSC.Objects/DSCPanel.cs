/*
 * Holds one panel's connection settings, installer code and last known statuses as a persistent
 * object. PortType decides which connection fields apply. dscHelper.SendCommand uses TCP with
 * IPAddress and TCPPort only when the port type name is Ethernet, in any case. Otherwise it opens
 * COM plus ComPortNumber at BaudRate, which it receives as a string. Status columns hold enum
 * values stored as ints, and a missing one reads as the enum's Unknown member.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// A DSC PowerSeries panel: how the server reaches it (serial port or IP), its installer code and the statuses the server keeps. Stored as "DSCPanel"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCPanel", false)]
    public class DSCPanel : CoreDevice
    {
        [DataMember]
        [PersistentProperty("SystemVersion", DbType.String, Nullable = true, IsIndex = false, Size = 50)]
        public virtual string SystemVersion
        {
            // A missing version reads as an empty string rather than null, so callers can compare
            // or concatenate it without a null check.
            get { object value = this["SystemVersion"]; return value == null ? "" : (string)value; }
            set { this["SystemVersion"] = value; }
        }

        [DataMember]
        [PersistentProperty("ComPortNumber", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int ComPortNumber
        {
            // A missing value reads as 1. dscHelper builds the port name as "COM" plus this
            // number, so 3 gives "COM3" and an unset panel targets COM1.
            get { object value = this["ComPortNumber"]; return value == null ? 1 : (int)value; }
            set { this["ComPortNumber"] = value; }
        }

        [DataMember]
        [PersistentProperty("BaudRate", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int BaudRate
        {
            // Kept as an int, but dscHelper.SendCommand takes the rate as a string and parses it
            // with the invariant culture, so the value is passed as digits such as "9600".
            get { object value = this["BaudRate"]; return value == null ? 0 : (int)value; }
            set { this["BaudRate"] = value; }
        }

        [DataMember]
        [PersistentProperty("TimeZone", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int TimeZone
        {
            get { object value = this["TimeZone"]; return value == null ? 0 : (int)value; }
            set { this["TimeZone"] = value; }
        }

        [DataMember]
        [PersistentProperty("PortType", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPortType PortType
        {
            // With the Serial default, a panel saved without a port type is reached through
            // ComPortNumber and BaudRate. IPAddress and TCPPort are not used for it.
            get { object value = this["PortType"]; return value == null ? DSCPortType.Serial : (DSCPortType)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["PortType"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("IPAddress", DbType.String, Nullable = true, IsIndex = false, Size = 50)]
        public virtual string IPAddress
        {
            // Used only on the Ethernet path, both for the ping probe and the TCP connect. A
            // serial panel can leave it at the empty-string default.
            get { object value = this["IPAddress"]; return value == null ? "" : (string)value; }
            set { this["IPAddress"] = value; }
        }

        [DataMember]
        [PersistentProperty("TCPPort", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int TCPPort
        {
            // Paired with IPAddress for the Ethernet link; it reads 0 when missing.
            get { object value = this["TCPPort"]; return value == null ? 0 : (int)value; }
            set { this["TCPPort"] = value; }
        }

        [DataMember]
        [PersistentProperty("AutoTimeDelay", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int AutoTimeDelay
        {
            // Unlike the other numeric settings, a missing value reads as 60 rather than 0 or 1.
            get { object value = this["AutoTimeDelay"]; return value == null ? 60 : (int)value; }
            set { this["AutoTimeDelay"] = value; }
        }

        [DataMember]
        [PersistentProperty("LastSynchronizeTime", DbType.DateTime, Nullable = true, IsIndex = false, DateTimeKind = DateTimeKind.Utc)]
        public virtual DateTime LastSynchronizeTime
        {
            // Kept in UTC as its DateTimeKind states. A missing value reads as DateTime.MinValue,
            // which sorts before any real sync time, so a never-synchronized panel compares as
            // oldest.
            get { object value = this["LastSynchronizeTime"]; return value == null ? DateTime.MinValue : (DateTime)value; }
            set { this["LastSynchronizeTime"] = value; }
        }

        [DataMember]
        [PersistentProperty("CommnicationStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPanelCommunicationStatus CommnicationStatus
        {
            // The property and column keep this spelling. Renaming either would break the mapping
            // to the stored column and the DataMember name clients see.
            get { object value = this["CommnicationStatus"]; return value == null ? DSCPanelCommunicationStatus.Unknown : (DSCPanelCommunicationStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["CommnicationStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("OnlineStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPanelOnlineStatus OnlineStatus
        {
            get { object value = this["OnlineStatus"]; return value == null ? DSCPanelOnlineStatus.Unknown : (DSCPanelOnlineStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["OnlineStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("TroubleStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPanelTroubleStatus TroubleStatus
        {
            get { object value = this["TroubleStatus"]; return value == null ? DSCPanelTroubleStatus.Unknown : (DSCPanelTroubleStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["TroubleStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("TamperStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPanelTamperStatus TamperStatus
        {
            get { object value = this["TamperStatus"]; return value == null ? DSCPanelTamperStatus.Unknown : (DSCPanelTamperStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["TamperStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("AlarmStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPanelAlarmStatus AlarmStatus
        {
            get { object value = this["AlarmStatus"]; return value == null ? DSCPanelAlarmStatus.Unknown : (DSCPanelAlarmStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["AlarmStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("PanelStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPanelStatus PanelStatus
        {
            get { object value = this["PanelStatus"]; return value == null ? DSCPanelStatus.Unknown : (DSCPanelStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["PanelStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("IsGettingDSCPartition", DbType.Boolean, Nullable = true, IsIndex = false)]
        public virtual bool IsGettingDSCPartition
        {
            get { object value = this["IsGettingDSCPartition"]; return value == null ? false : (bool)value; }
            set { this["IsGettingDSCPartition"] = value; }
        }

        [DataMember]
        [PersistentProperty("ClientVisualKeyPadGUID", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid ClientVisualKeyPadGUID
        {
            // A missing value reads as Guid.Empty, so comparing against Guid.Empty tells whether a
            // client visual keypad is linked.
            get { object value = this["ClientVisualKeyPadGUID"]; return value == null ? Guid.Empty : (Guid)value; }
            set { this["ClientVisualKeyPadGUID"] = value; }
        }

        [DataMember]
        [PersistentProperty("Password", DbType.Binary, Nullable = true, IsIndex = false)]
        public virtual byte[] Password
        {
            // No default applies here, so a missing value returns null. dscHelper.SendCommand
            // turns null into an empty installer code. Otherwise it decodes the bytes with
            // Encoding.Unicode and places the text after the parameters in the frame.
            get { return (byte[])this["Password"]; }
            set { this["Password"] = value; }
        }

        [DataMember]
        [PersistentProperty("IsAutoSync", DbType.Boolean, Nullable = true, IsIndex = false)]
        public virtual bool IsAutoSync
        {
            // This and IsRemoveUnused both read as true when the row holds no value, so such a
            // panel behaves as if both were switched on.
            get { object value = this["IsAutoSync"]; return value == null ? true : (bool)value; }
            set { this["IsAutoSync"] = value; }
        }

        [DataMember]
        [PersistentProperty("IsRemoveUnused", DbType.Boolean, Nullable = true, IsIndex = false)]
        public virtual bool IsRemoveUnused
        {
            get { object value = this["IsRemoveUnused"]; return value == null ? true : (bool)value; }
            set { this["IsRemoveUnused"] = value; }
        }
    }
}
