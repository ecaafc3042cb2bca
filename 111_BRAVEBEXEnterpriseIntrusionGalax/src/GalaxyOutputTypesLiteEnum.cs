using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Enum with all output types supported by Galaxy panels.
    /// This Enum is for GalaxyLite
    /// </summary>
    public enum GalaxyOutputTypesLiteEnum
    {
        /// <summary>
        /// Value indicating that the output type is undefined or unknown.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        /// <summary>
        /// Value indicating that the output type is bells. 
        /// </summary>
        [EnumMember]
        Bells = 1,
        /// <summary>
        /// Value indicating that the output type is strobe.
        /// </summary>
        [EnumMember]
        Strobe = 2,
        /// <summary>
        /// Value indicating that the output type is PA.
        /// </summary>
        [EnumMember]
        PA = 3,
        /// <summary>
        /// Value indicating that the output type is intruder.
        /// </summary>
        [EnumMember]
        Intruder = 4,
        /// <summary>
        /// Value indicating that the output type is tamper.
        /// </summary>
        [EnumMember]
        Tamper = 5,
        /// <summary>
        /// Value indicating that the output type is 24 hours.
        /// </summary>
        [EnumMember]
        Hours24 = 6,
        /// <summary>
        /// Value indicating that the output type is reset.
        /// </summary>
        [EnumMember]
        Reset = 7,
        /// <summary>
        /// Value indicating that the output type is switch DC.
        /// </summary>
        [EnumMember]
        SwitchDC = 8,
        /// <summary>
        /// Value indicating that the output type is set.
        /// </summary>
        [EnumMember]
        Set = 9,
        /// <summary>
        /// Value indicating that the output type is engineer.
        /// </summary>
        [EnumMember]
        Engineer = 10,
        /// <summary>
        /// Value indicating that the output type is spare.
        /// </summary>
        [EnumMember]
        Spare = 11,
        /// <summary>
        /// Value indicating that the output type is ready.
        /// </summary>
        [EnumMember]
        Ready = 12,
        /// <summary>
        /// Value indicating that the output type is security.
        /// </summary>
        [EnumMember]
        Security = 13,
        /// <summary>
        /// Value indicating that the output type is AC fail.
        /// </summary>
        [EnumMember]
        ACFail = 14,
        /// <summary>
        /// Value indicating that the output type is batt low.
        /// </summary>
        [EnumMember]
        BattLow = 15,
        /// <summary>
        /// Value indicating that the output type is fire.
        /// </summary>
        [EnumMember]
        Fire = 16,
        /// <summary>
        /// Value indicating that the output type is horn.
        /// </summary>
        [EnumMember]
        Horn = 17,
        /// <summary>
        /// Value indicating that the output type is EEHorn.
        /// </summary>
        [EnumMember]
        EEHorn = 18,
        /// <summary>
        /// Value indicating that the output type is partSet.
        /// </summary>
        [EnumMember]
        PartSet = 19,
        /// <summary>
        /// Value indicating that the output type is confirm.
        /// </summary>
        [EnumMember]
        Confirm = 20,
        /// <summary>
        /// Value indicating that the output type is line fail.
        /// </summary>
        [EnumMember] 
        LineFail = 21,
        /// <summary>
        /// Value indicating that the output type is video.
        /// </summary>
        [EnumMember]
        Video = 22,
        /// <summary>
        /// Value indicating that the output type is comm fail.
        /// </summary>
        [EnumMember] 
        CommFail = 23,
        /// <summary>
        /// Value indicating that the output type is batt test.
        /// </summary>
        [EnumMember] 
        BattTest = 24,
        /// <summary>
        /// Value indicating that the output type is wrong cd.
        /// </summary>
        [EnumMember] 
        WrongCD = 25,
        /// <summary>
        /// Value indicating that the output type is alert.
        /// </summary>
        [EnumMember] 
        Alert = 26,
        /// <summary>
        /// Value indicating that the output type is DLYD fire.
        /// </summary>
        [EnumMember]
        DLYDFire = 27,
        /// <summary>
        /// Value indicating that the output type is no re arm.
        /// </summary>
        [EnumMember]
        NoReArm = 28,
        /// <summary>
        /// Value indicating that the output type is Timer A.
        /// </summary>
        [EnumMember]
        TimerA = 29,
        /// <summary>
        /// Value indicating that the output type is Timer B.
        /// </summary>
        [EnumMember]
        TimerB = 30,
        /// <summary>
        /// Value indicating that the output type is walk test.
        /// </summary>
        [EnumMember]
        WalkTest = 31,
        /// <summary>
        /// Value indicating that the output type is zone omit.
        /// </summary>
        [EnumMember]
        ZoneOmit = 32,
        /// <summary>
        /// Value indicating that the output type is warning.
        /// </summary>
        [EnumMember]
        Warning = 33,
        /// <summary>
        /// Value indicating that the output type is custom A.
        /// </summary>
        [EnumMember]
        CustomA = 34,
        /// <summary>
        /// Value indicating that the output type is custom B.
        /// </summary>
        [EnumMember]
        CustomB = 35,
        /// <summary>
        /// Value indicating that the output type is test.
        /// </summary>
        [EnumMember]
        Test = 36,
        /// <summary>
        /// Value indicating that the output type is reset RQD.
        /// </summary>
        [EnumMember]
        ResetRQD = 37,
        /// <summary>
        /// Value indicating that the output type is mask.
        /// </summary>
        [EnumMember]
        Mask = 38,
        /// <summary>
        /// Value indicating that the output type is valid CD.
        /// </summary>
        [EnumMember]
        ValidCD = 39,
        /// <summary>
        /// Value indicating that the output type is fail set.
        /// </summary>
        [EnumMember]
        FailSet = 40,
        /// <summary>
        /// Value indicating that the output type is duress.
        /// </summary>
        [EnumMember]
        Duress = 41,
        /// <summary>
        /// Value indicating that the output type is ill code.
        /// </summary>
        [EnumMember]
        IllCode = 42,
        /// <summary>
        /// Value indicating that the output type is max tamp.
        /// </summary>
        [EnumMember]
        MaxTamp = 43,
        /// <summary>
        /// Value indicating that the output type is abort.
        /// </summary>
        [EnumMember]
        Abort = 44,
        /// <summary>
        /// Value indicating that the output type is unset.
        /// </summary>
        [EnumMember]
        Unset = 45,
        /// <summary>
        /// Value indicating that the output type is set late.
        /// </summary>
        [EnumMember]
        SetLate = 46,
        /// <summary>
        /// Value indicating that the output type is US early.
        /// </summary>
        [EnumMember]
        USEarly = 47,
        /// <summary>
        /// Value indicating that the output type is pre warn.
        /// </summary>
        [EnumMember]
        PreWarn = 48,
        /// <summary>
        /// Value indicating that the output type is auto set.
        /// </summary>
        [EnumMember]
        AutoSet = 49,
        /// <summary>
        /// Value indicating that the output type is DR masked.
        /// </summary>
        [EnumMember]
        DRMasked = 50,
        /// <summary>
        /// Value indicating that the output type is link a.
        /// </summary>
        [EnumMember]
        LinkA = 51,
        /// <summary>
        /// Value indicating that the output type is link b.
        /// </summary>
        [EnumMember]
        LinkB = 52,
        /// <summary>
        /// Value indicating that the output type is link c.
        /// </summary>
        [EnumMember]
        LinkC = 53,
        /// <summary>
        /// Value indicating that the output type is link d.
        /// </summary>
        [EnumMember]
        LinkD = 54,
        /// <summary>
        /// Value indicating that the output type is link e.
        /// </summary>
        [EnumMember]
        LinkE = 55,
        /// <summary>
        /// Value indicating that the output type is link f.
        /// </summary>
        [EnumMember]
        LinkF = 56,
        /// <summary>
        /// Value indicating that the output type is link g.
        /// </summary>
        [EnumMember]
        LinkG = 57,
        /// <summary>
        /// Value indicating that the output type is link h.
        /// </summary>
        [EnumMember]
        LinkH = 58,
        /// <summary>
        /// Value indicating that the output type is link i.
        /// </summary>
        [EnumMember]
        LinkI = 59,
        /// <summary>
        /// Value indicating that the output type is link j.
        /// </summary>
        [EnumMember]
        LinkJ = 60,
        /// <summary>
        /// Value indicating that the output type is link k.
        /// </summary>
        [EnumMember]
        LinkK = 61,
        /// <summary>
        /// Value indicating that the output type is link l.
        /// </summary>
        [EnumMember]
        LinkL = 62,
        /// <summary>
        /// Value indicating that the output type is link m.
        /// </summary>
        [EnumMember]
        LinkM = 63,
        /// <summary>
        /// Value indicating that the output type is link n.
        /// </summary>
        [EnumMember]
        LinkN = 64,
        /// <summary>
        /// Value indicating that the output type is link o.
        /// </summary>
        [EnumMember]
        LinkO = 65,
        /// <summary>
        /// Value indicating that the output type is RF Jam.
        /// </summary>
        [EnumMember]
        RFJam= 66,
        /// <summary>
        /// Value indicating that the output type is RF Super.
        /// </summary>
        [EnumMember]
        RFSuper = 67,
        /// <summary>
        /// Value indicating that the output type is Bell fail.
        /// </summary>
        [EnumMember]
        BellFail =68,
        /// <summary>
        /// Value indicating that the output type is low volts.
        /// </summary>
        [EnumMember]
        LowVolts = 69,
        /// <summary>
        /// Value indicating that the output type is lockout.
        /// </summary>
        [EnumMember]
        Lockout = 70,
        /// <summary>
        /// Value indicating that the output type is VIB test.
        /// </summary>
        [EnumMember]
        VIBTtest = 71,
        /// <summary>
        /// Value indicating that the output type is ATM1.
        /// </summary>
        [EnumMember]
        ATM1 = 72,
        /// <summary>
        /// Value indicating that the output type is ATM2.
        /// </summary>
        [EnumMember]
        ATM2 = 73,
        /// <summary>
        /// Value indicating that the output type is ATM3.
        /// </summary>
        [EnumMember]
        ATM3 = 74,
        /// <summary>
        /// Value indicating that the output type is ATM4.
        /// </summary>
        [EnumMember]
        ATM4 = 75,
        /// <summary>
        /// Value indicating that the output type is fault.
        /// </summary>
        [EnumMember]
        Fault = 76,
        /// <summary>
        /// Value indicating that the output type is bell test.
        /// </summary>
        [EnumMember]
        BellTest = 77,
        /// <summary>
        /// Value indicating that the output type is comm tst.
        /// </summary>
        [EnumMember]
        CommTst = 78,
        /// <summary>
        /// Value indicating that the output type is DRProp.
        /// </summary>
        [EnumMember]
        DrProp = 79,
        /// <summary>
        /// Value indicating that the output type is DR force.
        /// </summary>
        [EnumMember]
        DrForce = 80,
        /// <summary>
        /// Value indicating that the output type is LISTENIN.
        /// </summary>
        [EnumMember]
        ListenIn = 81
    }
}
