/*
 * Defines the enumerations that the intrusion lite objects use to describe panel output types,
 * online and synchronization state, and partition, zone, relay, sensor, peripheral and system
 * trouble conditions across a data contract boundary. Each type is marked DataContract and nearly
 * every member EnumMember, so DataContractSerializer writes a value by its member name, not its
 * number. Renaming a member therefore changes what travels over the wire, while renumbering
 * changes only code that casts raw integers. Several enums mix explicit and implicit values, where
 * an implicit member takes the previous value plus one. The types share no state and need no call
 * order.
 */
namespace IntrusionLiteObjects
{
    using System.Runtime.Serialization;
    using JALBERIO.Unified.Client.Core.Misc;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;

    /// <summary>
    /// Every output type carries an explicit number, so a value does not depend on declaration
    /// order; GroundStart is declared after AlternateCommunicator yet is 148 against 149. Numbers
    /// in the gaps, such as 105 to 108, have no name, and DataContractSerializer cannot write a
    /// cast value that matches no EnumMember.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum Itv2OutputTypeLiteEnum
    {        
            [EnumMember]
            NullPGM = 100, 
            [EnumMember]
            BurgFireBellFollower = 101, 
            [EnumMember]
            DelayedFireBurg = 102, 
            [EnumMember]
            SensorReset = 103, 
            [EnumMember]
            TwoWireSmoke = 104, 
            [EnumMember]
            CourtesyPulse = 109,
            [EnumMember]
            KeypadBuzzerFollow = 111, 
            [EnumMember]
            ReadyToArm = 114, 
            [EnumMember]
            ArmedStatus = 115, 
            [EnumMember]
            AwayArmedMode = 116, 
            [EnumMember]
            ArmedStayMode = 117, 
            [EnumMember]
            ArmedNoBypass = 120, 
            [EnumMember]
            CommandOutput1 = 121, 
            [EnumMember]
            CommandOutput2 = 122, 
            [EnumMember]
            CommandOutput3 = 123, 
            [EnumMember]
            CommandOutput4 = 124, 
            [EnumMember]
            PartitionStateAlarmMemory = 129, 
            [EnumMember]
            HoldUpOutput = 132, 
            [EnumMember]
            Silent24Hr = 134,
            [EnumMember]
            Audible24Hour = 135,
            [EnumMember]
            TLMandAlarm = 146, 
            [EnumMember]
            KissoffOutput = 147, 
            [EnumMember]
            AlternateCommunicator = 149, 
            [EnumMember]
            GroundStart = 148, 
            [EnumMember]
            SystemTrouble = 155, 
            [EnumMember]
            SystemEvent = 156, 
            [EnumMember]
            SystemTamper = 157, 
            [EnumMember]
            DCTrouble = 161, 
            [EnumMember]
            ProxUsed = 165, 
            [EnumMember]
            BellProgrammingAccess = 175, 
            [EnumMember]
            RemoteOperation = 176, 
            [EnumMember]
            OpenAfterAlarm = 184,

            /// <summary>
            /// The follower block runs from 200 to 216 in steps of one, and each name after
            /// ZoneFollower covers eight zones: 201 covers 1 to 8, and in general 200 + n covers 8n
            /// − 7 to 8n, so 216 ends at 128.
            /// </summary>
            [EnumMember]
            ZoneFollower = 200,
            [EnumMember]
            FollowerZones1to8 = 201,
            [EnumMember]
            FollowerZones9to16 = 202,
            [EnumMember]
            FollowerZones17to24 = 203,
            [EnumMember]
            FollowerZones25to32 = 204,
            [EnumMember]
            FollowerZones33to40 = 205,
            [EnumMember]
            FollowerZones41to48 = 206,
            [EnumMember]
            FollowerZones49to56 = 207,
            [EnumMember]
            FollowerZones57to64 = 208,
            [EnumMember]
            FollowerZones65to72 = 209,
            [EnumMember]
            FollowerZones73to80 = 210,
            [EnumMember]
            FollowerZones81to88 = 211,
            [EnumMember]
            FollowerZones89to96 = 212,
            [EnumMember]
            FollowerZones97to104 = 213,
            [EnumMember]
            FollowerZones105to112 = 214,
            [EnumMember]
            FollowerZones113to120 = 215,
            [EnumMember]
            FollowerZones121to128 = 216,
            // named by the partition add-in (128), which deletes a user output left with no partition
            // link; the panel (ITV2OutputTypeEnum, 139) reports no such type, so it takes a value outside its range
            UserOutput = 1000
    }

    /// <summary>
    /// Only Unknown is explicit, so Disabled is 1, Offline 2 and Online 3, and a field left at its
    /// default reads as Unknown.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum OnlineStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Disabled,
            [EnumMember]
            Offline,
            [EnumMember]
            Online
    }

    /// <summary>
    /// The implicit values are Active 1, Inactive 2, Momentary 3 and Pulsed 4; the trailing comma
    /// after Pulsed is legal C# and adds no member.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum OutputActiveStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Active,
            [EnumMember]
            Inactive,
            [EnumMember]
            Momentary,
            [EnumMember]
            Pulsed,
    }

    /// <summary>
    /// NoAlarmsInMemory is 1 and AlarmsInMemory is 2, so an unset field, which is 0, reads as
    /// Unknown rather than as either answer.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum PartitionAlarmInMemoryStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            NoAlarmsInMemory,
            [EnumMember]
            AlarmsInMemory
    }

    /// <summary>
    /// Normal is 1 and Alarm is 2; zero stays Unknown, as in the other partition status enums here.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum PartitionAlarmStateLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Normal,
            [EnumMember]
            Alarm
    }
    
    /// <summary>
    /// The default value 0 is Disarm, not Unknown, so an unset field reads as disarmed. StayArm
    /// through StayArmWithNoEntryDelay run from 1 to 8, and 9 and 10 have no name. GlobalStayArm
    /// restarts at 11, which makes GlobalAwayArm 12, AwayArmWithNoEntryDelay 13,
    /// NightArmWithNoEntryDelay 14 and Unknown 15. A member added before Unknown moves Unknown up
    /// by one.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum PartitionArmedStateLiteEnum
    {        
            [EnumMember]
            Disarm = 0,
            [EnumMember]
            StayArm,
            [EnumMember]
            AwayArm,
            [EnumMember]
            ArmWithNoEntryDelay,
            [EnumMember]
            NightArm,
            [EnumMember]
            QuickArm,
            [EnumMember]
            UserArm,
            [EnumMember]
            InstantStayArm,
            [EnumMember]
            StayArmWithNoEntryDelay,
            [EnumMember]
            GlobalStayArm = 11,
            [EnumMember]
            GlobalAwayArm,
            [EnumMember]
            AwayArmWithNoEntryDelay,
            [EnumMember]
            NightArmWithNoEntryDelay,            
            [EnumMember]
            Unknown
    }
    
    /// <summary>
    /// Ready is 1 and NotReady is 2, so a raw 0 means the state was never set.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum PartitionReadyStateLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Ready,
            [EnumMember]
            NotReady
    }

    /// <summary>
    /// TroublesPresent is 1 and NoTroublesPresent is 2. The "present" answer comes first here, in
    /// the zone bypass enum below and in the partition alarm memory enum the other way round, so
    /// code that maps one of these to another by number must follow each order.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum PartitionTroubleStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            TroublesPresent,
            [EnumMember]
            NoTroublesPresent
    }

    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum PartitionZoneBypassStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            ZonesBypassed,
            [EnumMember]
            NoZonesBypassed
    }

    /// <summary>
    /// Neither member is explicit, so Pro is 0 and Neo is 1. There is no Unknown member, which
    /// means a default value reads as Pro.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ProtocolTypeLiteEnum
    {        
            [EnumMember]
            Pro,
            [EnumMember]
            Neo
    }

    /// <summary>
    /// Pulsed is 0 and Steady is 1, while OutputActiveStatusLiteEnum.Pulsed is 4, so a cast between
    /// the two enums by number does not carry the meaning across.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum PulsedOrSteadyLiteEnum
    {        
            [EnumMember]
            Pulsed,
            [EnumMember]
            Steady,
    }

    /// <summary>
    /// The implicit values run from RelayTrouble 1 up to Normal 7, and Bell1 is 2, Bell2 3,
    /// AlarmRelay 4, TroubleRelay 5 and Reversing 6.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum RelayTroubleLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            RelayTrouble,
            [EnumMember]
            Bell1,
            [EnumMember]
            Bell2,
            [EnumMember]
            AlarmRelay,
            [EnumMember]
            TroubleRelay,
            [EnumMember]
            Reversing,
            [EnumMember]
            Normal
    }

    /// <summary>
    /// The members are declared out of numeric order, yet 0 to 8 are each used exactly once:
    /// RFTransmitterLowBattery follows SensorTamper as 3, then RFJamTrouble is 4 and
    /// RFDeviceNotNetworked 5. FireSensor and BellTrouble carry no EnumMember, so the contract does
    /// not list them and the serializer cannot write either value.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum SensorTroubleLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            SensorTrouble, 
            [EnumMember]
            LossOfSupervisoryRF = 6, 
            [EnumMember]
            LossOfSupervisoryRPM = 7, 
            [EnumMember]
            SensorTamper = 2, 
            [EnumMember]
            RFTransmitterLowBattery, 
            [EnumMember]
            RFJamTrouble,
            [EnumMember]
            RFDeviceNotNetworked,
            [EnumMember]
            Normal = 8,
            // named by the panel add-in (127) in its health maps; the panel reports none of them, so they take values outside its range
            FireSensor = 1000,
            BellTrouble = 1001
    }

    /// <summary>
    /// Unlike every other enum in this namespace, this contract uses a different XML namespace, so
    /// a peer must match that namespace to read it. The members run from MiscellaneousAlarms 0 to
    /// FireAlarm 13, and a member inserted in the middle shifts every later number.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum SupportedAlarmsLiteEnum
    {
        [EnumMember]
        MiscellaneousAlarms = 0,
        [EnumMember]
        PriorityAlarms,
        [EnumMember]
        TamperEvents,
        [EnumMember]
        OpenCloseEvents,
        [EnumMember]
        BypassEvents,
        [EnumMember]
        PanelEvents,
        [EnumMember]
        MaintanenceEvents,
        [EnumMember]
        ReceiverEvents,
        [EnumMember]
        ModuleEvents,
        [EnumMember]
        AlternateCommunicator,
        [EnumMember]
        SystemTestEvents,
        [EnumMember]
        WirelessDeviceEvents,
        [EnumMember]
        MaintanenceOpenCloseEvents,
        [EnumMember]
        FireAlarm,
    }

    /// <summary>
    /// Every value is explicit from 0 to 4, so members can be reordered without changing their
    /// numbers. StartSynchronization is the highest value, even though by name it would come first.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum SynchronizationStatusLiteEnum
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Synchronizing = 1,
        [EnumMember]
        Synchronized = 2,
        [EnumMember]
        SynchronizationFailed = 3,
        [EnumMember]
        StartSynchronization = 4,
    }

    /// <summary>
    /// After SystemPeripheralTrouble at 8 the implicit run reaches ModuleSupervisoryTrouble at 15.
    /// ModuleTamper then restarts at 2, so ModuleAcTrouble is 3 and ModuleLowBatteryTrouble is 4,
    /// and the last run goes from ModuleBatteryChargerTrouble 5 to ModuleAuxTrouble 7. Together
    /// with ModuleBatteryMissingTrouble at 1 and Normal at 16, each number from 0 to 16 is used
    /// once. The members from 1000 up carry no EnumMember and cannot be serialized.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum SystemPeripheralTroubleLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            SystemPeripheralTrouble = 8,
            [EnumMember]
            PollingLoopOpen,
            [EnumMember]
            PollingLloopShort,
            [EnumMember]
            ExpansionModuleFailure,
            [EnumMember]
            RepeaterFailure,
            [EnumMember]
            LocalIpPrinterPaperOut,
            [EnumMember]
            LocalPrinterFailure,
            [EnumMember]
            ModuleSupervisoryTrouble, 
            [EnumMember]
            ModuleTamper = 2, 
            [EnumMember]
            ModuleAcTrouble, 
            [EnumMember]
            ModuleLowBatteryTrouble, 
            [EnumMember]
            ModuleBatteryMissingTrouble = 1,
            [EnumMember]
            ModuleBatteryChargerTrouble = 5,
            [EnumMember]
            ModuleBusLowVoltage,
            [EnumMember]
            ModuleAuxTrouble,
            [EnumMember]
            Normal = 16,
            // named by the panel add-in (127) in its health maps; the panel reports none of them, so they take values outside its range
            PrinterOffline = 1000,
            RfJamTrouble = 1001,
            RfDeviceNotNetworked = 1002,
            ModuleBatteryDisconnected = 1003,
            ModuleBusLowVoltageTrouble = 1004
    }
    
    /// <summary>
    /// The explicit resets keep 0 to 24 distinct: FireTrouble 1, ACLoss 2, ConfigurationTrouble 3,
    /// SystemTrouble 4 and BatteryTrouble 5. GroundFault 6 then starts an implicit run that ends
    /// with BatteryTestFailure at 23, just before Normal at 24. The members from 1000 up lack
    /// EnumMember, so the contract leaves them out.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum SystemTroubleLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            SystemTrouble = 4,             
            [EnumMember]
            ACLoss = 2, 
            [EnumMember]
            ConfigurationTrouble,             
            [EnumMember]
            BatteryTrouble = 5,             
            [EnumMember]
            FireTrouble = 1,             
            [EnumMember]
            GroundFault = 6,             
            [EnumMember]
            DeviceTamper,             
            [EnumMember]
            DeviceFault,             
            [EnumMember]
            OutputFault,             
            [EnumMember]
            DeviceDelinquency,             
            [EnumMember]
            DeviceLowSensitivity,             
            [EnumMember]
            DeviceInternalFault,
            [EnumMember]
            ServiceRequestTroubles, 
            [EnumMember]
            TimeDateTrouble, 
            [EnumMember]
            CarbonMonoxideTrouble, 
            [EnumMember]
            SystemTroubleLevel1,
            [EnumMember]
            RAMChecksumBad, 
            [EnumMember]
            ROMChecksumBad, 
            [EnumMember]
            SystemReset,            
            [EnumMember]
            PanelProgramCanged, 
            [EnumMember]
            SelfTestFailure, 
            [EnumMember]
            SystemShutdown,             
            [EnumMember]
            BatteryTestFailure,
            [EnumMember]
            Normal = 24,
            // named by the panel add-in (127) in its health maps; the panel reports none of them, so they take values outside its range
            IpRemoteServer = 1000,
            AllReceiverNotAvailableStatus = 1001,
            RadioSimFailure = 1002,
            EthernetTrouble = 1003,
            DeviceAcTrouble = 1004,
            OutputLow = 1005,
            SimLockTrouble = 1006,
            RadioLowSignalTrouble = 1007,
            Tlm = 1008,
            PrinterOffline = 1009,
            ModuleAcTrouble = 1010
    }
    
    /// <summary>
    /// The values jump in blocks: RfDeviceNotNetworked ends the first run at 12,
    /// CommunicationTrouble is 34, and Tlm and PrinterOffline are 59 and 60. From ModuleAuxTrouble
    /// at 140 an implicit run goes to OutputLow at 155, which leaves Unknown at 156. Any member
    /// added before Unknown raises its number.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum TroubleTypesLiteEnum
    {
        [EnumMember]
        NoTroubles = 0,
        [EnumMember]
        DeviceTamper,
        [EnumMember]
        DeviceFault,
        [EnumMember]
        DeviceLowBattery,
        [EnumMember]
        DeviceDelinquency,
        [EnumMember]
        FailureToCommunicate,
        [EnumMember]
        GsipReceiverTrouble,
        [EnumMember]
        AllReceiverNotAvailableStatus,
        [EnumMember]
        AllReceiverSuperVisionTrouble,
        [EnumMember]
        DeviceAcTrouble,
        [EnumMember]
        DeviceLowSensitivity,
        [EnumMember]
        DeviceInternalFault,
        [EnumMember]
        RfDeviceNotNetworked,
        [EnumMember]
        ServiceRequestTrouble = 33,
        [EnumMember]
        CommunicationTrouble,
        [EnumMember]
        BellTrouble = 48,
        [EnumMember]
        RfJamTrouble = 53,
        [EnumMember]
        FireTrouble = 55,
        [EnumMember]
        CoTrouble,
        [EnumMember]
        GroundFault,
        [EnumMember]
        OutputFault,
        [EnumMember]
        Tlm,
        [EnumMember]
        PrinterOffline,
        [EnumMember]
        TimeAndDate = 63,
        [EnumMember]
        ConfigurationTrouble,
        [EnumMember]
        SimLockTrouble = 80,
        [EnumMember]
        GsmTrouble = 85,
        [EnumMember]
        EthernetTrouble = 96,
        [EnumMember]
        ModuleSupervisoryTrouble = 128, 
        [EnumMember]
        ModuleTamper, 
        [EnumMember]
        ModuleAcTrouble = 132, 
        [EnumMember]
        ModuleLowBattery = 134, 
        [EnumMember]
        ModuleBatteryMissingTrouble, 
        [EnumMember]
        ModuleBatteryChargerTrouble,
        [EnumMember]
        ModuleBusLowVoltageTrouble = 138,
        [EnumMember]
        ModuleAuxTrouble = 140, 
        [EnumMember]
        FirmwareUpgradeFault,
        [EnumMember]
        DefaultCode,
        [EnumMember]
        DuplicatedCode,
        [EnumMember]
        GasTrouble,
        [EnumMember]
        HeatTrouble,
        [EnumMember]
        FreezeTrouble,
        [EnumMember]
        ProbeTrouble,
        [EnumMember]
        SmokeTrouble,
        [EnumMember]
        RadioSimFailure,
        [EnumMember]
        ModuleBatteryDisconnected,
        [EnumMember]
        RadioLowSignalTrouble,
        [EnumMember]
        GsmNetwork,
        [EnumMember]
        IpRemoteServer,
        [EnumMember]
        LowInputVoltage,
        [EnumMember]
        OutputLow,
        [EnumMember]
        Unknown
    }

    /// <summary>
    /// Unknown is -1, so AlarmRestore becomes 0 and Alarm 1. An unset field therefore reads as
    /// AlarmRestore and not as Unknown, unlike the other zone status enums.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ZoneAlarmStatusLiteEnum
    {        
            [EnumMember]
            Unknown = -1,
            [EnumMember]
            AlarmRestore,
            [EnumMember]
            Alarm
    }

    /// <summary>
    /// Bypassed is 1 and NotBypassed is 2, in the same order as ZonesBypassed and NoZonesBypassed
    /// at partition level, so the two agree by number.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ZoneBypassStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Bypassed,
            [EnumMember]
            NotBypassed
    }

    /// <summary>
    /// Fault is 1 and NoFault is 2; zero stays Unknown.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ZoneFaultStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Fault,
            [EnumMember]
            NoFault
    }

    /// <summary>
    /// ZoneInAlarm is 1 and ZoneNotInAlarm is 2. This differs from ZoneAlarmStatusLiteEnum, where
    /// Alarm is 1 and the restore value is 0.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ZoneInAlarmStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            ZoneInAlarm,
            [EnumMember]
            ZoneNotInAlarm
    }

    /// <summary>
    /// Close is 1 and Open is 2, so the closed state takes the lower number.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ZoneOpenCloseStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Close,
            [EnumMember]
            Open
    }

    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ZoneStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Active,
            [EnumMember]
            Inactive
    }
    
    /// <summary>
    /// Tamper is 1 and NotInTamper is 2, which matches the order of the fault, bypass and in-alarm
    /// zone enums above.
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ZoneTamperStatusLiteEnum
    {        
            [EnumMember]
            Unknown = 0,
            [EnumMember]
            Tamper,
            [EnumMember]
            NotInTamper
    }
}
