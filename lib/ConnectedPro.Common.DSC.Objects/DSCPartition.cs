using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// A partition of a DSC panel and its states. Stored as "DSCPartition"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCPartition", false)]
    public class DSCPartition : CoreEdgeDevice
    {
        [DataMember]
        [PersistentProperty("PanelID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int PanelID
        {
            get { object value = this["PanelID"]; return value == null ? 0 : (int)value; }
            set { this["PanelID"] = value; }
        }

        [DataMember]
        [PersistentProperty("PartitionNumber", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int PartitionNumber
        {
            get { object value = this["PartitionNumber"]; return value == null ? 0 : (int)value; }
            set { this["PartitionNumber"] = value; }
        }

        [DataMember]
        [PersistentProperty("PartitionStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPartitionStatus PartitionStatus
        {
            get { object value = this["PartitionStatus"]; return value == null ? DSCPartitionStatus.Unknown : (DSCPartitionStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["PartitionStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("ReadyStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPartitionReadyStatus ReadyStatus
        {
            get { object value = this["ReadyStatus"]; return value == null ? DSCPartitionReadyStatus.Unknown : (DSCPartitionReadyStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["ReadyStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("ArmedStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPartitionArmedStatus ArmedStatus
        {
            get { object value = this["ArmedStatus"]; return value == null ? DSCPartitionArmedStatus.Unknown : (DSCPartitionArmedStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["ArmedStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("AlarmStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPartitionAlarmStatus AlarmStatus
        {
            get { object value = this["AlarmStatus"]; return value == null ? DSCPartitionAlarmStatus.Unknown : (DSCPartitionAlarmStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["AlarmStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("UseStatus", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCPartitionUseStatus UseStatus
        {
            get { object value = this["UseStatus"]; return value == null ? DSCPartitionUseStatus.Unknown : (DSCPartitionUseStatus)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["UseStatus"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("SendMonitoringStation", DbType.Boolean, Nullable = true, IsIndex = false)]
        public virtual bool SendMonitoringStation
        {
            get { object value = this["SendMonitoringStation"]; return value == null ? false : (bool)value; }
            set { this["SendMonitoringStation"] = value; }
        }

        /// <summary>
        /// Loaded with its aggregates, a partition's Container holds its zone mappings (the
        /// DSCPartitionZoneMapping rows whose DSCPartitionID is this partition), which the
        /// partition editor's zone list shows.
        /// </summary>
        protected override void Initialize(bool loadAggregateCollection)
        {
            base.Initialize(loadAggregateCollection);
            if (!loadAggregateCollection || ObjectID == 0)
            {
                return;
            }
            var mappings = (DataServiceCollection)ClientServerConnection.Instance.FindCollection(
                typeof(DSCPartitionZoneMapping), "DSCPartitionID = ?", new object[] { ObjectID });
            foreach (DataServiceObject mapping in mappings)
            {
                Container.Add(mapping);
            }
        }
    }
}
