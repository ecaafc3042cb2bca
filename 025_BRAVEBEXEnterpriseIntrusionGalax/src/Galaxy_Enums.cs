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
        // members the Galaxy server component (109) names
        CommunicationFailure = 6,
        MissingSpuriousPackets = 7,
        DuplicateReplyPackets = 8,
        ActiveOrOK = 9,
        BatteryLow = 10,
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
        Deactivate = 1,
        // members the Galaxy server component (109) names
        Unknown = 2,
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
        PartSetAlarmPAAlarmTamperAndUnsetting = 172,
        // members the Galaxy server component (109) names
        None = 173,
        Part_Set_A = 174,
        Part_Set_B = 175,
        Sleep = 176,
        Alarm = 177,
        Fire = 178,
        Exit = 179,
        Secure = 180,
        Omit_Opens = 181,
        Part_Set_A_Alarm = 182,
        Part_Set_A_Fire = 183,
        Part_Set_A_Exit = 184,
        Part_Set_A_Secure = 185,
        Part_Set_A_Omit_Opens = 186,
        Part_Set_B_Alarm = 187,
        Part_Set_B_Fire = 188,
        Part_Set_B_Exit = 189,
        Part_Set_B_Secure = 190,
        Part_Set_B_Omit_Opens = 191,
        Armed_Set_Alarm = 192,
        Armed_Set_Fire = 193,
        Armed_Set_Exit = 194,
        Armed_Set_Secure = 195,
        Armed_Set_Omit_Opens = 196,
        Full_Set_Alarm_ = 197,
        Full_Set_Fire = 198,
        Full_Set_Exit = 199,
        Full_Set_Secure = 200,
        Full_Set_Omit_Opens = 201,
        Test_Alarm = 202,
        Test_Fire = 203,
        Test_Exit = 204,
        Test_Secure = 205,
        Test_Part_Set_A_Alarm = 206,
        Test_Part_Set_A_Fire = 207,
        Test_Part_Set_A_Exit = 208,
        Test_Part_Set_A_Secure = 209,
        AA_Test_Part_Set_B_Alarm = 210,
        Test_Part_Set_B_Fire = 211,
        Test_Part_Set_B_Exit = 212,
        Test_Part_Set_B_Secure = 213,
        Test_Armed_Set_Alarm = 214,
        Test_Armed_Set_Fire = 215,
        Test_Armed_Set_Exit = 216,
        Test_Armed_Set_Secure = 217,
        Test_Full_Set_Alarm = 218,
        Test_Full_Set_Fire = 219,
        Test_Full_Set_Exit = 220,
        Test_Full_Set_Secure = 221,
        Duress = 222,
        Verify_FS = 223,
        Verify_FS_OO = 224,
        Inactive = 225,
        Inactive_FS = 226,
        Inactive_FS_OO = 227,
        Part_Set_A_2 = 228,
        Part_Set_A_FS = 229,
        Part_Set_A_FS_OO = 230,
        Part_Set_B_3 = 231,
        Part_Set_B_FS = 232,
        Part_Set_B_FS_OO = 233,
        Armed_4 = 234,
        Full_Set_FS = 235,
        Full_Set_FS_OO = 236,
        Verify = 237,
        Verify_OO = 238,
        AF_Inactive = 239,
        AF_Inactive_OO = 240,
        AF_Part_Set_A = 241,
        AF_Part_Set_A_OO = 242,
        AF_Part_Set_B = 243,
        AF_Part_Set_B_OO = 244,
        AF_Full_Set = 245,
        AF_Full_Set_OO = 246,
        Full_Set_DT = 247,
        Full_Set_FS_DT = 248,
        Full_Set_OO_DT = 249,
        Part_Set_A_38 = 250,
        Part_Set_A_FS_39 = 251,
        Part_Set_A_OO_39 = 252,
        Part_Set_B_39 = 253,
        Part_Set_B_FS_3A = 254,
        Part_Set_B_OO_3A = 255,
        Full_Set_FS_3B = 256,
        Full_Set_OO_3B = 257,
        Full_Set_DT_3C = 258,
        Full_Set_FS_DT_3C = 259,
        Full_Set_OO_DT_3C = 260,
        Prt_S_A_Part_On = 261,
        Prt_S_B_Part_On = 262,
        Part_Set_C_Part_On = 263,
        Entry_FS = 264,
        Entry_OO = 265,
        Prt_S_A_Entry_FS = 266,
        Prt_S_A_Entry_OO = 267,
        Prt_S_B_Entry_FS = 268,
        Prt_S_B_Entry_OO = 269,
        L__No_Entry = 270,
        Prt_S_A_3_No_Entry = 271,
        Prt_S_B_4_No_Entry = 272,
        Prt_S_C_5_No_Entry = 273,
        Open_No_Entry = 274,
        In_Test = 275,
        Prt_S_A_In_Test = 276,
        Prt_S_B_In_Test = 277,
        Prt_S_A_B_In_Test = 278,
        Armed_In_Test = 279,
        In_Test_U = 280,
        Prt_S_A_In_Test_U = 281,
        Prt_S_B_In_Test_U = 282,
        Prt_S_A_B_In_Test_U = 283,
        Armed_In_Test_U = 284,
        Cust_Fri = 285,
        Cust_Sat_5 = 286,
        Cust_Sun_6 = 287,
        Cust_Mon_7 = 288,
        Cust_Hol_8 = 289,
        Cust_Fri_L = 290,
        Cust_Sat_5_L = 291,
        Cust_Sun_6_L = 292,
        Cust_Mon_7_L = 293,
        Cust_Hol_8_L = 294,
        Cust_Fri_T = 295,
        Cust_Sat_5_T = 296,
        Cust_Sun_6_T = 297,
        Cust_Mon_7_T = 298,
        Cust_Hol_8_T = 299,
        Cust_Fri_N = 300,
        Cust_Sat_5_N = 301,
        Cust_Sun_6_N = 302,
        Cust_Mon_7_N = 303,
        Cust_Hol_8_N = 304,
        Cust_Fri_W = 305,
        Cust_Sat_5_W = 306,
        Cust_Sun_6_W = 307,
        Cust_Mon_7_W = 308,
        Cust_Hol_8_W = 309,
        Cust_Fri_P = 310,
        Cust_Sat_5_P = 311,
        Cust_Sun_6_P = 312,
        Cust_Mon_7_P = 313,
        Cust_Hol_8_P = 314,
        Cust_Fri_Q = 315,
        Cust_Sat_5_Q = 316,
        Cust_Sun_6_Q = 317,
        Cust_Mon_7_Q = 318,
        Cust_Hol_8_Q = 319,
        Set_A_24H = 320,
        Set_B_24H = 321,
        Set_A_P_24H = 322,
        Set_B_P_24H = 323,
        Set_C_P_24H = 324,
        Set_D_P_24H = 325,
        Set_E_P_24H = 326,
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
        Faulted = 8,
        // members the Galaxy server component (109) names
        Opened = 9,
        SwitchClosed = 10,
        DualFootHold = 11,
        DualOpenCircuit = 12,
        DualShortCircuit = 13,
        AnyShort_OpenCircuit = 14,
        SwitchOpen = 15,
        HardwareOK = 16,
        DualIntrusion = 17,
        Tamper = 18,
        Fault = 19,
        // members the Galaxy objects (038) name
        Walktest = 20,
        Normal = 21,
        NotUsed = 22,
        Alarm = 23,
        SystemAlarm = 24,
        Entry = 25,
        Supervision = 26,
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
        SoakTestAndOmitted = 12,
        // members the Galaxy server component (109) names
        Omitted = 13,
        Bypassed = 14,
        BalancedResistor = 15,
        CommunicationFailure = 16,
        RFSupervisionError = 17,
        Fault = 18,
        NotSupervised = 19,
        InputRetrigger = 20,
        WaterCut = 21,
        WaterLevel = 22,
        SupervisionAlarmRq = 23,
        DualDependancy = 24,
        WaterHeat = 25,
        WaterFlow = 26,
        SupervisionTamperRq = 27,
        TimedEgressDoor = 28,
        TimedExtendedAccess = 29,
        NotSupervisedOpen = 30,
        Unsealed = 31,
        Sealed = 32,
        Masked = 33,
        Restored = 34,
        Alarm = 35,
        AlarmRestore = 36,
        TamperRestore = 37,
        Fire = 38,
        FireRestore = 39,
        Panic = 40,
        PanicRestore = 41,
        // members the Galaxy objects (038) name
        Armed = 42,
        // members the Galaxy objects (038) name
        BypassActive = 43,
        Isolate = 44,
        ForceSecure = 45,
        RecoverTest = 46,
        CircuitFaultTest = 47,
        NoSupervision = 48,
        NonReportableBypass = 49,
        FinalArming = 50,
        NonReportableRecover = 51,
        ExitBypass = 52,
        SwingshadowBypassActive = 53,
    }
}
