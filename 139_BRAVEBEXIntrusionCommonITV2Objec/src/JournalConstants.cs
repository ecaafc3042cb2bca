namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Journal Trouble Restore Constants - 200009 to 200072
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum PanelTroubleRestoresJournalEnum
    {
        /// <summary>
        /// 200009 Zone 1-512 AC Restore
        /// </summary>
        [EnumMember]
        Zone_1_512_AC_Restore = 0,

        /// <summary>
        /// This EnumMember attribute still applies to Heat_Trouble_Restore, because attributes bind
        /// to the next member declaration whatever comments sit in between, so the member
        /// serializes like its neighbours. The enum values are positions in this list, not the
        /// six-digit journal codes in the comments. DataContractSerializer writes each member by
        /// its name, so renaming a member breaks peers that still use the old name. Code that casts
        /// to or from the integer depends on the numbers, so inserting or reordering members shifts
        /// every value that follows. New entries belong at the end with the next free number. A
        /// value with no EnumMember member makes serialization fail.
        /// </summary>
        [EnumMember]

        /// <summary>
        /// 200010 Heat Trouble Restore
        /// </summary>
        Heat_Trouble_Restore = 1,

        /// <summary>
        /// 200011 Heat Restore Zone 001-256
        /// </summary>
        [EnumMember]
        Heat_Restore_Zone_001_256 = 2,

        /// <summary>
        /// 200012 Freeze Trouble Restore
        /// </summary>
        [EnumMember]
        Freeze_Trouble_Restore = 3,

        /// <summary>
        /// 200013 Freeze Restore Zone 1-256
        /// </summary>
        [EnumMember]
        Freeze_Restore_Zone_1_256 = 4,

        /// <summary>
        /// 200014 Gas Trouble Restore
        /// </summary>
        [EnumMember]
        Gas_Trouble_Restore = 5,

        /// <summary>
        /// 200015 Gas Trouble Zone Restore 1-256
        /// </summary>
        [EnumMember]
        Gas_Trouble_Zone_Restore_1_256 = 6,

        /// <summary>
        /// 200016 Carbon Monoxide Trouble Restore
        /// </summary>
        [EnumMember]
        Carbon_Monoxide_Trouble_Restore = 7,

        /// <summary>
        /// 200017 Carbon Monoxide Trouble Restore Zone 001-256
        /// </summary>
        [EnumMember]
        Carbon_Monoxide_Trouble_Restore_Zone_001_256 = 8,

        /// <summary>
        /// 200018 Probe Disconnected Trouble Restore
        /// </summary>
        [EnumMember]
        Probe_Disconnected_Trouble_Restore = 9,

        /// <summary>
        /// 200019 Probe_Disconnected_Trouble_Restore Zone 1-256
        /// </summary>
        [EnumMember]
        Probe_Disconnected_Trouble_Restore_Zone_1_256 = 10,

        /// <summary>
        /// 200020 Self Test Trouble Restore
        /// </summary>
        [EnumMember]
        Self_Test_Trouble_Restore = 11,

        /// <summary>
        /// 200021 Self Test Trouble Restore Zone 1-256
        /// </summary>
        [EnumMember]
        Self_Test_Trouble_Restore_Zone_1_256 = 12,

        /// <summary>
        /// 200022 Panel Tamper Restore
        /// </summary>
        [EnumMember]
        Panel_Tamper_Restore = 13,

        /// <summary>
        /// 200030 Panel AC Restore
        /// </summary>
        [EnumMember]
        Panel_AC_Restore = 14,

        /// <summary>
        /// 200040 TLM Restore
        /// </summary>
        [EnumMember]
        TLM_Restore = 15,

        /// <summary>
        /// 200042 Panel Aux Supply Trouble Restore
        /// </summary>
        [EnumMember]
        Panel_Aux_Supply_Trouble_Restore = 16,

        /// <summary>
        /// 200044 Bell Circuit Trouble Restore
        /// </summary>
        [EnumMember]
        Bell_Circuit_Trouble_Restore = 17,

        /// <summary>
        /// 200401 Phone Number 1-4 FTC Restore
        /// </summary>
        [EnumMember]
        Phone_Number_1_4_FTC_Restore = 18,

        /// <summary>
        /// 200402 Phone Number 5-32 FTC Restore
        /// </summary>
        [EnumMember]
        Phone_Number_5_32_FTC_Restore = 19,

        /// <summary>
        /// 200404 Panel Low Battery Restore
        /// </summary>
        [EnumMember]
        Panel_Low_Battery_Restore = 20,

        /// <summary>
        /// 200406 Panel Battery Absent Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_Absent_Restore = 21,

        /// <summary>
        /// 200408 Panel Battery Charging Trouble Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_Charging_Trouble_Restore = 22,

        /// <summary>
        /// 200410 RF Jam Restore
        /// </summary>
        [EnumMember]
        RF_Jam_Restore = 23,

        /// <summary>
        /// 200421 Fire Trouble Restore
        /// </summary>
        [EnumMember]
        Fire_Trouble_Restore = 24,

        /// <summary>
        /// 200501 Onboard Ethernet Trouble Restore
        /// </summary>
        [EnumMember]
        Onboard_Ethernet_Trouble_Restore = 25,

        /// <summary>
        /// 200502 Onboard Receiver 1-4 FTC Restore
        /// </summary>
        [EnumMember]
        Onboard_Receiver_1_4_FTC_Restore = 26,

        /// <summary>
        /// 200503 Onboard Receiver 1-4 Absent Restore
        /// </summary>
        [EnumMember]
        Onboard_Receiver_1_4_Absent_Restore = 27,

        /// <summary>
        /// 200504 Onboard Receiver 1-4 Supervision Restore
        /// </summary>
        [EnumMember]
        Onboard_Receiver_1_4_Supervision_Restore = 28,

        /// <summary>
        /// 200604 Panel Battery 1 Low Battery Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_1_Low_Battery_Restore = 29,

        /// <summary>
        /// 200605 Panel Battery 2 Low Battery Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_2_Low_Battery_Restore = 30,

        /// <summary>
        /// 200606 Panel Battery 1 Absent Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_1_Absent_Restore = 31,

        /// <summary>
        /// 200607 Panel Battery 2 Absent Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_2_Absent_Restore = 32,

        /// <summary>
        /// 200608 Panel Battery 1 Charging Trouble Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_1_Charging_Trouble_Restore = 33,

        /// <summary>
        /// 200609 Panel Battery 2 Charging Trouble Restore
        /// </summary>
        [EnumMember]
        Panel_Battery_2_Charging_Trouble_Restore = 34,

        /// <summary>
        /// 200610 Ground Fault Restore
        /// </summary>
        [EnumMember]
        Ground_Fault_Restore = 35,

        /// <summary>
        /// 200721 PGM 1 2-Wire Smoke Trouble Restore
        /// </summary>
        [EnumMember]
        PGM_1_2_Wire_Smoke_Trouble_Restore = 36,

        /// <summary>
        /// 200722 PGM 2 2-Wire Smoke Trouble Restore
        /// </summary>
        [EnumMember]
        PGM_2_2_Wire_Smoke_Trouble_Restore = 37,

        /// <summary>
        /// 200723 PGM 3 2-Wire Smoke Trouble Restore
        /// </summary>
        [EnumMember]
        PGM_3_2_Wire_Smoke_Trouble_Restore = 38,

        /// <summary>
        /// 200724 PGM 4 2-Wire Smoke Trouble Restore
        /// </summary>
        [EnumMember]
        PGM_4_2_Wire_Smoke_Trouble_Restore = 39,

        // Journal Trouble Restore Constants - 200048 to 201014

        /// <summary>
        /// 200048 Communication Trouble Restore
        /// </summary>
        [EnumMember]
        Communication_Trouble_Restore = 40,

        /// <summary>
        /// 200050 Configuration Trouble Restore
        /// </summary>
        [EnumMember]
        Configuration_Trouble_Restore = 41,

        /// <summary>
        /// 200055 Default Code Restore
        /// </summary>
        [EnumMember]
        Default_Code_Restore = 42,

        /// <summary>
        /// 200060 Device Delinquency Restore
        /// </summary>
        [EnumMember]
        Device_Delinquency_Restore = 43,

        /// <summary>
        /// 200062 Device Fault Restore
        /// </summary>
        [EnumMember]
        Device_Fault_Restore = 44,

        /// <summary>
        /// 200063 Device Low Sensitivity Restore
        /// </summary>
        [EnumMember]
        Device_Low_Sensitivity_Restore = 45,
        
        /// <summary>
        /// 200064 Device Internal Fault Restore
        /// </summary>
        [EnumMember]
        Device_InternalFault_Restore = 46,
         
        /// <summary>
        /// 200067 Duplicated Code Restore
        /// </summary>
        [EnumMember]
        Duplicated_Code_Restore = 47,

        /// <summary>
        /// 200069 Firmware Upgrade Fault Restore
        /// </summary>
        [EnumMember]
        Firmware_Upgrade_Fault_Restore = 48,

        /// <summary>
        /// 200102 GSIP Receiver Trouble Restore
        /// </summary>
        [EnumMember]
        Gsip_Receiver_Trouble_Restore = 49,

        /// <summary>
        /// 200105 Low Input Voltage Restore
        /// </summary>
        [EnumMember]
        Low_Input_Voltage_Restore = 50,

        /// <summary>
        /// 200109 Module AC Trouble Restore
        /// </summary>
        [EnumMember]
        Module_AC_Trouble_Restore = 51,

        /// <summary>
        /// 200110 Module Aux Trouble Restore
        /// </summary>
        [EnumMember]
        Module_Aux_Trouble_Restore = 52,

        /// <summary>
        /// 200110 Module Battery Charger Trouble Restore
        /// </summary>
        [EnumMember]
        Module_Battery_Charger_Trouble_Restore = 53,

        /// <summary>
        /// 200114 Module Battery Disconnected Restore
        /// </summary>
        [EnumMember]
        Module_Battery_Disconnected_Restore = 54,

        /// <summary>
        /// 200115 Module Bus Low Voltage Trouble Restore
        /// </summary>
        [EnumMember]
        Module_Bus_Low_Voltage_Trouble_Restore = 55,

        /// <summary>
        /// 200116 Module Low Battery Restore
        /// </summary>
        [EnumMember]
        Module_Low_Battery_Restore = 56,

        /// <summary>
        /// 200117 Module Supervisory Trouble Restore
        /// </summary>
        [EnumMember]
        Module_Supervisory_Trouble_Restore = 57,

        /// <summary>
        /// 200118 Module Tamper Restore
        /// </summary>
        [EnumMember]
        Module_Tamper_Restore = 58,

        /// <summary>
        /// 200124 Output Fault Restore
        /// </summary>
        [EnumMember]
        Output_Fault_Restore = 59,

        /// <summary>
        /// 200125 Output Low Restore
        /// </summary>
        [EnumMember]
        Output_Low_Restore = 60,

        /// <summary>
        /// 200148 Printer Offline Restore
        /// </summary>
        [EnumMember]
        Printer_Offline_Restore = 61,

        /// <summary>
        /// 200149 Probe Trouble Restore
        /// </summary>
        [EnumMember]
        Probe_Trouble_Restore = 62,

        /// <summary>
        /// 200150 Radio Low Signal Trouble Restore
        /// </summary>
        [EnumMember]
        Radio_Low_Signal_Trouble_Restore = 63,

        /// <summary>
        /// 200152 Radio Sim Failure Restore
        /// </summary>
        [EnumMember]
        Radio_Sim_Failure_Restore = 64,

        /// <summary>
        /// 200154 RF Device Not Connected Restore
        /// </summary>
        [EnumMember]
        Rf_Device_Not_Connected_Restore = 65,

        /// <summary>
        /// 200157 Service Request Trouble Restore
        /// </summary>
        [EnumMember]
        Service_Request_Trouble_Restore = 66,

        /// <summary>
        /// 200158 Sim Lock Trouble Restore
        /// </summary>
        [EnumMember]
        Sim_Lock_Trouble_Restore = 67,

        /// <summary>
        /// 200159 Smoke Trouble Restore
        /// </summary>
        [EnumMember]
        Smoke_Trouble_Restore = 68,

        /// <summary>
        /// 201014 DateTime Trouble Restore
        /// </summary>
        [EnumMember]
        DateTime_Trouble_Restore = 69,
        BellRelayTroubleEvent = 70,
        BellTroubleEvent = 71,
        BellsSupervisionLossEvent = 72,
        CommFail118_19Event = 73,
        CommFailEvent = 74,
        CommFailedEvent = 75,
        ExpanderRestartEvent = 76,
        HardwareRevRestoreEvent = 77,
        JamTroubleLossEvent = 78,
        LoopShortEvent = 79,
        LoopTroubleEvent = 80,
        OtherSupervisionLossEvent = 81,
        OtherSystemTroubleEvent = 82,
        OutputTroubleEvent = 83,
        PanelAlarmMemoryEvent = 84,
        PanelCommFail118_19Event = 85,
        PanelCommFailEvent = 86,
        PanelHardwareRev = 87,
        PanelPeripheralTroubleEvent = 88,
        PanelPowerSupplyTroubleLossEvent = 89,
        PanelSWBootRev = 90,
        PanelSWRevNumEvent = 91,
        PanelStayModeOpenEvent = 92,
        PanelTamperMemoryEvent = 93,
        PanelZoneAlarmMemoryEvent = 94,
        PanelZoneFaultMemoryEvent = 95,
        PanelZoneTamperMemoryEvent = 96,
        PanelZoneTroubleMemoryEvent = 97,
        PeripheralSupervisionLossEvent = 98,
        PowerSupTroubleLossEvent = 99,
        PowerSupplyTroubleEvent = 100,
        SWBootRev = 101,
        SWRevNumRestoreEvent = 102,
        StayModeOpenEvent = 103,
        StonlyStayFailEvent = 104,
        TamperMemoryEvent = 105,
        TamperTroubleEvent = 106,
        ZoneAlarmMemoryEvent = 107,
        ZoneAlarmMemoryExapnderEvent = 108,
        ZoneTroubleMemoryExpanderEvent = 109,
    }

    /// <summary>
    /// Journal Trouble Constants - 200000 to 201014
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum PanelTroublesJournalEnum
    {
        /// <summary>
        /// 200000 Zone 1-512 AC Fail
        /// </summary>
        [EnumMember]
        Zone_1_512_AC_Fail = 0,

        /// <summary>
        /// 200001 Heat Trouble
        /// </summary>
        [EnumMember]
        Heat_Trouble = 1,

        /// <summary>
        /// 200001 Heat Trouble Zone 1-256
        /// </summary>
        [EnumMember]
        Heat_Trouble_Zone_1_256 = 2,

        /// <summary>
        /// 200002 Freeze Trouble
        /// </summary>
        [EnumMember]
        Freeze_Trouble = 3,

        /// <summary>
        /// 200002 Freeze Trouble Zone 1-256
        /// </summary>
        [EnumMember]
        Freeze_Trouble_Zone_1_256 = 4,

        /// <summary>
        /// 200003 Gas Trouble
        /// </summary>
        [EnumMember]
        Gas_Trouble = 5,

        /// <summary>
        /// 200003 Gas Trouble Zone 1-256
        /// </summary>
        [EnumMember]
        Gas_Trouble_Zone_1_256 = 6,

        /// <summary>
        /// 200024 Carbon Monoxide Trouble
        /// </summary>
        [EnumMember]
        Carbon_Monoxide_Trouble = 7,

        /// <summary>
        /// 200024 Carbon Monoxide Trouble Zone 1-256
        /// </summary>
        [EnumMember]
        Carbon_Monoxide_Trouble_Zone_1_256 = 8,

        /// <summary>
        /// 200025 Probe Disconnected Trouble
        /// </summary>
        [EnumMember]
        Probe_Disconnected_Trouble = 9,

        /// <summary>
        /// 200025 Probe Disconnected Trouble Zone 1-256
        /// </summary>
        [EnumMember]
        Probe_Disconnected_Trouble_Zone_001_256 = 10,

        /// <summary>
        /// 200026 Self Test Trouble
        /// </summary>
        [EnumMember]
        Self_Test_Trouble = 11,

        /// <summary>
        /// 200026 Self Test Trouble Zone 1-256
        /// </summary>
        [EnumMember]
        Self_Test_Trouble_Zone_1_256 = 12,

        /// <summary>
        /// 200027 Panel Tamper
        /// </summary>
        [EnumMember]
        Panel_Tamper = 13,

        /// <summary>
        /// 200028 Panel AC Failure
        /// </summary>
        [EnumMember]
        Panel_AC_Failure = 14,

        /// <summary>
        /// 200029 TLM Trouble
        /// </summary>
        [EnumMember]
        TLM_Trouble = 15,

        /// <summary>
        /// 200031 Panel Aux Supply Trouble
        /// </summary>
        [EnumMember]
        Panel_Aux_Supply_Trouble = 16,

        /// <summary>
        /// 200033 Bell Circuit Trouble
        /// </summary>
        [EnumMember]
        Bell_Circuit_Trouble = 17,

        /// <summary>
        /// 200034 Panel Low Battery Trouble
        /// </summary>
        [EnumMember]
        Panel_Low_Battery_Trouble = 18,

        /// <summary>
        /// 200035 Panel Battery Absent Trouble
        /// </summary>
        [EnumMember]
        Panel_Battery_Absent_Trouble = 19,

        /// <summary>
        /// 200036 Panel Battery Charging Trouble
        /// </summary>
        [EnumMember]
        Panel_Battery_Charging_Trouble = 20,

        /// <summary>
        /// 200038 RF Jam
        /// </summary>
        [EnumMember]
        RF_Jam = 21,
        /// <summary>
        /// 200039 Fire Trouble
        /// </summary>
        [EnumMember]
        Fire_Trouble = 22,

        /// <summary>
        /// 200210 Onboard Ethernet Trouble
        /// </summary>
        [EnumMember]
        Onboard_Ethernet_Trouble = 23,

        /// <summary>
        /// 200211 Onboard Receiver 1-4 FTC Trouble
        /// </summary>
        [EnumMember]
        Onboard_Receiver_1_4_FTC_Trouble = 24,

        /// <summary>
        /// 200212 Onboard Receiver 1-4 Absent
        /// </summary>
        [EnumMember]
        Onboard_Receiver_1_4_Absent = 25,

        /// <summary>
        /// 200213 Onboard Receiver 1-4 Supervision Trouble
        /// </summary>
        [EnumMember]
        Onboard_Receiver_1_4_Supervision_Trouble = 26,

        /// <summary>
        /// 200415 Panel Battery 1 Low Battery
        /// </summary>
        [EnumMember]
        Panel_Battery_1_Low_Battery = 27,

        /// <summary>
        /// 200416 Panel Battery 2 Low Battery
        /// </summary>
        [EnumMember]
        Panel_Battery_2_Low_Battery = 28,

        /// <summary>
        /// 200417 Panel Battery 1 Absent
        /// </summary>
        [EnumMember]
        Panel_Battery_1_Absent = 29,

        /// <summary>
        /// 200418 Panel Battery 2 Absent
        /// </summary>
        [EnumMember]
        Panel_Battery_2_Absent = 30,

        /// <summary>
        /// 200419 Panel Battery 1 Charging Trouble
        /// </summary>
        [EnumMember]
        Panel_Battery_1_Charging_Trouble = 31,

        /// <summary>
        /// 200420 Panel Battery 2 Charging Trouble
        /// </summary>
        [EnumMember]
        Panel_Battery_2_Charging_Trouble = 32,

        /// <summary>
        /// 200422 Ground Fault
        /// </summary>
        [EnumMember]
        GroundFault = 33,

        /// <summary>
        /// 200423 PGM 1 2-Wire Smoke Trouble
        /// </summary>
        [EnumMember]
        PGM_1_2_Wire_Smoke_Trouble = 34,

        /// <summary>
        /// 200424 PGM 2 2-Wire Smoke Trouble
        /// </summary>
        [EnumMember]
        PGM_2_2_Wire_Smoke_Trouble = 35,

        /// <summary>
        /// 200425 PGM 3 2-Wire Smoke Trouble
        /// </summary>
        [EnumMember]
        PGM_3_2_Wire_Smoke_Trouble = 36,

        /// <summary>
        /// 200426 PGM 4 2-Wire Smoke Trouble
        /// </summary>
        [EnumMember]
        PGM_4_2_Wire_Smoke_Trouble = 37,
 
        // Journal Trouble Constants - 200048 to 201014

        /// <summary>
        /// 200048 Communication Trouble
        /// </summary>
        [EnumMember]
        Communication_Trouble = 38,

        /// <summary>
        /// 200060 Device Delinquency
        /// </summary>
        [EnumMember]
        Device_Delinquency = 39,

        /// <summary>
        /// 200062 Device Fault
        /// </summary>
        [EnumMember]
        Device_Fault = 40,

        /// <summary>
        /// 201014 DateTime Trouble
        /// </summary>
        [EnumMember]
        DateTime_Trouble = 41,

        /// <summary>
        /// 200148 Printer Offline
        /// </summary>
        [EnumMember]
        Printer_Offline = 42,

        /// <summary>
        /// 200102 Gsip Receiver Trouble
        /// </summary>
        [EnumMember]
        Gsip_Receiver_Trouble = 43,

        /// <summary>
        /// 200063 Device Low Sensitivity
        /// </summary>
        [EnumMember]
        Device_Low_Sensitivity = 44,

        /// <summary>
        /// 200050 Configuration Trouble
        /// </summary>
        [EnumMember]
        Configuration_Trouble = 45,

        /// <summary>
        /// 200055 Default Code
        /// </summary>
        [EnumMember]
        Default_Code = 46,

        /// <summary>
        /// 200067 Duplicated Code
        /// </summary>
        [EnumMember]
        Duplicated_Code = 47,

        /// <summary>
        /// 200069 Firmware Upgrade Fault
        /// </summary>
        [EnumMember]
        Firmware_Upgrade_Fault = 48,

        /// <summary>
        /// 200105 Low Input Voltage
        /// </summary>
        [EnumMember]
        Low_Input_Voltage = 49,

        /// <summary>
        /// 200109 Module AC Trouble
        /// </summary>
        [EnumMember]
        Module_AC_Trouble = 50,

        /// <summary>
        /// 200110 Module Aux Trouble
        /// </summary>
        [EnumMember]
        Module_Aux_Trouble = 51,

        /// <summary>
        /// 200111 Module Battery Charger Trouble
        /// </summary>
        [EnumMember]
        Module_Battery_Charger_Trouble = 52,

        /// <summary>
        /// 200112 Module Battery Disconnected
        /// </summary>
        [EnumMember]
        Module_Battery_Disconnected = 53,

        /// <summary>
        /// 200113 Module Bus Low Voltage Trouble
        /// </summary>
        [EnumMember]
        Module_Bus_Low_Voltage_Trouble = 54,

        /// <summary>
        /// 200114 Module Low Battery
        /// </summary>
        [EnumMember]
        Module_Low_Battery = 55,

        /// <summary>
        /// 200115 Module Supervisory Trouble
        /// </summary>
        [EnumMember]
        Module_Supervisory_Trouble = 56,

        /// <summary>
        /// 200116 Module Tamper
        /// </summary>
        [EnumMember]
        Module_Tamper = 57,

        /// <summary>
        /// 200124 Output Fault
        /// </summary>
        [EnumMember]
        Output_Fault = 58,

        /// <summary>
        /// 200125 Output Low
        /// </summary>
        [EnumMember]
        Output_Low = 59,

        /// <summary>
        /// 200149 Probe Trouble
        /// </summary>
        [EnumMember]
        Probe_Trouble = 60,

        /// <summary>
        /// 200150 Radio Low Signal Trouble
        /// </summary>
        [EnumMember]
        Radio_Low_Signal_Trouble = 61,

        /// <summary>
        /// 200152 Radio Sim Failure
        /// </summary>
        [EnumMember]
        Radio_Sim_Failure = 62,

        /// <summary>
        /// 200154 Rf Device Not Connected
        /// </summary>
        [EnumMember]
        Rf_Device_Not_Connected = 63,

        /// <summary>
        /// 200157 Service Request Trouble
        /// </summary>
        [EnumMember]
        Service_Request_Trouble = 64,

        /// <summary>
        /// 200158 Sim Lock Trouble
        /// </summary>
        [EnumMember]
        Sim_Lock_Trouble = 65,

        /// <summary>
        /// 200159 Smoke Trouble
        /// </summary>
        [EnumMember]
        Smoke_Trouble = 66,

        /// <summary>
        /// 201011 Device Internal Fault
        /// </summary>
        [EnumMember]
        Device_InternalFault = 67,
        ACPowerLost = 68,
        AuxSupplyOvercurrentTC = 69,
        BatteryDisconnected = 70,
        BothReceiversInAlarmTrouble = 71,
        ColdRestart = 72,
        CommunicatorPathNoCellular = 73,
        CommunicatorPathNoGPRS = 74,
        CommunicatorPathNoSyslot = 75,
        CommunicatorPathWiFiRegistry = 76,
        ConfigurationError = 77,
        DuressPasscodeUsed = 78,
        ExpanderBatteryTest = 79,
        ExpanderError = 80,
        ExpanderFuseBlownOut = 81,
        ExpanderMemoryTrouble = 82,
        ExpanderNotDetected = 83,
        ExpanderNotInstalled = 84,
        ExpanderPowerFail = 85,
        ExpanderPowerOnReset = 86,
        ExpanderTamper = 87,
        ExpanderWatchdogFailure = 88,
        FailSelfcheck = 89,
        FailSelfcheck1 = 90,
        FailSelfcheck2 = 91,
        FieldbusBatteryTamper = 92,
        FieldbusConfigurationError = 93,
        FieldbusContactFailure = 94,
        FieldbusPowerFail = 95,
        FieldbusTamper = 96,
        FieldbusWatchFailure = 97,
        FieldbusWatchdogFailure = 98,
        GeneralTrouble = 99,
        IsolatorsInAlarmTrouble = 100,
        KeyFobMedical = 101,
        KeypadPanic = 102,
        NVRAMConfigurationUpdated = 103,
        NormalIsolatorStatusIndication = 104,
        PanelBatteryMissing = 105,
        PanelCommTrouble = 106,
        PanelCommTroubleRestore = 107,
        PanelLossOfAC = 108,
        PanelLowBattery = 109,
        PanelLowPower = 110,
        PanelModuleAccessTamper = 111,
        PanelModuleFault = 112,
        PanelModuleInstalled = 113,
        PanelModuleRemoved = 114,
        PanelPath2GToWiFi = 115,
        PanelPath3GToWiFi = 116,
        PanelPathEthernetToWiFi = 117,
        PanelPeripheralLowPower1 = 118,
        PanelPhoneLine1CutDetected = 119,
        PanelRFIdentifiedOnLoop = 120,
        PanelRestorationOfAC = 121,
        PanelTamper = 122,
        PanelTroubleCommTrouble = 123,
        PanelTroubleMemoryTrouble = 124,
        PeripheralConfigurationError1 = 125,
        PeripheralLowPower1 = 126,
        PeripheralPanelRspHardwareMemoryTrouble = 127,
        PeripheralPanelRspHardwareMemoryTrouble1 = 128,
        PeripheralPanelRspMemoryTrouble1 = 129,
        PeripheralPanelRspReceiverJamming1 = 130,
        PeripheralRspConfigurationError = 131,
        PhoneLine1NotConnected = 132,
        PhoneLine2Cut = 133,
        Powerfail = 134,
        PrimaryReceiverInAlarmTrouble = 135,
        RSPLineCut1 = 136,
        RSPLoopFail1 = 137,
        RSPTamper1 = 138,
        ReceiverInAlarmTroubleRestoral = 139,
        RestartDetected = 140,
        RxFOB1Trouble = 141,
        RxFOB2Trouble = 142,
        SecondaryReceiverInAlarmTrouble = 143,
        StationConfigurationError = 144,
        StationPowerFail = 145,
        StationTamper = 146,
        StationWatchdogFailure = 147,
        TamperDetected = 148,
        TroubleApplication = 149,
        UnspecifiedTrouble = 150,
    }

    /// <summary>
    /// Module Troubles Journal Constants - 202401 to 202504, 208001 to 208032
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ModuleTroublesJournalEnum
    {
        /// <summary>
        /// 202401 Alternate Communication Receiver 1-4 FTC
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_1_4_FTC = 0,

        /// <summary>
        /// 202406 Alternate Communication Fault
        /// </summary>
        [EnumMember]
        Alternate_Communication_Fault = 1,

        /// <summary>
        /// 202408 Alternate Communication Radio SIM Failure
        /// </summary>
        [EnumMember]
        Alternate_Communication_Radio_SIM_Failure = 2,

        /// <summary>
        /// 202410 Alternate Communication GSM Network Fault
        /// </summary>
        [EnumMember]
        Alternate_Communication_GSM_Network_Fault = 3,

        /// <summary>
        /// 202412 Alternate Communication Ethernet Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Ethernet_Trouble = 4,

        /// <summary>
        /// 202415 Alternate Communication SMS Configuration Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_SMS_Configuration_Trouble = 5,

        /// <summary>
        /// 202416 Alternate Communication SIM Lock Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_SIM_Lock_Trouble = 6,

        /// <summary>
        /// 202417 Alternate Communication GSM Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_GSM_Trouble = 7,

        /// <summary>
        /// 202420 Alternate Communication Radio Activation Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Radio_Activation_Trouble = 8,

        /// <summary>
        /// 202503 Alternate Communication Receiver 1 Absent Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_1_Absent_Trouble = 9,

        /// <summary>
        /// 202503 Alternate Communication Receiver 2 Absent Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_2_Absent_Trouble = 10,

        /// <summary>
        /// 202503 Alternate Communication Receiver 3 Absent Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_3_Absent_Trouble = 11,

        /// <summary>
        /// 202503 Alternate Communication Receiver 4 Absent Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_4_Absent_Trouble = 12,

        /// <summary>
        /// 202504 Alternate Communication Receiver 1 Supervision Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_1_Supervision_Trouble = 13,

        /// <summary>
        /// 202504 Alternate Communication Receiver 2 Supervision Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_2_Supervision_Trouble = 14,

        /// <summary>
        /// 202504 Alternate Communication Receiver 3 Supervision Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_3_Supervision_Trouble = 15,

        /// <summary>
        /// 202504 Alternate Communication Receiver 4 Supervision Trouble
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_4_Supervision_Trouble = 16,

        /// <summary>
        /// 208001 Keypad 1-32 Low Bus Voltage
        /// </summary>
        [EnumMember]
        Keypad_1_32_Low_Bus_Voltage = 17,

        /// <summary>
        /// 208002 Keypad 1-32 Supervisory Trouble
        /// </summary>
        [EnumMember]
        Keypad_1_32_Supervisory_Trouble = 18,

        /// <summary>
        /// 208003 Wireless Repeater 1-8 AC Failure
        /// </summary>
        [EnumMember]
        Wireless_Repeater_1_8_AC_Failure = 19,
        
        /// <summary>
        /// 208004 Wireless Repeater 1-8 Shut Down
        /// </summary>
        [EnumMember]
        Wireless_Repeater_1_8_Shut_Down = 20,

        /// <summary>
        /// 208005 Siren 1-32 AC Failure
        /// </summary>
        [EnumMember]
        Siren_1_32_AC_Failure = 21,

        /// <summary>
        /// 208006 Transreceiver Low Bus Voltage
        /// </summary>
        [EnumMember]
        Transreceiver_Low_Bus_Voltage = 22,

        /// <summary>
        /// 208007 Transreceiver Supervisory Trouble
        /// </summary>
        [EnumMember]
        Transreceiver_Supervisory_Trouble = 23,

        /// <summary>
        /// 208008 Zone Expander Supervisory Trouble
        /// </summary>
        [EnumMember]
        Zone_Expander_Supervisory_Trouble = 24,

        /// <summary>
        /// 208009 Zone Expander Low Bus Voltage
        /// </summary>
        [EnumMember]
        Zone_Expander_Low_Bus_Voltage = 25,

        /// <summary>
        /// 208010 Output Expander Supervisory Trouble
        /// </summary>
        [EnumMember]
        Output_Expander_Supervisory_Trouble = 26,

        /// <summary>
        /// 208011 Output Expander Low Bus Voltage Trouble
        /// </summary>
        [EnumMember]
        Output_Expander_Low_Bus_Voltage_Trouble = 27,

        /// <summary>
        /// 208012 Audio Module Low Bus Voltage Trouble
        /// </summary>
        [EnumMember]
        Audio_Module_Low_Bus_Voltage_Trouble = 28,

        /// <summary>
        /// 208013 Audio Module Supervisory Trouble
        /// </summary>
        [EnumMember]
        Audio_Module_Supervisory_Trouble = 29,

        /// <summary>
        /// 208015 Power Supply Low Bus Voltage Trouble
        /// </summary>
        [EnumMember]
        Power_Supply_Low_Bus_Voltage_Trouble = 30,

        /// <summary>
        /// 208017 Power Supply AC Failure Trouble
        /// </summary>
        [EnumMember]
        Power_Supply_AC_Failure_Trouble = 31,

        /// <summary>
        /// 208019 Power Supply Low Battery Trouble
        /// </summary>
        [EnumMember]
        Power_Supply_Low_Battery_Trouble = 32,

        /// <summary>
        /// 208021 Power Supply Battery Absent Trouble
        /// </summary>
        [EnumMember]
        Power_Supply_Battery_Absent_Trouble = 33,

        /// <summary>
        /// 208022 Power Supply Aux Supply Trouble
        /// </summary>
        [EnumMember]
        Power_Supply_Aux_Supply_Trouble = 34,

        /// <summary>
        /// 208023 Power Supply Battery Charging Trouble
        /// </summary>
        [EnumMember]
        Power_Supply_Battery_Charging_Trouble = 35,

        /// <summary>
        /// 208024 Power Supply Supervisory Trouble
        /// </summary>
        [EnumMember]
        Power_Supply_Supervisory_Trouble = 36,

        /// <summary>
        /// 208025 High Current Output 1-4 Low Bus Voltage Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Low_Bus_Voltage_Trouble = 37,

        /// <summary>
        /// 208026 High Current Output 1-4 Output Fault Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Output_Fault_Trouble = 38,

        /// <summary>
        /// 208027 High Current Output 1-4 AC Failure Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_AC_Failure_Trouble = 39,

        /// <summary>
        /// 208028 High Current Output 1-4 Low Battery Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Low_Battery_Trouble = 40,

        /// <summary>
        /// 208029 High Current Output 1-4 Battery Absent Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Battery_Absent_Trouble = 41,

        /// <summary>
        /// 208030 High Current Output 1-4 Aux Supply Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Aux_Supply_Trouble = 42,

        /// <summary>
        /// 208031 High Current Output 1-4 Battery Charging Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Battery_Charging_Trouble = 43,

        /// <summary>
        /// 208032 High Current Output 1-4 Supervisory Trouble
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Supervisory_Trouble = 44,
        BellFaultReportMessage = 45,
        CENTerminalModuleFaultReportMessage = 46,
        ConnectExpanderMiWoDatWiFiModuleFaultReport = 47,
        ConnectExpanderRJ45LineWiFiModuleFaultReport = 48,
        ConnectExpanderRS485LineWiFiModuleFaultReport = 49,
        ConnectExpanderSerialLineWiFiModuleFaultReport = 50,
        DigitalKeypadFaultReportMessage = 51,
        HFWarningDevice = 52,
        HFWireless = 53,
        HFWirelessDetector = 54,
        INetModuleFaultReportMessage = 55,
        ITV2WiFiModuleFaultReport = 56,
        InternalModemFaultReportMessage = 57,
        KEExpanderFaultReportMessage = 58,
        KIT130FaultReportMessage = 59,
        KIT130MuteConnectRepDetector = 60,
        KIT130TamperReportMessage = 61,
        KIT130UnmuteConnectRepDetector = 62,
        MiWoDatWiFiModuleFaultReport = 63,
        MobileModuleFaultReportMessage = 64,
        OutputShort = 65,
        RJ45InterfaceModuleFaultReport = 66,
        RS485AddOnModuleFaultReportMessage = 67,
        RS485InterfaceModuleFaultReport = 68,
        SensorInputCableShort = 69,
        SensorInputShort = 70,
        TransparentRS232AddOnModuleFaultReportMessage = 71,
        WirelessUnitANTFailure = 72,
        WirelessUnitConnectRepDetector = 73,
        WirelessUnitConnectRepWarn = 74,
        WirelessUnitDeauthenticatedEvent = 75,
        WirelessUnitDisconnectedRepDetector = 76,
        WirelessUnitExpanderBatLowEvent = 77,
        WirelessUnitExpanderMainsFailEvent = 78,
        WirelessUnitLowSignalRepWarn = 79,
        WirelessUnitLstMsgLostRepWarn = 80,
        WirelessUnitSensorLowBatRepWarn = 81,
        WirelessUnitSensorLowSignalRepWarn = 82,
        WirelessUnitSensorLstMsgLostRepWarn = 83,
        WirelessUnitSensorMainsFailRepWarn = 84,
        WirelessUnitSensorMalfunctionRepWarn = 85,
        WirelessUnitSensorSuperLostRepWarn = 86,
        WirelessUnitShorAntenWarn = 87,
        WirelessUnitSirenLowBatVolRepWarn = 88,
        WirelessUnitStartupCheckFailed = 89,
    }

    /// <summary>
    /// Module Troubles Restore Journal Constants - 202401 to 202504, 208001 to 208032
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ModuleTroublesRestoreJournalEnum
    {
        /// <summary>
        /// 202401 Alternate Communication Receiver 1-4 FTC Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_1_4_FTC_Restore = 0,

        /// <summary>
        /// 202406 Alternate Communication Fault Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Fault_Restore = 1,

        /// <summary>
        /// 202408 Alternate Communication Radio SIM Failure Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Radio_SIM_Failure_Restore = 2,

        /// <summary>
        /// 202410 Alternate Communication GSM Network Fault Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_GSM_Network_Fault_Restore = 3,

        /// <summary>
        /// 202412 Alternate Communication Ethernet Trouble Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Ethernet_Trouble_Restore = 4,

        /// <summary>
        /// 202415 Alternate Communication SMS Configuration Trouble Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_SMS_Configuration_Trouble_Restore = 5,

        /// <summary>
        /// 202416 Alternate Communication SIM Lock Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_SIM_Lock_Restore = 6,

        /// <summary>
        /// 202417 Alternate Communication GSM Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_GSM_Restore = 7,

        /// <summary>
        /// 202420 Alternate Communication Radio Activation Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Radio_Activation_Restore = 8,

        /// <summary>
        /// 202503 Alternate Communication Receiver 1 Absent Trouble Restore 
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_1_Absent_Trouble_Restore = 9,

        /// <summary>
        /// 202503 Alternate Communication Receiver 2 Absent Trouble Restore 
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_2_Absent_Trouble_Restore = 10,

        /// <summary>
        /// 202503 Alternate Communication Receiver 3 Absent Trouble Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_3_Absent_Trouble_Restore = 11,

        /// <summary>
        /// 202503 Alternate Communication Receiver 4 Absent Trouble Restore 
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_4_Absent_Trouble_Restore = 12,

        /// <summary>
        /// 202504 Alternate Communication Receiver 1 Supervision Trouble Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_1_Supervision_Trouble_Restore = 13,

        /// <summary>
        /// 202504 Alternate Communication Receiver 2 Supervision Trouble Restore
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_2_Supervision_Trouble_Restore = 14,

        /// <summary>
        /// 202504 Alternate Communication Receiver 3 Supervision Trouble Restore 
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_3_Supervision_Trouble_Restore = 15,

        /// <summary>
        /// 202504 Alternate Communication Receiver 4 Supervision Trouble Restore 
        /// </summary>
        [EnumMember]
        Alternate_Communication_Receiver_4_Supervision_Trouble_Restore = 16,

        /// <summary>
        /// 208001 Keypad 1-32 Low Bus Voltage Restore
        /// </summary>
        [EnumMember]
        Keypad_1_32_Low_Bus_Voltage_Restore = 17,

        /// <summary>
        /// 208002 Keypad 1-32 Supervisory Restore
        /// </summary>
        [EnumMember]
        Keypad_1_32_Supervisory_Restore = 18,

        /// <summary>
        /// 208003 Wireless Repeater 1-8 AC Restore
        /// </summary>
        [EnumMember]
        Wireless_Repeater_1_8_AC_Restore = 19,

        /// <summary>
        /// 208005 Siren 1-32 AC Restore
        /// </summary>
        [EnumMember]
        Siren_1_32_AC_Restore = 20,

        /// <summary>
        /// 208006 Transreceiver Low Bus Voltage Restore
        /// </summary>
        [EnumMember]
        Transreceiver_Low_Bus_Voltage_Restore = 21,

        /// <summary>
        /// 208007 Transreceiver Supervisory Trouble Restore
        /// </summary>
        [EnumMember]
        Transreceiver_Supervisory_Trouble_Restore = 22,

        /// <summary>
        /// 208008 Zone Expander Supervisory Trouble Restore
        /// </summary>
        [EnumMember]
        Zone_Expander_Supervisory_Trouble_Restore = 23,

        /// <summary>
        /// 208009 Zone Expander Low Bus Voltage Restore
        /// </summary>
        [EnumMember]
        Zone_Expander_Low_Bus_Voltage_Restore = 24,

        /// <summary>
        /// 208010 Output Expander Low Bus Voltage Restore
        /// </summary>
        [EnumMember]
        Output_Expander_Low_Bus_Voltage_Restore = 25,

        /// <summary>
        /// 208011 Output Expander Supervisory Trouble Restore
        /// </summary>
        [EnumMember]
        Output_Expander_Supervisory_Trouble_Restore = 26,

        /// <summary>
        /// 208012 Audio Module Supervisory Trouble Restore
        /// </summary>
        [EnumMember]
        Audio_Module_Supervisory_Trouble_Restore = 27,

        /// <summary>
        /// 208013 Audio Module Low Bus Voltage Trouble Restore
        /// </summary>
        [EnumMember]
        Audio_Module_Low_Bus_Voltage_Restore = 28,

        /// <summary>
        /// 208015 Power Supply Low Bus Voltage Trouble Restore
        /// </summary>
        [EnumMember]
        Power_Supply_Low_Bus_Voltage_Trouble_Restore = 29,

        /// <summary>
        /// 208017 Power Supply AC Failure Trouble Restore
        /// </summary>
        [EnumMember]
        Power_Supply_AC_Failure_Trouble_Restore = 30,

        /// <summary>
        /// 208019 Power Supply Low Battery Trouble Restore
        /// </summary>
        [EnumMember]
        Power_Supply_Low_Battery_Trouble_Restore = 31,

        /// <summary>
        /// 208021 Power Supply Battery Absent Trouble Restore
        /// </summary>
        [EnumMember]
        Power_Supply_Battery_Absent_Trouble_Restore = 32,

        /// <summary>
        /// 208022 Power Supply Aux Supply Trouble Restore
        /// </summary>
        [EnumMember]
        Power_Supply_Aux_Supply_Trouble_Restore = 33,

        /// <summary>
        /// 208023 Power Supply Battery Charging Trouble Restore
        /// </summary>
        [EnumMember]
        Power_Supply_Battery_Charging_Trouble_Restore = 34,

        /// <summary>
        /// 208024 Power Supply Supervisory Trouble Restore
        /// </summary>
        [EnumMember]
        Power_Supply_Supervisory_Trouble_Restore = 35,

        /// <summary>
        /// 208025 High Current Output 1-4 Low Bus Voltage Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Low_Bus_Voltage_Trouble_Restore = 36,

        /// <summary>
        /// 208026 High Current Output 1-4 Output Fault Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Output_Fault_Trouble_Restore = 37,

        /// <summary>
        /// 208027 High Current Output 1-4 AC Failure Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_AC_Failure_Trouble_Restore = 38,

        /// <summary>
        /// 208028 High Current Output 1-4 Low Battery Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Low_Battery_Trouble_Restore = 39,

        /// <summary>
        /// 208029 High Current Output 1-4 Battery Absent Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Battery_Absent_Trouble_Restore = 40,

        /// <summary>
        /// 208030 High Current Output 1-4 Aux Supply Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Aux_Supply_Trouble_Restore = 41,

        /// <summary>
        /// 208031 High Current Output 1-4 Battery Charging Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Battery_Charging_Trouble_Restore = 42,

        /// <summary>
        /// 208032 High Current Output 1-4 Supervisory Trouble Restore
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Supervisory_Trouble_Restore = 43,
        CE_TPI_RESTORE = 44,
        CSD_AMBUSH_GROUND_FAULT_RESTORE = 45,
        CSD_AMBUSH_TAMPER_RESTORE = 46,
        CSD_GROUND_FAULT_RESTORE = 47,
        CSD_TAMPER_RESTORE = 48,
        FIRE_GROUND_FAULT_RESTORE = 49,
        FIRE_TAMPER_RESTORE = 50,
        GSM_TAMPER_SWITCH_RESTORE = 51,
        INPUT_TAMPER_RESTORE = 52,
        INSTRUCTION_TAMPER_RESTORE = 53,
        INTERNAL_GSM_TAMPER_SWITCH_RESTORE = 54,
        NOT_PROGRAMMABLE_TAMPER_2_RESTORE = 55,
        NOT_PROGRAMMABLE_TAMPER_3_RESTORE = 56,
        NOT_PROGRAMMABLE_TAMPER_RESTORE = 57,
        PANEL_TAMPER_GROUND_FAULT_RESTORE = 58,
        SD_BUS_TAMPER_RESTORE = 59,
        SD_BUS_WITHSECURITY_RESTORE = 60,
        SD_COM_BUS_TAMPER_RESTORE = 61,
        TAMPER_2_EXPANDER_BUS_1_THRU_RESTORE = 62,
        TAMPER_2_EXPANDER_BUS_2_THRU_RESTORE = 63,
        TAMPER_2_RS485_1_RESTORE = 64,
        TAMPER_2_RS485_2_RESTORE = 65,
        TAMPER_2_USB_RESTORE = 66,
        TAMPER_3_CHILD_BUS_RESTORE = 67,
        TAMPER_3_EXPANDER_BUS_1_THRU_RESTORE = 68,
        TAMPER_3_EXPANDER_BUS_2_RESTORE = 69,
        TAMPER_3_EXP_BUS_ADDRESS_CONFLICT_RESTORE = 70,
        TAMPER_3_RS485_BUS_2_THRU_RESTORE = 71,
        TAMPER_3_RS485_RESTORE = 72,
        TAMPER_3_USB_BUS_THRU_RESTORE = 73,
        TAMPER_AC_BUS_RESTORE = 74,
        TAMPER_EXPANDER_ADDRESS_CONFLICT_RESTORE = 75,
        TAMPER_EXPANDER_DATA_BUS_THRU_RESTORE = 76,
        TAMPER_EXPANDER_SENSOR_CONFIGURATION_MISMATCH_RESTORE = 77,
        TAMPER_EXPANDER_WIRING_THRU_RESTORE = 78,
        TAMPER_INTERNAL_BUS_ADDRESS_CONFLICT_RESTORE = 79,
        TAMPER_INTERNAL_BUS_RS485_2_THRU_RESTORE = 80,
        TAMPER_INTERNAL_DATA_BUS_2_RESTORE = 81,
        TAMPER_INTERNAL_DATA_BUS_RESTORE = 82,
        TAMPER_INTERNAL_EXPANDER_BUS_2_THRU_RESTORE = 83,
        TAMPER_PSU_11_ENDS_V2_RESTORE = 84,
        TAMPER_PSU_11_END_RESTORE = 85,
        TAMPER_RF_RESTORE = 86,
        TAMPER_WIRELESS_RECEIVER_RESTORE = 87,
    }

    /// <summary>
    /// Tamper Journal Constants - 200037 to 208019
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum TamperJournalEnum
    {
        /// <summary>
        /// 200037 Zone 1-512 Tamper
        /// </summary>
        [EnumMember]
        Zone_1_512_Tamper = 0,

        /// <summary>
        /// 200041 Keypad Lockout Keypad 1-32
        /// </summary>
        [EnumMember]
        Keypad_Lockout_Keypad_1_32 = 1,

        /// <summary>
        /// 200043 Reader Lockout Reader 1-8
        /// </summary>
        [EnumMember]
        Reader_Lockout_Reader_1_8 = 2,

        /// <summary>
        /// 208000 Keypad 1-32 Tamper
        /// </summary>
        [EnumMember]
        Keypad_1_32_Tamper = 3,

        /// <summary>
        /// 208004 Siren 1-64 Tamper
        /// </summary>
        [EnumMember]
        Siren_1_64_Tamper = 4,

        /// <summary>
        /// 208005 Wireless Repeater 1-8 Tamper
        /// </summary>
        [EnumMember]
        Wireless_Repeater_1_8_Tamper = 5,

        /// <summary>
        /// 202405 Alternate Communication Tamper
        /// </summary>
        [EnumMember]
        Alternate_Communication_Tamper = 6,

        /// <summary>
        /// 208013 Zone 1-512 Masking Trouble
        /// </summary>
        [EnumMember]
        Zone_1_512_Masking_Trouble = 7,

        /// <summary>
        /// 208016 Transreceiver Module Tamper
        /// </summary>
        [EnumMember]
        Transreceiver_Module_Tamper = 8,

        /// <summary>
        /// 208009 Zone Expander 1-16 Tamper
        /// </summary>
        [EnumMember]
        Zone_Expander_1_16_Tamper = 9,

        /// <summary>
        /// 208009 Zone Expander 17-32 Tamper
        /// </summary>
        [EnumMember]
        Zone_Expander_17_32_Tamper = 10,

        /// <summary>
        /// 208011 Output Expander 1 Tamper
        /// </summary>
        [EnumMember]
        Output_Expander_1_Tamper = 11,

        /// <summary>
        /// 208011 Output Expander 2-62 Tamper
        /// </summary>
        [EnumMember]
        Output_Expander_2_62_Tamper = 12,

        /// <summary>
        /// 208016 High Current Output 1-4 Tamper
        /// </summary>
        [EnumMember]
        High_Current_Output_1_4_Tamper = 13,

        /// <summary>
        /// 208013 Audio Module Tamper
        /// </summary>
        [EnumMember]
        Audio_Module_Tamper = 14,

        /// <summary>
        /// 208019 Power Supply 1-4 Tamper
        /// </summary>
        [EnumMember]
        Power_Supply_1_4_Tamper = 15,
        TamperAlarmDosDeviceTamper = 16,
        TamperAlarmExpansionModuleLoss = 17,
        TamperAlarmIn118vMaxTamper = 18,
        TamperAlarmLcdModuleTamper = 19,
        TamperAlarmModem = 20,
        TamperAlarmOtherSystem = 21,
        TamperAlarmPanel = 22,
        TamperAlarmPeripheralKeypads = 23,
        TamperAlarmRemoteCabinetTamper = 24,
        TamperAlarmRemoteDeviceTamper = 25,
        TamperAlarmRemoteModuleTamper = 26,
        TamperAlarmRemoteModules = 27,
        TamperAlarmRemotePeripherals = 28,
        TamperAlarmRemoteRteOrPanelTamper = 29,
        TamperAlarmZoneModuleTamper = 30,
    }

}
