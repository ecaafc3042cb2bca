/*
 * Picks which state image a zone shows in grids and trees. The constructor fills two parallel
 * arrays, one of image keys and one of description keys. LoadCustomImage then sets _currentKey to
 * an index into both arrays, based on the zone's lite object. Index 0 is the plain zone image and
 * is used when no data object is set; indexes 1 to 7 match the key enum. The zone's supervision
 * status picks the image first, and an alarm status then replaces it.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// The image used in grids and trees to identify this type
    /// </summary>
    public class GalaxyZoneAddinClassImage : StateImageBase
    {
        /// <summary>
        /// The image key values.
        /// </summary>
        private enum key
        {
            /// <summary>
            /// Each value is an index into both arrays set in the constructor, so index 0 is left
            /// for the plain zone image.
            /// </summary>
            ZONE_STATUS_INACTIVE = 1,
            ZONE_BYPASS_STATUS_BYPASS = 2,
            ZONE_TAMPER_STATUS_TAMPER = 3,
            ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM = 4,
            ZONE_OPEN_CLOSE_STATUS_OPEN = 5,
            ZONE_FAULT_STATUS_FAULT = 6,
            ZONE_DISABLED = 7,
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GalaxyZoneAddinClassImage()
        {
            // Entry n is the image for key value n, so inserting or reordering an entry moves
            // every state to a different picture.
            StateImageKeys = new[]
            {
                "_4232_Zone",
                "_4234_AlarmPoint_Inactive",
                "_4232_Zone_Bypass",
                "_4232_Zone_Tamper",
                "_4232_Zone_Alarm",
                "_4232_Zone_Open",
                "_4232_Zone_ErrorFault",
                "_4232_Zone_Disabled"
            };

            // Runs parallel to StateImageKeys, with one description key per image at the same
            // index; both arrays hold eight entries.
            StateImageDescriptionKeys = new[]
            {
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                "Galaxy_ZONE_STATUS_INACTIVE",
                "Galaxy_ZONE_BYPASS_STATUS_BYPASS",
                "Galaxy_ZONE_TAMPER_STATUS_TAMPER",
                "Galaxy_ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM",
                "Galaxy_ZONE_OPEN_CLOSE_STATUS_OPEN",
                "Galaxy_ZONE_FAULT_STATUS_FAULT",
                "Galaxy_ZONE_DISABLED"
            };
        }

        /// <summary>
        /// Loads the appropriate image according to Zone state
        /// </summary>
        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                // The lite object carries the supervision and alarm status; if the cast yields
                // null, _currentKey keeps the value it already had.
                var zoneLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as GalaxyZoneLite;
                if (zoneLite != null)
                {
                    // Only one supervision status is applied, checked in this order, and a status
                    // matching none of these branches leaves _currentKey unchanged.
                    if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.Bypass)
                    {
                        _currentKey = (int)key.ZONE_BYPASS_STATUS_BYPASS;
                    }
                    else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.OpenLoop)
                    {
                        _currentKey = (int)key.ZONE_OPEN_CLOSE_STATUS_OPEN;
                    }
                    else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.Tamper)
                    {
                        _currentKey = (int)key.ZONE_TAMPER_STATUS_TAMPER;
                    }
                    else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.ZoneSupervisionFail ||
                                zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.ZoneFaulted ||
                                zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.ZoneFaulted)
                    {
                        _currentKey = (int)key.ZONE_FAULT_STATUS_FAULT;
                    }
                    else if (zoneLite.GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatus.Suspended)
                    {
                        _currentKey = (int)key.ZONE_STATUS_INACTIVE;
                    }
                    // Alarm is checked after the supervision chain and overrides it: a zone in
                    // Tamper that is also in Alarm ends with key 4, the "_4232_Zone_Alarm" image.
                    if (zoneLite.AlarmStatus == ZoneAlarmStatus.Alarm)
                    {
                        _currentKey = (int)key.ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM;
                    }
                }
            }
            else
            {
                // With no data object, index 0 selects the plain zone image.
                _currentKey = 0;
            }
        }
    }
}
