/*
 * Shows and edits the clearance-to-schedule pairs held in a kiosk lite object's Container, as rows
 * of a data grid. When the control loads, the existing map objects are copied into an observable
 * list that the grid displays. The add buttons open object selectors and write the chosen IDs into
 * the selected row between BeginEdit and CommitEdit. Deleting a row touches only the list. Saving
 * marks every map already in the container for deletion and adds fresh copies built from the list.
 * SaveDetails runs the grid's validation first and then copies the kiosk object into the caller's
 * data object.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

using JALBERIO.Unified.Client.Framework.Interfaces;

using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.AddIn;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using JALBERIO.Unified.Client.Framework;
using System.Windows.Threading;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    /// <summary>
    /// Interaction logic for DopClearanceScheduleMatrix.xaml
    /// </summary>
    public partial class DopClearanceScheduleMatrix : UserControlBase, INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Created lazily by DecClearanceMapList and bound to the grid as its ItemsSource. This
        /// list, not the container, is what Save treats as the true set of rows.
        /// </summary>
        private ObservableCollection<BelreRenDecClearanceMapLite> _decClearanceMapList;
        /// <summary>
        /// The kiosk object passed to the constructor. Its Container is read on load, written by
        /// AddGridRow and Save, and copied out by SaveDetails.
        /// </summary>
        private BelreRenESKioskLite _dopLiteObj;
        /// <summary>
        /// Written only during loading: it holds the last map copied in, or a new empty map when
        /// nothing is loaded.
        /// </summary>
        private BelreRenDecClearanceMapLite _decClearanceScheduleMapLite;
        #endregion

        #region Dependency properties

        /// <summary>
        /// The constructor sets this, and DisplayExpander below, while the other properties keep
        /// their registered defaults until set.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool),
                typeof(DopClearanceScheduleMatrix), new UIPropertyMetadata(false));


        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool),
                typeof(DopClearanceScheduleMatrix), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header is a resource lookup done once, when the static field is initialised,
        /// not once per control.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object),
                typeof(DopClearanceScheduleMatrix), new UIPropertyMetadata(JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("TkDecAddinPinCode")));

        public static readonly DependencyProperty IsErrorProperty = DependencyProperty.Register("IsError", typeof(bool),
        typeof(DopClearanceScheduleMatrix), new PropertyMetadata(false));

        /// <summary>
        /// It has no change callback, so PropertyChanged is raised only through the CLR setter. WPF
        /// bindings call SetValue directly and skip that setter.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(DopClearanceScheduleMatrix));
        #endregion

        #region Constructor

        /// <summary>
        /// Loading is deferred to the Loaded event, because the grid must exist and DataObject must
        /// be set before rows are filled in.
        /// </summary>
        public DopClearanceScheduleMatrix(bool expanded, BelreRenESKioskLite dopLite)
        {
            this.InitializeComponent();
            _dopLiteObj = dopLite;

            this.Loaded += Edit_Loaded;
            InitiallyExpanded = expanded;
            
        }


        /// <summary>
        /// Never returns null, because the first read creates an empty collection.
        /// </summary>
        public ObservableCollection<BelreRenDecClearanceMapLite> DecClearanceMapList => _decClearanceMapList ?? (_decClearanceMapList = new ObservableCollection<BelreRenDecClearanceMapLite>());
        #endregion

        #region Methods

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first stops a second Loaded event, such as when the control is
            // re-added to the visual tree, from adding every map again.
            this.Loaded -= Edit_Loaded;

            ScheduleLandingMatrixGridView.ItemsSource = DecClearanceMapList;

            // Rows are loaded only when DataObject has been set. When it is null the grid stays
            // empty, even if the container holds maps.
            if (DataObject != null)
            {
                // A new kiosk object, or one whose container is empty, starts with no rows.
                if (_dopLiteObj.State != ObjectState.New && (_dopLiteObj.Container).Count > 0)
                {
                    foreach (var item in (_dopLiteObj.Container).ToCollection<object>())
                    {
                        // An exact type match is used, so subclasses of the map type and any other
                        // objects in the container are skipped.
                        if (item.GetType() == typeof(BelreRenDecClearanceMapLite))
                        {
                            _decClearanceScheduleMapLite = (item as BelreRenDecClearanceMapLite);
                            DecClearanceMapList.Add(_decClearanceScheduleMapLite);
                        }
                    }
                }
                else
                {
                    _decClearanceScheduleMapLite = new BelreRenDecClearanceMapLite();
                }
            }
        }

        /// <summary>
        /// Returns true only when the sender is a CoreDSO. The event arguments are not read.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            if (sender is CoreDSO)
                return true;

            return false;
        }

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Publishes no events or methods.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        #endregion

        #region Properties
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }

        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }



        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set
            {
                SetValue(HeaderTitleProperty, value);
            }
        }

        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set
            {
                SetValue(IsErrorProperty, value);
            }
        }

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the schedule of the selected row from a TimeSpecLite picked in a selector window.
        /// </summary>
        private void AddScheduleMatrix(object sender, RoutedEventArgs e)
        {
            try
            {
                // The edit is opened before the dialog is shown and is committed in the finally
                // block. The row is therefore committed, and row validation triggered, even when
                // the dialog is cancelled or throws.
                ScheduleLandingMatrixGridView.BeginEdit();

                var window = new ObjectSelectorWindow(new Type[] { typeof(TimeSpecLite) }, true);
                if (window.ShowDialog() == true && window.SelectedObjectList.Count > 0)
                {
                    // Only the first selected object is used.
                    CoreDSO coreDso = window.SelectedObjectList[0] as CoreDSO;
                    if (coreDso != null)
                    {
                        int scheduleID;
                        // If ObjectID does not parse, scheduleID stays 0 and 0 is still assigned.
                        // The parse result is kept but not checked.
                        var value = Int32.TryParse(coreDso["ObjectID"].ToString(), out scheduleID);
                        // Nothing is written when no map row is selected.
                        if (ScheduleLandingMatrixGridView.SelectedItem is BelreRenDecClearanceMapLite)
                        {
                            ((BelreRenDecClearanceMapLite)ScheduleLandingMatrixGridView.SelectedItem).ScheduleID = scheduleID;
                        }

                    }
                }
            }
            finally
            {
                ScheduleLandingMatrixGridView.CommitEdit();
            }
        }

        /// <summary>
        /// Sets the clearance of the selected row from a ClearanceBaseLite picked in a selector
        /// limited to single selection. The edit bracketing and parse handling are the same as for
        /// the schedule.
        /// </summary>
        private void AddLandingMatrix(object sender, RoutedEventArgs e)
        {
            try
            {
                ScheduleLandingMatrixGridView.BeginEdit();

                var window = new ObjectSelectorWindow(new Type[] { typeof(ClearanceBaseLite) }, true);
                window.ObjectSelectionMode = SelectionMode.Single;
                if (window.ShowDialog() == true && window.SelectedObjectList.Count > 0)
                {
                    CoreDSO coreDso = window.SelectedObjectList[0] as CoreDSO;
                    if (coreDso != null)
                    {
                        int landObjectId;
                        var value = Int32.TryParse(coreDso["ObjectID"].ToString(), out landObjectId);
                        if (ScheduleLandingMatrixGridView.SelectedItem is BelreRenDecClearanceMapLite)
                        {
                            ((BelreRenDecClearanceMapLite)ScheduleLandingMatrixGridView.SelectedItem).ClearanceObjectID = landObjectId;
                        }
                    }
                }
            }
            finally
            {
                ScheduleLandingMatrixGridView.CommitEdit();
            }
        }
        private void AddGridRow(object sender, RoutedEventArgs e)
        {
            // New rows are blocked while the grid reports an error, so an invalid row has to be
            // fixed first.
            if (IsError) return;

            if (DecClearanceMapList != null)
            {
                var decClearanceMapLite = new BelreRenDecClearanceMapLite();
                // The new empty row goes into both the list and the container. Save later marks
                // this container entry for deletion and adds a copy in its place.
                DecClearanceMapList.Add(decClearanceMapLite);
                (_dopLiteObj.Container).Add(decClearanceMapLite);
            }
        }
        /// <summary>
        /// Removes the selected row from the list only. The container still holds the map until
        /// Save marks it for deletion, and Save adds no copy for it.
        /// </summary>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            if (ScheduleLandingMatrixGridView.SelectedIndex != -1)
            {
                DecClearanceMapList.Remove(ScheduleLandingMatrixGridView.SelectedItem as BelreRenDecClearanceMapLite);
            }
        }

        private void LandingMatrixGridView_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var decClearanceMapLite = e.Row.Item as BelreRenDecClearanceMapLite;

            if (decClearanceMapLite == null)
            {
                return;
            }
            if (e.EditAction == DataGridEditAction.Commit)
            {
                // On commit, the row item is queued on the dispatcher at Background priority, so
                // the callback runs only after the grid has finished the commit. The callback only
                // casts the item and returns null.
                this.Dispatcher.BeginInvoke(new
                 DispatcherOperationCallback(delegate (object param)
                 {
                     var clearanceMap = param as BelreRenDecClearanceMapLite;
                     return null;
                 }), DispatcherPriority.Background, decClearanceMapLite);
            }
        }

        /// <summary>
        /// Always returns true. SaveDetails relies on CheckForErrorOrUnSavedData instead.
        /// </summary>
        public bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Returns false without changing anything if any row is in error. Otherwise the container
        /// is rebuilt first and then copied into the data object, so the copy includes the rebuilt
        /// maps.
        /// </summary>
        internal bool SaveDetails(CoreDSO dso)
        {
            if (CheckForErrorOrUnSavedData())
                return false;

            Save();

            _dopLiteObj.CopyTo(dso);
            return true;
        }

        /// <summary>
        /// IsError is checked before the loop, and again after ForceValidation on each map row. The
        /// method returns true at the first row for which IsError has become set, leaving later
        /// rows unvalidated.
        /// </summary>
        private bool CheckForErrorOrUnSavedData()
        {
            if (IsError)
                return true;

            // Reads the field directly, so if the list was never created it is not created here.
            if (_decClearanceMapList == null)
                return false;

            foreach (var detail in _decClearanceMapList)
            {
                var decLightLite = detail as BelreRenDecClearanceMapLite;

                if (decLightLite != null)
                {
                    ScheduleLandingMatrixGridView.ForceValidation(decLightLite);

                    if (IsError)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the container instead of comparing old and new maps. For example, with 2 maps
        /// in the container and 3 rows in the grid, all 2 are marked for deletion and 3 new maps
        /// are added, giving 5 entries. Any row added through AddGridRow is also marked and
        /// replaced by a copy.
        /// </summary>
        public void Save()
        {
            foreach (var item in (_dopLiteObj.Container).ToCollection<object>())
            {
                if (item.GetType() == typeof(BelreRenDecClearanceMapLite))
                {
                    (item as BelreRenDecClearanceMapLite).MarkForDeletion(true, false);
                }
            }

            foreach (var decLightLite in DecClearanceMapList)
            {
                // Each copy carries only the clearance and schedule IDs. It is a new object,
                // unlike the row object shown in the grid.
                BelreRenDecClearanceMapLite newDecClearanceMap = new BelreRenDecClearanceMapLite();
                newDecClearanceMap.ClearanceObjectID = decLightLite.ClearanceObjectID;

                newDecClearanceMap.ScheduleID = decLightLite.ScheduleID;

                (_dopLiteObj.Container).Add(newDecClearanceMap);
            }

        }
        #endregion
    }
}
