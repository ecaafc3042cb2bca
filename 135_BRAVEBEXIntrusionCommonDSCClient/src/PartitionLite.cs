/*
 * Wraps a partition record held in the inherited _dataObject as a read-only client object for
 * device lists, dynamic views and maps. Each data property reads one named entry from that data
 * object, casts it, and falls back to a fixed default when the entry is null; setters write the
 * entry back, with enum statuses stored as their int values. The Display* properties turn a status
 * enum name into a resource-string key and look up its text. The panel properties fetch the parent
 * panel record by PanelID on first use and cache it. The action properties keep one Guid per
 * partition state in plain fields, resolve each to a localized action name on first read, and
 * cache that name until the Guid is set again.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using TORLEVO.Enterprise.Client.Core.Objects;
using ConnectedPro.Common.DSC.Objects;
using JALBERIO.Unified.Client.Framework;

namespace BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite {
    /// <summary>
    /// The class is read-only in the client and appears in dynamic views and on maps as a polygon,
    /// with associations, device-list class folders, health monitoring and alert configuration
    /// switched on.
    /// </summary>
    [ClientDisplay(
         ReadOnly = true,
         DisplayInDynamicView = true,
         ShowInMaps = true,
         AllowAssociations = true,
         SupportClassFoldersInDeviceList = true,
         MapsPolygon = true,
         EnableHealthMonitoring = true,
         EnableAlertConfiguration = true)]
    public class PartitionLite : TORLEVO.Enterprise.Client.Core.Objects.CoreEdgeDeviceLite {
        /// <summary>
        /// These three fields hold the enum names last used to build resource keys in
        /// DisplayReadyStatus, DisplayArmedStatus and DisplayAlarmStatus. Each is overwritten on
        /// every read, so none of them acts as a cache.
        /// </summary>
        private string _displayReadyStatus = string.Empty;
        private string _displayArmedStatus = string.Empty;
        private string _displayAlarmStatus = string.Empty;
        /// <summary>
        /// Caches the panel record loaded by GetParentPanel. It stays null until a lookup succeeds.
        /// Once set, it is not refreshed, even if PanelID changes later.
        /// </summary>
        CoreDSO parentPanel;

        /// <summary>
        /// Reports success without writing anything; the setters below only change the in-memory
        /// data object.
        /// </summary>
        public override bool InternalSave(ref string errMessage) {
            return true;
        }

        /// <summary>
        /// Adds no behaviour beyond the base call.
        /// </summary>
        public override void SetCoreDso(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso) {
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// The parameterless and data-object constructors bind the wrapper to the fixed type name
        /// "ConnectedPro.Common.DSC.Objects.DSCPartition". The two constructors taking a type
        /// string let the caller supply a different type name.
        /// </summary>
        public PartitionLite() : base("ConnectedPro.Common.DSC.Objects.DSCPartition") { }
        public PartitionLite(CoreDSO dso) : base(dso, "ConnectedPro.Common.DSC.Objects.DSCPartition") { }
        public PartitionLite(string type) : base(type) { }
        public PartitionLite(CoreDSO dso, string type) : base(dso, type) { }

        /// <summary>
        /// Health comes only from PartitionStatus: its GetHealthStatus result is turned into a
        /// HealthStates bit mask. Ready, armed and alarm states play no part here.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                return
                    HealthMonitoringHelper.GetHealthStateBitMask(this.PartitionStatus.GetHealthStatus());
            }
        }

        #region [DataProperties]
        /// <summary>
        /// There is no setter, so the ID comes only from the loaded data object. Int32.MinValue
        /// means the entry is missing, and the attribute's range is the full Int32 range.
        /// </summary>
        [ClientDisplay(ReadOnly = true, MinValue = Int32.MinValue, MaxValue = Int32.MaxValue)]
        public Int32 ObjectID {
            get {
                object result = _dataObject["ObjectID"];
                return result == null ? Int32.MinValue : (Int32)result;
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when the entry is missing, so callers can
        /// format the value without a null check.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, InitNewShimProperty = true, UserSelectable = true)]
        public override string Name {
            get {
                object result = _dataObject["Name"];
                return result == null ? "" : (string)result;
            }
            set { _dataObject["Name"] = value; }
        }

        /// <summary>
        /// Overridden only to attach display settings that hide it from the dynamic views; the
        /// value still comes from the base class.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override CommunicationStateEnum CommunicationStatus {
            get {
                return base.CommunicationStatus;
            }
        }

        /// <summary>
        /// Same as CommunicationStatus: hidden from the dynamic views, with the value taken
        /// unchanged from the base class.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device {
            get {
                return base.Device;
            }
        }

        /// <summary>
        /// Like Name, returns an empty string when the entry is missing. It sits at display index
        /// 1, after Name.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, InitNewShimProperty = true, UserSelectable = true)]
        public override string Description {
            get {
                object result = _dataObject["Description"];
                return result == null ? "" : (string)result;
            }
            set {
                _dataObject["Description"] = value;
            }
        }

        public Guid GUID {
            get {
                object result = _dataObject["GUID"];
                return result == null ? new Guid("00000000000000000000000000000000") : (Guid)result;
            }
            set { _dataObject["GUID"] = value; }
        }

        /// <summary>
        /// Returns false when the entry is missing, so a partition with no stored flag reads as
        /// disabled.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2, InitNewShimProperty = true)]
        public override bool Enabled {
            get
            {
                object result = _dataObject["Enabled"];
                return result == null ? false : (bool)result;
            }
            set { _dataObject["Enabled"] = value; }
        }

        /// <summary>
        /// Returns Int32.MinValue when the entry is missing. GetParentPanel treats any negative
        /// value as "no panel", so a missing entry prevents a server lookup.
        /// </summary>
        public Int32 PanelID {
            get {
                object result = _dataObject["PanelID"];
                return result == null ? Int32.MinValue : (Int32)result;
            }
            set { _dataObject["PanelID"] = value; }
        }

        /// <summary>
        /// Returns Int32.MinValue when the entry is missing, the same convention as ObjectID and
        /// PanelID.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public Int32 PartitionNumber
        {
            get
            {
                object result = _dataObject["PartitionNumber"];
                return result == null ? Int32.MinValue : (Int32)result;
            }
            set { _dataObject["PartitionNumber"] = value; }
        }

        /// <summary>
        /// The value is written as its int value and read back as the enum, with Unknown when the
        /// entry is missing. HealthStatus depends on this property, and the attribute excludes
        /// Unknown from journal filters.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCPartitionStatus.Unknown})]
        public DSCPartitionStatus PartitionStatus
        {
            get
            {
                object result = _dataObject["PartitionStatus"];
                return result == null ? DSCPartitionStatus.Unknown : (DSCPartitionStatus)result;
            }
            set { _dataObject["PartitionStatus"] = (int)value; }
        }


        /// <summary>
        /// Uses the same int-storage and Unknown-default pattern as PartitionStatus;
        /// DisplayReadyStatus formats it.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCPartitionReadyStatus.Unknown})]
        public DSCPartitionReadyStatus ReadyStatus
        {
            get
            {
                object result = _dataObject["ReadyStatus"];
                return result == null ? DSCPartitionReadyStatus.Unknown : (DSCPartitionReadyStatus)result;
            }
            set { _dataObject["ReadyStatus"] = (int)value; }
        }

        /// <summary>
        /// Builds the resource key from the enum member name. For ReadyStatus Unknown the lookup
        /// key is "ConnectedPro.Common.DSC.Objects.DSCPartitionReadyStatus_Unknown", so every enum
        /// member needs a matching resource entry.
        /// </summary>
        public string DisplayReadyStatus
        {
            get
            {
                _displayReadyStatus = ReadyStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCPartitionReadyStatus_" + this._displayReadyStatus);
            }
        }

        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCPartitionArmedStatus.Unknown })]
        public DSCPartitionArmedStatus ArmedStatus
        {
            get
            {
                object result = _dataObject["ArmedStatus"];
                return result == null ? DSCPartitionArmedStatus.Unknown : (DSCPartitionArmedStatus)result;
            }
            set { _dataObject["ArmedStatus"] = (int)value; }
        }


        /// <summary>
        /// Uses the same pattern as DisplayReadyStatus with the prefix "DSCPartitionArmedStatus_",
        /// so ArmedStatus Unknown maps to "...DSCPartitionArmedStatus_Unknown".
        /// </summary>
        public string DisplayArmedStatus
        {
            get
            {
                _displayArmedStatus = ArmedStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCPartitionArmedStatus_" + this._displayArmedStatus);
            }
        }

        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCPartitionAlarmStatus.Unknown})]
        public DSCPartitionAlarmStatus AlarmStatus
        {
            get
            {
                object result = _dataObject["AlarmStatus"];
                return result == null ? DSCPartitionAlarmStatus.Unknown : (DSCPartitionAlarmStatus)result;
            }
            set { _dataObject["AlarmStatus"] = (int)value; }
        }


        /// <summary>
        /// Uses the same pattern with the prefix "DSCPartitionAlarmStatus_" applied to the
        /// AlarmStatus member name.
        /// </summary>
        public string DisplayAlarmStatus
        {
            get
            {
                _displayAlarmStatus = AlarmStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCPartitionAlarmStatus_" + this._displayAlarmStatus);
            }
        }

        /// <summary>
        /// Unlike the three statuses above, this property has no ClientDisplay attribute and no
        /// display-text property. It is stored as an int and reads as Unknown when the entry is
        /// missing.
        /// </summary>
        public DSCPartitionUseStatus UseStatus
        {
            get
            {
                object result = _dataObject["UseStatus"];
                return result == null ? DSCPartitionUseStatus.Unknown : (DSCPartitionUseStatus)result;
            }
            set { _dataObject["UseStatus"] = (int)value; }
        }

        /// <summary>
        /// Returns false when the entry is missing.
        /// </summary>
        public bool Template
        {
            get
            {
                object result = _dataObject["Template"];
                return result == null ? false : (bool)result;
            }
            set { _dataObject["Template"] = value; }
        }



        /// <summary>
        /// Returns false when the entry is missing. The key name "SendMonitoringStation" must match
        /// the data object's field exactly.
        /// </summary>
        public bool SendMonitoringStation
        {
            get
            {
                object result = _dataObject["SendMonitoringStation"];
                return result == null ? false : (bool)result;
            }
            set { _dataObject["SendMonitoringStation"] = value; }
        }

        #endregion

        #region [DataRetrieval]
        /// <summary>
        /// Loads the parent panel lazily. It queries for the DSCPanel whose ObjectID equals
        /// PanelID, but only when nothing is cached and PanelID is non-negative. If the query finds
        /// nothing, parentPanel stays null and the next call queries again. For example, a missing
        /// PanelID reads as Int32.MinValue, so no query is made and the panel stays null.
        /// </summary>
        public void GetParentPanel() {
            if ((parentPanel == null) && (PanelID >= 0)) {
                object bw = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPanel",
                "ObjectID=?",
                new object[] { PanelID },
                false);
                // The as-cast yields null for any result that is not a CoreDSO, which leaves the
                // cache empty.
                parentPanel = bw as CoreDSO;
            }
        }

        /// <summary>
        /// Triggers the lazy load first. Returns an empty string when no panel could be found.
        /// </summary>
        public string PanelName {
            get {
                GetParentPanel();
                return parentPanel != null ? parentPanel["Name"].ToString() : String.Empty;
            }
        }

        /// <summary>
        /// May return null when PanelID is negative or no matching panel exists.
        /// </summary>
        public CoreDSO Panel {
            get {
                GetParentPanel();
                return parentPanel;
            }
        }
        #endregion
        #region [Actions]
        /// <summary>
        /// The action Guids and their cached names live in plain fields, not in _dataObject. The
        /// Guids start as Guid.Empty and the names start as null, so the first name read always
        /// performs a lookup.
        /// </summary>
        private string _alarmActionName;
        private System.Guid _alarmActionGUID;
        /// <summary>
        /// The setter clears the cached name and raises a change notification for AlarmActionName.
        /// Bound views then re-read that name, which triggers a fresh lookup for the new Guid.
        /// </summary>
        public System.Guid AlarmActionGuid {
            get
            {
                object result = _alarmActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set {
                _alarmActionGUID = value;
                _alarmActionName = String.Empty;
                NotifyPropertyChanged("AlarmActionName");
            }
        }

        /// <summary>
        /// A null or empty cache triggers GetLocalizedActionName. If a lookup returns an empty
        /// string, the cache stays empty, and that name is fetched again on every read.
        /// </summary>
        public string AlarmActionName {
            get {
                if (string.IsNullOrEmpty(_alarmActionName)) {
                    _alarmActionName = GetLocalizedActionName(AlarmActionGuid);
                }
                return _alarmActionName;
            }
        }

        private string _armActionName;
        private System.Guid _armActionGUID;
        /// <summary>
        /// Uses the same reset-and-notify pattern as AlarmActionGuid, for ArmActionName.
        /// </summary>
        public System.Guid ArmActionGuid
        {
            get
            {
                object result = _armActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set
            {
                _armActionGUID = value;
                _armActionName = String.Empty;
                NotifyPropertyChanged("ArmActionName");
            }
        }

        /// <summary>
        /// Looked up lazily and cached, the same way as AlarmActionName.
        /// </summary>
        public string ArmActionName
        {
            get
            {
                if (string.IsNullOrEmpty(_armActionName))
                {
                    _armActionName = GetLocalizedActionName(ArmActionGuid);
                }
                return _armActionName;
            }
        }


        private string _readyActionName;
        private System.Guid _readyActionGUID;
        /// <summary>
        /// Uses the same reset-and-notify pattern, for ReadyActionName.
        /// </summary>
        public System.Guid ReadyActionGuid
        {
            get
            {
                object result = _readyActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set
            {
                _readyActionGUID = value;
                _readyActionName = String.Empty;
                NotifyPropertyChanged("ReadyActionName");
            }
        }

        /// <summary>
        /// Looked up lazily and cached, the same way as AlarmActionName.
        /// </summary>
        public string ReadyActionName
        {
            get
            {
                if (string.IsNullOrEmpty(_readyActionName))
                {
                    _readyActionName = GetLocalizedActionName(ReadyActionGuid);
                }
                return _readyActionName;
            }
        }

        private string _stayArmedActionName;
        private System.Guid _stayArmedActionGUID;
        /// <summary>
        /// The string passed to NotifyPropertyChanged must equal the property name
        /// "StayArmActionName" exactly, even though the backing field is named
        /// _stayArmedActionName.
        /// </summary>
        public System.Guid StayArmActionGuid
        {
            get
            {
                object result = _stayArmedActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set
            {
                _stayArmedActionGUID = value;
                _stayArmedActionName = String.Empty;
                NotifyPropertyChanged("StayArmActionName");
            }
        }

        /// <summary>
        /// Looked up lazily and cached, the same way as AlarmActionName.
        /// </summary>
        public string StayArmActionName
        {
            get
            {
                if (string.IsNullOrEmpty(_stayArmedActionName))
                {
                    _stayArmedActionName = GetLocalizedActionName(StayArmActionGuid);
                }
                return _stayArmedActionName;
            }
        }

        private string _disarmedActionName;
        private System.Guid _disarmedActionGUID;
        /// <summary>
        /// Uses the same reset-and-notify pattern, for DisarmActionName.
        /// </summary>
        public System.Guid DisarmActionGuid
        {
            get
            {
                object result = _disarmedActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set
            {
                _disarmedActionGUID = value;
                _disarmedActionName = String.Empty;
                NotifyPropertyChanged("DisarmActionName");
            }
        }

        /// <summary>
        /// Looked up lazily and cached, the same way as AlarmActionName.
        /// </summary>
        public string DisarmActionName
        {
            get
            {
                if (string.IsNullOrEmpty(_disarmedActionName))
                {
                    _disarmedActionName = GetLocalizedActionName(DisarmActionGuid);
                }
                return _disarmedActionName;
            }
        }
        /// <summary>
        /// Starts from the "NoneSelected" resource string and returns it for Guid.Empty, or when no
        /// action item with that GUID is found or it cannot be wrapped as ActionItemLite. Otherwise
        /// it maps ActionItemLite's client type name to its data-service type, queries by GUID,
        /// wraps the record and reads LocalizedName. Every call with a non-empty Guid goes to the
        /// server; the caching happens in the name properties.
        /// </summary>
        public static string GetLocalizedActionName(System.Guid value) {
            string retVal = ManagedResources.FindResourceString("NoneSelected");
            if (value != System.Guid.Empty) {
                CoreDSO dsoActionItem = ClientServerConnection.Instance.FindCoreDSO(GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TORLEVO.Enterprise.Client.Core.Objects.ActionItemLite).FullName), "GUID = ?", new object[] { value }, false) as CoreDSO;
                TORLEVO.Enterprise.Client.Core.Objects.ActionItemLite actionItem = null;
                if (dsoActionItem != null) {
                    actionItem = GuiStaticLibrary.GetLiteDsoFromCoreDso(dsoActionItem) as TORLEVO.Enterprise.Client.Core.Objects.ActionItemLite;
                }

                if (actionItem != null) {
                    retVal = actionItem.LocalizedName;
                    // The name string is already copied into retVal, so the wrapper can be
                    // disposed before returning.
                    actionItem.Dispose();
                }
            }

            return retVal;
        }

        #endregion
    }
}
