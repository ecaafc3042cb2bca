using System;
using System.ComponentModel;
using System.Linq;

namespace GalaxyProtocolLibrary.Common
{
    /// <summary>
    /// Message Category types that we can expext From the panel
    /// </summary>
    public enum MessageCategory
    {
        /// <summary>
        /// ConnectToPanelCommands
        /// </summary>
        ConnectToPanelCommands = 0x00,
        /// <summary>
        /// RemoteProgrammingStrings
        /// </summary>
        RemoteProgrammingStrings = 0x01,
        /// <summary>
        /// RemoteCommandStrings
        /// </summary>
        RemoteCommandStrings = 0x02,
    }

    /// <summary>
    /// Message Types
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// ConnectToPanel  with modified ACCT Number
        /// </summary>
        ConnectToPanel = 0x01,
        /// <summary>
        /// Request for Panel ID  with modified ACCT Number
        /// </summary>
        RequestForPanelId = 0x02,
        /// <summary>
        /// Password Check for Password 1234 with modified ACCT Number
        /// </summary>
        PasswordCheck = 0x03,
        /// <summary>
        /// Request for Panel Software Version with modifies ACCT Number
        /// </summary>
        RequestForPanelSwVersion = 0x04,
        /// <summary>
        /// R-255 (rely on keep alive protocol)
        /// </summary>
        FletcherChecksumOperation = 0x05,
        /// <summary>
        /// 4 seconds Wait
        /// </summary>
        HoldCommand = 0x06,
        /// <summary>
        /// Send Disconnect from panel with modified ACCT Number
        /// </summary>
        DisconnectFromPanel = 0x07,
        /// <summary>
        /// Request for Panel Software Version Differences
        /// </summary>
        RequestForPanelSwVersionDifferences = 0x08,
        /// <summary>
        /// Request For Panel MAC Address And Serial Number
        /// </summary>
        RequestForPanelMACAddressAndSerialNumber = 0x09,
        /// <summary>
        /// An example Programming String from the panel
        /// </summary>
        ExampleProgrammingString = 0x0A,
        /// <summary>
        /// Poll Data Command
        /// </summary>
        PollDataCommand = 0x0B,
        /// <summary>
        /// PollCommand
        /// </summary>
        PollCommand = 0x0C,
        /// <summary>
        /// DataAck
        /// </summary>
        DataAck = 0x0D,
        /// <summary>
        /// OutputProgramming
        /// </summary>
        OutputInformationProgramming = 0x0E,
        /// <summary>
        /// AreaProgramming
        /// </summary>
        AreaInformationProgramming = 0x0F,
        /// <summary>
        /// ZonePrgramming
        /// </summary>
        ZoneInformationProgramming = 0x10,
        /// <summary>
        /// UserCodes
        /// </summary>
        UserCodesProgramming = 0x11,
        /// <summary>
        /// User Information Programming
        /// </summary>
        UserInformationProgramming = 0x12,
        /// <summary>
        /// ArmSystemCommand
        /// </summary>
        ArmSystemCommand = 0x13,
        /// <summary>
        /// GroupArmSystemCommand
        /// </summary>
        GroupArmSystemCommand = 0x14,
        /// <summary>
        /// DisarmSystemCommand
        /// </summary>
        DisarmSystemCommand = 0x15,
        /// <summary>
        /// GroupDisarmSystemCommand
        /// </summary>
        GroupDisarmSystemCommand = 0x16,
        /// <summary>
        /// The values run without gaps from 0x01 up to 0x36; a new member should take the next free
        /// number.
        /// </summary>
        ForceArmSystemCommand = 0x17,
        SystemResetCommand = 0x18,
        /// <summary>
        /// BypassZoneCommand
        /// </summary>
        BypassZoneCommand = 0x19,
        /// <summary>
        /// GroupBypassZoneCommand
        /// </summary>
        GroupBypassZoneCommand = 0x1A,
        /// <summary>
        /// ResetBypassedZoneCommand
        /// </summary>
        ResetBypassedZoneCommand = 0x1B,
        /// <summary>
        /// GroupResetBypassedZoneCommand
        /// </summary>
        GroupResetBypassedZoneCommand = 0x1C,
        /// <summary>
        /// ZoneStatusRequest
        /// </summary>
        ZoneStatusRequest = 0x1D,
        /// <summary>
        /// InputStatusRequest
        /// </summary>
        InputStatusRequest = 0x1E,
        /// <summary>
        /// OutputActiveCommand
        /// </summary>
        OutputActiveCommand = 0x1F,
        /// <summary>
        /// GroupOutputActiveCommand
        /// </summary>
        GroupOutputActiveCommand = 0x20,
        /// <summary>
        /// OutputInActiveCommand
        /// </summary>
        OutputInActiveCommand = 0x21,
        /// <summary>
        /// GroupOutputInActiveCommand
        /// </summary>
        GroupOutputInActiveCommand = 0x22,
        /// <summary>
        /// OutputStatusRequest
        /// </summary>
        OutputStatusRequest = 0x23,
        /// <summary>
        /// AreaStatusRequest
        /// </summary>
        AreaStatusRequest = 0x24,
        /// <summary>
        /// SystemStatusRequest
        /// </summary>
        SystemStatusRequest = 0x25,
        /// <summary>
        /// RequestEvents
        /// </summary>
        RequestEvents = 0x26,
        /// <summary>
        /// SendMessage
        /// </summary>
        SendMessage = 0x27,
        /// <summary>
        /// SendStatusRequest
        /// </summary>
        StatusRequest = 0x28,
        /// <summary>
        /// Rio switch programming
        /// </summary>
        RioSwitchInformationProgramming = 0x29,
        /// <summary>
        /// AddressCommand
        /// </summary>
        AddressCommand = 0x2A,
        PollCommandClient = 0x2B,
        PollDataCommandClient = 0x2C,
        LogonCommand = 0x2D,
        FirstLogonComamnd = 0x2E,
        SecondLogonComamnd = 0x2F,
        ThirdLogonComamnd = 0x30,
        PresenceCommand = 0x31,
        TxCommand = 0x32,
        /// <summary>
        /// Added after AddressCommand without gaps, so existing numbers keep their meaning.
        /// </summary>
        CreateZoneAreaPair = 0x33,
        /// <summary>
        /// a single Message from the panel that marks outputs 
        /// </summary>
        MarkUnavailableOutputs = 0x34,
        /// <summary>
        /// Message from the panel that marks Zones
        /// </summary>
        MarkUnavailableZones = 0x35,
        /// <summary>
        /// Causes panel to send zone and area information, can be sent periodically 
        /// </summary>
        SendKeyPadCommand = 0x36,

     }

    /// <summary>
    /// Output Mode
    /// </summary>
    public enum OutputMode
    {
        /// <summary>
        /// Output Off
        /// </summary>
        Off = 0x00,
        /// <summary>
        /// Output Pulse
        /// </summary>
        Pulse = 0x01,
        /// <summary>
        /// Output Steady
        /// </summary>
        Steady = 0x02,
        /// <summary>
        /// Output Momentary
        /// </summary>
        Momentary = 0x03,
        /// <summary>
        /// Output Temporal
        /// </summary>
        Temporal = 0x04,
    }

    /// <summary>
    /// Panel Output Switch Types"To Turn the RIO SWITCH OFF / To Turn the RIO SWITCH ON"
    /// </summary>
    public enum OutputSwitch
    {
        /// <summary>
        /// The name read as hex plus the value always gives 0xFFFF, for example 0xFFFB + 4. The
        /// values run 4 to 7.
        /// </summary>
        FFFB = 0x04,
        FFFA = 0x05,
        FFF9 = 0x06,
        FFF8 = 0x07,
    }

    /// <summary>
    /// Panel Output Switch Zone"To Turn the ZONE OFF / To Turn the ZONE ON"
    /// </summary>
    public enum ZoneSwitch
    {
        /// <summary>
        /// Continues from OutputSwitch with 8 to 15, so the two ranges do not overlap. Name plus
        /// value again gives 0xFFFF, for example 0xFFF0 + 0x0F.
        /// </summary>
        FFF7 = 0x08,
        FFF6 = 0x09,
        FFF5 = 0x0a,
        FFF4 = 0x0b,
        FFF3 = 0x0c,
        FFF2 = 0x0d,
        FFF1 = 0x0e,
        FFF0 = 0x0f,
    }

    /// <summary>
    /// Zone Types 
    /// </summary>
    public enum ZoneMap
    {
        /// <summary>
        /// No explicit values, so each member's number equals its two-digit description, for
        /// example Fire is 18 with "18". Inserting a member breaks that match for every later
        /// entry.
        /// </summary>
        [Description("00")]
        Final,
        [Description("01")]
        Exit,
        [Description("02")]
        Intruder,
        [Description("03")]
        Hours24,
        [Description("04")]
        Security,
        [Description("05")]
        Dual,
        [Description("06")]
        Entry,
        [Description("07")]
        PushSet,
        [Description("08")]
        KeySwitch,
        [Description("09")]
        SecureFinal,
        [Description("10")]
        PartFinal,
        [Description("11")]
        PartEntry,
        [Description("12")]
        PA,
        [Description("13")]
        PASilent,
        [Description("14")]
        PADelay,
        [Description("15")]
        PADelaySilent,
        [Description("16")]
        Link,
        [Description("17")]
        Spare,
        [Description("18")]
        Fire,
        [Description("19")]
        Tamper,
        [Description("20")]
        BellTamper,
        [Description("21")]
        BeamPair,
        [Description("22")]
        BatteryLow,
        [Description("23")]
        LineFail,
        [Description("24")]
        ACFail,
        [Description("25")]
        Log,
        [Description("26")]
        RemoteAccess,
        [Description("27")]
        Video,
        [Description("28")]
        VideoExit,
        [Description("29")]
        IntruderDelay,
        [Description("30")]
        LogDelay,
        [Description("31")]
        SetLog,
        [Description("32")]
        CustomA,
        [Description("33")]
        CustomB,
        [Description("34")]
        Exitguard,
        [Description("35")]
        Mask,
        [Description("36")]
        Urgent,
        [Description("37")]
        PAUnset,
        [Description("38")]
        KeyswitchReset,
        [Description("39")]
        BellFail,
        [Description("40")]
        IntrLow,
        [Description("41")]
        IntrHigh,
        [Description("42")]
        PSUFault,
        /// <summary>
        /// NotUsed, NotUsed1 and NotUsed2 hold codes 43 to 45 so that the later codes keep their
        /// positions. Removing them would shift Vibration and everything after it.
        /// </summary>
        [Description("43")]
        NotUsed,
        [Description("44")]
        NotUsed1,
        [Description("45")]
        NotUsed2,
        [Description("46")]
        Vibration,
        [Description("47")]
        ATM1,
        [Description("48")]
        ATM2,
        [Description("49")]
        ATM3,
        [Description("50")]
        ATM4,
        /// <summary>
        /// AlarmExtend is last, with value and description 51.
        /// </summary>
        [Description("51")]
        AlarmExtend,
    }

}
