namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various Partition trouble status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PartitionTroubleStatusEnum
    {
        /// <summary>
        /// Partition Unknown Trouble status.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Trouble present in Partition.
        /// </summary>
        [EnumMember]
        TroublesPresent,

        /// <summary>
        /// No trouble present in Partition.
        /// </summary>
        [EnumMember]
        NoTroublesPresent,
    }
}
