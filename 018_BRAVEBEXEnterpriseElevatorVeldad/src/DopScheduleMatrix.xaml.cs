/*
 * A WPF control that edits the landing-matrix/schedule pairs of a DopLite in a grid bound to
 * ScheduleMatrixList. On its first Loaded event, and only if DataObject is set, it copies the
 * LandingMatrixScheduleMapLite items from the DopLite container into that list. Buttons add empty
 * rows, delete the selected row, or open a selector dialog whose chosen ObjectID becomes the
 * selected row's ScheduleID or LandingMatrixID. SaveDetails refuses to save while IsError is set
 * or row validation sets it. Otherwise Save marks each existing map item in the container for
 * deletion and adds a fresh copy of every list row.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.DopAddin
{
    public partial class DopScheduleMatrix : UserControlBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Backing field created lazily by ScheduleMatrixList. CheckForErrorOrUnSavedData reads the
        /// field directly, so null there means no row was ever added.
        /// </summary>
        private ObservableCollection<LandingMatrixScheduleMapLite> _scheduleMatrixList;
        /// <summary>
        /// Supplied by the constructor. Its Container is read on load when DataObject is set, and
        /// rewritten by Save, so it must be non-null by then.
        /// </summary>
        private DopLite _dopLiteObj;

        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register(
          "InitiallyExpanded", typeof(bool), typeof(DopScheduleMatrix), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register(
          "DisplayExpander", typeof(bool), typeof(DopScheduleMatrix), new UIPropertyMetadata(true));

        /// <summary>
        /// The default title is looked up once, when the static field is initialized, not per
        /// instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register(
           "HeaderTitle", typeof(object), typeof(DopScheduleMatrix),
           new UIPropertyMetadata(ManagedResources.FindResourceString("Dop_SchLandingMartix")));

        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register(
          "DataObject", typeof(object), typeof(DopScheduleMatrix));

        /// <summary>
        /// This class only reads IsError. It blocks AddGridRow and makes SaveDetails fail, and it
        /// is re-read after each row is force-validated.
        /// </summary>
        public static readonly DependencyProperty IsErrorProperty = DependencyProperty.Register(
         "IsError", typeof(bool), typeof(DopScheduleMatrix), new PropertyMetadata(false));

        /// <summary>
        /// Holds the last map item found on load, or a new empty one when nothing was loaded.
        /// </summary>
        private LandingMatrixScheduleMapLite _landingMatrixScheduleMapLite;

        #endregion

        #region Constructor

        public DopScheduleMatrix(bool expanded, DopLite dopLite)
        {
            InitializeComponent();
            _dopLiteObj = dopLite;
            // Subscribed here and removed on first run, so loading happens once per instance.
            Loaded += Edit_Loaded;
            InitiallyExpanded = expanded;
        }

        #endregion

        #region Methods

        private void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing prevents a second Loaded event, for example after the control
            // re-enters the visual tree, from adding the same items to the list again.
            Loaded -= Edit_Loaded;

            // Nothing is loaded unless DataObject was set before the control loaded. Existing
            // items are used only for a DopLite that is not New and has container items.
            if(DataObject != null)
            {
                //Solution: use the object inside of collection instead of the collection self.

                if (_dopLiteObj.State != ObjectState.New &&  _dopLiteObj.Container.Count > 0)
                {
                    foreach (var item in _dopLiteObj.Container.ToCollection())
                    {
                        // The exact type comparison skips subclasses of
                        // LandingMatrixScheduleMapLite.
                        if (item.GetType() == typeof (LandingMatrixScheduleMapLite))
                        {
                            _landingMatrixScheduleMapLite = item as LandingMatrixScheduleMapLite;
                            // The list holds the container's own instances. Save later marks these
                            // for deletion and adds copies of them.
                            ScheduleMatrixList.Add(_landingMatrixScheduleMapLite);
                        }
                    }
                }
                else
                {
                    // A New DopLite or an empty container yields a fresh item that is not added to
                    // the list, so the grid starts empty.
                    _landingMatrixScheduleMapLite = new LandingMatrixScheduleMapLite();
                }
            }
        }

        /// <summary>
        /// Returns true only for a CoreDSO sender; the event args are ignored.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            return sender is CoreDSO;
        }

        #endregion

        #region AddInBase

        /// <summary>
        /// Initializes the add-in with the application services.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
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

        #endregion

        #region Binding properties and methods

        public ObservableCollection<LandingMatrixScheduleMapLite> ScheduleMatrixList
        {
            get
            {
                // Created on first read and kept afterwards, so the grid binding and Save share
                // one instance.
                return _scheduleMatrixList ??
                    (_scheduleMatrixList = new ObservableCollection<LandingMatrixScheduleMapLite>());
            }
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


        /// <summary>
        /// Raises PropertyChanged only when assigned through this CLR setter. Bindings or SetValue
        /// calls on DataObjectProperty bypass it.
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

        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }

        /// <summary>
        /// `new` hides an inherited member of the same name. Handlers attached through the base
        /// type do not receive events raised here.
        /// </summary>
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }

        /// <summary>
        /// Begins a grid edit and lets the user pick a TimeSpecLite. The first selected object's
        /// ObjectID is written into the selected row's ScheduleID.
        /// </summary>
        private void AddScheduleMatrix(object sender, RoutedEventArgs e)
        {

            try
            {
                ScheduleLandingMatrixGridView.BeginEdit();
                var winSelector = new ObjectSelectorWindow(new[] { typeof(TimeSpecLite) }, true);
                var result = winSelector.ShowDialog();

                if (result == true && winSelector.SelectedObjectList.Count > 0)
                {
                    var idSelected = winSelector.SelectedObjectList[0] as CoreDSO;

                    if (idSelected != null)
                    {
                        int scheduleId;
                        // If ObjectID does not parse, scheduleId becomes 0.
                        // ScheduleLandingValidationRule rejects values of 0 or less.
                        int.TryParse(idSelected["ObjectID"].ToString(), out scheduleId);

                        // With no map row selected, the chosen ID is dropped.
                        if (ScheduleLandingMatrixGridView.SelectedItem is LandingMatrixScheduleMapLite)
                        {
                            ((LandingMatrixScheduleMapLite)ScheduleLandingMatrixGridView.SelectedItem).ScheduleID = scheduleId;
                        }
                    }
                }
            }
            finally
            {
                // Runs after a cancel or an exception too, so the edit begun above is always
                // committed.
                ScheduleLandingMatrixGridView.CommitEdit();
            }
        }

        /// <summary>
        /// Same flow as AddScheduleMatrix, but for a DefaultLandingMatrixLite, writing
        /// LandingMatrixID.
        /// </summary>
        private void AddLandingMatrix(object sender, RoutedEventArgs e)
        {

            try
            {
                ScheduleLandingMatrixGridView.BeginEdit();
                // Single selection mode limits the dialog to one landing matrix.
                var winSelector = new ObjectSelectorWindow(new[] { typeof(DefaultLandingMatrixLite) }, true) { ObjectSelectionMode = SelectionMode.Single };
                var result = winSelector.ShowDialog();

                if (result == true && winSelector.SelectedObjectList.Count > 0)
                {
                    var idSelected = winSelector.SelectedObjectList[0] as CoreDSO;

                    if (idSelected != null)
                    {
                        int landingMatrixId;
                        int.TryParse(idSelected["ObjectID"].ToString(), out landingMatrixId);

                        if (ScheduleLandingMatrixGridView.SelectedItem is LandingMatrixScheduleMapLite)
                        {
                            ((LandingMatrixScheduleMapLite)ScheduleLandingMatrixGridView.SelectedItem).LandingMatrixID = landingMatrixId;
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
        /// No rows can be added while IsError is set, so an invalid row must be fixed first.
        /// </summary>
        private void AddGridRow(object sender, RoutedEventArgs e)
        {
            if (IsError)
                return;

            if (ScheduleMatrixList != null)
            {
                var newRow = new LandingMatrixScheduleMapLite { };

                ScheduleMatrixList.Add(newRow);
            }
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. A selection that is not a map item
            // casts to null and nothing is removed.
            if (ScheduleLandingMatrixGridView.SelectedIndex != -1)
            {
                ScheduleMatrixList.Remove(ScheduleLandingMatrixGridView.SelectedItem as LandingMatrixScheduleMapLite);
            }
        }

        /// <summary>
        /// Rows whose item is not a map entry are ignored, as are edits that end other than by
        /// Commit.
        /// </summary>
        private void LandingMatrixGridView_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var scheduleLandingMatrix = e.Row.Item as LandingMatrixScheduleMapLite;

            if (scheduleLandingMatrix == null)
                return;

            if (e.EditAction == DataGridEditAction.Commit)
            {
                Dispatcher.BeginInvoke(
                    new DispatcherOperationCallback(
                        param =>
                        {
                            var slm = param as LandingMatrixScheduleMapLite;
                            return null;
                        }), DispatcherPriority.Background, scheduleLandingMatrix);
            }
        }

        /// <summary>
        /// Returns true unconditionally; row checks run through CheckForErrorOrUnSavedData in
        /// SaveDetails.
        /// </summary>
        public bool Validate()
        {
            return true;
        }

        /// <summary>
        /// Replaces the map entries rather than updating them. For example, a container holding 2
        /// map items and a list of 3 rows ends with those 2 marked for deletion and 3 new items
        /// added.
        /// </summary>
        public void Save()
        {
            foreach (var item in _dopLiteObj.Container.ToCollection())
            {
                if (item.GetType() == typeof (LandingMatrixScheduleMapLite))
                {
                    (item as LandingMatrixScheduleMapLite).MarkForDeletion(true);
                }
            }

            foreach (var item in ScheduleMatrixList)
            {
                // Only LandingMatrixID and ScheduleID are copied into each new item.
                LandingMatrixScheduleMapLite landingMatrixScheduleMapLite = new LandingMatrixScheduleMapLite();
                landingMatrixScheduleMapLite.LandingMatrixID = item.LandingMatrixID;
                landingMatrixScheduleMapLite.ScheduleID = item.ScheduleID;

                _dopLiteObj.Container.Add(landingMatrixScheduleMapLite);
            }
        }

        /// <summary>
        /// The dso argument is not used. The method returns false and changes nothing when an error
        /// is present; otherwise it saves and returns true.
        /// </summary>
        internal bool SaveDetails(CoreDSO dso)
        {
            if (CheckForErrorOrUnSavedData())
            {
                return false;
            }

            Save();
            return true;
        }

        private bool CheckForErrorOrUnSavedData()
        {
            if (IsError)
                return true;

            // A null field means the list was never created, so there are no rows to check.
            if (_scheduleMatrixList == null) return false;

            // force validation for all rows.
            foreach (
                var dataRow in
                    _scheduleMatrixList )
            {
                var dataview = dataRow as LandingMatrixScheduleMapLite;

                if (dataRow != null)
                {
                    // IsError is re-read after each row, so the loop stops at the first row that
                    // leaves it set.
                    ScheduleLandingMatrixGridView.ForceValidation(dataview);
                    if (IsError)
                        return true;
                }
            }

            return false;
        }
        #endregion
    }
}
