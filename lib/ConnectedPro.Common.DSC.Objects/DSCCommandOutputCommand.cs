using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// Event action: activate command output 1-4 of a partition (PartitionGuid). Stored as "DSCCommandOutputCommand"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCCommandOutputCommand", false)]
    public class DSCCommandOutputCommand : CoreActionItem
    {
        [DataMember]
        [PersistentProperty("PartitionGuid", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid PartitionGuid
        {
            get { object value = this["PartitionGuid"]; return value == null ? Guid.Empty : (Guid)value; }
            set { this["PartitionGuid"] = value; }
        }

        [DataMember]
        [PersistentProperty("OutputNumber", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCOutputNumber OutputNumber
        {
            get { object value = this["OutputNumber"]; return value == null ? DSCOutputNumber.Output1 : (DSCOutputNumber)value; }
            set { this["OutputNumber"] = value; }
        }
    }
}
