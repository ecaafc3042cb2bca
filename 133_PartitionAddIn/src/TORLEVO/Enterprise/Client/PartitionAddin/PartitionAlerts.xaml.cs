/*
 * A WPF user control that lets a user choose which action runs when a partition reaches a given
 * alarm, armed or ready state. The partition comes in through DataObject as a PartitionLite. Its
 * Container holds ActionSourceLite records, and each record links a property name and a numeric
 * state value to an ActionGUID. Initialize calls setAlertGuid, which copies those ActionGUIDs onto
 * the partition's guid properties, so DataObject must be set before Initialize runs or nothing is
 * read. Each Add or Remove button handler passes a property name, the state as invariant-culture
 * integer text, and its label to AlertPicker or RemoveAlert. Those methods create, update or mark
 * for deletion the matching record and set ObjectModified on the partition.
 */
using System;
using System.AddIn;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework;


using JALBERIO.Unified.Client.Core.Misc;

using LanneDex.CrossFire.Common.DataServiceLayer;

using System.Globalization;

using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

using JALBERIO.Unified.Client.Core.MiscControls;

using System.Xaml;

using System.Linq.Expressions;
using System.Dynamic;

using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;

using TORLEVO.Enterprise.Client.Core.Objects;
using ConnectedPro.Common.DSC.Objects;

using TORLEVO.Enterprise.Common.EventManagement;

namespace TORLEVO.Enterprise.Client.PartitionAddin
{
    /// <summary>
    /// Interaction logic for PartitionAlerts.xaml
    /// </summary>
    public partial class PartitionAlerts : UserControlBase, INotifyPropertyChanged
    {

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PartitionAlerts(bool expanded)
        {
            // Builds the XAML-defined elements, including the status labels that the button
            // handlers write to, so it must run before any of those fields are used.
            InitializeComponent();

            Loaded += new RoutedEventHandler(Edit_Loaded);
            // Stores the constructor argument as the local value of InitiallyExpandedProperty,
            // which overrides that property's registered default of false.
            InitiallyExpanded = expanded;
        }

        #endregion

        #region Implementation
        /// <summary>
        /// Detaches the Loaded handler so that it runs only once, even when this page is loaded more than once.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing works even with a new delegate instance, because delegates compare equal by
            // target and method, so this detaches the handler added in the constructor.
            Loaded -= new RoutedEventHandler(Edit_Loaded);
        }


        /// <summary>
        /// Returns true exactly when sender is a CoreDSO or a subclass of it. A null or other
        /// sender gives false, and e is ignored.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var coreDso = sender as CoreDSO;
            if (coreDso != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Defaults are false for InitiallyExpanded and true for DisplayExpander.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
                    DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(PartitionAlerts), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
                    DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(PartitionAlerts), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header text is looked up once, when the static fields are initialized, so
        /// every instance shares that one value rather than reading the resource again.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
                DependencyProperty.Register("HeaderTitle", typeof(object), typeof(PartitionAlerts), new UIPropertyMetadata(ManagedResources.FindResourceString("DSCPartitionAlertHeader")));

        /// <summary>
        /// Registered without metadata, so the default is null and there is no change callback.
        /// PropertyChanged fires only when the value is assigned through the CLR setter, not when a
        /// binding or SetValue changes it directly.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
                DependencyProperty.Register("DataObject", typeof(object), typeof(PartitionAlerts));

        #endregion

        #region Properties

        /// <summary>
        /// An Attached Property that indicates if the expander is expanded by default
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The header title associated with the current widget instance
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }


        /// <summary>
        /// DataObject
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // The value is stored before the notification is raised, so listeners reading
                // DataObject see the new value.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // The base initialization runs first. setAlertGuid then reads DataObject and only has
            // an effect if DataObject was already assigned.
            base.Initialize(appServices, uniqueInstance, optionalArgs);
            setAlertGuid();
        }

        public override void PublishEventsAndMethods()
        {
            // no data passers
        }

        public override void Shutdown()
        {
            // Only base cleanup runs; this control releases nothing of its own.
            base.Shutdown();
        }

        /// <summary>
        /// This method sets the Alert Action GUID properties in PartitionLite Object based on the Action Sources attached to partition.
        /// The Guid properties AlarmActionGuid, ArmActionGuid, DisarmActionGuid, StayArmActionGuid and  ReadyActionGuid are defined on
        /// PartitionLite, as they are used for enabling/disabling the edit controls.
        /// </summary>
        protected virtual void setAlertGuid()
        {
            // Returns early, leaving every guid property unchanged, when DataObject is not a
            // PartitionLite or its Container is null or empty.
            PartitionLite pLite = DataObject as PartitionLite;
            if (pLite == null || pLite.Container == null || pLite.Container.Count == 0)
                return;

            // The query is lazy, so Container is enumerated once by Count() and again by the
            // foreach.
            var actionSourceList = from x in pLite.Container where x is ActionSourceLite select x as ActionSourceLite;
            if (actionSourceList == null || actionSourceList.Count() == 0)
                return;

            foreach (var actionSource in actionSourceList)
            {
                // PropertyName is matched case-insensitively here, whereas AlertPicker and
                // RemoveAlert compare it with ordinal ==.
                if (string.Compare(actionSource.PropertyName, "AlarmStatus", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    DSCPartitionAlarmStatus status = DSCPartitionAlarmStatus.Alarmed;
                    // Enum.TryParse accepts enum names or numeric text, such as the integer
                    // strings that AlertPicker stores. It overwrites the initial value, and a
                    // record whose value cannot be parsed is skipped.
                    if (Enum.TryParse<DSCPartitionAlarmStatus>(actionSource.PropertyValue, out status).Equals(false))
                    {
                        continue;
                    }
                    // Only the Alarmed state sets a guid; a parsed numeric value that is not a
                    // defined member falls to default and is ignored.
                    switch (status)
                    {
                        case DSCPartitionAlarmStatus.Alarmed:
                            {
                                pLite.AlarmActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        default:
                            {
                                //Do nothing
                                break;
                            }
                    }
                }
                else if (string.Compare(actionSource.PropertyName, "ArmedStatus", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    DSCPartitionArmedStatus status = DSCPartitionArmedStatus.Unknown;
                    if (Enum.TryParse<DSCPartitionArmedStatus>(actionSource.PropertyValue, out status).Equals(false))
                    {
                        continue;
                    }
                    // The three armed states share the property name ArmedStatus and are told
                    // apart only by value, each writing its own guid. When several records carry
                    // the same value, the last one in Container wins.
                    switch (status)
                    {
                        case DSCPartitionArmedStatus.Armed:
                            {
                                pLite.ArmActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        case DSCPartitionArmedStatus.Disarmed:
                            {
                                pLite.DisarmActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        case DSCPartitionArmedStatus.StayArmed:
                            {
                                pLite.StayArmActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        default:
                            {
                                //Do nothing
                                break;
                            }
                    }
                }
                else if (string.Compare(actionSource.PropertyName, "ReadyStatus", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    DSCPartitionReadyStatus status = DSCPartitionReadyStatus.Ready;
                    if (Enum.TryParse<DSCPartitionReadyStatus>(actionSource.PropertyValue, out status).Equals(false))
                    {
                        continue;
                    }

                    switch (status)
                    {
                        // Only the Ready state is mapped; any other parsed value leaves
                        // ReadyActionGuid as it was.
                        case DSCPartitionReadyStatus.Ready:
                            {
                                pLite.ReadyActionGuid = actionSource.ActionGUID;
                                break;
                            }
                        default:
                            {
                                //Do nothing
                                break;
                            }
                    }

                }
            }

        }

        private void AddAlarmStatusButton_Click(object sender, RoutedEventArgs e)
        {
            // The enum member is converted to its underlying integer and then to invariant-culture
            // text; a member with value n becomes "n". This is the same text that setAlertGuid
            // parses back and that RemoveAlert matches against.
            AlertPicker("AlarmStatus", Convert.ToInt32(DSCPartitionAlarmStatus.Alarmed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), AlarmStatusAction);
        }

        private void RemoveAlarmStatusButton_Click(object sender, RoutedEventArgs e)
        {
            // Uses the same name and value pair as the add handler so that the same record is
            // found. The label is reset to the localized none-selected text whether or not a
            // record was found.
            RemoveAlert("AlarmStatus", Convert.ToInt32(DSCPartitionAlarmStatus.Alarmed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), AlarmStatusAction);
            AlarmStatusAction.Content = ManagedResources.FindResourceString("LanneDex.NextGen.PaneAddin.NoneSelected");

        }

        private void AddArmedStatusButton_Click(object sender, RoutedEventArgs e)
        {
            // ArmedStatus is shared by the Armed, StayArmed and Disarmed buttons; only the value
            // text keeps their records apart.
            AlertPicker("ArmedStatus", Convert.ToInt32(DSCPartitionArmedStatus.Armed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), ArmedStatusAction);

        }

        private void RemoveArmedStatusButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("ArmedStatus", Convert.ToInt32(DSCPartitionArmedStatus.Armed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), ArmedStatusAction);
            ArmedStatusAction.Content = ManagedResources.FindResourceString("LanneDex.NextGen.PaneAddin.NoneSelected");

        }

        private void AddStayArmedStatusButton_Click(object sender, RoutedEventArgs e)
        {
            AlertPicker("ArmedStatus", Convert.ToInt32(DSCPartitionArmedStatus.StayArmed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), StayArmedStatusAction);

        }

        private void RemoveStayArmedStatusButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("ArmedStatus", Convert.ToInt32(DSCPartitionArmedStatus.StayArmed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), StayArmedStatusAction);
            StayArmedStatusAction.Content = ManagedResources.FindResourceString("LanneDex.NextGen.PaneAddin.NoneSelected");

        }

        private void AddDisarmStatusButton_Click(object sender, RoutedEventArgs e)
        {
            AlertPicker("ArmedStatus", Convert.ToInt32(DSCPartitionArmedStatus.Disarmed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), DisarmStatusAction);
        }

        private void RemoveDisarmStatusButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("ArmedStatus", Convert.ToInt32(DSCPartitionArmedStatus.Disarmed, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), DisarmStatusAction);
            DisarmStatusAction.Content = ManagedResources.FindResourceString("LanneDex.NextGen.PaneAddin.NoneSelected");

        }

        private void AddReadyStausButton_Click(object sender, RoutedEventArgs e)
        {
            AlertPicker("ReadyStatus", Convert.ToInt32(DSCPartitionReadyStatus.Ready, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), ReadyStatusAction);

        }

        private void RemoveReadyStatusButton_Click(object sender, RoutedEventArgs e)
        {
            RemoveAlert("ReadyStatus", Convert.ToInt32(DSCPartitionReadyStatus.Ready, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture), ReadyStatusAction);
            ReadyStatusAction.Content = ManagedResources.FindResourceString("LanneDex.NextGen.PaneAddin.NoneSelected");

        }

        /// <summary>
        /// This method opens up an object Selector Window  ;for selecting the Actions in ACTION  & ACTION GROUP object type  and associate it with 
        /// the Panels in the AlertPanelBorder Stackpanel at the bottom of the partitionAlert view. For this operation as the base DSO is partition DSO
        /// created a Action Source DSO and assigned it to the partition Dso.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        private void AlertPicker(string propertyName, string propertyValue, Label label)
        {
            // The selector lists only ActionItemLite objects, and single selection mode makes
            // SelectedObjectList[0] the only choice that matters.
            ObjectSelectorWindow window = new ObjectSelectorWindow(new Type[] { typeof(ActionItemLite) }, true);

            window.ObjectSelectionMode = SelectionMode.Single;
            // ShowDialog returns a nullable bool, so cancelling or closing the window (false or
            // null) leaves the partition and the label unchanged.
            if (window.ShowDialog() == true)
            {
                if (window.SelectedObjectList.Count != 0)
                {

                    // DataObject must be a PartitionLite here. Otherwise the as cast yields null
                    // and the member access throws.
                    CoreDSO dso = (this.DataObject as DsoLiteBase).GetDso() as CoreDSO;

                    CoreDSO actionSourceDSo = null;
                    foreach (DsoLiteBase actionSource in (this.DataObject as PartitionLite).Container)
                    {
                        CoreDSO actionSourceDsoEachItem = actionSource.GetDso();

                        // Records are recognised by comparing type full names, so items of any
                        // other type in Container are passed over.
                        if (actionSourceDsoEachItem.TypeFullName == typeof(TORLEVO.Enterprise.Common.EventManagement.ActionSource).FullName)
                        {
                            // A record is identified by three fields: PropertyName, the numeric
                            // PropertyValue and SourceGUID equal to this partition's GUID. Only
                            // the first live match is used.
                            if (((string)actionSourceDsoEachItem["PropertyName"] == propertyName) && ((string)actionSourceDsoEachItem["PropertyValue"] == propertyValue) &&
                                ((Guid)actionSourceDsoEachItem["SourceGUID"] == (Guid)dso["GUID"]))
                            {

                                // A matching record that is already deleted is not reused: the
                                // loop skips it, so a fresh record is created below when no live
                                // record matches.
                                if ((actionSourceDsoEachItem.State != ObjectState.FakeDeleted) && (actionSourceDsoEachItem.State != ObjectState.Deleted))
                                {
                                    actionSourceDSo = actionSourceDsoEachItem;
                                    break;
                                }
                            }
                        }
                    }


                    // With no live match, a new ActionSource record is built. It gets a fresh
                    // GUID, the requested name and value, and the partition's GUID and type name
                    // as its source, then is added to Container, where setAlertGuid and later
                    // searches find it.
                    if (actionSourceDSo == null)
                    {
                        //Create CoreDso of Type ActionSource since its not existing currently
                        actionSourceDSo = new CoreDSO(typeof(TORLEVO.Enterprise.Common.EventManagement.ActionSource).FullName);
                        actionSourceDSo["GUID"] = System.Guid.NewGuid();
                        actionSourceDSo["PropertyName"] = propertyName;
                        actionSourceDSo["PropertyValue"] = propertyValue;
                        actionSourceDSo["SourceGUID"] = dso["GUID"];
                        actionSourceDSo["SourceType"] = dso.TypeFullName;

                        (this.DataObject as PartitionLite).Container.Add(new ActionSourceLite(actionSourceDSo));
                    }

                    // If the selected object is not a CoreDSO, nothing below runs. A record
                    // created above still stays in Container, without an ActionGUID and without
                    // ObjectModified being set.
                    CoreDSO coreDso = window.SelectedObjectList[0] as CoreDSO;

                    if (coreDso != null)
                    {
                        // The lite wrapper is preferred, because it supplies the GUID and a
                        // localized display name. Otherwise the raw GUID and Name fields of the
                        // CoreDSO are used.
                        ActionItemLite actionItemLiteSelectedItem = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as ActionItemLite;

                        if (actionItemLiteSelectedItem != null)
                        {
                            // Writing ActionGUID into the shared CoreDSO updates the existing
                            // record or the one just added, and the label shows the chosen
                            // action's name.
                            actionSourceDSo["ActionGUID"] = actionItemLiteSelectedItem.GUID;
                            label.Content = actionItemLiteSelectedItem.LocalizedName;
                        }
                        else
                        {
                            actionSourceDSo["ActionGUID"] = coreDso["GUID"];
                            label.Content = (string)coreDso["Name"];
                        }
                        (this.DataObject as PartitionLite).ObjectModified = true;
                    }

                }
            }

        }


        /// <summary>
        /// This method removes the ActionSource objects mapping from that panel in  AlertPanelBorder stackpanel at the bottom of the page 
        /// Teh bottom panel in teh partitionAlert view has a link a small label with 'x' image, click on that will clear the mapping and the panel will
        /// look blank after it.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        private void RemoveAlert(string propertyName, string propertyValue, Label label)
        {
            // Same precondition as AlertPicker: DataObject must be a PartitionLite, or the cast
            // and member access throw.
            CoreDSO dso = (this.DataObject as DsoLiteBase).GetDso() as CoreDSO;
            foreach (DsoLiteBase actionSource in (this.DataObject as PartitionLite).Container)
            {

                CoreDSO actionSourceDsoEachItem = actionSource.GetDso();
                if (actionSourceDsoEachItem.TypeFullName == typeof(TORLEVO.Enterprise.Common.EventManagement.ActionSource).FullName)
                {
                    // The match uses the same three fields as AlertPicker, but it also folds the
                    // state check into the condition, so records that are already deleted or
                    // fake-deleted are never marked again.
                    if (((string)actionSourceDsoEachItem["PropertyName"] == propertyName) && ((string)actionSourceDsoEachItem["PropertyValue"] == propertyValue) &&
                                  ((System.Guid)actionSourceDsoEachItem["SourceGUID"] == (System.Guid)dso["GUID"]) &&
                                  (actionSourceDsoEachItem.State != ObjectState.FakeDeleted) && (actionSourceDsoEachItem.State != ObjectState.Deleted))
                    {

                        // Only the first live matching record is marked and ObjectModified is set only
                        // then. With no match, nothing changes on the partition, but the caller
                        // still resets the label.
                        actionSource.MarkForDeletion(true, true);

                        (this.DataObject as PartitionLite).ObjectModified = true;

                        break;
                    }
                }

            }
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Handles property changed event.
        /// </summary>
        /// <param name="property"></param>
        public void OnPropertyChanged(string property)
        {
            // The handler is invoked only when at least one subscriber is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Raised in this code only by the DataObject setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #endregion
    }
}
