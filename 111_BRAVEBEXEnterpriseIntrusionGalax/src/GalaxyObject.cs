/*
 * Declares two data-contract enums for an input, one of circuit states and one of supervision
 * states. Both are numbered contiguously from 0, which is Unknown.
 */
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// There is no [Flags] attribute: OR-ing Masked (7) and Faulted (8) gives 15, which is no
    /// member, so a value holds one state at a time.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum GalaxyInputHardwareStatus
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Closed = 1,
        [EnumMember]
        Open = 2,
        [EnumMember]
        ShortCircuit = 3,
        [EnumMember]
        OpenCircuit = 4,
        [EnumMember]
        LowResistance = 5,
        [EnumMember]
        HighResistance = 6,
        [EnumMember]
        Masked = 7,
        [EnumMember]
        Faulted = 8
    }

    /// <summary>
    /// SoakTestAndOmitted (12) is its own code, not SoakTest (6) plus a bit.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects")]
    public enum GalaxyInputSupervisionStatus
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        ZoneMasked = 1,
        [EnumMember]
        ZoneFaulted = 2,
        [EnumMember]
        ZoneSupervisionFail = 3,
        [EnumMember]
        Bypass = 4,
        [EnumMember]
        Suspended = 5,
        [EnumMember]
        SoakTest = 6,
        [EnumMember]
        Reset = 7,
        [EnumMember]
        ClosedLoop = 8,
        [EnumMember]
        OpenLoop = 9,
        [EnumMember]
        Trouble = 10,
        [EnumMember]
        Tamper = 11,
        [EnumMember]
        SoakTestAndOmitted = 12
    }
}
