/*
 * Wraps a zone record held in the inherited _dataObject as a read-only client object for device
 * lists, dynamic views and maps. Data properties read named entries from that data object, cast
 * them, and fall back to defaults when an entry is null; enum statuses are written back as ints.
 * The Display* properties build resource keys from status enum names. The parent panel is fetched
 * by PanelID on first use and cached. Each zone state has an action Guid kept in a plain field,
 * whose localized name is looked up lazily and cached until the Guid is set again.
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
    /// Uses the same class-level display settings as the partition wrapper: read-only, mapped as a
    /// polygon, with health monitoring and alert configuration switched on.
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
    public class ZoneLite : TORLEVO.Enterprise.Client.Core.Objects.CoreEdgeDeviceLite {
        /// <summary>
        /// These fields hold the enum names last used for the four display-text resource keys. Each
        /// is overwritten on every read and never serves as a cache.
        /// </summary>
        private string _displayAlarmStatus = string.Empty;
        private string _displayTamperStatus = string.Empty;
        private string _displayFaultStatus = string.Empty;
        private string _displayOpenStatus = string.Empty;

        /// <summary>
        /// Caches the panel record; it stays null until GetParentPanel finds a panel and is never
        /// refreshed afterwards.
        /// </summary>
        CoreDSO parentPanel;

        /// <summary>
        /// Reports success without writing anything; the setters only change the in-memory data
        /// object.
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
        /// The parameterless and data-object constructors fix the type name to
        /// "ConnectedPro.Common.DSC.Objects.DSCZone"; the other two take the type name from the
        /// caller.
        /// </summary>
        public ZoneLite() : base("ConnectedPro.Common.DSC.Objects.DSCZone") { }
        public ZoneLite(CoreDSO dso) : base(dso, "ConnectedPro.Common.DSC.Objects.DSCZone") { }
        public ZoneLite(string type) : base(type) { }
        public ZoneLite(CoreDSO dso, string type) : base(dso, type) { }

        /// <summary>
        /// Health comes only from ZoneStatus. Alarm, tamper, fault and open states do not affect
        /// the bit mask.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                return
                    HealthMonitoringHelper.GetHealthStateBitMask(this.ZoneStatus.GetHealthStatus());
            }
        }

        #region [DataProperties]

        public Guid GUID {
            get {
                object result = _dataObject["GUID"];
                return result == null ? new Guid("00000000000000000000000000000000") : (Guid)result;
            }
            set { _dataObject["GUID"] = value; }
        }

        /// <summary>
        /// There is no setter, and Int32.MinValue means the entry is missing.
        /// </summary>
        [ClientDisplay(ReadOnly = true, MinValue = Int32.MinValue, MaxValue = Int32.MaxValue)]
        public Int32 ObjectID {
            get {
                object result = _dataObject["ObjectID"];
                return result == null ? Int32.MinValue : (Int32)result;
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when the entry is missing.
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
        /// Returns an empty string when the entry is missing and sits at display index 1, after
        /// Name.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, InitNewShimProperty = true, UserSelectable = true)]
        public override string Description {
            get {
                object result = _dataObject["Description"];
                return result == null ? "" : (string)result;
            }
            set { _dataObject["Description"] = value; }
        }

        /// <summary>
        /// The value comes from the base class. Unlike the partition wrapper, this override is also
        /// marked InitNewShimProperty and UserSelectable while staying hidden from the views.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, InitNewShimProperty = true, UserSelectable = true)]
        public override CommunicationStateEnum CommunicationStatus {
            get {
                return base.CommunicationStatus;
            }
        }

        /// <summary>
        /// Overridden only to hide it from the dynamic views; the value comes from the base class.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device {
            get {
                return base.Device;
            }
        }

        /// <summary>
        /// Returns Int32.MinValue when the entry is missing, which GetParentPanel treats as "no
        /// panel".
        /// </summary>
        public Int32 PanelID {
            get {
                object result = _dataObject["PanelID"];
                return result == null ? Int32.MinValue : (Int32)result;
            }
            set { _dataObject["PanelID"] = value; }
        }

        /// <summary>
        /// Returns -1 when the entry is missing, not Int32.MinValue as PanelID and ObjectID do, so
        /// callers testing for a missing zone number must compare against -1.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public Int32 ZoneNumber
        {
            get
            {
                object result = _dataObject["ZoneNumber"];
                return result == null ? -1 : (Int32)result;
            }
            set { _dataObject["ZoneNumber"] = value; }
        }

        /// <summary>
        /// Stored as an int and read back as the enum, with Unknown when the entry is missing.
        /// HealthStatus is derived from this value.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCZoneStatus.Unknown })]
        public DSCZoneStatus ZoneStatus
        {
            get
            {
                object result = _dataObject["ZoneStatus"];
                return result == null ? DSCZoneStatus.Unknown : (DSCZoneStatus)result;
            }
            set { _dataObject["ZoneStatus"] = (int)value; }
        }

        /// <summary>
        /// Unlike the other zone statuses, this property is not marked ShowInMaps. It defaults to
        /// Unknown, which is excluded from journal filters.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCZoneAlarmStatus.Unknown })]
        public DSCZoneAlarmStatus AlarmStatus
        {
            get
            {
                object result = _dataObject["AlarmStatus"];
                return result == null ? DSCZoneAlarmStatus.Unknown : (DSCZoneAlarmStatus)result;
            }
            set { _dataObject["AlarmStatus"] = (int)value; }
        }

        /// <summary>
        /// Builds the key from the enum member name. For example, AlarmStatus Unknown looks up
        /// "ConnectedPro.Common.DSC.Objects.DSCZoneAlarmStatus_Unknown", so each enum member needs
        /// a resource entry.
        /// </summary>
        public string DisplayAlarmStatus
        {
            get
            {
                _displayAlarmStatus = AlarmStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCZoneAlarmStatus_" + this._displayAlarmStatus);
            }
        }

        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] {DSCZoneTamperStatus.Unknown})]
        public DSCZoneTamperStatus TamperStatus
        {
            get
            {
                object result = _dataObject["TamperStatus"];
                return result == null ? DSCZoneTamperStatus.Unknown : (DSCZoneTamperStatus)result;
            }
            set { _dataObject["TamperStatus"] = (int)value; }
        }

        /// <summary>
        /// Uses the same key scheme with the prefix "DSCZoneTamperStatus_".
        /// </summary>
        public string DisplayTamperStatus
        {
            get
            {
                _displayTamperStatus = TamperStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCZoneTamperStatus_" + this._displayTamperStatus);
            }
        }

        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCZoneFaultStatus.Unknown })]
        public DSCZoneFaultStatus FaultStatus
        {
            get
            {
                object result = _dataObject["FaultStatus"];
                return result == null ? DSCZoneFaultStatus.Unknown : (DSCZoneFaultStatus)result;
            }
            set { _dataObject["FaultStatus"] = (int)value; }
        }

        /// <summary>
        /// Uses the same key scheme with the prefix "DSCZoneFaultStatus_".
        /// </summary>
        public string DisplayFaultStatus
        {
            get
            {
                _displayFaultStatus = FaultStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCZoneFaultStatus_" + this._displayFaultStatus);
            }
        }

        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7, ShowInMaps = true, InitNewShimProperty = true, UserSelectable = true, JournalFilterExclusions = new object[] { DSCZoneOpenStatus.Unknown })]
        public DSCZoneOpenStatus OpenStatus
        {
            get
            {
                object result = _dataObject["OpenStatus"];
                return result == null ? DSCZoneOpenStatus.Unknown : (DSCZoneOpenStatus)result;
            }
            set { _dataObject["OpenStatus"] = (int)value; }
        }

        /// <summary>
        /// Uses the same key scheme with the prefix "DSCZoneOpenStatus_".
        /// </summary>
        public string DisplayOpenStatus
        {
            get
            {
                _displayOpenStatus = OpenStatus.ToString();
                return ManagedResources.FindResourceString("ConnectedPro.Common.DSC.Objects.DSCZoneOpenStatus_" + this._displayOpenStatus);
            }
        }

        /// <summary>
        /// Has no ClientDisplay attribute and no display-text property. It is stored as an int and
        /// reads as Unknown when the entry is missing.
        /// </summary>
        public DSCZoneUseStatus UseStatus {
            get {
                object result = _dataObject["UseStatus"];
                return result == null ? DSCZoneUseStatus.Unknown : (DSCZoneUseStatus)result;
            }
            set { _dataObject["UseStatus"] = (int)value; }
        }

        #endregion

        #region [DataRetrieval]
        /// <summary>
        /// Queries for the DSCPanel whose ObjectID equals PanelID, but only when nothing is cached
        /// and PanelID is non-negative. A failed lookup leaves parentPanel null, so the next call
        /// queries again.
        /// </summary>
        public void GetParentPanel() {
            if ((parentPanel == null) && (PanelID >= 0)) {
                object bw = ClientServerConnection.Instance.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPanel",
                "ObjectID=?",
                new object[] { PanelID },
                false);
                parentPanel = bw as CoreDSO;
            }
        }

        /// <summary>
        /// Triggers the lazy load first. Returns an empty string when no panel is found. This class
        /// exposes only the panel's name, not the panel record itself.
        /// </summary>
        public string PanelName {
            get {
                GetParentPanel();
                return parentPanel != null ? parentPanel["Name"].ToString() : String.Empty;
            }
        }
        #endregion.

        #region [Actions]
        /// <summary>
        /// The action Guids live in plain fields, not in _dataObject, and start as Guid.Empty. The
        /// setter clears the cached name and notifies "AlarmStatusActionName"; that string must
        /// match the name property's identifier exactly for bound views to refresh.
        /// </summary>
        private Guid _alarmActionGUID;
        public System.Guid AlarmActionGuid {
            get
            {
                object result = _alarmActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set {
                _alarmActionGUID = value;
                _alarmStatusActionName = String.Empty;
                NotifyPropertyChanged("AlarmStatusActionName");
            }
        }

        private string _alarmStatusActionName;
        /// <summary>
        /// A null or empty cache triggers a lookup, so an action whose name resolves to an empty
        /// string is queried again on every read.
        /// </summary>
        public string AlarmStatusActionName {
            get {
                if (string.IsNullOrEmpty(_alarmStatusActionName)) {
                    _alarmStatusActionName = GetLocalizedActionName(AlarmActionGuid);
                }
                return _alarmStatusActionName;
            }
        }

        private Guid _faultActionGUID;
        /// <summary>
        /// Uses the same reset-and-notify pattern as AlarmActionGuid, for FaultStatusActionName.
        /// </summary>
        public System.Guid FaultActionGuid {
            get
            {
                object result = _faultActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set {
                _faultActionGUID = value;
                _faultStatusActionName = String.Empty;
                NotifyPropertyChanged("FaultStatusActionName");
            }
        }

        private string _faultStatusActionName;
        public string FaultStatusActionName {
            get {
                if (string.IsNullOrEmpty(_faultStatusActionName)) {
                    _faultStatusActionName = GetLocalizedActionName(FaultActionGuid);
                }
                return _faultStatusActionName;
            }
        }

        private Guid _openActionGUID;
        /// <summary>
        /// Uses the same reset-and-notify pattern, for OpenStatusActionName.
        /// </summary>
        public System.Guid OpenActionGuid {
            get
            {
                object result = _openActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set {
                _openActionGUID = value;
                _openStatusActionName = String.Empty;
                NotifyPropertyChanged("OpenStatusActionName");
            }
        }

        private string _openStatusActionName;
        public string OpenStatusActionName {
            get {
                if (string.IsNullOrEmpty(_openStatusActionName)) {
                    _openStatusActionName = GetLocalizedActionName(OpenActionGuid);
                }
                return _openStatusActionName;
            }
        }

        private Guid _tamperArmedActionGUID;
        /// <summary>
        /// Uses the same reset-and-notify pattern, for TamperStatusActionName, backed by
        /// _tamperArmedActionGUID.
        /// </summary>
        public System.Guid TamperActionGuid {
            get
            {
                object result = _tamperArmedActionGUID;
                return result == null ? System.Guid.Empty : (System.Guid)result;
            }
            set {
                _tamperArmedActionGUID = value;
                _tamperStatusActionName = String.Empty;
                NotifyPropertyChanged("TamperStatusActionName");
            }
        }

        private string _tamperStatusActionName;
        public string TamperStatusActionName {
            get {
                if (string.IsNullOrEmpty(_tamperStatusActionName)) {
                    _tamperStatusActionName = GetLocalizedActionName(TamperActionGuid);
                }
                return _tamperStatusActionName;
            }
        }

        /// <summary>
        /// Returns the "NoneSelected" resource string for Guid.Empty or when no ActionItemLite can
        /// be built for that GUID. Otherwise it returns the action item's LocalizedName. It queries
        /// the server on every call; caching happens only in the name properties.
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
                    // The name has already been copied, so the wrapper is disposed before
                    // returning.
                    actionItem.Dispose();
                }
            }

            return retVal;
        }
        #endregion

        /// <summary>
        /// Returns false when the entry is missing. It reads the key "SendToMonitorStation", which
        /// differs from the partition wrapper's "SendMonitoringStation", so each key must match its
        /// own record type.
        /// </summary>
        public bool SendToMonitorStation
        {
            get
            { 
                object result = _dataObject["SendToMonitorStation"];
                return result == null ? false : (bool)result;
            }
            set { _dataObject["SendToMonitorStation"] = value; }
        }
    }
}
