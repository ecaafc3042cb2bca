using System.Runtime.Serialization;

namespace ConnectedPro.Common.DSC.Common
{
    /// <summary>
    /// The state changes a partition's DSCObjectChangedState journal message records (the alert
    /// maps of the partition add-in pair them with the DSCPartitionStatus names).
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Common")]
    public enum JournalLogPartitionObjectChangeStateCodes
    {
        [EnumMember] Alarm = 1,
        [EnumMember] AwayArmed = 2,
        [EnumMember] StayArmed = 3,
        [EnumMember] Disarmed = 4,
        [EnumMember] NotReady = 5,
    }

    /// <summary>The state changes a zone's DSCObjectChangedState journal message records.</summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Common")]
    public enum JournalLogZoneObjectChangeStateCodes
    {
        [EnumMember] ZoneAlarm = 1,
        [EnumMember] ZoneTamper = 2,
        [EnumMember] ZoneFault = 3,
        [EnumMember] ZoneOpen = 4,
    }
}

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>Codes of the panel's keypad display; windows is the command-output window's starting output (none chosen).</summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum LCDCode
    {
        [EnumMember] windows = 0,
    }
}
