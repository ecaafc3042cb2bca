using System.Windows;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    /// <summary>
    /// Chooses a health icon for an elevator unit from the device health status.
    /// </summary>
    public class ServerHealthImage : StateImageBase
    {
        /// <summary>
        /// Each value matches the position of its image name in the base constructor's list, e.g. 2
        /// is "4606-ElevatorHealth-Alert".
        /// </summary>
        private enum key
        {
            ServerHealthUnknown = 0,
            ServerHealthNormal = 1,
            ServerHealthDeviceAlert = 2
        };

        /// <summary>
        /// initializes the main keys for which the sate images are to be made visible
        /// </summary>
        public ServerHealthImage()
            : base(new[]
                {
                    "4606-ElevatorHealth-Unknown",
                    "4606-ElevatorHealth-Normal",
                    "4606-ElevatorHealth-Alert",                    
                }
            )
        {
            // Kept in the same order as the image names above.
            StateImageDescriptionKeys = new[]
            {
                "HealthImageState_Unknown",
                "HealthImageState_Normal",
                "HealthImageState_DeviceAlert",
            };
        }

        /// <summary>
        /// decides on which key the state images are to be changed...
        /// here it got the Lite objects , from its parent class, dont bother about that file, they are common for all
        /// </summary>
        public override void LoadCustomImage()
        {
            // With no data object, or one that is not an BelreRenESLite, the current key is left as
            // it was.
            if (_dataObject == null)
            {
                return;
            }

            BelreRenESLite esl = TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as BelreRenESLite;
            if (esl == null)
            {
                return;
            }

            HealthStates healthState = esl.HealthStatus;
            // Any other health state leaves the previous key in place.
            switch (healthState)
            {
                case HealthStates.DEVICE_ERROR:
                    _currentKey = ((int)key.ServerHealthDeviceAlert);
                    break;
                case HealthStates.NORMAL:
                    _currentKey = ((int)key.ServerHealthNormal);
                    break;
                case HealthStates.UNKNOWN:
                    _currentKey = ((int)key.ServerHealthUnknown);
                    break;
            }
        }
    }
}
