using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Enum with all zone types supported by GalaxyLite panels.
    /// </summary>
    public enum GalaxyZoneTypesLiteEnum  
    {
        /// <summary>
        /// Value indicating that the zone type is final.
        /// </summary>
        [EnumMember]
        Final = 0,
        /// <summary>
        /// Value indicating that the zone type is exit.
        /// </summary>
        [EnumMember]
        Exit = 1,
        /// <summary>
        /// Value indicating that the zone type is intruder.
        /// </summary>
        [EnumMember]
        Intruder = 2,
        /// <summary>
        /// Value indicating that the zone type is 24 hours.
        /// </summary>
        [EnumMember]
        Hours24 = 3,
        /// <summary>
        /// Value indicating that the zone type is security.
        /// </summary>
        [EnumMember]
        Security = 4,
        /// <summary>
        /// Value indicating that the zone type is dual.
        /// </summary>
        [EnumMember]
        Dual = 5,
        /// <summary>
        /// Value indicating that the zone type is entry.
        /// </summary>
        [EnumMember]
        Entry = 6,
        /// <summary>
        /// Value indicating that the zone type is push set.
        /// </summary>
        [EnumMember]
        PushSet = 7,
        /// <summary>
        /// Value indicating that the zone type is key switch.
        /// </summary>
        [EnumMember]
        KeySwitch = 8,
        /// <summary>
        /// Value indicating that the zone type is secure final.
        /// </summary>
        [EnumMember]
        SecureFinal = 9,
        /// <summary>
        /// Value indicating that the zone type is part final.
        /// </summary>
        [EnumMember]
        PartFinal = 10,
        /// <summary>
        /// Value indicating that the zone type is part entry.
        /// </summary>
        [EnumMember]
        PartEntry = 11,
        /// <summary>
        /// Value indicating that the zone type is PA.
        /// </summary>
        [EnumMember]
        PA = 12,
        /// <summary>
        /// Value indicating that the zone type is PA silent.
        /// </summary>
        [EnumMember]
        PASilent = 13,
        /// <summary>
        /// Value indicating that the zone type is PA delay.
        /// </summary>                              
        [EnumMember]
        PADelay = 14,
        /// <summary>
        /// Value indicating that the zone type is PA delay silent.
        /// </summary>
        [EnumMember]
        PADelaySilent = 15,
        /// <summary>
        /// Value indicating that the zone type is link.
        /// </summary>
        [EnumMember]
        Link = 16,
        /// <summary>
        /// Value indicating that the zone type is spare.
        /// </summary>
        [EnumMember]
        Spare = 17,
        /// <summary>
        /// Value indicating that the zone type is fire.
        /// </summary>        
        [EnumMember]
        Fire = 18,
        /// <summary>
        /// Value indicating that the zone type is tamper.
        /// </summary>
        [EnumMember]
        Tamper = 19,
        /// <summary>
        /// Value indicating that the zone type is BellTamper.
        /// </summary>
        [EnumMember]
        BellTamper = 20,
        /// <summary>
        /// Value indicating that the zone type is BeamPair.
        /// </summary>
        [EnumMember]
        BeamPair = 21,
        /// <summary>
        /// Value indicating that the zone type is batteryLow.
        /// </summary>
        [EnumMember]
        BatteryLow = 22,
        /// <summary>
        /// Value indicating that the zone type is LineFail.
        /// </summary>
        [EnumMember]
        LineFail = 23,
        /// <summary>
        /// Value indicating that the zone type is ACFail.
        /// </summary>
        [EnumMember]
        ACFail = 24,
        /// <summary>
        /// Value indicating that the zone type is log.
        /// </summary>
        [EnumMember]
        Log = 25,
        /// <summary>
        /// Value indicating that the zone type is remote access.
        /// </summary>
        [EnumMember]
        RemoteAccess = 26,
        /// <summary>
        /// Value indicating that the zone type is video.
        /// </summary>
        [EnumMember]
        Video = 27,
        /// <summary>
        /// Value indicating that the zone type is video exit.
        /// </summary>
        [EnumMember]
        VideoExit = 28,
        /// <summary>
        /// Value indicating that the zone type is intruder delayed.
        /// </summary>
        [EnumMember]
        IntruderDelay = 29,
        /// <summary>
        /// Value indicating that the zone type is log delayed.
        /// </summary>
        [EnumMember]
        LogDelay = 30,
        /// <summary>
        /// Value indicating that the zone type is set log.
        /// </summary>
        [EnumMember]
        SetLog = 31,
        /// <summary>
        /// Value indicating that the zone type is custom A.
        /// </summary>
        [EnumMember]
        CustomA = 32,
        /// <summary>
        /// Value indicating that the zone type is custom B.
        /// </summary>
        [EnumMember]
        CustomB = 33,
        /// <summary>
        /// Value indicating that the zone type is exit guard.
        /// </summary>
        [EnumMember]
        Exitguard = 34,
        /// <summary>
        /// Value indicating that the zone type is mask.
        /// </summary>
        [EnumMember]
        Mask = 35,
        /// <summary>
        /// Value indicating that the zone type is urgent.
        /// </summary>
        [EnumMember]
        Urgent = 36,
        /// <summary>
        /// Value indicating that the zone type is PA unset.
        /// </summary>
        [EnumMember]
        PAUnset = 37,
        /// <summary>
        /// Value indicating that the zone type is keyswitch reset.
        /// </summary>
        [EnumMember]
        KeyswitchReset = 38,
        /// <summary>
        /// Value indicating that the zone type is bell fail.
        /// </summary>
        [EnumMember]
        BellFail = 39,
        /// <summary>
        /// Value indicating that the zone type is IntrLow.
        /// </summary>
        [EnumMember]
        IntrLow = 40,
        /// <summary>
        /// Value indicating that the zone type is IntrHigh.
        /// </summary>      
        [EnumMember]
        IntrHigh = 41,
        /// <summary>
        /// Value indicating that the zone type is PSU Fault.
        /// </summary>
        [EnumMember]
        PSUFault = 42,
        /// <summary>
        /// Value indicating that the zone type is not used.
        /// </summary>
        [EnumMember]
        NotUsed = 43,
        /// <summary>
        /// Value indicating that the zone type is not used1.
        /// </summary>
        [EnumMember]
        NotUsed1 = 44,
        /// <summary>
        /// Value indicating that the zone type is not used2.
        /// </summary>
        [EnumMember]
        NotUsed2 = 45,
        /// <summary>
        /// Value indicating that the zone type is vibration.
        /// </summary>
        [EnumMember]
        Vibration = 46,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM1 = 47,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM2 = 48,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM3 = 49,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM4 = 50,
        /// <summary>
        /// Value indicating that the zone type is alarm extension.
        /// </summary>
        [EnumMember]
        AlarmExtend = 51,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM5 = 52,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM6 = 53,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM7 = 54,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM8 = 55,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM9 = 56,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM10= 57,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM11 = 58,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM12 = 59,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM13 = 60,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM14 = 61,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM15 = 62,
        /// <summary>
        /// Value indicating that the zone type is ATM.
        /// </summary>
        [EnumMember]
        ATM16 = 63,
        /// <summary>
        /// Value indicating that the zone type is undefined or unknown.
        /// </summary>
        [EnumMember]
        Unknown = 64
    }
}
