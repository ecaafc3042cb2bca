/*
 * Declares a serializable input state enum whose default, 0, is Unknown, followed by Active,
 * Inactive and Disabled.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
    public enum InputStateStatusEnum
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Active = 1,
        [EnumMember] Inactive = 2,
        [EnumMember] Disabled = 3
    };
}
