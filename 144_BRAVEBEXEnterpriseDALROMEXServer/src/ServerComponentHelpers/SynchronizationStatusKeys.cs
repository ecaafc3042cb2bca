/*
 * Declares four enums: synchronization status keys, queue identifiers, firmware download stages
 * and programming types. QueueIdentifierEnum is the only one that starts at 1; the others start at
 * zero.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers
{
    public enum SynchronizationStatusKeys
    {
        SystemCapabilitiesReceived,
        GlobalStatusReceived,
        SystemTroubleStatusReceived,
        ZoneStatusReceived,
        SectionReadCompleted,
        BypassZoneReadCompleted,
        LtoReadCompleted,
        LtoTimeReadCompleted,
        TimeDateReadCompleted,
        SynchronizationStartTime
    }

    public enum QueueIdentifierEnum
    {
        /// <summary>
        /// Starting at 1 leaves 0 without a name, so the default value of this type matches none of
        /// its members.
        /// </summary>
        SendQueue = 1,
        RecceiveQueue,
        DatabaseQueue,
        MiscQueue
    }

    public enum FirmwareDownloadStatus
    {
        FirmwareAvailableSent,
        StartDownloadReceived,
        FirstDownloadDataPacketSent,
        DownloadDataPacketSent,
        DownloadCompleteSent,
        DownloadCancelSent
    }

    public enum ProgrammingTypeEnum
    {
        InstallersProgramming, 
        AccessCodeProgramming, 
        UserFunctionProgramming,
        UserBypassProgramming,
        /// <summary>
        /// The explicit 4 is the value this member would get implicitly anyway, following the four
        /// entries numbered 0 to 3.
        /// </summary>
        FirmwareUpdate = 4,
    }
}
