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
        // members the ITV2 server component (144) names
        Failed = 8,
        // member the Galaxy output add-in (041) names
        Modified = 9,
        // members the ITV2 client (124) names
        Downloading = 12,
        Error_Synchronizing = 13,
        ForceSynchronizeMode = 14,
        Importing = 15,
        ImportingAndExporting = 16,
        InProgress = 17,
        InSync = 18,
        NotSynced = 19,
        Partial = 20,
        Passed = 21,
        PendingChanges = 22,
        Queued = 23,
        Saving = 24,
        StartedDeviceDataImport = 25,
        SynchronizationPending = 26,
        SynchronizeFailed = 27,
        Syncing = 28,
        Syncronizing = 29,
        Waiting_Action = 30,
        // members the ITV2 client (124) names
        ScheduledForAfterExpansionBoardUpdate = 31,
        // members the Galaxy client (047) names
        AutoSynchronizing = 32,
        AwaitingAcknowledge = 33,
        DownloadInProgress = 34,
        Error = 35,
        FailedDuringSync = 36,
        Initialize = 37,
        Invalid = 38,
        Offline = 39,
        Pause = 40,
        Running = 41,
        StoreSuccess = 42,
        SynchronizationStarted = 43,
        SynchronizeInProgress = 44,
        UploadInProgress = 45,
        WaitingForUserResponse = 46,
        // member the ITV2 personnel tab (052) names
        Upload = 47,
    }
}
