/*
 * Defines two three-state enums, serialized by name, that report whether an AC trouble or a
 * low-battery condition is active or restored.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ZoneACTroubleStatus
    {
        /// <summary>
        /// Unknown takes value 0, so an unset field of either enum reads as Unknown.
        /// </summary>
        [EnumMember] Unknown,
        [EnumMember] Active,
        [EnumMember] Restore
    }

    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ZoneLowBatteryStatus
    {
        [EnumMember] Unknown,
        [EnumMember] Active,
        [EnumMember] Restore
    }
}
