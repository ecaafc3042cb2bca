using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// Event action: raise a Fire, Auxiliary or Panic alarm on a panel (PanelGuid). Stored as "DSCFAPAlarmCommand"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCFAPAlarmCommand", false)]
    public class DSCFAPAlarmCommand : CoreActionItem
    {
        [DataMember]
        [PersistentProperty("PanelGuid", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid PanelGuid
        {
            get { object value = this["PanelGuid"]; return value == null ? Guid.Empty : (Guid)value; }
            set { this["PanelGuid"] = value; }
        }

        [DataMember]
        [PersistentProperty("KeyType", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual DSCKeyType KeyType
        {
            get { object value = this["KeyType"]; return value == null ? DSCKeyType.Fire : (DSCKeyType)value; }
            set { this["KeyType"] = value; }
        }
    }
}
