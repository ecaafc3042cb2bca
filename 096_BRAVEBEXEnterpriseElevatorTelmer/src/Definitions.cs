/*
 * Defines three small enums and a set of fixed type-name strings. The lite wrappers in this
 * namespace pass these strings to their base constructors: the landing matrix wrapper uses
 * DlmTypeFullName and the kiosk wrapper uses KioskTypeFullName. TelmerioActionLite turns stored
 * action ids into FloorStatus names, and TelmerioEsDopLite stores DOPDisconnectLock as an int.
 */
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    #region Enums
    public class Definitions
    {
        /// <summary>
        /// Values run 0, 1, 2. TelmerioEsDopLite stores the value as an int and reads Open back
        /// when nothing is stored, so Open is the default in practice, not Specific.
        /// </summary>
        public enum DOPDisconnectLock
        {
            Specific = 0,
            Open,
            Lock
        }

        public enum FloorSide
        {
            FRONT = 0,
            REAR,
            SIDE_NONE
        }

        // Status type
        public enum FloorStatus
        {
            /// <summary>
            /// TelmerioActionLite casts a stored ActionID to this enum and looks up the member name
            /// as a resource key, so 1 becomes "Secure". Renaming or reordering members changes
            /// which text is shown.
            /// </summary>
            Normal = 0,
            Secure,
            Unsecure
        }

    }
    #endregion

    public class TelmerioLiteType
    {
        #region Con::::DSO TYPES
        /// <summary>
        /// Each of these properties only returns a constant and has no setter, so callers cannot
        /// change the type a wrapper binds to through this class.
        /// </summary>
        public static string ElevatorTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREES"; }
        }

        public static string LandingTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREFloor"; }
        }

        public static string KioskTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREDOP"; }
        }

        public static string DlmTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREDefaultLandingMatrix"; }
        }

        public static string ClmTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREDOPClearanceLandingMatrix"; }
        }

        public static string UserTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREElevatorDirectCall"; }
        }
        #endregion
    }
}
