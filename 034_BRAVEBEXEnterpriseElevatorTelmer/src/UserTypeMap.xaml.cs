using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using System.Windows.Threading;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    public partial class UserTypeMap : UserControlBase, INotifyPropertyChanged
    {
        #region Variables

        /// <summary>
        /// Rows shown in the grid. Created lazily by DirectDoorMapList, so it stays null until that
        /// property is first read.
        /// </summary>
        ObservableCollection<TelmerioEsElevatorDirectDoorMapLite> _directDoorMapList;

        private TelmerioEsElevatorDirectCallLite _elevatorDirectCallLiteObj;

        private ObservableCollection<DummyClass> _dummyCollection = new ObservableCollection<DummyClass>();

        /// <summary>
        /// Holds the last stored row loaded, or a fresh instance when there is nothing to load.
        /// AddGroup only assigns a group while this is non-null, so group picking does nothing if
        /// DataObject was null at load.
        /// </summary>
        private TelmerioEsElevatorDirectDoorMapLite _elevatorDirectDoorMapLite;

        #endregion

        #region Properties

        ///<summary>
        /// Collection of Items
        ///</summary>        
        public ObservableCollection<TelmerioEsElevatorDirectDoorMapLite> DirectDoorMapList
        {
            // Never returns null; the first read creates and caches an empty collection.
            get { return _directDoorMapList ?? (_directDoorMapList = new ObservableCollection<TelmerioEsElevatorDirectDoorMapLite>()); }
        }

        #endregion

        #region Constructors

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserTypeMap(bool expanded, TelmerioEsElevatorDirectCallLite elevatorDirectCallLite)
                : base()
        {
            InitializeComponent();

            _elevatorDirectCallLiteObj = elevatorDirectCallLite;            
            // Rows are filled on first load rather than here, because DataObject can only be set
            // after construction.
            Loaded += Edit_Loaded;
            
            InitiallyExpanded = expanded;
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the Loaded event of the Edit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void Edit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribed at once so that a later Loaded, for example after the control is
            // re-added to the visual tree, does not add the stored rows a second time.
            Loaded -= Edit_Loaded;
            // Bound before the DataObject check so the grid always works on this list, even when
            // nothing is loaded.
            LandingMatrixGridView.ItemsSource = DirectDoorMapList;
            
            if (DataObject == null) return;

            // Stored rows are read only for an existing call object that has entries; a new object
            // starts with an empty grid.
            if (_elevatorDirectCallLiteObj.State != ObjectState.New && (_elevatorDirectCallLiteObj.Container).Count > 0)
            {

                foreach (var directDoor in (_elevatorDirectCallLiteObj.Container).ToCollection())
                {
                    // Exact type match; other container entries, including subclasses, are
                    // skipped.
                    if (directDoor.GetType() != typeof (TelmerioEsElevatorDirectDoorMapLite)) continue;
                        
                    _elevatorDirectDoorMapLite = directDoor as TelmerioEsElevatorDirectDoorMapLite;
                    if(_elevatorDirectDoorMapLite != null)
                    {
                        // Convert.ToString gives the bits most significant first and without
                        // leading zeros; reversing makes index i equal bit i. Example: 37 gives
                        // "100101", reversed "101001", so indexes 2 and 5 are set, giving TD04 and
                        // TD20.
                        var bits = Reverse(Convert.ToString(_elevatorDirectDoorMapLite.TerminalID, 2));

                        // Starts at 2 because bits 0 and 1 carry no flag. The loop ends at the
                        // highest set bit, so flags above it keep whatever value the object
                        // already had.
                        for (var i = 2; i < bits.Length; i++)
                        {
                            switch (i)
                            {
                                case 2: _elevatorDirectDoorMapLite.TD04 = bits[i].ToString(CultureInfo.InvariantCulture).Equals("1") ? true : false;
                                    break;

                                case 3: _elevatorDirectDoorMapLite.TD08 = bits[i].ToString(CultureInfo.InvariantCulture).Equals("1") ? true : false;
                                    break;

                                case 4: _elevatorDirectDoorMapLite.TD10 = bits[i].ToString(CultureInfo.InvariantCulture).Equals("1") ? true : false;
                                    break;

                                case 5: _elevatorDirectDoorMapLite.TD20 = bits[i].ToString(CultureInfo.InvariantCulture).Equals("1") ? true : false;
                                    break;

                                case 6: _elevatorDirectDoorMapLite.TD40 = bits[i].ToString(CultureInfo.InvariantCulture).Equals("1") ? true : false;
                                    break;

                                case 7: _elevatorDirectDoorMapLite.TD80 = bits[i].ToString(CultureInfo.InvariantCulture).Equals("1") ? true : false;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // The stored object itself becomes the grid row; Save later marks it for
                    // deletion and adds a new copy.
                    DirectDoorMapList.Add(_elevatorDirectDoorMapLite);                       
                }
                
            }
            else
            {
                // Gives AddGroup a non-null reference when there is nothing to load.
                _elevatorDirectDoorMapLite = new TelmerioEsElevatorDirectDoorMapLite();                
            }
        }

        private string Reverse(string s)
        {
            var charArray = s.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Validates the the value is a CoreDSO object
        /// </summary>
        /// <param name="sender"> The value should be a CoreDSO object</param>
        /// <returns>If the value is valid return true else return false</returns>
        public bool ValidateCoreDSO(object sender, EventArgs e)
        {
            if (sender is CoreDSO)
            {
                return true;
            }
            else
            {
                return false;
            }
        }                

        /// <summary>
        /// This is the function which gets execute first and is used to Initialise 
        ///   all the necessary objects and variables
        /// </summary>
        /// <param name="appServices">The app services.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        /// <param name="optionalArgs">The optional args.</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// This method is used to Publish all the events and methods of the AddIn
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Shuts down the add-in.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }


        #endregion Events

        public static readonly
            DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
                                                                                       typeof(bool),
                                                                                       typeof(UserTypeMap),
                                                                                       new UIPropertyMetadata(false));

        ///<summary>
        /// Intiates the plugin with expanded state or not.
        ///</summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public static readonly
            DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
                                                                                       typeof(bool),
                                                                                       typeof(UserTypeMap),
                                                                                       new UIPropertyMetadata(true));

        ///<summary>
        /// Decides whether to display the expander or not
        ///</summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// The default title is looked up once, when the type's static fields are initialized, not
        /// once per instance.
        /// </summary>
        public static readonly
            DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
                                                                                typeof(object),
                                                                                typeof(UserTypeMap),
                                                                                new UIPropertyMetadata(ManagedResources.FindResourceString("TelmerioUserTypeAddinMap")));
        
        ///<summary>
        /// Decides the header of the plugin to display
        ///</summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public static readonly
            DependencyProperty IsErrorProperty = DependencyProperty.Register("IsError",
                                                                                typeof(bool),
                                                                                typeof(UserTypeMap),
                                                                                new PropertyMetadata(false));

        ///<summary>
        /// Observers whether there is any validation errors happened from childs
        ///</summary>
        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, value); }
        }
                
        public static readonly
            DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject",
                                                                                typeof(object), typeof(UserTypeMap));

        ///<summary>
        /// Used to pass data to the user control
        ///</summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // Only this setter raises PropertyChanged; values applied through a binding or
                // SetValue go straight to the dependency property and skip the notification.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        ///<summary>
        /// Used to call OnPropertyChanged form outside the class
        ///</summary>
        public void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [add clicked].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void AddGridRow(object sender, RoutedEventArgs e)
        {
            // No new row can be added while a validation error is showing, so the user must
            // resolve it first.
            if (IsError) return;
            if (DirectDoorMapList != null)
            {
                // The new row has no group yet. UserTypeValidationRule rejects it until a group
                // with a positive ID is assigned.
                var lite = new TelmerioEsElevatorDirectDoorMapLite
                {
                };
                
                DirectDoorMapList.Add(lite);
            }
        }

        /// <summary>
        /// Deletes the row.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        private void DeleteRow(object sender, RoutedEventArgs e)
        {
            // SelectedIndex is -1 when no row is selected. The selected item itself is removed from
            // DirectDoorMapList, so the grid's sort order does not matter.
            if (LandingMatrixGridView.SelectedIndex != -1)
            {
                DirectDoorMapList.Remove(LandingMatrixGridView.SelectedItem as TelmerioEsElevatorDirectDoorMapLite);
            }            
        }

        /// <summary>
        /// Handles the RowEditEnding event of the LandingMatrixGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.DataGridRowEditEndingEventArgs"/> instance containing the event data.</param>
        private void LandingMatrixGridView_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var csdItem = e.Row.Item as TelmerioEsElevatorDirectDoorMapLite;
            if (csdItem == null) return;
            if (e.EditAction == DataGridEditAction.Commit)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Background,
                    new DispatcherOperationCallback(delegate(object param)
                    {
                        var tempItem = (TelmerioEsElevatorDirectDoorMapLite)param;
                        return null;
                    }),
                    csdItem);
            }
        }
        
        /// <summary>
        /// Called when [validation].
        /// </summary>
        public bool Validate()
        {
            return true;
        }

        /// <summary>
        /// To Check whether there is any error/unsaved data in the child user controls
        /// </summary>
        /// <param name="dso"></param>
        /// <returns></returns>
        internal bool SaveDetails(CoreDSO dso)
        {
            // Nothing is written while any row fails validation; the caller gets false.
            if (CheckForErrorOrUnSavedData()) return false;

            Save();

            return true;
        }

        /// <summary>
        /// Check for error or unsaved data.
        /// </summary>
        /// <returns></returns>
        private bool CheckForErrorOrUnSavedData()
        {
            // An error that is already showing ends the check without validating further rows.
            if (IsError)
                return true;
            // Reads the field rather than the property, so a list that was never created counts as
            // no rows.
            if (_directDoorMapList == null)
                return false;

            foreach (var item in _directDoorMapList)
            {
                var csdItem = item as TelmerioEsElevatorDirectDoorMapLite;
                if (csdItem == null) continue;
                {
                    // IsError is read after each row, so the first failing row stops the loop.
                    LandingMatrixGridView.ForceValidation(csdItem);
                    
                    if (IsError)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Used to Sava data to DSO
        /// </summary>
        public void Save()
        {
            // Every existing entry is marked for deletion before the new rows are added, so the
            // added entries are never marked. Each entry must be a
            // TelmerioEsElevatorDirectDoorMapLite, or the cast throws.
            foreach (var d in _elevatorDirectCallLiteObj.Container)
            {
                ((TelmerioEsElevatorDirectDoorMapLite)d).MarkForDeletion(true);
            }

            // Rows are written as new objects that carry only DoorID and TerminalID.
            foreach (var door in DirectDoorMapList)
            {
                var ele = new TelmerioEsElevatorDirectDoorMapLite();
                ele.DoorID = door.DoorID;
                // Builds bits 0 to 7 in order: bit 0 is always 1, bit 1 always 0, then TD04
                // through TD80 as bits 2 to 7. Example: TD04 and TD20 set give "10100100",
                // reversed "00100101", which is 37.
                var theString = "10" + Convert.ToString(Convert.ToInt32(door.TD04)) +
                                Convert.ToString(Convert.ToInt32(door.TD08)) +
                                Convert.ToString(Convert.ToInt32(door.TD10)) +
                                Convert.ToString(Convert.ToInt32(door.TD20)) +
                                Convert.ToString(Convert.ToInt32(door.TD40)) +
                                Convert.ToString(Convert.ToInt32(door.TD80));
                // The string always has eight digits, so the value fits a byte. Bit 0 makes every
                // stored TerminalID odd and at least 1.
                var termId = Convert.ToByte(Reverse(theString), 2);

                ele.TerminalID = termId;

                _elevatorDirectCallLiteObj.Container.Add(ele);
            }
       }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            _dummyCollection.Add(new DummyClass());
        }

        private void AddGroup(object sender, RoutedEventArgs e)
        {
            
            try
            {
                // The row is put into edit mode before the dialog so that the CommitEdit in
                // finally runs row validation on the new DoorID, also when the dialog is cancelled
                // or throws.
                LandingMatrixGridView.BeginEdit();

                // Restricts the selector to personnel groups.
                object[] parameters = { "LanneDex.NextGen.Common.SecurityObjects.Personnel" };

                var groupSelectorWindow = new ObjectSelectorWindow(typeof(GroupLite), "GroupType = ? ", parameters, true);

                groupSelectorWindow.ObjectSelectionMode = SelectionMode.Single;
                var result = groupSelectorWindow.ShowDialog();
                // ShowDialog returns null or false when the dialog closes without confirmation.
                // Only the first selected object is used.
                if (result != null && (result.Value && groupSelectorWindow.SelectedObjectList.Count != 0))
                {
                    var groupObject = groupSelectorWindow.SelectedObjectList[0] as CoreDSO;
                    if (groupObject != null && _elevatorDirectDoorMapLite != null)
                    {
                        int serverId;                        
                        // The TryParse result is ignored; a failed parse leaves serverId at 0,
                        // which the row validation rule then rejects.
                        int.TryParse(((groupObject)["ObjectID"]).ToString(), out serverId);
                        if (LandingMatrixGridView.SelectedItem is TelmerioEsElevatorDirectDoorMapLite)
                        {
                            ((TelmerioEsElevatorDirectDoorMapLite)LandingMatrixGridView.SelectedItem).DoorID = serverId;
                        }

                        
                    }
                }
            }
            finally
            {
                LandingMatrixGridView.CommitEdit();
            }
        }

    }
}
