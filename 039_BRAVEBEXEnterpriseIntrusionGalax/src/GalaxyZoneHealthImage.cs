/*
 * Chooses a health icon for a zone shown in grids. The constructor sets image keys and description
 * keys in matching order. LoadCustomImage maps the HealthStatus of the zone's lite object to an
 * index into both arrays.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// The image used in grids
    /// </summary>
    public class GalaxyZoneHealthImage : StateImageBase
    {
        /// <summary>
        /// Values are indexes into both arrays below, so they follow array order, not severity:
        /// AtRisk sits between Unknown and Normal.
        /// </summary>
        private enum key
        {
            ZoneHealthUnknown = 0,  //non sorted ordering
            ZoneHealthAtRisk = 1,
            ZoneHealthNormal = 2,
            ZoneHealthDeviceAlert = 3
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public GalaxyZoneHealthImage()
        {
            StateImageKeys = new[]
            {
                "_ZoneHealth_Unknown",
                "_ZoneHealth_AtRisk",
                "_ZoneHealth_Normal",
                "_ZoneHealth_DeviceAlert"
            };

            StateImageDescriptionKeys = new[]
            {
                "HealthImageState_Unknown",
                "HealthImageState_AtRisk",
                "HealthImageState_Normal",
                "HealthImageState_DeviceAlert"
            };
        }

        /// <summary>
        /// Loads the appropriate image based on the database data
        /// </summary>
        public override void LoadCustomImage()
        {
            // Without a data object the Unknown image, index 0, is shown.
            if (null == _dataObject) { _currentKey = (int)key.ZoneHealthUnknown; return; } //set default	

            var zoneLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as GalaxyZoneLite;
            // If the lite lookup fails, the key from an earlier load stays in place.
            if (null == zoneLite) return;

            // A HealthStatus with no case here also leaves _currentKey unchanged.
            switch (zoneLite.HealthStatus)
            {
                case HealthStates.Unknown:
                    _currentKey = (int)key.ZoneHealthUnknown;
                    break;

                case HealthStates.Normal:
                    _currentKey = (int)key.ZoneHealthNormal;
                    break;

                // Warning maps to the AtRisk image, index 1.
                case HealthStates.Warning:
                    _currentKey = (int)key.ZoneHealthAtRisk;
                    break;

                case HealthStates.DeviceAlert:
                    _currentKey = (int)key.ZoneHealthDeviceAlert;
                    break;
            }
        }
    }
}
