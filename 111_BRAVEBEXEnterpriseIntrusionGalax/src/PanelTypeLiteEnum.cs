using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Type of Panel
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum PanelTypeLiteEnum
    {
        /// <summary>
        /// Unknown Type
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// 48 Zone GD Panel
        /// </summary>
        [EnumMember]
        GD48 = 1,

        /// <summary>
        /// 96 Zone GD Panel
        /// </summary>
        [EnumMember]
        GD96 = 2,

        /// <summary>
        /// 264 Zone GD Panel
        /// </summary>
        [EnumMember]
        GD264 = 3,

        /// <summary>
        /// 520 Zone GD Panel
        /// </summary>
        [EnumMember]
        GD520 = 4
    }
}
