using System;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    /// <summary>
    /// Galaxy module status.
    /// </summary>
    public enum GalaxyDeviceModuleStatus
    {
        /// <summary>
        /// Galaxy module status unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Galaxy module tamper.
        /// </summary>
        Tamper = 1,

        /// <summary>
        /// Galaxy module normal.
        /// </summary>
        Normal = 2,

        /// <summary>
        /// Galaxy module trouble.
        /// </summary>
        Trouble = 3,

        /// <summary>
        /// Galaxy module missing.
        /// </summary>
        ModuleMissing = 4,

        /// <summary>
        /// Galaxy module restored.
        /// </summary>
        ModuleRestored = 5,
    }

    /// <summary>
    /// Galaxy Action.
    /// </summary>
    public enum GalaxyOutputActions
    {
        /// <summary>
        /// Activate Galaxy output.
        /// </summary>
        Activate = 0,

        /// <summary>
        /// Deactivate Galaxy output.
        /// </summary> 
        Deactivate = 1
    }

    /// <summary>
    /// galaxy mode status.
    /// </summary>
    public enum GalaxyModeStatus
    {

        /// <summary>
        /// ModeStatus unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Armed.
        /// </summary>
        Armed = 1,

        /// <summary>
        /// Disarmed.
        /// </summary>
        Disarmed = 2,

        /// <summary>
        /// Unset.
        /// </summary>
        Unset = 3,

        /// <summary>
        /// Setting.
        /// </summary>
        Setting = 4,

        /// <summary>
        /// Suspend.
        /// </summary>
        Suspend = 5,

        /// <summary>
        /// Set.
        /// </summary>
        Set = 6,

        /// <summary>
        /// Unsetting.
        /// </summary>
        Unsetting = 7,

        /// <summary>
        /// PartSetAndUnset
        /// </summary>
        PartSetAndUnset = 8,


        /// <summary>
        /// AlarmAndUnset
        /// </summary>        
        AlarmAndUnset = 9,

        /// <summary>
        /// SystemAndUnset
        /// </summary>        
        SystemAndUnset = 10,

        /// <summary>
        /// PAAlarmAndUnset
        /// </summary>        
        PAAlarmAndUnset = 11,

        /// <summary>
        /// TamperAndUnset
        /// </summary>        
        TamperAndUnset = 12,

        /// <summary>
        /// PartSetAndSetting
        /// </summary>        
        PartSetAndSetting = 13,

        /// <summary>
        /// AlarmAndSetting
        /// </summary>        
        AlarmAndSetting = 14,

        /// <summary>
        /// SystemAndSetting
        /// </summary>        
        SystemAndSetting = 15,

        /// <summary>
        /// PAAlarmAndSetting
        /// </summary>        
        PAAlarmAndSetting = 16,

        /// <summary>
        /// TamperAndSetting
        /// </summary>        
        TamperAndSetting = 17,

        /// <summary>
        /// PartSetAndSuspend
        /// </summary>        
        PartSetAndSuspend = 18,

        /// <summary>
        /// AlarmAndSuspend
        /// </summary>        
        AlarmAndSuspend = 19,

        /// <summary>
        /// SystemAndSuspend
        /// </summary>        
        SystemAndSuspend = 20,

        /// <summary>
        /// PAAlarmAndSuspend
        /// </summary>        
        PAAlarmAndSuspend = 21,

        /// <summary>
        /// TamperAndSuspend
        /// </summary>        
        TamperAndSuspend = 22,

        /// <summary>
        /// PartSetAndSet
        /// </summary>        
        PartSetAndSet = 23,

        /// <summary>
        /// AlarmAndSet
        /// </summary>        
        AlarmAndSet = 24,

        /// <summary>
        /// SystemAndSet
        /// </summary>        
        SystemAndSet = 25,

        /// <summary>
        /// PAAlarmAndSet
        /// </summary>
        PAAlarmAndSet = 26,

        /// <summary>
        /// TamperAndSet
        /// </summary>
        TamperAndSet = 27,

        /// <summary>
        /// PartSetAndUnsetting
        /// </summary>
        PartSetAndUnsetting = 28,

        /// <summary>
        /// AlarmAndUnsetting
        /// </summary>
        AlarmAndUnsetting = 29,

        /// <summary>
        /// SystemAndUnsetting
        /// </summary>
        SystemAndUnsetting = 30,

        /// <summary>
        /// PAAlarmAndUnsetting
        /// </summary>
        PAAlarmAndUnsetting= 31,

        /// <summary>
        /// TamperAndUnsetting
        /// </summary>
        TamperAndUnsetting = 32,

        /// <summary>
        /// PartSetAlarmAndUnset
        /// </summary>        
        PartSetAlarmAndUnset = 33,

        /// <summary>
        /// PartSetSystemAndUnset
        /// </summary>        
        PartSetSystemAndUnset = 34,

        /// <summary>
        /// PartSetPAAlarmAndUnset
        /// </summary>        
        PartSetPAAlarmAndUnset = 35,

        /// <summary>
        /// PartSetTamperAndUnset
        /// </summary>        
        PartSetTamperAndUnset = 36,

        /// <summary>
        /// PartSetAlarmAndSetting
        /// </summary>        
        PartSetAlarmAndSetting = 37,

        /// <summary>
        /// PartSetSystemAndSetting
        /// </summary>        
        PartSetSystemAndSetting = 38,

        /// <summary>
        /// PartSetPAAlarmAndSetting
        /// </summary>        
        PartSetPAAlarmAndSetting= 39,

        /// <summary>
        /// PartSetTamperAndSetting
        /// </summary>        
        PartSetTamperAndSetting = 40,

        /// <summary>
        /// PartSetAlarmAndSuspend
        /// </summary>        
        PartSetAlarmAndSuspend = 41,

        /// <summary>
        /// PartSetSystemAndSuspend
        /// </summary>        
        PartSetSystemAndSuspend = 42,

        /// <summary>
        /// PartSetPAAlarmAndSuspend
        /// </summary>        
        PartSetPAAlarmAndSuspend = 43,

        /// <summary>
        /// PartSetTamperAndSuspend
        /// </summary>        
        PartSetTamperAndSuspend = 44,

        /// <summary>
        /// PartSetAlarmAndSet
        /// </summary>        
        PartSetAlarmAndSet = 45,

        /// <summary>
        /// PartSetSystemAndSet
        /// </summary>        
        PartSetSystemAndSet = 46,

        /// <summary>
        /// PartSetPAAlarmAndSet
        /// </summary>        
        PartSetPAAlarmAndSet = 47,

        /// <summary>
        /// PartSetTamperAndSet
        /// </summary>        
        PartSetTamperAndSet = 48,

        /// <summary>
        /// PartSetAlarmAndUnsetting
        /// </summary>        
        PartSetAlarmAndUnsetting = 49,

        /// <summary>
        /// PartSetSystemAndUnsetting
        /// </summary>        
        PartSetSystemAndUnsetting = 50,

        /// <summary>
        /// PartSetPAAlarmAndUnsetting
        /// </summary>        
        PartSetPAAlarmAndUnsetting = 51,

        /// <summary>
        /// PartSetTamperAndUnsetting
        /// </summary>        
        PartSetTamperAndUnsetting = 52,

        /// <summary>
        /// AlarmSystemAndUnset
        /// </summary>        
        AlarmSystemAndUnset = 53,

        /// <summary>
        /// AlarmPAAlarmAndUnset
        /// </summary>
        AlarmPAAlarmAndUnset = 54,

        /// <summary>
        /// AlarmTamperAndUnset
        /// </summary>  
        AlarmTamperAndUnset = 55,

        /// <summary>
        /// AlarmSystemAndSetting
        /// </summary>
        AlarmSystemAndSetting = 56,

        /// <summary>
        /// AlarmPAAlarmAndSetting
        /// </summary>
        AlarmPAAlarmAndSetting = 57,

        /// <summary>
        /// AlarmTamperAndSetting
        /// </summary>
        AlarmTamperAndSetting = 58,

        /// <summary>
        /// AlarmSystemAndSuspend
        /// </summary>
        AlarmSystemAndSuspend = 59,

        /// <summary>
        /// AlarmPAAlarmAndSuspend
        /// </summary>
        AlarmPAAlarmAndSuspend = 60,

        /// <summary>
        /// AlarmTamperAndSuspend
        /// </summary>
        AlarmTamperAndSuspend = 61,
        /// <summary>
        /// AlarmSystemAndSet
        /// </summary>
        AlarmSystemAndSet = 62,

        /// <summary>
        /// AlarmPAAlarmAndSet
        /// </summary>
        AlarmPAAlarmAndSet = 63,

        /// <summary>
        /// AlarmTamperAndSet
        /// </summary>
        AlarmTamperAndSet = 64,

        /// <summary>
        /// AlarmSystemAndUnsetting
        /// </summary>
        AlarmSystemAndUnsetting = 65,
        /// <summary>
        /// AlarmPAAlarmAndUnsetting
        /// </summary>
        AlarmPAAlarmAndUnsetting = 66,

        /// <summary>
        /// AlarmTamperAndUnsetting
        /// </summary>
        AlarmTamperAndUnsetting = 67,

        /// <summary>
        /// SystemPAAlarmAndUnset
        /// </summary>
        SystemPAAlarmAndUnset = 68,

        /// <summary>
        /// SystemTamperAndUnset
        /// </summary>
        SystemTamperAndUnset = 69,

        /// <summary>
        /// SystemPAAlarmAndSetting
        /// </summary>
        SystemPAAlarmAndSetting= 70,

        /// <summary>
        /// SystemTamperAndsetting
        /// </summary>
        SystemTamperAndsetting = 71,

        /// <summary>
        /// SystemPAAlarmAndSuspend
        /// </summary>
        SystemPAAlarmAndSuspend = 72,

        /// <summary>
        /// SystemTamperAndSuspend
        /// </summary>
        SystemTamperAndSuspend = 73,

        /// <summary>
        /// SystemPAAlarmAndSet
        /// </summary>
        SystemPAAlarmAndSet = 74,

        /// <summary>
        ///  SystemTamperAndSet
        /// </summary>
        SystemTamperAndSet = 75,

        /// <summary>
        ///  SystemPAAlarmAndUnsetting
        /// </summary>
        SystemPAAlarmAndUnsetting = 76,

        /// <summary>
        ///  SystemTamperAndUnsetting
        /// </summary>
        SystemTamperAndUnsetting = 77,

        /// <summary>
        ///  PartSetAlarmSystemAndUnset
        /// </summary>
        PartSetAlarmSystemAndUnset = 78,

        /// <summary>
        ///  PartSetAlarmPAAlarmAndUnset
        /// </summary>
        PartSetAlarmPAAlarmAndUnset = 79,

        /// <summary>
        ///  PartSetAlarmTamperAndUnset
        /// </summary>        
        PartSetAlarmTamperAndUnset = 80,

        /// <summary>
        ///  PartSetAlarmSystemAndSetting
        /// </summary>        
        PartSetAlarmSystemAndSetting = 81,

        /// <summary>
        ///  PartSetAlarmPAAlarmAndSetting
        /// </summary>        
        PartSetAlarmPAAlarmAndSetting = 82,

        /// <summary>
        ///  PartSetAlarmTamperAndSetting
        /// </summary>        
        PartSetAlarmTamperAndSetting= 83,

        /// <summary>
        ///  PartSetAlarmSystemAndSuspend
        /// </summary>        
        PartSetAlarmSystemAndSuspend = 84,

        /// <summary>
        ///  PartSetAlarmPAAlarmAndSuspend
        /// </summary>        
        PartSetAlarmPAAlarmAndSuspend = 85,

        /// <summary>
        ///  PartSetAlarmTamperAndSuspend
        /// </summary>        
        PartSetAlarmTamperAndSuspend= 86,

        /// <summary>
        ///  PartSetAlarmSystemAndSet
        /// </summary>        
        PartSetAlarmSystemAndSet = 87,

        /// <summary>
        ///  PartSetAlarmPAAlarmAndSet
        /// </summary>        
        PartSetAlarmPAAlarmAndSet = 88,

        /// <summary>
        ///  PartSetAlarmTamperAndSet
        /// </summary>        
        PartSetAlarmTamperAndSet= 89,

        /// <summary>
        ///  PartSetAlarmSystemAndUnsetting
        /// </summary>        
        PartSetAlarmSystemAndUnsetting = 90,

        /// <summary>
        ///  PartSetAlarmPAAlarmAndUnsetting
        /// </summary>        
        PartSetAlarmPAAlarmAndUnsetting = 91,

        /// <summary>
        ///  PartSetAlarmTamperAndUnsetting
        /// </summary>        
        PartSetAlarmTamperAndUnsetting = 92,

        /// <summary>
        ///  PartSetAlarmSystemTamperAndUnset
        /// </summary>        
        PartSetAlarmSystemTamperAndUnset = 93,

        /// <summary>
        ///  PartSetAlarmSystemTamperAndsetting
        /// </summary>        
        PartSetAlarmSystemTamperAndsetting =94,

        /// <summary>
        ///  PartSetAlarmSystemTamperAndSuspend
        /// </summary>        
        PartSetAlarmSystemTamperAndSuspend = 95,

        /// <summary>
        ///  PartSetAlarmSystemTamperAndSet
        /// </summary>        
        PartSetAlarmSystemTamperAndSet = 96,

        /// <summary>
        ///  PartSetAlarmSystemTamperAndUnsetting
        /// </summary>        
        PartSetAlarmSystemTamperAndUnsetting = 97,

        /// <summary>
        ///  PartSetAndAlarm
        /// </summary>        
        PartSetAndAlarm = 98,

        /// <summary>
        ///  PartSetAndSystem
        /// </summary>        
        PartSetAndSystem = 99,

        /// <summary>
        ///  PartSetAndPAAlarm
        /// </summary>        
        PartSetAndPAAlarm = 100,

        /// <summary>
        ///  PartSetAndTamper
        /// </summary>        
        PartSetAndTamper = 101,

        /// <summary>
        ///  AlarmAndSystem
        /// </summary>        
        AlarmAndSystem = 102,

        /// <summary>
        ///  AlarmAndPAAlarm
        /// </summary>        
        AlarmAndPAAlarm = 103,

        /// <summary>
        ///  AlarmAndTamper
        /// </summary>        
        AlarmAndTamper = 104,

        /// <summary>
        ///  SystemAndPAAlarm
        /// </summary>        
        SystemAndPAAlarm = 105,
        /// <summary>
        ///  SystemAndTamper
        /// </summary>        
        SystemAndTamper = 106,

        /// <summary>
        ///  PartSetAlarmSystemPAAlarmAndTamper
        /// </summary>        
        PartSetAlarmSystemPAAlarmAndTamper = 107,

        /// <summary>
        ///  PartSetAlarmSystemPAAlarmAndUnset
        /// </summary>        
        PartSetAlarmSystemPAAlarmAndUnset = 108,

        /// <summary>
        ///  PartSetAlarmSystemPAAlarmAndSetting
        /// </summary>        
        PartSetAlarmSystemPAAlarmAndSetting = 109,

        /// <summary>
        ///  PartSetAlarmSystemPAAlarmAndSuspend
        /// </summary>        
        PartSetAlarmSystemPAAlarmAndSuspend = 110,

        /// <summary>
        ///  PartSetAlarmSystemPAAlarmAndSet
        /// </summary>        
        PartSetAlarmSystemPAAlarmAndSet = 111,

        /// <summary>
        ///  PartSetAlarmSystemPAAlarmAndUnsetting
        /// </summary>        
        PartSetAlarmSystemPAAlarmAndUnsetting = 112,

        /// <summary>
        ///  AlarmSystemPAAlarmTamperAndUnset
        /// </summary>        
        AlarmSystemPAAlarmTamperAndUnset =113,
        /// <summary>
        ///  AlarmSystemPAAlarmTamperAndSetting
        /// </summary>        
        AlarmSystemPAAlarmTamperAndSetting = 114,

        /// <summary>
        ///  AlarmSystemPAAlarmTamperAndSuspend
        /// </summary>        
        AlarmSystemPAAlarmTamperAndSuspend = 115,

        /// <summary>
        ///  AlarmSystemPAAlarmTamperAndSet
        /// </summary>        
        AlarmSystemPAAlarmTamperAndSet = 116,

        /// <summary>
        ///  AlarmSystemPAAlarmTamperAndUnsetting
        /// </summary>        
        AlarmSystemPAAlarmTamperAndUnsetting = 117,

        /// <summary>
        ///  AlarmSystemPAAlarmAndUnset
        /// </summary>        
        AlarmSystemPAAlarmAndUnset = 118,

        /// <summary>
        ///  AlarmSystemAndPAAlarmAndSetting
        /// </summary>        
        AlarmSystemAndPAAlarmAndSetting = 119,

        /// <summary>
        ///  AlarmSystemAndPAAlarmAndSuspend
        /// </summary>        
        AlarmSystemAndPAAlarmAndSuspend = 120,

        /// <summary>
        ///  AlarmSystemAndPAAlarmAndSet
        /// </summary>        
        AlarmSystemAndPAAlarmAndSet = 121,

        /// <summary>
        ///  AlarmSystemAndPAAlarmAndUnsetting
        /// </summary>        
        AlarmSystemAndPAAlarmAndUnsetting = 122,

        /// <summary>
        ///  PartSetSystemPAAlarmAndUnset
        /// </summary>        
        PartSetSystemPAAlarmAndUnset = 123,

        /// <summary>
        ///  PartSetSystemPAAlarmAndSetting
        /// </summary>        
        PartSetSystemPAAlarmAndSetting = 124,

        /// <summary>
        ///  PartSetSystemPAAlarmAndSuspend
        /// </summary>        
        PartSetSystemPAAlarmAndSuspend = 125,

        /// <summary>
        ///  PartSetSystemPAAlarmAndSet
        /// </summary>        
        PartSetSystemPAAlarmAndSet = 126,

        /// <summary>
        ///  PartSetSystemPAAlarmAndUnsetting
        /// </summary>        
        PartSetSystemPAAlarmAndUnsetting = 127,

        /// <summary>
        ///  PAAlarmTamperAndUnset
        /// </summary>        
        PAAlarmTamperAndUnset = 128,

        /// <summary>
        ///  PAAlarmTamperAndSetting
        /// </summary>        
        PAAlarmTamperAndSetting = 129,

        /// <summary>
        ///  PAAlarmTamperAndSuspend
        /// </summary>        
        PAAlarmTamperAndSuspend = 130,

        /// <summary>
        ///  PAAlarmTamperAndSet
        /// </summary>        
        PAAlarmTamperAndSet = 131,

        /// <summary>
        ///  PAAlarmTamperAndUnsetting
        /// </summary>        
        PAAlarmTamperAndUnsetting = 132,

        /// <summary>
        ///  SystemPAAlarmTamperAndUnset
        /// </summary>        
        SystemPAAlarmTamperAndUnset = 133,

        /// <summary>
        ///  SystemPAAlarmTamperAndSetting
        /// </summary>        
        SystemPAAlarmTamperAndSetting = 134,

        /// <summary>
        ///  SystemPAAlarmTamperAndSuspend
        /// </summary>        
        SystemPAAlarmTamperAndSuspend = 135,

        /// <summary>
        ///  SystemPAAlarmTamperAndSet
        /// </summary>        
        SystemPAAlarmTamperAndSet = 136,

        /// <summary>
        ///  SystemPAAlarmTamperAndUnsetting
        /// </summary>        
        SystemPAAlarmTamperAndUnsetting = 137,

        /// <summary>
        ///  AlarmPAAlarmTamperAndUnset
        /// </summary>        
        AlarmPAAlarmTamperAndUnset = 138,

        /// <summary>
        ///  AlarmPAAlarmTamperAndSetting
        /// </summary>        
        AlarmPAAlarmTamperAndSetting= 139,

        /// <summary>
        ///  AlarmPAAlarmTamperAndSuspend
        /// </summary>        
        AlarmPAAlarmTamperAndSuspend = 140,

        /// <summary>
        ///  AlarmPAAlarmTamperAndSet
        /// </summary>        
        AlarmPAAlarmTamperAndSet = 141,

        /// <summary>
        ///  AlarmPAAlarmTamperAndUnsetting
        /// </summary>        
        AlarmPAAlarmTamperAndUnsetting = 142,

        /// <summary>
        ///  AlarmSystemTamperAndUnset
        /// </summary>        
        AlarmSystemTamperAndUnset = 143,

        /// <summary>
        ///  AlarmSystemTamperAndsetting
        /// </summary>        
        AlarmSystemTamperAndsetting = 144,

        /// <summary>
        ///  AlarmSystemTamperAndSuspend
        /// </summary>        
        AlarmSystemTamperAndSuspend = 145,

        /// <summary>
        ///  AlarmSystemTamperAndSet
        /// </summary>        
        AlarmSystemTamperAndSet = 146,

        /// <summary>
        ///  AlarmSystemTamperAndUnsetting
        /// </summary>        
        AlarmSystemTamperAndUnsetting = 147,

        /// <summary>
        ///  PartSetPAAlarmTamperAndUnset
        /// </summary>        
        PartSetPAAlarmTamperAndUnset = 148,

        /// <summary>
        ///  PartSetPAAlarmTamperAndSetting
        /// </summary>        
        PartSetPAAlarmTamperAndSetting = 149,

        /// <summary>
        ///  PartSetPAAlarmTamperAndSuspend
        /// </summary>        
        PartSetPAAlarmTamperAndSuspend = 150,

        /// <summary>
        ///  PartSetPAAlarmTamperAndSet
        /// </summary>        
        PartSetPAAlarmTamperAndSet = 151,

        /// <summary>
        ///  PartSetPAAlarmTamperAndUnsetting
        /// </summary>        
        PartSetPAAlarmTamperAndUnsetting = 152,

        /// <summary>
        ///  PartSetSystemTamperAndUnset
        /// </summary>        
        PartSetSystemTamperAndUnset = 153,

        /// <summary>
        ///  PartSetSystemTamperAndsetting
        /// </summary>        
        PartSetSystemTamperAndsetting = 154,

        /// <summary>
        ///  PartSetSystemTamperAndSuspend
        /// </summary>        
        PartSetSystemTamperAndSuspend = 155,

        /// <summary>
        ///  PartSetSystemTamperAndSet
        /// </summary>        
        PartSetSystemTamperAndSet = 156,

        /// <summary>
        ///  PartSetSystemTamperAndUnsetting
        /// </summary>        
        PartSetSystemTamperAndUnsetting = 157,

        /// <summary>
        ///  PartSetPAAlarmSystemTamperAndUnset
        /// </summary>        
        PartSetPAAlarmSystemTamperAndUnset = 158,

        /// <summary>
        ///  PartSetPAAlarmSystemTamperAndsetting
        /// </summary>        
        PartSetPAAlarmSystemTamperAndsetting = 159,

        /// <summary>
        ///  PartSetPAAlarmSystemTamperAndSuspend
        /// </summary>        
        PartSetPAAlarmSystemTamperAndSuspend = 160,

        /// <summary>
        ///  PartSetPAAlarmSystemTamperAndSet
        /// </summary>        
        PartSetPAAlarmSystemTamperAndSet = 161,

        /// <summary>
        ///  PartSetPAAlarmSystemTamperAndUnsetting
        /// </summary>        
        PartSetPAAlarmSystemTamperAndUnsetting = 162,

        /// <summary>
        ///  PartSetAlarmPAAlarmTamperAndUnset
        /// </summary>        
        PartSetAlarmPAAlarmTamperAndUnset = 168,

        /// <summary>
        ///  PartSetAlarmPAAlarmTamperAndSetting
        /// </summary>        
        PartSetAlarmPAAlarmTamperAndSetting = 169,

        /// <summary>
        ///  PartSetAlarmPAAlarmTamperAndSuspend
        /// </summary>        
        PartSetAlarmPAAlarmTamperAndSuspend = 170,

        /// <summary>
        ///  PartSetAlarmPAAlarmTamperAndSet
        /// </summary>        
        PartSetAlarmPAAlarmTamperAndSet =171,

        /// <summary>
        ///  PartSetAlarmPAAlarmTamperAndUnsetting
        /// </summary>        
        PartSetAlarmPAAlarmTamperAndUnsetting = 172
    }

    /// <summary>
    /// Galaxy Input Hardware Status.
    /// </summary>
    public enum GalaxyInputHardwareStatusEnum
    {
        /// <summary>
        /// Values are stored as Int32 in GalaxyInputHardwareStatus, so existing numbers must not
        /// change.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Closed and Open are the normal loop states; the values after them report wiring or
        /// sensor faults.
        /// </summary>
        Closed = 1,
        Open = 2,
        ShortCircuit = 3,
        OpenCircuit = 4,
        LowResistance = 5,
        HighResistance = 6,
        /// <summary>
        /// Masked and Faulted follow the resistance states; append new states after Faulted rather
        /// than inserting them.
        /// </summary>
        Masked = 7,
        Faulted = 8
    }
	
    /// <summary>
    /// Galaxy Input Supervision Status.
    /// </summary>
    public enum GalaxyInputSupervisionStatusEnum
    {
        /// <summary>
        /// Values are stored as Int32 in GalaxyInputSupervisionStatus, so existing numbers must not
        /// change; Unknown matches the stored default of 0.
        /// </summary>
        Unknown = 0,
        ZoneMasked = 1,
        ZoneFaulted = 2,
        ZoneSupervisionFail = 3,
        /// <summary>
        /// Bypass and Suspended are separate states and must not be merged.
        /// </summary>
        Bypass = 4,
        Suspended = 5,
        SoakTest = 6,
        Reset = 7,
        ClosedLoop = 8,
        OpenLoop = 9,
        Trouble = 10,
        Tamper = 11,
        /// <summary>
        /// Combined state kept as its own value rather than a flag combination, since this enum is
        /// not marked with Flags.
        /// </summary>
        SoakTestAndOmitted = 12
    }
}
