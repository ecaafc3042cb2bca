/*
 * Picks which icon the image manager shows for a kiosk data object, based on its communication
 * status. The constructor fills two parallel arrays: image keys and description keys.
 * LoadCustomImage converts the data object to its lite form and stores an index into those arrays
 * in _currentKey. Index 0 is the plain kiosk icon, and indexes 1 to 3 are the online, offline and
 * unknown variants.
 */
namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    using TORLEVO.Enterprise.Client.Core.Objects;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

    /// <summary>
    /// ClassImage implementation for GUI Image Manager
    /// </summary>
    public class ClassImage : StateImageBase
    {
        /// <summary>
        /// Values are positions in the constructor's two arrays. For example, 1 selects
        /// "4610-ElevatorKiosk-Online" together with the Online description.
        /// </summary>
        private enum key
        {
            ONLINE_STATUS_ONLINE = 1,
            ONLINE_STATUS_OFFLINE = 2,
            ONLINE_STATUS_UNKNOWN = 3
        }

        public ClassImage()
        {
            // Keep this order in step with the description array and the enum above, because both
            // are read by the same index.
            base.StateImageKeys = new[] { 
                "4610-ElevatorKiosk", 
                "4610-ElevatorKiosk-Online", 
                "4610-ElevatorKiosk-Offline", 
                "4610-ElevatorKiosk-Unknown" 
            };

            base.StateImageDescriptionKeys = new[] {
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", 
                CommunicationStateEnum.Online.ToString(), 
                CommunicationStateEnum.Offline.ToString(),
                CommunicationStateEnum.Unknown.ToString() 
            };
        }

        /// <summary>
        /// Load Custom Image based on BelreRenESKiosk.CommunicationStatus
        /// </summary>
        public override void LoadCustomImage()
        {
            // With no data object, _currentKey keeps whatever value it already had.
            if (_dataObject != null)
            {
                // Cast the CoreDso to LiteBase using GUI
                BelreRenESKioskLite liteObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as BelreRenESKioskLite;

                if (liteObject != null)
                {
                    // Get the current channelState
                    if (liteObject.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_ONLINE;
                    }
                    else if (liteObject.CommunicationStatus == CommunicationStateEnum.Offline)
                    {
                        _currentKey = (int)key.ONLINE_STATUS_OFFLINE;
                    }
                    else if (liteObject.CommunicationStatus == CommunicationStateEnum.Unknown)
                    {
                        // Any status other than these three leaves _currentKey unchanged rather
                        // than resetting it.
                        _currentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                    }
                }
                else
                {
                    // An object that is not the kiosk lite type falls back to index 0, the plain
                    // kiosk icon.
                    _currentKey = 0;
                }
            }
        }
    }
}
