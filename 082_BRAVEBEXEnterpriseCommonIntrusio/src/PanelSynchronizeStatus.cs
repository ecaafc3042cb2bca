namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Panel Synchronize Status 
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PanelSynchronizeStatus
    {
        /// <summary>
        /// Panel Synchronize status Unknown
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// Panel Synchronizing in progress.
        /// </summary>
        [EnumMember]
        Synchronizing,

        /// <summary>
        /// Panel Synchronized successfully.
        /// </summary>
        [EnumMember]
        Synchronized,

        /// <summary>
        /// Panel Synchronization Failed
        /// </summary>
        [EnumMember]
        SynchronizationFailed,

        /// <summary>
        /// Panel Synchronize is Start.
        /// </summary>
        [EnumMember]
        StartSynchronization,

        /// <summary>
        /// Synchronization was stopped.
        /// </summary>
        [EnumMember]
        SynchronizationStopped,
        // members the Galaxy server component (109) names
        NotSynchronized = 6,
        PartitialSynchronized = 7,
        // member the Galaxy output add-in (041) names
        Modified = 9,
        // member the Galaxy client (047) names
        Invalid = 38,
    }
}
