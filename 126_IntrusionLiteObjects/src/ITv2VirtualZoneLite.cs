using System;
using System.Linq;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace IntrusionLiteObjects
{
    /// <summary>   
    /// A ITV2 VirtualZone 
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true,
     DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, SupportClassFoldersInDeviceList = true,
     EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public class Itv2VirtualZoneLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Internal Save - Used only for DB access service .
        /// </summary>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public override bool InternalSave(ref string errMessage)
        {
            // Returns true without writing anything, so a save through this object always reports
            // success and leaves errMessage as it was passed in.
            return true;
        }

        /// <summary>
        /// Passes the data object straight to the base class; nothing zone-specific is set or
        /// checked here.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// Core Event New
        /// </summary>
        public Itv2VirtualZoneLite()
            : base(LiteObjectTypes.Itv2VirtualZoneTypeFullName)
        {
            
            // New zones start enabled; a zone built from an existing data object keeps whatever
            // Enabled value that object already holds.
            _dataObject["Enabled"] = true;
        }

        /// <summary>
        /// Core Event Existing
        /// </summary>
        /// <param name="dataObject"></param>
        public Itv2VirtualZoneLite(CoreDSO dataObject)
            : base(dataObject, LiteObjectTypes.Itv2VirtualZoneTypeFullName)
        {
           
        }

        /// <summary>
        /// Core CCure Lite New.
        /// Used when another object derives from this one and wants to supply it's own
        /// Type name.
        /// </summary>
        public Itv2VirtualZoneLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Core CCure Lite Existing
        /// Used when another object derives from this one and wants to supply it's own
        /// Type name.
        /// </summary>
        /// <param name="dataObject"></param>
        public Itv2VirtualZoneLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
           
        }


        /// <summary>
        /// Status of the Intrusion device
        /// </summary>
        public override HealthStates HealthStatus
        {
            // Health comes only from OpenCloseStatus, through its GetHealthStatus mapping and then
            // the helper's bit mask; ZoneStatus and CommunicationStatus play no part, so an
            // Unknown open/close state on an unset zone gives whatever health that mapping assigns
            // to Unknown.
            get { return HealthMonitoringHelper.GetHealthStateBitMask(OpenCloseStatus.GetHealthStatus()); }
        }


        #region Lite Object Properties

        /// <summary>
        /// Gets or sets the device
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false,
        DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            // Override with a getter only, so the attribute can hide Device from dynamic views and
            // keep it read-only while the value still comes from the base.
            get
            {
                return base.Device;
            }
        }

        /// <summary>
        /// Gets or sets the external id
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false,
        DisplayInDefaultDynamicView = false)]
        public override string ExternalID
        {
            // Overridden only to attach the display attribute that hides ExternalID from dynamic
            // views; reads and writes go to the base unchanged.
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
        /// Gets or sets the name
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true,
         DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1,
         ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            // The override exists to set display order and sorting for the Name column; the value
            // itself lives in the base.
            get
            {
                return base.Name;
            }
            // Raises the change notification after the base stores the value, so bound views
            // refresh with the new name.
            set
            {
                base.Name = value;
                base.NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true,
          DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            // The change notification comes after the base store, so listeners read the updated
            // description.
            set
            {
                base.Description = value;
                base.NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether enabled
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true,
          DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            // The change notification follows the base store; unlike the zone settings below,
            // Enabled changes reach bound views.
            set
            {
                base.Enabled = value;
                base.NotifyPropertyChanged("Enabled");
            }
        }
        #endregion


        #region CCure Core Lite properties

        /// <summary>
        /// Gets or sets the zone number
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true,
          DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int ZoneNumber
        {
            // An unset zone number reads as 0.
            get
            {
                // Each getter below reads its key from the data object and treats a missing (null)
                // value as a fixed default instead of throwing on the unboxing cast.
                object val = _dataObject["ZoneNumber"];
                return val == null ? 0 : (int)val;
            }
            // Unlike Name, Description, Enabled and DeviceID, this setter and the other zone
            // settings raise no property change notification.
            set
            {
                _dataObject["ZoneNumber"] = value;
            }
        }

         /// <summary>
        /// Gets or sets the zone definition
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true,
         DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5,
         ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual Itv2ZoneDefinitionLiteEnum ZoneDefinition
        {
            get
            {
                object val = _dataObject["ZoneDefinition"];
                // A missing value reads as NullZone. The cast unboxes straight to the enum, which
                // works when the stored box holds an int, as the setter writes it, or this enum
                // type.
                return val == null ? Itv2ZoneDefinitionLiteEnum.NullZone : (Itv2ZoneDefinitionLiteEnum)val;

            }
            set
            {
                // Stored as int, not as the enum, so the value is held in its numeric form; the
                // getter casts it back.
                _dataObject["ZoneDefinition"] = (int)value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether fast loop response
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 8,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsFastLoopResponse
        {
            get
            {
                object val = _dataObject["IsFastLoopResponse"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsFastLoopResponse"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether single eol resistor
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 9,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsSingleEOLResistor
        {
            get
            {
                object val = _dataObject["IsSingleEOLResistor"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsSingleEOLResistor"] = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether double eol resistor
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 10,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsDoubleEOLResistor
        {
            get
            {
                object val = _dataObject["IsDoubleEOLResistor"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsDoubleEOLResistor"] = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether cross zone
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 11,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsCrossZone
        {
            get
            {
                object val = _dataObject["IsCrossZone"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsCrossZone"] = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether normally closed loop
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 12,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsNormallyClosedLoop
        {
            get
            {
                object val = _dataObject["IsNormallyClosedLoop"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsNormallyClosedLoop"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether audible input
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 13,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsAudible
        {
            get
            {
                object val = _dataObject["IsAudible"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsAudible"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether door chime
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 14,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsDoorChime
        {
            get
            {
                object val = _dataObject["IsDoorChime"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsDoorChime"] = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether bypassable
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 15,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsBypassable
        {
            get
            {
                object val = _dataObject["IsBypassable"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsBypassable"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether forcearmable
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 16,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsForceArmable
        {
            get
            {
                object val = _dataObject["IsForceArmable"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsForceArmable"] = value;
            }
        }

      
        /// <summary>
        /// Gets or sets a value indicating whether swingershutdown
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 17,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsSwingerShutdown
        {
            get
            {
                object val = _dataObject["IsSwingerShutdown"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsSwingerShutdown"] = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether transmission delay
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 18,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsTransmissionDelay
        {
            get
            {
                object val = _dataObject["IsTransmissionDelay"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsTransmissionDelay"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the pulsed or steady
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 19,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual PulsedOrSteadyLiteEnum PulsedOrSteady
        {
            get
            {
                object val = _dataObject["PulsedOrSteady"];
                // A missing value reads as Pulsed, so an unset zone cannot be told apart from one
                // set to Pulsed.
                return val == null ? PulsedOrSteadyLiteEnum.Pulsed : (PulsedOrSteadyLiteEnum)val;
            }
            set
            {
                // Stored as the enum value itself, unlike ZoneDefinition, which is stored as int;
                // the getter's unboxing cast works with either form.
                _dataObject["PulsedOrSteady"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the zone status
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 20,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual ZoneStatusLiteEnum ZoneStatus
        {
            get
            {
                object val = _dataObject["ZoneStatus"];
                // A missing value reads as Unknown.
                return val == null ? ZoneStatusLiteEnum.Unknown : (ZoneStatusLiteEnum)val;
            }
            set
            {
                _dataObject["ZoneStatus"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the open close status
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true,
        DisplayInDefaultDynamicView = false, ShowInMaps = true, DefaultDynamicViewDisplayIndex = 23,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual ZoneOpenCloseStatusLiteEnum OpenCloseStatus
        {
            get
            {
                object val = _dataObject["OpenCloseStatus"];
                // A missing value reads as Unknown, and HealthStatus derives the zone health from
                // this value.
                return val == null ? ZoneOpenCloseStatusLiteEnum.Unknown : (ZoneOpenCloseStatusLiteEnum)val;
            }
            set
            {
                // Stored without a change notification, so writing here does not by itself tell
                // bound views that HealthStatus may now differ.
                _dataObject["OpenCloseStatus"] = value;
            }
        }



        /// <summary>
        /// Gets or sets a value indicating whether this is a wireless Zone
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 24,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsWireless
        {
            get
            {
                object val = _dataObject["IsWireless"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsWireless"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the communication status
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false,
         DisplayInDefaultDynamicView = false,
         ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override CommunicationStateEnum CommunicationStatus
        {
            // Getter-only override, so the attribute can keep communication status out of user
            // selection and dynamic views.
            get
            {
                return base.CommunicationStatus;
            }
        }

        /// <summary>
        /// Gets or sets the GUID
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 25,
         ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual Guid GUID
        {
            get
            {
                object val = _dataObject["GUID"];
                // A missing value reads as Guid.Empty.
                return val == null ? System.Guid.Empty : (Guid)val;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the DeviceID
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 26,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public int DeviceID
        {
            // This property is not virtual, unlike the other zone settings, so derived types
            // cannot override it.
            get
            {
                object val = _dataObject["DeviceID"];
                // A missing value reads as Int32.MinValue rather than 0, so callers can tell an
                // unset device id apart from an id of 0.
                return val == null ? System.Int32.MinValue : (int)val;
            }
            set
            {
                _dataObject["DeviceID"] = value;
                // One of the few data-object setters here that raises a change notification.
                base.NotifyPropertyChanged("DeviceID");
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this zone will use Burglary Verified alert logic
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 27,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsBurglaryVerified
        {
            get
            {
                object val = _dataObject["IsBurglaryVerified"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsBurglaryVerified"] = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this zone will use Two Way alert logic
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 28,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsTwoWayAudio
        {
            get
            {
                object val = _dataObject["IsTwoWayAudio"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsTwoWayAudio"] = value;
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether this zone will use hold up alert logic
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 29,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool IsHoldupVerified
        {
            get
            {
                object val = _dataObject["IsHoldupVerified"];
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["IsHoldupVerified"] = value;
            }
        }
        
        /// <summary>   
        /// Gets or sets a value indicating whether to notify open close
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false,
          DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 30,
          ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual bool NotifyOpenClose
        {
            get
            {
                object val = _dataObject["NotifyOpenClose"];
                // A missing value reads as false, like every other flag in this class.
                return val == null ? false : (bool)val;
            }
            set
            {
                _dataObject["NotifyOpenClose"] = value;
            }
        }
        #endregion
    } // end class Itv2VirtualZoneLite
}
