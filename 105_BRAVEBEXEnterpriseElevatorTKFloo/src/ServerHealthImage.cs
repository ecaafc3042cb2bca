namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    /// <summary>
    /// Sets no image keys, and LoadCustomImage leaves the current key untouched.
    /// </summary>
    public class ServerHealthImage : TORLEVO.Enterprise.Client.Core.MiscControls.StateImageBase
    {
        private enum key //must follow a zero based index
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
        /// This function will be called from base functions to load the custom image/state and its descriptions.
        /// </summary>
        public override void LoadCustomImage()
        {
        }
    }
}
