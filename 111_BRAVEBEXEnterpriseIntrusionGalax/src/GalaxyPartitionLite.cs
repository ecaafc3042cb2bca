/*
 * Wraps one intrusion partition record for the client. Every property reads or writes a named
 * entry in the inherited _dataObject store, and a missing entry reads back as a default (0,
 * Unknown or Guid.Empty) instead of failing. The armed state feeds the health path: HealthStatus
 * turns ArmedState into a health state bit mask, and GetHealthInfoStrings lists the health keys
 * the partition can report. Name, Description and Enabled add a change notification on top of the
 * base setters, while the other properties write the store silently. InternalSave reports success
 * without doing any work here.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// The ClientDisplay flags mark the partition as read-only in the client and turn on health
    /// monitoring, alert configuration, map display, associations and health dashboard filtering
    /// for it. Every constructor passes the record type name on to the base class.
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, DisplayAsFilterInHealthDashboard = true, SupportClassFoldersInDeviceList = true, EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public class GalaxyPartitionLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Returns true on every call and leaves errMessage untouched, so a save of this object
        /// always reports success and performs no work in this override.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Hands the data object to the base class first, so the inherited store is in place before
        /// anything else in this override runs.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);

            // Setup transient properties
            Dictionary<Type, string> setup = new Dictionary<Type, string>();
            setup.Add(typeof(ActionSourceLite), "SourceGUID=?");
        }

        /// <summary>
        /// Creates a new partition under Types.PartitionTypeFullName. It marks the partition
        /// enabled by writing the Enabled entry straight into the store, which bypasses the Enabled
        /// setter, so no Enabled change notification is raised during construction.
        /// </summary>
        public GalaxyPartitionLite()
            : base(Types.PartitionTypeFullName)
        {
            // Setup property default values
            _dataObject["Enabled"] = true;
        }

        /// <summary>
        /// Wraps an existing data object under the partition type name. No defaults are written, so
        /// Enabled keeps whatever value the object already holds.
        /// </summary>
        public GalaxyPartitionLite(CoreDSO dataObject)
            : base(dataObject, Types.PartitionTypeFullName)
        {
        }

        /// <summary>
        /// Lets a caller, such as a derived class, supply a different type name. Unlike the
        /// parameterless constructor, it writes no Enabled default.
        /// </summary>
        public GalaxyPartitionLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Wraps an existing data object under a type name chosen by the caller, and also writes no
        /// defaults.
        /// </summary>
        public GalaxyPartitionLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
        }

        /// <summary>
        /// Galaxy Device health dashboard will use this property to get the health state of a device.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                // Works in two steps: the GetHealthStatus extension turns the current ArmedState
                // into a health status, then the helper maps that status to a bit mask. A
                // partition with no stored state goes through this path as
                // GalaxyModeStatusLiteEnum.Unknown.
                return HealthMonitoringHelper.GetHealthStateBitMask(ArmedState.GetHealthStatus());
            }
        }

        /// <summary>
        /// Name is the first default column and the primary sort key, ascending
        /// (ColumnSortOrderIndex = 0). Description, Enabled and GroupNumber follow at display
        /// indexes 2 to 4.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get { return base.Name; }
            set
            {
                // The base stores the value before the notification, so listeners handling "Name"
                // read the new value. The notification carries the literal property name, so
                // renaming the property means changing this string as well.
                base.Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public override string Description
        {
            get { return base.Description; }
            set
            {
                // Uses the same order as Name: store through the base first, then notify with the
                // literal property name.
                base.Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // Uses the same store-then-notify order. This is the only path that notifies for
                // Enabled; the default set in the constructor does not.
                base.Enabled = value;
                NotifyPropertyChanged("Enabled");
            }
        }

        [ClientDisplay(UserSelectable = true , DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
        public int GroupNumber
        {
            get
            {
                // Reads the raw entry. A missing value returns 0, so a partition without a group
                // number cannot be told apart from group 0.
                var value = _dataObject["GroupNumber"];

                if (value == null)
                    return 0;

                // Unboxing to int needs the stored object to be exactly a boxed int. A boxed long
                // or short throws InvalidCastException here.
                return (int)value;
            }
            // Writes the store directly with no change notification, unlike Name, Description and
            // Enabled.
            set { _dataObject["GroupNumber"] = value; }
        }

        /// <summary>
        /// ArmedState is left out of the default dynamic view but shown on maps, and its value
        /// drives HealthStatus.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6, ShowInMaps = true)]
        public virtual GalaxyModeStatusLiteEnum ArmedState
        {
            get
            {
                var value = _dataObject["ArmedState"];

                // A partition with no stored state reads as Unknown, which is also the state that
                // HealthStatus then converts.
                if (value == null)
                    return GalaxyModeStatusLiteEnum.Unknown;

                // Unboxing to the enum works when the stored object is this enum or a boxed value
                // of its underlying integer type. Any other type throws InvalidCastException.
                return (GalaxyModeStatusLiteEnum)value;

            }
            // This class raises no change notification for ArmedState, nor for the HealthStatus
            // derived from it.
            set { _dataObject["ArmedState"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7)]
        public virtual Guid GUID
        {
            get
            {
                // A missing identifier reads as Guid.Empty. A stored value must be a boxed Guid
                // for the cast to succeed.
                var value = _dataObject["GUID"];

                if (value == null)
                    return Guid.Empty;

                return (Guid)value;
            }
            set { _dataObject["GUID"] = value; }
        }

        /// <summary>
        /// Follows the same pattern as GUID but reads its own DeviceGUID entry, so the two
        /// identifiers are stored and read separately.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 8)]
        public virtual Guid DeviceGUID
        {
            get
            {
                var value = _dataObject["DeviceGUID"];

                if (value == null)
                    return Guid.Empty;

                return (Guid)value;
            }
            set { _dataObject["DeviceGUID"] = value; }
        }

        /// <summary>
        /// Lists every health information key a partition can report. Each key is the status type
        /// name and a state name joined by an underscore, for example
        /// "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus_Set".
        /// </summary>
        public override List<string> GetHealthInfoStrings()
        {
            // Builds a new list on each call, so a caller may change the returned list without
            // affecting later calls. The list holds 61 keys in a fixed order.
            var healthInformation = new List<string>();
            // Every entry uses the same "{0}_{1}" pattern under InvariantCulture with the same
            // first argument, so only the state name changes from line to line. The first eight
            // names are single states such as Set and Unset; from AlarmAndSet onward, each name
            // combines several conditions.
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Unknown"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Setting"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Unset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Unsetting"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Set"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Suspend"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Armed"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "Disarmed"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "TamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "SystemTamperAndSet"));
            // PartSetAndTamper sits among the early combinations, apart from the main run of
            // PartSet names that starts at PartSetAndPAAlarm further down.
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAndTamper"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmAndTamper"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "SystemAndTamper"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PAAlarmTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmPAAlarmTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "SystemPAAlarmTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "SystemTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemTamperAndSuspend"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmAndPAAlarm"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmAndSuspend"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmAndSystem"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmPAAlarmAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmPAAlarmAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmPAAlarmTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemAndPAAlarmAndSuspend"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemAndSetting"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemPAAlarmAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemPAAlarmTamperAndSetting"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemPAAlarmTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemPAAlarmTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemTamperAndsetting"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmSystemTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "AlarmTamperAndSuspend"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PAAlarmAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PAAlarmTamperAndSuspend"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PAAlarmTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAndPAAlarm"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmPAAlarmAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmPAAlarmTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmSystemPAAlarmAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmSystemPAAlarmAndTamper"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmSystemTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmSystemTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetAlarmTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetPAAlarmAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetSystemTamperAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetSystemTamperAndSet"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetSystemPAAlarmAndUnset"));
            healthInformation.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyModeStatus", "PartSetSystemPAAlarmAndSet"));

            // Nothing here checks for duplicate or misspelled names, so the list holds exactly the
            // strings written above, in that order.
            return healthInformation;
        }
    }
}
