using System.Security.Cryptography;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.OTISObjects;
using LanneDex.CrossFire.Common.Shared;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    /// <summary>
    /// Unknown is first, so a new state starts as Unknown.
    /// </summary>
    public enum OTISESMonitorState
    {
        Unknown,
        Online,
        Offline
    }

    public enum FloorStatus
    {
        Normal,
        Secure,
        Unsecure
    }
    public enum DECState
    {
        Unknown,
        Online,
        Offline
    }

    /// <summary>
    /// SIDE_NONE is 0, so a default or unset side reads as unassigned rather than FRONT.
    /// </summary>
    public enum DOP_SIDE
    {
        /// <summary>
        /// Unassigned side
        /// </summary>
        SIDE_NONE = 0,
        /// <summary>
        /// F - Front
        /// </summary>
        FRONT = 1,
        /// <summary>
        /// R - Rear
        /// </summary>
        REAR = 2,
    };

    /// <summary>
    /// There is no zero member, so a default value matches neither Multicast nor Unicast.
    /// </summary>
    public enum HeartBeatType
    {
        Multicast = 1,
        Unicast = 2,
    }

    /// <summary>
    /// Entries of the ICD-version list of the heartbeat-configuration editor (072), numbered from 1
    /// in list order (the editor selects position key - 1).
    /// </summary>
    public enum ICDVersion
    {
        ICD_1_D = 1,
        ICD_2_D = 2,
        ICD_2_2D = 3,
        ICD_3_D = 4,
        ICD_3_1D = 5,
    }

    public struct ICDVersions
    {
        public const double VERSION_1 = 1.0;
        public const double VERSION_2 = 2.0;
        public const double VERSION_3 = 3.0;

        /// <summary>
        /// As doubles, 2.2 orders between VERSION_2 and VERSION_3 when compared.
        /// </summary>
        public const double VERSION_2_DOT_2 = 2.2;
        public const double VERSION_3_DOT_1 = 3.1;
    }
}
