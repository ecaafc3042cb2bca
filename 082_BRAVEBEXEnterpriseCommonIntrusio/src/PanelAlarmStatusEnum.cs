namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various alarm status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PanelAlarmStatusEnum
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Panel has alarm.
        /// </summary>
        [EnumMember]
        Alarm = 1,

        /// <summary>
        /// Panel alarm has been restored.
        /// </summary>
        [EnumMember]
        AlarmRestored = 2,
    }
}
