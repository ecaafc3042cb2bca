namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various partition ready status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PartitionReadyStateEnum
    {
        /// <summary>
        /// Unknown partition ready state.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Partition is in ready state.
        /// </summary>
        [EnumMember]
        Ready,

        /// <summary>
        /// Partition is not in ready state.
        /// </summary>
        [EnumMember]
        NotReady,
    }
}
