/*
 * Wraps a Galaxy zone data object as a read-mostly client object. Every property reads a named
 * field through Read, which returns the supplied default for a null field and converts numeric
 * values to enum types. HealthStatus is derived from AlarmStatus alone. Only the two Send flags
 * can be written, and they go straight into the data object.
 */
using System;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Lightweight Galaxy zone, used by the Galaxy add-ins, like the sibling lites (GalaxyPartitionLite):
    /// it reads the server zone's (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Zone)
    /// values from the data object under the zone's property names. Unset values read as their defaults.
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true,
        AllowAssociations = true, DisplayAsFilterInHealthDashboard = true, SupportClassFoldersInDeviceList = true,
        EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public class GalaxyZoneLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Both constructors pass the zone type name to the base; this one has no data object.
        /// </summary>
        public GalaxyZoneLite()
            : base(Types.ZoneTypeFullName)
        {
        }

        public GalaxyZoneLite(CoreDSO dataObject)
            : base(dataObject, Types.ZoneTypeFullName)
        {
        }

        /// <summary>Nothing is persisted from this object; saving always succeeds.</summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>A zone's health follows its alarm state: Warning in alarm, Ok otherwise.</summary>
        public override HealthStates HealthStatus
        {
            // For example, an AlarmStatus of Alarm gives Warning, while a missing field reads as
            // Unknown and so gives Ok.
            get { return AlarmStatus == ZoneAlarmStatus.Alarm ? HealthStates.Warning : HealthStates.Ok; }
        }

        public virtual int ZoneNumber { get { return Read("ZoneNumber", 0); } }
        public virtual int DeviceID { get { return Read("DeviceID", 0); } }
        public virtual int BoardID { get { return Read("BoardID", 0); } }
        public virtual Guid DeviceGUID { get { return Read("DeviceGUID", Guid.Empty); } }
        /// <summary>
        /// The setter stores the raw bool under the same name that the getter reads back.
        /// </summary>
        public virtual bool SendToJournal { get { return Read("SendToJournal", false); } set { _dataObject["SendToJournal"] = value; } }
        public virtual bool SendToMonitorStation { get { return Read("SendToMonitorStation", false); } set { _dataObject["SendToMonitorStation"] = value; } }
        public virtual ZoneAlarmStatus AlarmStatus { get { return Read("AlarmStatus", ZoneAlarmStatus.Unknown); } }
        public virtual ZoneBypassStatusEnum BypassStatus { get { return Read("BypassStatus", ZoneBypassStatusEnum.Unknown); } }
        public virtual ZoneTamperStatusEnum TamperStatus { get { return Read("TamperStatus", ZoneTamperStatusEnum.Unknown); } }
        public virtual ZoneFaultStatusEnum FaultStatus { get { return Read("FaultStatus", ZoneFaultStatusEnum.Unknown); } }
        /// <summary>
        /// The property is named OpenCloseStatus, but it reads the "InputStateStatus" field.
        /// </summary>
        public virtual InputStateStatusEnum OpenCloseStatus { get { return Read("InputStateStatus", InputStateStatusEnum.Unknown); } }
        public virtual GalaxyInputHardwareStatus GalaxyInputHardwareStatus { get { return Read("GalaxyInputHardwareStatus", GalaxyInputHardwareStatus.Unknown); } }
        public virtual GalaxyInputSupervisionStatus GalaxyInputSupervisionStatus { get { return Read("GalaxyInputSupervisionStatus", GalaxyInputSupervisionStatus.Unknown); } }
        public virtual GalaxySecondaryDeviceModuleStatus ModuleStatus { get { return Read("ModuleStatus", GalaxySecondaryDeviceModuleStatus.Unknown); } }

        private T Read<T>(string name, T defaultValue)
        {
            // A field that is absent or null returns defaultValue unchanged.
            object v = _dataObject[name];
            if (v == null) return defaultValue;
            // Enums are rebuilt from the field's integer value, so a stored 2 becomes the member
            // whose value is 2. Enum.ToObject also accepts a number with no named member.
            if (typeof(T).IsEnum) return (T)Enum.ToObject(typeof(T), Convert.ToInt32(v));
            // Other types are unboxed directly, so the stored type must match T exactly; an int
            // stored for a bool or a long stored for an int throws InvalidCastException.
            return (T)v;
        }
    }
}
