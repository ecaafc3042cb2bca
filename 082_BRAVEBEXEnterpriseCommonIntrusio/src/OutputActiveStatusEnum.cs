namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Enum definition to represent various output active status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum OutputActiveStatusEnum
    {
        /// <summary>
        /// Unknown status.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Output is active.
        /// </summary>
        [EnumMember]
        Active = 1,

        /// <summary>
        /// Output is inactive.
        /// </summary>
        [EnumMember]
        Inactive = 2,

        /// <summary>
        /// Output active status is momentary.
        /// </summary>
        [EnumMember]
        Momentary = 3,

        /// <summary>
        /// Output active status is pulsed.
        /// </summary>
        [EnumMember]
        Pulsed = 4,
    }
}
