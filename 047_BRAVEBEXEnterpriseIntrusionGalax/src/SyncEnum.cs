namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

    /// <summary>
    /// The synchronization kinds SynchronizationClientComponent sends in SynchronizeEventArgs (an int).
    /// The Galaxy server (109) reads the value as a SynchronizationTypeEnum; a panel's own
    /// synchronization is its Standard one (the kind 109 itself queues).
    /// </summary>
    internal static class SyncEnum
    {
        public const int ObjectSync = (int)SynchronizationTypeEnum.Standard;
    }
}
