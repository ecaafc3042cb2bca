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
        // members the Galaxy (109) and ITV2 (144) server components name: the operator's and the
        // actions' synchronization, a download from the panel
        All = SynchronizeFromPanel,
        Standard = SynchronizeFromPanel,
    }
}
