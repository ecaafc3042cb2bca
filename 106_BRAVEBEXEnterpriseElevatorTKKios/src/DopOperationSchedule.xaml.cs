/*
 * Edits the operation-mode-to-schedule mappings held in a kiosk lite object's container through a
 * data grid. When the control first loads, it copies each mapping found in the container into an
 * observable list that the grid is bound to. The delete, combo and schedule-picker handlers change
 * only that list and its rows, while adding a row also puts the new row into the container. Saving
 * first forces validation of each row and stops if an error is flagged. It then marks every
 * container mapping for deletion, adds a fresh mapping per grid row and copies the lite object
 * into the supplied DSO, so the container matches the grid only after Save.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using GuiStaticLibrary = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary;
using ManagedResources = JALBERIO.Unified.Client.Framework.ManagedResources;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public partial class DopOperationSchedule : UserControlBase, INotifyPropertyChanged
    {

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(DopOperationSchedule), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(DopOperationSchedule), new UIPropertyMetadata(true));
        /// <summary>
        /// HeaderTitle's default text is looked up once, when this static field is initialized, so
        /// it is the resource string available at that moment rather than one looked up per
        /// instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(DopOperationSchedule), new UIPropertyMetadata(ManagedResources.FindResourceString("TkDecAddinOperationModes")));
        public static readonly DependencyProperty IsErrorProperty = DependencyProperty.Register("IsError", typeof(bool), typeof(DopOperationSchedule), new PropertyMetadata(false));
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(DopOperationSchedule));
        /// <summary>
        /// Created lazily by the getter below; the same instance becomes the grid's ItemsSource, so
        /// rows added to or removed from it show in the grid at once.
        /// </summary>
        private ObservableCollection<BelreRenEsDecOperationModeScheduleMapLite> _operationScheduleList;
        public ObservableCollection<BelreRenEsDecOperationModeScheduleMapLite> OperationScheduleList
        {
            get
            {
                if (_operationScheduleList == null)
                    _operationScheduleList = new ObservableCollection<BelreRenEsDecOperationModeScheduleMapLite>();
                return _operationScheduleList;
            }
        }
        /// <summary>
        /// Holds the container that is read at load, appended to by AddGridRow and rewritten by
        /// Save; it is used without a null check, so callers must pass a non-null object.
        /// </summary>
        private readonly BelreRenESKioskLite _dopLiteObj;
        /// <summary>
        /// Rows are not read here but on Loaded, after InitializeComponent has built the grid and
        /// after a DataObject assigned following construction is in place.
        /// </summary>
        public DopOperationSchedule(bool expanded, BelreRenESKioskLite dopLite)
        {
            InitializeComponent();
            _dopLiteObj = dopLite;
              
            this.Loaded += Edit_Loaded;
            InitiallyExpanded = expanded;
        }
        private BelreRenEsDecOperationModeScheduleMapLite _operationScheduleMapLite;
        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the load run once; Loaded can fire again when the control is
            // re-added to the visual tree, which would otherwise add every mapping to the list a
            // second time.
            this.Loaded -= Edit_Loaded;
            ScheduleLandingMatrixGridView.ItemsSource = OperationScheduleList;
            // Rows are loaded only when DataObject has been set; without it the grid stays bound
            // to an empty list.
            if (DataObject != null)
            {

                // An object still in Create state, or one with an empty container, has no stored
                // mappings to show.
                if (_dopLiteObj.State != ObjectState.Create && _dopLiteObj.Container.Count > 0)
                {
                   


                    foreach (var obj in _dopLiteObj.Container.ToCollection<object>())
                    {

                        // The exact-type test skips other container entries and would also skip
                        // any subclass of the mapping type.
                        if (obj.GetType() == typeof(BelreRenEsDecOperationModeScheduleMapLite))
                        {

                            _operationScheduleMapLite = obj as BelreRenEsDecOperationModeScheduleMapLite;
                            
                            OperationScheduleList.Add(_operationScheduleMapLite);

                        }
                       
                    }
                }
                else
                {
                    //Code to Create object
                    _operationScheduleMapLite = new BelreRenEsDecOperationModeScheduleMapLite();
                }
            }
        }
        /// <summary>
        /// Returns true only when sender is a CoreDSO; a null sender or any other type gives false.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            var sendingObject = sender as CoreDSO;
            return sendingObject is CoreDSO;
        }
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
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }
        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }

        /// <summary>
        /// Assigning from code also raises PropertyChanged; a binding or style writes through
        /// SetValue directly and skips this setter, so no PropertyChanged is raised in that case.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");

            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Does nothing while IsError is set, so an invalid row must be fixed before another can be
        /// added. The new row starts with default IDs and goes into both the grid list and the
        /// container.
        /// </summary>
        private void AddGridRow(object sender, RoutedEventArgs e)
        {
            if (IsError)
                return;

            if (OperationScheduleList != null)
            {
                var leds = new BelreRenEsDecOperationModeScheduleMapLite();
                OperationScheduleList.Add(leds);

                _dopLiteObj.Container.Add(leds);
            }
        }

        /// <summary>
        /// Removes the selected row from the grid list only; its container entry stays until Save
        /// marks all container mappings for deletion and rebuilds them from the list.
        /// </summary>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            if (ScheduleLandingMatrixGridView.SelectedIndex != -1)
            {
                OperationScheduleList.Remove(ScheduleLandingMatrixGridView.SelectedItem as BelreRenEsDecOperationModeScheduleMapLite);
            }
        }


        private void LandingMatrixGridView_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // get the schedule map object from the datagrid
            var scheduleMatrix = e.Row.Item as BelreRenEsDecOperationModeScheduleMapLite;
            if (scheduleMatrix == null)
            {

                return;
            }

            if (e.EditAction == DataGridEditAction.Commit)
            {
                Dispatcher.BeginInvoke(new DispatcherOperationCallback(delegate(object param)
                {
                    var scheduleMap = param as BelreRenEsDecOperationModeScheduleMapLite;
                    return null;

                }), DispatcherPriority.Background, scheduleMatrix);
            }
        }
        
        
        public bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Returns false without touching the container or dso when a row fails validation;
        /// otherwise Save rewrites the mappings and CopyTo copies the lite object into dso.
        /// </summary>
        internal bool SaveDetails(CoreDSO dso)
        {
            if (CheckForErrorOrUnSavedData())
                return false;

            
            // save operation list
            Save();
            _dopLiteObj.CopyTo(dso);
            return true;
        }


        /// <summary>
        /// Returns true when IsError is already set or becomes set after forcing validation of a
        /// row, stopping at the first failing row; if the list was never created there are no rows
        /// and the result is false.
        /// </summary>
        private bool CheckForErrorOrUnSavedData()
        {
            // Check for invalid or unsaved data before trying to save from edit container
            if (IsError)
                return true;

            if (_operationScheduleList == null)
                return false;

            foreach (var opScheduleMap in _operationScheduleList)
            {
                object obj = opScheduleMap;
                var opScheduleMapLite = obj as BelreRenEsDecOperationModeScheduleMapLite;
                if (opScheduleMapLite == null)
                    continue;

                // Force the grid to validate a particular row at a time
                ScheduleLandingMatrixGridView.ForceValidation(opScheduleMapLite);
                if (IsError)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Example: the container holds mappings A and B, and the grid shows an edited A plus row C
        /// added by AddGridRow. A, B and the container copy of C are all marked for deletion, then
        /// two new mappings carrying the mode and schedule IDs of A and C are added. Only
        /// OperationModeID and ScheduleID are copied into the new objects.
        /// </summary>
        public void Save()
        {
            // This method normally needs to move the data from the edit screen to
            // the dso object ready to send to the server
            foreach (var obj in _dopLiteObj.Container.ToCollection<object>())
            {

                if (obj.GetType() == typeof(BelreRenEsDecOperationModeScheduleMapLite))
                {
                    (obj as BelreRenEsDecOperationModeScheduleMapLite)?.MarkForDeletion(true, false);

                }
            }
            // Iterating the list rather than the container means rows removed by DeleteRow get no
            // replacement and remain only as entries marked for deletion.
            foreach (BelreRenEsDecOperationModeScheduleMapLite decoder in OperationScheduleList)
            {
                BelreRenEsDecOperationModeScheduleMapLite newDecoder = new BelreRenEsDecOperationModeScheduleMapLite();
                newDecoder.OperationModeID = decoder.OperationModeID;
                newDecoder.ScheduleID = decoder.ScheduleID;

                _dopLiteObj.Container.Add(newDecoder);
            }
            
        }

        private void cmb_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // Always start editing mode when the workflow has been executed
                // the focus stops on the datagrid on this point.
                this.ScheduleLandingMatrixGridView.BeginEdit();
                var comboBox = sender as ComboBox;

                // operation mode combo column
                if (ScheduleLandingMatrixGridView.SelectedItem is BelreRenEsDecOperationModeScheduleMapLite)
                {
                    // The combo's index is stored as the mode ID. With no selection this is -1,
                    // which the landing rule rejects. The binding is OneWay, so this is the only
                    // place the grid value is written. The selected row object is updated
                    // directly, so the grid's sort order does not matter.
                    ((BelreRenEsDecOperationModeScheduleMapLite)ScheduleLandingMatrixGridView.SelectedItem).OperationModeID = comboBox.SelectedIndex;
                }

            }
            finally
            {
                // Committing in finally ends the edit begun above even if reading the combo
                // throws.
                ScheduleLandingMatrixGridView.CommitEdit();
            }

        }

        /// <summary>
        /// Opens a picker limited to TimeSpecLite objects and writes the first chosen object's
        /// ObjectID into the selected row's ScheduleID. A cancelled dialog or an empty selection
        /// leaves the row unchanged. If ObjectID does not parse, TryParse leaves objectid at 0,
        /// which the landing rule rejects because it requires a ScheduleID above 0.
        /// </summary>
        private void AddScheduleMatrix(object sender, RoutedEventArgs e)
        {
            try
            {
                // Always start editing mode when the workflow has been executed
                // the focus stops on the datagrid on this point.
                this.ScheduleLandingMatrixGridView.BeginEdit();

                var selectorWindow = new ObjectSelectorWindow(new[] { typeof(TimeSpecLite) }, true);

                if (selectorWindow.ShowDialog() == true)
                {
                    if (selectorWindow.SelectedObjectList.Count > 0)
                    {
                        var selectedObject = selectorWindow.SelectedObjectList[0] as CoreDSO;
                        if (selectedObject != null)
                        {
                            int objectid;
                            Int32.TryParse(selectedObject["ObjectID"].ToString(), out objectid);

                            // assign the schedule id to the selected item
                            // in the grid
                            if (ScheduleLandingMatrixGridView.SelectedItem is BelreRenEsDecOperationModeScheduleMapLite)
                            {
                                ((BelreRenEsDecOperationModeScheduleMapLite)ScheduleLandingMatrixGridView.SelectedItem).ScheduleID = objectid;

                            }

                        }
                    }
                }

            }
            finally
            {
                // Commits the edit begun above whether or not a schedule was picked.
                ScheduleLandingMatrixGridView.CommitEdit();
            }
        }

       
    }
}
