/*
 * Lets an operator link a DSC zone's alarm, tamper, fault and open states to action items by
 * keeping ActionSource child objects in the zone's Container. Each Add button passes a property
 * name, the Active member's integer value as text, and its label to AlertPicker, which reuses or
 * creates the matching ActionSource and records the chosen action's GUID. Each Remove button
 * passes the same pair to RemoveAlert, which marks the match for deletion. On Initialize,
 * setAlertGuid reads the existing ActionSources back onto the ZoneLite's four action-guid
 * properties. All three paths read DataObject, so it must hold the zone before they run.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Linq;

using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;

using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;

using ConnectedPro.Common.DSC.Objects;
using TORLEVO.Enterprise.Common.EventManagement;

namespace DSCZoneAddin
{
    /// <summary>
    /// Interaction logic for ZoneAlerts.xaml
    /// </summary>
    public partial class ZoneAlerts : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Registered once for the type with a default of false; the constructor then overwrites it
        /// from its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(ZoneAlerts), new UIPropertyMetadata(false));

        /// <summary>
        /// Defaults to true, so the expander widget shows unless a host sets it to false.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ZoneAlerts), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header string is looked up once, when this static field is initialized, and
        /// that single value is the default for every instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(ZoneAlerts), new UIPropertyMetadata(ManagedResources.FindResourceString("DSCZoneAlertHeader")));

        /// <summary>
        /// Has no default metadata, so DataObject reads as null until a host assigns the zone.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(ZoneAlerts));

        public ZoneAlerts(bool expanded)
        {
            InitializeComponent();
            // Subscribed before InitiallyExpanded is set; the handler does nothing but remove
            // itself on the first Loaded.
            this.Loaded += new RoutedEventHandler(Edit_Loaded);
            this.InitiallyExpanded = expanded;
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing a freshly built delegate works because delegates compare equal by target
            // and method, so the handler runs once per instance.
            this.Loaded -= new RoutedEventHandler(Edit_Loaded);
        }

        /// <summary>
        /// Returns true for any CoreDSO sender and false for null or any other type; the EventArgs
        /// are not read.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            CoreDSO coreDSO = sender as CoreDSO;
            if (coreDSO != null)
            {
                return true;
            }
            return false;
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            // Runs after the base initialization. If DataObject is not yet a ZoneLite with
            // children at this point, setAlertGuid returns and the action-guid properties keep
            // their values.
            setAlertGuid();
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        private void AddAlarmButton_Click(object sender, RoutedEventArgs e)
        {
            // The Active member is converted to its integer and written with invariant digits, so
            // the stored PropertyValue is numeric text, not the member name; the Remove button
            // must pass the same text to find the row.
            AlertPicker("AlarmStatus", Convert.ToInt32(DSCZoneAlarmStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), AlarmStatusAction);
        }

        private void RemoveAlarmButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("AlarmStatus", Convert.ToInt32(DSCZoneAlarmStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), AlarmStatusAction);
            // The label is reset even when RemoveAlert found no matching row.
            this.AlarmStatusAction.Content = ManagedResources.FindResourceString("NoneSelected");
        }
        private void AddTamperButton_Click(object sender, RoutedEventArgs e)
        {
            // Same pairing as the alarm button, keyed on TamperStatus.
            AlertPicker("TamperStatus", Convert.ToInt32(DSCZoneTamperStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), TamperStatusAction);
        }

        private void RemoveTamperButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("TamperStatus", Convert.ToInt32(DSCZoneTamperStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), TamperStatusAction);
            this.TamperStatusAction.Content = ManagedResources.FindResourceString("NoneSelected");

        }
        private void AddFaultButton_Click(object sender, RoutedEventArgs e)
        {
            // Same pairing as the alarm button, keyed on FaultStatus.
            AlertPicker("FaultStatus", Convert.ToInt32(DSCZoneFaultStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), FaultStatusAction);
        }

        private void RemoveFaultButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("FaultStatus", Convert.ToInt32(DSCZoneFaultStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), FaultStatusAction);
            this.FaultStatusAction.Content = ManagedResources.FindResourceString("NoneSelected");

        }

        private void AddOpenStatusButton_Click(object sender, RoutedEventArgs e)
        {
            // Same pairing as the alarm button, keyed on OpenStatus.
            AlertPicker("OpenStatus", Convert.ToInt32(DSCZoneOpenStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), OpenStatusAction);

        }

        private void RemoveOpenStatusButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("OpenStatus", Convert.ToInt32(DSCZoneOpenStatus.Active, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), OpenStatusAction);

            this.OpenStatusAction.Content = ManagedResources.FindResourceString("NoneSelected");
        }

        /// <summary>
        /// Sets the value of the InitiallyExpanded property. Specifies whether or not the control contents are initially expanded or collapsed.
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(ZoneAlerts.InitiallyExpandedProperty); }
            set { SetValue(ZoneAlerts.InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Sets the value of the DisplayExpander property. Specifies whether or not the outer ExpanderControl shows the expander widget.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(ZoneAlerts.DisplayExpanderProperty); }
            set { SetValue(ZoneAlerts.DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Sets the value of HeaderTitle property.
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(ZoneAlerts.HeaderTitleProperty); }
            set { SetValue(ZoneAlerts.HeaderTitleProperty, value); }
        }

        //used to pass along generic data and information, typically be a CXClientLite object.
        public object DataObject
        {
            get { return GetValue(ZoneAlerts.DataObjectProperty); }
            set
            {
                SetValue(ZoneAlerts.DataObjectProperty, value);
                // Raised only when this CLR setter is used; a binding or a direct SetValue on
                // DataObjectProperty changes the value without this notification.
                OnPropertyChanged("DataObject");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            // With no subscribers, raising the event does nothing.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /**
        * @name AlertPicker
        *
        * @param -PropertyName field to set
        * @param PropertyValue value to set
        * @param - label to set
         **/
        private void AlertPicker(string propertyName, string propertyValue, Label label)
        {
            // Lets the operator pick exactly one ActionItemLite. A live ActionSource already on this
            // zone with the same PropertyName and PropertyValue is reused so the alert keeps one
            // link; otherwise a new one is added to the zone's Container. Cancelling or choosing
            // nothing changes nothing.
            var objSelector = new ObjectSelectorWindow(new Type[] { typeof(ActionItemLite) }, true)
            {
                // Single selection, so SelectedObjectList holds at most the one item read below.
                ObjectSelectionMode = SelectionMode.Single
            };

            // ShowDialog returns a nullable bool; only an explicit true continues, so false and
            // null both act as cancel.
            if (objSelector.ShowDialog() == true)
            {
                if (objSelector.SelectedObjectList.Count != 0)
                {
                    // The zone's own DSO supplies the GUID that an ActionSource's SourceGUID must
                    // equal to belong to this zone; DataObject is expected to be a ZoneLite here.
                    var zoneCoreDSO = (DataObject as DsoLiteBase).GetDso();
                    CoreDSO selectedActionSource = null;
                foreach (DsoLiteBase childobj in ((DataObject as ZoneLite).Container))
                    {
                        var coreDSO = childobj.GetDso();
                        // Container can hold other child types; only ActionSource DSOs are
                        // compared.
                        if (coreDSO.TypeFullName != typeof(ActionSource).FullName) { continue; }// not an actionsource
                        // Name and value are compared with ==, which is ordinal and
                        // case-sensitive, so "alarmstatus" would not match "AlarmStatus" here.
                        if ((string)coreDSO["PropertyName"] == propertyName && (string)coreDSO["PropertyValue"] == propertyValue)
                        {
                            // Rows in the FakeDeleted or Deleted state are skipped, so an Add
                            // after a Remove creates a new ActionSource instead of reusing the
                            // marked one.
                            if ((Guid)coreDSO["SourceGUID"] == (Guid)zoneCoreDSO["GUID"] &&
                                coreDSO.State != ObjectState.FakeDeleted && coreDSO.State != ObjectState.Deleted)
                            {
                                selectedActionSource = coreDSO;
                                break;
                            }
                        }
                    }

                    if (selectedActionSource == null)
                    {
                        // A new ActionSource gets a fresh GUID, the name and value pair that
                        // identifies the alert, and the zone as its source; ActionGUID is filled
                        // in below.
                        selectedActionSource = new CoreDSO(typeof(ActionSource).FullName);
                        selectedActionSource["GUID"] = Guid.NewGuid();
                        selectedActionSource["PropertyName"] = propertyName;
                        selectedActionSource["PropertyValue"] = propertyValue;
                        // SourceGUID is what the search loop above and RemoveAlert use to tie a
                        // row to this zone.
                        selectedActionSource["SourceGUID"] = zoneCoreDSO["GUID"];
                        selectedActionSource["SourceType"] = zoneCoreDSO.TypeFullName;

                        (DataObject as DsoLiteBase).Container.Add(new ActionSourceLite(selectedActionSource));
                    }

                    // Only the first selected item is read, and the steps below run only when it
                    // is a CoreDSO.
                    var selectedAction = objSelector.SelectedObjectList[0] as CoreDSO;
                    if (selectedAction != null)
                    {
                        // When the DSO converts to an ActionItemLite, that object's GUID and
                        // localized name are used; otherwise the DSO's raw GUID and Name fields
                        // are read.
                        var selectedActionItem = GuiStaticLibrary.GetLiteDsoFromCoreDso(selectedAction) as ActionItemLite;
                        if (selectedActionItem != null)
                        {
                            // On a reused ActionSource this replaces the action previously linked
                            // to the alert.
                            selectedActionSource["ActionGUID"] = selectedActionItem.GUID;
                            label.Content = selectedActionItem.LocalizedName;
                        }
                        else
                        {
                            selectedActionSource["ActionGUID"] = selectedAction["GUID"];
                            label.Content = (string)selectedAction["Name"];
                        }

                        (DataObject as DsoLiteBase).ObjectModified = true;
                    }
                }
            }
        }
        /**
        * @name RemoveAlert
        *
        * @param -PropertyName field to remove
        * @param PropertyValue value to remove
        * @param - label to remove
         **/
        private void RemoveAlert(string propertyName, string propertyValue, Label label)
        {
            // Marks the first live ActionSource on this zone with the given name and value for deletion
            // and flags the zone as modified. Later matches are left as they are, and when none
            // match nothing changes.
            var zoneCoreDSO = (DataObject as DsoLiteBase).GetDso();
            // The container is reached through DsoLiteBase here, while AlertPicker reaches it
            // through ZoneLite.
            foreach (DsoLiteBase childobj in (DataObject as DsoLiteBase).Container)
            {
                var coreDSO = childobj.GetDso();

                if (coreDSO.TypeFullName != typeof(ActionSource).FullName)
                { continue; }// not an actionsource

                if ((string)coreDSO["PropertyName"] == propertyName && (string)coreDSO["PropertyValue"] == propertyValue)
                {
                    // Uses the same ownership and state checks as AlertPicker, so an already
                    // deleted row is not marked again and an ActionSource with another SourceGUID
                    // is left alone.
                    if ((Guid)coreDSO["SourceGUID"] == (Guid)zoneCoreDSO["GUID"] &&
                        coreDSO.State != ObjectState.FakeDeleted && coreDSO.State != ObjectState.Deleted)
                    {
                        // The arguments are passed as they stand, and the zone is flagged modified
                        // only when a row was actually marked.
                        childobj.MarkForDeletion(true,true);
                        (DataObject as DsoLiteBase).ObjectModified = true;

                        break;
                    }
                }
            }
        }
        /**
        * @name setAlertGuid
        *
        * @param -None
        *  setting the zone's action guids from its action sources
         **/
        protected virtual void setAlertGuid() {
            //return if the zone is null or has no children
            if (!(this.DataObject is ZoneLite zoneLiteObj) ||
               !(zoneLiteObj.Container != null &&
                zoneLiteObj.Container.Count != 0))
                return;

            //get all interested action source
            var actionSources = zoneLiteObj.Container.Where(x => x is ActionSourceLite).
                Select(x => x as ActionSourceLite);

            //return if there are no action sources
            if (actionSources == null || actionSources.Count() == 0) { return; }

            // Every ActionSourceLite in Container is read, whatever its state or SourceGUID. Given
            // AlarmStatus rows A then B that both parse to Active, AlarmActionGuid ends equal to
            // B's ActionGUID.
            foreach (var actionSource in actionSources)
            {
                // Names are compared ignoring case here, unlike the == checks in AlertPicker and
                // RemoveAlert.
                if (string.Compare(actionSource.PropertyName, "AlarmStatus", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Enum.TryParse accepts member names and numeric text, so the integer string
                    // written by the Add buttons parses back to the Active member; text that fails
                    // to parse skips the row.
                    if (Enum.TryParse<DSCZoneAlarmStatus>(actionSource.PropertyValue, out DSCZoneAlarmStatus PropertyValue).Equals(false))
                    { continue; }
                    // Only Active copies a GUID; any other parsed value leaves the zone's property
                    // untouched.
                    switch (PropertyValue)
                    {
                        case DSCZoneAlarmStatus.Active:
                            {
                                zoneLiteObj.AlarmActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                else if (string.Compare(actionSource.PropertyName, "TamperStatus", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Same parse and copy as for AlarmStatus, into TamperActionGuid.
                    if (Enum.TryParse<DSCZoneTamperStatus>(actionSource.PropertyValue, out DSCZoneTamperStatus PropertyValue).Equals(false))
                    { continue; }
                    switch (PropertyValue)
                    {
                        case DSCZoneTamperStatus.Active:
                            {
                                zoneLiteObj.TamperActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                else if (string.Compare(actionSource.PropertyName, "FaultStatus", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Same parse and copy, into FaultActionGuid.
                    if (Enum.TryParse<DSCZoneFaultStatus>(actionSource.PropertyValue, out DSCZoneFaultStatus PropertyValue).Equals(false))
                    { continue; }
                    switch (PropertyValue)
                    {
                        case DSCZoneFaultStatus.Active:
                            {
                                zoneLiteObj.FaultActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                else if (string.Compare(actionSource.PropertyName, "OpenStatus", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Same parse and copy, into OpenActionGuid.
                    if (Enum.TryParse<DSCZoneOpenStatus>(actionSource.PropertyValue, out DSCZoneOpenStatus PropertyValue).Equals(false))
                    { continue; }
                    switch (PropertyValue)
                    {
                        case DSCZoneOpenStatus.Active:
                            {
                                zoneLiteObj.OpenActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
        }
    }
}
