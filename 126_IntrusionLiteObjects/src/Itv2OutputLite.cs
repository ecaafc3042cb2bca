/*
 * Represents one output record as a client-side lite object. Every value is kept in the inherited
 * _dataObject store, keyed by the property name. Each getter reads its key and falls back to a
 * default when the key is absent: Unknown for the active status, NullPGM for the output type,
 * Int32.MinValue for numbers, false for the option flags and Guid.Empty for the GUID.
 * ClientDisplay attributes decide which properties can appear as columns and in what order. The
 * health members turn the stored ActiveStatus into a health state and list the status values it
 * can take.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace IntrusionLiteObjects
{
    /// <summary>
    /// The class-level attribute marks the object read-only in the client, shows it on maps and
    /// enables health monitoring; HealthStatus and GetHealthInfoStrings below supply the data that
    /// monitoring reads.
    /// </summary>
    [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = true,
									           ReadOnly = true,
									           DisplayInDefaultDynamicView = true,
									           ShowInMaps = true,
									           AllowAssociations = true,
									           SupportClassFoldersInDeviceList = true,
									           EnableHealthMonitoring = true)]
	public class Itv2OutputLite : TORLEVO.Enterprise.Client.Core.Objects.CoreEdgeDeviceLite
	{
		#region CoreObjectBase implementation

		/// <summary>
		/// Writes nothing and leaves errMessage as passed in, so any caller checking the result
		/// always sees a successful save of this object.
		/// </summary>
		public override bool InternalSave(ref string errMessage)
		{
			return true;
		}

		/// <summary>
		/// Only forwards to the base class. It adds no setup of its own for this type.
		/// </summary>
		public override void SetCoreDso(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso)
		{
			base.SetCoreDso(dso);
		}

		#endregion



		/// <summary>
		/// Passes the fixed type name to the base and then seeds Enabled as true directly in the
		/// data object, so a new output starts enabled without raising a property-changed
		/// notification. The constructors that take a data object leave Enabled as that object
		/// holds it.
		/// </summary>
		public Itv2OutputLite() : base(LiteObjectTypes.Itv2OutputTypeFullName)
		{
			_dataObject["Enabled"] = true;
		}

		/// <summary>
		/// Wraps an existing data object under the same fixed type name used by the parameterless
		/// constructor.
		/// </summary>
		public Itv2OutputLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject) :
		base(dataObject, LiteObjectTypes.Itv2OutputTypeFullName)
		{
		}

		/// <summary>
		/// Lets a caller supply its own type name instead of the fixed one. Unlike the
		/// parameterless constructor, it does not seed Enabled.
		/// </summary>
		public Itv2OutputLite(string type) : base(type)
		{
		}

		/// <summary>
		/// Combines an existing data object with a caller-supplied type name and adds no defaults.
		/// </summary>
		public Itv2OutputLite(CoreDSO dataObject, string type) : base(dataObject, type)
		{
		}
		#region Health monitoring

		/// <summary>
		/// Computed on every read from ActiveStatus, with nothing cached, so it follows the stored
		/// status directly. An absent status first reads as Unknown and is then converted to a
		/// health bit mask.
		/// </summary>
		public override JALBERIO.Unified.Client.Core.Misc.HealthStates HealthStatus
		{
			get
			{
				return JALBERIO.Unified.Client.Core.Misc.HealthMonitoringHelper.GetHealthStateBitMask(ActiveStatus.GetHealthStatus());
			}
		}

		/// <summary>
		/// Returns five entries in a fixed order: Unknown, Active, Inactive, Momentary, Pulsed. For
		/// example, the second entry is
		/// "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum_Active". The type
		/// name and value names are literals rather than being taken from
		/// OutputActiveStatusLiteEnum, so a new status value needs its own line here.
		/// </summary>
		public override List<string> GetHealthInfoStrings()
		{
			// Provide a list of possible health values to JCure.
			// They follow the format: "EnumClassFullyQualifiedNameUsingInvariantCulture"_"EnumValue"
			return new List<string>
			{
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum", "Unknown"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum", "Active"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum", "Inactive"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum", "Momentary"),
				string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum", "Pulsed"),
			};
		}

		#endregion

		#region Display properties

		/// <summary>
		/// Hidden from both dynamic views and read-only. Only a getter is overridden, and it
		/// returns the base value unchanged.
		/// </summary>
		[ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
		/// <summary>
		/// Reader controller to which the input/relay belongs
		/// </summary>
		public override string Device
		{
			get { return base.Device; }
		}

		/// <summary>
		/// A pass-through to the base in both directions that is hidden from the dynamic views;
		/// setting it raises no property-changed notification here.
		/// </summary>
		[ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
		/// <summary>
		/// External ID
		/// </summary>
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
		/// Shown as the first default column (index 1) with ascending sort; Description and Enabled
		/// take indexes 2 and 3.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
				// Raised after base.Name has been assigned, so a handler that reads Name sees the
				// new value.
				NotifyPropertyChanged("Name");
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				base.Description = value;
				// Same order as Name: store first, then notify.
				NotifyPropertyChanged("Description");
			}
		}

		/// <summary>
		/// Third default column. The parameterless constructor seeds this value as true.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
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
		/// Fourth column and also shown on maps. HealthStatus derives its result from this value.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, DefaultDynamicViewDisplayIndex = 4, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public OutputActiveStatusLiteEnum ActiveStatus
		{
			get
			{
				object oResult = _dataObject["ActiveStatus"];
				// A null entry reads as Unknown. Any other value is unboxed, so the stored object
				// must be a boxed OutputActiveStatusLiteEnum or a value of its underlying type;
				// otherwise the cast throws InvalidCastException.
				return oResult == null ? OutputActiveStatusLiteEnum.Unknown : (OutputActiveStatusLiteEnum)oResult;
			}
			set
			{
				// Stores the enum value itself, unlike ITV2OutputType, which stores an int.
				_dataObject["ActiveStatus"] = value;
				NotifyPropertyChanged("ActiveStatus");
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public int OutputNumber
		{
			get
			{
				object oResult = _dataObject["OutputNumber"];
				// Int32.MinValue serves as the "not set" value, so 0 stays a real output number.
				// The unbox needs a boxed Int32; a boxed long, for example, throws
				// InvalidCastException.
				return oResult == null ? Int32.MinValue : (Int32)oResult;
			}
			set
			{
				_dataObject["OutputNumber"] = value;
				NotifyPropertyChanged("OutputNumber");
			}
		}

		/// <summary>
		/// Sixth default column. Its setter raises no property-changed notification, so bound views
		/// are not told when it changes.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public virtual Itv2OutputTypeLiteEnum ITV2OutputType
		{
			get
			{
				object oResult = _dataObject["ITV2OutputType"];
				// A missing type reads as NullPGM, as on the server's output object (139).
				return oResult == null ? Itv2OutputTypeLiteEnum.NullPGM : (Itv2OutputTypeLiteEnum)oResult;
			}
			set
			{
				// Stores the enum's int value, so the store holds a plain int that the getter's
				// cast turns back into the enum.
				_dataObject["ITV2OutputType"] = (int)value;
			}
		}

		/// <summary>
		/// IsOption1 through IsOption16 are user-selectable but hidden from both dynamic views by
		/// default. Each one reads and writes a key spelled exactly like its property name.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption1
		/// </summary>
		public virtual bool IsOption1
		{
			get
			{
				object oResult = _dataObject["IsOption1"];
				// An absent key reads as false, so a flag that was never set cannot be told apart
				// from one set to false.
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				// None of the option setters calls NotifyPropertyChanged, so a change only reaches
				// views that reread the property.
				_dataObject["IsOption1"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 8, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption2
		/// </summary>
		public virtual bool IsOption2
		{
			get
			{
				object oResult = _dataObject["IsOption2"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption2"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 9, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption3
		/// </summary>
		public virtual bool IsOption3
		{
			get
			{
				object oResult = _dataObject["IsOption3"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption3"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 10, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption4
		/// </summary>
		public virtual bool IsOption4
		{
			get
			{
				object oResult = _dataObject["IsOption4"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption4"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 10, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption5
		/// </summary>
		public virtual bool IsOption5
		{
			get
			{
				object oResult = _dataObject["IsOption5"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption5"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 12, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption6
		/// </summary>
		public virtual bool IsOption6
		{
			get
			{
				object oResult = _dataObject["IsOption6"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption6"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 12, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption7
		/// </summary>
		public virtual bool IsOption7
		{
			get
			{
				object oResult = _dataObject["IsOption7"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption7"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 13, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption8
		/// </summary>
		public virtual bool IsOption8
		{
			get
			{
				object oResult = _dataObject["IsOption8"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption8"] = value;
			}
		}
		
		/// <summary>
		/// Same pattern as IsOption1, with its own key; the cast throws InvalidCastException if
		/// something other than a boxed bool is stored under the key.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 14, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption9
		/// </summary>
		public virtual bool IsOption9
		{
			get
			{
				object oResult = _dataObject["IsOption9"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption9"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 14, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption10
		/// </summary>
		public virtual bool IsOption10
		{
			get
			{
				object oResult = _dataObject["IsOption10"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption10"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 15, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption11
		/// </summary>
		public virtual bool IsOption11
		{
			get
			{
				object oResult = _dataObject["IsOption11"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption11"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 16, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption12
		/// </summary>
		public virtual bool IsOption12
		{
			get
			{
				object oResult = _dataObject["IsOption12"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption12"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 17, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption13
		/// </summary>
		public virtual bool IsOption13
		{
			get
			{
				object oResult = _dataObject["IsOption13"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption13"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 18, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption14
		/// </summary>
		public virtual bool IsOption14
		{
			get
			{
				object oResult = _dataObject["IsOption14"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption14"] = value;
			}
		}

		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 19, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption15
		/// </summary>
		public virtual bool IsOption15
		{
			get
			{
				object oResult = _dataObject["IsOption15"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption15"] = value;
			}
		}

		/// <summary>
		/// Last of the sixteen option flags; the same null-to-false rule applies.
		/// </summary>
		[ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 20, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		/// <summary>
		/// IsOption16
		/// </summary>
		public virtual bool IsOption16
		{
			get
			{
				object oResult = _dataObject["IsOption16"];
				return (oResult == null ? false : (Boolean)oResult);
			}
			set
			{
				_dataObject["IsOption16"] = value;
			}
		}

        /// <summary>
        /// Not user-selectable and hidden in both views. Only a getter is overridden, returning the
        /// base value.
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum CommunicationStatus
        {
            get
            {
                return base.CommunicationStatus;
            }
        }

        /// <summary>
        /// Reads Guid.Empty when no GUID is stored. The setter writes the key without a
        /// property-changed notification.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        /// <summary>
        /// GUID that uniquely identifies this device
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                object oResult = _dataObject["GUID"];
                // The unbox needs a boxed Guid under the key; a string form of a GUID stored there
                // would throw InvalidCastException.
                return oResult == null ? Guid.Empty : (Guid)oResult;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }

        /// <summary>
        /// Uses the same Int32.MinValue "not set" value as OutputNumber. Unlike the option flags,
        /// its setter notifies listeners after storing.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
		public int DeviceID
		{
			get
			{
                object oResult = _dataObject["DeviceID"];
				return oResult == null ? Int32.MinValue : (Int32)oResult;
			}
			set
			{
				_dataObject["DeviceID"] = value;
				NotifyPropertyChanged("DeviceID");
			}
		}
        /// <summary>
        /// Also defaults to Int32.MinValue when absent and notifies on set. It is virtual, so a
        /// derived type can replace how the value is stored.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 21, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int ZoneFollower
        {
            get
            {
                object oResult = _dataObject["ZoneFollower"];
                return oResult == null ? Int32.MinValue : (Int32)oResult;
            }
            set
            {
                _dataObject["ZoneFollower"] = value;
                NotifyPropertyChanged("ZoneFollower");

            }
        }

		#endregion
	}
}
