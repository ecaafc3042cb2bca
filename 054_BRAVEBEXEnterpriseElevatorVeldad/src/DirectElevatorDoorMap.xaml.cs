/*
 * A WPF user control that edits the door map rows of one ElevatorDirectCallLite. Each row pairs a
 * DoorID with a FloorID, a TerminalID and a SourceSide. On its first Loaded event the control
 * copies the door maps held in the call object's Container into DirectDoorMapList, which is also
 * the LandingMatrixGridView's ItemsSource. The user adds and removes rows, picks a door for the
 * selected row through a selector window, and the first grid column refuses a door already used on
 * another row. SaveDetails validates every row, then Save marks the Container's old door maps for
 * deletion and adds fresh copies of the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using static JALBERIO.Unified.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DirectElevatorAddin
{
    /// <summary>
    /// Interaction logic for DirectElevatorDoorMap.xaml
    /// </summary>
    public partial class DirectElevatorDoorMap : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region Dependency Property

        /// <summary>
        /// Default false; the constructor sets it from its expanded argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(DirectElevatorDoorMap),
                                        new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(DirectElevatorDoorMap),
                                        new UIPropertyMetadata(true));

        /// <summary>
        /// The default title is looked up in the resources once, when the class's static fields are
        /// initialized, so every instance shares that one looked-up value as its default.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(DirectElevatorDoorMap),
                                        new UIPropertyMetadata(ManagedResources.FindResourceString("DirectAccess_LandingMartix")));

        /// <summary>
        /// Default false. AddGridRow does nothing while it is true, and CheckForErrorOrUnSavedData
        /// reads it again after forcing validation of each row.
        /// </summary>
        public static readonly DependencyProperty IsErrorProperty =
            DependencyProperty.Register("IsError", typeof(bool), typeof(DirectElevatorDoorMap), new PropertyMetadata(false));

        /// <summary>
        /// It has no default, so it starts as null, and Edit_Loaded only loads or creates door maps
        /// when it is non-null at load time.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(DirectElevatorDoorMap));

        #endregion

        #region Variables

        //Collection of door maps
        private ObservableCollection<ElevatorDirectDoorMapLite> _directDoorMapList;

        //Declare the ElevatorDirectCallLiteObject---Server Object
        private ElevatorDirectCallLite _elevatorDirectCallLiteObj;

        //Declare the ElevatorDirectDoorMapLiteObj---Client Object
        private ElevatorDirectDoorMapLite _elevatorDirectDoorMapLite;

        //Call Type - always 0
        private const int CALLTYPE = 0;
        //Collection of Source Sides
        private ObservableCollection<FloorSide> _sourceSides;

        /// <summary>
        /// Never returns null: the first read creates the collection and every later read returns
        /// that same instance.
        /// </summary>
        public ObservableCollection<ElevatorDirectDoorMapLite> DirectDoorMapList
        {
            get { return _directDoorMapList ?? (_directDoorMapList = new ObservableCollection<ElevatorDirectDoorMapLite>()); }
        }

        public ObservableCollection<FloorSide> SourceSides
        {
            get { return _sourceSides; }
            // Replacing the collection only stores the new reference; no PropertyChanged is
            // raised, so bindings that already read it keep the old collection.
            set
            {
                if (value != _sourceSides)
                {
                    _sourceSides = value;
                }
            }
        }

        #endregion

        #region Constructor
        private ObservableCollection<DummyClass> _dummyCollection = new ObservableCollection<DummyClass>();

        /// <summary>
        /// Rows are loaded on the first Loaded event rather than here, so DataObject can still be
        /// set after construction and before the control is shown.
        /// </summary>
        public DirectElevatorDoorMap(bool expanded, ElevatorDirectCallLite elevatorDirectCallLite)
        {
            InitializeComponent();
            _elevatorDirectCallLiteObj = elevatorDirectCallLite;
            Loaded += Edit_Loaded;
            InitiallyExpanded = expanded;
            
        }
        #endregion
        #region Methods

        /// <summary>
        /// Method to implement after the page is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes the loading below run once, even if the control is
            // unloaded and loaded again; otherwise the rows would be added a second time.
            Loaded -= Edit_Loaded;
            LandingMatrixGridView.ItemsSource = DirectDoorMapList;
            // With no DataObject nothing is loaded and _elevatorDirectDoorMapLite stays null, so
            // AddDoor will not set a door.
            if (DataObject != null)
            {
                // A New call object, or one whose Container is empty, has no stored door maps and
                // goes to the else branch, which creates a fresh empty door map.
                if (_elevatorDirectCallLiteObj.State != ObjectState.New && _elevatorDirectCallLiteObj.Container.Count > 0)
                {
                    foreach (object obj in GuiStaticLibrary.ToCollection(_elevatorDirectCallLiteObj.Container))
                    {
                        // The exact type is compared, so items of a type derived from
                        // ElevatorDirectDoorMapLite are skipped.
                        if (obj.GetType() == typeof(ElevatorDirectDoorMapLite))
                        {
                            // The field is reassigned for each match, so after the loop it holds
                            // the last door map found.
                            _elevatorDirectDoorMapLite = obj as ElevatorDirectDoorMapLite;
                            DirectDoorMapList.Add(_elevatorDirectDoorMapLite);
                        }
                    }
                }
                else
                {
                    _elevatorDirectDoorMapLite = new ElevatorDirectDoorMapLite();
                }
            }
        }

        /// <summary>
        /// Method to Validate whether the sender is DSO
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            // True for a CoreDSO or a type derived from it; e is not read.
            return (sender is CoreDSO);
        }

        /// <summary>
        /// Method to implement when the Door Map is Initialized
       /// </summary>
       /// <param name="appServices"></param>
       /// <param name="uniqueInstance"></param>
       /// <param name="optionalArgs"></param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs) 
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);

        }
        public override void PublishEventsAndMethods()
        {
            
        }
        public override void Shutdown()
        {
            base.Shutdown();
        }
        public bool InitiallyExpanded
        {
            get { return (Boolean)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }
        public bool DisplayExpander
        {
            get { return (Boolean)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
        public Boolean IsError
        {
            get { return (Boolean)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // Raised only when this CLR setter is used; a binding or a direct SetValue on
                // DataObjectProperty changes the value without this notification.
                OnPropertyChanged("DataObject");
            }
        }

        #endregion

        #region INotify_Property_Changed
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region UI events

        private void AddGridRow(object sender, RoutedEventArgs e)
        {
            // While an error is flagged no row is added, so the current row has to be fixed first.
            if (IsError)
            {
                return;
            }

            if (DirectDoorMapList != null)
            {

                // A new row starts with the defaults of ElevatorDirectDoorMapLite and reaches the
                // call object only when Save runs.
                ElevatorDirectDoorMapLite elevatorDirectDoorMapLite = new ElevatorDirectDoorMapLite();                

                DirectDoorMapList.Add(elevatorDirectDoorMapLite);
            }
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            // -1 means no row is selected. The selected item itself is removed from
            // DirectDoorMapList, so the grid's sort order does not matter.
            if (LandingMatrixGridView.SelectedIndex != -1)
            {
                DirectDoorMapList.Remove(LandingMatrixGridView.SelectedItem as ElevatorDirectDoorMapLite);
            }
        }

        private void LandingMatrixGridView_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {

            ElevatorDirectDoorMapLite elevatorDirectDoorMapLite = e.Row.Item as ElevatorDirectDoorMapLite;
           // Any row item that is not a door map ends the handler here.
           if (elevatorDirectDoorMapLite == null) return;

            if (e.EditAction == DataGridEditAction.Commit)
            {
                Dispatcher.BeginInvoke((DispatcherOperationCallback)delegate(object param)
                    {
                        var callerIds = (ElevatorDirectDoorMapLite)param;
    

                        return null;
                    }, DispatcherPriority.Background, elevatorDirectDoorMapLite);
            }
        }

        #endregion

        #region public methods

        public bool Validate()
        {
            return true;
        }

        public void Save()
        {
            // Step one marks every door map already in the Container for deletion. It must run
            // before the loop below, which adds objects of the same type; in the reverse order the
            // new copies would be marked as well.
            foreach (Object item in GuiStaticLibrary.ToCollection(_elevatorDirectCallLiteObj.Container))
            {
                if (item.GetType() == typeof(ElevatorDirectDoorMapLite))
                {
                    (item as ElevatorDirectDoorMapLite).MarkForDeletion(true, false);
                }
            }

            // Step two copies each row field by field into a new object instead of adding the row
            // itself. Example: a Container with doors 5 and 7 and a list holding 7 and 9 ends with
            // the old 5 and 7 marked and new maps for 7 and 9 added.
            foreach (ElevatorDirectDoorMapLite item in DirectDoorMapList)
            {
                ElevatorDirectDoorMapLite _elevatorDirectDoorMapLite = new ElevatorDirectDoorMapLite();
                _elevatorDirectDoorMapLite.DoorID = item.DoorID;
                _elevatorDirectDoorMapLite.FloorID = item.FloorID;
                _elevatorDirectDoorMapLite.TerminalID = item.TerminalID;
                _elevatorDirectDoorMapLite.SourceSide = item.SourceSide;
                _elevatorDirectCallLiteObj.Container.Add(_elevatorDirectDoorMapLite);
            }
        }
        #endregion

        #region Private methods
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            _dummyCollection.Add(new DummyClass());
        }

        private void AddDoor(object sender, RoutedEventArgs e)
        {
            try
            {
                // The edit is opened before the dialog so that the DoorID set below goes through a
                // row edit, which the finally block commits.
                LandingMatrixGridView.BeginEdit();
                var selectionWindow = new ObjectSelectorWindow(new Type[] { typeof(DoorLite) }, true)
                {
                    ObjectSelectionMode = SelectionMode.Single
                };
                // Check if an object was selected
                if (selectionWindow.ShowDialog().GetValueOrDefault())
                {
                    if (selectionWindow.SelectedObjectList.Count != 0)
                    {
                        // In single selection mode only the first selected object is read, and
                        // anything that is not a CoreDSO is ignored.
                        var core = selectionWindow.SelectedObjectList[0] as CoreDSO;
                        if (core != null)
                        {
                            if (_elevatorDirectDoorMapLite != null)
                            {
                                var oID = core["ObjectID"];
                                int parseObjID;
                                // An ObjectID of 57 gives DoorID 57. For one that is not a whole
                                // number, TryParse leaves parseObjID at 0, and that 0 is still
                                // assigned.
                                int.TryParse(oID.ToString(), out parseObjID);
                                // The door goes to the grid's selected row, not to
                                // _elevatorDirectDoorMapLite; with no row selected nothing is set.
                                var direct = LandingMatrixGridView.SelectedItem as ElevatorDirectDoorMapLite;
                                if (direct != null)
                                {
                                    direct.DoorID = parseObjID;
                                }                                
                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs whether or not a door was chosen, and also if the dialog throws, so the
                // edit opened above is always closed.
                LandingMatrixGridView.CommitEdit();
            }
        }

        /// <summary>
        /// Save the details of the page and check for errors and unsaved data
        /// </summary>
        /// <param name="dso"></param>
        /// <returns></returns>
        internal bool SaveDetails(CoreDSO dso)
        {
            // Save runs only when no row is in error; the dso argument is not read.
            if (CheckForErrorOrUnSavedData()) return false;
            Save();
            return true;
        }
        private bool CheckForErrorOrUnSavedData()
        {
            // An error that is already flagged ends the check before any row is validated.
            if ((IsError)) return true;
            
                // Reads the field rather than DirectDoorMapList, so a list that was never created
                // is not created here and the result is false.
                if (_directDoorMapList != null)
                {
                    foreach (var ob in _directDoorMapList)
                    {
                        var directDoorMapLite = ob as ElevatorDirectDoorMapLite;
                        if (directDoorMapLite != null)
                        {
                            // IsError is read again after each row, so the loop stops at the first
                            // row that leaves it true and later rows are not validated.
                            LandingMatrixGridView.ForceValidation(directDoorMapLite);
                            if ((IsError)) return true;
                        }
                    }
                }
            
            return false;
        }

        private void LandingMatrixGridView_OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // Only the column displayed first is checked for duplicates; edits in other cells pass
            // here unchecked.
            if (e.Column.DisplayIndex != 0)
            {
                return;
            }

            // A direct cast, so a row item of another type throws here.
            var editedDoorMap = (ElevatorDirectDoorMapLite)e.Row.Item;
            // The edited row's own index is used below to leave it out of the comparison.
            // ContainerFromItem returns null for rows whose container has not been generated, as
            // happens in a virtualized grid, and the query then falls back to Items.IndexOf.
            var currentIndex = e.Row.GetIndex();

            // Compares the edited row's DoorID with every other row, telling rows apart by
            // row index in the grid. Example: door 12 on rows 0 and 2 while row 2 is edited finds row 0.
            // One message is shown for each other row holding the same door.
            foreach (var duplicateDoorMap in LandingMatrixGridView.ItemsSource.Cast<ElevatorDirectDoorMapLite>()
                .Select(item => new
                {
                    item,
                    row = LandingMatrixGridView.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow
                })
                .Select(c => new
                {
                    c,
                    rowIndex = c.row != null ? c.row.GetIndex() : LandingMatrixGridView.Items.IndexOf(c.item)
                }).Where(c => c.c.item.DoorID == editedDoorMap.DoorID && c.rowIndex != currentIndex)
                .Select(c => c.c.item))
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DoorNotUnique"),ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                // Cancelling keeps the cell in edit mode, so a duplicate door has to be changed
                // before the edit can end.
                e.Cancel = true;
            }
        }

        public bool ValidateCopDoorID(int doorID)
        {
            // 0 and int.MinValue are treated as no door: no lookup is made and the method returns
            // true.
            if (doorID != int.MinValue && doorID != 0 && !string.IsNullOrWhiteSpace(doorID.ToString()))
            {
                var arguments = new object[] { doorID };
                var criteria = new CollectionCriteria();
                // Both queries search CopLite objects. This first one matches the door as a COP's
                // front door.
                criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(CopLite));
                criteria.WhereClause = "FrontDoorID = ?";
                criteria.Arguments = arguments;
                // A single page of up to int.MaxValue results returns every match in one call;
                // only whether the count is above zero is used.
                criteria.PageSize = int.MaxValue;
                criteria.PageNumber = 1;
                criteria.RemoteProxyOption = RemoteProxyOption.None;

                var resultFrontDoor = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (resultFrontDoor != null && resultFrontDoor.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DoorNotUnique"), ManagedResources.FindResourceString("VeldadexMessageBoxCaption"),MessageBoxButton.OK);
                    return false;
                }

                // Reached only when no COP has this door as its front door. Example: a door used
                // only as a COP's rear door passes the first query and fails here.
                var copargs = new object[] { doorID };
                var criteriaCop = new CollectionCriteria();
                criteriaCop.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(CopLite));
                criteriaCop.WhereClause = "RearDoorID = ?";
                criteriaCop.Arguments = copargs;
                criteriaCop.PageSize = int.MaxValue;
                criteriaCop.PageNumber = 1;
                criteriaCop.RemoteProxyOption = RemoteProxyOption.None;

                var resultRearDoor = ClientServerConnection.Instance.FindObservableCollection(criteriaCop, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (resultRearDoor != null && resultRearDoor.Count > 0)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DoorNotUnique"), ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
