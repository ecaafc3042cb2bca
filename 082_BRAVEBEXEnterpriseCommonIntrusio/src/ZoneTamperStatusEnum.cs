namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various Zone tamper status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum ZoneTamperStatusEnum
    {
        /// <summary>
        /// Unknown Zone tamper status.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Zone sensor is tampered.
        /// </summary>
        [EnumMember]
        Tamper,

        /// <summary>
        /// Zone sensor is not in tamper.
        /// </summary>
        [EnumMember]
        NotInTamper,
    }
}
