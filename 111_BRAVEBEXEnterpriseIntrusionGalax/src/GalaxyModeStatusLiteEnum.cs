/*
 * Mirrors GalaxyModeStatus member for member from 0 to 172, with the same names and numbers, and
 * then adds four members numbered from 1000. Because the shared numbers match, an int cast between
 * the two enums keeps the meaning of every shared member. Casting any of the four added members to
 * GalaxyModeStatus yields an undefined value there. Each member serializes under its name, so the
 * names, not the numbers, are what goes over XML.
 */
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// The contract is identified by this type name and this namespace, which differ from those of
    /// GalaxyModeStatus, so the two are separate data contracts even where member names agree.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum GalaxyModeStatusLiteEnum
    {
        /// <summary>
        /// As 0, Unknown is the type's default, so an unassigned value reads as Unknown rather than
        /// as any of the four added states.
        /// </summary>
        [EnumMember] Unknown = 0,
        /// <summary>
        /// Armed (1) and Disarmed (2) have no numeric link to ArmedFullSet (1001), DisarmedNotReady
        /// (1000) or DisarmedReady (1003), so any mapping between them has to be written out.
        /// </summary>
        [EnumMember] Armed = 1,
        [EnumMember] Disarmed = 2,
        [EnumMember] Unset = 3,
        [EnumMember] Setting = 4,
        [EnumMember] Suspend = 5,
        [EnumMember] Set = 6,
        [EnumMember] Unsetting = 7,
        [EnumMember] PartSetAndUnset = 8,
        [EnumMember] AlarmAndUnset = 9,
        [EnumMember] SystemAndUnset = 10,
        [EnumMember] PAAlarmAndUnset = 11,
        [EnumMember] TamperAndUnset = 12,
        /// <summary>
        /// The one-condition block from 8 to 32 is ordered by mode, then by condition:
        /// PartSetAndSetting is 8 + 5 × 1 + 0 = 13, and PAAlarmAndSet is 8 + 5 × 3 + 3 = 26.
        /// </summary>
        [EnumMember] PartSetAndSetting = 13,
        [EnumMember] AlarmAndSetting = 14,
        [EnumMember] SystemAndSetting = 15,
        [EnumMember] PAAlarmAndSetting = 16,
        [EnumMember] TamperAndSetting = 17,
        [EnumMember] PartSetAndSuspend = 18,
        [EnumMember] AlarmAndSuspend = 19,
        [EnumMember] SystemAndSuspend = 20,
        [EnumMember] PAAlarmAndSuspend = 21,
        [EnumMember] TamperAndSuspend = 22,
        [EnumMember] PartSetAndSet = 23,
        [EnumMember] AlarmAndSet = 24,
        [EnumMember] SystemAndSet = 25,
        [EnumMember] PAAlarmAndSet = 26,
        [EnumMember] TamperAndSet = 27,
        [EnumMember] PartSetAndUnsetting = 28,
        [EnumMember] AlarmAndUnsetting = 29,
        [EnumMember] SystemAndUnsetting = 30,
        [EnumMember] PAAlarmAndUnsetting = 31,
        [EnumMember] TamperAndUnsetting = 32,
        [EnumMember] PartSetAlarmAndUnset = 33,
        [EnumMember] PartSetSystemAndUnset = 34,
        [EnumMember] PartSetPAAlarmAndUnset = 35,
        [EnumMember] PartSetTamperAndUnset = 36,
        [EnumMember] PartSetAlarmAndSetting = 37,
        [EnumMember] PartSetSystemAndSetting = 38,
        [EnumMember] PartSetPAAlarmAndSetting = 39,
        [EnumMember] PartSetTamperAndSetting = 40,
        [EnumMember] PartSetAlarmAndSuspend = 41,
        [EnumMember] PartSetSystemAndSuspend = 42,
        [EnumMember] PartSetPAAlarmAndSuspend = 43,
        [EnumMember] PartSetTamperAndSuspend = 44,
        /// <summary>
        /// PartSet pairs step by four per mode from 33, so PartSetAlarmAndSet is 33 + 4 × 3 + 0 =
        /// 45.
        /// </summary>
        [EnumMember] PartSetAlarmAndSet = 45,
        [EnumMember] PartSetSystemAndSet = 46,
        [EnumMember] PartSetPAAlarmAndSet = 47,
        [EnumMember] PartSetTamperAndSet = 48,
        [EnumMember] PartSetAlarmAndUnsetting = 49,
        [EnumMember] PartSetSystemAndUnsetting = 50,
        [EnumMember] PartSetPAAlarmAndUnsetting = 51,
        [EnumMember] PartSetTamperAndUnsetting = 52,
        [EnumMember] AlarmSystemAndUnset = 53,
        [EnumMember] AlarmPAAlarmAndUnset = 54,
        [EnumMember] AlarmTamperAndUnset = 55,
        [EnumMember] AlarmSystemAndSetting = 56,
        [EnumMember] AlarmPAAlarmAndSetting = 57,
        [EnumMember] AlarmTamperAndSetting = 58,
        [EnumMember] AlarmSystemAndSuspend = 59,
        [EnumMember] AlarmPAAlarmAndSuspend = 60,
        [EnumMember] AlarmTamperAndSuspend = 61,
        /// <summary>
        /// Alarm pairs step by three per mode from 53, so AlarmSystemAndSet is 53 + 3 × 3 + 0 = 62.
        /// </summary>
        [EnumMember] AlarmSystemAndSet = 62,
        [EnumMember] AlarmPAAlarmAndSet = 63,
        [EnumMember] AlarmTamperAndSet = 64,
        [EnumMember] AlarmSystemAndUnsetting = 65,
        [EnumMember] AlarmPAAlarmAndUnsetting = 66,
        [EnumMember] AlarmTamperAndUnsetting = 67,
        [EnumMember] SystemPAAlarmAndUnset = 68,
        [EnumMember] SystemTamperAndUnset = 69,
        [EnumMember] SystemPAAlarmAndSetting = 70,
        /// <summary>
        /// This member and members 94, 144, 154 and 159 are spelled with a lowercase "setting", and
        /// XML matching or case-sensitive parsing by name needs exactly that form.
        /// </summary>
        [EnumMember] SystemTamperAndsetting = 71,
        [EnumMember] SystemPAAlarmAndSuspend = 72,
        [EnumMember] SystemTamperAndSuspend = 73,
        [EnumMember] SystemPAAlarmAndSet = 74,
        [EnumMember] SystemTamperAndSet = 75,
        [EnumMember] SystemPAAlarmAndUnsetting = 76,
        /// <summary>
        /// System pairs step by two from 68, so SystemTamperAndUnsetting is 68 + 2 × 4 + 1 = 77.
        /// </summary>
        [EnumMember] SystemTamperAndUnsetting = 77,
        [EnumMember] PartSetAlarmSystemAndUnset = 78,
        [EnumMember] PartSetAlarmPAAlarmAndUnset = 79,
        [EnumMember] PartSetAlarmTamperAndUnset = 80,
        [EnumMember] PartSetAlarmSystemAndSetting = 81,
        [EnumMember] PartSetAlarmPAAlarmAndSetting = 82,
        [EnumMember] PartSetAlarmTamperAndSetting = 83,
        [EnumMember] PartSetAlarmSystemAndSuspend = 84,
        [EnumMember] PartSetAlarmPAAlarmAndSuspend = 85,
        [EnumMember] PartSetAlarmTamperAndSuspend = 86,
        [EnumMember] PartSetAlarmSystemAndSet = 87,
        [EnumMember] PartSetAlarmPAAlarmAndSet = 88,
        [EnumMember] PartSetAlarmTamperAndSet = 89,
        [EnumMember] PartSetAlarmSystemAndUnsetting = 90,
        [EnumMember] PartSetAlarmPAAlarmAndUnsetting = 91,
        /// <summary>
        /// PartSet-and-Alarm triples step by three from 78, so this member is 78 + 3 × 4 + 2 = 92.
        /// </summary>
        [EnumMember] PartSetAlarmTamperAndUnsetting = 92,
        /// <summary>
        /// From here on, each condition set takes one run of five in mode order; for example, 93 +
        /// 4 = 97 is PartSetAlarmSystemTamperAndUnsetting.
        /// </summary>
        [EnumMember] PartSetAlarmSystemTamperAndUnset = 93,
        [EnumMember] PartSetAlarmSystemTamperAndsetting = 94,
        [EnumMember] PartSetAlarmSystemTamperAndSuspend = 95,
        [EnumMember] PartSetAlarmSystemTamperAndSet = 96,
        [EnumMember] PartSetAlarmSystemTamperAndUnsetting = 97,
        /// <summary>
        /// Values 98 to 107 name conditions only and carry no mode index.
        /// </summary>
        [EnumMember] PartSetAndAlarm = 98,
        [EnumMember] PartSetAndSystem = 99,
        [EnumMember] PartSetAndPAAlarm = 100,
        [EnumMember] PartSetAndTamper = 101,
        [EnumMember] AlarmAndSystem = 102,
        [EnumMember] AlarmAndPAAlarm = 103,
        [EnumMember] AlarmAndTamper = 104,
        [EnumMember] SystemAndPAAlarm = 105,
        [EnumMember] SystemAndTamper = 106,
        [EnumMember] PartSetAlarmSystemPAAlarmAndTamper = 107,
        [EnumMember] PartSetAlarmSystemPAAlarmAndUnset = 108,
        [EnumMember] PartSetAlarmSystemPAAlarmAndSetting = 109,
        [EnumMember] PartSetAlarmSystemPAAlarmAndSuspend = 110,
        [EnumMember] PartSetAlarmSystemPAAlarmAndSet = 111,
        [EnumMember] PartSetAlarmSystemPAAlarmAndUnsetting = 112,
        [EnumMember] AlarmSystemPAAlarmTamperAndUnset = 113,
        [EnumMember] AlarmSystemPAAlarmTamperAndSetting = 114,
        [EnumMember] AlarmSystemPAAlarmTamperAndSuspend = 115,
        [EnumMember] AlarmSystemPAAlarmTamperAndSet = 116,
        [EnumMember] AlarmSystemPAAlarmTamperAndUnsetting = 117,
        /// <summary>
        /// The run from 118 to 122 is one set (Alarm, System, PAAlarm), although its first name is
        /// formed differently from the next four.
        /// </summary>
        [EnumMember] AlarmSystemPAAlarmAndUnset = 118,
        [EnumMember] AlarmSystemAndPAAlarmAndSetting = 119,
        [EnumMember] AlarmSystemAndPAAlarmAndSuspend = 120,
        [EnumMember] AlarmSystemAndPAAlarmAndSet = 121,
        [EnumMember] AlarmSystemAndPAAlarmAndUnsetting = 122,
        [EnumMember] PartSetSystemPAAlarmAndUnset = 123,
        [EnumMember] PartSetSystemPAAlarmAndSetting = 124,
        [EnumMember] PartSetSystemPAAlarmAndSuspend = 125,
        [EnumMember] PartSetSystemPAAlarmAndSet = 126,
        [EnumMember] PartSetSystemPAAlarmAndUnsetting = 127,
        [EnumMember] PAAlarmTamperAndUnset = 128,
        [EnumMember] PAAlarmTamperAndSetting = 129,
        [EnumMember] PAAlarmTamperAndSuspend = 130,
        [EnumMember] PAAlarmTamperAndSet = 131,
        [EnumMember] PAAlarmTamperAndUnsetting = 132,
        [EnumMember] SystemPAAlarmTamperAndUnset = 133,
        [EnumMember] SystemPAAlarmTamperAndSetting = 134,
        [EnumMember] SystemPAAlarmTamperAndSuspend = 135,
        [EnumMember] SystemPAAlarmTamperAndSet = 136,
        [EnumMember] SystemPAAlarmTamperAndUnsetting = 137,
        [EnumMember] AlarmPAAlarmTamperAndUnset = 138,
        [EnumMember] AlarmPAAlarmTamperAndSetting = 139,
        [EnumMember] AlarmPAAlarmTamperAndSuspend = 140,
        [EnumMember] AlarmPAAlarmTamperAndSet = 141,
        [EnumMember] AlarmPAAlarmTamperAndUnsetting = 142,
        [EnumMember] AlarmSystemTamperAndUnset = 143,
        [EnumMember] AlarmSystemTamperAndsetting = 144,
        [EnumMember] AlarmSystemTamperAndSuspend = 145,
        [EnumMember] AlarmSystemTamperAndSet = 146,
        [EnumMember] AlarmSystemTamperAndUnsetting = 147,
        [EnumMember] PartSetPAAlarmTamperAndUnset = 148,
        [EnumMember] PartSetPAAlarmTamperAndSetting = 149,
        [EnumMember] PartSetPAAlarmTamperAndSuspend = 150,
        [EnumMember] PartSetPAAlarmTamperAndSet = 151,
        [EnumMember] PartSetPAAlarmTamperAndUnsetting = 152,
        [EnumMember] PartSetSystemTamperAndUnset = 153,
        [EnumMember] PartSetSystemTamperAndsetting = 154,
        [EnumMember] PartSetSystemTamperAndSuspend = 155,
        [EnumMember] PartSetSystemTamperAndSet = 156,
        [EnumMember] PartSetSystemTamperAndUnsetting = 157,
        /// <summary>
        /// This run adds PAAlarm to the PartSet, System and Tamper run just above, and its names
        /// place PAAlarm before System.
        /// </summary>
        [EnumMember] PartSetPAAlarmSystemTamperAndUnset = 158,
        [EnumMember] PartSetPAAlarmSystemTamperAndsetting = 159,
        [EnumMember] PartSetPAAlarmSystemTamperAndSuspend = 160,
        [EnumMember] PartSetPAAlarmSystemTamperAndSet = 161,
        [EnumMember] PartSetPAAlarmSystemTamperAndUnsetting = 162,
        /// <summary>
        /// Nothing is numbered 163 to 167, so such an int cast here is undefined and fails
        /// Enum.IsDefined.
        /// </summary>
        [EnumMember] PartSetAlarmPAAlarmTamperAndUnset = 168,
        [EnumMember] PartSetAlarmPAAlarmTamperAndSetting = 169,
        [EnumMember] PartSetAlarmPAAlarmTamperAndSuspend = 170,
        [EnumMember] PartSetAlarmPAAlarmTamperAndSet = 171,
        [EnumMember] PartSetAlarmPAAlarmTamperAndUnsetting = 172,
        // members the Galaxy partition add-in (110) names in its health map; the panel
        // (GalaxyModeStatus, 025) reports none of them, so they take values outside its range
        [EnumMember] DisarmedNotReady = 1000,
        /// <summary>
        /// An int cast of any member from 1000 up to GalaxyModeStatus gives an undefined value
        /// there, which DataContractSerializer will not write.
        /// </summary>
        [EnumMember] ArmedFullSet = 1001,
        [EnumMember] Dormant = 1002,
        [EnumMember] DisarmedReady = 1003
    };
}
