/*
 * Holds the enumerations for panel models, zone types, output functions and input states. Most
 * members take implicit values from their position, so values depend on declaration order. The
 * members given explicit numbers each continue their enum's sequence, so no value repeats. Default
 * values differ between the enums: PanelType, GalaxyOutputFunctions and InputStateStatusEnum
 * default to Unknown, while GalaxyZoneTypes defaults to Final.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects
{
    #region Panel
    /// <summary>
    /// Unknown through GD520 take 0 to 4, and the explicit 5 to 8 follow on from them without a
    /// gap.
    /// </summary>
    public enum PanelType
    {
        Unknown,
        GD48,
        GD96,
        GD264,
        GD520,
        // members the Galaxy server component (109) names
        Integriti = 5,
        Integriti_29v2 = 6,
        Premis_747_rev4 = 7,
        Standard = 8,
    };
    #endregion

    #region Enumerations
    /// <summary>
    /// Final is 0, so a default or unset GalaxyZoneTypes reads as Final rather than Unknown.
    /// </summary>
    public enum GalaxyZoneTypes
    {
        Final,
        Exit,
        Intruder,
        Hours24,
        Security,
        Dual,
        Entry,
        PushSet,
        KeySwitch,
        SecureFinal,
        PartFinal,
        PartEntry,
        PA,
        PASilent,
        PADelay,
        PADelaySilent,
        Link,
        Spare,
        Fire,
        Tamper,
        BellTamper,
        BeamPair,
        BatteryLow,
        LineFail,
        ACFail,
        Log,
        RemoteAccess,
        Video,
        VideoExit,
        IntruderDelay,
        LogDelay,
        SetLog,
        CustomA,
        CustomB,
        Exitguard,
        Mask,
        Urgent,
        PAUnset,
        KeyswitchReset,
        BellFail,
        IntrLow,
        IntrHigh,
        PSUFault,
        NotUsed,
        NotUsed1,
        NotUsed2,
        Vibration,
        ATM1,
        ATM2,
        ATM3,
        ATM4,
        AlarmExtend,
        /// <summary>
        /// Unknown is 52, after Final at 0 and AlarmExtend at 51, which leaves the explicit 53
        /// below as the next free value; inserting any member above would move Unknown onto 53.
        /// </summary>
        Unknown,
        // members the Galaxy objects (038) name
        INPUTRANGE2 = 53,
    }
    /// <summary>
    /// Unknown is 0 and the default here; the other 81 members follow by position, from Bells as 1
    /// to ListenIn as 81.
    /// </summary>
    public enum GalaxyOutputFunctions
    {
        Unknown,
        Bells,
        Strobe,
        PA,
        Intruder,
        Tamper,
        Hours24,
        Reset,
        SwitchDC,
        Set,
        Engineer,
        Spare,
        Ready,
        Security,
        ACFail,
        BattLow,
        Fire,
        Horn,
        EEHorn,
        PartSet,
        Confirm,
        LineFail,
        Video,
        CommFail,
        BattTest,
        WrongCD,
        Alert,
        DLYDFire,
        NoReArm,
        TimerA,
        TimerB,
        WalkTest,
        ZoneOmit,
        Warning,
        CustomA,
        CustomB,
        Test,
        ResetRQD,
        Mask,
        ValidCD,
        FailSet,
        Duress,
        IllCode,
        MaxTamp,
        Abort,
        Unset,
        SetLate,
        USEarly,
        PreWarn,
        AutoSet,
        DRMasked,
        LinkA,
        LinkB,
        LinkC,
        LinkD,
        LinkE,
        LinkF,
        LinkG,
        LinkH,
        LinkI,
        LinkJ,
        LinkK,
        LinkL,
        LinkM,
        LinkN,
        LinkO,
        RFJam,
        RFSuper,
        BellFail,
        LowVolts,
        Lockout,
        VIBTtest,
        ATM1,
        ATM2,
        ATM3,
        ATM4,
        Fault,
        BellTest,
        CommTst,
        DrProp,
        DrForce,
        ListenIn
    }
    #endregion

    /// <summary>
    /// Unknown to Disabled take 0 to 3, and the explicit 4 to 9 continue the sequence, so each of
    /// the ten members has its own value.
    /// </summary>
    public enum InputStateStatusEnum
    {
        Unknown,
        Active,
        Inactive,
        Disabled,
        // members the Galaxy server component (109) names
        OK = 4,
        ALARM = 5,
        NormalInactive = 6,
        NormalActive = 7,
        Closed = 8,
        Open = 9,
    }
}
