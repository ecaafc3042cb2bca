namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various Zone fault status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum ZoneFaultStatusEnum
    {
        /// <summary>
        /// Zone fault unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Zone has Fault.
        /// </summary>
        [EnumMember]
        Fault,

        /// <summary>
        /// Zone has No fault.
        /// </summary>
        [EnumMember]
        NoFault,
    }
}
