namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various partition alarm state.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PartitionAlarmStateEnum
    {
        /// <summary>
        /// Unknown partition alarm state.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Partition is in normal state.
        /// </summary>
        [EnumMember]
        Normal,

        /// <summary>
        /// Partition is in alarm state.
        /// </summary>
        [EnumMember]
        Alarm,
    }
}
