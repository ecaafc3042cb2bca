namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various Zone alarm status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum ZoneAlarmStatus
    {
        /// <summary>
        /// Zone alarm status unknown.
        /// </summary>
        [EnumMember]
        Unknown = -1,

        /// <summary>
        /// Zone in alarm restore.
        /// </summary>
        [EnumMember]
        AlarmRestore = 0,

        /// <summary>
        /// Zone is in alarm.
        /// </summary>
        [EnumMember]
        Alarm = 1,
        // members the ITV2 server component (144) names
        Normal = 2,
    }
}
