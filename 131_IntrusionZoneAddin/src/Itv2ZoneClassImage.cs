/*
 * Picks which of eight icon and description keys represents an intrusion zone's current state. Two
 * parallel classes hold the same logic: the source variant reads DataObject and writes CurrentKey
 * through base properties, and the image variant uses the protected _dataObject and _currentKey
 * fields. Both turn the core data object into an Itv2ZoneLite and then test its statuses in a
 * fixed priority order. The private key enum numbers 1 to 7 line up with positions 1 to 7 of both
 * key arrays. Position 0, the standard icon, is the value chosen when there is no data object.
 */
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core;
using JALBERIO.Unified.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;

namespace IntrusionZoneAddin
{
    /// <summary>
    /// Variant that works through the DataObject and CurrentKey properties. The parameterless
    /// constructor passes null as the data object.
    /// </summary>
    public class Itv2ZoneClassImageSource : StateImageSourceBase
    {
        protected override string ClassImageTypeName
        {
            get { return typeof(Itv2ZoneClassImage).FullName; }
        }

        public override string[] StateImageKeys
        {
            // Builds a new array on every get. The order must stay in step with the key enum and
            // with StateImageDescriptionKeys.
            get { return new[] { "_4232_Zone", "_4234_AlarmPoint_Inactive", "_4232_Zone_Bypass", "_4232_Zone_Tamper", "_4232_Zone_Alarm", "_4232_Zone_Open", "_4232_Zone_ErrorFault", "_4232_Zone_Disabled" }; }
        }

        public Itv2ZoneClassImageSource() : this(null)
        {
        }

        public Itv2ZoneClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            // Parallel to StateImageKeys position by position: entry 0 is the standard state and
            // entries 1 to 7 match the enum values.
            StateImageDescriptionKeys = new[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "ITV2_ZONE_STATUS_INACTIVE", "ITV2_ZONE_BYPASS_STATUS_BYPASS", "ITV2_ZONE_TAMPER_STATUS_TAMPER", "ITV2_ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM", "ITV2_ZONE_OPEN_CLOSE_STATUS_OPEN", "ITV2_ZONE_FAULT_STATUS_FAULT", "ITV2_ZONE_DISABLED" };
        }

        public override void LoadCustomImage()
        {
            // With no data object the key falls back to 0, the standard zone icon.
            if (DataObject != null)
            {
                // If the lookup does not yield an Itv2ZoneLite, CurrentKey keeps whatever value it
                // already had.
                if (GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) is Itv2ZoneLite itv2ZoneLite)
                {
                    // The first matching test wins, so priority is disabled, bypassed, alarm,
                    // open, tamper, fault, then inactive. For example, an enabled zone that is
                    // both in alarm and open gets 4 (alarm), while a disabled zone gets 7 whatever
                    // its other statuses are.
                    if (!itv2ZoneLite.Enabled)
                        CurrentKey = (int)key.ZONE_DISABLED;
                    else if (itv2ZoneLite.BypassStatus == ZoneBypassStatusLiteEnum.Bypassed)
                        CurrentKey = (int)key.ZONE_BYPASS_STATUS_BYPASS;
                    else if (itv2ZoneLite.AlarmStatus == ZoneAlarmStatusLiteEnum.Alarm)
                        CurrentKey = (int)key.ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM;
                    else if (itv2ZoneLite.OpenCloseStatus == ZoneOpenCloseStatusLiteEnum.Open)
                        CurrentKey = (int)key.ZONE_OPEN_CLOSE_STATUS_OPEN;
                    else if (itv2ZoneLite.TamperStatus == ZoneTamperStatusLiteEnum.Tamper)
                        CurrentKey = (int)key.ZONE_TAMPER_STATUS_TAMPER;
                    else if (itv2ZoneLite.FaultStatus == ZoneFaultStatusLiteEnum.Fault)
                        CurrentKey = (int)key.ZONE_FAULT_STATUS_FAULT;
                    else
                        CurrentKey = (int)key.ZONE_STATUS_INACTIVE;
                }
            }
            else
            {
                CurrentKey = 0;
            }
        }

        /// <summary>
        /// Numbering starts at 1 because index 0 is kept for the standard icon; each later member
        /// takes the next value, up to ZONE_DISABLED = 7.
        /// </summary>
        private enum key
        {
            ZONE_STATUS_INACTIVE = 1,
            ZONE_BYPASS_STATUS_BYPASS,
            ZONE_TAMPER_STATUS_TAMPER,
            ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM,
            ZONE_OPEN_CLOSE_STATUS_OPEN,
            ZONE_FAULT_STATUS_FAULT,
            ZONE_DISABLED
        }
    }

    /// <summary>
    /// Same mapping as the source variant but through the _dataObject and _currentKey fields. Both
    /// its arrays must match the source class entry for entry.
    /// </summary>
    public class Itv2ZoneClassImage : StateImageBase
    {
        public Itv2ZoneClassImage()
        {
            StateImageKeys = new[] { "_4232_Zone", "_4234_AlarmPoint_Inactive", "_4232_Zone_Bypass", "_4232_Zone_Tamper", "_4232_Zone_Alarm", "_4232_Zone_Open", "_4232_Zone_ErrorFault", "_4232_Zone_Disabled" };
            StateImageDescriptionKeys = new[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "ITV2_ZONE_STATUS_INACTIVE", "ITV2_ZONE_BYPASS_STATUS_BYPASS", "ITV2_ZONE_TAMPER_STATUS_TAMPER", "ITV2_ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM", "ITV2_ZONE_OPEN_CLOSE_STATUS_OPEN", "ITV2_ZONE_FAULT_STATUS_FAULT", "ITV2_ZONE_DISABLED" };
        }

        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                // A non-matching lite object leaves _currentKey unchanged, just as in the source
                // variant.
                if (GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) is Itv2ZoneLite itv2ZoneLite)
                {
                    // The priority order here must match the source variant's, or the two would
                    // show different icons for the same zone.
                    if (!itv2ZoneLite.Enabled)
                        _currentKey = (int)key.ZONE_DISABLED;
                    else if (itv2ZoneLite.BypassStatus == ZoneBypassStatusLiteEnum.Bypassed)
                        _currentKey = (int)key.ZONE_BYPASS_STATUS_BYPASS;
                    else if (itv2ZoneLite.AlarmStatus == ZoneAlarmStatusLiteEnum.Alarm)
                        _currentKey = (int)key.ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM;
                    else if (itv2ZoneLite.OpenCloseStatus == ZoneOpenCloseStatusLiteEnum.Open)
                        _currentKey = (int)key.ZONE_OPEN_CLOSE_STATUS_OPEN;
                    else if (itv2ZoneLite.TamperStatus == ZoneTamperStatusLiteEnum.Tamper)
                        _currentKey = (int)key.ZONE_TAMPER_STATUS_TAMPER;
                    else if (itv2ZoneLite.FaultStatus == ZoneFaultStatusLiteEnum.Fault)
                        _currentKey = (int)key.ZONE_FAULT_STATUS_FAULT;
                    else
                        _currentKey = (int)key.ZONE_STATUS_INACTIVE;
                }
            }
            else
            {
                _currentKey = 0;
            }
        }

        private enum key
        {
            ZONE_STATUS_INACTIVE = 1,
            ZONE_BYPASS_STATUS_BYPASS,
            ZONE_TAMPER_STATUS_TAMPER,
            ZONE_IN_ALARM_STATUS_ZONE_IN_ALARM,
            ZONE_OPEN_CLOSE_STATUS_OPEN,
            ZONE_FAULT_STATUS_FAULT,
            ZONE_DISABLED
        }
    }
}
