// Stand-in for LanneDex.NextGen security objects first needed by the OTIS driver (117): the CHUID
// format field, one field of a card's CHUID (which card-format field it takes, where and how long).
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>A field of a CHUID format.</summary>
    [DataContract]
    [Serializable]
    public class CHUIDField : DataServiceObject
    {
        public virtual int CHUIDFormatID { get { object v = this["CHUIDFormatID"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["CHUIDFormatID"] = value; } }
        /// <summary>The card-format field (credential field id) the value comes from.</summary>
        public virtual int FieldNumber { get { object v = this["FieldNumber"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["FieldNumber"] = value; } }
        public virtual int FieldLength { get { object v = this["FieldLength"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["FieldLength"] = value; } }
        public virtual int FieldPosition { get { object v = this["FieldPosition"]; return v == null ? 0 : Convert.ToInt32(v); } set { this["FieldPosition"] = value; } }
    }
}
