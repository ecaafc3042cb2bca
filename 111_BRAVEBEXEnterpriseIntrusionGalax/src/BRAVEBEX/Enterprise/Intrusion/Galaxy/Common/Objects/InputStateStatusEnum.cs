using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    /// <summary>
    /// Zero, Unknown, is what an unassigned field reads as. Disabled is a separate state from
    /// Inactive, so a check for "not active" has to cover both.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects")]
    public enum InputStateStatusEnum
    {
        Unknown = 0,
        Active = 1,
        Inactive = 2,
        Disabled = 3
    };
}
