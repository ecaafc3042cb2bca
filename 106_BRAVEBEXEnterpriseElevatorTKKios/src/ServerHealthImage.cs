/*
 * Picks the kiosk health icon. LoadCustomImage converts the inherited _dataObject to the kiosk
 * lite object and maps its HealthStatus to an index into the image and description key arrays set
 * in the constructor.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public class ServerHealthImage : StateImageBase
    {
        /// <summary>
        /// The member order gives values 0, 1 and 2, matching the positions in both key arrays, so
        /// reordering either one breaks the mapping.
        /// </summary>
        private enum key
        {
            DecHealthUnknown,
            DecHealthNormal,
            DecHealthDeviceAlert
        }

        public ServerHealthImage()
        {
            StateImageKeys = new string[3]
            {
                "4611-ElevatorKioskHealth-Unknown",
                "4611-ElevatorKioskHealth-Normal",
                "4611-ElevatorKioskHealth-Alert"
            };
            StateImageDescriptionKeys = new string[3]
            {
                "HealthImageState_Unknown",
                "HealthImageState_Normal",
                "HealthImageState_DeviceAlert"
            };
        }

        public override void LoadCustomImage()
        {
            // With no data object or no kiosk conversion, _currentKey is left as it was.
            if (_dataObject == null)
            {
                return;
            }
            BelreRenESKioskLite belreRenESKioskLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as BelreRenESKioskLite;
            if (belreRenESKioskLite == null)
            {
                return;
            }
            // A HealthStatus other than these three cases also leaves _currentKey unchanged.
            switch (belreRenESKioskLite.HealthStatus)
            {
                case HealthStates.Unknown:
                    _currentKey = (int)key.DecHealthUnknown;
                    break;
                case HealthStates.Healthy:
                    _currentKey = (int)key.DecHealthNormal;
                    break;
                case HealthStates.DeviceAlert:
                    _currentKey = (int)key.DecHealthDeviceAlert;
                    break;
            }
        }
    }
}
