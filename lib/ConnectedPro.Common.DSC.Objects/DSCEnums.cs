/*
 * Enumerations for the panel, partition, zone, output and keypad states exchanged through data
 * contracts. Every member carries EnumMember, including alias members, which reuse an existing
 * value. After conversion, an alias and its original are the same value, and ToString may print
 * either name. Most status enums reserve 0 for Unknown, which is also what default(T) yields.
 */
using System.Runtime.Serialization;

namespace ConnectedPro.Common.DSC.Objects
{
    /// <summary>
    /// Status enums of the DSC panel objects. Each is stored as an Int32 column; Unknown (0) is
    /// what a missing value reads as. Members spelled two ways by the callers (e.g. Tamper and
    /// Tampered) are the same state and share a value, except where a caller keys a table on
    /// both spellings (DSCPartitionStatus, DSCZoneStatus), which keeps them apart.
    /// </summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPortType
    {
        /// <summary>
        /// Serial is 0, so an unset port type reads as Serial; this enum has no Unknown member.
        /// </summary>
        [EnumMember] Serial = 0,
        [EnumMember] Ethernet = 1,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPanelOnlineStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Online = 1,
        [EnumMember] Offline = 2,
        [EnumMember] Disabled = 3,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPanelCommunicationStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] OK = 1,
        /// <summary>
        /// Online is an alias of OK; both are 1.
        /// </summary>
        [EnumMember] Online = OK,
        [EnumMember] Trouble = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPanelTamperStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Tamper = 2,
        /// <summary>
        /// Tampered is an alias of Tamper; both are 2.
        /// </summary>
        [EnumMember] Tampered = Tamper,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPanelTroubleStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Trouble = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPanelAlarmStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Alarm = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPanelStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Online = 1,
        [EnumMember] Offline = 2,
    }

    /// <summary>The partition's summary state (what its health and class image show).</summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPartitionStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Ready = 1,
        [EnumMember] NotReady = 2,
        [EnumMember] Disarmed = 3,
        [EnumMember] AwayArmed = 4,
        [EnumMember] StayArmed = 5,
        [EnumMember] Alarm = 6,
        [EnumMember] Busy = 7,
        [EnumMember] Disabled = 8,
        /// <summary>
        /// The steady-state members, 9 and 10, are separate values from AwayArmed (4) and StayArmed
        /// (5).
        /// </summary>
        [EnumMember] AwaySteadyStateArmed = 9,
        [EnumMember] StaySteadyStateArmed = 10,
        [EnumMember] NotReadyToArm = 11,
        /// <summary>
        /// The Armed_ names are aliases: Armed_Away is 4, Armed_Stay is 5 and Armed_Disarmed is 3,
        /// the same values as AwayArmed, StayArmed and Disarmed.
        /// </summary>
        [EnumMember] Armed_Away = AwayArmed,
        [EnumMember] Armed_Stay = StayArmed,
        [EnumMember] Armed_Disarmed = Disarmed,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPartitionReadyStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Ready = 1,
        [EnumMember] NotReady = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPartitionArmedStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Disarmed = 1,
        [EnumMember] Armed = 2,
        [EnumMember] StayArmed = 3,
        /// <summary>
        /// FullArmed aliases Armed (2), and PartArmed aliases StayArmed (3). Disarmed is 1 here but
        /// 3 in DSCPartitionStatus, so a raw value cannot be cast between the two enums.
        /// </summary>
        [EnumMember] FullArmed = Armed,
        [EnumMember] PartArmed = StayArmed,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPartitionAlarmStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Alarm = 2,
        /// <summary>
        /// Alarmed is an alias of Alarm; both are 2.
        /// </summary>
        [EnumMember] Alarmed = Alarm,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCPartitionUseStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Used = 1,
        [EnumMember] Unused = 2,
    }

    /// <summary>The zone's summary state (what its health and class image show).</summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCZoneStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Open = 2,
        [EnumMember] Alarm = 3,
        [EnumMember] Tamper = 4,
        [EnumMember] Fault = 5,
        [EnumMember] Disabled = 6,
        [EnumMember] NotReady = 7,
        /// <summary>
        /// The upper-case names alias the mixed-case ones, so OPEN is 2. Alarmed and ALARM both
        /// equal Alarm (3), Trouble aliases Fault (5), and NotReady (7) has no upper-case alias.
        /// </summary>
        [EnumMember] UNKNOWN = Unknown,
        [EnumMember] NORMAL = Normal,
        [EnumMember] OPEN = Open,
        [EnumMember] ALARM = Alarm,
        [EnumMember] Alarmed = Alarm,
        [EnumMember] TAMPER = Tamper,
        [EnumMember] FAULT = Fault,
        [EnumMember] Trouble = Fault,
        [EnumMember] DISABLED = Disabled,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCZoneAlarmStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        /// <summary>
        /// In each of the zone detail enums, Active is 2 and Normal is 1.
        /// </summary>
        [EnumMember] Active = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCZoneTamperStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Active = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCZoneFaultStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Active = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCZoneOpenStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Normal = 1,
        [EnumMember] Active = 2,
    }

    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCZoneUseStatus
    {
        [EnumMember] Unknown = 0,
        [EnumMember] Used = 1,
        [EnumMember] Unused = 2,
    }

    /// <summary>What an arm/disarm command does to its partition.</summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum PartitionOperationMode
    {
        /// <summary>
        /// Unlike DSCPartitionStatus, where AwayArmed is 4, AwayArmed is 1 here.
        /// </summary>
        [EnumMember] Unknown = 0,
        [EnumMember] AwayArmed = 1,
        [EnumMember] Armed = 2,
        [EnumMember] ArmedNoEntryDelay = 3,
        [EnumMember] ArmedWithCode = 4,
        [EnumMember] DisArmedWithCode = 5,
    }

    /// <summary>The panel's command outputs 1 to 4.</summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCOutputNumber
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 is not a named output.
        /// </summary>
        [EnumMember] Output1 = 1,
        [EnumMember] Output2 = 2,
        [EnumMember] Output3 = 3,
        [EnumMember] Output4 = 4,
    }

    /// <summary>The keypad's emergency keys (Fire, Auxiliary, Panic).</summary>
    [DataContract(Namespace = "ConnectedPro.Common.DSC.Objects")]
    public enum DSCKeyType
    {
        /// <summary>
        /// Fire is 0, so an unset key type reads as Fire.
        /// </summary>
        [EnumMember] Fire = 0,
        [EnumMember] Auxiliary = 1,
        [EnumMember] Panic = 2,
    }
}
