/*
 * Picks one of four zone-health images and descriptions for a zone. The constructor fills two
 * parallel key arrays, and LoadCustomImage sets _currentKey to the index matching the zone's
 * health status, read from the lite object derived from _dataObject.
 */
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;

namespace ZoneAddIn
{   
    public class DSCZoneHealthImage : StateImageBase
    {
        /// <summary>
        /// Each value is an index into both key arrays, so its order must match the array order.
        /// </summary>
        private enum key
        {
            ZoneHealthUnknown = 0,
            ZoneHealthAtRisk = 1,
            ZoneHealthNormal = 2,
            ZoneHealthDeviceAlert = 3
        }

        public DSCZoneHealthImage()
            : base()
        {
            // Both arrays are read at _currentKey, so reordering one without the other pairs an
            // image with the wrong description.
            StateImageKeys = new string[] { "_ZoneHealth_Unknown",
                                            "_ZoneHealth_AtRisk",
                                            "_ZoneHealth_Normal",
                                            "_ZoneHealth_DeviceAlert"};

            StateImageDescriptionKeys = new string[] { "HealthImageState_Unknown",
                                                       "HealthImageState_AtRisk",
                                                       "HealthImageState_Normal",
                                                       "HealthImageState_DeviceAlert"};
        }
                
        public override void LoadCustomImage()
        {
            // With no data object the image falls back to Unknown.
            if (_dataObject == null)
            {
                _currentKey = (int)key.ZoneHealthUnknown;
                return;
            }
            ZoneLite teamLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as ZoneLite;
            // If no ZoneLite is obtained, _currentKey keeps its previous value.
            if (teamLite == null)
                return;

            switch (teamLite.HealthStatus)
            {
                case HealthStates.Normal:
                    _currentKey = (int)key.ZoneHealthNormal;
                    break;
                case HealthStates.Unknown:
                    _currentKey = (int)key.ZoneHealthUnknown;
                    break;
                case HealthStates.AtRisk:
                    _currentKey = (int)key.ZoneHealthAtRisk;
                    break;
                case HealthStates.deviceAlert:
                    _currentKey = (int)key.ZoneHealthDeviceAlert;
                    break;
                // Statuses not listed also leave _currentKey unchanged.
                default:
                    break;
            }
        }
    }
}
