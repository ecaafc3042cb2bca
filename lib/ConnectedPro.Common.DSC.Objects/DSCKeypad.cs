using System;
using System.Data;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.EventManagement;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// A keypad of a DSC panel. Stored as "DSCKeypad"; each property reads and
    /// writes its column in the object's property bag, a missing value reading as the default shown.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    [Serializable]
    [PersistentClass("DSCKeypad", false)]
    public class DSCKeypad : CoreEdgeDevice
    {
        [DataMember]
        [PersistentProperty("PanelID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int PanelID
        {
            get { object value = this["PanelID"]; return value == null ? 0 : (int)value; }
            set { this["PanelID"] = value; }
        }
    }
}
