/*
 * Wraps a CoreDSO for an ITV2 partition as a client-side object whose properties read and write
 * named fields on the shared _dataObject. Getters turn a missing field into a sentinel:
 * Int32.MinValue for identifiers, 0 for delays and the account code, Unknown for state enums, and
 * Guid.Empty for the GUID. Some setters raise NotifyPropertyChanged after writing so bound views
 * refresh. HealthStatus folds the arm, ready and alarm-in-memory states into one health mask, and
 * GetHealthInfoStrings lists every state key those three properties can produce. AccountNumber is
 * the one value not read from this object: each read looks up the owning panel through the client
 * connection using DeviceID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.ComponentModel;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ClientInterfaceLayer = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection;
using System.ComponentModel.Design;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;

namespace IntrusionLiteObjects
{
    /// <summary>
    /// This class represents the Itv2Partition DSO
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, SupportClassFoldersInDeviceList = true, EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public class Itv2PartitionLite : CoreEdgeDeviceLite
    {
        #region overriden function(s)

        /// <summary>
        /// performs internal operations pertaining to save action, context: Unified Editor 
        /// currently, invoked only when changing spin with prompt to save on
        /// </summary>
        /// <param name="errMessage">Error message</param>
        /// <returns>Flag indicating save status</returns>
        public override bool InternalSave(ref string errMessage)
        {
            // Performs no work of its own; returning true lets the caller treat the save as having
            // succeeded.
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            // Only forwards to the base implementation, so rebinding to a new CoreDSO behaves
            // exactly as in CoreEdgeDeviceLite.
            base.SetCoreDso(dso);
        }
        #endregion

        /// <summary>
        /// Instantiates the Itv2Partition Client DSO
        /// </summary>
        public Itv2PartitionLite()
            : base(LiteObjectTypes.Itv2PartitionTypeFullName)
        {
            // Only the parameterless constructor, which starts from an empty object, seeds Enabled
            // as true; the CoreDSO constructors keep whatever the supplied object holds. It writes
            // the field directly rather than through the Enabled setter, so no change notification
            // is raised during construction.
            _dataObject["Enabled"] = true;
        }

        /// <summary>
        /// Instantiates the Itv2Partition Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        public Itv2PartitionLite(CoreDSO dataObject)
            : base(dataObject, LiteObjectTypes.Itv2PartitionTypeFullName) { }

        /// <summary>
        /// Instantiates the Itv2Partition Client DSO
        /// </summary>
        public Itv2PartitionLite(string type)
            : base(type) { }

        /// <summary>
        /// Instantiates the Itv2Partition Client DSO
        /// </summary>
        /// <param name="dataObject">the Core DSO this object is based on</param>
        /// <param name="type">the lite object type full name</param>
        public Itv2PartitionLite(CoreDSO dataObject, string type)
            : base(dataObject, type) { }

       #region Health Monitoring properties
        /// <summary>
        /// The property reporting EventOccurred value to the Health Monitoring subsystem
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                // Each of the three state properties is turned into a health value by
                // GetHealthStatus, and the results are combined with bitwise OR, so any bit set by
                // one of them is kept in the value passed to GetHealthStateBitMask. AlarmState is
                // not part of this mix; its display attribute also sets EnableHealthMonitoring to
                // false.
                return HealthMonitoringHelper.GetHealthStateBitMask(ArmStatus.GetHealthStatus() |
                                                                    AlarmInMemoryStatus.GetHealthStatus() |
                                                                    ReadyState.GetHealthStatus());
            }
        }

        /// <summary>
        /// Builds keys of the form enum full name, underscore, member name; for example the ready
        /// entry becomes
        /// "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionReadyStateEnum_Ready".
        /// InvariantCulture keeps the keys the same under every locale. The 20 entries are 14 arm
        /// states, 3 ready states and 3 alarm-in-memory states, covering the same three properties
        /// that HealthStatus combines. A new list is built on every call.
        /// </summary>
        public override List<string> GetHealthInfoStrings()
        {
            //Allows visualization of all possible Health states for all properties involved
            return new List<string>(){
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "Disarm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "StayArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "AwayArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "ArmWithNoEntryDelay"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "NightArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "QuickArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "UserArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "InstantStayArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "StayArmWithNoEntryDelay"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "GlobalStayArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "GlobalAwayArm"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "AwayArmWithNoEntryDelay"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "NightArmWithNoEntryDelay"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Intrusion.Common.ITV2Objects.PartitionArmedStateEnum", "Unknown"),

                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionReadyStateEnum", "Ready"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionReadyStateEnum", "NotReady"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionReadyStateEnum", "Unknown"),

                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionAlarmInMemoryStatusEnum", "AlarmsInMemory"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionAlarmInMemoryStatusEnum", "NoAlarmsInMemory"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.PartitionAlarmInMemoryStatusEnum", "Unknown")
                
            };
        }
        #endregion

        /// <summary>
        /// Used to read Device from EDGE
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            get
            {
                // Forwards to the base value; the override exists to attach this type's display
                // attributes, which mark the device read-only and hidden from the dynamic views.
                return base.Device;
            }
        }

        /// <summary>
        /// Used to read CommunicationStatus  from EDGE
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override CommunicationStateEnum CommunicationStatus
        {
            get
            {
                // Forwards to the base value; the override only changes how the status is shown,
                // hiding it from selection and the dynamic views.
                return base.CommunicationStatus;
            }
        }

        /// <summary>
        /// Is the Partition articulated by its panel and object ID
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int ObjectID
        {
            get
            {
                // A missing field reads as Int32.MinValue rather than 0, so an unset ID can be
                // told apart from a real ID of 0.
                object fo = _dataObject["ObjectID"];
                if (fo == null)
                    return Int32.MinValue;
                // This is an unboxing cast, so the stored value must be a boxed int; a boxed long
                // or short would throw InvalidCastException.
                return (int)fo;
            }
            set
            {
                // The field is written before the notification so that listeners reading ObjectID
                // in their handler see the new value.
                _dataObject["ObjectID"] = value;
                NotifyPropertyChanged("ObjectID");
            }
        }

        /// <summary>
        /// Is the Partition articulated by its name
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
                // Raised after the base setter has stored the name, so handlers read the updated
                // value.
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Used to read ExternalID from EDGE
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
                // Unlike Name and Description, this setter raises no change notification of its
                // own.
                base.ExternalID = value;
            }
        }

        /// <summary>
        /// Is the current description of the Itv2Partition
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;
                // Raised after the base setter has stored the description, so handlers read the
                // updated value.
                NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Denotes if the Itv2Partition is enabled on the server or not
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                // Notifies after the base write; HealthStatus and the other state properties are
                // not affected by this value.
                NotifyPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Is the current group number of the Panel
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public int GroupNumber
        {
            get
            {
                // Read with the same missing-field rule as ObjectID, giving Int32.MinValue when no
                // group number has been stored.
                object fo = _dataObject["GroupNumber"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set
            {
                // GroupNumber is not virtual, so unlike most properties here subclasses cannot
                // override it.
                _dataObject["GroupNumber"] = value;
                NotifyPropertyChanged("GroupNumber");
            }
        }

        /// <summary>
        /// Used to read from server as Alarm Account Number
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int AccountNumber
        {
            // Every read queries the Itv2Panel objects for the one whose ObjectID equals this
            // partition's DeviceID, so DeviceID acts as the panel's ObjectID; for DeviceID 7 the
            // value comes from the PanelAccountNumber field of panel 7. The lookup runs again on
            // each read, and nothing is cached.
            get
            {
                //account number corresponds to the panel the partition is in
                object cdmd = ClientInterfaceLayer.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "ObjectID = ?", new object[] { DeviceID }, false);
                // If no panel matches, the account number reads as 0; Convert.ToInt32 also
                // turns a null field into 0.
                CoreDSO panel = cdmd as CoreDSO;
                // The "as" cast gives null instead of throwing when the lookup returns something
                // other than a CoreDSO, and that case also reads as 0.
                return panel == null ? 0 : Convert.ToInt32(panel["PanelAccountNumber"]);
            }
            // Stores the value in this partition's own AccountNumber field.
            set { _dataObject["AccountNumber"] = value; }
        }

        /// <summary>
        /// Is the readiness state of the Itv2Partition
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, ShowInMaps = true, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual PartitionReadyStateLiteEnum ReadyState
        {
            get
            {
                // A missing field reads as PartitionReadyStateLiteEnum.Unknown, which is also one
                // of the ready keys listed by GetHealthInfoStrings.
                object fo = _dataObject["ReadyState"];
                if (fo == null)
                    return PartitionReadyStateLiteEnum.Unknown;
                // Unboxing to an enum requires the stored value to be this enum or its underlying
                // integer type; any other boxed type throws InvalidCastException.
                return (PartitionReadyStateLiteEnum)fo;
            }
            set { _dataObject["ReadyState"] = value; }
        }

        /// <summary>
        /// Is the alarm state of the Itv2Partition 
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, EnableHealthMonitoring = false, DefaultDynamicViewDisplayIndex = 7, ShowInMaps = false, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual PartitionAlarmStateLiteEnum AlarmState
        {
            get
            {
                // Missing state reads as Unknown; AlarmState is read here only and does not feed
                // HealthStatus.
                object fo = _dataObject["AlarmState"];
                if (fo == null)
                    return PartitionAlarmStateLiteEnum.Unknown;
                // Same unboxing rule as ReadyState: the stored value must be this enum or its
                // underlying integer type.
                return (PartitionAlarmStateLiteEnum)fo;
            }
            set { _dataObject["AlarmState"] = value; }
        }

        /// <summary>
        /// Is the arm/disarm status of the Itv2Partition
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 8, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual PartitionArmedStateLiteEnum ArmStatus
        {
            get
            {
                // A missing field reads as Unknown, which HealthStatus then passes through
                // GetHealthStatus like any other arm state.
                object fo = _dataObject["ArmStatus"];
                if (fo == null)
                    return PartitionArmedStateLiteEnum.Unknown;
                return (PartitionArmedStateLiteEnum)fo;
            }
            // Writes without a change notification, so the new arm state reaches HealthStatus only
            // when HealthStatus is next read.
            set { _dataObject["ArmStatus"] = value; }
        }

        /// <summary>
        /// Used to read from server as Event Qualifier
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 9, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int AccountCode
        {
            get
            {
                object fo = _dataObject["AccountCode"];
                // Unlike the ID properties, a missing account code reads as 0 rather than
                // Int32.MinValue.
                if (fo == null)
                    return 0;
                return (int)fo;
            }
            set { _dataObject["AccountCode"] = value; }
        }

        /// <summary>
        /// Is the current entry delay 1 value
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 10, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int EntryDelay1
        {
            get
            {
                // A missing delay reads as 0, which cannot be told apart from a stored delay of 0.
                object fo = _dataObject["EntryDelay1"];
                if (fo == null)
                    return 0;
                // The stored value must be a boxed int; any other numeric type throws
                // InvalidCastException on this cast.
                return (int)fo;
            }
            set { _dataObject["EntryDelay1"] = value; }
        }

        /// <summary>
        /// Is the current entry delay 2 value
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 11, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int EntryDelay2
        {
            get
            {
                // Uses the same 0 default as EntryDelay1 when the field is absent.
                object fo = _dataObject["EntryDelay2"];
                if (fo == null)
                    return 0;
                return (int)fo;
            }
            set { _dataObject["EntryDelay2"] = value; }
        }

        /// <summary>
        /// Is the current exit delay 1 value
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 12, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual int ExitDelay1
        {
            get
            {
                // Uses the same 0 default as the entry delays when the field is absent.
                object fo = _dataObject["ExitDelay1"];
                if (fo == null)
                    return 0;
                return (int)fo;
            }
            set { _dataObject["ExitDelay1"] = value; }
        }

        /// <summary>
        /// Is the alarm in memory status of the Itv2Partition
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 13, ShowInMaps = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual PartitionAlarmInMemoryStatusLiteEnum AlarmInMemoryStatus
        {
            get
            {
                // A missing field reads as Unknown, matching the alarm-in-memory Unknown key in
                // GetHealthInfoStrings.
                object fo = _dataObject["AlarmInMemoryStatus"];
                if (fo == null)
                    return PartitionAlarmInMemoryStatusLiteEnum.Unknown;
                return (PartitionAlarmInMemoryStatusLiteEnum)fo;
            }
            // Writes without a change notification; HealthStatus picks up the new value the next
            // time it is read.
            set { _dataObject["AlarmInMemoryStatus"] = value; }
        }

        /// <summary>
        /// Required for lannedex client display purposes only ""
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 17, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual Guid GUID
        {
            get
            {
                // A missing field reads as Guid.Empty.
                object fo = _dataObject["GUID"];
                if (fo == null)
                    return Guid.Empty;                
                // Unboxing requires a boxed System.Guid; a GUID stored as a string would throw
                // InvalidCastException.
                return (System.Guid)fo;
            }
            set { _dataObject["GUID"] = value; }
        }

        /// <summary>
        /// Used to read from server as DeviceID
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 18, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public int DeviceID
        {
            get
            {
                // A missing field reads as Int32.MinValue, and AccountNumber then passes that
                // value into its panel lookup.
                object fo = _dataObject["DeviceID"];
                if (fo == null)
                    return Int32.MinValue;
                return (int)fo;
            }
            set
            {
                // Because AccountNumber finds its panel by this value, a new DeviceID also changes
                // the account number read next; only a DeviceID notification is raised here.
                _dataObject["DeviceID"] = value;
                NotifyPropertyChanged("DeviceID");
            }
        }      
    }
}
