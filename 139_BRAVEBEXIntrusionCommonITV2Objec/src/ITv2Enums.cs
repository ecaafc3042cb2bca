/*
 * Declares the numeric codes used for panel trouble reports and for two kinds of journal entries:
 * tamper restorals and test events. Each enum is a data contract in one shared namespace, so
 * DataContractSerializer writes members by name and both ends must agree on names, not only
 * numbers. Only members tagged [EnumMember] belong to each contract; the later, untagged members
 * still exist as int values in code but sit outside the serialized set. Numbers are explicit, so
 * moving lines changes no value, while renaming a member changes the contract.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    #region SystemCallbackEnums

    /// <summary>
    /// Trouble codes are sparse: 0–12, then scattered values from 33 to 155, then a dense run
    /// 156–256. Casting an integer that falls in a gap, for example 20, yields an unnamed enum
    /// value rather than an error, so Enum.IsDefined is needed to detect it.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum TroubleTypesEnum
    {
        /// <summary>
        /// NoTroubles is 0, which is also the default of an uninitialized field of this type, so an
        /// unset trouble reads as no trouble.
        /// </summary>
        [EnumMember]
        NoTroubles = 0,
        [EnumMember]
        DeviceTamper = 1,
        [EnumMember]
        DeviceFault = 2,
        [EnumMember]
        DeviceLowBattery = 3,
        [EnumMember]
        DeviceDelinquency = 4,
        [EnumMember]
        FailureToCommunicate = 5,
        [EnumMember]
        GsipReceiverTrouble = 6,
        [EnumMember]
        AllReceiverNotAvailableStatus = 7,
        [EnumMember]
        AllReceiverSuperVisionTrouble = 8,
        [EnumMember]
        DeviceAcTrouble = 9,
        [EnumMember]
        DeviceLowSensitivity = 10,
        [EnumMember]
        DeviceInternalFault = 11,
        [EnumMember]
        RfDeviceNotNetworked = 12,

        /// <summary>
        /// Numbering jumps from 12 to 33 here; 13–32, 35–47 and 49–52 have no member.
        /// </summary>
        [EnumMember]
        ServiceRequestTrouble = 33,
        [EnumMember]
        CommunicationTrouble = 34,
        [EnumMember]
        BellTrouble = 48,

        [EnumMember]
        RfJamTrouble = 53,
        [EnumMember]
        FireTrouble = 55,
        [EnumMember]
        CoTrouble = 56,
        [EnumMember]
        GroundFault = 57,
        [EnumMember]
        OutputFault = 58,
        [EnumMember]
        Tlm = 59,
        [EnumMember]
        PrinterOffline = 60,

        [EnumMember]
        TimeAndDate = 63,
        [EnumMember]
        ConfigurationTrouble = 64,

        [EnumMember]
        SimLockTrouble = 80,
        [EnumMember]
        GsmTrouble = 85,
        [EnumMember]
        EthernetTrouble = 96,

        /// <summary>
        /// Codes from 128 up skip 130, 131, 133, 137 and 139, so a member added in one of those
        /// slots would shift no existing value.
        /// </summary>
        [EnumMember]
        ModuleSupervisoryTrouble = 128,
        [EnumMember]
        ModuleTamper = 129,
        [EnumMember]
        ModuleAcTrouble = 132,
        [EnumMember]
        ModuleLowBattery = 134,
        [EnumMember]
        ModuleBatteryMissingTrouble = 135,
        [EnumMember]
        ModuleBatteryChargerTrouble = 136,
        [EnumMember]
        ModuleBusLowVoltageTrouble = 138,
        [EnumMember]
        ModuleAuxTrouble = 140,
        [EnumMember]
        FirmwareUpgradeFault = 141,
        [EnumMember]
        DefaultCode = 142,
        [EnumMember]
        DuplicatedCode = 143,
        [EnumMember]
        GasTrouble = 144,
        [EnumMember]
        HeatTrouble = 145,
        [EnumMember]
        FreezeTrouble = 146,
        [EnumMember]
        ProbeTrouble = 147,
        [EnumMember]
        SmokeTrouble = 148,
        [EnumMember]
        RadioSimFailure = 149,
        [EnumMember]
        ModuleBatteryDisconnected = 150,
        [EnumMember]
        RadioLowSignalTrouble = 151,
        [EnumMember]
        GsmNetwork = 152,
        [EnumMember]
        IpRemoteServer = 153,
        [EnumMember]
        LowInputVoltage = 154,
        [EnumMember]
        OutputLow = 155,
        /// <summary>
        /// Unknown = 156 is the last tagged member; it is a named value, distinct from the enum
        /// default, NoTroubles.
        /// </summary>
        [EnumMember]
        Unknown = 156,
        /// <summary>
        /// From CMD onward no member has [EnumMember], so these values are outside the data
        /// contract and DataContractSerializer cannot write a field holding, for example,
        /// CableShort (158). Values 157–252 run consecutively in ordinal name order; a new name
        /// inserted among them still needs its own explicit number, since line position sets
        /// nothing.
        /// </summary>
        CMD = 157,
        CableShort = 158,
        ConnectModule = 159,
        ConnectModuleExpander = 160,
        Expander = 161,
        ExpanderPowerFailure = 162,
        FuseBlownOut = 163,
        GSMModule = 164,
        HFWirelessModuleKIT130 = 165,
        HFWirelessUnit = 166,
        IPModule = 167,
        Key = 168,
        LineCut = 169,
        LineTamper = 170,
        Modem = 171,
        /// <summary>
        /// None = 172 is an ordinary member in the middle of the range and differs from NoTroubles
        /// = 0; a check for no trouble has to choose which of the two it means.
        /// </summary>
        None = 172,
        PanelDialerTrouble_ACReport = 173,
        PanelDialerTrouble_ACRestore = 174,
        PanelDialerTrouble_CommFailure = 175,
        PanelDialerTrouble_CrossWire = 176,
        PanelDialerTrouble_DialTone = 177,
        PanelDialerTrouble_NoAnswer = 178,
        PanelDialerTrouble_PhoneLine1Cut = 179,
        PanelDialerTrouble_PhoneLine2Cut = 180,
        PanelDialerTrouble_Restoral = 181,
        PeripheralContactException = 182,
        PeripheralRspReceiverJamming = 183,
        Phone = 184,
        Restore = 185,
        SensorMalfunction = 186,
        SensorSupervisionLost = 187,
        ShortInput = 188,
        SystemMemoryAndSectors = 189,
        TW_IsolatorStatus_Multi = 190,
        TW_IsolatorStatus_Normal = 191,
        TW_IsolatorStatus_Single = 192,
        TW_KeypadStatus_Duress = 193,
        TW_KeypadStatus_Fire = 194,
        TW_KeypadStatus_Medical = 195,
        TW_KeypadStatus_Panic = 196,
        TW_PanelTroubles_3GDisabled = 197,
        TW_PanelTroubles_API = 198,
        TW_PanelTroubles_AuxSupplyOvercurrent_TC = 199,
        TW_PanelTroubles_BatteryCharging = 200,
        TW_PanelTroubles_BatteryDisconnected = 201,
        TW_PanelTroubles_BatteryLow = 202,
        TW_PanelTroubles_BatteryMissing = 203,
        TW_PanelTroubles_ConfChg = 204,
        TW_PanelTroubles_EthernetDown = 205,
        TW_PanelTroubles_ExpanderError = 206,
        TW_PanelTroubles_FOB1 = 207,
        TW_PanelTroubles_FOB2 = 208,
        TW_PanelTroubles_GPRSDown = 209,
        TW_PanelTroubles_InternetConnectivityOff = 210,
        TW_PanelTroubles_LossOfAC = 211,
        TW_PanelTroubles_NoB1B1Path = 212,
        TW_PanelTroubles_PMA2GToWiFi = 213,
        TW_PanelTroubles_PMA3GToWiFi = 214,
        TW_PanelTroubles_PMAEthernetToWiFi = 215,
        TW_PanelTroubles_PanelModuleFault = 216,
        TW_PanelTroubles_PanelModuleInstalled = 217,
        TW_PanelTroubles_PanelModuleRemoved = 218,
        TW_PanelTroubles_PanelModuleTamper = 219,
        TW_PanelTroubles_PanelTamper = 220,
        TW_PanelTroubles_RFIdentifiedOnLoop = 221,
        TW_PanelTroubles_Reset = 222,
        TW_PanelTroubles_Restart = 223,
        TW_PanelTroubles_Tamper = 224,
        TW_PanelTroubles_Trouble = 225,
        TW_PanelTroubles_WiFiDown = 226,
        TW_PanelTroubles_WifiRegistry = 227,
        TW_ReceiverStatus_Both = 228,
        TW_ReceiverStatus_Normal = 229,
        TW_ReceiverStatus_Primary = 230,
        TW_ReceiverStatus_Secondary = 231,
        TamperNotAllowed = 232,
        TroubleTamper = 233,
        Unknown_0x1 = 234,
        Unknown_0x30 = 235,
        Unknown_0x35 = 236,
        Unknown_0x37 = 237,
        Unknown_0x38 = 238,
        Unknown_0x39 = 239,
        Unknown_0x5 = 240,
        Unknown_0x60 = 241,
        Unknown_0x88 = 242,
        Unknown_0x9 = 243,
        Unknown_0x90 = 244,
        Unknown_0x92 = 245,
        Unknown_0x93 = 246,
        Unknown_0x94 = 247,
        WirelessACPower = 248,
        WirelessPSU = 249,
        WirelessRSSI = 250,
        WirelessReceptionFailure = 251,
        XBusModule = 252,
        /// <summary>
        /// The last four members, 253–256, are appended after the name-ordered run rather than
        /// sorted into it.
        /// </summary>
        BatteryTrouble = 253,
        HardwarePower = 254,
        HardwarePowerLowBatteryVoltage = 255,
        /// <summary>
        /// HardwareTamper = 256 is the only value above 255, so this enum cannot be narrowed to a
        /// byte-based type without losing it.
        /// </summary>
        HardwareTamper = 256,
    }
    #endregion SystemCallbackEnums

    #region OtherEnums

    #region JournalEnums

    /// <summary>
    /// Tamper-restore journal codes are dense from 0 to 28, with members 0–14 tagged for
    /// serialization and 15–28 not; value 0 is what an unset field holds.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum TamperRestoralJournalEnum
    {
        [EnumMember]
        Zone_1_512_Tamper_Restore = 0,
        [EnumMember]
        Reader_Lockout_Restore_Reader_1_8 = 1,
        [EnumMember]
        Keypad_1_32_Tamper_Restore = 2,
        [EnumMember]
        Siren_1_64_Tamper_Restore = 3,
        [EnumMember]
        Wireless_Repeater_1_8_Tamper_Restore = 4,
        [EnumMember]
        Alternate_Communication_Tamper_Restored = 5,
        [EnumMember]
        Zone_1_512_Masking_Trouble_Restored = 6,
        [EnumMember]
        Transreceiver_Module_Tamper_Restored = 7,
        [EnumMember]
        Zone_Expander_1_16_Tamper_Restored = 8,
        [EnumMember]
        Zone_Expander_17_32_Tamper_Restored = 9,
        [EnumMember]
        Output_Expander_1_Tamper_Restored = 10,
        [EnumMember]
        Output_Expander_2_62_Tamper_Restored = 11,
        [EnumMember]
        High_Current_Output_1_4_Tamper_Restored = 12,
        [EnumMember]
        Audio_Module_Tamper_Restored = 13,
        [EnumMember]
        Power_Supply_1_4_Tamper_Restored = 14,
        /// <summary>
        /// From here on the members lack [EnumMember]; they keep the explicit numbers 15–28 and
        /// work in code, but fall outside the contract.
        /// </summary>
        TamperRestoreAlarmDosDeviceTamperRestore = 15,
        TamperRestoreAlarmExpansionModuleLoss = 16,
        TamperRestoreAlarmIn118vMaxTamperRestore = 17,
        TamperRestoreAlarmLcdModuleTamperRestore = 18,
        TamperRestoreAlarmModem = 19,
        TamperRestoreAlarmOtherSystem = 20,
        TamperRestoreAlarmPanel = 21,
        TamperRestoreAlarmPeripheralKeypad = 22,
        TamperRestoreAlarmRemoteCabinetTamperRestore = 23,
        TamperRestoreAlarmRemoteDeviceTamperRestore = 24,
        TamperRestoreAlarmRemoteModuleTamperRestore = 25,
        TamperRestoreAlarmRemotePeripherals = 26,
        TamperRestoreAlarmRemoteRteOrPanelTamper = 27,
        TamperRestoreAlarmZoneModuleTamperRestore = 28,
    }

    /// <summary>
    /// Test-event journal codes run 0–7 with no gaps; InstallerWalkTestBegin (0) is what an unset
    /// field holds.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum TestEventJournalEnum
    {
        [EnumMember]
        InstallerWalkTestBegin = 0,
        [EnumMember]
        PeriodicTestTransmissionWithTrouble = 1,
        [EnumMember]
        PeriodicTestTransmission = 2,
        [EnumMember]
        SystemTestAction = 3,
        /// <summary>
        /// Values 4–7 carry no [EnumMember] and so are outside the serialized contract, unlike 0–3
        /// above.
        /// </summary>
        AutomaticTestEventEnabled = 4,
        UnknownUserExitTest = 5,
        UnknownUserTestRequestDoNotListenIn = 6,
        UnknownUserTestRequestListenIn = 7,
    }

    #endregion JournalEnums

    #endregion OtherEnums
}
