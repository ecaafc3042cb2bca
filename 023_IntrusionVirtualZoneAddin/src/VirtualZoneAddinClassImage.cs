/*
 * Chooses a state icon key for a virtual zone. The constructor fills the base class's image and
 * description key lists, and LoadCustomImage converts the data object to its lite form and sets
 * _currentKey from the zone's enabled flag and open/close status.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.MiscControls;

namespace IntrusionVirtualZoneAddin
{
    public class VirtualZoneAddinClassImage : StateImageBase
    {        
        /// <summary>
        /// Values 1 to 3 are stored in _currentKey; 0, used when no data object is set, has no
        /// member here.
        /// </summary>
        private enum key : int
        {
            ZONE_STATUS_INACTIVE = 1,
            ZONE_OPEN_CLOSE_STATUS_OPEN = 2,
            ZONE_DISABLED = 3,
        };

        public VirtualZoneAddinClassImage()
        {
            // Both arrays hold three entries in the same order as the enum members.
            StateImageKeys = new string [] { "_4232_Zone", "_4232_Zone_Open", "_4232_Zone_Disabled"};
            StateImageDescriptionKeys = new string [] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "ITV2_ZONE_OPEN_CLOSE_STATUS_OPEN", "ITV2_ZONE_DISABLED"};
        }

        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                Itv2VirtualZoneLite virtualZoneLite = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as Itv2VirtualZoneLite;
                // If the lite object is not an Itv2VirtualZoneLite, _currentKey keeps its earlier
                // value.
                if (virtualZoneLite != null)
                {
                    // Enabled is checked first, so a disabled zone gets the disabled key even
                    // while open.
                    if (!virtualZoneLite.Enabled)
                    {
                        _currentKey = (int)key.ZONE_DISABLED;
                    }
                    else
                    {
                        if (virtualZoneLite.OpenCloseStatus == ZoneOpenCloseStatusLiteEnum.Open)
                        {
                            _currentKey = (int)key.ZONE_OPEN_CLOSE_STATUS_OPEN;
                        }
                        else
                        {
                            _currentKey = (int)key.ZONE_STATUS_INACTIVE;
                        }
                    }
                }
            }
            else
            {
                _currentKey = 0;
            }

        }
    }
}
