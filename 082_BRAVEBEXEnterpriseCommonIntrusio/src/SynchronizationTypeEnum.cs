namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Synchronization Type.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum SynchronizationTypeEnum
    {
        /// <summary>
        /// Synchronization type unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Synchronize from panel.
        /// </summary>
        [EnumMember]
        SynchronizeFromPanel,

        /// <summary>
        /// Synchronize to panel.
        /// </summary>
        [EnumMember]
        SynchronizeToPanel,
        // members the Galaxy server component (109) names
        All = 3,
        Standard = 4,
    }
}
