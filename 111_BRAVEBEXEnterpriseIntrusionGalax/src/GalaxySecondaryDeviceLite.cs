/*
 * Wraps a data-service object (CoreDSO) as a client-side secondary device of a Galaxy intrusion
 * panel. Each model property reads or writes a named field of the inherited _dataObject store and
 * returns a default when that field is null. The Name, Description and Enabled setters update the
 * base and then raise a change notification. HealthStatus is computed on each read from the stored
 * ModuleStatus, and GetHealthInfoStrings lists the condition keys that health monitoring pairs
 * with that status. Types holds constant fully qualified type names, one of which is the default
 * type for this class's parameterless and data-object constructors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// EnableHealthMonitoring and EnableAlertConfiguration here go with the HealthStatus override
    /// and GetHealthInfoStrings further down.
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true,
    ReadOnly = true,
    DisplayInDefaultDynamicView = true,
    ShowInMaps = true,
    AllowAssociations = true,
    SupportClassFoldersInDeviceList = true,
    EnableHealthMonitoring = true,
    EnableAlertConfiguration = true)]
    public class GalaxySecondaryDeviceLite : CoreEdgeDeviceLite
    {
        #region Constructor

        /// <summary>
        /// Returns true unconditionally and leaves errMessage as passed, so every save through this
        /// object reports success.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Adds nothing to the base behavior; the data object is handed straight to
        /// CoreEdgeDeviceLite.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// New objects take the secondary-device type name from Types and store Enabled as false,
        /// so a freshly created device reads as disabled until it is set.
        /// </summary>
        public GalaxySecondaryDeviceLite()
            : base(Types.SecondaryDeviceFullName)
        {
            _dataObject["Enabled"] = false;
        }

        /// <summary>
        /// Wraps an existing data object under the same default type name that the parameterless
        /// constructor uses.
        /// </summary>
        public GalaxySecondaryDeviceLite(CoreDSO dataObject)
            : base(dataObject, Types.SecondaryDeviceFullName)
        {
        }

        /// <summary>
        /// This overload and the next let a caller or subclass supply a different type name in
        /// place of Types.SecondaryDeviceFullName.
        /// </summary>
        public GalaxySecondaryDeviceLite(string type)
            : base(type)
        {
        }

        public GalaxySecondaryDeviceLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Nothing is cached: each read takes ModuleStatus, gets its health state and converts it
        /// to a bit mask through HealthMonitoringHelper. When no status is stored, ModuleStatus
        /// reads as Unknown, so that status drives the result.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                return HealthMonitoringHelper.GetHealthStateBitMask(this.ModuleStatus.GetHealthStatus());
            }
        }

        #region Model Properties

        /// <summary>
        /// Display indexes 1 to 8 across the model properties set the default column order, and
        /// Name is also the ascending primary sort column (sort index 0).
        /// </summary>
        [ClientDisplay(UserSelectable = true,
                    DisplayInDynamicView = true,
                    DisplayInDefaultDynamicView = true,
                    DefaultDynamicViewDisplayIndex = 1,
                    ColumnSortOrder = ColumnSortOrder.Ascending,
                    ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set {
                // The base stores the value first, so listeners notified next see the new value;
                // Description and Enabled follow the same order.
                base.Name = value;
                this.NotifyPropertyChanged("Name");
            }
        }

        [ClientDisplay(UserSelectable = true,
                       DisplayInDynamicView = true,
                       DisplayInDefaultDynamicView = true,
                       DefaultDynamicViewDisplayIndex = 2)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
                this.NotifyPropertyChanged("Description");
            }
        }

        [ClientDisplay(UserSelectable = true,
                       DisplayInDynamicView = true,
                       DisplayInDefaultDynamicView = true,
                       DefaultDynamicViewDisplayIndex = 3)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            set {
                base.Enabled = value;
                this.NotifyPropertyChanged("Enabled");
            }
        }

        [ClientDisplay(UserSelectable = true,
                       DisplayInDynamicView = false,
                       DisplayInDefaultDynamicView = true,
                       DefaultDynamicViewDisplayIndex = 4)]
        public virtual int DeviceIndex
        {
            get
            {
                // A missing field reads as 0 instead of failing the unboxing cast. DeviceNumber,
                // DeviceType and ParentId use the same rule, and a stored value must be a boxed
                // int for the cast to succeed.
                if (_dataObject["DeviceIndex"] == null)
                {
                    return 0;
                }

                return (int)_dataObject["DeviceIndex"];
            }
            // Stored as given, with no range check.
            set { _dataObject["DeviceIndex"] = value; }
        }

        [ClientDisplay(UserSelectable = true,
                       DisplayInDynamicView = false,
                       DisplayInDefaultDynamicView = true,
                       DefaultDynamicViewDisplayIndex = 5)]
        public virtual int DeviceNumber
        {
            get
            {
                if (_dataObject["DeviceNumber"] == null)
                {
                    return 0;
                }

                return (int)_dataObject["DeviceNumber"];
            }
            set { _dataObject["DeviceNumber"] = value; }
        }

        [ClientDisplay(UserSelectable = true,
                       DisplayInDynamicView = false,
                       DisplayInDefaultDynamicView = true,
                       DefaultDynamicViewDisplayIndex = 6)]
        public virtual int DeviceType
        {
            get
            {
                if (_dataObject["DeviceType"] == null)
                {
                    return 0;
                }

                return (int)_dataObject["DeviceType"];
            }
            set { _dataObject["DeviceType"] = value; }
        }

        [ClientDisplay(UserSelectable = true,
                       DisplayInDynamicView = false,
                       DisplayInDefaultDynamicView = true,
                       DefaultDynamicViewDisplayIndex = 7)]
        public virtual GalaxySecondaryDeviceModuleStatus ModuleStatus
        {
            get
            {
                // This Unknown fallback is what HealthStatus works from when no module status has
                // been written.
                if (_dataObject["ModuleStatus"] == null)
                {
                    return GalaxySecondaryDeviceModuleStatus.Unknown;
                }

                return (GalaxySecondaryDeviceModuleStatus)_dataObject["ModuleStatus"];
            }
            // Writing ModuleStatus changes what HealthStatus reports on its next read, but this
            // setter raises no change notification.
            set { _dataObject["ModuleStatus"] = value; }
        }

        [ClientDisplay(UserSelectable = true,
                       DisplayInDynamicView = false,
                       DisplayInDefaultDynamicView = true,
                       DefaultDynamicViewDisplayIndex = 8)]
        public virtual int ParentId
        {
            get
            {
                if (_dataObject["ParentId"] == null)
                {
                    return 0;
                }

                return (int)_dataObject["ParentId"];
            }
            set { _dataObject["ParentId"] = value; }
        }

        #endregion

        /// <summary>
        /// Builds one key per health condition as "&lt;full status type name&gt;_&lt;member&gt;";
        /// the suffixes must match member names of GalaxySecondaryDeviceModuleStatus. For example,
        /// Tamper gives
        /// "BRAVEBEX.Enterprise.Common.IntrusionObjects.GalaxySecondaryDeviceModuleStatus_Tamper".
        /// </summary>
        public override List<string> GetHealthInfoStrings()
        {
            // A new list is built on each call and always holds the same four keys in a fixed
            // order, so a caller may change the list without affecting later calls.
            List<string> infostrings = new List<string>();
            infostrings.Add(String.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.GalaxySecondaryDeviceModuleStatus", "Tamper"));
            infostrings.Add(String.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.GalaxySecondaryDeviceModuleStatus", "Trouble"));
            infostrings.Add(String.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.GalaxySecondaryDeviceModuleStatus", "ModuleMissing"));
            infostrings.Add(String.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.GalaxySecondaryDeviceModuleStatus", "ModuleRestored"));
            return infostrings;
        }
        #endregion
    }

    /// <summary>
    /// Each property returns a constant fully qualified type name. SecondaryDeviceFullName is the
    /// default type for GalaxySecondaryDeviceLite. PartitionZoneLinkFullName, GalaxyActionFullName
    /// and GalaxyActionItemsFullName name types in a Common.Objects namespace, and the others name
    /// types in a GalaxyCCureObjects namespace.
    /// </summary>
    public class Types
    {
        public static string PanelTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePanel"; }
        }

        public static string PartitionTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePartition"; }
        }

        public static string ZoneTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureZone"; }
        }

        public static string OutputTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureOutput"; }
        }

        public static string PartitionZoneLinkFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.PartitionZonePair"; }
        }

        public static string SecondaryDeviceFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCureSecondaryDevice"; }
        }

        public static string GalaxyActionFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyAction"; }
        }

        public static string GalaxyActionItemsFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyActionItems"; }
        }
    }
}
