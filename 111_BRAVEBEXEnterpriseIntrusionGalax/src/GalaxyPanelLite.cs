/*
 * Wraps an intrusion panel's settings and status as a client-side object whose values live in the
 * keyed _dataObject, and each getter returns a fixed default when its key holds null. Health is
 * taken from the command channel status alone and run through HealthMonitoringHelper. The
 * include-children variant widens that mask with the health of edge-device children held in
 * Container. Only some setters raise change notifications so bound views refresh, while the
 * remaining setters write to the data object silently.
 */
using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    /// <summary>
    /// Marks the class for read-only display in dynamic views and maps, with associations, health
    /// dashboard filtering, health monitoring and alert configuration switched on.
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true,
        AllowAssociations = true, DisplayAsFilterInHealthDashboard = true,
        SupportClassFoldersInDeviceList = true,
        EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public class GalaxyPanelLite : CoreDeviceLite
    {

        /// <summary>
        /// Reports success without doing any work and leaves errMessage as passed in, so a save of
        /// this object never fails from this method.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Passes straight to the base and adds nothing, so swapping the data object here behaves
        /// exactly as in CoreDeviceLite.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }
        /// <summary>
        /// Builds a new, empty panel under the panel type name and writes Enabled as false into the
        /// data object, so a freshly created panel starts disabled rather than with no value.
        /// </summary>
        public GalaxyPanelLite()
            : base(Types.PanelTypeFullName)
        {
            _dataObject["Enabled"] = false;
        }

        /// <summary>
        /// Wraps an existing data object under the panel type name and seeds no defaults, so
        /// Enabled and every other field reflect whatever that object already holds.
        /// </summary>
        public GalaxyPanelLite(CoreDSO dataObject)
            : base(dataObject, Types.PanelTypeFullName)
        {

        }

        /// <summary>
        /// Lets a caller or subclass supply a different type name; unlike the parameterless
        /// constructor, it does not seed Enabled.
        /// </summary>
        public GalaxyPanelLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Same as the data-object constructor but with a caller-chosen type name.
        /// </summary>
        public GalaxyPanelLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {

        }

        /// <summary>
        ///  Gets the Service Status of this Core Panel in the Health Monitoring System in Victor UI.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                // Only CommandChannelStatus feeds this value; AlarmChannelStatus and
                // SynchronizationStatus have no effect on it. An absent key reads as
                // ChannelStatusEnum.Unknown before the conversion.
                return HealthMonitoringHelper.GetHealthStateBitMask(CommandChannelStatus.GetHealthStatus());
            }
        }

        /// <summary>
        /// Gets the Service Status of this Core Panel and its Children in the Health Monitoring System in Victor UI
        /// </summary>
        /// <value>The Bit Mask containing the value</value>
        public override HealthStates HealthStatusIncludeChildren
        {
            get
            {
                HealthStates healthStatuses = HealthStatus;

                // A panel that is not monitored or whose state is unknown returns at once, so its
                // children's health is never consulted in those cases.
                if (healthStatuses.HasFlag(HealthStates.NotMonitored) || healthStatuses == HealthStates.Unknown)
                {
                    return healthStatuses;
                }

                // With a null or empty Container, the panel's own mask comes back as is, without
                // the second normalization below.
                if (Container != null && Container.Count > 0)
                {
                    foreach (object child in Container)
                    {
                        // Children that are not CoreEdgeDeviceLite are skipped silently and
                        // contribute nothing to the result.
                        CoreEdgeDeviceLite device = child as CoreEdgeDeviceLite;
                        if (device != null)
                        {
                            // Flags gather by bitwise OR, so a flag set by any one child survives
                            // healthier siblings until the combined mask is normalized.
                            healthStatuses |= device.HealthStatus;
                        }
                    }

                    // Runs whenever the container held items, even if none of them was an edge
                    // device.
                    healthStatuses = HealthMonitoringHelper.GetHealthStateBitMask(healthStatuses);
                }
                return healthStatuses;
            }
        }

        #region Core Device
        /// <summary>
        /// Ascending sort at index 0 makes Name the primary sort column of the default view; the
        /// setter writes through the base and then notifies.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                NotifyPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Read-only passthrough to the base value with a CommunicationStateEnum type, hidden from
        /// every view and not selectable.
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public CommunicationStateEnum CommunicationStatus
        {
            get
            {
                return base.CommunicationStatus;
            }
        }

        #endregion Core Device

        #region Core Panel

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
        public virtual string PanelAccountNumber
        {
            get
            {
                // Same pattern as the fields below: a null entry yields a default, and any stored
                // value is unboxed or cast to the declared type, so a value of a different type
                // throws InvalidCastException.
                object dataVal = _dataObject["PanelAccountNumber"];
                return dataVal == null ? string.Empty : (string)dataVal;
            }
            set
            {
                _dataObject["PanelAccountNumber"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6)]
        public virtual string IPAddress
        {
            get
            {
                object dataVal = _dataObject["IPAddress"];
                return dataVal == null ? "" : (string)dataVal;
            }
            set
            {
                _dataObject["IPAddress"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7)]
        public virtual int CommandPort
        {
            get
            {
                object dataVal = _dataObject["CommandPort"];
                // Falls back to 10001 when the key is null; a value boxed as another numeric type,
                // such as long, would fail this unboxing cast.
                return dataVal == null ? 10001 : (int)dataVal;
            }
            set
            {
                _dataObject["CommandPort"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6)]
        public virtual string HostIPAddress
        {
            get
            {
                object dataVal = _dataObject["HostIPAddress"];
                return dataVal == null ? "" : (string)dataVal;
            }
            set
            {
                _dataObject["HostIPAddress"] = value;
            }
        }


        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5)]
        public virtual int AlarmPort
        {
            get
            {
                object dataVal = _dataObject["AlarmPort"];
                // Falls back to 10002 when the key is null, with the same exact-type unboxing rule
                // as CommandPort.
                return dataVal == null ? 10002 : (int)dataVal;
            }
            set
            {
                _dataObject["AlarmPort"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 8)]
        public virtual PanelTypeLiteEnum PanelType
        {
            get
            {
                object dataVal = _dataObject["PanelType"];
                // A null entry reads as PanelTypeLiteEnum.Unknown; a stored enum or a boxed value
                // of the enum's underlying type unboxes to the enum.
                return dataVal == null ? PanelTypeLiteEnum.Unknown : (PanelTypeLiteEnum)dataVal;
            }
            set
            {
                _dataObject["PanelType"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 9)]
        public virtual string FirmwareVersion
        {
            get
            {
                object dataVal = _dataObject["FirmwareVersion"];
                return dataVal == null ? "" : (string)dataVal;
            }
            set
            {
                _dataObject["FirmwareVersion"] = value;
            }
        }


        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 10, ShowInMaps = true)]
        public virtual PanelSynchronizeStatus SynchronizationStatus
        {
            get
            {
                object dataVal = _dataObject["SynchronizationStatus"];
                // Listed on maps and in the default view; the setter notifies so those displays
                // can refresh when synchronization progresses.
                return dataVal == null ? PanelSynchronizeStatus.Unknown : (PanelSynchronizeStatus)dataVal;
            }
            set
            {
                _dataObject["SynchronizationStatus"] = value;
                NotifyPropertyChanged("SynchronizationStatus");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 11, ShowInMaps = true)]
        public virtual ChannelStatusEnum CommandChannelStatus
        {
            get
            {
                object dataVal = _dataObject["CommandChannelStatus"];
                return dataVal == null ? ChannelStatusEnum.Unknown : (ChannelStatusEnum)dataVal;
            }
            set
            {
                // This setter changes the value HealthStatus is computed from but raises a
                // notification only for CommandChannelStatus.
                _dataObject["CommandChannelStatus"] = value;
                NotifyPropertyChanged("CommandChannelStatus");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 12, ShowInMaps = true)]
        public virtual ChannelStatusEnum AlarmChannelStatus
        {
            get
            {
                object dataVal = _dataObject["AlarmChannelStatus"];
                return dataVal == null ? ChannelStatusEnum.Unknown : (ChannelStatusEnum)dataVal;
            }
            set
            {
                // Alarm channel state is shown and notified like the command channel, yet it never
                // enters HealthStatus.
                _dataObject["AlarmChannelStatus"] = value;
                NotifyPropertyChanged("AlarmChannelStatus");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 13)]
        public virtual string MACAddress
        {
            get
            {
                object dataVal = _dataObject["MACAddress"];
                return dataVal == null ? "" : (string)dataVal;
            }
            set
            {
                _dataObject["MACAddress"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 14)]
        public virtual DateTime TimeZone
        {
            get
            {
                object dataVal = _dataObject["TimeZone"];
                // Stored and returned as a DateTime; a null entry reads as DateTime.MinValue.
                return dataVal == null ? DateTime.MinValue : (DateTime)dataVal;
            }
            set
            {
                _dataObject["TimeZone"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 15)]
        public virtual DateTime LastSynchronizeTime
        {
            get
            {
                object dataVal = _dataObject["LastSynchronizeTime"];
                // DateTime.MinValue stands in when no synchronization time has been recorded.
                return dataVal == null ? DateTime.MinValue : (DateTime)dataVal;
            }
            set
            {
                _dataObject["LastSynchronizeTime"] = value;
            }
        }
        #endregion Core Panel

        public override List<string> GetHealthInfoStrings()
        {
            // Each entry is the enum's full type name joined to a member name by an underscore,
            // for example typeof(ChannelStatusEnum).FullName followed by "_Offline". Four channel
            // states and five synchronization states give nine strings. The list is rebuilt on
            // every call, so callers may change it without affecting later calls.
            List<string> healthInfo = new List<string>()
            {
                $"{typeof(ChannelStatusEnum).FullName}_{nameof(ChannelStatusEnum.Unknown)}",
                $"{typeof(ChannelStatusEnum).FullName}_{nameof(ChannelStatusEnum.Offline)}",
                $"{typeof(ChannelStatusEnum).FullName}_{nameof(ChannelStatusEnum.Online)}",
                $"{typeof(ChannelStatusEnum).FullName}_{nameof(ChannelStatusEnum.Disabled)}",
                $"{typeof(PanelSynchronizeStatus).FullName}_{nameof(PanelSynchronizeStatus.SynchronizationFailed)}",
                $"{typeof(PanelSynchronizeStatus).FullName}_{nameof(PanelSynchronizeStatus.Synchronized)}",
                $"{typeof(PanelSynchronizeStatus).FullName}_{nameof(PanelSynchronizeStatus.Synchronizing)}",
                $"{typeof(PanelSynchronizeStatus).FullName}_{nameof(PanelSynchronizeStatus.StartSynchronization)}",
                $"{typeof(PanelSynchronizeStatus).FullName}_{nameof(PanelSynchronizeStatus.Unknown)}"
            };

            // No health information string is listed for PanelTypeLiteEnum, the ports or the
            // addresses; only the channel and synchronization states are listed.
            return healthInfo;
        }
    }
}
