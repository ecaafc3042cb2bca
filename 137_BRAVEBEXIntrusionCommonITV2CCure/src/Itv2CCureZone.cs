/*
 * Represents one zone as a data object whose values live either in the object's own indexer-backed
 * property bag or in the inherited zone properties, with attributes that drive display, tooltips,
 * caching and auditing. PartitionKey and PanelName turn the integer PartitionID and DeviceID into
 * ObjectKeys for Partition and Itv2CCurePanel lookups, and MonitorState derives a single state
 * from six status properties in a fixed priority. Initialize fills the aggregate Container with
 * ActionItems whose SourceID and SourceType match this zone. Validate binds DeviceID to an owning
 * panel and, for new zones, requires that panel to exist before base validation.
 * ValidateAndChangePartition reuses Initialize before rewriting PartitionID on the contained
 * objects, and ObjectAuditInfo adjusts audit data before handing off to the base.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using Partition = LanneDex.CrossFire.Common.Objects.Partition;
using CommunicationStateEnum = LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum;
using DataServiceLayerExceptionCode = LanneDex.CrossFire.Common.DataServiceLayer.DataServiceLayerExceptionCode;
using LookupNameWithID = LanneDex.CrossFire.Common.LogMessageFormats.LookupNameWithID;

namespace BRAVEBEX.Intrusion.Common.ITV2CCureObjects
{
	/// <summary>
	/// The class is hidden from user selection, and the two LookUpID attributes pair PartitionKey
	/// with PartitionID and PanelName with DeviceID. These are the same pairs the property getters
	/// below convert between. ForceUpcastFromBaseType names Itv2IntrusionZone as the base type that
	/// is upcast to this class.
	/// </summary>
	[UserSelectable(new UserSelectableParams[]
	{
		UserSelectableParams.NoDisplay
	})]
	[LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[LookUpID(typeof(Itv2CCurePanel), "PanelName", "DeviceID", "ObjectID", "Name")]
	[ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionZone")]
	[ClassDescription(typeof(Itv2CCureZone), "Itv2CCureZoneDescription")]
	[ObjectKeyTagProperties(new string[]
	{
		"MaintenanceMode"
	})]
	[DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2CCureObjects")]
	public class Itv2CCureZone : Itv2IntrusionZone, IHardwareObject
	{
		// PropertyCacheEnabled ties this key to PartitionID, the only value it reads or writes.
		[PropertyCacheEnabled("PartitionID")]
		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), ToolTipText(typeof(Itv2CCurePanel), "Itv2CCureZoneToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public ObjectKey PartitionKey
		{
			get
			{
				// Every ID below 1 is reported as key value 0, including an unset int.MinValue.
				// For example, PartitionID -5 gives a key holding 0, not -5.
				if (this.PartitionID < 1)
				{
					return new ObjectKey(typeof(Partition), (object)0);
				}
				return new ObjectKey(typeof(Partition), this.PartitionID);
			}
			set
			{
				// A null key, a null Values array or a null first value sets PartitionID to 1, not
				// 0. So assigning null and reading the key back yields 1.
				if (value == null || value.Values == null || value.Values[0] == null)
				{
					this.PartitionID = 1;
					return;
				}
				// The first key value must be a boxed int; a boxed long or string fails the
				// unboxing cast with InvalidCastException.
				this.PartitionID = (int)value.Values[0];
			}
		}

		// Name never returns null, so ToString yields an empty string for an unnamed zone.
		public override string ToString()
		{
			return this.Name;
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.NoDisplay
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneNameDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Name
		{
			get
			{
				// The value comes from the object's own indexer rather than the base property. A
				// missing entry becomes an empty string, so callers never see null; a stored
				// non-string value would fail the cast.
				object obj = this["Name"];
				if (obj != null)
				{
					return (string)obj;
				}
				return "";
			}
			set
			{
				this["Name"] = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.NoDisplay
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Description
		{
			get
			{
				// Same pattern as Name: a missing entry reads as an empty string.
				object obj = this["Description"];
				if (obj != null)
				{
					return (string)obj;
				}
				return "";
			}
			set
			{
				this["Description"] = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.NoDisplay
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneEnabledDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
		public override bool Enabled
		{
			get
			{
				// A missing entry reads as false, and MonitorState then reports the zone as
				// Disabled before checking any other status.
				object obj = this["Enabled"];
				if (obj != null)
				{
					return (bool)obj;
				}
				return false;
			}
			set
			{
				this["Enabled"] = value;
			}
		}

		// Like most overrides below, this one only forwards to the base property. It exists to
		// attach display, tooltip and audit attributes; DoNotAuditValue keeps live status changes
		// out of the value audit.
		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneAlarmStatusDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		public override ZoneAlarmStatus AlarmStatus
		{
			get
			{
				return base.AlarmStatus;
			}
			set
			{
				base.AlarmStatus = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneAltitudeDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override string Altitude
		{
			get
			{
				return base.Altitude;
			}
			set
			{
				base.Altitude = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneBypassStatusDescriptionToolTipText"), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		public override ZoneBypassStatusEnum BypassStatus
		{
			get
			{
				return base.BypassStatus;
			}
			set
			{
				base.BypassStatus = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneCommunicationStatusDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override CommunicationStateEnum CommunicationStatus
		{
			get
			{
				return base.CommunicationStatus;
			}
			set
			{
				base.CommunicationStatus = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneDeviceDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override string Device
		{
			get
			{
				return base.Device;
			}
			set
			{
				base.Device = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneDeviceGUIDDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override Guid DeviceGUID
		{
			get
			{
				return base.DeviceGUID;
			}
			set
			{
				base.DeviceGUID = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneFaultStatusDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		public override ZoneFaultStatusEnum FaultStatus
		{
			get
			{
				return base.FaultStatus;
			}
			set
			{
				base.FaultStatus = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneGUIDDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override Guid GUID
		{
			get
			{
				return base.GUID;
			}
			set
			{
				base.GUID = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsAudibleDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsAudible
		{
			get
			{
				return base.IsAudible;
			}
			set
			{
				base.IsAudible = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsBypassableDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsBypassable
		{
			get
			{
				return base.IsBypassable;
			}
			set
			{
				base.IsBypassable = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsCrossZoneDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsCrossZone
		{
			get
			{
				return base.IsCrossZone;
			}
			set
			{
				base.IsCrossZone = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsDoorChimeDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsDoorChime
		{
			get
			{
				return base.IsDoorChime;
			}
			set
			{
				base.IsDoorChime = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsDoubleEOLResistorDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsDoubleEOLResistor
		{
			get
			{
				return base.IsDoubleEOLResistor;
			}
			set
			{
				base.IsDoubleEOLResistor = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsFastLoopResponseDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsFastLoopResponse
		{
			get
			{
				return base.IsFastLoopResponse;
			}
			set
			{
				base.IsFastLoopResponse = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsForceArmableDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsForceArmable
		{
			get
			{
				return base.IsForceArmable;
			}
			set
			{
				base.IsForceArmable = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsNormallyClosedLoopDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsNormallyClosedLoop
		{
			get
			{
				return base.IsNormallyClosedLoop;
			}
			set
			{
				base.IsNormallyClosedLoop = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsSingleEOLResistorDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsSingleEOLResistor
		{
			get
			{
				return base.IsSingleEOLResistor;
			}
			set
			{
				base.IsSingleEOLResistor = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsSwingerShutdownDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsSwingerShutdown
		{
			get
			{
				return base.IsSwingerShutdown;
			}
			set
			{
				base.IsSwingerShutdown = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsTransmissionDelayDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsTransmissionDelay
		{
			get
			{
				return base.IsTransmissionDelay;
			}
			set
			{
				base.IsTransmissionDelay = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsWirelessDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsWireless
		{
			get
			{
				return base.IsWireless;
			}
			set
			{
				base.IsWireless = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsBurglaryVerDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsBurglaryVerified
		{
			get
			{
				return base.IsBurglaryVerified;
			}
			set
			{
				base.IsBurglaryVerified = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsTwoWayAudioToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsTwoWayAudio
		{
			get
			{
				return base.IsTwoWayAudio;
			}
			set
			{
				base.IsTwoWayAudio = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneIsHoldupVerifiedDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool IsHoldupVerified
		{
			get
			{
				return base.IsHoldupVerified;
			}
			set
			{
				base.IsHoldupVerified = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneLatitudeDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override string Latitude
		{
			get
			{
				return base.Latitude;
			}
			set
			{
				base.Latitude = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneLongitudeDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override string Longitude
		{
			get
			{
				return base.Longitude;
			}
			set
			{
				base.Longitude = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneObjectIDDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override int ObjectID
		{
			// Only a getter is declared, so ObjectID cannot be assigned through this type.
			get
			{
				return base.ObjectID;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneOpenCloseStatusDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		public override ZoneOpenCloseStatus OpenCloseStatus
		{
			get
			{
				return base.OpenCloseStatus;
			}
			set
			{
				base.OpenCloseStatus = value;
			}
		}

		// PartitionKey reads and writes through this property, so any change here is reflected in
		// that key.
		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZonePartitionIDDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override int PartitionID
		{
			get
			{
				return base.PartitionID;
			}
			set
			{
				base.PartitionID = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZonePulsedOrSteadyDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		public override PulsedOrSteady PulsedOrSteady
		{
			get
			{
				// The value is stored as an int (see the setter) and read back with an enum cast.
				// That unboxing works because an enum can be unboxed from its underlying integer
				// type. A missing entry gives the enum's zero value.
				object obj = this["PulsedOrSteady"];
				if (obj != null)
				{
					return (PulsedOrSteady)obj;
				}
				return default(PulsedOrSteady);
			}
			set
			{
				// The raw integer is stored rather than the enum, so the bag holds a plain int.
				this["PulsedOrSteady"] = (int)value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneTamperStatusDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		public override ZoneTamperStatusEnum TamperStatus
		{
			get
			{
				return base.TamperStatus;
			}
			set
			{
				base.TamperStatus = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneZoneNumberDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override int ZoneNumber
		{
			get
			{
				return base.ZoneNumber;
			}
			set
			{
				base.ZoneNumber = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneZoneStatusDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override int ZoneStatus
		{
			get
			{
				return base.ZoneStatus;
			}
			set
			{
				base.ZoneStatus = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneZoneTypeDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox"), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue)]
		public override int ZoneDefinition
		{
			get
			{
				// This property and Itv2ZoneDefinition share the "ZoneDefinition" bag entry. Here
				// a missing entry reads as int.MinValue, used as the unset marker.
				object obj = this["ZoneDefinition"];
				if (obj != null)
				{
					return (int)obj;
				}
				return int.MinValue;
			}
			set
			{
				this["ZoneDefinition"] = value;
			}
		}

		[PropertyCacheEnabled("ZoneDefinition"), UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.NoDisplay
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneZoneTypeDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox")]
		public override ZoneDefinitionEnum Itv2ZoneDefinition
		{
			get
			{
				// This reads the same entry as ZoneDefinition, but a missing entry gives the
				// enum's zero value. For an unset zone the two properties therefore report
				// different values: int.MinValue here versus zero.
				object obj = this["ZoneDefinition"];
				if (obj != null)
				{
					return (ZoneDefinitionEnum)obj;
				}
				return default(ZoneDefinitionEnum);
			}
			set
			{
				this["ZoneDefinition"] = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneNotifyOpenCloseDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox")]
		public override bool NotifyOpenClose
		{
			get
			{
				return base.NotifyOpenClose;
			}
			set
			{
				base.NotifyOpenClose = value;
			}
		}

		// The PropertyCacheEnabled list names the six inputs MonitorState is computed from, so a
		// change to any of them affects this derived value.
		[PropertyCacheEnabled("Enabled,BypassStatus,AlarmStatus,TamperStatus,FaultStatus,OpenCloseStatus"), MonitorState, UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), ToolTipText(typeof(Itv2CCureZone), "Itv2ZoneMonitorStateToolTipText")]
		public Itv2ZoneMonitorState MonitorState
		{
			get
			{
				// Checks run in priority order: disabled, bypassed, alarm, open, tamper, fault,
				// then inactive. For example, an enabled zone that is both bypassed and in alarm
				// reports Bypass, and one in alarm and tamper reports Alarm. Reordering these
				// checks changes which state wins.
				if (!this.Enabled)
				{
					return Itv2ZoneMonitorState.Disabled;
				}
				// The base properties are read directly; the overrides in this class only forward
				// to them, so the values are the same.
				if (base.BypassStatus == ZoneBypassStatusEnum.Bypassed)
				{
					return Itv2ZoneMonitorState.Bypass;
				}
				if (base.AlarmStatus == ZoneAlarmStatus.Alarm)
				{
					return Itv2ZoneMonitorState.Alarm;
				}
				if (base.OpenCloseStatus == ZoneOpenCloseStatus.Open)
				{
					return Itv2ZoneMonitorState.Open;
				}
				if (base.TamperStatus == ZoneTamperStatusEnum.Tamper)
				{
					return Itv2ZoneMonitorState.Tamper;
				}
				if (base.FaultStatus == ZoneFaultStatusEnum.Fault)
				{
					return Itv2ZoneMonitorState.Fault;
				}
				return Itv2ZoneMonitorState.Inactive;
			}
		}

		public override int DeviceID
		{
			get
			{
				return base.DeviceID;
			}
			set
			{
				base.DeviceID = value;
			}
		}

		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), PropertyCacheEnabled("DeviceID"), ToolTipText(typeof(Itv2CCurePartition), "Itv2PartitionPanelNameToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public ObjectKey PanelName
		{
			get
			{
				// An unset DeviceID of int.MinValue is shown as key 0. Every other value,
				// including -1, passes through unchanged.
				return new ObjectKey(typeof(Itv2CCurePanel), new object[]
				{
					(this.DeviceID == int.MinValue) ? 0 : this.DeviceID
				});
			}
			set
			{
				// The key and its first value are used without a null check. A null key throws
				// NullReferenceException, and the value must be a boxed int.
				this.DeviceID = (int)value.Values[0];
			}
		}

		[PropertyCacheEnabled("DeviceID"), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue)]
		public int ParentObjectID
		{
			// ParentObjectID is another view of DeviceID, so writing it also changes PanelName and
			// ParentObjectType.
			get
			{
				return this.DeviceID;
			}
			set
			{
				this.DeviceID = value;
			}
		}

		public override bool Template
		{
			get
			{
				return base.Template;
			}
			set
			{
				base.Template = value;
			}
		}

		[PropertyCacheEnabled("DeviceID"), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotAuditValue)]
		public Type ParentObjectType
		{
			get
			{
				// Only DeviceID -1 gives a null parent type. An unset int.MinValue still reports
				// Itv2CCurePanel. Assignments to the setter are ignored, so the type depends only
				// on DeviceID.
				if (this.DeviceID == -1)
				{
					return null;
				}
				return typeof(Itv2CCurePanel);
			}
			set
			{
			}
		}

		// MaintenanceMode is also the one property listed in the class's ObjectKeyTagProperties. A
		// missing entry reads as false.
		[UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInContext
		}), ToolTipText(typeof(Cluster), "ClusterMaintenanceModeToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox")]
		public override bool MaintenanceMode
		{
			get
			{
				object obj = this["MaintenanceMode"];
				if (obj != null)
				{
					return (bool)obj;
				}
				return false;
			}
			set
			{
				this["MaintenanceMode"] = value;
			}
		}

		// Validation accepts 1 through int.MaxValue, while a missing entry reads as int.MinValue,
		// which lies outside that range.
		[Configurable(new ConfigurableParams[]
		{
			ConfigurableParams.NoAudit
		}), ControlIntegerRangeValidation(1L, 2147483647L), UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		})]
		public override int LastModifiedByID
		{
			get
			{
				object obj = this["LastModifiedByID"];
				if (obj != null)
				{
					return (int)obj;
				}
				return int.MinValue;
			}
			set
			{
				this["LastModifiedByID"] = value;
			}
		}

		[Configurable(new ConfigurableParams[]
		{
			ConfigurableParams.NoAudit
		}), UserSelectable(new UserSelectableParams[]
		{
			UserSelectableParams.DisplayInDetail
		}), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DateTimePicker")]
		public override DateTime LastModifiedTime
		{
			get
			{
				object obj = this["LastModifiedTime"];
				if (obj == null)
				{
					// A missing entry reads as PlatformValues.MinDate rather than
					// DateTime.MinValue.
					return PlatformValues.MinDate;
				}
				return (DateTime)obj;
			}
			set
			{
				// Values are stored in UTC. A Local value is shifted by the local offset, an
				// Unspecified one is treated as local by ToUniversalTime, and a Utc value is left
				// as is.
				value = value.ToUniversalTime();
				this["LastModifiedTime"] = value;
			}
		}

		// Deletion adds nothing of its own and defers entirely to the base.
		protected override void Delete()
		{
			base.Delete();
		}

		protected override void Initialize(bool loadAggregateCollection)
		{
			// A new zone has nothing stored yet to link ActionItems to, so loading is skipped. It
			// is also skipped when the caller does not ask for the aggregate collection.
			if (base.State == ObjectState.New)
			{
				return;
			}
			if (!loadAggregateCollection)
			{
				return;
			}
			// The two values bind in order to the two placeholders in the query below: the first
			// key value, unboxed as int, for SourceID, and the full class name for SourceType.
			object[] array = new object[]
			{
				(int)base.ObjectKey.Values[0],
				base.ObjectKey.ClassType.FullName
			};
			// The as-cast yields null when the result is not an IDataServiceCollection, and the
			// method then returns without touching Container.
			IDataServiceCollection dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(ActionItem), "SourceID = ? and SourceType = ?", array) as IDataServiceCollection;
			if (dataServiceCollection == null)
			{
				return;
			}
			// Each matching ActionItem is added to the aggregate Container, which
			// ValidateAndChangePartition then walks.
			foreach (DataServiceObject obj in dataServiceCollection)
			{
				base.Container.Add(obj);
			}
			// The collection is disposed only after its objects have been copied into Container.
			dataServiceCollection.Dispose();
		}

		protected override void Validate()
		{
			// When the zone is aggregated under a panel, DeviceID is overwritten with that panel's
			// ObjectID. This runs before the parent check, so the check looks up that panel.
			if (base.Aggregate != null && base.Aggregate is Itv2CCurePanel)
			{
				this.DeviceID = ((Itv2CCurePanel)base.Aggregate).ObjectID;
			}
			// Only new zones are checked for an existing parent; existing zones go straight to
			// base validation.
			if (base.State == ObjectState.New)
			{
				this.ParentExistanceCheck();
			}
			// Base validation runs last, so it sees the DeviceID set above.
			base.Validate();
		}

		private void ParentExistanceCheck()
		{
			// The panel is looked up by ObjectID equal to DeviceID. If no Itv2CCurePanel comes
			// back, a DataServiceException with reason ParentObjectDoesNotExist is thrown. Its
			// message key is resolved against the Itv2CCureOutput type.
			object[] arg = new object[]
			{
				this.DeviceID
			};
			if (!(ClientServerConnection.Instance.FindObject(typeof(Itv2CCurePanel), "ObjectID = ?", arg) is Itv2CCurePanel))
			{
				throw new DataServiceException("Itv2ZoneParentDoesNotExist", typeof(Itv2CCureOutput))
				{
					ReasonCode = DataServiceLayerExceptionCode.ParentObjectDoesNotExist
				};
			}
		}

		public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
		{
			// The aggregate Container is loaded first. For a new zone Initialize returns early, so
			// only what Container already holds is updated.
			this.Initialize(true);
			// Only contained objects are changed; this method does not assign the zone's own
			// PartitionID.
			foreach (DataServiceObject dataServiceObject in base.Container)
			{
				// Objects whose PartitionID entry is null are skipped and keep no partition value.
				// Every other contained object gets newPartitionID.
				if (dataServiceObject["PartitionID"] != null)
				{
					dataServiceObject["PartitionID"] = newPartitionID;
				}
			}
		}

		protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
		{
			// Extra handling applies only to field-level audits of "ObjectChanged" messages with
			// non-null args and auditProperties. Every other call passes straight to the base.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				// Hashtable.Add throws on a duplicate key, so the Contains check lets
				// Itv2ZoneDefinition be added once with value 0 without overwriting an existing
				// entry.
				if (!auditProperties.Contains("Itv2ZoneDefinition"))
				{
					auditProperties.Add("Itv2ZoneDefinition", 0);
				}
				// Passing args by ref lets ID values be replaced with looked-up names before the
				// base builds the audit info.
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}
			// The base is always called, receiving the possibly rewritten args and the extended
			// auditProperties.
			return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
		}
	}
}
