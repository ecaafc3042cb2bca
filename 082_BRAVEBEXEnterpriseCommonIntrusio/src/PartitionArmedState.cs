namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various partition armed state.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PartitionArmedState
    {
        /// <summary>
        /// Unknown partition armed state.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Partition is armed.
        /// </summary>
        [EnumMember]
        Armed,

        /// <summary>
        /// Partition is disarmed.
        /// </summary>
        [EnumMember]
        Disarmed,
    }
}
