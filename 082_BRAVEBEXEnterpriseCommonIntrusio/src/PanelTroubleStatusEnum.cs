namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// Enum definition to represent various trouble status.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PanelTroubleStatusEnum
    {
        /// <summary>
        /// Unknown Trouble status.
        /// </summary>
        [EnumMember]
        Unknown,

        /// <summary>
        /// No trouble present in panel.
        /// </summary>
        [EnumMember]
        NoTroublesPresent,

        /// <summary>
        /// Trouble present in panel.
        /// </summary>
        [EnumMember]
        TroublesPresent,
        // members the Galaxy server component (109) names
        ACFailure = 3,
    }
}
