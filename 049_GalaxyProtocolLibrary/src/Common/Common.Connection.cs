using System.ComponentModel;

namespace GalaxyProtocolLibrary.Common
{
    /// <summary>
    /// Possible Commands in the protocol
    /// </summary>
    public enum CommandType
    {
        /// <summary>
        /// No Command
        /// </summary>
        None = 0,
        /// <summary>
        /// ConnectToPanel 
        /// </summary>
        [Description("0006b72f12d6e5777957")]
        ConnectToPanel = 1,
        /// <summary>
        /// Members without a Description attribute have no wire text of their own in this enum.
        /// </summary>
        ConnectToPanelCommunicationProgramChanged = 2,
        ConnectToPanelCommunicationProgramNotChanged = 3,
        RequestForPanelSoftwareVersion = 4,
        /// <summary>
        /// RequestForPanelId 
        /// </summary>
        [Description("0005ad3715a9")]
        RequestForPanelId = 5,
        /// <summary>
        /// PasswordCheck 
        /// </summary>
        [Description("0005ad3712a6")]
        PasswordCheck = 6,
        /// <summary>
        /// Fl Check sum
        /// </summary>
        FletcherChecksum = 7,
        /// <summary>
        /// Hold Command
        /// </summary>
        HoldCommand = 8,
        /// <summary>
        /// Disconnect From panel
        /// </summary>
        [Description("0006b52f12d57d")]
        DisconnectFromPanel = 9,
        /// <summary>
        /// Poll Data Command
        /// </summary>
        [Description("0001b460")]
        PollDataCommand = 10,
        /// <summary>
        /// Poll Command
        /// </summary>
        [Description("0001ab")]
        PollCommand = 11,
        /// <summary>
        /// DataAck
        /// </summary>
        [Description("0011bb")]
        DataAck = 12,
        /// <summary>
        /// The explicit numbers are not the MessageType numbers; for example DataAck is 12 here and
        /// 0x0D there.
        /// </summary>
        ReqForPanelSwVerDiff = 13,
        RequestForPanelMACAddressAndSerialNumber = 14,
        ExampleProgrammingString = 15,
        /// <summary>
        /// ArmSystemCommand
        /// </summary>
        [Description("fa03e8")]
        ArmSystemCommand = 16,
        GroupArmSystemCommand = 17,
        ArmSystemCommandAck = 18,
        ArmSystemCommandNak = 19,
        /// <summary>
        /// DisarmSystemCommand
        /// </summary>
        [Description("00054F34FAC6E57F869374")]
        DisarmSystemCommand = 20,
        GroupDisarmSystemCommand = 21,
        DisarmSystemCommandAck = 22,
        DisarmSystemCommandNak = 23,
        /// <summary>
        /// BypassZone
        /// </summary>
        [Description("fa03e8")]
        BypassZoneCommand = 24,
        GroupBypassZoneCommand = 25,
        BypassZoneCommandAck = 26,
        BypassZoneCommandNak = 27,
        /// <summary>
        /// ResetBypassedZoneCommand
        /// </summary>
        [Description("00054F34FAC6E577849168")]
        ResetBypassedZoneCommand = 28,
        GroupResetBypassedZoneCommand = 29,
        ResetBypassedZoneCommandAck = 30,
        ResetBypassedZoneCommandNak = 31,
        /// <summary>
        /// OutputActiveCommand
        /// </summary>
        [Description("fa03e8")]
        OutputActiveCommand = 32,
        GroupOutputActiveCommand = 33,
        /// <summary>
        /// OutputInActiveCommand
        /// </summary>
        [Description("00054F34FACAE573849168")]
        OutputInActiveCommand = 34,
        GroupOutputInActiveCommand = 35,
        OutputActiveCommandAck = 36,
        OutputInActiveCommandNak = 37,
        /// <summary>
        /// OutputStatusrequest
        /// </summary>
        [Description("00054f34faf5e588796c78")]
        OutputStatusRequest = 38,
        /// <summary>
        /// ZoneStatusRequest
        /// </summary>
        [Description("00054f34faf5e588796c78")]
        ZoneStatusRequest = 39,
        /// <summary>
        ///  AreaStatussRequest
        /// </summary>
        [Description("00054f34faf5e588796c78")]
        AreaStatusRequest = 40,
        /// <summary>
        /// StatusRequest
        /// </summary>
        [Description("fa03e8")]
        StatusRequest = 41,
        SystemStatusRequest = 42,
        InputStatusRequest = 43,
        /// <summary>
        /// RequestEvents
        /// </summary>
        RequestEvents = 44,
        /// <summary>
        /// SendMessage
        /// </summary>
        SendMessage = 45,
        SendMessageAck = 46,
        SendMessageNak = 47,
        /// <summary>
        /// OutputProgramming
        /// </summary>
        [Description("0005")]
        OutputInformationProgramming = 48,
        /// <summary>
        /// OutputProgrammingCommand
        /// </summary>
        OutputInformationProgrammingCommand = 49,
        /// <summary>
        /// OutputProgrammingRequest
        /// </summary>
        OutputInformationProgrammingRequest = 50,
        /// <summary>
        /// AreaProgramming
        /// </summary>
        [Description("0005")]
        AreaInformationProgramming = 51,
        /// <summary>
        /// AreaProgrammingCommand
        /// </summary>
        AreaInformationProgrammingCommand = 52,
        /// <summary>
        /// AreaProgrammingRequest
        /// </summary>
        AreaInformationProgrammingRequest = 53,
        /// <summary>
        /// ZonePrgramming
        /// </summary>
        [Description("0005")]
        ZoneInformationProgramming = 54,
        /// <summary>
        /// ZonePrgrammingCommand
        /// </summary>
        ZoneInformationProgrammingCommand = 55,
        /// <summary>
        /// ZonePrgrammingRequest
        /// </summary>
        ZoneInformationProgrammingRequest = 56,
        /// <summary>
        /// UserCodes - Programming
        /// </summary>
        UserCodesProgrammingCommand = 57,
        /// <summary>
        /// UserCodes - ProgrammingRequest
        /// </summary>
        UserCodesProgrammingRequest = 58,
        /// <summary>
        /// User Programming Information
        /// </summary>
        [Description("0005")]
        UserInformationProgramming = 59,
        /// <summary>
        /// UserCode requuest ack
        /// </summary>
        UserCodesProgrammingAck = 60,
        /// <summary>
        /// Force Arm
        /// </summary>
        [Description("ecsa")]
        ForceArmSystemCommand = 61,
        SystemResetCommand = 62,
        /// <summary>
        /// Rio switch programming
        /// </summary>
        [Description("0005")]
        RioSwitchInformationProgramming = 63,
        /// <summary>
        /// Address Command
        /// </summary>
        [Description("0005")]
        AddressCommand = 64,
        /// <summary>
        /// Output Comand
        /// </summary>
        [Description("fa03e8")]
        OutputCommand = 65,
        /// <summary>
        /// Explicit numbers continue the sequence, so a new member needs the next unused value so
        /// that stored or sent values stay the same.
        /// </summary>
        [Description("fa03e8")]
        PollCommandClient = 66,
        [Description("0001b4460")]
        PollDataCommandClient = 67,
        [Description("0005a237129b")]
        LogonCommand = 68,
        [Description("0006b52f6dd5d8")]
        FirstLogonComamnd = 69,
        [Description("0006b52f6dd4d7")]
        SecondLogonComamnd = 70,
        [Description("0006b52f6dd7da")]
        ThirdLogonComamnd = 71,
        /// <summary>
        /// PresenceCommand
        /// </summary>
        [Description("00048534")]
        PresenceCommand = 72,
        [Description("0006b72f12d6e577ffdd")]
        TxCommand = 73,
        [Description("0002")]
        KeypadCommand = 74,
        /// <summary>
        /// This has no Description and is also absent from MessageType.
        /// </summary>
        SyncComplete = 75,
        /// <summary>
        /// Named by the Galaxy server component (109). Those it sends are known to the command
        /// factory (ServerComponentCommands.cs); the rest have no wire text of their own here.
        /// </summary>
        ActivateOutputs = 76,
        AlarmAcknowledgeCommand = 77,
        AlarmEvent = 78,
        AreaCancelCommand = 79,
        ArmSystemForceCommand = 80,
        ByPassZone = 81,
        ClearinputMemory_SetInput = 82,
        Command_Download_Area_Config = 83,
        Command_Download_Configuration_4k = 84,
        Command_Download_FirmwareInfo = 85,
        Command_Download_Output_Config = 86,
        Command_Download_Zone_Config = 87,
        CurrentGalaxyMessageCommand = 88,
        DeactivateInputs = 89,
        DeactivateOutputs = 90,
        DisarmPartition = 91,
        DisarmSystemForceCommand = 92,
        /// <summary>
        /// Alarm channel frames (DummyCommand, OEMIdentifierCommand, NewEventsCommand): address 00,
        /// length 01 and a command byte of their own, a plain choice as no source in the tree gives one.
        /// </summary>
        [Description("0001d0")]
        DummyCommand = 93,
        FetchAreaInformationCommand = 94,
        FetchOutputInformationCommand = 95,
        FetchPanelInformationCommand = 96,
        FetchSlaveInformationCommand = 97,
        FetchUserInformationCommand = 98,
        FetchZoneInformationCommand = 99,
        FullArmPartition = 100,
        GetAreaStatusRequest = 101,
        GetAreaStatusRequest_WithRioSupport = 102,
        GetExtendedStatusRequest = 103,
        GetExtendedStatusRequest_WithRIOSupport_SlotFormat = 104,
        GetMSLineStatusRequest = 105,
        GetMSLineStatusRequest_WithRioSupport = 106,
        GetOutStatusRequest = 107,
        GetOutStatusRequest_WithRioSupport = 108,
        GetPartitionFlagStatusRequest = 109,
        GetPartitionFlagStatusRequest_WithRioSupport = 110,
        GetRIOFaultRequest = 111,
        GetRIOFaultRequest_WithRioSupport = 112,
        GetRezoneStatusRequest = 113,
        GetRezoneStatusRequest_WithRioSupport = 114,
        GetZoneStatusRequest_WithRioSupport = 115,
        GroupBypass = 116,
        GroupDisarm = 117,
        GroupFullArm = 118,
        GroupResetBypass = 119,
        GroupResetOutput = 120,
        GroupSetOutput = 121,
        KeypadInitiateCommand = 122,
        KeypadMessageCommand = 123,
        KeypadPollCommand = 124,
        KeypadSendCommand = 125,
        [Description("0001d2")]
        NewEventsCommand = 126,
        [Description("0001d1")]
        OEMIdentifierCommand = 127,
        OutputAbortCommand = 128,
        OutputAbortForceCommand = 129,
        OutputAbortWithPointCommand = 130,
        PanelSummarycommand = 131,
        ResetOutput = 133,
        ResetZoneBypass = 134,
        SendKeyPadCommand = 135,
        SetAreas = 136,
        SetOutput = 137,
        SynchronizationCommand = 138,
        SynchronizationCompleteCommand = 139,
        SystemControlCommand = 140,
        SystemEvent = 141,
        SystemInfoCommand = 142,
        SystemStatusCommand = 143,
        Undefined = 144,
        UnsetAreas = 145,
        ZoneShutdownCommand = 146,
        ZoneShutdownReset = 147,
    }
    /// <summary>
    /// Panel supported commands that comes from panel
    /// </summary>
    public enum PanelSupportedCommand
    {
        /// <summary>
        /// none
        /// </summary>
        None = 0,
        /// <summary>
        /// Initialization
        /// </summary>
        Initialization = 1,
        /// <summary>
        ///  Synchronization
        /// </summary>
        Synchronization = 2,
    }
    /// <summary>
    /// Arm modes that can be changes to panel
    /// </summary>
    public enum ArmMode
    {
        /// <summary>
        /// Arm
        /// </summary>
        Arm = 0,
        /// <summary>
        /// Force Arm
        /// </summary>
        ForceArm = 1,
        /// <summary>
        /// DisArm
        /// </summary>
        DisArm = 2,
    }
}
