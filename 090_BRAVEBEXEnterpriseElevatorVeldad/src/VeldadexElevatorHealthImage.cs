/*
 * Chooses one of three state images for an elevator from its communication status. The constructor
 * fills the image and description key arrays in the same order as the key enum, so _currentKey
 * indexes both arrays. LoadCustomImage converts the data object to an ElevatorLite and sets
 * _currentKey from its status.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.ElevatorAddin
{
    /// <summary>
    /// Health image of a VELDADEX elevator system (the "HealthImage" verb of ElevatorLite): normal while the
    /// primary ELI link is online, alert when it is offline, unknown otherwise.
    /// </summary>
    public class VeldadexElevatorHealthImage : StateImageBase
    {
        /// <summary>
        /// Each value is an index into both key arrays; reordering the enum or either array breaks
        /// the match between state, image and description.
        /// </summary>
        private enum key
        {
            ElevatorHealthUnknown = 0,
            ElevatorHealthNormal = 1,
            ElevatorHealthDeviceAlert = 2
        };

        public VeldadexElevatorHealthImage()
        {
            StateImageKeys = new[] { "4606-ElevatorHealth-Unknown", "4606-ElevatorHealth-Normal", "4606-ElevatorHealth-Alert" };
            StateImageDescriptionKeys = new[] { "HealthImageState_Unknown", "HealthImageState_Normal", "HealthImageState_DeviceAlert" };
        }

        public override void LoadCustomImage()
        {
            // With no data object, or one that does not convert to an ElevatorLite, lite stays
            // null.
            var elevatorLite = _dataObject == null ? null : GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as ElevatorLite;
            if (elevatorLite == null)
            {
                // Returning here leaves _currentKey at whatever value it already held.
                return;
            }

            switch (elevatorLite.CommunicationStatus)
            {
                case CommunicationStateEnum.Online:
                    _currentKey = (int)key.ElevatorHealthNormal;
                    break;
                case CommunicationStateEnum.Offline:
                    _currentKey = (int)key.ElevatorHealthDeviceAlert;
                    break;
                // Any status other than Online or Offline shows the unknown image, at index 0.
                default:
                    _currentKey = (int)key.ElevatorHealthUnknown;
                    break;
            }
        }
    }
}
