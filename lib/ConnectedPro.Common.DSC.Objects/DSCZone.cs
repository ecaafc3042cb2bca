using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// A zone of a DSC panel and its states. Stored as "DSCZone"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCZone", false)]
    public class DSCZone : CoreEdgeDevice
    {
        [DataMember]
        [PersistentProperty("PanelID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int PanelID
        {
            get { object value = this["PanelID"]; return value == null ? 0 : (int)value; }
            set { this["PanelID"] = value; }
        }

        [DataMember]
        [PersistentProperty("ZoneNumber", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int ZoneNumber
        {
            get { object value = this["ZoneNumber"]; return value == null ? 0 : (int)value; }
            set { this["ZoneNumber"] = value; }
        }

        [DataMember]
        [PersistentProperty("ZoneStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCZoneStatus ZoneStatus
        {
            get { object value = this["ZoneStatus"]; return value == null ? DSCZoneStatus.Unknown : (DSCZoneStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["ZoneStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("AlarmStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCZoneAlarmStatus AlarmStatus
        {
            get { object value = this["AlarmStatus"]; return value == null ? DSCZoneAlarmStatus.Unknown : (DSCZoneAlarmStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["AlarmStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("TamperStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCZoneTamperStatus TamperStatus
        {
            get { object value = this["TamperStatus"]; return value == null ? DSCZoneTamperStatus.Unknown : (DSCZoneTamperStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["TamperStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("FaultStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCZoneFaultStatus FaultStatus
        {
            get { object value = this["FaultStatus"]; return value == null ? DSCZoneFaultStatus.Unknown : (DSCZoneFaultStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["FaultStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("OpenStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCZoneOpenStatus OpenStatus
        {
            get { object value = this["OpenStatus"]; return value == null ? DSCZoneOpenStatus.Unknown : (DSCZoneOpenStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["OpenStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("UseStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCZoneUseStatus UseStatus
        {
            get { object value = this["UseStatus"]; return value == null ? DSCZoneUseStatus.Unknown : (DSCZoneUseStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["UseStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("SendToMonitorStation", DbType.Boolean, Nullable = true, IsIndex = false)]
        public virtual bool SendToMonitorStation
        {
            get { object value = this["SendToMonitorStation"]; return value == null ? false : (bool)value; }
            set { this["SendToMonitorStation"] = value; }
        }
    }
}
