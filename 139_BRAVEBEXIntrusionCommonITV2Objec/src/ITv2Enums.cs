using System.Runtime.Serialization;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    #region SystemCallbackEnums

    /// <summary>
    /// Members are sent by name, so renaming one changes what peers receive. The Namespace must
    /// match on both sides for the contract to be treated as the same type.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum TroubleTypesEnum
    {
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
        /// Numbering jumps from 12 to 33 here. Values in a gap are not members, so an int cast into
        /// one fails serialization.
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
        /// Unknown is 156, not zero, so an unset or defaulted field reads as NoTroubles rather than
        /// Unknown.
        /// </summary>
        [EnumMember]
        Unknown = 156
    }
    #endregion SystemCallbackEnums

    #region OtherEnums

    #region JournalEnums

    /// <summary>
    /// The underscored names are the wire names exactly as written, so renaming any member changes
    /// what peers receive and parse.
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
        Power_Supply_1_4_Tamper_Restored = 14
    }

    /// <summary>
    /// Values run from 0 to 3 with no gaps, and InstallerWalkTestBegin is also the default value of
    /// an unset field.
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
        SystemTestAction = 3
    }

    #endregion JournalEnums

    #endregion OtherEnums
}
