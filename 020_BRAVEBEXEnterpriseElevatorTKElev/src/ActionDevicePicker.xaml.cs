/*
 * A WPF user control for editing an elevator action: the floors it applies to, and one
 * floor-status action chosen in a combo box for all of them. Whenever DataObject changes,
 * LoadDeviceInfo rebuilds TheList from the detail entries in the action's container. It finds each
 * referenced floor by its stored type and GUID, and restores the combo position. The add and
 * remove buttons edit TheList, and the checkbox handlers collect in _chklist the row ids to
 * remove. Save writes TheList into the container of the lite object given to the constructor, and
 * Shutdown removes the change handler that the constructor adds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorActionAddin
{
    /// <summary>
    ///     Interaction logic for ActionDevicePicker.xaml.
    /// </summary>
    public partial class ActionDevicePicker : UserControlBase
    {
        #region Fields

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register(
            "InitiallyExpanded",
            typeof(bool),
            typeof(ActionDevicePicker),
            new UIPropertyMetadata(true));

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register(
            "DisplayExpander",
            typeof(bool),
            typeof(ActionDevicePicker),
            new UIPropertyMetadata(true));

        /// <summary>
        /// The default header is looked up once, when the static field is initialised, so every
        /// instance shares that resource string until HeaderTitle is set.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register(
            "HeaderTitle",
            typeof(object),
            typeof(ActionDevicePicker),
            new UIPropertyMetadata(ManagedResources.FindResourceString("GPI_Action")));

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(ActionDevicePicker));

        /// <summary>
        /// Filled only by Save, with the floor DSOs of the current rows, and created on first
        /// access through ActionList.
        /// </summary>
        private ObservableCollection<CoreDSO> _actionList;
        private BelreRenElevatorActionLite _actionLiteObj;
        /// <summary>
        /// Holds the checkbox Tag strings of checked rows. RemoveDevice_Click compares them with
        /// each row's ObjectID and then clears the list.
        /// </summary>
        private readonly List<string> _chklist = new List<string>();

        #endregion

        #region Constructors and Destructors

        public ActionDevicePicker(BelreRenElevatorActionLite liteobj)
        {
            // Save writes into this object, while LoadDeviceInfo reads DataObject, so the two are
            // separate references that the caller supplies.
            _actionLiteObj = liteobj;
            this.InitializeComponent();
            // LoadDeviceInfo runs on every later DataObject change. Shutdown must remove the same
            // handler through the same descriptor.
            DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(ActionDevicePicker))
                .AddValueChanged(this, LoadDeviceInfo);
            // Starting with an empty list lets Add and Save work before any DataObject has been
            // set.
            TheList = new ObservableCollection<ActionType>();
        }

        #endregion

        #region Public Properties

        public ObservableCollection<CoreDSO> ActionList =>
            _actionList ?? (_actionList = new ObservableCollection<CoreDSO>());

        /// <summary>
        /// Each call resets TheList and the combo first. Rows are rebuilt only for a clean object
        /// whose container has at least one entry, so a new or modified object shows an empty list.
        /// </summary>
        private void LoadDeviceInfo(object sender, EventArgs e)
        {
            int action = 0;
            var dsoLite = DataObject as DsoLiteBase;
            TheList = new ObservableCollection<ActionType>();
            LstDeviceCollection.ItemsSource = TheList;
            cmbAction.ItemsSource = Enum.GetValues(typeof(FloorStatus));
            if (dsoLite != null && dsoLite.State == ObjectState.Clean && dsoLite.Container.Count > 0)
            {
                // If DataObject is a DsoLiteBase of another type, obj is null and the loop is
                // skipped, so the combo ends at position 0.
                var obj = DataObject as BelreRenElevatorActionLite;
                int selectedIndex = 0;
                if (obj != null)
                    foreach (
                        var containerObj in
                        GuiStaticLibrary.ToCollection(obj.Container))
                        if (containerObj.GetType() == typeof(BelreRenElevatorActionDetailsLite))
                        {
                            var containerItem = containerObj as BelreRenElevatorActionDetailsLite;
                            // selectedIndex keeps the ActionID of the last detail entry. For
                            // example, entries with 2 and then 1 leave the combo at 1; Save gives
                            // every entry the same value.
                            if (containerItem != null) selectedIndex = containerItem.ActionID;
                            var device = GuiStaticLibrary.GetDataObject(containerObj);
                            if (device != null)
                            {
                                // The floor is fetched by the class name and GUID stored in the
                                // detail entry, so a detail whose floor no longer exists adds no
                                // row.
                                var floor = GuiStaticLibrary.GetCoreDSO(Convert.ToString(device["DeviceType"]),
                                    "GUID=?", new object[] {(Guid) device["DeviceGUID"]}, false);
                                // The list is detached while rows are added and bound again once
                                // the loop ends.
                                LstDeviceCollection.ItemsSource = null;
                                var specificfloor = floor.GetDso();
                                if (specificfloor != null)
                                {
                                    var sflor = new ActionType
                                    {
                                        Name = specificfloor["Name"].ToString(),
                                        ObjectID = Convert.ToInt32(specificfloor["ObjectID"]),
                                        Type = specificfloor.TypeFullName,
                                        dso = specificfloor
                                    };
                                    TheList.Add(sflor);
                                }
                            }
                        }
                LstDeviceCollection.ItemsSource = TheList;

                DataContext = this;
                action = selectedIndex;
                cmbAction.ItemsSource = Enum.GetValues(typeof(FloorStatus));
                // Save stores the combo position as ActionID, so it is restored as a position in
                // the FloorStatus values rather than converted to an enum value.
                cmbAction.SelectedIndex = action;
            }
        }

        public ObservableCollection<ActionType> TheList { get; set; }

        /// <summary>
        /// Opens a modal selector limited to floor objects with multiple selection. If it is
        /// cancelled or closed without a result, the list is left unchanged.
        /// </summary>
        private void AddDevice_Click(object sender, RoutedEventArgs e)
        {
            var objectCollection = new List<Type> {typeof(BelreRenESFloorLite)};
            var floorselector = new ObjectSelectorWindow(objectCollection, true)
            {
                Owner = Application.Current.MainWindow,
                ObjectSelectionMode = SelectionMode.Multiple
            };
            if (floorselector.ShowDialog().GetValueOrDefault())
            {
                if (floorselector.SelectedObjectList.Count > 0)
                {
                    foreach (var coredsolist in floorselector.SelectedObjectList)
                    {
                        // Items that are not CoreDSO are skipped, and so are floors whose ObjectID
                        // is already listed. For example, with rows 5 and 7, picking 5 and 9 adds
                        // only 9.
                        var cdso = coredsolist as CoreDSO;
                        if (cdso != null)
                            if (TheList != null && TheList.Where(i => i.ObjectID == Convert.ToInt32(cdso["ObjectID"])).Any() !=
                                true)
                            {
                                var sflor = new ActionType
                                {
                                    Name = cdso["Name"].ToString(),
                                    ObjectID = Convert.ToInt32(cdso["ObjectID"]),
                                    Type = cdso.TypeFullName,
                                    dso = cdso
                                };
                                TheList.Add(sflor);
                            }
                    }
                    LstDeviceCollection.ItemsSource = TheList;

                    DataContext = this;
                    cmbAction.ItemsSource = Enum.GetValues(typeof(FloorStatus));
                }
            }
        }


        /// <summary>
        /// Builds a new collection holding only the rows whose ObjectID, as an invariant-culture
        /// string, is not among the checked tags. It then replaces TheList and rebinds the list.
        /// </summary>
        private void RemoveDevice_Click(object sender, RoutedEventArgs e)
        {
            if (TheList != null && TheList.Count > 0)
            {
                if (_chklist != null && _chklist.Count > 0)
                {
                    var templist = new ObservableCollection<ActionType>();
                    GuiStaticLibrary.ForEach(TheList,
                        i =>
                        {
                            if (!_chklist.Contains((i.ObjectID).ToString(CultureInfo.InvariantCulture)))
                                templist.Add(i);
                        });
                    TheList = templist;
                    // Clearing the list stops the ids of rows that were just removed from carrying
                    // over to a later removal.
                    _chklist.Clear();
                    LstDeviceCollection.ItemsSource = TheList;

                    DataContext = this;
                }
            }
        }

        #endregion

        #region Methods

        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Removing the value-changed handler stops the descriptor from calling LoadDeviceInfo, or
        /// holding this control, after shutdown.
        /// </summary>
        public override void Shutdown()
        {
            var dependencyPropertyDescriptor =
                DependencyPropertyDescriptor.FromProperty(DataObjectProperty, typeof(ActionDevicePicker));
            if (dependencyPropertyDescriptor != null)
                dependencyPropertyDescriptor.RemoveValueChanged(this, LoadDeviceInfo);

            base.Shutdown();
        }

        /// <summary>
        /// Replaces the action's details: old exact-type entries are marked for deletion, and one
        /// new entry is added per row. Three rows with combo position 2 give three new entries,
        /// each with ActionID 2.
        /// </summary>
        public void Save()
        {
            // ActionList is cleared first, so a second Save on the same instance writes only the
            // current floors.
            ActionList.Clear();
            if (TheList != null)
            {
                // Rows without a DSO are skipped and add no detail entry.
                foreach (var allitems in TheList.Where(item => item.dso != null))
                    ActionList.Add(allitems.dso);
            }

            // Only exact BelreRenElevatorActionDetailsLite entries are marked. Other container
            // entries, including derived types, stay as they are.
            foreach (
                var containerObj in GuiStaticLibrary.ToCollection(_actionLiteObj.Container))
                if (containerObj.GetType() == typeof(BelreRenElevatorActionDetailsLite))
                {
                    var containerItem = containerObj as BelreRenElevatorActionDetailsLite;
                    containerItem?.MarkForDeletion(true);
                }
            // The new entries are added only after the marking loop, so they are not marked for
            // deletion themselves.
            foreach (var item in ActionList)
            {
                var deviceInfo = new BelreRenElevatorActionDetailsLite
                {
                    ActionID = cmbAction.SelectedIndex,
                    DeviceType = item.TypeFullName,
                    DeviceGUID = (Guid) item["GUID"]
                };
                _actionLiteObj.Container.Add(deviceInfo);
            }
        }

        /// <summary>
        /// Always returns true, so it never blocks the save.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            return true;
        }

        /// <summary>
        /// The name is taken from the constructor's lite object, not from dso. A new object is
        /// checked once, and a change that lists Name is checked again. Any existing object with
        /// that name shows a message and fails validation.
        /// </summary>
        public bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            if (dso.State == ObjectState.New)
            {
                object[] parameters = {_actionLiteObj.Name};

                var cc = new CollectionCriteria();

                cc.TypeFullName =
                    GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenElevatorActionLite));
                cc.WhereClause = "Name = ?";
                cc.Arguments = parameters;
                cc.PageSize = Int32.MaxValue;
                cc.PageNumber = 1;
                // An uncached query with one page of Int32.MaxValue size reads the current server
                // state and returns every match at once.
                cc.RemoteProxyOption = RemoteProxyOption.Uncached;

                // If the result is not an ObservableDSOCollection, or is empty, the check passes.
                if (ClientServerConnection.Instance.FindObservableCollection(cc) is ObservableDSOCollection
                    BelreRenCollection && BelreRenCollection.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TkPanelDeviceName"),
                        ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                    return false;
                }
            }

            // The same query runs for each entry equal to "Name", so a new object renamed in the
            // same edit is queried twice.
            foreach (var allProps in changedProps)
                if (allProps == "Name")
                {
                    object[] parameters = {_actionLiteObj.Name};

                    var cc = new CollectionCriteria();

                    cc.TypeFullName =
                        GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenElevatorActionLite));
                    cc.WhereClause = "Name = ?";
                    cc.Arguments = parameters;
                    cc.PageSize = Int32.MaxValue;
                    cc.PageNumber = 1;
                    cc.RemoteProxyOption = RemoteProxyOption.Uncached;

                    if (ClientServerConnection.Instance.FindObservableCollection(cc) is ObservableDSOCollection
                        BelreRenCollection && BelreRenCollection.Count > 0)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TkPanelDeviceName"),
                            ManagedResources.FindResourceString("LORMETROSystemAddin_Label"), MessageBoxButton.OK);
                        return false;
                    }
                }

            return true;
        }

        #endregion

        #region Public Properties

        public bool InitiallyExpanded
        {
            get { return (bool) GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public bool DisplayExpander
        {
            get { return (bool) GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set { SetValue(DataObjectProperty, value); }
        }

        /// <summary>
        /// One row in the floor list. ObjectID drives duplicate checks and removal, and dso is what
        /// Save turns into a detail entry.
        /// </summary>
        public class ActionType
        {
            public string Name { get; set; }
            public int ObjectID { get; set; }
            public string Type { get; set; }
            public CoreDSO dso { get; set; }
        }

        #endregion

        private void ComboBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var liteObj = DataObject as BelreRenElevatorActionLite;
        }

        public string DeviceName { get; set; }

        public string DeviceId { get; set; }

        /// <summary>
        /// Only an explicit true adds the tag. That Tag string is what RemoveDevice_Click matches
        /// against each row's ObjectID.
        /// </summary>
        private void CheckBoxZone_Checked(object sender, RoutedEventArgs e)
        {
            var ckList = (CheckBox) sender;
            if (ckList.IsChecked != null)
                if (ckList.IsChecked.Value == true)
                    _chklist.Add(ckList.Tag.ToString());
        }

        /// <summary>
        /// Removes one occurrence of the tag, if it is present, so the row is no longer removed by
        /// the next click.
        /// </summary>
        private void CheckBoxZone_UnChecked(object sender, RoutedEventArgs e)
        {
            var ckList = (CheckBox) sender;
            if (_chklist.Contains(ckList.Tag.ToString())) _chklist.Remove(ckList.Tag.ToString());
        }
    }
}
