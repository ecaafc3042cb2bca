using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Zone Alarm Status
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum ZoneAlarmStatusLiteEnum
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown = -1,

        /// <summary>
        /// Zone State is AlarmRestore
        /// </summary>
        [EnumMember]
        AlarmRestore = 0,

        /// <summary>
        /// Zone state is Alarm
        /// </summary>
        [EnumMember]
        Alarm = 1,
    }
}
