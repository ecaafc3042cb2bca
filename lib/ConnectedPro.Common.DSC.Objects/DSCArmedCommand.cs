using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// Event action: arm a partition (PartitionGuid) in the given mode, with the access code. Stored as "DSCArmedCommand"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCArmedCommand", false)]
    public class DSCArmedCommand : CoreActionItem
    {
        [DataMember]
        [PersistentProperty("PartitionGuid", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid PartitionGuid
        {
            get { object value = this["PartitionGuid"]; return value == null ? Guid.Empty : (Guid)value; }
            set { this["PartitionGuid"] = value; }
        }

        [DataMember]
        [PersistentProperty("Modes", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual PartitionOperationMode Modes
        {
            get { object value = this["Modes"]; return value == null ? PartitionOperationMode.Unknown : (PartitionOperationMode)value; }
            // Stored as an int so the column keeps its Int32 type.
            set { this["Modes"] = (int)value; }
        }

        [DataMember]
        [PersistentProperty("AccessCode", DbType.String, Nullable = true, IsIndex = false, Size = 50)]
        public virtual string AccessCode
        {
            get { object value = this["AccessCode"]; return value == null ? "" : (string)value; }
            set { this["AccessCode"] = value; }
        }
    }
}
