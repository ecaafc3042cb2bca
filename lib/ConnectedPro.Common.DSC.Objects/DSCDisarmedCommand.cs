using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// Event action: disarm a partition (PartitionGuid) with the access code. Stored as "DSCDisarmedCommand"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCDisarmedCommand", false)]
    public class DSCDisarmedCommand : CoreActionItem
    {
        [DataMember]
        [PersistentProperty("PartitionGuid", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid PartitionGuid
        {
            get { object value = this["PartitionGuid"]; return value == null ? Guid.Empty : (Guid)value; }
            set { this["PartitionGuid"] = value; }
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
