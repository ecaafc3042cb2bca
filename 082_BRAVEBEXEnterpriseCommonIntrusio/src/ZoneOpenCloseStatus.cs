namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various Zone open close status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum ZoneOpenCloseStatus
    {
        /// <summary>
        /// Unknown Zone open close status.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Zone is closed.
        /// </summary>
        [EnumMember]
        Close,

        /// <summary>
        /// Zone is opened.
        /// </summary>
        [EnumMember]
        Open,
    }
}
