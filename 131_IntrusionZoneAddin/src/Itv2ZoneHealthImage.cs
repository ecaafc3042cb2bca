/*
 * Chooses one of four health icons for a zone from its HealthStatus. The key enum values 0 to 3
 * line up with the positions of StateImageKeys and StateImageDescriptionKeys.
 */
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;

namespace IntrusionZoneAddin
{
    public class Itv2ZoneHealthImage : StateImageBase
    {
        private enum key
        {
            ZoneHealthUnknown = 0,
            ZoneHealthAtRisk,
            ZoneHealthNormal,
            ZoneHealthDeviceAlert
        }

        public Itv2ZoneHealthImage()
        {
            StateImageKeys = new[] { "_ZoneHealth_Unknown", "_ZoneHealth_AtRisk", "_ZoneHealth_Normal", "_ZoneHealth_DeviceAlert" };
            StateImageDescriptionKeys = new[] { "HealthImageState_Unknown", "HealthImageState_AtRisk", "HealthImageState_Normal", "HealthImageState_DeviceAlert" };
        }

        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                if (GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) is Itv2ZoneLite itv2ZoneLite)
                {
                    // Warning maps to AtRisk (1) and Normal maps to 2. Critical, and any state not
                    // listed, leaves _currentKey at its earlier value.
                    switch (itv2ZoneLite.HealthStatus)
                    {
                        case HealthStates.Unknown:
                            _currentKey = (int)key.ZoneHealthUnknown;
                            break;
                        case HealthStates.Normal:
                            _currentKey = (int)key.ZoneHealthNormal;
                            break;
                        case HealthStates.Warning:
                            _currentKey = (int)key.ZoneHealthAtRisk;
                            break;
                        case HealthStates.DeviceAlert:
                            _currentKey = (int)key.ZoneHealthDeviceAlert;
                            break;
                        case HealthStates.Critical:
                            break;
                    }
                }
            }
            else
            {
                // Without a data object the key becomes 0, the same index as Unknown.
                _currentKey = 0;
            }
        }
    }
}
