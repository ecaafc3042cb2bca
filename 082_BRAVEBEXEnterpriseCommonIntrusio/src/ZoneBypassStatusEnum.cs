namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various Zone Bypass status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum ZoneBypassStatusEnum
    {
        /// <summary>
        /// Unknown zone bypass status.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Zone has been bypassed.
        /// </summary>
        [EnumMember]
        Bypassed,

        /// <summary>
        /// Zone Not bypassed.
        /// </summary>
        [EnumMember]
        NotBypassed,
    }
}
