/*
 * Edits an alarm filter in a WPF user control: the device type it applies to, which alarms it
 * covers, which devices it is assigned to, and two send flags. On load the control reads
 * DataObject as an AlarmFilterLite, fills the device-type combobox from files under the
 * application base directory, and, for a filter already stored, queries the server for its
 * AlarmType and AlarmFilterMapping rows by AlarmFilterID. Add and remove buttons move items
 * between the available and configured alarm lists and the assigned device list, and record the
 * ObjectKeys of stored rows the user removes. Save rejects a duplicate filter name, copies the
 * flags and device-type name onto the filter, adds a lite object for every listed alarm and device
 * to the filter's Container, then deletes the recorded keys on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.ComponentModel;
using System.Data;
using System.Windows.Controls.Primitives;
using BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects;
using BRAVEBEX.Enterprise.Common.AlarmFWCommonUILibrary;
using BRAVEBEX.Enterprise.Common.AlarmFWInterface;
using BRAVEBEX.Enterprise.Common.AlarmFWObjects;

namespace BRAVEBEX.Enterprise.Client.AlarmFWAddin
{
    /// <summary>
    /// Interaction logic for AlarmAssignment.xaml
    /// </summary>
    public partial class AlarmAssignment: UserControlBase, INotifyPropertyChanged
    {
        #region Declaration

        /// <summary>
        /// Defaults to false; the constructor sets it from its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded",
                                                     typeof(bool), typeof(AlarmAssignment), new UIPropertyMetadata(false));

        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander",
                                                            typeof(bool), typeof(AlarmAssignment), new UIPropertyMetadata(true));

        /// <summary>
        /// The default header text is looked up in resources once, when the type's static fields
        /// are initialized, not per instance.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle",
                              typeof(object), typeof(AlarmAssignment), new UIPropertyMetadata(ManagedResources.FindResourceString("AlarmAssignmentExpander")));

        /// <summary>
        /// Holds the object being edited; the Loaded handler reads it as an AlarmFilterLite, so a
        /// value of any other type leaves the control with no filter.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(AlarmAssignment));

        public bool InitiallyExpanded
        {
            get
            {
                return (bool)GetValue(InitiallyExpandedProperty);
            }
            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }

        public bool DisplayExpander
        {
            get
            {
                return (bool)GetValue(DisplayExpanderProperty);
            }
            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }

        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            // PropertyChanged is raised only when code assigns through this CLR setter; WPF
            // bindings and direct SetValue calls write the dependency property and bypass it.
            set
            {
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// The filter being edited; becomes the DataContext on load, and Save writes flags, type
        /// name and child objects onto it.
        /// </summary>
        private AlarmFilterLite _filterLite;
        /// <summary>
        /// Device class for the chosen device type; created by reflection to list its supported
        /// alarms and to get the DSO type for device lookups.
        /// </summary>
        private Type _selectedType;
        /// <summary>
        /// Alarms shown as configured; rebuilt from the server by FillConfiguredAlarmTypes, then
        /// changed by the add and remove buttons. Save walks the list box items, which come from
        /// this list.
        /// </summary>
        private List<SupportedAlarm> _configuredAlarmTypes;
        /// <summary>
        /// Supported alarms for the selected type that are not configured, compared by Description.
        /// </summary>
        private List<SupportedAlarm> _alarmTypes;
        /// <summary>
        /// Device types read from disk; the combobox source, and matched by Name against the
        /// filter's stored FilterType.
        /// </summary>
        private List<AlarmSupportedDevice> _supportedDevices;
        /// <summary>
        /// Stored AlarmType rows loaded for this filter; used to map an alarm value back to the
        /// ObjectKey of its row when it is removed or re-added.
        /// </summary>
        private List<AlarmType> _configuredAlarmTypeCollection;
        /// <summary>
        /// Readonly, so the same instance stays bound to the list box; it is cleared rather than
        /// replaced.
        /// </summary>
        private readonly List<Device> _assignedDevices = new List<Device>();
        /// <summary>
        /// Keys of stored AlarmType rows taken out of the configured list; DeleteRemovedObjects
        /// deletes them during Save.
        /// </summary>
        private List<ObjectKey> _removedAlarmTypes;
        /// <summary>
        /// Stored AlarmFilterMapping rows for this filter; lets device removal find the key of the
        /// mapping to delete.
        /// </summary>
        private List<AlarmFilterMapping> _assignedFilterMappings;
        /// <summary>
        /// Keys of stored mappings whose device was removed; deleted during Save.
        /// </summary>
        private List<ObjectKey> _removedFilterMappings;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region  Constructor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="initiallyExpanded">whether to expand the window</param>
        public AlarmAssignment(bool initiallyExpanded)
        {
            InitializeComponent();
            // Setup waits for Loaded because DataObject is assigned after construction.
            Loaded += AlarmAssignmentLoaded;

            InitiallyExpanded = initiallyExpanded;
        }
        #endregion

        #region initialization

        /// <summary>
        /// initialize  method for  filling data 
        /// </summary>
        private void InitializeData()
        {
            // Supported device types are read relative to the application base directory.
            var basePath = AppDomain.CurrentDomain.BaseDirectory;
            var item = new BRAVEBEX.Enterprise.Common.AlarmFWCommonUILibrary.Common();
            _supportedDevices = item.GetDevices(basePath);
            CmbConfigDeviceType.ItemsSource = _supportedDevices;
            CmbConfigDeviceType.DisplayMemberPath = "Name";
            // The combobox source must be set first; with nothing selected yet, both calls only
            // clear the lists and load configured alarms.
            InitializeAlarmDetails();
            InitializeDeviceDetails();
        }

        /// <summary>
        /// trigger on loading the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AlarmAssignmentLoaded(object sender, RoutedEventArgs e)
        {
            _filterLite = DataObject as AlarmFilterLite;

            // Nothing is selected in the combobox yet, so InitializeDeviceDetails stops before
            // reading _filterLite, which may be null here.
            InitializeData();
            if (_filterLite != null)
            {
                DataContext = _filterLite;
                // A new filter has nothing stored on the server, so only an existing one loads
                // flags, alarms and device type.
                if (_filterLite.State != ObjectState.New)
                {
                    // The checkbox-to-flag pairing here matches the one Save writes back, so an
                    // unchanged form saves the same flags.
                    ChkBoxSendToActivityViewer.IsChecked = _filterLite.SendToJournal;
                    ChkBoxSendToJournal.IsChecked = _filterLite.SendToDB;

                    // Configured alarms are loaded first so FillAlarmTypes can leave them out of
                    // the available list.
                    FillConfiguredAlarmTypes();

                    // The device type is found by comparing each supported device's Name with the
                    // FilterType string that Save stored.
                    var alarmType =
                        _supportedDevices.Find(s => s.Name == _filterLite.FilterType);
                    if (alarmType != null)
                    {
                        _selectedType = alarmType.DeviceType;
                        // Setting SelectedItem raises SelectionChanged when the selection changes,
                        // and that handler reloads alarms and assigned devices for this type.
                        CmbConfigDeviceType.SelectedItem = alarmType;
                        FillAlarmTypes();
                    }
                }

                _filterLite.LoadContainer();
            }

            // Loaded fires each time the control enters the visual tree; unsubscribing makes this
            // setup run only once.
            Loaded -= AlarmAssignmentLoaded;
        }

        /// <summary>
        /// trigger on changing device type on combobox selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbConfigDeviceType_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows a wait cursor during the server queries below, then restores the default.
            Mouse.OverrideCursor = Cursors.Wait;
            InitializeAlarmDetails();
            // Assigned devices and loaded mappings are dropped before the reload so the device
            // list is rebuilt from the server for the new selection instead of appended to.
            _assignedDevices.Clear();
            _assignedFilterMappings?.Clear();
            InitializeDeviceDetails();
            Mouse.OverrideCursor = null;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// initialize the control for  AlarmDetails control
        /// </summary>
        private void InitializeAlarmDetails()
        {
            // Unbinding first lets the backing lists be replaced without the list boxes showing
            // stale contents.
            ListBoxAlarms.ItemsSource = null;
            ListBoxConfiguredAlarms.ItemsSource = null;

            if (_alarmTypes != null)
            {
                foreach (var item in _alarmTypes)
                {
                    ListBoxAlarms.Items.Remove(item);
                }
            }

            if (_configuredAlarmTypes != null)
            {
                foreach (var item in _configuredAlarmTypes)
                {
                    ListBoxConfiguredAlarms.Items.Remove(item);
                }
            }

            // Always re-queries the server, so unsaved add and remove moves on the alarm lists are
            // lost here.
            FillConfiguredAlarmTypes();
            if (CmbConfigDeviceType.SelectedValue != null)
            {

                // The type is read again from the current selection, so FillAlarmTypes uses the
                // newly chosen device class.
                _selectedType = ((AlarmSupportedDevice)CmbConfigDeviceType.SelectedValue).DeviceType;

                FillAlarmTypes();
            }
        }

        /// <summary>
        /// initialize the control for  AssignedDevices control
        /// </summary>
        private void InitializeDeviceDetails()
        {
            ListBoxAssignedDevices.ItemsSource = null;

            // The && short-circuits, so _filterLite.State is read only once a device type is
            // selected; a new filter has no stored mappings to load.
            if (CmbConfigDeviceType.SelectedValue != null &&
                _filterLite.State != ObjectState.New)
            {
                FillAssignedDevices();
            }
        }

        #endregion event handlers

        #region private methods

        /// <summary>
        /// fill Alarm types
        /// </summary>
        private void FillAlarmTypes()
        {
            // _selectedType must have a parameterless constructor and implement
            // IAlarmFilterSupported, or the creation or the cast throws.
            var items = ((IAlarmFilterSupported)Activator.CreateInstance(_selectedType)).GetAllSupportedAlarms();

            _alarmTypes = new List<SupportedAlarm>();

            foreach (var item in items)
            {
                // Leaves out alarms already configured, compared by Description: supported A, B
                // and C with B configured gives an available list of A and C.
                if (_configuredAlarmTypes == null || !_configuredAlarmTypes.Exists(a => a.Description == item.Description))
                {
                    _alarmTypes.Add(item);
                }
            }
            ListBoxAlarms.ItemsSource = _alarmTypes;
            ListBoxAlarms.DisplayMemberPath = "Description";
        }

        /// <summary>
        ///fill  Configured AlarmTypes
        /// </summary>
        private void FillConfiguredAlarmTypes()
        {
            // Replaced on every call; it is filled and bound only for a stored filter (ObjectID
            // above zero), so a new filter keeps an empty, unbound list until the first add.
            _configuredAlarmTypes = new List<SupportedAlarm>();
            if (_filterLite != null
                && _filterLite.ObjectID > 0)
            {
                var arguments = new object[] { _filterLite.ObjectID };

                // Fetches every AlarmType row whose AlarmFilterID is this filter's ObjectID.
                var collectionItem = ClientServerConnection.Instance.FindCollection(typeof(AlarmType), "AlarmFilterID = ?", arguments) as DataServiceCollection;
                if (collectionItem != null)
                {
                    if (_configuredAlarmTypeCollection == null)
                    {
                        _configuredAlarmTypeCollection = new List<AlarmType>();
                    }

                    foreach (DataServiceObject item in collectionItem)
                    {
                        // Items that are not AlarmType are skipped.
                        if (item is AlarmType configAlarmType)
                        {
                            _configuredAlarmTypeCollection.Add(configAlarmType);
                            // Each stored row is turned into a SupportedAlarm with the same value
                            // and description, so the add and remove handlers treat stored and
                            // available alarms alike.
                            _configuredAlarmTypes.Add(new SupportedAlarm()
                            {
                                Value = configAlarmType.Alarm,
                                Description = configAlarmType.AlarmDescription
                            });
                        }
                    }
                }

                ListBoxConfiguredAlarms.ItemsSource = _configuredAlarmTypes;
                ListBoxConfiguredAlarms.DisplayMemberPath = "Description";
            }
        }

        /// <summary>
        /// fill AssignedDevices
        /// </summary>
        private void FillAssignedDevices()
        {
            if (_filterLite != null
                && _filterLite.ObjectID > 0)
            {
                var arguments = new object[] { _filterLite.ObjectID };

                // Fetches every AlarmFilterMapping row for this filter; with no result the method
                // returns and leaves the device list unbound.
                var collectionItem = ClientServerConnection.Instance.FindCollection(typeof(AlarmFilterMapping), "AlarmFilterID = ?", arguments) as DataServiceCollection;
                if (collectionItem == null)
                {

                    return;

                }

                
                // Keeps only the items that are AlarmFilterMapping, dropping anything else.
                var configuredMappings = collectionItem.Select(m => new { mapping = m as AlarmFilterMapping }).Where(a => a.mapping != null).Select(a => a.mapping).ToList();

                if (_assignedFilterMappings == null)
                {
                    _assignedFilterMappings = new List<AlarmFilterMapping>();
                }
                // Appended to rather than replaced, so each load adds to what is already held.
                _assignedFilterMappings.AddRange(configuredMappings);

                string whereClause = string.Empty;
                List<object> idList = new List<object>();
                int count = 0;
                // Builds an OR clause with one placeholder per mapping: device IDs 7, 9 and 12
                // give "ObjectID = ? OR ObjectID = ? OR ObjectID = ?" with arguments 7, 9, 12.
                foreach (var config in configuredMappings)
                {
                      
                    whereClause += "ObjectID = ?";
                    if (count + 1 < configuredMappings.Count)
                    {
                        whereClause += " OR ";
                    }
                    idList.Add(config.DeviceID);
                    count++;
                }

                // With no mappings, no device query is made, but the empty list is still bound
                // below.
                if (idList.Count > 0)
                {
                    _selectedType = ((AlarmSupportedDevice)CmbConfigDeviceType.SelectedValue).DeviceType;
                    ObservableDSOCollection deviceConfigCollection = null;

                    // Device names are looked up only when the device class derives from
                    // CoreDeviceLite, which supplies the DSO type to query; otherwise no devices
                    // are added.
                    if (Activator.CreateInstance(_selectedType) is CoreDeviceLite device)
                    {

                        // Only ObjectID and Name are fetched, and page 1 with a page size of
                        // int.MaxValue returns every match in one page.
                        var criteria = new CollectionCriteria(device.DsoType, null, null)
                        {
                            WhereClause = whereClause,
                            Arguments = idList.ToArray(),
                            Properties = new[] { "ObjectID", "Name" },
                            PageNumber = 1,
                            PageSize = int.MaxValue
                        };

                        deviceConfigCollection =
                          ClientServerConnection.Instance.FindObservableCollection(criteria, false) as ObservableDSOCollection;

                    }

                    if (deviceConfigCollection != null)
                    {
                        foreach (CoreDSO deviceconfig in deviceConfigCollection)
                        {
                            // Each returned row is appended as a Device with its ID and name for
                            // display.
                            _assignedDevices.Add(new Device()
                            {
                                DeviceId = Convert.ToInt32(deviceconfig["ObjectID"]),
                                Name = deviceconfig["Name"].ToString()
                            });
                        }
                    }
                }

                ListBoxAssignedDevices.ItemsSource = _assignedDevices;
                ListBoxAssignedDevices.DisplayMemberPath = "Name";
            }
        }


        #endregion

        #region controls event handlers

        /// <summary>
        ///  add alarms on clicking add button on alarm details control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonAdd_OnClick(object sender, RoutedEventArgs e)
        {
            // The selection is copied first because unbinding the list box clears its selected
            // items.
            var alarmItems = ListBoxAlarms.SelectedItems.Cast<SupportedAlarm>().ToList();

            // List<T> raises no change notifications, so both lists are unbound while edited and
            // bound again afterwards to show their new contents.
            ListBoxConfiguredAlarms.ItemsSource = null;
            ListBoxAlarms.ItemsSource = null;
            foreach (var item in alarmItems)
            {
                if (item != null)
                {
                    _configuredAlarmTypes.Add(item);
                    _alarmTypes.Remove(item);
                    if (_configuredAlarmTypeCollection != null)
                    {
                        // The stored row is matched on its Alarm value, not on the SupportedAlarm
                        // instance.
                        var filterType = _configuredAlarmTypeCollection.Find(a => a.Alarm == item.Value);
                        if (filterType != null)
                        {
                            // Re-adding an alarm removed earlier in this session cancels its
                            // pending delete, so moving a stored alarm out and back leaves its row
                            // in place.
                            if (_removedAlarmTypes != null && _removedAlarmTypes.Contains(filterType.ObjectKey))
                            {
                                _removedAlarmTypes.Remove(filterType.ObjectKey);
                            }
                        }
                    }
                }
            }
            ListBoxConfiguredAlarms.ItemsSource = _configuredAlarmTypes;
            ListBoxConfiguredAlarms.DisplayMemberPath = "Description";

            ListBoxAlarms.ItemsSource = _alarmTypes;
            ListBoxAlarms.DisplayMemberPath = "Description";
        }

        /// <summary>
        /// remove alarms on clicking the remove button on alarm details control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonRemove_OnClick(object sender, RoutedEventArgs e)
        {
            // The selection is copied before unbinding, for the same reason as in
            // ButtonAdd_OnClick.
            var alarmItems = ListBoxConfiguredAlarms.SelectedItems.Cast<SupportedAlarm>().ToList();

            ListBoxConfiguredAlarms.ItemsSource = null;
            ListBoxAlarms.ItemsSource = null;
            foreach (var item in alarmItems)
            {
                if (item != null)
                {
                    _alarmTypes.Add(item);
                    _configuredAlarmTypes.Remove(item);
                    if (_configuredAlarmTypeCollection != null)
                    {
                        // Only alarms with a stored row get a key queued for deletion; alarms
                        // added in this session and not yet saved are just moved back.
                        var filterType = _configuredAlarmTypeCollection.Find(a => a.Alarm == item.Value);
                        if (filterType != null)
                        {
                            if (_removedAlarmTypes == null)
                            {
                                _removedAlarmTypes = new List<ObjectKey>();
                            }
                            _removedAlarmTypes.Add(filterType.ObjectKey);
                        }
                    }
                }
            }

            ListBoxConfiguredAlarms.ItemsSource = _configuredAlarmTypes;
            ListBoxConfiguredAlarms.DisplayMemberPath = "Description";

            ListBoxAlarms.ItemsSource = _alarmTypes;
            ListBoxAlarms.DisplayMemberPath = "Description";
        }
        #endregion control event handlers

        #region save operations

        /// <summary>
        /// save alarm filter data 
        /// </summary>
        /// <returns></returns>
        public bool Save()
        {
            // A new filter's name must not match any stored filter.
            var whereClause = "Name = ?";
            object[] arguments = { _filterLite.Name };
            if (_filterLite.State != ObjectState.New)
            {
                // An existing filter excludes its own row, so saving it under its current name
                // passes the check.
                whereClause = "Name = ? and ObjectID != ?";
                arguments = new object[] { _filterLite.Name, _filterLite.ObjectID };
            }


            var collectionItem = ClientServerConnection.Instance.FindCollection(typeof(AlarmFilter), whereClause, arguments) as DataServiceCollection;

            //identifies if alarm filter with same name already present
            if (collectionItem != null && collectionItem.Count > 0)
            {
                // Shows an error and returns false without changing the filter or writing
                // anything.
                GuiStaticLibrary.DisplayMessageBox("Name exists",
                    "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            _filterLite.SendToDB = ChkBoxSendToJournal.IsChecked.GetValueOrDefault();
            _filterLite.SendToJournal = ChkBoxSendToActivityViewer.IsChecked.GetValueOrDefault();

            // A device type must be selected; with none, selectedValue is null and reading Name
            // throws.
            var selectedValue = (AlarmSupportedDevice)CmbConfigDeviceType.SelectedValue;
            _filterLite.FilterType = selectedValue.Name;
            // Child objects are added to the Container first, then queued deletions are sent; no
            // save call on the filter itself is made here.
            SaveAlarmTypes();

            SaveAlarmFilterMapping();

            DeleteRemovedObjects();

            return true;
        }

        /// <summary>
        /// save the configured alarm types
        /// </summary>
        private void SaveAlarmTypes()
        {
            // For a new filter, every configured alarm becomes a new AlarmTypeLite.
            if (_filterLite.State == ObjectState.New)
            {
                foreach (var item in ListBoxConfiguredAlarms.Items)
                {
                    if (item is SupportedAlarm alarminfo)
                    {
                        var alarmType = new AlarmTypeLite()
                        {
                            Alarm = alarminfo.Value,
                            AlarmDescription = alarminfo.Description
                        };
                        _filterLite.Container.Add(alarmType);
                    }
                }
            }
            else
            {
                // For an existing filter, the stored rows are fetched again so listed alarms can
                // reuse them.
                var arguments = new object[] { _filterLite.ObjectID };

                // find existing alramtypes in Alarmfiltertype table
                var collectionItem = ClientServerConnection.Instance.FindCollection(typeof(AlarmType),
                    "AlarmFilterID = ?", arguments) as DataServiceCollection;

                var configuredAlarmTypes = new List<AlarmType>();

                if (collectionItem != null)
                {
                    configuredAlarmTypes.AddRange(from item in collectionItem select item as AlarmType);
                }


                foreach (var item in ListBoxConfiguredAlarms.Items)
                {
                    var alarmInfo = item as SupportedAlarm;
                    AlarmTypeLite alarmType =null;
                    if (alarmInfo != null)
                    {
                        // A listed alarm is matched to a stored row by its Alarm value.
                        var existingAlarmType =
                            configuredAlarmTypes.Find(a => a.Alarm == alarmInfo.Value);
                        if (existingAlarmType != null)
                        {
                            existingAlarmType.Alarm = alarmInfo.Value;
                            existingAlarmType.AlarmDescription = alarmInfo.Description;
                           
                            // The stored row is reloaded by ObjectID and converted to its lite
                            // form, so the Container gets the existing row rather than a
                            // duplicate.
                            arguments = new object[] { existingAlarmType.ObjectID };

                             // find existing alramtypes in Alarmfiltertype table
                           var aType = ClientServerConnection.Instance.FindCoreDSO("BRAVEBEX.Enterprise.Common.AlarmFWObjects.AlarmType",
                                "ObjectID = ?", arguments, false) as CoreDSO;
                            alarmType = GuiStaticLibrary.GetLiteDsoFromCoreDso(aType) as AlarmTypeLite;


                        }

                        // Falls back to a new AlarmTypeLite when no stored row matches or the
                        // conversion yields null.
                        if (alarmType == null)
                        {
                            alarmType = new AlarmTypeLite()
                            {
                                Alarm = alarmInfo.Value,
                                AlarmDescription = alarmInfo.Description
                            };
                        }

                        _filterLite.Container.Add(alarmType);
                    }
                }
            }
        }

        /// <summary>
        /// save AlarmFilter Mapping
        /// </summary>
        private void SaveAlarmFilterMapping()
        {
            // Follows the same pattern as SaveAlarmTypes: new filters get a new mapping per listed
            // device, existing ones reuse stored mappings.
            if (_filterLite.State == ObjectState.New)
            {
                foreach (var item in ListBoxAssignedDevices.Items)
                {
                    if (item is Device deviceInfo)
                    {
                        var alarmFilterMapping = new AlarmFilterMappingLite()
                        {
                            DeviceID = deviceInfo.DeviceId
                        };
                        _filterLite.Container.Add(alarmFilterMapping);
                    }
                }
            }
            else
            {
                var arguments = new object[] { _filterLite.ObjectID };

                // find existing mappings in AlarmFilterMapping table
                var collectionItem = ClientServerConnection.Instance.FindCollection(typeof(AlarmFilterMapping),
                    "AlarmFilterID = ?", arguments) as DataServiceCollection;

                var assignedDevices = new List<AlarmFilterMapping>();

                if (collectionItem != null)
                {
                    assignedDevices.AddRange(collectionItem.Select(item => item as AlarmFilterMapping));
                }

                foreach (var item in ListBoxAssignedDevices.Items)
                {
                    var deviceInfo = item as Device;
                    if (deviceInfo != null)
                    {
                        AlarmFilterMappingLite alarmFilterMapping = null;
                        // A listed device is matched to a stored mapping by DeviceID.
                        var existingMapping =
                            assignedDevices.Find(a => a.DeviceID == deviceInfo.DeviceId);
                        if (existingMapping != null)
                        {
                            existingMapping.DeviceID = deviceInfo.DeviceId;
                            arguments = new object[] { existingMapping.ObjectID };

                            // find existing mappings in AlarmFilterMapping table
                            var dbMapping = ClientServerConnection.Instance.FindCoreDSO("BRAVEBEX.Enterprise.Common.AlarmFWObjects.AlarmFilterMapping",
                                "ObjectID = ?", arguments, false) as CoreDSO;
                            // The stored mapping is reloaded by ObjectID and converted to its lite
                            // form, so the Container receives the existing mapping.
                            alarmFilterMapping = GuiStaticLibrary.GetLiteDsoFromCoreDso(dbMapping) as AlarmFilterMappingLite;
                        }

                        // Falls back to a new mapping when none is stored or the conversion yields
                        // null.
                        if (alarmFilterMapping == null)
                        {
                            alarmFilterMapping = new AlarmFilterMappingLite()
                            {
                                DeviceID = deviceInfo.DeviceId
                            };
                        }

                        _filterLite.Container.Add(alarmFilterMapping);
                    }
                }
            }
        }

        /// <summary>
        ///  delete AlarmType And  AlarmFilterMapping which is  removed in grid
        /// </summary>
        private void DeleteRemovedObjects()
        {
            // Each queued key is deleted on the server right away, one DeleteObject call per key,
            // alarm types first and then mappings.
            if (_removedAlarmTypes != null && _removedAlarmTypes.Count > 0)
            {
                foreach (var item in _removedAlarmTypes)
                {
                    ClientServerConnection.Instance.DeleteObject(item);
                }
            }

            if (_removedFilterMappings != null && _removedFilterMappings.Count > 0)
            {
                foreach (var item in _removedFilterMappings)
                {
                    ClientServerConnection.Instance.DeleteObject(item);
                }
            }
        }

        #endregion save operations

        #region Assigned Device control

        /// <summary>
        /// add device assigned on clicking add button in AssignedDevice control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonAddDevice_OnClick(object sender, RoutedEventArgs e)
        {
            // Builds an exclusion clause so the selector hides devices already assigned: IDs 4 and
            // 5 give "ObjectID!= ? AND ObjectID!= ?" with parameters 4, 5; with none assigned, the
            // clause is empty and the array has length zero.
            var whereClause = string.Empty;
            var parameters = new object[_assignedDevices.Count];
            var index = 0;

            foreach (var item in _assignedDevices)
            {
                whereClause += "ObjectID!= ?";
                if (index + 1 < _assignedDevices.Count)
                {
                    whereClause += " AND ";
                }
                parameters[index++] = item.DeviceId;
            }

            var selectWindow = new ObjectSelectorWindow(_selectedType, whereClause, parameters, true);

            // Several devices can be picked in one dialog.
            selectWindow.ObjectSelectionMode = SelectionMode.Multiple;
            // Devices are added only when the dialog returns true and at least one object is
            // selected.
            if ((selectWindow.ShowDialog().GetValueOrDefault()) && selectWindow.SelectedObjectList.Count > 0)
            {

                foreach (var item in selectWindow.SelectedObjectList)
                {
                    if (item is CoreDSO select)
                    {
                        // ObjectID is unboxed with a direct int cast, unlike the Convert.ToInt32
                        // used in FillAssignedDevices.
                        var deviceInfo = new BRAVEBEX.Enterprise.Common.AlarmFWInterface.Device()
                        {
                            Name = select["Name"].ToString(),
                            DeviceId = (int)select["ObjectID"]
                        };
                        _assignedDevices.Add(deviceInfo);
                    }
                }
            }

            // Rebinding runs even when the dialog is cancelled; unbinding first makes the list box
            // re-read the list.
            ListBoxAssignedDevices.ItemsSource = null;
            ListBoxAssignedDevices.ItemsSource = _assignedDevices;
            ListBoxAssignedDevices.DisplayMemberPath = "Name";
        }

        /// <summary>
        /// remove device assigned on clicking remove button in AssignedDevice control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonRemoveDevice_OnClick(object sender, RoutedEventArgs e)
        {
            // The selection is copied before unbinding, since unbinding clears it.
            var deviceinfo = ListBoxAssignedDevices.SelectedItems.Cast<BRAVEBEX.Enterprise.Common.AlarmFWInterface.Device>().ToList();

            ListBoxAssignedDevices.ItemsSource = null;

            foreach (var item in deviceinfo)
            {
                if (item != null)
                {
                    _assignedDevices.Remove(item);
                    // Only devices that have a loaded stored mapping get a key queued for
                    // deletion; devices added this session are just dropped.
                    if (_assignedFilterMappings != null)
                    {
                        var filterType = _assignedFilterMappings.Find(a => a.DeviceID == item.DeviceId);
                        if (filterType != null)
                        {
                            if (_removedFilterMappings == null)
                            {
                                _removedFilterMappings = new List<ObjectKey>();
                            }
                            _removedFilterMappings.Add(filterType.ObjectKey);
                        }
                    }
                }
            }
            ListBoxAssignedDevices.ItemsSource = _assignedDevices;

            ListBoxAssignedDevices.DisplayMemberPath = "Name";
        }
        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Adds nothing to the base initialization; the data setup happens in the Loaded handler.
        /// </summary>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        /// <summary>
        /// Raises PropertyChanged with the given name; in this control only the DataObject setter
        /// calls it.
        /// </summary>
        public void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(property));
        }


        /// <summary>
        /// Discards pending alarm deletions and reloads both alarm lists from the server, undoing
        /// unsaved add and remove moves.
        /// </summary>
        private void ButtonReset_OnClick(object sender, RoutedEventArgs e)
        {
            ListBoxAlarms.ItemsSource = null;
            ListBoxConfiguredAlarms.ItemsSource = null;
            if (_removedAlarmTypes != null)
            {
                _removedAlarmTypes.Clear();
            }
            InitializeAlarmDetails();
        }

        /// <summary>
        /// Discards pending mapping deletions and the current device list, then reloads assigned
        /// devices from the server.
        /// </summary>
        private void ButtonResetDevice_OnClick(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            ListBoxAssignedDevices.ItemsSource = null;
            if (_removedFilterMappings != null)
            {
                _removedFilterMappings.Clear();
            }

            _assignedDevices.Clear();
            // Reloads only when a device type is selected and the filter is already stored; for a
            // new filter the list stays empty.
            InitializeDeviceDetails();
            Mouse.OverrideCursor = null;
        }
        #endregion
    }
}
