/*
 * Edits the pairings of schedule and landing matrix held in a kiosk object's container, and shows
 * them as rows in a data grid. Once the control loads, existing pairing items are copied from the
 * container into an observable list. Toolbar handlers add and remove rows, and they fill a
 * selected row's IDs from object selector dialogs. SaveDetails forces validation on every row.
 * Only then does Save mark every old pairing in the container for deletion and append fresh copies
 * built from the list, after which the kiosk object is copied into the given data object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using JALBERIO.Unified.Client.Framework;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using System.Windows.Markup;
using System.Windows.Threading;
using System.CodeDom.Compiler;
using System.Windows.Controls.Primitives;

namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    public partial class ScheduleMatrix : UserControlBase, INotifyPropertyChanged, IDisposable
    {
        #region variables

        /// <summary>
        /// Rows bound to the grid. The field is created lazily by ScheduleMatrixList, so it stays
        /// null until first read, and CheckForErrorOrUnSavedData treats that as nothing to check.
        /// </summary>
        private ObservableCollection<BelreRenESLandingMatrixScheduleMapLite> _scheduleMatrixList;
        /// <summary>
        /// The kiosk object from the constructor; its Container holds the pairing items that
        /// Edit_Loaded reads and Save rewrites.
        /// </summary>
        private BelreRenESKioskLite _liteObj;

        /// <summary>
        /// Holds the last pairing found on load, or a blank one for a new object; it is the only
        /// item that Dispose disposes.
        /// </summary>
        private BelreRenESLandingMatrixScheduleMapLite _landingMatrixScheduleMapLite;

        #endregion

        #region properties

        public ObservableCollection<BelreRenESLandingMatrixScheduleMapLite> ScheduleMatrixList
        {
            // The null-coalescing assignment creates the collection on first access, so this
            // getter never returns null.
            get { return _scheduleMatrixList ?? (_scheduleMatrixList = new ObservableCollection<BelreRenESLandingMatrixScheduleMapLite>()); }
        }

        #endregion

        #region constructor

        public ScheduleMatrix(Boolean expanded, BelreRenESKioskLite lite)
        {
            InitializeComponent();
            _liteObj = lite;
            // Setup waits for Loaded, and the handler unhooks itself, so a control that is loaded
            // again does not add the container's items a second time.
            Loaded += Edit_Loaded;
            // The constructor argument replaces the dependency property's default of false.
            InitiallyExpanded = expanded;
        }

        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= Edit_Loaded;
            ScheduleMatrixGrid.Header = ManagedResources.FindResourceString("TKKioskAddin_ScheduleMatrix");
            LandingMatrixGrid.Header = ManagedResources.FindResourceString("TKKioskAddin_LandingMatrix");

            // Nothing is copied while DataObject is unset, which leaves the list empty.
            if (DataObject != null)
            {
                // For a new object or an empty container, the else branch only creates a blank
                // pairing, and that pairing is not added to the list.
                if (_liteObj.State != ObjectState.New && _liteObj.Container.Count > 0)
                {
                    foreach (var item in _liteObj.Container.ToCollection())
                    {
                        // The type test is exact, so subclasses of the pairing type and all other
                        // container items are skipped. For example, a container holding two
                        // pairings and one other object yields two rows.
                        if (item.GetType() == typeof(BelreRenESLandingMatrixScheduleMapLite))
                        {
                            _landingMatrixScheduleMapLite = item as BelreRenESLandingMatrixScheduleMapLite;
                            ScheduleMatrixList.Add(_landingMatrixScheduleMapLite);
                        }
                    }
                }
                else
                {
                    _landingMatrixScheduleMapLite = new BelreRenESLandingMatrixScheduleMapLite();
                }
            }

        }

        /// <summary>
        /// Returns true only when the sender is a CoreDSO; the event arguments are not examined.
        /// </summary>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            if (sender is CoreDSO)
                return true;
            return false;
        }

        #endregion

        #region overrides

        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        // Publish methods and events here as methods that do not return any type. Any parameters to the methods should be base types .
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        #endregion

        #region dependency properties

        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(Boolean), typeof(ScheduleMatrix), new UIPropertyMetadata(false));

        public Boolean InitiallyExpanded
        {
            get { return (Boolean)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(Boolean), typeof(ScheduleMatrix), new UIPropertyMetadata(true));

        public Boolean DisplayExpander
        {
            get { return (Boolean)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The default title is looked up once, when the type's static fields initialize, so it
        /// reflects the resource strings available at that moment.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(ScheduleMatrix), new UIPropertyMetadata(ManagedResources.FindResourceString("TKKioskAddin_ScheduleLandingMatrix")));

        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public static readonly DependencyProperty DataObjectProperty =
            DependencyProperty.Register("DataObject", typeof(object), typeof(ScheduleMatrix));

        public Object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                // SetValue alone does not raise PropertyChanged, so the setter raises it itself.
                // Bindings that write the dependency property directly bypass this setter.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        public static readonly DependencyProperty IsErrorProperty =
            DependencyProperty.Register("IsError", typeof(Boolean), typeof(ScheduleMatrix), new PropertyMetadata(false));

        public Boolean IsError
        {
            get { return (Boolean)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #endregion

        #region methods

        private void AddScheduleMatrix(object sender, RoutedEventArgs e)
        {
            try
            {
                // BeginEdit before the dialog and CommitEdit in the finally block mean the row
                // edit is committed even when the dialog is cancelled or throws.
                ScheduleLandingMatrixGridView.BeginEdit();
                var lObjectSelector = new ObjectSelectorWindow(new[] { typeof(TimeSpecLite) }, true);
                var result = lObjectSelector.ShowDialog();
                // ShowDialog returns a nullable bool, so comparing with true excludes both false
                // and null; only the first selected object is used.
                if (result == true && lObjectSelector.SelectedObjectList.Count > 0)
                {
                    var dso = (lObjectSelector.SelectedObjectList[0] as CoreDSO);
                    if (dso != null)
                    {
                        int scheduleId;
                        // ObjectID is read through the CoreDSO indexer and parsed from its text,
                        // so "42" gives 42.
                        var isValidId = int.TryParse(dso["ObjectID"].ToString(), out scheduleId);
                        // The selected row object is updated, whatever the grid's sort order. A
                        // non-numeric ObjectID leaves the row unchanged.
                        if (isValidId && ScheduleLandingMatrixGridView.SelectedItem is BelreRenESLandingMatrixScheduleMapLite)
                        {
                            ((BelreRenESLandingMatrixScheduleMapLite)ScheduleLandingMatrixGridView.SelectedItem).ScheduleID = scheduleId;
                        }
                    }
                }
            }
            finally
            {
                ScheduleLandingMatrixGridView.CommitEdit();
            }
        }

        private void AddLandingMatrix(object sender, RoutedEventArgs e)
        {
            try
            {
                ScheduleLandingMatrixGridView.BeginEdit();
                var lObjectSelector = new ObjectSelectorWindow(new[] { typeof(BelreRenESDefaultLandingMatrixLite) }, true) { ObjectSelectionMode = SelectionMode.Single };
                // Each early return still passes through the finally block, so the row edit is
                // committed on cancel, on an empty selection or on a non-CoreDSO result.
                if (lObjectSelector.ShowDialog() != true)
                    return;

                if (lObjectSelector.SelectedObjectList.Count == 0)
                    return;

                var dso = lObjectSelector.SelectedObjectList[0] as CoreDSO;
                if (dso == null)
                    return;

                int landingMatrixId;
                var isValidId = int.TryParse(dso["ObjectID"].ToString(), out landingMatrixId);
                if (isValidId && ScheduleLandingMatrixGridView.SelectedItem is BelreRenESLandingMatrixScheduleMapLite)
                {
                    ((BelreRenESLandingMatrixScheduleMapLite)ScheduleLandingMatrixGridView.SelectedItem).LandingMatrixID = landingMatrixId;
                }
            }
            finally
            {
                ScheduleLandingMatrixGridView.CommitEdit();
            }

        }

        private void AddGridRow(object sender, RoutedEventArgs e)
        {
            // No row is added while IsError is set, so an invalid row must be corrected first.
            if (IsError)
            {
                return;
            }
            if (ScheduleMatrixList != null)
            {
                var newScheduleMap = new BelreRenESLandingMatrixScheduleMapLite();
                ScheduleMatrixList.Add(newScheduleMap);
                // The same new item goes into both the list and the container. Save later marks it
                // for deletion along with the other container pairings and adds a copy built from
                // the list.
                _liteObj.Container.Add(newScheduleMap);
                _delete.IsEnabled = true;
            }
        }

        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            // A SelectedIndex of -1 means no selection. Removal touches only the list, and the
            // next Save, which rebuilds the container from the list, is what drops the pairing
            // there.
            if (ScheduleLandingMatrixGridView.SelectedIndex != -1)
            {
                ScheduleMatrixList.Remove(ScheduleLandingMatrixGridView.SelectedItem as BelreRenESLandingMatrixScheduleMapLite);
            }
        }

        private void LandingMatrixGridView_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            // Row items that are not pairings are ignored.
            var currentRecord = e.Row.Item as BelreRenESLandingMatrixScheduleMapLite;
            if (currentRecord == null)
            {
                return;
            }

            if (e.EditAction == DataGridEditAction.Commit)
            {
                Dispatcher.BeginInvoke((DispatcherOperationCallback)delegate
                {
                    return null;
                }, DispatcherPriority.Background, currentRecord);
            }
        }

        public static Boolean Validate()
        {
            return true;
        }

        public void Save()
        {
            // In the first pass, every pairing currently in the container is passed to
            // MarkForDeletion(true, false), including items added by AddGridRow.
            foreach (var item in _liteObj.Container.ToCollection())
            {
                if (item.GetType() == typeof(BelreRenESLandingMatrixScheduleMapLite))
                {
                    (item as BelreRenESLandingMatrixScheduleMapLite).MarkForDeletion(true, false);
                }
            }

            // The second pass appends one new pairing per list row and copies only the two IDs.
            // With three rows, three new items sit beside the marked old ones, and a second Save
            // marks those copies too and adds another set.
            foreach (var line in ScheduleMatrixList)
            {
                var landingMatrixScheduleMapLite = new BelreRenESLandingMatrixScheduleMapLite();
                try
                {
                    landingMatrixScheduleMapLite.LandingMatrixID = line.LandingMatrixID;
                    landingMatrixScheduleMapLite.ScheduleID = line.ScheduleID;
                    _liteObj.Container.Add(landingMatrixScheduleMapLite);
                }
                catch (Exception)
                {
                    // If setting an ID or adding throws, the new item is disposed before the
                    // exception is rethrown; items added in earlier iterations stay in the
                    // container.
                    landingMatrixScheduleMapLite.Dispose();
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns false and leaves the container untouched when any row fails validation;
        /// otherwise it rewrites the pairings and copies the kiosk object into dso.
        /// </summary>
        internal Boolean SaveDetails(CoreDSO dso)
        {
            if (CheckForErrorOrUnSavedData())
            {
                return false;
            }
            Save();

            // CopyTo runs after Save, so it sees the container already rewritten.
            _liteObj.CopyTo(dso);
            return true;
        }

        private Boolean CheckForErrorOrUnSavedData()
        {
            if (IsError)
            {
                return true;
            }
            // Reading the field rather than the property avoids creating an empty list just to
            // inspect it.
            if (_scheduleMatrixList == null)
            {
                return false;
            }

            foreach (var item in _scheduleMatrixList)
            {
                var gridItem = item as BelreRenESLandingMatrixScheduleMapLite;
                if (gridItem != null)
                {
                    // IsError is read again after each ForceValidation call, so checking stops at
                    // the first row that raises it.
                    ScheduleLandingMatrixGridView.ForceValidation(gridItem);
                    if (IsError)
                        return true;
                }
            }

            return false;
        }

        // Implement IDispose pattern
        // http://www.codeproject.com/KB/dotnet/idisposable.aspx

        // Implement IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Work is done only on the managed path, and it disposes just the single pairing held
            // in _landingMatrixScheduleMapLite, not the list rows or the container.
            if (disposing)
            {
                //If we currently have loaded data, ensure we dispose of it correctly
                if (_landingMatrixScheduleMapLite != null)
                {
                    _landingMatrixScheduleMapLite.Dispose();

                }
            }
        }

        #endregion

    }

    /// <summary>
    /// Passes any value that is not a BindingGroup, and any group whose first item is not a
    /// pairing. Otherwise it requires LandingMatrixID and then ScheduleID to be positive. IDs 0 and
    /// 5 fail with the landing matrix message, and IDs 3 and 0 fail with the schedule message.
    /// </summary>
    public class ScheduleLandingValidationRule : ValidationRule
    {

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            var row = value as BindingGroup;
            if (row == null)
            {
                return ValidationResult.ValidResult;
            }
            var model = row.Items[0] as BelreRenESLandingMatrixScheduleMapLite;
            if (model == null)
            {
                return ValidationResult.ValidResult;
            }
            if (model.LandingMatrixID <= 0)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("TKKioskAddin_SchLandingName"));
            }
            if (model.ScheduleID <= 0)
            {
                return new ValidationResult(false, ManagedResources.FindResourceString("TKKioskAddin_SchName"));
            }
            return ValidationResult.ValidResult;
        }
    }
}
