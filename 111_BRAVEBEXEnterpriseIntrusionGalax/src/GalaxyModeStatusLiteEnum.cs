using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// This mirrors GalaxyModeStatus value for value, including the 163 to 167 gap, so a numeric
    /// cast between the two lands on the same-named member. Any member added to one must be added
    /// to the other with the same number.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum GalaxyModeStatusLiteEnum
    {
        /// <summary>
        /// Zero is the default for an unassigned field, so a value that was never set reads as
        /// Unknown.
        /// </summary>
        Unknown = 0,
        Armed = 1,
        Disarmed = 2,
        /// <summary>
        /// The base modes from 3 to 7 run in the order Unset, Setting, Suspend, Set, Unsetting.
        /// Every combined block below repeats that order.
        /// </summary>
        Unset = 3,
        Setting = 4,
        Suspend = 5,
        Set = 6,
        Unsetting = 7,
        /// <summary>
        /// Each single condition takes a block of five, one per base mode. For example, 9 is
        /// AlarmAndUnset, 14 is AlarmAndSetting and 24 is AlarmAndSet.
        /// </summary>
        PartSetAndUnset = 8,
        AlarmAndUnset = 9,
        SystemAndUnset = 10,
        PAAlarmAndUnset = 11,
        TamperAndUnset = 12,
        PartSetAndSetting = 13,
        AlarmAndSetting = 14,
        SystemAndSetting = 15,
        PAAlarmAndSetting = 16,
        TamperAndSetting = 17,
        PartSetAndSuspend = 18,
        AlarmAndSuspend = 19,
        SystemAndSuspend = 20,
        PAAlarmAndSuspend = 21,
        TamperAndSuspend = 22,
        PartSetAndSet = 23,
        AlarmAndSet = 24,
        SystemAndSet = 25,
        PAAlarmAndSet = 26,
        TamperAndSet = 27,
        PartSetAndUnsetting = 28,
        AlarmAndUnsetting = 29,
        SystemAndUnsetting = 30,
        PAAlarmAndUnsetting = 31,
        TamperAndUnsetting = 32,
        PartSetAlarmAndUnset = 33,
        PartSetSystemAndUnset = 34,
        PartSetPAAlarmAndUnset = 35,
        PartSetTamperAndUnset = 36,
        PartSetAlarmAndSetting = 37,
        PartSetSystemAndSetting = 38,
        PartSetPAAlarmAndSetting = 39,
        PartSetTamperAndSetting = 40,
        PartSetAlarmAndSuspend = 41,
        PartSetSystemAndSuspend = 42,
        PartSetPAAlarmAndSuspend = 43,
        PartSetTamperAndSuspend = 44,
        PartSetAlarmAndSet = 45,
        PartSetSystemAndSet = 46,
        PartSetPAAlarmAndSet = 47,
        PartSetTamperAndSet = 48,
        PartSetAlarmAndUnsetting = 49,
        PartSetSystemAndUnsetting = 50,
        PartSetPAAlarmAndUnsetting = 51,
        PartSetTamperAndUnsetting = 52,
        /// <summary>
        /// This block pairs two conditions. Within each base mode the pairs run Alarm+System,
        /// Alarm+PAAlarm, Alarm+Tamper, so 56 is AlarmSystemAndSetting.
        /// </summary>
        AlarmSystemAndUnset = 53,
        AlarmPAAlarmAndUnset = 54,
        AlarmTamperAndUnset = 55,
        AlarmSystemAndSetting = 56,
        AlarmPAAlarmAndSetting = 57,
        AlarmTamperAndSetting = 58,
        AlarmSystemAndSuspend = 59,
        AlarmPAAlarmAndSuspend = 60,
        AlarmTamperAndSuspend = 61,
        AlarmSystemAndSet = 62,
        AlarmPAAlarmAndSet = 63,
        AlarmTamperAndSet = 64,
        AlarmSystemAndUnsetting = 65,
        AlarmPAAlarmAndUnsetting = 66,
        AlarmTamperAndUnsetting = 67,
        SystemPAAlarmAndUnset = 68,
        SystemTamperAndUnset = 69,
        SystemPAAlarmAndSetting = 70,
        /// <summary>
        /// The lowercase "setting" matches the same member in GalaxyModeStatus. Name-based
        /// conversion between the two enums relies on it staying identical.
        /// </summary>
        SystemTamperAndsetting = 71,
        SystemPAAlarmAndSuspend = 72,
        SystemTamperAndSuspend = 73,
        SystemPAAlarmAndSet = 74,
        SystemTamperAndSet = 75,
        SystemPAAlarmAndUnsetting = 76,
        SystemTamperAndUnsetting = 77,
        PartSetAlarmSystemAndUnset = 78,
        PartSetAlarmPAAlarmAndUnset = 79,
        PartSetAlarmTamperAndUnset = 80,
        PartSetAlarmSystemAndSetting = 81,
        PartSetAlarmPAAlarmAndSetting = 82,
        PartSetAlarmTamperAndSetting = 83,
        PartSetAlarmSystemAndSuspend = 84,
        PartSetAlarmPAAlarmAndSuspend = 85,
        PartSetAlarmTamperAndSuspend = 86,
        PartSetAlarmSystemAndSet = 87,
        PartSetAlarmPAAlarmAndSet = 88,
        PartSetAlarmTamperAndSet = 89,
        PartSetAlarmSystemAndUnsetting = 90,
        PartSetAlarmPAAlarmAndUnsetting = 91,
        PartSetAlarmTamperAndUnsetting = 92,
        PartSetAlarmSystemTamperAndUnset = 93,
        PartSetAlarmSystemTamperAndsetting = 94,
        PartSetAlarmSystemTamperAndSuspend = 95,
        PartSetAlarmSystemTamperAndSet = 96,
        PartSetAlarmSystemTamperAndUnsetting = 97,
        /// <summary>
        /// Values 98 to 107 carry no base mode, only the combined conditions.
        /// </summary>
        PartSetAndAlarm = 98,
        PartSetAndSystem = 99,
        PartSetAndPAAlarm = 100,
        PartSetAndTamper = 101,
        AlarmAndSystem = 102,
        AlarmAndPAAlarm = 103,
        AlarmAndTamper = 104,
        SystemAndPAAlarm = 105,
        SystemAndTamper = 106,
        PartSetAlarmSystemPAAlarmAndTamper = 107,
        PartSetAlarmSystemPAAlarmAndUnset = 108,
        PartSetAlarmSystemPAAlarmAndSetting = 109,
        PartSetAlarmSystemPAAlarmAndSuspend = 110,
        PartSetAlarmSystemPAAlarmAndSet = 111,
        PartSetAlarmSystemPAAlarmAndUnsetting = 112,
        AlarmSystemPAAlarmTamperAndUnset = 113,
        AlarmSystemPAAlarmTamperAndSetting = 114,
        AlarmSystemPAAlarmTamperAndSuspend = 115,
        AlarmSystemPAAlarmTamperAndSet = 116,
        AlarmSystemPAAlarmTamperAndUnsetting = 117,
        AlarmSystemPAAlarmAndUnset = 118,
        /// <summary>
        /// The extra "And" here matches GalaxyModeStatus exactly. Renaming either side alone would
        /// break conversion by name.
        /// </summary>
        AlarmSystemAndPAAlarmAndSetting = 119,
        AlarmSystemAndPAAlarmAndSuspend = 120,
        AlarmSystemAndPAAlarmAndSet = 121,
        AlarmSystemAndPAAlarmAndUnsetting = 122,
        PartSetSystemPAAlarmAndUnset = 123,
        PartSetSystemPAAlarmAndSetting = 124,
        PartSetSystemPAAlarmAndSuspend = 125,
        PartSetSystemPAAlarmAndSet = 126,
        PartSetSystemPAAlarmAndUnsetting = 127,
        PAAlarmTamperAndUnset = 128,
        PAAlarmTamperAndSetting = 129,
        PAAlarmTamperAndSuspend = 130,
        PAAlarmTamperAndSet = 131,
        PAAlarmTamperAndUnsetting = 132,
        SystemPAAlarmTamperAndUnset = 133,
        SystemPAAlarmTamperAndSetting = 134,
        SystemPAAlarmTamperAndSuspend = 135,
        SystemPAAlarmTamperAndSet = 136,
        SystemPAAlarmTamperAndUnsetting = 137,
        AlarmPAAlarmTamperAndUnset = 138,
        AlarmPAAlarmTamperAndSetting = 139,
        AlarmPAAlarmTamperAndSuspend = 140,
        AlarmPAAlarmTamperAndSet = 141,
        AlarmPAAlarmTamperAndUnsetting = 142,
        AlarmSystemTamperAndUnset = 143,
        AlarmSystemTamperAndsetting = 144,
        AlarmSystemTamperAndSuspend = 145,
        AlarmSystemTamperAndSet = 146,
        AlarmSystemTamperAndUnsetting = 147,
        PartSetPAAlarmTamperAndUnset = 148,
        PartSetPAAlarmTamperAndSetting = 149,
        PartSetPAAlarmTamperAndSuspend = 150,
        PartSetPAAlarmTamperAndSet = 151,
        PartSetPAAlarmTamperAndUnsetting = 152,
        PartSetSystemTamperAndUnset = 153,
        PartSetSystemTamperAndsetting = 154,
        PartSetSystemTamperAndSuspend = 155,
        PartSetSystemTamperAndSet = 156,
        PartSetSystemTamperAndUnsetting = 157,
        PartSetPAAlarmSystemTamperAndUnset = 158,
        PartSetPAAlarmSystemTamperAndsetting = 159,
        PartSetPAAlarmSystemTamperAndSuspend = 160,
        PartSetPAAlarmSystemTamperAndSet = 161,
        PartSetPAAlarmSystemTamperAndUnsetting = 162,
        /// <summary>
        /// Values 163 to 167 are skipped, as in GalaxyModeStatus. A cast of one of those numbers
        /// produces an unnamed value in both enums.
        /// </summary>
        PartSetAlarmPAAlarmTamperAndUnset = 168,
        PartSetAlarmPAAlarmTamperAndSetting = 169,
        PartSetAlarmPAAlarmTamperAndSuspend = 170,
        PartSetAlarmPAAlarmTamperAndSet = 171,
        PartSetAlarmPAAlarmTamperAndUnsetting = 172,
        // members the Galaxy partition add-in (110) names in its health map; the panel
        // (GalaxyModeStatus, 025) reports none of them, so they take values outside its range
        DisarmedNotReady = 1000,
        ArmedFullSet = 1001,
        Dormant = 1002,
        DisarmedReady = 1003
    };
}
