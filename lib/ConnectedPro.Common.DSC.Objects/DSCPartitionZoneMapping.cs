/*
 * Records one partition-to-zone link as the panel reported it, carrying the database IDs alongside
 * the panel's own numbers and names. DSCPartition.Initialize finds a partition's rows with the
 * filter "DSCPartitionID = ?", bound to the partition's ObjectID, and adds them to its Container.
 * DSCPartitionID must therefore hold that ObjectID, not the panel's partition number.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// Which zone of a panel belongs to which partition (as the panel reported it), with both sides' numbers and names. Stored as "DSCPartitionZoneMapping"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCPartitionZoneMapping", false)]
    public class DSCPartitionZoneMapping : DataServiceObject
    {
        [DataMember]
        [PersistentProperty("PanelID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int PanelID
        {
            // Same Int32 column name as on DSCPartition, DSCZone and DSCKeypad.
            get { object value = this["PanelID"]; return value == null ? 0 : (int)value; }
            set { this["PanelID"] = value; }
        }

        [DataMember]
        [PersistentProperty("DSCPartitionID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int DSCPartitionID
        {
            get { object value = this["DSCPartitionID"]; return value == null ? 0 : (int)value; }
            set { this["DSCPartitionID"] = value; }
        }

        [DataMember]
        [PersistentProperty("DSCPartitionNumber", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int DSCPartitionNumber
        {
            // This is the panel's own partition number, kept apart from DSCPartitionID. For
            // example, partition 2 on the panel may have any ObjectID in the database.
            get { object value = this["DSCPartitionNumber"]; return value == null ? 0 : (int)value; }
            set { this["DSCPartitionNumber"] = value; }
        }

        [DataMember]
        [PersistentProperty("DSCPartitionName", DbType.String, Nullable = true, IsIndex = false, Size = 100)]
        public virtual string DSCPartitionName
        {
            // Display text stored alongside the number, capped at 100 characters by Size. It reads
            // as an empty string rather than null when missing.
            get { object value = this["DSCPartitionName"]; return value == null ? "" : (string)value; }
            set { this["DSCPartitionName"] = value; }
        }

        [DataMember]
        [PersistentProperty("DSCZoneID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int DSCZoneID
        {
            // A separate column from DSCZoneNumber. The lookup in DSCPartition filters only on
            // DSCPartitionID, so nothing queries by zone.
            get { object value = this["DSCZoneID"]; return value == null ? 0 : (int)value; }
            set { this["DSCZoneID"] = value; }
        }

        [DataMember]
        [PersistentProperty("DSCZoneNumber", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int DSCZoneNumber
        {
            get { object value = this["DSCZoneNumber"]; return value == null ? 0 : (int)value; }
            set { this["DSCZoneNumber"] = value; }
        }

        [DataMember]
        [PersistentProperty("DSCZoneName", DbType.String, Nullable = true, IsIndex = false, Size = 100)]
        public virtual string DSCZoneName
        {
            // Like DSCPartitionName, this is empty when missing and limited to 100 characters.
            get { object value = this["DSCZoneName"]; return value == null ? "" : (string)value; }
            set { this["DSCZoneName"] = value; }
        }
    }
}
