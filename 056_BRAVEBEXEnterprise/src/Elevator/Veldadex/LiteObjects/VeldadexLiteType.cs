using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    /// <summary>
    /// Class name constants for the Veldadex Peripheral Integration Full objects listed here as static values.
    /// </summary>
    public class VeldadexLiteType
    {
        /// <summary>
        /// The full type name of the VELDADEX elevator object.
        /// </summary>
        public static string ElevatorTypeFullName
        {
            // These strings must match the server-side full class names exactly, since lite
            // objects are constructed by name.
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREES";
            }
        }

        /// <summary>
        /// The name of the VELDADEX floor object.
        /// </summary>
        public static string LandingTypeFullName
        {
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREFloor";
            }
        }

        /// <summary>
        /// The name of the VELDADEX door operating panel object.
        /// </summary>
        public static string KioskTypeFullName
        {
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOP";
            }
        }

        /// <summary>
        /// The name of the VELDADEX car operating panel object.
        /// </summary>
        public static string CopTypeFullName
        {
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCURECOP";
            }
        }

        /// <summary>
        /// The name of the VELDADEX destination based security object.
        /// </summary>
        public static string RcgifTypeFullName
        {
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREElevatorDirectCall";
            }
        }

        /// <summary>
        /// The name of the default landing matrix object.
        /// </summary>
        public static string DlmTypeFullName
        {
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix";
            }
        }

        /// <summary>
        /// The name of global landing matrix object.
        /// </summary>
        public static string GlmTypeFullName
        {
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCcureGlobalLandingMatrix";
            }
        }

        /// <summary>
        /// The name of the DOP clearance landing matrix object.
        /// </summary>
        public static string DopClmTypeFullName
        {
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOPClearanceLandingMatrix";
            }
        }

        /// <summary>
        /// The name of the COP clearance landing matrix object.
        /// </summary>
        public static string CopClmTypeFullName
        {
            // The COP clearance matrix class name has no "COP" in it; DopClmTypeFullName is the
            // separate DOP one.
            get
            {
                return "BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREClearanceLandingMatrix";
            }
        }

    }
}
