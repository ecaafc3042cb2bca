namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various partition zone bypass status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PartitionZoneBypassStatusEnum
    {
        /// <summary>
        /// Unknown partition zone bypass status.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// Zone(s) bypassed in partition.
        /// </summary>
        [EnumMember]
        ZonesBypassed,
        
        /// <summary>
        /// No zone(s) bypassed in partition.
        /// </summary>
        [EnumMember]
        NoZonesBypassed
    }
}
