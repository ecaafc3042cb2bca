namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various partition alarm in memory status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PartitionAlarmInMemoryStatusEnum
    {
        /// <summary>
        /// Unknown partition alarm in memory status.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// No alarms in memory.
        /// </summary>
        [EnumMember]
        NoAlarmsInMemory,

        /// <summary>
        /// Alarms in memory.
        /// </summary>
        [EnumMember]
        AlarmsInMemory,
    }
}
