/*
 * Chooses which of three health images a StateImageBase shows for an OtisEsLite. The constructor
 * fills parallel image and description key arrays, and LoadCustomImage maps the object's
 * HealthStatus to an index into them through the private enum.
 */
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Misc;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ElevatorAddin
{
    public class ServerHealthImage : StateImageBase
    {
        public ServerHealthImage() : base()
        {
            // Position matters: index 0 is unknown, 1 normal, 2 alert, matching the enum values;
            // each description key sits at the same index as its image.
            StateImageKeys = new[] { "4606-ElevatorHealth-Unknown", "4606-ElevatorHealth-Normal", "4606-ElevatorHealth-Alert" };
            StateImageDescriptionKeys = new[] { "HealthImageState_Unknown", "HealthImageState_Normal", "HealthImageState_DeviceAlert" };
        }

        public override void LoadCustomImage()
        {
            // With no data object, or one that is not an OtisEsLite, _currentKey keeps its
            // previous value.
            if (_dataObject == null)
            {
                return;
            }

            OtisEsLite otisEsLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as OtisEsLite;
            if (otisEsLite == null)
            {
                return;
            }

            // DeviceAlert maps to 2, which selects "4606-ElevatorHealth-Alert". Any other status
            // leaves _currentKey unchanged.
            switch (otisEsLite.HealthStatus)
            {
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.HealthUnknown: _currentKey = (int)key.ServerHealthUnknown; break;
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.Normal: _currentKey = (int)key.ServerHealthNormal; break;
                case JALBERIO.Unified.Client.Core.Misc.HealthStates.DeviceAlert: _currentKey = (int)key.ServerHealthDeviceAlert; break;
            }
        }

        /// <summary>
        /// The member order yields 0, 1, 2 and must stay aligned with the key arrays.
        /// </summary>
        private enum key
        {
            ServerHealthUnknown,
            ServerHealthNormal,
            ServerHealthDeviceAlert
        }
    }
}
