namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Partition Arm States
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum PartitionArmedStateEnum
    {
        /// <summary>
        /// Partition is disarmed.
        /// </summary>
        [EnumMember]
        Disarm = 0,

        /// <summary>
        /// Partition is armed in Stay.
        /// </summary>
        [EnumMember]
        StayArm = 1,

        /// <summary>
        /// Partition is armed away.
        /// </summary>
        [EnumMember]
        AwayArm = 2,
        
        /// <summary>
        /// Partition is armed stay with no entry delay.
        /// </summary>
        [EnumMember]
        ArmWithNoEntryDelay = 3,

        /// <summary>
        /// Partition is armed in night mode stay.
        /// </summary>
        [EnumMember]
        NightArm = 4,

        /// <summary>
        /// Partition is armed in stay mode, faster arming than stay. Immediate.
        /// </summary>
        [EnumMember]
        QuickArm = 5,

        /// <summary>
        /// Partition is armed in user defined mode.
        /// </summary>
        [EnumMember]
        UserArm = 6,

        /// <summary>
        /// Partition is armed in instant stay mode.
        /// </summary>
        [EnumMember]
        InstantStayArm = 7,

        /// <summary>
        /// Partition is armed in stay mode with no entry delay.
        /// </summary>
        [EnumMember]
        StayArmWithNoEntryDelay = 8,

        /// <summary>
        /// Global partition is armed  with stay.
        /// </summary>
        [EnumMember]
        GlobalStayArm = 11,

        /// <summary>
        /// Global partition is armed with away.
        /// </summary>
        [EnumMember]
        GlobalAwayArm = 12,

        /// <summary>
        /// Partition is armed away with instant mode.
        /// </summary>
        [EnumMember]
        AwayArmWithNoEntryDelay = 13,

        /// <summary>
        /// Partition is armed night with no entry delay.
        /// </summary>
        [EnumMember]
        NightArmWithNoEntryDelay = 14,

        /// <summary>
        /// Partition arm status is unknown.
        /// </summary>
        [EnumMember]
        Unknown = 15,
        AllInstantArm = 16,
        AnyArmed = 17,
        Armed = AwayArm,
        ArmedPlusSpecialStatus1 = 19,
        ArmedPlusSpecialStatus2 = 20,
        ArmedStay = StayArm,
        Away = AwayArm,
        DISARMED = Disarm,
        Disarmed = Disarm,
        ExitDelay = 25,
        ExitDelayPlusStay = 26,
        ForceArmedAway = 27,
        ForceArmedStay = 28,
        FullyArmed = AwayArm,
        NotArmed = Disarm,
        Off = Disarm,
        PA_DISARMED = 32,
        Set = 33,
        Stay = StayArm,
        StayArmed = StayArm,
        UnknownArmMode1 = 36,
        UnknownArmMode2 = 37,
        Unset = 38,
        UserClosing = 39,
        ArmedAway = 40,
        ArmedFull = 41,
        ArmedNight = 42,
        Debounce = 43,
        Entrydelay1 = 44,
        Entrydelay2 = 45,
        Exitdelay = 46,
        Inhibit = 47,
        Instant = 48,
        // member the ITV2 client (124) names
        StayAlarmIsSilenced = 52,
    }

    /// <summary>
    /// Protection loop trouble, types.
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ProtectionLoopTroubleEnum
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0, 

        /// <summary>
        /// There is a protection loop trouble.
        /// </summary>
        [EnumMember]
        ProtectionLoopTrouble = 1, 

        /// <summary>
        /// The protection loop is open.
        /// </summary>
        [EnumMember]
        ProtectionLoopOpen = 2, 

        /// <summary>
        /// The protection loop is shorted.
        /// </summary>
        [EnumMember]
        ProtectionLoopShort = 3,

        /// <summary>
        /// The protection loop is Normal.
        /// </summary>
        [EnumMember]
        Normal = 4
    }

    /// <summary>
    /// Protocol Types
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum ProtocolTypeEnum
    {
        /// <summary>
        /// Pro
        /// </summary>
        [EnumMember]
        Pro,

        /// <summary>
        /// Neo
        /// </summary>
        [EnumMember]
        Neo,
        ITV2 = 2,
        ITV2SIM = 3,
        SEC99 = 4,
        legacy = 5,
    }

    /// <summary>
    /// Members have no explicit values, so Pulsed is 0 and Steady is 1. Reordering them swaps the
    /// numbers for anything that stores or casts the integer, though the serialized names stay the
    /// same.
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum PulsedOrSteady
    {
        /// <summary>
        /// Listed first, so it is also the default value of an uninitialized field of this type.
        /// </summary>
        [EnumMember]
        Pulsed,

        /// <summary>
        /// The name, not the number, is what goes on the wire, so renaming this member breaks
        /// services that still expect the old name.
        /// </summary>
        [EnumMember]
        Steady
    }

    /// <summary>
    /// Implicit values run from 0 to 3 in declaration order. New states should go after Online so
    /// that the existing numbers stay fixed.
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum OnlineStatusEnum
    {
        /// <summary>
        /// Unknown is 0, so default(OnlineStatusEnum), including a field that was never set, reads
        /// as Unknown and not as Offline.
        /// </summary>
        [EnumMember]
        Unknown, 

        /// <summary>
        /// Disabled is a state of its own, separate from Offline, so a check for "not online" that
        /// only tests for Offline misses it.
        /// </summary>
        [EnumMember]
        Disabled, 

        [EnumMember]
        Offline, 

        /// <summary>
        /// Online is the last value, 3. Comparisons by order, such as greater than Offline, depend
        /// on this position.
        /// </summary>
        [EnumMember]
        Online,
    }

    /// <summary>
    /// Implicit values run from 0 to 13. The type has no Flags attribute and the values are not
    /// powers of two, so several categories cannot be OR-ed into one value. A set of categories has
    /// to be held in a collection.
    /// </summary>
    [DataContract(Namespace="BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public enum SupportedAlarms
    {
        /// <summary>
        /// MiscellaneousAlarms is 0, the default, so an unset field of this type reads as this
        /// category.
        /// </summary>
        [EnumMember]
        MiscellaneousAlarms,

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

        /// <summary>
        /// The member name is serialized exactly as written, so changing its spelling changes the
        /// wire value and breaks peers.
        /// </summary>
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

        /// <summary>
        /// As with MaintanenceEvents, the name as written is the serialized value and has to match
        /// on every service that exchanges it.
        /// </summary>
        [EnumMember]
        MaintanenceOpenCloseEvents,

        /// <summary>
        /// FireAlarm is the last value, 13. New categories go after it so that existing numbers
        /// keep their meaning.
        /// </summary>
        [EnumMember]
        FireAlarm,
        AlarmInMemory = 14,
        BypassStatusEventNotifications = 15,
        Communication = 16,
        EntryDelay = 17,
        GeneralFaults = 18,
        LogOnlyEventRestore = 19,
        LogOnlyEvents = 20,
        MainPowerAlarms = 21,
        MenuAccessed = 22,
        Outputs = 23,
        PanelFaultAndDisconnection = 24,
        PanelTrouble = 25,
        Panel_OutputLines_44 = 26,
        PartitionArmDisarm = 27,
        PerimeterAlarm = 28,
        Readystate = 29,
        SiaProtocol = 30,
        SystemAlert = 31,
        SystemFaults = 32,
        SystemPeripheralTrouble = 33,
        SystemTrouble = 34,
        Tamper = 35,
        Trouble = 36,
        ZoneAlarm = 37,
        ZoneAlarms = 38,
        ZoneBypass = 39,
        ZoneOpenClose = 40,
        ZoneStatusChanged = 41,
    }

}
