using JALBERIO.Unified.Client.Core.MiscControls;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    /// <summary>
    /// No image keys are set and no custom images are loaded, so all images come from
    /// StateImageBase.
    /// </summary>
    public class ServerHealthImage : StateImageBase
    {
        private enum key : int
        {
            ServerHealthUnknown = 0,
            ServerHealthAtRisk = 1,
            ServerHealthNormal = 2,
            ServerHealthDeviceAlert = 3
        }

        public ServerHealthImage()
        {
        }

        /// <summary>
        /// Used to load custom images.  Default behavior is to do nothing.  Override this base 
        /// method to load them.
        /// </summary>
        public override void LoadCustomImage()
        {
        }
    }
}
