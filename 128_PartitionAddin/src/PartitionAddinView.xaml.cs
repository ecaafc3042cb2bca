/*
 * Lets the user assign outputs of a partition's panel to that partition by moving entries between
 * an assigned list and an available list, then saves the result. When the control loads, it reads
 * the partition from DataObject and fills the two lists: assigned outputs come from existing
 * partition-to-output link records, and available outputs are generated from a fixed numbering
 * range. Add and Remove only change the in-memory collections and enable the Set button. The Set
 * button deletes the links of removed outputs, creates any missing output and link records for
 * assigned ones, and sends one notification that maps each touched output number to its partition
 * group numbers.
 */
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Objects;
using IntrusionLiteObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;


namespace PartitionAddin
{
    public partial class PartitionOutputAssignment : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Default is false. The constructor overwrites it with the value passed in.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(Boolean), typeof(PartitionOutputAssignment), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(Boolean), typeof(PartitionOutputAssignment), new UIPropertyMetadata(true));
        /// <summary>
        /// The default header is a localized string looked up once, when the property is
        /// registered.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(Object), typeof(PartitionOutputAssignment), new UIPropertyMetadata(ManagedResources.FindResourceString("Itv2PartitionToOutputHeader")));

        /// <summary>
        /// The partition being edited. PartitionOutputAssignmentLoaded reads it once, so it must
        /// hold an Itv2PartitionLite before the control is loaded.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(PartitionOutputAssignment));

        /// <summary>
        /// Set from DataObject in the Loaded handler. FetchAllOutputs and the save logic read its
        /// GUID, DeviceID, DeviceGUID and GroupNumber without checking it first.
        /// </summary>
        private Itv2PartitionLite _partitionLite;

        /// <summary>
        /// Both lists are bound as ItemsSource, so each Add or Remove in the button handlers
        /// updates the list boxes directly.
        /// </summary>
        private ObservableCollection<OutputInfo> _assignedOutputs;
        private ObservableCollection<OutputInfo> _unassignedOutputs;
        /// <summary>
        /// Collects outputs moved back to the available list through Remove. On save, their
        /// partition links are deleted and they are reported in the notification.
        /// </summary>
        private ObservableCollection<OutputInfo> _tempUnassignedOutputs;

        /// <summary>
        /// Has no Equals override, so Contains and Remove in the button handlers match by
        /// reference, not by OutputNumber.
        /// </summary>
        public class OutputInfo
        {
            public string Name { get; set; }
            public int OutputNumber { get; set; }
            /// <summary>
            /// Outputs generated for the available list start with Guid.Empty. BtnAddClick fills
            /// this in only when a matching output record already exists.
            /// </summary>
            public Guid GUID { get; set; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public PartitionOutputAssignment(Boolean expanded)
        {
            InitializeComponent();
            // The Loaded handler detaches itself after its first run, so the lists are fetched
            // only once per control unless Reset is pressed.
            Loaded += PartitionOutputAssignmentLoaded;
            InitiallyExpanded = expanded;
            _tempUnassignedOutputs = new ObservableCollection<OutputInfo>();
            // Saving stays disabled until Add or Remove moves at least one item.
            SetOutputAssignments.IsEnabled = false;
        }

        private void RegisterObjectKeyClientCallback()
        {
            try
            {
                // Subscribes to OutputAssignmentSetEventArgs notifications that are keyed to this
                // partition's object key, so it needs _partitionLite to be set first.
                ClientServerConnection.Instance.RegisterObjectKeyClientCallback
                (
                    typeof(OutputAssignmentSetEventArgs),
                    _partitionLite.GetDso().ToDataServiceObject().ObjectKey,
                    OutputAssignmentOccured,
                    NotificationReturn.None
                );
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
            }
        }

        public override void PublishEventsAndMethods()
        {
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        public Boolean InitiallyExpanded
        {
            get { return (Boolean)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        public Boolean DisplayExpander
        {
            get { return (Boolean)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        public Object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        public Object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                SetValue(DataObjectProperty, value);
                // WPF bindings set the value through SetValue directly, so this PropertyChanged
                // event is raised only when the CLR setter is called from code.
                OnPropertyChanged("DataObject");
            }
        }

        public void OnPropertyChanged(String property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        private void OutputAssignmentOccured(Object sender, EventArgs e)
        {

        }

        private void lstUnAssignedOutputs_KeyUp(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.A && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                if (lstAssignedOutputs.Items.Count == lstAssignedOutputs.SelectedItems.Count)
                {
                    lstAssignedOutputs.UnselectAll();
                    return;
                }
                lstAssignedOutputs.SelectAll();
            }
        }

        /// <summary>
        /// Moves the selected available outputs into the assigned list and tries to resolve each
        /// one's database GUID, which the save step and AddExistingPartitionLinks query by.
        /// </summary>
        private void BtnAddClick(Object sender, RoutedEventArgs e)
        {
            // The selection is copied into a list first because removing items from the bound
            // collection below changes SelectedItems.
            var selectedItemsList = lstUnAssignedOutputs.SelectedItems.Cast<OutputInfo>().ToList();

            if (selectedItemsList.Count > 0)
            {
                SetOutputAssignments.IsEnabled = true;
            }
            foreach (var item in selectedItemsList)
            {
                if (item != null)
                {
                    // The output is looked up by panel-local number and device. For example,
                    // output 5 on device 12 queries OutputNumber = 5 and DeviceID = 12.
                    var obj = new object[] { item.OutputNumber, _partitionLite.DeviceID };
                    var result = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2OutputTypeFullName, "OutputNumber = ? and DeviceID = ?", obj) as CoreDSO;
                    if (result != null)
                    {
                        // If no record exists yet, GUID stays empty. SetOutputAssignmentsClick
                        // creates the record later.
                        item.GUID = Guid.Parse(result["GUID"].ToString());
                    }
                }
                if (item != null && _unassignedOutputs.Contains(item))
                {
                    _unassignedOutputs.Remove(item);
                }
                if (item != null && !_assignedOutputs.Contains(item))
                {
                    _assignedOutputs.Add(item);
                    DragDrop.DoDragDrop(lstUnAssignedOutputs, item, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// The reverse of BtnAddClick. It also records each moved output in _tempUnassignedOutputs
        /// so the save step can delete its link.
        /// </summary>
        private void BtnRemoveClick(Object sender, RoutedEventArgs e)
        {
            var selectedItemsList = lstAssignedOutputs.SelectedItems.Cast<OutputInfo>().ToList();

            if (selectedItemsList.Count > 0)
            {
                SetOutputAssignments.IsEnabled = true;
            }


            foreach (var item in selectedItemsList)
            {
                if (item != null && _assignedOutputs.Contains(item))
                {
                    _assignedOutputs.Remove(item);
                }
                if (item != null && !_unassignedOutputs.Contains(item))
                {
                    _unassignedOutputs.Add(item);
                    // Only items that were not already available are recorded, so an output
                    // already in the available list is not queued for link deletion.
                    _tempUnassignedOutputs.Add(item);
                    DragDrop.DoDragDrop(lstUnAssignedOutputs, item, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Throws away unsaved moves and rebuilds both lists from the database.
        /// </summary>
        private void BtnResetClick(Object sender, RoutedEventArgs e)
        {
            SetOutputAssignments.IsEnabled = false;
            // ItemsSource must be cleared before Items.Clear, because WPF does not allow modifying
            // Items while an ItemsSource is set.
            lstUnAssignedOutputs.ItemsSource = null;
            lstUnAssignedOutputs.Items.Clear();
            lstAssignedOutputs.ItemsSource = null;
            lstAssignedOutputs.Items.Clear();
            _unassignedOutputs = null;
            _assignedOutputs = null;

            // FetchAllOutputs creates a fresh available collection only because _unassignedOutputs
            // was set to null just above. If it were not null, the generated outputs would be
            // appended to the old items.
            FetchAllOutputs();
        }

        private void lstAssignedOutputs_KeyUp(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.A && (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                if (lstUnAssignedOutputs.Items.Count == lstUnAssignedOutputs.SelectedItems.Count)
                {
                    lstUnAssignedOutputs.UnselectAll();
                    return;
                }
                lstUnAssignedOutputs.SelectAll();
            }
        }

        /// <summary>
        /// Saves in three phases: it deletes the links of removed outputs, ensures that an output
        /// record and a link exist for every assigned output, and then sends one Notify request
        /// that carries the partition-to-output map.
        /// </summary>
        private void SetOutputAssignmentsClick(Object sender, RoutedEventArgs e)
        {
            // Disabled at once, so a second click cannot start another save until the user moves
            // items again.
            SetOutputAssignments.IsEnabled = false;
            // Maps output number to the group numbers of every partition linked to that output. It
            // is built after the database changes, so it reflects the new state.
            var parOut = new Dictionary<int, List<int>>();
            var corePanel = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { _partitionLite.DeviceGUID }) as CoreDSO; // Finds Panel that partitions belong to anyway
            if (corePanel != null)
            {
                // An offline panel only triggers a warning. The database changes and the
                // notification below still run.
                if (((OnlineStatusEnum)corePanel.ToDataServiceObject()["OnlineStatus"]) != OnlineStatusEnum.Online)
                {
                    var message = corePanel["Name"]?.ToString() + " " + ManagedResources.FindResourceString("DalroMexPartitionMessagePanelNotOnline");
                    GuiStaticLibrary.DisplayMessageBox(message, ManagedResources.FindResource("DalroMexPartitionMessageBoxCaption") as string, MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                OutputAssignmentSetEventArgs outputAssignmentSetEventArgs;

                // Each removed output first has this partition's link deleted. Its output record
                // is then deleted as well, if no link from any partition still refers to it and
                // its type is UserOutput.
                if (_tempUnassignedOutputs.Count > 0)
                {
                    foreach (var unOutput in _tempUnassignedOutputs)
                    {
                        var queryItem = "OutputGUID = ? and DeviceID = ? and PartitionGUID = ?";
                        var queryArguments = new object[] { unOutput.GUID, _partitionLite.DeviceID, _partitionLite.GUID };
                        var checkResult = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PartitionOutputLinkFullName, queryItem, queryArguments) as CoreDSO; //Find the partition to output link for part
                        if (checkResult != null)
                        {
                            ClientServerConnection.Instance.DeleteObject(checkResult.ToDataServiceObject().ObjectKey);
                        }

                        queryItem = "GUID = ?";
                        queryArguments = new object[] { unOutput.GUID };
                        var columnOutput = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2OutputTypeFullName, queryItem, queryArguments) as CoreDSO; //Find output
                        if (columnOutput != null)
                        {
                            var queryParameters = new object[] { columnOutput["GUID"] };
                            // This query runs after the link delete above, so a count of zero
                            // means that no other partition still uses the output.
                            var PartitionOutputLinksWithSelectedOutput = ClientServerConnection.Instance.FindCollection(typeof(PartitionOutputLink), "OutputGUID = ?", queryParameters) as DataServiceCollection; //Find partitions linked to output
                            if (PartitionOutputLinksWithSelectedOutput == null || (PartitionOutputLinksWithSelectedOutput.Count <= 0 && (Itv2OutputTypeLiteEnum)columnOutput["ITV2OutputType"] == Itv2OutputTypeLiteEnum.UserOutput))// If there are no partitions linked to this output & output is UserOutput then delete it
                            {
                                ClientServerConnection.Instance.DeleteObject(columnOutput.ToDataServiceObject().ObjectKey);
                            }
                        }
                    }
                }

                // The loop reads lstAssignedOutputs.Items, which reflects _assignedOutputs through
                // ItemsSource.
                for (int i = 0; i < lstAssignedOutputs.Items.Count; i++)
                {
                    var info = lstAssignedOutputs.Items[i] as OutputInfo;

                    //Create output if it doesn't exist
                    var columnOutputItem = "OutputNumber = ? and DeviceID = ?";
                    if (info != null)
                    {
                        var parametersOutput = new object[] {info.OutputNumber, _partitionLite.DeviceID};
                        // Existence is checked by number and device, not by GUID, because outputs
                        // added from the generated list may have an empty GUID.
                        var checker = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2OutputTypeFullName, columnOutputItem, parametersOutput) as CoreDSO;
                        if (checker == null)
                        {
                            // Name, description and device fields are taken from the panel record.
                            // For example, panel "North" and output 7 give the name
                            // Output_North_7.
                            var item = ClientServerConnection.Instance.CreateObject(typeof (Itv2IntrusionOutput)) as Itv2IntrusionOutput;
                            if (item == null)
                            {
                                return;
                            }
                            item.OutputNumber = info.OutputNumber;
                            item.Enabled = true;
                            item.Description = "Output Description_" + corePanel["Name"]?.ToString() + "_" + info.OutputNumber;
                            item.DeviceGUID = Guid.Parse(corePanel["GUID"].ToString());
                            item.DeviceID = Convert.ToInt32(corePanel["ObjectID"]);
                            item.PartitionID = Convert.ToInt32(corePanel["PartitionID"]);
                            item.Name = "Output_" + corePanel["Name"]?.ToString() + "_" + item.OutputNumber;
                            ClientServerConnection.Instance.PersistObject(item);
                        }

                        //Create partition output link if it doesn't exist
                        var queryItemLink = "OutputGUID = ? and PartitionGUID = ? and DeviceID = ?";
                        // info.GUID may still be Guid.Empty for a record created just above, so
                        // this check finds no link and a new one is created.
                        var queryArgumentsLink = new object[] { info.GUID, _partitionLite.GUID, _partitionLite.DeviceID };
                        var checkLink = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PartitionOutputLinkFullName, queryItemLink, queryArgumentsLink) as CoreDSO;
                        if (checkLink == null)
                        {
                            var item = ClientServerConnection.Instance.CreateObject(typeof (PartitionOutputLink)) as PartitionOutputLink;
                            if (item != null)
                            {
                                // The output is queried again, so the link uses the GUID of the
                                // stored record, including one persisted in this same pass.
                                var columnOutput = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2OutputTypeFullName, columnOutputItem, parametersOutput) as CoreDSO;
                                if (columnOutput != null)
                                {
                                    item.Name = "Partition_Output_Link_Partition_" + _partitionLite.GroupNumber + "_Output_" + columnOutput["OutputNumber"];
                                    item.PartitionGUID = _partitionLite.GUID;
                                    item.PartitionObjectType = new Itv2IntrusionPartition().ClassType.ToString();
                                    item.OutputGUID = Guid.Parse(columnOutput["GUID"].ToString());
                                    item.OutputObjectType = new Itv2IntrusionOutput().ClassType.ToString();
                                    item.DeviceID = _partitionLite.DeviceID;
                                    ClientServerConnection.Instance.PersistObject(item);
                                }
                            }
                        }
                    }

                    var newOutput = lstAssignedOutputs.Items[i] as OutputInfo;
                    if (newOutput != null)
                    {
                        // Starts from the group numbers of all partitions already linked to this
                        // output, then makes sure this partition's group number is present. Links
                        // to partitions 1 and 3 plus this partition 2 give [1, 3, 2].
                        var parts = AddExistingPartitionLinks(newOutput);
                        if (!parts.Contains(_partitionLite.GroupNumber))
                        {
                            parts.Add(_partitionLite.GroupNumber);
                        }
                        parOut.Add(newOutput.OutputNumber, parts);
                    }
                }
                // Removed outputs are reported too, with the partitions that remain linked, so the
                // receiver can drop this partition from them. An output that also appears in the
                // assigned list keeps its assigned entry.
                foreach (var unOutput in _tempUnassignedOutputs)
                {
                    var parts = AddExistingPartitionLinks(unOutput);
                    if (!parOut.ContainsKey(unOutput.OutputNumber))
                    {
                        parOut.Add(unOutput.OutputNumber, parts);
                    }
                }

                // DeviceGUID identifies the panel that the map applies to. The first argument is
                // passed as null.
                outputAssignmentSetEventArgs = new OutputAssignmentSetEventArgs(null, _partitionLite.DeviceGUID, parOut);
                // Sends the partition's data object and the event arguments to the client
                // interface engine's Notify method. The final true is passed through unchanged.
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { (_partitionLite).GetDso(), outputAssignmentSetEventArgs, true });
            }
        }

        /// <summary>
        /// Returns the group numbers of partitions on this device that have a link to the given
        /// output. It resolves each link's PartitionGUID to its partition record. It returns an
        /// empty list if there are no links or if output.GUID matches nothing.
        /// </summary>
        private List<int> AddExistingPartitionLinks(OutputInfo output)
        {
            var addExisting = new List<int>();
            var queryItem = "OutputGUID = ? and DeviceID = ?";
            var queryArguments = new object[] { output.GUID, _partitionLite.DeviceID };
            var outputPartitionLinks = ClientServerConnection.Instance.FindCollection(typeof(PartitionOutputLink), queryItem, queryArguments) as DataServiceCollection;
            if (outputPartitionLinks != null)
            {
                foreach (var linkItem in outputPartitionLinks)
                {
                    var partOutLink = linkItem as PartitionOutputLink;
                    queryItem = "GUID = ?";
                    if (partOutLink != null)
                    {
                        queryArguments = new object[] { partOutLink.PartitionGUID };
                        var result = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PartitionTypeFullName, queryItem, queryArguments) as CoreDSO;
                        if (result != null)
                        {
                            // Links whose partition record cannot be found are skipped, so the
                            // list may be shorter than the number of links.
                            addExisting.Add(Convert.ToInt32(result["GroupNumber"]));
                        }
                    }
                }
            }
            return addExisting;
        }

        /// <summary>
        /// Runs once on first load. It must set _partitionLite before FetchAllOutputs and the
        /// callback registration, because both read it.
        /// </summary>
        private void PartitionOutputAssignmentLoaded(Object sender, RoutedEventArgs e)
        {
            _partitionLite = DataObject as Itv2PartitionLite;
            DataContext = _partitionLite;
            // The handler is removed here, so reloading the control, for example after it is
            // re-parented, does not fetch the data again.
            Loaded -= PartitionOutputAssignmentLoaded;

            FetchAllOutputs();
            if (_partitionLite != null)
            {
                _partitionLite.LoadContainer();
            }

            RegisterObjectKeyClientCallback();
        }

        /// <summary>
        /// Builds both lists. Assigned outputs come from the stored link records of this partition.
        /// Available outputs are generated by number from a fixed range, minus any that are already
        /// assigned.
        /// </summary>
        private void FetchAllOutputs()
        {
            var criteria = new CollectionCriteria(new Itv2PartitionOutputLinkLite().DsoType)
            {
                WhereClause = "PartitionGUID = ?",
                Arguments = new object[] { _partitionLite.ObjectIdentifier.Guid },
                PageNumber = 1,
                PageSize = int.MaxValue
            };

            // The page size is set to int.MaxValue, so all links are returned on one page.
            // PartitionGUID limits the result to this partition.
            var partOutputLinks = ClientServerConnection.Instance.FindObservableCollection(criteria, false) as ObservableDSOCollection; // Find from database, each partition has a parition to output link, this will return all output addresses
            criteria = new CollectionCriteria(new Itv2OutputLite().DsoType)
            {
                WhereClause = "DeviceGUID = ?",
                Arguments = new object[] { _partitionLite.DeviceGUID },
                PageNumber = 1,
                PageSize = int.MaxValue
            };

            var coreOutputs = ClientServerConnection.Instance.FindObservableCollection(criteria, false) as ObservableDSOCollection; // Find from database all outputs of the panel

            //Assigned output in parts box
            _assignedOutputs = new ObservableCollection<OutputInfo>(coreOutputs.Join(partOutputLinks, dso => dso["GUID"], link => link["OutputGUID"], (dso, link) => new OutputInfo { GUID = (Guid)dso["GUID"], Name = (string)dso["Name"], OutputNumber = (int)dso["OutputNumber"] }));
            // The Join above pairs each output of the panel with every link of this partition
            // whose OutputGUID matches its GUID. An output with two such links would therefore
            // appear twice.
            lstAssignedOutputs.ItemsSource = _assignedOutputs;

            // Available outputs are generated only if the panel record is found. Otherwise the
            // available list keeps no new items and no ItemsSource is set here.
            var corePanel = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { _partitionLite.DeviceGUID }) as CoreDSO; // Finds the panel the partition belongs to

            //Available outputs box
            if (_unassignedOutputs == null)
            {
                // The collection is reused if one already exists. On first load and after Reset it
                // is null, so a new one is created.
                _unassignedOutputs = new ObservableCollection<OutputInfo>();
            }


            if (corePanel != null)
            {
                // Generates numbers 1 to 164, leaving out 21 to 36. This gives 148 candidates, and
                // each is named after the panel, as in Output_North_40.
                for (int i = 0, len = 164; i < len; i++)
                {
                    var outputNo = i + 1;
                    if (!(outputNo >= 21 && outputNo <= 36)) //skip the output numbers 21 to 36
                    {       
                        var outputName = $"Output_{corePanel["Name"]}_{outputNo}";
                        // Matching is by number alone. If output 40 is assigned, it is left out of
                        // the available list.
                        var existing = _assignedOutputs.FirstOrDefault(z => z.OutputNumber == outputNo);
                        if (existing == null)
                        {
                            var info = new OutputInfo
                            {
                                Name = outputName,
                                OutputNumber = outputNo
                            };

                            _unassignedOutputs.Add(info); // Fill unassigned with the outputs that are not assigned
                        }
                    }
                }

                // ItemsSource is reassigned on every fetch, so the list box always shows the
                // current collection instance.
                lstUnAssignedOutputs.ItemsSource = _unassignedOutputs;
            }
        }
    }

    /// <summary>
    /// A plain holder of a name, user index and object ID, with no behavior of its own.
    /// </summary>
    public class UserInfo
    {
        public String Name { get; set; }
        public Int32 UserIndex { get; set; }
        public Int32 ObjectID { get; set; }
    }
}
