using TORLEVO.Enterprise.Client.Core.Misc;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// ElevatorCCUREType class used to specify Access control panel data transfer object full name to identify type of device.
    /// </summary>
    public class BelreRenLiteType
    {
        /// <summary>
        /// Specifies Elevator Cardreader controller data transfer object full name.
        /// </summary>
        public static string ElevatorTypeFullName
        {
            // These full names are compared as plain strings with the data transfer objects' type
            // names, so any rename on that side must be copied here character for character.
            get
            {
                // Identifies elevator card reader controller objects by their full type name.
                return "BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelES";
            }
        }

        /// <summary>
        /// Specifies Elevator Landing data transfer object full name.
        /// </summary>
        public static string LandingTypeFullName
        {
            get
            {
                // Identifies landing objects by their full type name.
                return "BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor";
            }
        }
        /// <summary>
        /// Specifies Elevator Kiosk data transfer object full name.
        /// </summary>
        public static string KioskTypeFullName
        {
            get
            {
                // Identifies kiosk objects by their full type name.
                return "BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelKiosk";
            }
        }
        /// <summary>
        /// Specifies Default Landing Matrix data transfer object full name.
        /// </summary>
        public static string DlmTypeFullName
        {
            get
            {
                // Identifies default landing matrix objects by their full type name.
                return "BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelDefaultLandingMatrix";
            }
        }

        /// <summary>
        /// Specifies Clearance Landing Matrix data transfer object full name.
        /// </summary>
        public static string ClmTypeFullName
        {
            get
            {
                // Also used as the default type by the clearance landing matrix lite constructors,
                // so changing it changes which DSO those constructors bind to.
                return "BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelClearanceLandingMatrix";
            }
        }

        /// <summary>
        /// Specifies Elevator user Direct call data transfer object full name.
        /// </summary>
        public static string UserTypeFullName
        {
            get
            {
                // The direct call type lives under the TKCCURE prefix, not LanlaVel like
                // the device types above.
                return "BRAVEBEX.Enterprise.Objects.LanlaVel.TKCCUREElevatorDirectCall";
            }
        }

        /// <summary>
        /// Specifies Elevator Register call data transfer object full name.
        /// </summary>
        public static string RegisterCallFullName
        {
            get
            {
                // The register call type also uses the TKCCURE prefix.
                return "BRAVEBEX.Enterprise.Objects.LanlaVel.TKCCUREElevatorRegistercall";
            }
        }       
    }
}
