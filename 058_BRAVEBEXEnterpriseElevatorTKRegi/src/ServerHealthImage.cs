/*
 * A state-image control whose LoadCustomImage override does nothing, holding a private enum that
 * names four server health states.
 */
using Core = JALBERIO.Unified.Client.Core;

namespace BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin
{
    public class ServerHealthImage : Core.MiscControls.StateImageBase
    {
        public ServerHealthImage()
        {
        }

        public override void LoadCustomImage()
        {
        }

        private enum key
        {
            ServerHealthUnknown,
            ServerHealthAtRisk,
            ServerHealthNormal,
            ServerHealthDeviceAlert
        }
    }
}
