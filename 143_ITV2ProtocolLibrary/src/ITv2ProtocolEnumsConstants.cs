using System;

namespace ITV2ProtocolLibrary
{
    #region Enum - Message Codes

    /// <summary>
    /// Defines all the Tx and Rx message codes
    /// </summary>
    public enum Itv2ProtocolMessage
    {
        /// <summary>
        /// Codes run 0x00 to 0x52 with no gaps and all fit in one byte; the enum is int-based, so a
        /// received byte needs a cast, and existing values must not be renumbered.
        /// </summary>
        SimpleAckMessage = 0x00,
        CommandResponseMessage = 0x01,
        CommandErrorMessage = 0x02,
        PollMessage = 0x03,
        OpenSessionMessage = 0x04,
        EndSessionMessage = 0x05,
        RequestAccessMessage = 0x06,
        CommandRequestMessage = 0x07,
        StatusRequestMessage = 0x08,
        TimeDateReadMessage = 0x09,
        TimeDateReadResponseMessage = 0x0A,
        SystemCapbilitiesMessage = 0x0B,
        GlobalStatusMessage = 0x0C,
        LateToOpenReadControlMessage = 0x0D,
        LateToOpenControlReadResponseMessage = 0x0E,
        EnterConfigurationMode = 0x0F,
        EnterConfigurationModeReadWrite = 0x10,
        BypassZonesRead = 0x11,
        BypassZonesReadResponse = 0x12,
        ExitConfigurationMode = 0x13,
        ZoneStatusResponseMessage = 0x14,
        SystemTroubleStatusResponseMessage = 0x15,
        SectionReadMessage = 0x16,
        SectionReadResponseMessage = 0x17,
        PartitionArmMessage = 0x18,
        PartitionDisarmMessage = 0x19,
        ArmDisarmNotification = 0x1A,
        SwVersionResponseMessage = 0x1B,
        SilenceTroubles = 0x1C,
        BypassZonesWriteMessage = 0x1D,
        SingleZoneBypassStatus = 0x1E,
        LateToOpenReadTimeMessage = 0x1F,
        LateToOpenReadTimeResponseMessage = 0x20,
        DoorChimeStatus = 0x21,
        EntryDelayNotification = 0x22,
        LifeStyleZoneStatusMessage = 0x23,
        ExitDelayNotificationMessage = 0x24,
        TimeDateBroadcastNotificationMessage = 0x25,
        PartitionStatus = 0x26,
        LateToOpenControlUserWrite = 0x27,
        GetEventBufferInformation = 0x28,
        EventBufferInformation = 0x29,
        PanelProgrammingLeadInOutMessage = 0x2A,
        FirmwareAvailableMessage = 0x2B,
        LateToOpenTimeUserWrite = 0x2C,
        PartitionQuickExitMessage = 0x2D,
        SectionWriteMessage = 0X2E,
        PanelEventBufferNotificationMessage = 0x2F,
        EventBufferReadMessage = 0x30,
        StartDownloadMessage = 0x31,
        DownloadCompleteMessage = 0x32,
        CancelDownloadMessage = 0x33,
        SystemTestingMessage = 0x34,
        EventBufferReadResponseMessage = 0x35,
        FirmwareDataPacketMessage = 0x36,
        TimeDateWriteMessage = 0x37,
        AccessCodesWriteMessage = 0x38,
        AccessCodesAttributeWriteMessage = 0x39,
        UserReadAccessCodesMessage = 0x3A,
        UserWriteAccessCodeAssignmentMessage = 0x3B,
        UserReadAccessCodeAssignmentMessage = 0x3C,
        UserReadAccessCodesAttributesMessage = 0x3D,
        VirtualKeypadControlMessage = 0x3E,
        KeyPressedMessage = 0x3F,
        LcdUpdateNotificationMessage = 0x40,
        LcdCursorNotificationMessage = 0x41,
        LedStatusNotificationMessage = 0x42,
        UserActivityMessage = 0x43,
        CommandOutputMessage = 0x44,
        CommandOutputActivation = 0x45,
        SingleBypassZoneWrite = 0x46,
        PartitionReadyStatusNotificationMessage = 0x47,
        PartitionAlarmInMemoryNotificationMessage = 0x48,
        PartitionTroubleStatusNotificationMessage = 0x49,
        SetPartitionModeMessage = 0x4A,
        PartitionBusyStatusNotification = 0x4B,
        PartitionZoneBypassStatusNotification = 0x4C,
        PassThroughItv2Message = 0x4D,
        VirtualZoneStatusMessage = 0x4E,
        TroubleDetailNotification = 0x4F,
        EventReportingConfigurationWriteMessage = 0x50,
        EventReportingConfigurationReadMessage = 0x51,
        EventReportingConfigurationReadResponseMessage = 0x52,

    }
    #endregion Enum - Message Codes

    #region Enum - PartitionStatus
    /// <summary>
    /// From 0x0E to 0x1F states come in pairs: the even value reports the condition present and the
    /// next odd value its absence, e.g. 0x18 PartitionBusy and 0x19 PartitionNotBusy.
    /// </summary>
    public enum Itv2ProtocolPartitionStatus
    {
        /// <summary>
        /// Quick Exit In Progress
        /// </summary>
        QuickExitInProgress = 0x01,

        /// <summary>
        /// Entry Delay In Progress
        /// </summary>
        EntryDelayInProgress = 0x02,

        /// <summary>
        /// Exit Delay In Progress
        /// </summary>
        ExitDelayInProgress = 0x03,

        /// <summary>
        /// Armed With No Entry Delay
        /// </summary>
        ArmedWithNoEntryDelay = 0x04,

        /// <summary>
        /// Night Armed
        /// </summary>
        NightArmed = 0x05,

        /// <summary>
        /// Away Armed
        /// </summary>
        AwayArmed = 0x06,

        /// <summary>
        /// Stay Armed
        /// </summary>
        StayArmed = 0x07,

        /// <summary>
        /// Armed
        /// </summary>
        Armed = 0x08,

        /// <summary>
        /// Not Armed
        /// </summary>
        NotArmed = 0x09,

        /// <summary>
        /// Walk Test Mode
        /// </summary>
        WalkTestMode = 0x0A,

        /// <summary>
        /// Not Ready To Arm
        /// </summary>
        NotReadyToArm = 0x0B,

        /// <summary>
        /// Ready To Force Arm
        /// </summary>
        ReadyToForceArm = 0x0C,

        /// <summary>
        /// Ready To Arm
        /// </summary>
        ReadyToArm = 0x0D,

        /// <summary>
        /// Audible Keypad Buzzer Alarm
        /// </summary>
        AudibleKeypadBuzzerAlarm = 0x0E,

        /// <summary>
        /// No Keypad Buzzer Alarm
        /// </summary>
        NoKeypadBuzzerAlarm = 0x0F,

        /// <summary>
        /// Audible Bell & Siren
        /// </summary>
        AudibleBellSiren = 0x10,

        /// <summary>
        /// Off counterpart of AudibleBellSiren, one above it.
        /// </summary>
        InactiveAudibleBellSiren = 0x11,

        /// <summary>
        /// Door Chime Enabled
        /// </summary>
        DoorChimeEnabled = 0x12,

        /// <summary>
        /// Door Chime Disabled
        /// </summary>
        DoorChimeDisabled = 0x13,

        /// <summary>
        /// Alarms in Memory
        /// </summary>
        AlarmsInMemory = 0x14,

        /// <summary>
        /// No Alarms in Memory
        /// </summary>
        NoAlarmsInMemory = 0x15,

        /// <summary>
        /// In Programming Mode
        /// </summary>
        InProgrammingMode = 0x16,

        /// <summary>
        /// Not in Programming Mode
        /// </summary>
        NotInProgrammingMode = 0x17,

        /// <summary>
        /// Partition Busy
        /// </summary>
        PartitionBusy = 0x18,

        /// <summary>
        /// Partition Not-Busy
        /// </summary>
        PartitionNotBusy = 0x19,

        /// <summary>
        /// Zones Bypassed
        /// </summary>
        ZonesBypassed = 0x1A,

        /// <summary>
        /// No Zones Bypassed
        /// </summary>
        NoZonesBypassed = 0x1B,

        /// <summary>
        /// Troubles Present
        /// </summary>
        TroublesPresent = 0x1C,

        /// <summary>
        /// No Troubles Present
        /// </summary>
        NoTroublesPresent = 0x1D,

        /// <summary>
        /// Partitions In Alarm
        /// </summary>
        PartitionInAlarm = 0x1E,

        /// <summary>
        /// Partitions Not In Alarm
        /// </summary>
        PartitionNotInAlarm = 0x1F,

        /// <summary>
        /// Fire Pre Alert
        /// </summary>
        FirePreAlertInProgress = 0x20,

        /// <summary>
        /// States the partition status helper decodes from the status bit groups, and the
        /// summary states the server names; numbered on from 0x21. Default marks a bit that is
        /// off and reports nothing.
        /// </summary>
        ArmedWithBypass = 0x21,
        ForceArmed = 0x22,
        InstantArmed = 0x23,
        ZoneTestOn = 0x24,
        ArmingTimerOn = 0x25,
        ArmingTimerNotOn = 0x26,
        EntryDelayTimerOn = 0x27,
        EntryDelayTimerNotOn = 0x28,
        ExitDelayOn = 0x29,
        ExitDelayNotOn = 0x2A,
        FaultAlarmsInMemoryOn = 0x2B,
        FaultAlarmsInMemoryNotOn = 0x2C,
        ReadyToArmalertOn = 0x2D,
        ReadyToArmalertNotOn = 0x2E,
        ReadyToForceArmalertOn = 0x2F,
        ReadyToForceArmalertNotOn = 0x30,
        NotReadyToArmalertOn = 0x31,
        NotReadyToArmalertNotOn = 0x32,
        SummeryBlockOn = 0x33,
        SummeryBlockNotOn = 0x34,
        AllInstantArmed = 0x35,
        EntryDelay = 0x36,
        ExitDelay = 0x37,
        NonAlarmInMemory = 0x38,
        NotPresent = 0x39,
        PartitionArmed = 0x3A,
        PartitionDisarmed = 0x3B,
        Default = 0x3C,

        /// <summary>
        /// -1 is outside 0x00 to 0xFF, so casting a single received byte can never produce Unknown;
        /// it only appears when code assigns it.
        /// </summary>
        Unknown = -1
    }
    #endregion Enum - PartitionStatus

    #region Enum - Zone Status

    /// <summary>
    /// From 0x02 upward even values report a condition and the next odd value its clearing, e.g.
    /// 0x04 Tamper then 0x05 NoTamper; the first pair runs the other way, with 0x00 meaning not in
    /// alarm.
    /// </summary>
    public enum Itv2ProtocolZoneStatus
    {
        /// <summary>
        /// Zones Not In Alarm
        /// </summary>
        ZoneNotInAlarm = 0x00,

        /// <summary>
        /// Zone In Alarm
        /// </summary>
        ZoneInAlarm = 0x01,

        /// <summary>
        /// Zone is Open
        /// </summary>
        Open = 0x02,

        /// <summary>
        /// Zone is Close
        /// </summary>
        Close = 0x03,

        /// <summary>
        /// Zone is in Tamper
        /// </summary>
        Tamper = 0x04,

        /// <summary>
        /// Zone is not in tamper, Reset from Tamper
        /// </summary>
        NoTamper = 0x05,

        /// <summary>
        /// Zone is in Fault
        /// </summary>
        Fault = 0x06,

        /// <summary>
        /// Zone does not have any fault , Reset from Fault
        /// </summary>
        NoFault = 0x07,

        /// <summary>
        /// Zone Battery is Low
        /// </summary>
        LowBattery = 0x08,

        /// <summary>
        /// Zone Battery low trouble has been cleared
        /// </summary>
        NoLowBattery = 0x09,

        /// <summary>
        /// Zone is in Delinquency Status
        /// </summary>
        Delinquency = 0x0A,

        /// <summary>
        /// Zone does not have issue of Delinquency
        /// </summary>
        NoDelinquency = 0x0B,

        /// <summary>
        /// Zone has Alarm In Memory Status
        /// </summary>
        AlarmInMemory = 0x0C,

        /// <summary>
        /// Zone does not have Alarm stored in its memory
        /// </summary>
        NotAlarmInMemory = 0x0D,

        /// <summary>
        /// Zone is Bypassed
        /// </summary>
        Bypassed = 0x0E,

        /// <summary>
        /// Zone is Un-bypassed
        /// </summary>
        Unbypassed = 0x0F,

        /// <summary>
        /// As with partition status, -1 cannot come from casting a single received byte.
        /// </summary>
        Unknown = -1
    }
    #endregion Enum - Zone Status

    #region Enum - System Version

    /// <summary>
    /// ITv2 Protocol Version
    /// </summary>
    public enum Itv2ProtocolVersion
    {
        /// <summary>
        /// Each hex value equals the number in the member name: 0x81 = 129, 0xCA = 202, 0xDF = 223.
        /// </summary>
        V129 = 0x81,
        V202 = 0xCA,
        V223 = 0xDF,

        /// <summary>
        /// ITv2 protocol 1.xx, the version a connection starts with before Open Session tells
        /// the panel's own; Open Session maps 1.28 and 1.29 to V129, so this is V129.
        /// </summary>
        ITv2VersionOne = V129,
        Unknown = -1
    }

    #endregion Enum - System Version

    #region Enum - Entry Delay

    /// <summary>
    /// Entry delay Type
    /// </summary>
    public enum Itv2ProtocolEntryDelay
    {
        /// <summary>
        /// Zero is the default, so an unset field of this type reads as EntryDelayStopped.
        /// </summary>
        EntryDelayStopped = 0,

        /// <summary>
        /// Normal Entry Delay
        /// </summary>
        NormalEntryDelay = 0x01,

        /// <summary>
        /// Entry delay Urgency with Alarm in Memory
        /// </summary>
        EntryDelayUrgencyWithAlarmsInMemory = 0x02,

        /// <summary>
        /// Entry Delay Urgency
        /// </summary>
        EntryDelayUrgency = 0x03,

        /// <summary>
        /// Unlike the other Unknown members this one is 0xFF, so it fits in a byte and can result
        /// from casting a received byte.
        /// </summary>
        Unkonwn = 0xFF,
        Stopped = EntryDelayStopped
    }
    #endregion Enum - Entry Delay

    #region Enum - Exit Delay

    /// <summary>
    /// Exit Delay
    /// </summary>
    public enum Itv2ProtocolExitDelay
    {
        /// <summary>
        /// Silent Exit Delay
        /// </summary>
        SilentExitDelay = 0x80,

        /// <summary>
        /// Audible Exit Delay
        /// </summary>
        AudibleExitDelay = 0x81,

        /// <summary>
        /// Exit Delay Has Restarted
        /// </summary>
        ExitDelayHasRestarted = 0x82,

        /// <summary>
        /// Exit Delay urgency
        /// </summary>
        ExitDelayUrgency = 0x84,

        /// <summary>
        /// Bit 7 with bit 0 set: the exit delay is running (same value as AudibleExitDelay).
        /// </summary>
        ExitDelayHasStarted = 0x81,

        /// <summary>
        /// Only this member has the 0x80 bit clear; the others are 0x80 plus 1, 2 or 4 (0x81, 0x82,
        /// 0x84). The enum is not [Flags], so a combination such as 0x83 has no name. Zero is also
        /// what an unset field reads as.
        /// </summary>
        ExitDelayHasStopped = 0x00
    }

    #endregion Enum - Exit Delay
}
