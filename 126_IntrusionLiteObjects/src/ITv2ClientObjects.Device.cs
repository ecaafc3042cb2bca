/*
 * Wraps one zone record (_dataObject, indexed by property-name strings) in typed properties for
 * the client views, maps and health monitoring. Each zone-specific getter reads one key, returns a
 * fixed fallback when the key holds null, and otherwise casts the stored object straight to the
 * property type. Each setter writes the key back, but only Name, Description, Enabled and DeviceID
 * also raise a property-change notification. HealthStatus folds five status properties into one
 * health value, and GetHealthInfoStrings lists fixed extra-info strings for four of them. The
 * ClientDisplay attributes on the class and its members set visibility, read-only state, column
 * order and sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Core.Misc;
using System.Globalization;

namespace IntrusionLiteObjects
{
    #region Itv2ZoneLite class

    [ClientDisplayAttribute(DisplayInDynamicView = true, AllowAssociations = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, SupportClassFoldersInDeviceList = true, 
        EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public partial class Itv2ZoneLite : TORLEVO.Enterprise.Client.Core.Objects.CoreEdgeDeviceLite
    {

        /// <summary>
        /// Creates a zone with no supplied record under the fixed Itv2 zone type name. This is the
        /// only constructor that seeds a default value.
        /// </summary>
        public Itv2ZoneLite() : base(LiteObjectTypes.Itv2ZoneTypeFullName)
        {
            // Writes the Enabled key directly instead of using the Enabled setter, so no
            // NotifyPropertyChanged call is made during construction.
            this._dataObject["Enabled"] = true;
        }

        /// <summary>
        /// Wraps an existing record and leaves its values untouched. Unlike the parameterless
        /// constructor, it does not force Enabled to true.
        /// </summary>
        public Itv2ZoneLite(CoreDSO dataObject) : base(dataObject, LiteObjectTypes.Itv2ZoneTypeFullName)
        { }

        /// <summary>
        /// Takes the type name from the caller instead of the fixed zone type name. No Enabled
        /// default is written.
        /// </summary>
        public Itv2ZoneLite(string type) : base(type) { }

        /// <summary>
        /// Wraps an existing record under a caller-supplied type name. As with the other
        /// record-wrapping constructor, the record's values are kept as they are.
        /// </summary>
        public Itv2ZoneLite(CoreDSO dataObject, string type) : base(dataObject, type) { }


        public override JALBERIO.Unified.Client.Core.Misc.HealthStates HealthStatus
        {
            get
            {
                // Each of the five statuses is read through its getter, so a missing key
                // contributes its Unknown fallback. GetHealthStatus maps each value to health
                // flags, and the results are combined with bitwise OR, so a flag raised by any
                // single status survives. GetHealthStateBitMask then turns the combined mask into
                // the HealthStates value this property returns. ZoneStatus and the boolean options
                // have no part in it.
                return JALBERIO.Unified.Client.Core.Misc.HealthMonitoringHelper.GetHealthStateBitMask(this.BypassStatus.GetHealthStatus() |
                                                                            this.FaultStatus.GetHealthStatus() |
                                                                            this.TamperStatus.GetHealthStatus() |
                                                                            this.AlarmStatus.GetHealthStatus() |
                                                                            this.OpenCloseStatus.GetHealthStatus()
                                                                            );                                                                                                                   
            }
        }



        //not to translate string, as this list is to used to define what are all possible strings which will be sent to server as extra info
        //Reason: every time when a string/extra information is required to sent to the device from the UI through ExecuteCommand,
        //resource has to be added in every language.
        //Because of this reason we are not going to translate the strings. 
        public override List<string> GetHealthInfoStrings()
        {
            // Builds a new list on every call. Each entry joins an enum type name and a value name
            // with an underscore, for example "...ZoneBypassStatusEnum_Bypassed". There are twelve
            // entries, three each for bypass, fault, tamper and open/close status.
            // InvariantCulture keeps the text the same whatever the user's culture is.
            return new List<string>()
                        {
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneBypassStatusEnum", "Unknown"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneBypassStatusEnum", "Bypassed"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneBypassStatusEnum", "NotBypassed"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneFaultStatusEnum", "Unknown"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneFaultStatusEnum", "Fault"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneFaultStatusEnum", "NoFault"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneTamperStatusEnum", "Unknown"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneTamperStatusEnum", "Tamper"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneTamperStatusEnum", "NotInTamper"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus", "Unknown"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus", "Close"),
                              string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus", "Open")
                            
                        };
        }

        /// <summary>
        /// The override changes no behaviour, since the value comes from the base class as is. Its
        /// only effect is the attribute, which makes the column read-only and keeps it out of both
        /// dynamic views.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            get
            {
                return base.Device;
            }
        }

        /// <summary>
        /// Get and set pass straight through to the base class, as with Device. The attribute hides
        /// the column from both dynamic views and marks it read-only, and the setter raises no
        /// change notification.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string ExternalID
        {
            get
            {
                return base.ExternalID;
            }
            set
            {
                base.ExternalID = value;
            }
        }

        /// <summary>
        /// DefaultDynamicViewDisplayIndex gives each displayed property its own position. Name is
        /// 1, and the values run up to 30 on NotifyOpenClose. All columns share the same sort
        /// settings.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = true)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                // Notifies only after the base class has stored the value, so listeners that react
                // to the event read the new name.
                this.NotifyPropertyChanged("Name");
            }
        }


        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = true)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
                // Same order as Name: store through the base class first, then notify.
                this.NotifyPropertyChanged("Description");
            }
        }


        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 3, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = true)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                // Stores the value before notifying, as Name and Description do. This setter is
                // the one the parameterless constructor bypasses by writing the key directly.
                this.NotifyPropertyChanged("Enabled");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 4, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = true)]
        public virtual int ZoneNumber
        {
            get
            {
                object zoneNumber = this._dataObject["ZoneNumber"];
                // The cast is an unboxing, so the record must hold a boxed int under this key, or
                // the getter throws InvalidCastException. A missing key reads as 0.
                return (zoneNumber == null) ? default(int) : (int)zoneNumber;
            }
            set { this._dataObject["ZoneNumber"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 5, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = true)]
        public virtual Itv2ZoneDefinitionLiteEnum ZoneDefinition
        {
            get
            {
                object sd = this._dataObject["ZoneDefinition"];
                // A missing definition reads as NullZone.
                return (sd == null) ? Itv2ZoneDefinitionLiteEnum.NullZone : (Itv2ZoneDefinitionLiteEnum)sd;
            }
            // Stores the definition as its int value, while the status setters below store the
            // boxed enum itself. The getter's cast back accepts a boxed int when the enum's
            // underlying type is int.
            set { this._dataObject["ZoneDefinition"] = (int)value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, ShowInMaps = true)]
        public virtual ZoneAlarmStatusLiteEnum AlarmStatus
        {
            get
            {
                object zoneAlarmStatus = this._dataObject["AlarmStatus"];
                // A missing key reads as Unknown. Alarm status is one of the five inputs to
                // HealthStatus but has no entries in GetHealthInfoStrings.
                return (zoneAlarmStatus == null) ? ZoneAlarmStatusLiteEnum.Unknown : (ZoneAlarmStatusLiteEnum)zoneAlarmStatus;
            }
            // Stores the boxed enum, which the getter unboxes back unchanged. No change
            // notification is raised.
            set { this._dataObject["AlarmStatus"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, ShowInMaps = true)]
        public virtual ZoneFaultStatusLiteEnum FaultStatus
        {
            get
            {
                object zoneFaultStatus = this._dataObject["FaultStatus"];
                // Feeds HealthStatus. Its Unknown, Fault and NoFault names appear in
                // GetHealthInfoStrings.
                return (zoneFaultStatus == null) ? ZoneFaultStatusLiteEnum.Unknown : (ZoneFaultStatusLiteEnum)zoneFaultStatus;
            }
            set { this._dataObject["FaultStatus"] = value; }
        }

        /// <summary>
        /// From here up to display index 20, every property can be chosen by the user but is shown
        /// in neither dynamic view by default.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 8, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsFastLoopResponse
        {
            get
            {
                object isFastLoopResponse = this._dataObject["IsFastLoopResponse"];
                // All the boolean zone options follow this shape. A missing key reads as false,
                // and a stored value that is not a boxed bool makes the unboxing cast throw.
                return (isFastLoopResponse == null) ? false : (bool)isFastLoopResponse;
            }
            set { this._dataObject["IsFastLoopResponse"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 9, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsSingleEOLResistor
        {
            get
            {
                object isEOLResistor = this._dataObject["IsSingleEOLResistor"];
                // Single and double end-of-line resistor settings are stored under separate keys.
                // Nothing in this class keeps the two values consistent with each other.
                return (isEOLResistor == null) ? false : (bool)isEOLResistor;
            }
            set { this._dataObject["IsSingleEOLResistor"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 10, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsDoubleEOLResistor
        {
            get
            {
                object isEOLResistor = this._dataObject["IsDoubleEOLResistor"];
                return (isEOLResistor == null) ? false : (bool)isEOLResistor;
            }
            set { this._dataObject["IsDoubleEOLResistor"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 11, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsCrossZone
        {
            get
            {
                object isCrossZone = this._dataObject["IsCrossZone"];
                return (isCrossZone == null) ? false : (bool)isCrossZone;
            }
            set { this._dataObject["IsCrossZone"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 12, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsNormallyClosedLoop
        {
            get
            {
                object isNormallyClosedLoop  = this._dataObject["IsNormallyClosedLoop"];
                return (isNormallyClosedLoop  == null) ? false : (bool)isNormallyClosedLoop ;
            }
            set { this._dataObject["IsNormallyClosedLoop"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 13, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsAudible
        {
            get
            {
                object isAudible = this._dataObject["IsAudible"];
                return (isAudible == null) ? false : (bool)isAudible;
            }
            set { this._dataObject["IsAudible"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 14, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsDoorChime
        {
            get
            {
                object isDoorChime = this._dataObject["IsDoorChime"];
                return (isDoorChime == null) ? false : (bool)isDoorChime;
            }
            set { this._dataObject["IsDoorChime"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 15, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsBypassable
        {
            get
            {
                object isBypassable = this._dataObject["IsBypassable"];
                return (isBypassable == null) ? false : (bool)isBypassable;
            }
            set { this._dataObject["IsBypassable"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 16, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsForceArmable
        {
            get
            {
                object isForceArmable = this._dataObject["IsForceArmable"];
                return (isForceArmable == null) ? false : (bool)isForceArmable;
            }
            set { this._dataObject["IsForceArmable"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 17, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsSwingerShutdown
        {
            get
            {
                object isSwingerShutdown  = this._dataObject["IsSwingerShutdown"];
                return (isSwingerShutdown  == null) ? false : (bool)isSwingerShutdown ;
            }
            set { this._dataObject["IsSwingerShutdown"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 18, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsTransmissionDelay
        {
            get
            {
                object isTransmissionDelay = this._dataObject["IsTransmissionDelay"];
                return (isTransmissionDelay == null) ? false : (bool)isTransmissionDelay;
            }
            set { this._dataObject["IsTransmissionDelay"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 19, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual PulsedOrSteadyLiteEnum PulsedOrSteady
        {
            get
            {
                object pulsedOrSteady = this._dataObject["PulsedOrSteady"];
                // Unlike the other enum properties here, a missing value falls back to Pulsed, not
                // to an Unknown member.
                return (pulsedOrSteady == null) ? PulsedOrSteadyLiteEnum.Pulsed : (PulsedOrSteadyLiteEnum)pulsedOrSteady;
            }
            set { this._dataObject["PulsedOrSteady"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 20, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual ZoneStatusLiteEnum ZoneStatus
        {
            get
            {
                object zoneStatusEnum = this._dataObject["ZoneStatus"];
                // Shown on maps, but not one of the HealthStatus inputs, and it has no health-info
                // strings.
                return (zoneStatusEnum == null) ? ZoneStatusLiteEnum.Unknown : (ZoneStatusLiteEnum)zoneStatusEnum;
            }
            set { this._dataObject["ZoneStatus"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 21, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = true)]
        public virtual ZoneBypassStatusLiteEnum BypassStatus
        {
            get
            {
                object bypassStatus = this._dataObject["BypassStatus"];
                // Feeds HealthStatus. Of the four statuses with health-info strings, only bypass
                // status is shown in the default dynamic view.
                return (bypassStatus == null) ? ZoneBypassStatusLiteEnum.Unknown : (ZoneBypassStatusLiteEnum)bypassStatus;
            }
            set { this._dataObject["BypassStatus"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 22, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = false)]
        public virtual ZoneTamperStatusLiteEnum TamperStatus
        {
            get
            {
                object zoneTamperStatus = this._dataObject["TamperStatus"];
                // Feeds HealthStatus. It is shown in the dynamic view and on maps but not in the
                // default view. Unknown is the fallback for a missing key.
                return (zoneTamperStatus == null) ? ZoneTamperStatusLiteEnum.Unknown : (ZoneTamperStatusLiteEnum)zoneTamperStatus;
            }
            set { this._dataObject["TamperStatus"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 23, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = false)]
        public virtual ZoneOpenCloseStatusLiteEnum OpenCloseStatus
        {
            get
            {
                object zoneOpenCloseStatus = this._dataObject["OpenCloseStatus"];
                // Feeds HealthStatus with the same Unknown fallback. Its Unknown, Close and Open
                // names appear in GetHealthInfoStrings.
                return (zoneOpenCloseStatus == null) ? ZoneOpenCloseStatusLiteEnum.Unknown : (ZoneOpenCloseStatusLiteEnum)zoneOpenCloseStatus;
            }
            set { this._dataObject["OpenCloseStatus"] = value; }
        }  
      
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 24, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsWireless
        {
            get
            {
                object isWireless  = this._dataObject["IsWireless"];
                // Missing reads as false, like the other options.
                return (isWireless  == null) ? false : (bool)isWireless ;
            }
            set { this._dataObject["IsWireless"] = value; }
        }

        /// <summary>
        /// Communication status for zone. Status will be represented as supervision of zone. 
        /// This property is overridden to mark the property as non-selectable in the UI.
        /// </summary>
        [ClientDisplay(UserSelectable = false,DisplayInDynamicView = false, DisplayInDefaultDynamicView = false,  ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public override LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum CommunicationStatus
        {
            // Returns the base value unchanged. Only the attribute differs.
            get { return base.CommunicationStatus; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 25, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual Guid GUID
        {
            get
            {
                object guid = this._dataObject["GUID"];
                // A missing key reads as Guid.Empty. Any stored value must be a boxed Guid for the
                // cast to succeed.
                return (guid == null) ? Guid.Empty : (Guid)guid;
            }
            set { this._dataObject["GUID"] = value; }
        }

        /// <summary>
        /// Unlike the other zone-specific properties, DeviceID is not virtual, so a subclass cannot
        /// override it.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 26, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public int DeviceID
        {
            get
            {
                object deviceID = this._dataObject["DeviceID"];
                // Int32.MinValue marks a missing id, so it can be told apart from a stored id of
                // 0.
                return (deviceID == null) ? Int32.MinValue : (int)deviceID;
            }
            set
            {
                this._dataObject["DeviceID"] = value;
                // DeviceID is the only zone-specific property that raises a change notification,
                // and it does so after writing the record.
                this.NotifyPropertyChanged("DeviceID");
            }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 27, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsBurglaryVerified
        {
            get
            {
                object isBurglaryVerified  = this._dataObject["IsBurglaryVerified"];
                // Missing reads as false. No notification is raised on set.
                return (isBurglaryVerified  == null) ? false : (bool)isBurglaryVerified ;
            }
            set { this._dataObject["IsBurglaryVerified"] = value; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 28, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsTwoWayAudio
        {
            get
            {
                object isTwoWayAudio = this._dataObject["IsTwoWayAudio"];
                return (isTwoWayAudio == null) ? false : (bool)isTwoWayAudio;
            }
            set { this._dataObject["IsTwoWayAudio"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 29, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0)]
        public virtual bool IsHoldupVerified
        {
            get
            {
                object isHoldupVerified  = this._dataObject["IsHoldupVerified"];
                return (isHoldupVerified  == null) ? false : (bool)isHoldupVerified ;
            }
            set { this._dataObject["IsHoldupVerified"] = value; }
        }
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 30, ColumnSortOrder = ColumnSortOrder.ActiveAsc_BitmaskTitle, ColumnSortOrderIndex = 0, DisplayInDefaultDynamicView = true)]
        public virtual bool NotifyOpenClose
        {
            get
            {
                object notifyOpenClose  = this._dataObject["NotifyOpenClose"];
                // Holds the last display index, 30, and is one of the few zone-specific properties
                // shown in the default dynamic view.
                return (notifyOpenClose  == null) ? false : (bool)notifyOpenClose ;
            }
            set { this._dataObject["NotifyOpenClose"] = value; }
        }
    }
    #endregion



}
