namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;
    /// <summary>
    /// Enum definition to represent various tamper status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PanelTamperStatusEnum
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Panel in Tamper.
        /// </summary>
        [EnumMember]
        Tamper = 1,

        /// <summary>
        /// Panel out of Tamper.
        /// </summary>
        [EnumMember]
        TamperRestored = 2,
    }
}
