/*
 * Declares int-backed enumerations for action selectors, import and firmware-download progress,
 * command error and response codes, journal event kinds, output types and connection types; none
 * of them has the Flags attribute, so each value is a single code, never a bitwise combination.
 * Each enum whose name ends in JournalEnum has the same layout: a run of members numbered by
 * position and marked EnumMember, then members with explicit values that start exactly where that
 * run ends. The enums marked DataContract are written by DataContractSerializer, which writes each
 * member by its name and treats only EnumMember-marked members as part of the contract.
 */
namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// The pinned values on Bypass and Unbypass equal what positional numbering gives (Activate 0,
    /// Deactivate 1), so the codes run 0–3 without gaps; inserting a member above Bypass would push
    /// Deactivate to 2 and make it share that value with Bypass.
    /// </summary>
    public enum ITV2VirtualZoneActions
    {
        Activate,
        Deactivate,
        Bypass = 2,
        Unbypass = 3,
    }
    /// <summary>
    /// Reset takes 1 by position, between Bypass at 0 and the pinned Unbypass at 2, so the three
    /// actions fill 0–2 with no gap.
    /// </summary>
    public enum ITV2ZoneActions
    {
        Bypass,
        Reset,
        Unbypass = 2,
    }
    /// <summary>
    /// StayArm, AwayArm and Disarm take 0, 1 and 2 by position, and the pinned Arm and ArmStay
    /// continue at 3 and 4; ArmStay and StayArm are separate codes, not aliases, so a comparison
    /// against StayArm does not match ArmStay.
    /// </summary>
    public enum ITV2PartitionActions
    {
        StayArm, 
        AwayArm,
        Disarm,
        Arm = 3,
        ArmStay = 4,
    }
    public enum ITV2PanelActions
    {
        Synchronize,
        /// <summary>
        /// Sync is pinned to 1 while Synchronize is 0, so the two are different values, not two
        /// names for one code.
        /// </summary>
        Sync = 1,
    }
    /// <summary>
    /// Active is 0, which is also what an unassigned field of this type holds, and Inactive is 1.
    /// </summary>
    public enum ITV2OutputActions
    {
        Active,
        Inactive
    }
    /// <summary>
    /// The Namespace string becomes the XML namespace of this contract when DataContractSerializer
    /// writes it; every DataContract enum in this file uses the same string, and changing it makes
    /// serialized data stop matching readers that expect the old one.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ImportStatusEnum
    {
        /// <summary>
        /// Unknown is 0, so a field of this type that was never set reads as Unknown.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Unknown,
        [System.Runtime.Serialization.EnumMember]
        ImportStarted,
        [System.Runtime.Serialization.EnumMember]
        ImportInProgress,
        [System.Runtime.Serialization.EnumMember]
        ImportFailed,
        [System.Runtime.Serialization.EnumMember]
        ImportCompleted,
        /// <summary>
        /// From Completed on, members have no EnumMember attribute, so DataContractSerializer
        /// treats them as outside the contract and only 0–4 can be written by it; Completed is
        /// pinned to 5, directly after ImportCompleted's positional 4, and the pinned values rise
        /// by one to Running at 12.
        /// </summary>
        Completed = 5,
        /// <summary>
        /// Several names pair up but stay distinct: ImportCompleted is 4 and Completed 5,
        /// ImportInProgress is 2 and InProgress 9, ImportPending is 6 and Pending 10, so testing
        /// one name never matches its partner.
        /// </summary>
        ImportPending = 6,
        ImportStatusComplete = 7,
        ImportTemplateInprogress = 8,
        InProgress = 9,
        Pending = 10,
        Queued = 11,
        Running = 12,

    }

    /// <summary>
    /// All five members are EnumMember and numbered by position, Unknown 0 through
    /// FirmwareDownloadCompleted 4, so inserting a member anywhere but the end renumbers every
    /// member after it and changes stored or exchanged codes.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum FirmwareDownloadStatusEnum
    {
        [System.Runtime.Serialization.EnumMember]
        Unknown,
        [System.Runtime.Serialization.EnumMember]
        FirmwareDownloadStarted,
        [System.Runtime.Serialization.EnumMember]
        FirmwareDownloadInProgress,
        [System.Runtime.Serialization.EnumMember]
        FirmwareDownloadFailed,
        [System.Runtime.Serialization.EnumMember]
        FirmwareDownloadCompleted
    }
    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum CommandErrorJournalEnum
    {
        /// <summary>
        /// Unknown at 0 is the value of an unset field, and the positional members run to
        /// PanelAccountNumberMismatch at 5.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] Unknown,
        [System.Runtime.Serialization.EnumMember] PanelNotResponsive,
        [System.Runtime.Serialization.EnumMember] InvalidOrInactiveSession,
        [System.Runtime.Serialization.EnumMember] SystemIsLockedOut,
        [System.Runtime.Serialization.EnumMember] PowerUpShuntInEffect,
        [System.Runtime.Serialization.EnumMember] PanelAccountNumberMismatch,
        /// <summary>
        /// LEVEL2_ACCESS_REQUIRED is pinned to 6 so the explicit block continues right after
        /// PanelAccountNumberMismatch with no gap or overlap, ending at SYNTAX_ERROR with 10.
        /// </summary>
        LEVEL2_ACCESS_REQUIRED = 6,
        NOT_AVAILABLE = 7,
        NO_USERACCESS_RIGHTS = 8,
        PanelAccountNumberMalformed = 9,
        SYNTAX_ERROR = 10,
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum CommandesponseJournalEnum
    {
        /// <summary>
        /// Unknown is 0 and Success is 1, so a result field left at its default reads as Unknown,
        /// not Success.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] Unknown,
        [System.Runtime.Serialization.EnumMember] Success,
        [System.Runtime.Serialization.EnumMember] IncorrectProgrammingModeSent,
        [System.Runtime.Serialization.EnumMember] InvalidAccessCodeSent,
        [System.Runtime.Serialization.EnumMember] AccessCodeIsNotProvided,
        [System.Runtime.Serialization.EnumMember] PanelIsBusyTryLater,
        [System.Runtime.Serialization.EnumMember] PartitionIsInvalid,
        /// <summary>
        /// FunctionIsUnavailable is 7 here while FUNCTION_NOT_AVAILABLE below is 11; they are
        /// separate values, so code that checks one does not catch the other.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] FunctionIsUnavailable,
        [System.Runtime.Serialization.EnumMember] MemeoryAccessFailed,
        [System.Runtime.Serialization.EnumMember] CommandTimedOut,        
        [System.Runtime.Serialization.EnumMember] ZoneCannotBypassed,
        /// <summary>
        /// Counting from Unknown at 0, ZoneCannotBypassed falls on 10, so 11 is the next free
        /// value; adding one positional member above it would push ZoneCannotBypassed to 11 and
        /// give FUNCTION_NOT_AVAILABLE a second name for the same code.
        /// </summary>
        FUNCTION_NOT_AVAILABLE = 11,
        MAINTAINANCE = 12,
        NO_EVENTLOG = 13,
        NO_SYNC_REQUIRED = 14,
        USER_LIFE_ACTIVE = 15,
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum AlarmsJournalEnum
    {
        /// <summary>
        /// BurglaryVerified is 0, so it is also the value of any field of this type that was never
        /// assigned.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] BurglaryVerified ,
        [System.Runtime.Serialization.EnumMember] Zone_1_512_Alarm ,
        [System.Runtime.Serialization.EnumMember] BurglaryNotVerified ,
        [System.Runtime.Serialization.EnumMember] HoldUpVerified ,
        [System.Runtime.Serialization.EnumMember] HoldUpNotVerified ,
        [System.Runtime.Serialization.EnumMember] PoliceCode ,
        [System.Runtime.Serialization.EnumMember] PGM_1_2_WireSmokeAlarm ,
        [System.Runtime.Serialization.EnumMember] PGM_2_2_WireSmokeAlarm ,
        [System.Runtime.Serialization.EnumMember] PGM_3_2_WireSmokeAlarm ,
        [System.Runtime.Serialization.EnumMember] PGM_4_2_WireSmokeAlarm ,
        [System.Runtime.Serialization.EnumMember] AuxiliaryInputAlarm ,
        [System.Runtime.Serialization.EnumMember] Alarm_Cancelled_By_User_0001_3000 ,
        [System.Runtime.Serialization.EnumMember] Alarm_Cancelled_By_Maintenance_Code ,
        [System.Runtime.Serialization.EnumMember] Alarm_Cancelled ,
        [System.Runtime.Serialization.EnumMember] Keypad_1_32_F_Key_Alarm ,
        [System.Runtime.Serialization.EnumMember] Keypad_1_32_A_Key_Alarm ,
        [System.Runtime.Serialization.EnumMember] Keypad_1_32_P_Key_Alarm ,
        [System.Runtime.Serialization.EnumMember] Duress_Alarm ,
        [System.Runtime.Serialization.EnumMember] ZoneExpanderSupervisoryAlarm ,
        [System.Runtime.Serialization.EnumMember] Audible_Exit_Fault_Zone_001_512 ,
        [System.Runtime.Serialization.EnumMember] Recent_Closing_By_User_0001_3000 ,
        [System.Runtime.Serialization.EnumMember] RecentClosingByMaintenanceCode ,
        [System.Runtime.Serialization.EnumMember] RecentClosing ,
        [System.Runtime.Serialization.EnumMember] Opening_After_Alarm_User_0001_3000 ,
        [System.Runtime.Serialization.EnumMember] OpeningAfterAlarm ,
        [System.Runtime.Serialization.EnumMember] FireAlarmByInteractive ,
        [System.Runtime.Serialization.EnumMember] MedicalAlarmByInteractive ,
        [System.Runtime.Serialization.EnumMember] PanicAlarmByInteractive ,
        [System.Runtime.Serialization.EnumMember] FireAlarmByWirelessKey ,
        [System.Runtime.Serialization.EnumMember] MedicalAlarmByWirelessKey ,
        [System.Runtime.Serialization.EnumMember] PanicAlarmByWirelessKey,
        /// <summary>
        /// The 31 EnumMember entries above fill 0–30, PanicAlarmByWirelessKey being 30, so
        /// AlarmRecalled starts the pinned run at 31 and the values rise by one to
        /// TroubleBellWarningTone at 60.
        /// </summary>
        AlarmRecalled = 31,
        AuxillaryAppliance = 32,
        BellCut = 33,
        BellSirenFault = 34,
        CancelATFail = 35,
        CancelAlarmDisabled = 36,
        CancelClosedAlarmRecalled = 37,
        CancelClosingDelayTimer = 38,
        CancelClosingDelayTimerFailed = 39,
        CancelDelayedFireClosedAlarmVerificationTimerExpired = 40,
        CancelDuress = 41,
        CancelFailed = 42,
        CancelFailedClosingDelayTimer = 43,
        CancelInvalidKeypadPin = 44,
        CancelInvalidPin = 45,
        CancelKeyPadNotAuthorizedInTheArea = 46,
        CancelKeypadRequest = 47,
        CancelLinkageAlarmDisabled = 48,
        CancelUnAuthorizedAccess = 49,
        CancelUnknownArea = 50,
        DelayedFireClosedAlarmVerificationTimer = 51,
        FlashCut = 52,
        GsuFault = 53,
        LocalTroubleBellOff = 54,
        MessageDisplayCut = 55,
        PaAppliance = 56,
        RequestResetSystemPanelMasterKeypad = 57,
        SirenCut = 58,
        Supervisory = 59,
        TroubleBellWarningTone = 60, 
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum AlarmRestoralsJournalEnum
    {
        /// <summary>
        /// Zone_1_512_Alarm_Restore is 0 and therefore what an unset field holds; the sixteen
        /// positional members end with Panic_Restore_By_Wireless_Key at 15.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] Zone_1_512_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_1_2_Wire_Smoke_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_2_2_Wire_Smoke_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_3_2_Wire_Smoke_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_4_2_Wire_Smoke_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] Auxiliary_Input_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] Keypad_1_32_F_Key_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] Keypad_1_32_A_Key_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] Keypad_1_32_P_Key_Alarm_Restore ,
        [System.Runtime.Serialization.EnumMember] ZoneExpanderSupervisoryAlarmRestore ,
        [System.Runtime.Serialization.EnumMember] Fire_Alarm_Restoral_By_Interactive ,
        [System.Runtime.Serialization.EnumMember] Medical_Alarm_Restoral_By_Interactive ,
        [System.Runtime.Serialization.EnumMember] Panic_Restore_By_Interactive ,
        [System.Runtime.Serialization.EnumMember] Fire_Alarm_Restoral_By_Wireless_Key ,
        [System.Runtime.Serialization.EnumMember] Medical_Alarm_Restoral_By_Wireless_Key ,
        [System.Runtime.Serialization.EnumMember] Panic_Restore_By_Wireless_Key,
        /// <summary>
        /// AlternateCommunicationPathRestoredOK is pinned to 16, directly after the positional run,
        /// and the pinned values climb by one to PowerUpDay at 30.
        /// </summary>
        AlternateCommunicationPathRestoredOK = 16,
        AlternateCommunicationResotredOK = 17,
        AuxillaryPowerRestoredOK = 18,
        AuxillaryPowerSupplyRestored = 19,
        AuxillaryVoltageInRangeRestored = 20,
        BatteryNotLowRestored = 21,
        Duress = 22,
        FireAlarmSilenced = 23,
        FirstPasscodeReset = 24,
        InstallersMenuCode = 25,
        LowBaudRateConnectionReset = 26,
        MasterCode = 27,
        PasscodeAccepted = 28,
        PasscodePasswordReset = 29,
        PowerUpDay = 30, 
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum FaultRestoredJournalEnum
    {
        [System.Runtime.Serialization.EnumMember] Zone_1_512_Fault_Restored ,
        [System.Runtime.Serialization.EnumMember] Wireless_Keypad_1_32_Fault_Restored ,
        [System.Runtime.Serialization.EnumMember] Wireless_Key_Fault_User_0001_3000_Restored ,
        [System.Runtime.Serialization.EnumMember] Wireless_Repeater_1_8_Fault_Restored ,
        [System.Runtime.Serialization.EnumMember] Siren_1_32_Fault_Restored,
        /// <summary>
        /// Five positional members fill 0–4, so Bell continues at 5 and RENBELIXPanel closes the
        /// enum at 8.
        /// </summary>
        Bell = 5,
        ExpansionRotaryModule = 6,
        NoAlarmLocation = 7,
        RENBELIXPanel = 8, 
    }
    
    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum DeviceLowBatteryJournalEnum
    {
        [System.Runtime.Serialization.EnumMember] Zone_1_512_Low_Battery ,
        [System.Runtime.Serialization.EnumMember] Wireless_Keypad_1_32_Low_Battery ,
        [System.Runtime.Serialization.EnumMember] Wireless_Key_Low_Battery_User_0001_3000 ,
        [System.Runtime.Serialization.EnumMember] Wireless_Repeater_1_8_Low_Battery ,
        [System.Runtime.Serialization.EnumMember] Siren_1_32_Low_Battery,
        /// <summary>
        /// KeypadTamper continues at 5 after the positional 0–4; the names and values 5–9 match
        /// those in DeviceLowBatteryRestoreJournalEnum, but the two are different types, so moving
        /// a value between them needs an explicit cast.
        /// </summary>
        KeypadTamper = 5,
        LicenceNumber = 6,
        WirelessKeyfob = 7,
        WirelessKeypad = 8,
        ZoneExpander = 9, 
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum FaultJournalEnum
    {
        [System.Runtime.Serialization.EnumMember] Zone_1_512_Fault ,
        [System.Runtime.Serialization.EnumMember] Wireless_Keypad_1_32_Fault ,
        [System.Runtime.Serialization.EnumMember] Wireless_Key_Fault_User_0001_3000 ,
        [System.Runtime.Serialization.EnumMember] Wireless_Repeater_1_8_Fault ,
        [System.Runtime.Serialization.EnumMember] Siren_1_32_Fault,
        /// <summary>
        /// AcFail continues at 5 after Siren_1_32_Fault's positional 4, and WireFault at 8 is the
        /// largest value in this enum.
        /// </summary>
        AcFail = 5,
        BatteryFail = 6,
        BellTrouble = 7,
        WireFault = 8, 
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum DeviceLowBatteryRestoreJournalEnum
    {
        [System.Runtime.Serialization.EnumMember] Zone_1_512_Low_Battery_Restore ,
        [System.Runtime.Serialization.EnumMember] Wireless_Keypad_1_32_Low_Battery_Restore ,
        [System.Runtime.Serialization.EnumMember] Wireless_Key_Low_Battery_User_0001_3000_Restore ,
        [System.Runtime.Serialization.EnumMember] Wireless_Repeater_1_8_Low_Battery_Restore ,
        [System.Runtime.Serialization.EnumMember] Siren_1_32_Low_Battery_Restore,
        /// <summary>
        /// Same 0–4 then 5–9 layout as DeviceLowBatteryJournalEnum, so casting a value from that
        /// type lands on the matching _Restore member for 0–4 and on the same-named member for 5–9.
        /// </summary>
        KeypadTamper = 5,
        LicenceNumber = 6,
        WirelessKeyfob = 7,
        WirelessKeypad = 8,
        ZoneExpander = 9, 
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum LogOnlyEventJournalEnum
    {
        /// <summary>
        /// OpeningByKeyswitch is 0 and so is the value of an unassigned field of this type.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] OpeningByKeyswitch ,
        [System.Runtime.Serialization.EnumMember] OpeningByWirelessKey ,
        [System.Runtime.Serialization.EnumMember] OpeningByMaintenanceCode ,
        [System.Runtime.Serialization.EnumMember] OpeningByDownloading ,
        [System.Runtime.Serialization.EnumMember] OpeningByInteractive ,
        [System.Runtime.Serialization.EnumMember] OpeningByProximityTag ,
        [System.Runtime.Serialization.EnumMember] AutomaticOpening ,
        [System.Runtime.Serialization.EnumMember] OpeningBySystemAdministratorSoftware ,
        [System.Runtime.Serialization.EnumMember] AudibleExitFaultPreAlert ,
        [System.Runtime.Serialization.EnumMember] ColdStart ,
        [System.Runtime.Serialization.EnumMember] WarmStart ,
        [System.Runtime.Serialization.EnumMember] DefaultSuccessful ,
        [System.Runtime.Serialization.EnumMember] DefaultFailed ,
        [System.Runtime.Serialization.EnumMember] HardwareDefault ,
        [System.Runtime.Serialization.EnumMember] CriticalShutdown ,
        [System.Runtime.Serialization.EnumMember] UserLogMaintenanceCode ,
        [System.Runtime.Serialization.EnumMember] Start1AccessByUser ,
        [System.Runtime.Serialization.EnumMember] Start2AccessByUser ,
        [System.Runtime.Serialization.EnumMember] Start3AccessByUser ,
        [System.Runtime.Serialization.EnumMember] Start4AccessByUser ,
        [System.Runtime.Serialization.EnumMember] Start5AccessByUser ,
        [System.Runtime.Serialization.EnumMember] Start6AccessByUser ,
        [System.Runtime.Serialization.EnumMember] OpeningBySchedule_1_4 ,
        [System.Runtime.Serialization.EnumMember] RemoteSMSAccessPhone_Numbers_1_8 ,
        [System.Runtime.Serialization.EnumMember] UserLogUser_1_3000 ,
        [System.Runtime.Serialization.EnumMember] SoakTestZone_1_512 ,
        [System.Runtime.Serialization.EnumMember] Zone_1_512_RFDelinquency ,
        [System.Runtime.Serialization.EnumMember] Zone_1_512_LowSensitivity ,
        [System.Runtime.Serialization.EnumMember] PrinterOnline ,
        [System.Runtime.Serialization.EnumMember] PhoneNumber_1_4_FTC ,
        [System.Runtime.Serialization.EnumMember] AltCommLowSignalTrouble ,
        [System.Runtime.Serialization.EnumMember] PGM1OvercurrentTrouble ,
        [System.Runtime.Serialization.EnumMember] PGM2OvercurrentTrouble,
        [System.Runtime.Serialization.EnumMember] PGM3OvercurrentTrouble,
        [System.Runtime.Serialization.EnumMember] PGM4OvercurrentTrouble ,
        [System.Runtime.Serialization.EnumMember] ProgrammingDataError ,
        [System.Runtime.Serialization.EnumMember] WaterflowTrouble ,
        [System.Runtime.Serialization.EnumMember] HardwareFault ,
        [System.Runtime.Serialization.EnumMember] WirelessKeypad_1_32_RFDelinquency ,
        [System.Runtime.Serialization.EnumMember] WirelessRepeater_1_8_RFDelinquency ,
        [System.Runtime.Serialization.EnumMember] Siren_1_32_RFDelinquency ,
        [System.Runtime.Serialization.EnumMember] NotNetworkedTrouble_Zone_001_512 ,
        [System.Runtime.Serialization.EnumMember] NotNetworkedTroubleKeypad_01_32 ,
        [System.Runtime.Serialization.EnumMember] NotNetworkedTroubleSiren_01_32 ,
        [System.Runtime.Serialization.EnumMember] NotNetworkedTroubleRepeater_01_08 ,
        [System.Runtime.Serialization.EnumMember] NotNetworkedTroubleUser_0001_3000 ,
        [System.Runtime.Serialization.EnumMember] Command_Output_1_Activated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_2_Activated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_3_Activated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_4_Activated,
        /// <summary>
        /// Fifty positional members fill 0–49, Command_Output_4_Activated being 49, so Arm starts
        /// the pinned run at 50 and the values rise by one to ZoneFaultRestore at 99.
        /// </summary>
        Arm = 50,
        ArmFail = 51,
        Arming = 52,
        AutoArm = 53,
        AutoDisrrm = 54,
        BellEvent = 55,
        BellEventAbortFail = 56,
        BellFaultRestore = 57,
        BroadcastCompletedSuccessfully = 58,
        BypassingInput = 59,
        ClosedBy = 60,
        ClosedIncomplete = 61,
        Closing = 62,
        ClosingExtensionNotification = 63,
        ClosingReport = 64,
        ConfidenceShutDownAbort = 65,
        DetectingInput = 66,
        /// <summary>
        /// Disarm (67) and Arm (50) are journal codes of this type and share only names with
        /// ITV2PartitionActions.Disarm (2) and ITV2PartitionActions.Arm (3), so their integers must
        /// not be compared across the two types.
        /// </summary>
        Disarm = 67,
        Disarming = 68,
        DoorEvent = 69,
        ExitClockStarted = 70,
        ExpModFaultRestore = 71,
        ExpansionModuleDelinquency = 72,
        ForceArm = 73,
        ForceArming = 74,
        KeypadSequence = 75,
        ManualOperationInProgress = 76,
        NoAlarmLocationEvent = 77,
        NoAlarmLocationInhibit = 78,
        NoAlarmLocationOrRestoreEvents = 79,
        OutputEvents = 80,
        PartialArming = 81,
        PartialClosing = 82,
        PartitionArmingFailedToStart = 83,
        PartitionStatus = 84,
        ProgrammableOutputAction = 85,
        ProgrammableOutputEnded = 86,
        ProgrammableOutputStarted = 87,
        ProgrammableOutputTimeout = 88,
        SectorHold = 89,
        SilentArm = 90,
        SilentArmingCompleted = 91,
        SilentArmingIncomplete = 92,
        SilentDisarm = 93,
        SupervisionReportFailure = 94,
        SupervisionReported = 95,
        Timeout = 96,
        UserError = 97,
        ZoneEvents = 98,
        ZoneFaultRestore = 99, 
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum LogOnlyEventRestoreJournalEnum
    {
        /// <summary>
        /// Closing_by_Downloading_Software is 0 and is what an unassigned field of this type holds.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] Closing_by_Downloading_Software ,
        [System.Runtime.Serialization.EnumMember] Closing_by_Keyswitch ,
        [System.Runtime.Serialization.EnumMember] Closing_by_Maintenance_Code ,
        [System.Runtime.Serialization.EnumMember] Closing_by_Quick_Arm ,
        [System.Runtime.Serialization.EnumMember] Closing_by_Interactive ,
        [System.Runtime.Serialization.EnumMember] Closing_by_Wireless_Key ,
        [System.Runtime.Serialization.EnumMember] Closing_by_Proximity_Tag ,
        [System.Runtime.Serialization.EnumMember] Closing_by_System_Administrator_Software ,
        [System.Runtime.Serialization.EnumMember] Closing_by_Schedule_1_4 ,
        [System.Runtime.Serialization.EnumMember] Armed_with_Entry_Delay ,
        [System.Runtime.Serialization.EnumMember] Armed_with_No_Entry_Delay ,
        [System.Runtime.Serialization.EnumMember] Armed_in_Away_Mode ,
        [System.Runtime.Serialization.EnumMember] Armed_in_Stay_Mode ,
        [System.Runtime.Serialization.EnumMember] Armed_in_Night_Mode ,
        [System.Runtime.Serialization.EnumMember] Corbus_Fault_Restore ,
        [System.Runtime.Serialization.EnumMember] Virtual_Keypad_Lead_Out ,
        [System.Runtime.Serialization.EnumMember] Zone_1_512_RF_Delinquency_Restore ,
        [System.Runtime.Serialization.EnumMember] Zone_1_512_Low_Sensitivity_Restore ,
        [System.Runtime.Serialization.EnumMember] Remote_Reset_End ,
        [System.Runtime.Serialization.EnumMember] Command_Output_1_Deactivated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_2_Deactivated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_3_Deactivated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_4_Deactivated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_5_Deactivated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_6_Deactivated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_7_Deactivated ,
        [System.Runtime.Serialization.EnumMember] Command_Output_8_Deactivated ,
        [System.Runtime.Serialization.EnumMember] DLS_Lockout_Restore ,
        [System.Runtime.Serialization.EnumMember] System_Administrator_Lockout_Restore ,
        [System.Runtime.Serialization.EnumMember] Integration_Lockout_restore ,
        [System.Runtime.Serialization.EnumMember] Printer_Offline ,
        [System.Runtime.Serialization.EnumMember] Alternate_Communication_Low_Signal_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_1_Overcurrent_Trouble_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_2_Overcurrent_Trouble_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_3_Overcurrent_Trouble_Restore ,
        [System.Runtime.Serialization.EnumMember] PGM_4_Overcurrent_Trouble_Restore ,
        [System.Runtime.Serialization.EnumMember] Programming_Data_Error_Restore ,
        [System.Runtime.Serialization.EnumMember] Waterflow_Trouble_Restore ,
        [System.Runtime.Serialization.EnumMember] Hardware_Fault_Restore ,
        [System.Runtime.Serialization.EnumMember] Wireless_Keypad_1_32_RF_Delinquency_Restoral ,
        [System.Runtime.Serialization.EnumMember] Wireless_Repeater_1_8_RF_Delinquency_Restoral ,
        [System.Runtime.Serialization.EnumMember] Siren_1_32_RF_Delinquency_Restore ,
        [System.Runtime.Serialization.EnumMember] Not_Networked_Restore_Zone_001_512 ,
        [System.Runtime.Serialization.EnumMember] Not_Networked_Restore_Keypad_01_32 ,
        [System.Runtime.Serialization.EnumMember] Not_Networked_Restore_Siren_01_32 ,
        [System.Runtime.Serialization.EnumMember] Not_Networked_Restore_Repeater_01_08 ,
        [System.Runtime.Serialization.EnumMember] Not_Networked_Restore_User_0001_3000,
        /// <summary>
        /// The 47 positional members span 0–46, ending with Not_Networked_Restore_User_0001_3000,
        /// so Arming_Task_Condition_Mismatch continues at 47 and the pinned run climbs by one to
        /// Voted_Panel_1_Zone at 93.
        /// </summary>
        Arming_Task_Condition_Mismatch = 47,
        Core_ICC_Devolve_Timeout = 48,
        Delay_Arming_Force_Arm_Time = 49,
        Delay_in_Arming_Cancel_Time = 50,
        Devolve_Arm_At_Task = 51,
        Devolve_Arming_At_Task_Fail = 52,
        Devolve_Disarm_at_on_schedule = 53,
        Digital_Test_Failed = 54,
        Feature_Event_Task_Failure_Disarming_Partition = 55,
        Feature_Event_Task_Failure_Disarming_Station = 56,
        Feature_Event_Task_Failure_Output_Off = 57,
        Feature_Event_Task_Failure_Output_On = 58,
        Feature_Event_Task_Failure_Protected_Output_Mode_OFF_at_Start_Time = 59,
        Feature_Event_Task_Failure_Protected_Output_Mode_OFF_when_panel_is_Arming_on_Program_No_Time = 60,
        Feature_Event_Task_Failure_Protected_Output_Mode_ON_at_Start_Time = 61,
        Feature_Event_Task_Failure_Protected_Output_Mode_ON_when_panel_is_Arming_on_Program_No_Time = 62,
        GSM_Low_field_strength = 63,
        PSTN_Line_Polarity = 64,
        PSTN_Link_Down = 65,
        PSTN_Ringing_Detection_Failed = 66,
        PSTN_Test_Failed = 67,
        System_Auto_Test_Initiated_Acknowledgment = 68,
        System_No_Communication = 69,
        System_Powered_Up_From_Battery = 70,
        System_Test_Acknowledged = 71,
        System_Test_Automatic_Request_for_Test = 72,
        System_Test_Automatic_Test = 73,
        System_Test_Complete = 74,
        System_Test_Fault = 75,
        System_Test_Remote_Test = 76,
        System_Test_System_Not_Tested = 77,
        System_Test_Test_in_Progress = 78,
        Task_Execution_Complete = 79,
        Task_Execution_Failure = 80,
        Transient_Duress_Alert = 81,
        Unvoted_Fire = 82,
        Unvoted_Fire_Panel_2 = 83,
        Unvoted_Fire_other_1 = 84,
        Unvoted_Other_Status_Information = 85,
        Unvoted_Panel_1_Zone = 86,
        Unvoted_Panel_2_Zone = 87,
        User_Auto_Test_Initiated_Acknowledgment = 88,
        User_Partial_Test_Initiated_Acknowledgment = 89,
        User_Remote_Test_Requested = 90,
        User_Test_Initiated_Acknowledgment = 91,
        Voted_Fire = 92,
        Voted_Panel_1_Zone = 93, 
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ITV2OutputTypeEnum
    {
        /// <summary>
        /// Values start at 100 and skip numbers such as 105–108, 110 and 112, so 0, which an unset
        /// field holds, and every skipped number are unnamed: Enum.IsDefined returns false for them
        /// and ToString returns the digits.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] NullPGM = 100,
        [System.Runtime.Serialization.EnumMember] BurgFireBellFollower = 101,
        [System.Runtime.Serialization.EnumMember] DelayedFireBurg = 102,
        [System.Runtime.Serialization.EnumMember] SensorReset = 103,
        [System.Runtime.Serialization.EnumMember] TwoWireSmoke = 104,
        [System.Runtime.Serialization.EnumMember] CourtesyPulse = 109,
        [System.Runtime.Serialization.EnumMember] KeypadBuzzerFollow = 111,
        [System.Runtime.Serialization.EnumMember] ReadyToArm = 114,
        [System.Runtime.Serialization.EnumMember] ArmedStatus = 115,
        [System.Runtime.Serialization.EnumMember] AwayArmedMode = 116,
        [System.Runtime.Serialization.EnumMember] ArmedStayMode = 117,
        [System.Runtime.Serialization.EnumMember] ArmedNoBypass = 120,
        [System.Runtime.Serialization.EnumMember] CommandOutput1 = 121,
        [System.Runtime.Serialization.EnumMember] CommandOutput2 = 122,
        [System.Runtime.Serialization.EnumMember] CommandOutput3 = 123,
        [System.Runtime.Serialization.EnumMember] CommandOutput4 = 124,
        [System.Runtime.Serialization.EnumMember] PartitionStateAlarmMemory = 129,
        [System.Runtime.Serialization.EnumMember] HoldUpOutput = 132,
        [System.Runtime.Serialization.EnumMember] Silent24Hr = 134,
        [System.Runtime.Serialization.EnumMember] Audible24Hour = 135,
        [System.Runtime.Serialization.EnumMember] TLMandAlarm = 146,
        [System.Runtime.Serialization.EnumMember] KissoffOutput = 147,
        [System.Runtime.Serialization.EnumMember] AlternateCommunicator = 149,
        /// <summary>
        /// GroundStart (148) is listed after AlternateCommunicator (149); since every member has an
        /// explicit value, declaration order changes nothing, and Enum.GetValues returns the
        /// members sorted by value.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] GroundStart = 148,
        [System.Runtime.Serialization.EnumMember] SystemTrouble = 155,
        [System.Runtime.Serialization.EnumMember] SystemEvent = 156,
        [System.Runtime.Serialization.EnumMember] SystemTamper = 157,
        [System.Runtime.Serialization.EnumMember] DCTrouble = 161,
        [System.Runtime.Serialization.EnumMember] ProxUsed = 165,
        [System.Runtime.Serialization.EnumMember] BellProgrammingAccess = 175,
        [System.Runtime.Serialization.EnumMember] RemoteOperation = 176,
        [System.Runtime.Serialization.EnumMember] OpenAfterAlarm = 184,
        /// <summary>
        /// ZoneFollower is 200 and the FollowerZones entries take 201–216, one per block of eight
        /// zones: FollowerZones1to8 is 201 and FollowerZones121to128 is 216, sixteen blocks
        /// covering zones 1–128.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] ZoneFollower = 200,
        [System.Runtime.Serialization.EnumMember] FollowerZones1to8 = 201,
        [System.Runtime.Serialization.EnumMember] FollowerZones9to16 = 202,
        [System.Runtime.Serialization.EnumMember] FollowerZones17to24 = 203,
        [System.Runtime.Serialization.EnumMember] FollowerZones25to32 = 204,
        [System.Runtime.Serialization.EnumMember] FollowerZones33to40 = 205,
        [System.Runtime.Serialization.EnumMember] FollowerZones41to48 = 206,
        [System.Runtime.Serialization.EnumMember] FollowerZones49to56 = 207,
        [System.Runtime.Serialization.EnumMember] FollowerZones57to64 = 208,
        [System.Runtime.Serialization.EnumMember] FollowerZones65to72 = 209,
        [System.Runtime.Serialization.EnumMember] FollowerZones73to80 = 210,
        [System.Runtime.Serialization.EnumMember] FollowerZones81to88 = 211,
        [System.Runtime.Serialization.EnumMember] FollowerZones89to96 = 212,
        [System.Runtime.Serialization.EnumMember] FollowerZones97to104 = 213,
        [System.Runtime.Serialization.EnumMember] FollowerZones105to112 = 214,
        [System.Runtime.Serialization.EnumMember] FollowerZones113to120 = 215,
        [System.Runtime.Serialization.EnumMember] FollowerZones121to128 = 216,
        /// <summary>
        /// Access starts the block without EnumMember at 217, directly after FollowerZones121to128,
        /// and the block runs by ones to Unused at 227.
        /// </summary>
        Access = 217,
        Ancillary = 218,
        Cycled = 219,
        DataBus = 220,
        Event = 221,
        Normal = 222,
        Open = 223,
        Pulsed = 224,
        Smoke = 225,
        Toggled = 226,
        Unused = 227,
        // members the ITV2 client (124) names
        PGM1 = 229,
        /// <summary>
        /// 228 is left unassigned between Unused (227) and PGM1 (229), so a cast of 228 yields an
        /// unnamed value; TP7_PGM at 232 is the highest member.
        /// </summary>
        PGM2 = 230,
        PGM3 = 231,
        TP7_PGM = 232,
    }

    [System.Runtime.Serialization.DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ConnectionTypeEnum
    {
        /// <summary>
        /// TCP is 0, None is 1 and Serial is 2; because None is not 0, an unset field of this type
        /// reads as TCP, not None.
        /// </summary>
        [System.Runtime.Serialization.EnumMember] TCP,
        [System.Runtime.Serialization.EnumMember] None,
        [System.Runtime.Serialization.EnumMember] Serial,
        /// <summary>
        /// Ethernet and SerialPort take the values of TCP (0) and Serial (2), so they compare equal
        /// to them, a switch cannot list both names of one value as separate cases, and ToString on
        /// 0 or 2 may return either name.
        /// </summary>
        Ethernet = TCP,
        SerialPort = Serial,
    }
}
