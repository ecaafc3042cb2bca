/*
 * Defines the byte and integer codes used for ITv2 panel data: module and trouble types, keypad
 * keys and LEDs, test and keypad modes, output types and states, user activities, partition status
 * flags and trouble subcategories. Several enums are backed by byte, so each value fits in one
 * wire byte. Others are int and use -1 for unknown, a value no byte can hold. Some pairs cover the
 * same codes at two widths or with two spellings, and several enums give one value two names.
 */
using System;

namespace ITV2ProtocolLibrary
{
    /// <summary>
    /// Codes 0x00 to 0x06 name single devices, 0x10 to 0x1C name modules, and 0xF0 and 0xF1 are
    /// all-modules and interface selectors. The gaps between have no member, so a byte cast from
    /// them gives an unnamed value.
    /// </summary>
    public enum ModuleType : byte
    {
        System = 0x00,
        ZoneDevice = 0x01,
        KeypadDevice = 0x02,
        SirenDevice = 0x03,
        FobDevice = 0x04,
        ProximityTagDevice = 0x05,
        RepeaterDevice = 0x06,
        AmlModule = 0x10,
        IoexpanderModule = 0x11,
        ZoneExpanderModule = 0x12,
        WirelessTransreceiverModule = 0x13,
        PowerSupplyModule = 0x14,
        HightCurretnOutputModule = 0x15,
        OuputExpanderModule = 0x16,
        PrinterModule = 0x17,
        HardwiredKeypadModule = 0x18,
        AudioAlarmVerificationModule = 0x19,
        VoiceDialerModule = 0x1A,
        ModemModule = 0x1B,
        AlternateCommunicatorModule = 0x1C,
        AllModulesIncludingPanel = 0xF0,
        InterfaceModule = 0Xf1
    }

    /// <summary>
    /// Codes 0x01 to 0x0C are device troubles and codes from 0x80 up are module troubles.
    /// TroubleTypes below repeats these values at int width and adds 0x8D to 0x9B.
    /// </summary>
    public enum TroubleType : byte
    {
        AllTroubles = 0x00,
        DeviceTamper = 0x01,
        DeviceFault = 0x02,
        DeviceLowBattery = 0x03,
        DeviceDelinquency = 0x04,
        FailureTocommunicate = 0x05,
        GsipReceiverTrouble = 0x06,
        AllReceiverNotAvailableStatus = 0x07,
        AllReceiverSupervisionTrouble = 0x08,
        DeviceAcTrouble = 0x09,
        DeviceLowSensitivity = 0x0A,
        DeviceInternalFault = 0x0B,
        RfDeviceNotNetworked = 0x0C,
        OverviewOfSystemTroubles = 0x20,
        ServiceRequestTroubles = 0x21,
        CommunicationsTroubles = 0x22,
        BellTrouble = 0x30,
        RfJamTrouble = 0x35,
        FireTrouble = 0x37,
        CoTrouble = 0x38,
        GroundFault = 0x39,
        OutputFault = 0x3A,
        TelephoneLineMonitoringTrouble = 0x3B,
        PrinterOffline = 0x3C,
        TimeDateTrouble = 0x3F,
        ConfigurationTrouble = 0x40,
        SimLockTrouble = 0x50,
        GsmTrouble = 0x55,
        EthernetTrouble = 0x60,
        ModuleSupervisoryTrouble = 0x80,
        ModuleTamper = 0x81,
        ModuleAcTrouble = 0x84,
        ModuleLowBatteryTrouble = 0x86,
        ModuleBatteryMissingTrouble = 0x87,
        ModuleBatteryChargerTrouble = 0x88,
        ModuleBusLowVoltageTrouble = 0x8A,
        ModuleAuxTrouble = 0x8C
    }

    /// <summary>
    /// A one-bit choice: a clear bit (0) means pulsed and a set bit (1) means steady.
    /// </summary>
    [Flags]
    internal enum PulsedOrSteady
    {
        Pulsed = 0,
        Steady = 1
    }

    /// <summary>
    /// Has the same one-bit shape as PulsedOrSteady: 0 is loops and 1 is normally closed.
    /// </summary>
    [Flags]
    internal enum NormallyClosedOrLoops
    {
        Loops = 0,
        NormallyClosed = 1
    }

    /// <summary>
    /// Members run from 1 to 14 one step apart, so each value is a position number rather than a
    /// single bit. For example, IsDoubleEOLResistor is 11.
    /// </summary>
    [Flags]
    public enum ZoneAttributesIndex
    {
        IsAudible = 1,
        IsPulsedOrSteady = 2,
        IsDoorChime = 3,
        IsBypassable = 4,
        IsForceArmable = 5,
        IsSwingerShutdown = 6,
        IsTransmissionDelay = 7,
        IsBurglaryVerified = 8,
        IsNormallyClosedLoop = 9,
        IsSingleEOLResistor = 10,
        IsDoubleEOLResistor = 11,
        IsFastLoopResponse = 12,
        IsTwoWayAudio = 13,
        IsHoldupVerified = 14
    }

    /// <summary>
    /// Uses the same numbering scheme as ZoneAttributesIndex, with positions 1 to 16 for sixteen
    /// generic options.
    /// </summary>
    [Flags]
    public enum OutputAttributesIndex
    {
        IsOption1 = 1,
        IsOption2 = 2,
        IsOption3 = 3,
        IsOption4 = 4,
        IsOption5 = 5,
        IsOption6 = 6,
        IsOption7 = 7,
        IsOption8 = 8,
        IsOption9 = 9,
        IsOption10 = 10,
        IsOption11 = 11,
        IsOption12 = 12,
        IsOption13 = 13,
        IsOption14 = 14,
        IsOption15 = 15,
        IsOption16 = 16
    }

    /// <summary>
    /// Codes start at 0x64. CommandOutput1 to CommandOutput4 are consecutive, so output n is 0x78 +
    /// n. Each follower group covers eight zones at 0xC9 plus a zero-based group index: zones 17 to
    /// 24 are group 2, so 0xC9 + 2 = 0xCB.
    /// </summary>
    public enum OutputTypes
    {
        NullPGM = 0X64,
        BurgFireBellFollower = 0x65,
        DelayedFireBurg = 0x66,
        SensorReset = 0x67,
        TwoWireSmoke = 0x68,
        CourtesyPulse = 0x6D,
        KeypadBuzzerFollow = 0x6F,
        ReadyToArm = 0x72,
        ArmedStatus = 0x73,
        AwayArmedMode = 0x74,
        ArmedStayMode = 0x75,
        ArmedNoBypass = 0x78,
        CommandOutput1 = 0x79,
        CommandOutput2 = 0x7A,
        CommandOutput3 = 0x7B,
        CommandOutput4 = 0x7C,
        PartitionStateAlarmMemory = 0x81,
        HoldUpOutput = 0x84,
        Silent24Hr = 0x86,
        Audible24Hour = 0x87,
        TLMandAlarm = 0x92,
        KissoffOutput = 0x93,
        AlternateCommunicator = 0x95,
        GroundStart = 0x94,
        SystemTrouble = 0x9B,
        SystemEvent = 0x9C,
        SystemTamper = 0x9D,
        DCTrouble = 0xA1,
        ProxUsed = 0xA5,
        BellProgrammingAccess = 0xAF,
        RemoteOperation = 0xB0,
        OpenAfterAlarm = 0xB8,
        ZoneFollower = 0xC8,
        FollowerZones1to8 = 0xC9,
        FollowerZones9to16 = 0xCA,
        FollowerZones17to24 = 0xCB,
        FollowerZones25to32 = 0xCC,
        FollowerZones33to40 = 0xCD,
        FollowerZones41to48 = 0xCE,
        FollowerZones49to56 = 0xCF,
        FollowerZones57to64 = 0xD0,
        FollowerZones65to72 = 0xD1,
        FollowerZones73to80 = 0xD2,
        FollowerZones81to88 = 0xD3,
        FollowerZones89to96 = 0xD4,
        FollowerZones97to104 = 0xD5,
        FollowerZones105to112 = 0xD6,
        FollowerZones113to120 = 0xD7,
        FollowerZones121to128 = 0xD8
    }

    /// <summary>
    /// Unknown is 0xFF, outside the Off/On pair. OutputInactive and OutputActive are aliases of Off
    /// and On, so formatting a value may print either name.
    /// </summary>
    public enum OutputStatus
    {
        Unknown = 0xFF,
        Off = 0x00,
        On = 0x01,
        OutputInactive = Off,
        OutputActive = On
    }

    /// <summary>
    /// A long press is the short code with bit 7 set: ShortFive 0x05 | 0x80 gives LongFive 0x85.
    /// The ranges end at 0x17 and 0x97, so a byte from 0x18 to 0x7F, or above 0x97, names no key.
    /// </summary>
    public enum Key : byte
    {
        ShortZero = 0x0,
        ShortOne = 0x1,
        ShortTwo = 0x2,
        ShortThree = 0x3,
        ShortFour = 0x4,
        ShortFive = 0x5,
        ShortSix = 0x6,
        ShortSeven = 0x7,
        ShortEight = 0x8,
        ShortNine = 0x9,
        ShortStar = 0xA,
        ShortHash = 0xB,
        ShortFire = 0xC,
        ShortAuxiliary = 0xD,
        ShortPanic = 0xE,
        ShortFunctionKey1 = 0xF,
        ShortFunctionKey2 = 0x10,
        ShortFunctionKey3 = 0x11,
        ShortFunctionKey4 = 0x12,
        ShortFunctionKey5 = 0x13,
        ShortArrowRight = 0x14,
        ShortArrowLeft = 0x15,
        ShortReserved = 0x16,
        ShortBothArrowKeysPressed = 0x17,
        LongZero = 0x80,
        LongOne = 0x81,
        LongTwo = 0x82,
        LongThree = 0x83,
        LongFour = 0x84,
        LongFive = 0x85,
        LongSix = 0x86,
        LongSeven = 0x87,
        LongEight = 0x88,
        LongNine = 0x89,
        LongStar = 0x8A,
        LongHash = 0x8B,
        LongFire = 0x8C,
        LongAuxiliary = 0x8D,
        LongPanic = 0x8E,
        LongFunctionKey1 = 0x8F,
        LongFunctionKey2 = 0x90,
        LongFunctionKey3 = 0x91,
        LongFunctionKey4 = 0x92,
        LongFunctionKey5 = 0x93,
        LongArrowRight = 0x94,
        LongArrowLeft = 0x95,
        LongReserved = 0x96,
        LongBothArrowKeysPressed = 0x97
    }

    /// <summary>
    /// Only Normal (0) is defined.
    /// </summary>
    public enum ModeControl : byte
    {
        Normal = 0x00
    }

    /// <summary>
    /// Numbering differs from TypeOfTest: system test is 1 and walk test is 2 in both, but
    /// placement test is 4 here and 3 there. A value therefore cannot be cast straight between the
    /// two enums.
    /// </summary>
    public enum TypeOfMode : byte
    {
        Normal = 0x00,
        SystemTest = 0x01,
        InstallerWalkTest = 0x02,
        UserWalktest = 0x03,
        PlacementTest = 0x04,
        AlarmTest = 0x05
    }

    public enum TypeOfTest : byte
    {
        SystemTest = 0x01,
        WalkTest = 0x02,
        PlacementTest = 0x03
    }

    /// <summary>
    /// Only Ready has an explicit value, and each later member counts up by one, so Trouble is 5
    /// and Ac is 9. Zero names no LED.
    /// </summary>
    public enum LedCode : byte
    {
        Ready = 1,
        Armed,
        Memory,
        Bypass,
        Trouble,
        Program,
        Fire,
        Backlight,
        Ac
    }

    /// <summary>
    /// Flash (2) is a third state, so this value does not reduce to an on/off bool.
    /// </summary>
    public enum LedStatus : byte
    {
        Off = 0x00,
        On = 0x01,
        Flash = 0x02
    }

    /// <summary>
    /// Disabled is 0, and Monitor and Emulator are the two other modes.
    /// </summary>
    public enum KeypadMode : byte
    {
        Disabled = 0x00,
        Monitor = 0x01,
        Emulator = 0x02
    }

    /// <summary>
    /// This enum is byte-backed. It shares codes 0x01 to 0x0E with UserActivityType and adds 0x0F
    /// to 0x12, which UserActivityType lacks.
    /// </summary>
    public enum TypeOfUserActivity : byte
    {
        SilencePreAlert = 0x01,
        CancelAutoNoActivityArming = 0x02,
        CancelUserActivity = 0x03,
        KeepAlive = 0x04,
        UnBlankKeypad = 0x05,
        SilenceTroubles = 0x06,
        AcknowledgeTroubles = 0x07,
        ClearAlarmsInMemory = 0x08,
        ClearCallQueue = 0x09,
        ClearFaults = 0x0A,
        ClearTampers = 0x0B,
        ClearAll = 0x0C,
        PostponeAutoArming = 0x0D,
        GetPayAsYouGoBalance = 0x0E,
        ExitInteractiveService = 0x0F,
        ClearBannerMessage = 0x10,
        StopAlarm = 0x11,
        RestartAlarm = 0x12
    }

    /// <summary>
    /// An int-backed copy of the first fourteen TypeOfUserActivity codes. Casting a
    /// TypeOfUserActivity above 0x0E to this type yields an unnamed value.
    /// </summary>
    public enum UserActivityType
    {
        SilencePreAlert = 0x01,
        CancelAutoNoActivityArming = 0x02,
        CancelUserActivity = 0x03,
        KeepAlive = 0x04,
        UnBlankKeypad = 0x05,
        SilenceTroubles = 0x06,
        AcknowledgeTroubles = 0x07,
        ClearAlarmsInMemory = 0x08,
        ClearCallQueue = 0x09,
        ClearFaults = 0x0A,
        ClearTampers = 0x0B,
        ClearAll = 0x0C,
        PostponeAutoArming = 0x0D,
        GetPayAsYouGoBalance = 0x0E
    }

    public enum TestControl : byte
    {
        DisableTest = 0x00,
        EnableTest = 0x01
    }

    /// <summary>
    /// Unknown is -1, below any wire byte, so it cannot clash with the 0/1 bypass value.
    /// </summary>
    public enum Itv2ZoneBypassUnbypassedEnum
    {
        Unknown = -1,
        Unbypassed = 0x00,
        Bypassed = 0x01,
    }

    /// <summary>
    /// Zero is reserved, and the three ready states are 1 to 3.
    /// </summary>
    public enum PartitionReadyStatusEnum
    {
        Reserved = 0x00,
        ReadyToArm = 0x01,
        ReadyToForceArm = 0x02,
        NotReadyToArm = 0x03
    }

    public enum PartitionAlarmInMemoryStatusEnum
    {
        NoAlarmInMemory = 0x00,
        AlarmInMemory = 0x01
    }

    /// <summary>
    /// No and Yes alias the longer names, so parsing either spelling gives the same 0 or 1.
    /// </summary>
    public enum PartitionTroubleStatusProtocolEnum
    {
        NoTroublesPresent = 0X00,
        TroublesPresent = 0X01,
        No = NoTroublesPresent,
        Yes = TroublesPresent
    }

    public enum PartitionBusyStatusProtocolEnum
    {
        NotBusy = 0x00,
        Busy = 0x01
    }

    /// <summary>
    /// Like the trouble status enum, the short No/Yes names alias the 0/1 values.
    /// </summary>
    public enum PartitionZoneBypassStatusProtocolEnum
    {
        NoZonesBypassed = 0X00,
        ZonesAreBypassed = 0X01,
        No = NoZonesBypassed,
        Yes = ZonesAreBypassed
    }

    /// <summary>
    /// Attributes are numbered 1 to 8. Values 5 and 6 are FutureUse placeholders between
    /// Remote_Access_ and Bell_Squawk_.
    /// </summary>
    public enum Itv2UserAttributesEnum
    {
        Supervisor_ = 0x01,
        Duress_Code_ = 0x02,
        Zone_Bypass_ = 0x03,
        Remote_Access_ = 0x04,
        FutureUse1 = 0x05,
        FutureUse2 = 0x06,
        Bell_Squawk_ = 0x07,
        One_Time_Use_ = 0x08
    }

    /// <summary>
    /// Type Of Trouble
    /// </summary>
    public enum TroubleTypes
    {
        /// AllTrouble
        AllTroubles = 0x00,
        /// <summary>
        /// AllTroubles and NoTroubles share the value 0, so formatting 0 may print either name.
        /// </summary>
        NoTroubles = 0x00,
        DeviceTamper = 0x01,
        DeviceFault = 0x02,
        DeviceLowBattery = 0x03,
        DeviceDelinquency = 0x04,
        FailureToCommunicate = 0x05,
        GsipReceiverTrouble = 0x06,
        AllReceiverNotAvailableStatus = 0x07,
        AllReceiverSuperVisionTrouble = 0x08,
        DeviceAcTrouble = 0x09,
        DeviceLowSensitivity = 0x0A,
        DeviceInternalFault = 0x0B,
        RfDeviceNotNetworked = 0x0C,
        OverViewOfSystemTroubles = 0x20,
        ServiceRequestTrouble = 0x21,
        CommunicationTrouble = 0x22,
        BellTrouble = 0x30,
        RfJamTrouble = 0x35,
        FireTrouble = 0x37,
        CoTrouble = 0x38,
        GroundFault = 0x39,
        OutputFault = 0x3A,
        Tlm = 0x3B,
        PrinterOffline = 0x3C,
        TimeAndDate = 0x3F,
        ConfigurationTrouble = 0x40,
        SimLockTrouble = 0x50,
        GsmTrouble = 0x55,
        EthernetTrouble = 0x60,
        ModuleSupervisoryTrouble = 0x80,
        ModuleTamper = 0x81,
        ModuleAcTrouble = 0x84,
        ModuleLowBattery = 0x86,
        ModuleBatteryMissingTrouble = 0x87,
        ModuleBatteryChargerTrouble = 0x88,
        ModuleBusLowVoltageTrouble = 0x8A,
        ModuleAuxTrouble = 0x8C,
        FirmwareUpgradeFault = 0x8D,
        DefaultCode = 0x8E,
        DuplicatedCode = 0x8F,
        GasTrouble = 0x90,
        HeatTrouble = 0x91,
        FreezeTrouble = 0x92,
        ProbeTrouble = 0x93,
        SmokeTrouble = 0x94,
        RadioSimFailure = 0x95,
        ModuleBatteryDisconnected = 0x96,
        RadioLowSignalTrouble = 0x97,
        GsmNetwork = 0x98,
        IpRemoteServer = 0x99,
        LowInputVoltage = 0x9A,
        OutputLow = 0x9B
    }

    /// <summary>
    /// Sensor Trouble
    /// </summary>
    public enum SensorTroubleEnum
    {
        /// <summary>
        /// Members are listed out of numeric order. Sorted, they fill 0 to 7 with no gaps, with
        /// Unknown taking 0.
        /// </summary>
        Unknown = 0,
        SensorTrouble = 0x01,
        LossOfSupervisoryRF = 0x06,
        LossOfSupervisoryRPM = 0x07,
        SensorTamper = 0x02,
        RFTransmitterLowBattery = 0x03,
        RFJamTrouble = 0x04,
        RFDeviceNotNetworked = 0x05
    }

    /// <summary>
    ///  System Trouble
    /// </summary>
    public enum SystemTroubleEnum
    {
        /// <summary>
        /// Members are listed out of numeric order. The values fill 0 to 0x17 except 0x11 and 0x12,
        /// which name nothing.
        /// </summary>
        Unknown = 0,
        SystemTrouble = 0x04,
        ACLoss = 0x02,
        LowSystemBattery = 0x05,
        SystemReset = 0x13,
        PanelProgramCanged = 0x14,
        SelfTestFailure = 0x15,
        SystemShutdown = 0x16,
        BatteryTestFailure = 0x17,
        GroundFault = 0x06,
        DeviceTamper = 0x07,
        DeviceFault = 0x08,
        OutputFault = 0x09,
        DeviceDelinquency = 0x0A,
        DeviceLowSensitivity = 0x0B,
        DeviceInternalFault = 0x0C,
        ServiceRequestTroubles = 0x0D,
        TimeDateTrouble = 0x0E,
        ConfigurationTrouble = 0x03,
        FireTrouble = 0x01,
        CarbonMonoxideTrouble = 0x0F,
        SystemTroubleLevel1 = 0x10
    }


    /// <summary>
    /// system peripheral Trouble
    /// </summary>
    public enum SystemPeripheralTroubleEnum
    {
        /// <summary>
        /// Members are listed out of numeric order. Sorted, the values cover 0 to 0x0F, each
        /// exactly once.
        /// </summary>
        Unknown = 0,
        SystemPeripheralTrouble = 0x08,
        PollingLoopOpen = 0x09,
        PollingLloopShort = 0x0A,
        ExpansionModuleFailure = 0x0B,
        RepeaterFailure = 0x0C,
        LocalIpPrinterPaperOut = 0x0D,
        LocalPrinterFailure = 0x0E,
        ModuleSupervisoryTrouble = 0x0F,
        ModuleTamper = 0x02,
        ModuleAcTrouble = 0x03,
        ModuleLowBatteryTrouble = 0x04,
        ModuleBatteryMissingTrouble = 0x01,
        ModuleBatteryChargerTrouble = 0x05,
        ModuleBusLowVoltage = 0x06,
        ModuleAuxTrouble = 0x07
    }

    /// <summary>
    /// Relay Trouble 
    /// </summary>
    public enum RelayTroubleEnum
    {
        /// <summary>
        /// Unknown has no initializer, so as the first member it is 0. The remaining members run
        /// from 1 to 6.
        /// </summary>
        Unknown,
        RelayTrouble = 0x01,
        Bell1 = 0x02,
        Bell2 = 0x03,
        AlarmRelay = 0x04,
        TroubleRelay = 0x05,
        Reversing = 0x06,
    }

    public enum Itv2TemparatureTypeEnum
    {
        /// <summary>
        /// Unknown is -1, and 0 and 1 give the sign of a temperature value.
        /// </summary>
        Unknown = -1,
        Positive = 0x00,
        Negative = 0x01
    }
}
