using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Partitions Armed state
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum PartitionArmedStateLiteEnum
    {
        /// <summary>
        /// Unknown
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Partition is armed status
        /// </summary>
        [EnumMember]
        Armed = 1,

        /// <summary>
        /// Partition is disarmed status
        /// </summary>
        [EnumMember]
        Disarmed = 2,
    }
}
