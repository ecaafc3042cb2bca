namespace PartitionAddin
{
    using System.ComponentModel;
    using System;
    using System.Windows;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Linq;
    using TORLEVO.Enterprise.Client.Core.Objects;

    /// <summary>
    /// Interaction logic for PartitionZoneAssignment.xaml
    /// </summary>
    public partial class PartitionZoneAssignment : UserControlBase, INotifyPropertyChanged
    {
        #region Private Variables

        private IntrusionLiteObjects.Itv2PartitionLite _partitionLite;
        private ObservableCollection<ZoneInfo> _assignedZones;
        private ObservableCollection<ZoneInfo> _unassignedZones;
        private ObservableCollection<ZoneInfo> _tempAsignedZones;
        private ObservableCollection<ZoneInfo> _tempUnassignedZones;
        #endregion
        #region Statics

        /// <summary>
        /// DependencyProperty for InitiallyExpanded Property.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty =
            DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(PartitionZoneAssignment), new UIPropertyMetadata(false));

        /// <summary>
        /// DependencyProperty for DisplayExpander Property.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(PartitionZoneAssignment), new UIPropertyMetadata(true));

        /// <summary>
        /// DependencyProperty for HeaderTitle Property.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(object), typeof(PartitionZoneAssignment), new UIPropertyMetadata(ManagedResources.FindResourceString("Itv2PartitionToZoneHeader")));

        /// <summary>
        /// DependencyProperty for DataObject Property.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty =
           DependencyProperty.Register("DataObject", typeof(object), typeof(PartitionZoneAssignment));
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the PartitionZoneAssignment class.
        /// </summary>
        /// <param name="expanded">
        /// Flag used to determine if GroupHeader is initially open
        /// or closed.
        /// </param>
        public PartitionZoneAssignment(bool expanded)
        {
            InitializeComponent();
            Loaded += PartitionZoneAssignmentLoaded;
            InitiallyExpanded = expanded;
            // Saving stays disabled until Add or Remove moves at least one zone.
            this.SetZoneAssignments.IsEnabled = false;
        }
        #endregion
        /// <summary>
        /// Registers the client callback for zone assignment events of the partition
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            try
            {
                // The callback is keyed on the partition's object key, so only assignment events
                // for this partition reach ZoneAssignmentOccured.
                ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(ZoneAssignmentSetEventArgs), _partitionLite.GetDso().ToDataServiceObject().ObjectKey, ZoneAssignmentOccured, NotificationReturn.None);
            }
            catch (Exception exception)
            {
                var message = exception.Message;
            }
        }
        /// <summary>
        /// Invoked when PartitionZoneAssignment is loaded
        /// </summary>
        /// <param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private void PartitionZoneAssignmentLoaded(object sender, RoutedEventArgs e)
        {
            // DataObject is read at load rather than in the constructor because it is set after
            // construction.
            _partitionLite = DataObject as IntrusionLiteObjects.Itv2PartitionLite;
            DataContext = _partitionLite;
            // Loaded can fire again when the control is re-added to the visual tree. Unsubscribing
            // keeps the zones from being fetched and the callback registered a second time.
            Loaded -= PartitionZoneAssignmentLoaded;
            this.FetchAllZones();
            if (_partitionLite != null)
            {
                _partitionLite.LoadContainer();
            }
            RegisterObjectKeyClientCallback();

            // These are created once here, then cleared and refilled by every save.
            _tempAsignedZones = new ObservableCollection<ZoneInfo>();
            _tempUnassignedZones = new ObservableCollection<ZoneInfo>();
        }
        /// <summary>
        /// Joins the assigned zones with Unassigned zones to get the zonenumber,zonegui and zonename
        /// </summary>
        private void FetchAllZones()
        {
            CollectionCriteria collectionCriteria;
            // Fetch the Assigned Zones
            collectionCriteria = new CollectionCriteria(new IntrusionLiteObjects.Itv2PartitionZoneLinkLite().DsoType, null, null) { WhereClause = "PartitionGUID = ?", Arguments = new object[] { _partitionLite.ObjectIdentifier.Guid }, PageNumber = 1, PageSize = int.MaxValue };
            // Page 1 with an int.MaxValue page size fetches every link in one page.
            var zoneForpartition = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false) as ObservableDSOCollection;
            // Fetch the Unassigned Zones
            // Note that the zone guid is only saved in the partitionzone link if the zone is assigned. If there is no link we assume that it is unassigned.
            // A physical zone belongs to a device, so it is device specific.
            collectionCriteria = new CollectionCriteria(new IntrusionLiteObjects.Itv2ZoneLite().DsoType, null, null) { WhereClause = "DeviceGUID = ?", Arguments = new object[] { _partitionLite.DeviceGUID }, PageNumber = 1, PageSize = int.MaxValue };
            var zones = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false) as ObservableDSOCollection;
            // This inner join keeps only zones that have a link to this partition, matching zone
            // GUID to link ZoneGUID. A zone linked twice would appear twice.
            this._assignedZones = new ObservableCollection<ZoneInfo>(zones.Join(zoneForpartition, dso => dso["GUID"], link => link["ZoneGUID"], (dso, link) => new ZoneInfo { GUID = (Guid)dso["GUID"], Name = (string)dso["Name"], ZoneNumber = (Int32)dso["ZoneNumber"] }));
            //Zone for Virtualpartion
            collectionCriteria = new CollectionCriteria(new IntrusionLiteObjects.Itv2VirtualZoneLite().DsoType, null, null) { WhereClause = "DeviceGUID = ?", Arguments = new object[] { _partitionLite.DeviceGUID }, PageNumber = 1, PageSize = int.MaxValue };
            var virtualzones = ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false) as ObservableDSOCollection;
            // Virtual zones go through the same join against the partition's links and are
            // appended after the physical zones.
            var virtualzoneList=new ObservableCollection<ZoneInfo>(virtualzones.Join(zoneForpartition, dso => dso["GUID"], link => link["ZoneGUID"], (dso, link) => new ZoneInfo { GUID = (Guid)dso["GUID"], Name = (string)dso["Name"], ZoneNumber = (Int32)dso["ZoneNumber"] }));
            foreach (var z in virtualzoneList)
            {
                this._assignedZones.Add(z);
            }

            lstAssignedZones.ItemsSource = _assignedZones; 

            var dsoPanel = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { this._partitionLite.DeviceGUID }, false) as CoreDSO;

            if (_unassignedZones == null)
            {
                _unassignedZones = new ObservableCollection<ZoneInfo>();
            }

            if (dsoPanel != null)
            {
                // Zone numbers run from 1 to MaxZones inclusive. For example, MaxZones 8 checks
                // zones 1 through 8, and a MaxZones of 0 adds none.
                for (int maxZones = Convert.ToInt32(dsoPanel["MaxZones"]), i = 1; i <= maxZones; i++)
                {
                    var zoneNumber = i;
                    // This lookup uses DeviceID, while the queries above use DeviceGUID.
                    var unAssignedZone = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2ZoneTypeFullName, "ZoneNumber = ? and DeviceID = ?", new object[] { zoneNumber, this._partitionLite.DeviceID }, false) as CoreDSO;

                    if (unAssignedZone != null)
                    {
                        // A number already in the assigned list is skipped, whether a physical or
                        // a virtual zone holds it.
                        var zoneFound = _assignedZones.FirstOrDefault(z => z.ZoneNumber == zoneNumber);

                        if (zoneFound == null)
                        {
                            // Unassigned entries carry no GUID. On save they are resolved again by
                            // zone number and DeviceID.
                            var zoneInfoObj = new ZoneInfo { Name = unAssignedZone["Name"].ToString(), ZoneNumber = zoneNumber };
                            this._unassignedZones.Add(zoneInfoObj);
                        }
                    }
                    else
                    {
                        // A number with no zone record gets a placeholder name such as "Zone 5".
                        // Its record is created on save if it is assigned.
                        string zoneName = $"{"Zone "}{zoneNumber}";
                        var zoneFound = _assignedZones.FirstOrDefault(z => z.ZoneNumber == zoneNumber);

                        // Prevent unsigned virtual Zones to the list so that it will be not display twice
                        if (zoneFound == null)
                        {
                            var zoneInfoObj = new ZoneInfo { Name = zoneName, ZoneNumber = zoneNumber };
                            this._unassignedZones.Add(zoneInfoObj);
                        }
                    }
                }
                // The unassigned list is only rebound when the panel record is found.
                lstUnAssignedZones.ItemsSource = _unassignedZones;
            }
        }

        /// <summary>
        /// Processes publishing events made in addin.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Processes Shutdown events made in addin.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// Initializes the specified application services.
        /// </summary>
        /// <param name="appServices">The application services.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        /// <param name="optionalArgs">The optional args.</param>
        public override void Initialize(JALBERIO.Unified.Client.Framework.Interfaces.IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }

        #region Properties (with data bindings)

        /// <summary>
        /// Gets or sets Flag used to determine initial expanded state.
        /// </summary>
        public bool InitiallyExpanded
        {
            get { return (bool)GetValue(InitiallyExpandedProperty); }
            set { SetValue(InitiallyExpandedProperty, value); }
        }

        /// <summary>
        /// Gets or sets Flag used to determine if the expander displayed.
        /// </summary>
        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the header title.
        /// </summary>
        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DataObject.
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            // PropertyChanged is only raised through this CLR setter. Bindings and XAML write the
            // dependency property directly and do not raise it.
            set { SetValue(DataObjectProperty, value); OnPropertyChanged("DataObject"); }
        }

        #endregion
        #region INotifyPropertyChanged Members

        /// <summary>
        /// The OnPropertyChanged.
        /// </summary>
        /// <param name="property">The property name that changed.</param>
        public void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion

        #region "Events"

        /// <summary>
        /// The PropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// This is a button click for zone assignment
        /// </summary>
        ///<param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private void SetZoneAssignmentsClick(object sender, RoutedEventArgs e)
        {
            // The temporary lists are refilled from the list boxes on every save, so they reflect
            // the lists at the moment of the click.
            _tempAsignedZones.Clear();
            _tempUnassignedZones.Clear();
            // Saving disables the button until another Add or Remove changes the lists.
            this.SetZoneAssignments.IsEnabled = false;
            //Store all the assignedzones and unassignedzones in temporary variables.
            for (var i = 0; i < lstAssignedZones.Items.Count; i++)
            {
                var objInfo = lstAssignedZones.Items[i] as ZoneInfo;
                _tempAsignedZones.Add(objInfo);
            }
            for (var i = 0; i < lstUnAssignedZones.Items.Count; i++)
            {
                var objInfo = lstUnAssignedZones.Items[i] as ZoneInfo;
                _tempUnassignedZones.Add(objInfo);

            }
            var dso = ClientServerConnection.Instance.FindCoreDSO(
                   IntrusionLiteObjects.LiteObjectTypes.Itv2PanelTypeFullName,
                   "GUID = ?",
                   new object[] { this._partitionLite.DeviceGUID }, false) as CoreDSO;
            if (dso != null)
            {
                var onlineStatus = (OnlineStatusEnum)dso.ToDataServiceObject()["OnlineStatus"];
                // An offline panel only produces a warning. After the message box is closed, the
                // save still goes ahead.
                if (onlineStatus != OnlineStatusEnum.Online)
                {
                    // The message is the panel name, a space and the resource text.
                    var message = (dso["Name"]) + " " + ManagedResources.FindResourceString("DalroMexPartitionMessagePanelNotOnline");
                    var caption = (string)ManagedResources.FindResource("DalroMexPartitionMessageBoxCaption");

                    GuiStaticLibrary.DisplayMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
                // Unassignments run before assignments.
                foreach (ZoneInfo oZoneInfo in _tempUnassignedZones)
                {
                    var filterExpression = "ZoneNumber = ? and DeviceID = ?";
                    object[] filterArgs = { oZoneInfo.ZoneNumber, _partitionLite.DeviceID };
                    var zoneDso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2ZoneTypeFullName, filterExpression, filterArgs, false) as CoreDSO;
                    if (zoneDso != null)
                    {
                        // ZoneDefinition is passed so UnassignZone can decide whether the zone
                        // record itself may be deleted.
                        UnassignZone(zoneDso["GUID"], zoneDso.ToDataServiceObject().ObjectKey, zoneDso["ZoneDefinition"]);
                    }
                    else
                    {
                        //Need to Unassign Vitural zones
                        zoneDso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2VirtualZoneTypeFullName, filterExpression, filterArgs, false) as CoreDSO;
                        if (zoneDso != null)
                        {
                            UnassignZone(zoneDso["GUID"], zoneDso.ToDataServiceObject().ObjectKey, zoneDso["ZoneDefinition"]);
                        }
                    }
                }

                // Holds every zone number in the assigned list, with the value always true,
                // whether its link already existed or was just created. Keying by number makes a
                // zone listed twice appear once. This is the full assignment sent to the server.
                var zoneDict = new Dictionary<int, bool>();
                foreach (ZoneInfo oZoneInfo in _tempAsignedZones)
                {
                    // Save in PartitionZone Link
                    var filterExpression = "ZoneNumber = ? and DeviceID = ?";
                    object[] filterArgs = { oZoneInfo.ZoneNumber, _partitionLite.DeviceID };
                    var zoneDso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2ZoneTypeFullName, filterExpression, filterArgs, false) as CoreDSO;
                    // A zone number is resolved to a physical zone first and a virtual zone
                    // second. If neither exists, a new physical zone record is created.
                    if (zoneDso == null)
                    {
                        zoneDso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2VirtualZoneTypeFullName, filterExpression, filterArgs, false) as CoreDSO;
                        if (zoneDso == null)
                        {
                            var newZone = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionZone)) as Itv2IntrusionZone;
                            // Returning here leaves the whole save. Later zones are not processed
                            // and no notification is sent.
                            if (newZone == null) return;
                            newZone.ZoneNumber = oZoneInfo.ZoneNumber;
                            newZone.Enabled = true;
                            // The description and name are built from the panel name and zone
                            // number. For example, a panel named P1 and zone 7 give "Zone
                            // Description_P1_7" and "Zone_P1_7".
                            newZone.Description = "Zone Description_" + dso["Name"] + "_" + oZoneInfo.ZoneNumber;
                            newZone.DeviceGUID = Guid.Parse(dso["GUID"].ToString());
                            newZone.BypassStatus = ZoneBypassStatusEnum.NotBypassed;
                            newZone.AlarmStatus = ZoneAlarmStatus.Normal;
                            newZone.FaultStatus = ZoneFaultStatusEnum.NoFault;
                            newZone.OpenCloseStatus = ZoneOpenCloseStatus.Close;
                            newZone.TamperStatus = ZoneTamperStatusEnum.NotInTamper;
                            newZone.Itv2ZoneDefinition = ZoneDefinitionEnum.Standard;
                            // DeviceID and PartitionID are read from the panel record, not from
                            // the partition.
                            newZone.DeviceID = Convert.ToInt32(dso["ObjectID"]);
                            newZone.PartitionID = Convert.ToInt32(dso["PartitionID"]);
                            newZone.Name = "Zone_" + dso["Name"] + "_" + newZone.ZoneNumber;
                            ClientServerConnection.Instance.PersistObject(newZone);
                            // The new zone is looked up again after persisting to read back its
                            // GUID.
                            zoneDso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2ZoneTypeFullName, filterExpression, filterArgs, false) as CoreDSO;
                        }
                        else
                        {
                            oZoneInfo.GUID = Guid.Parse(zoneDso["GUID"].ToString());
                        }

                    }
                    if (zoneDso != null)
                        oZoneInfo.GUID = Guid.Parse(zoneDso["GUID"].ToString());

                    // An existing link for this zone, partition and device is left unchanged; only
                    // a missing link is created.
                    filterExpression = "ZoneGUID = ? and PartitionGUID = ? and DeviceID = ?";
                    object[] filterArgs1 = { oZoneInfo.GUID, _partitionLite.GUID, _partitionLite.DeviceID };
                    var existingLink = ClientServerConnection.Instance.FindObject(typeof(PartitionZoneLink), filterExpression, filterArgs1);
                    var zoneLink = existingLink as PartitionZoneLink;
                    if (zoneLink == null)
                    {
                        var objLink = ClientServerConnection.Instance.CreateObject(typeof(PartitionZoneLink)) as PartitionZoneLink;
                        if (objLink != null)
                        {
                            // The zone is looked up by number again to choose the class type
                            // stored in the link. A physical zone wins over a virtual zone with
                            // the same number.
                            filterExpression = "ZoneNumber = ? and DeviceID = ?";
                            object[] filterArgs2 = { oZoneInfo.ZoneNumber, _partitionLite.DeviceID };
                            var linkedZoneDso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2ZoneTypeFullName, filterExpression, filterArgs2, false) as CoreDSO;
                            if (linkedZoneDso != null)
                                SavePartitionZoneLinkToDatabase(objLink, linkedZoneDso["ZoneNumber"], Guid.Parse(linkedZoneDso["GUID"].ToString()), new Itv2IntrusionZone().ClassType.ToString());
                            else
                            {
                                linkedZoneDso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2VirtualZoneTypeFullName, filterExpression, filterArgs2, false) as CoreDSO;
                                if (linkedZoneDso != null)
                                    SavePartitionZoneLinkToDatabase(objLink, linkedZoneDso["ZoneNumber"], Guid.Parse(linkedZoneDso["GUID"].ToString()), new Itv2VirtualZone().ClassType.ToString());
                            }
                        }

                        if (!zoneDict.ContainsKey(oZoneInfo.ZoneNumber))
                        {
                            zoneDict.Add(oZoneInfo.ZoneNumber, true);
                        }
                    }
                    else
                    {
                        if (!zoneDict.ContainsKey(oZoneInfo.ZoneNumber))
                        {
                            zoneDict.Add(oZoneInfo.ZoneNumber, true);
                        }
                    }
                }
                // The notification carries the partition's GroupNumber, the panel DeviceGUID and
                // the zone-number set; the first argument is null.
                var args = new ZoneAssignmentSetEventArgs(null, _partitionLite.GroupNumber, _partitionLite.DeviceGUID, zoneDict);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", _partitionLite.GetDso(), args, true);
            }
        }

        /// <summary>
        /// Saves the partition zone link in database
        /// </summary>
        /// <param name="objLink">
        /// the link object
        /// </param>
        /// <param name="zoneNumber">
        /// the zonenumber of the zone created
        /// </param>
        /// <param name="zoneGuid">
        /// the unique guid of the created zone
        /// </param>
        /// <param name="classType">
        /// the classname of zone/virtualzone
        /// </param>
        private void SavePartitionZoneLinkToDatabase(PartitionZoneLink objLink, object zoneNumber, Guid zoneGuid, string classType)
        {
            // For example, partition GroupNumber 2 and zone 7 give
            // "Partition_Zone_Link_Partition_2_Zone_7".
            objLink.Name = "Partition_Zone_Link_Partition_" + _partitionLite.GroupNumber + "_Zone_" + zoneNumber;
            objLink.PartitionGUID = _partitionLite.GUID;
            objLink.PartitionObjectType = new Itv2IntrusionPartition().ClassType.ToString();
            objLink.ZoneGUID = zoneGuid;
            objLink.ZoneObjectType = classType;
            objLink.DeviceID = _partitionLite.DeviceID;
            ClientServerConnection.Instance.PersistObject(objLink);
        }
        /// <summary>
        /// Deletes the partition zone link in database
        /// </summary>
        /// <param name="zoneGuid">
        /// the unique guid of the created zone
        /// </param>
        ///  /// <param name="key">
        /// the defining key of the zone
        /// </param>
        /// /// <param name="zoneDefinition">Defines weather is a zone or virtual zone</param>
        private void UnassignZone(object zoneGuid, ObjectKey key, object zoneDefinition)
        {
            var filterExpression = "ZoneGUID = ? and PartitionGUID = ? and DeviceID = ?";
            object[] filterArgs = { zoneGuid, _partitionLite.GUID, _partitionLite.DeviceID };
            // A link is deleted only if one exists for this zone, partition and device.
            var dso = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2PartitionZoneLinkFullName, filterExpression, filterArgs, false) as CoreDSO;
            if (dso != null)
                ClientServerConnection.Instance.DeleteObject(dso.ToDataServiceObject().ObjectKey);

            // zoneDefinition must hold a boxed ZoneDefinitionEnum for this unboxing cast. Only
            // Standard zones can lose their zone record; other definitions only lose the link.
            if ((ZoneDefinitionEnum)zoneDefinition == ZoneDefinitionEnum.Standard)
            {
                filterExpression = "ZoneGUID = ? and DeviceID = ?";
                object[] filterArgs1 = { zoneGuid, _partitionLite.DeviceID };
                // The zone record is deleted only when no partition on this device still links to
                // it. The link for this partition was deleted just above, so it is not counted,
                // and a zone shared with another partition keeps its record.
                if (ClientServerConnection.Instance.FindCollection(typeof(PartitionZoneLink), filterExpression, filterArgs1) is IDataServiceCollection collection && (collection.Count <= 0))
                {
                    collection.LoadContainerOnEnumeration = false;
                    ClientServerConnection.Instance.DeleteObject(key);
                    collection.Dispose();
                }
            }
        }
        /// <summary>
        /// Invoked when a zone assignment event is received
        /// </summary>
        /// <param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private void ZoneAssignmentOccured(object sender, EventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// This is a button click for Add
        /// </summary>
        ///<param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private void BtnAddClick(object sender, RoutedEventArgs e)
        {
            // The selection is copied first because moving items out of the list changes
            // SelectedItems during the loop.
            var items = lstUnAssignedZones.SelectedItems.Cast<ZoneInfo>().ToList();
            if(items.Count>0)
            {
                // The button is only enabled when at least one zone was selected.
                this.SetZoneAssignments.IsEnabled = true;
            }
            foreach (var z in items)
            {
                if (z != null && this._unassignedZones.Contains(z))
                {
                    this._unassignedZones.Remove(z);
                }
                if (z != null && !this._assignedZones.Contains(z))   //prevent adding twice
                {
                    this._assignedZones.Add(z);
                    DragDrop.DoDragDrop(lstUnAssignedZones, z, DragDropEffects.Move);
                    
                }
            }
        }

        /// <summary>
        /// This is a button click for Remove
        /// </summary>
        ///<param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private void BtnRemoveClick(object sender, RoutedEventArgs e)
        {
            // The selection is copied first because removing items changes SelectedItems during
            // the loop.
            var items = lstAssignedZones.SelectedItems.Cast<ZoneInfo>().ToList();
            if (items.Count > 0)
            {
                this.SetZoneAssignments.IsEnabled = true;
            }
            foreach (var z in items)
            {
                if (z != null && this._assignedZones.Contains(z))
                {
                    this._assignedZones.Remove(z);
                }
                if (z != null && !this._unassignedZones.Contains(z))  //prevent adding twice
                {
                    this._unassignedZones.Add(z);
                    DragDrop.DoDragDrop(lstUnAssignedZones, z, DragDropEffects.Move);
                    
                }
            }
        }

        /// <summary>
        /// This is a button click for Reset
        /// </summary>
        ///<param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments
        /// </param>
        private void BtnResetClick(object sender, RoutedEventArgs e)
        {
            this.SetZoneAssignments.IsEnabled = false;
            lstUnAssignedZones.ItemsSource = null;
            // Items.Clear throws while ItemsSource is set, so each list is unbound first and
            // cleared after.
            lstUnAssignedZones.Items.Clear();
            lstAssignedZones.ItemsSource = null;
            lstAssignedZones.Items.Clear();
            // FetchAllZones only creates a new unassigned collection when this is null. Without
            // this reset the refetch would append to the old list.
            _unassignedZones = null;
            this.FetchAllZones();
        }

        /// <summary>
        /// Handle key up action for multiple item selection and deselection.
        /// </summary>
        /// <param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void lstUnAssignedZones_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+A with either Ctrl key toggles between selecting and unselecting every item.
            if ((e.Key == Key.A && Keyboard.IsKeyDown(Key.LeftCtrl)) ||
                (e.Key == Key.A && Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                // When every item is already selected, the list is unselected instead. An empty
                // list counts as fully selected.
                if ((lstUnAssignedZones.Items.Count == lstUnAssignedZones.SelectedItems.Count))
                {
                    lstUnAssignedZones.UnselectAll();
                }
                else
                {
                    lstUnAssignedZones.SelectAll();
                }
            }            
        }

        /// <summary>
        /// Handle key up action for multiple item selection and deselection.
        /// </summary>
        /// <param name="sender">
        /// The event source.
        /// </param>
        /// <param name="e">
        /// The event arguments.
        /// </param>
        private void lstAssignedZones_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.A && Keyboard.IsKeyDown(Key.LeftCtrl)) ||
                (e.Key == Key.A && Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                // The same toggle applies to the assigned list: when every item is already
                // selected, it is unselected instead.
                if ((lstAssignedZones.Items.Count == lstAssignedZones.SelectedItems.Count))
                {
                    lstAssignedZones.UnselectAll();
                }
                else
                {
                    lstAssignedZones.SelectAll();
                }
            }
        }
    }
}
