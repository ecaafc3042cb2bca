/*
 * Shows the users of one intrusion panel in two WPF lists: those mapped to a single partition and
 * those that are not. The operator moves users between the lists and then writes the result back
 * to the server as PartitionUserMapping objects. When the control loads, it reads its DataObject
 * as the partition and loads the assigned users. It then loads every user with the same DeviceID,
 * minus the assigned ObjectIDs. Add, Remove and Reset change only the two bound collections, and
 * Add and Remove enable the Set button. The Set handler deletes or creates mappings and, if the
 * panel is online, sends it a UserIndex-to-ObjectID map through a Notify service request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using IntrusionEventArgs = BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using IntrusionObjects = BRAVEBEX.Enterprise.Common.IntrusionObjects;
using IntrusionObjects2 = BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace PartitionAddin
{
    /// <summary>
    /// Interaction logic for PartitionUserAssignment.xaml
    /// </summary>
    public partial class PartitionUserAssignment : UserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// The default of false is what InitiallyExpanded holds until the constructor overwrites it
        /// with its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool), typeof(PartitionUserAssignment), new UIPropertyMetadata(false));
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(PartitionUserAssignment), new UIPropertyMetadata(true));
        /// <summary>
        /// The header default is looked up in the resources once, when the static field
        /// initializes, so every instance starts with the same string.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object), typeof(PartitionUserAssignment), new UIPropertyMetadata(ManagedResources.FindResourceString("Itv2PartitionToUserHeader")));
        /// <summary>
        /// Registered without metadata, so DataObject is null until the host sets it; the control
        /// reads it only once, in the Loaded handler.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(PartitionUserAssignment));
        /// <summary>
        /// Set from DataObject on Loaded. Every query and write uses its DeviceID, GUID, ObjectID
        /// and GroupNumber, so the methods that use it require Loaded to have run with a partition
        /// object.
        /// </summary>
        private IntrusionLiteObjects.Itv2PartitionLite _partitionLite;
        /// <summary>
        /// Bound as ItemsSource of lstAssignedUsers. It is null before the first fetch and after
        /// Reset, and the fetch methods create it only when it is null; otherwise they append to
        /// it.
        /// </summary>
        private ObservableCollection<UserInfo> _assignedUsers;
        /// <summary>
        /// Bound as ItemsSource of lstUnAssignedUsers and managed the same way as _assignedUsers.
        /// </summary>
        private ObservableCollection<UserInfo> _unassignedUsers;
        private ObservableCollection<UserInfo> _tempAsignedUsers;
        private ObservableCollection<UserInfo> _tempUnassignedUsers;

        /// <summary>
        /// Server work is deferred to the Loaded handler because DataObject is only read there. The
        /// Set button starts disabled and only Add or Remove with a selection turns it on.
        /// </summary>
        public PartitionUserAssignment(bool expanded)
        {
            InitializeComponent();
            Loaded += PartitionUserAssignmentLoaded;
            InitiallyExpanded = expanded;
            SetUserAssignments.IsEnabled = false;

        }

        
        /// <summary>
        /// Registers for PartitionUserMappingEventArgs notifications keyed on the partition's data
        /// service object key, with a handler that does nothing. Any exception is caught and only
        /// its message is kept in a local.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            try
            {
                ClientServerConnection.Instance.RegisterObjectKeyClientCallback(typeof(IntrusionEventArgs.PartitionUserMappingEventArgs), _partitionLite.GetDso().ToDataServiceObject().ObjectKey, CommomMethodForNothing, NotificationReturn.None);
            }
            catch (System.Exception ex)
            {
                string s = ex.Message;
            }
        }
       

        public static void CommomMethodForNothing(object sender, EventArgs e)
        {
            return;
        }
        /// <summary>
        /// Unsubscribing right after the first run keeps this one-shot even though WPF can raise
        /// Loaded again, which would otherwise append the same users to the lists a second time.
        /// </summary>
        private void PartitionUserAssignmentLoaded(object sender, RoutedEventArgs e)
        {
            _partitionLite = DataObject as IntrusionLiteObjects.Itv2PartitionLite;
            DataContext = _partitionLite;

            Loaded -= PartitionUserAssignmentLoaded;

            // Runs before the null check below; if _partitionLite is null, the queries throw
            // inside the fetch methods and are caught there, leaving the lists empty.
            FetchAllUsers();
            if (_partitionLite != null)
            {
                _partitionLite.LoadContainer();
            }
            RegisterObjectKeyClientCallback();
            _tempAsignedUsers = new ObservableCollection<UserInfo>();
            _tempUnassignedUsers = new ObservableCollection<UserInfo>();
        }

        /// <summary>
        /// The assigned list must be fetched first, because its ObjectIDs are excluded from the
        /// unassigned query. Example: panel users 10, 11 and 12 with one mapping for 11 put 11 on
        /// the assigned side and 10 and 12 on the unassigned side.
        /// </summary>
        private void FetchAllUsers()
        {

            var assignedUsersIds = AssignedUsersList();
            UnAssignedUsersList(assignedUsersIds);
        }

        /// <summary>
        /// One page of size Int32.MaxValue returns all users of the panel's DeviceID in a single
        /// query. Each remaining user is then fetched again by ObjectID to read UserIndex and Name.
        /// Any exception ends the loop silently, keeping the users added so far.
        /// </summary>
        private void UnAssignedUsersList(List<int> assignedObjectList)
        {
            try
            {
                var criteria = new CollectionCriteria(typeof(IntrusionObjects2.Itv2IntrusionUsers));
                criteria.PageNumber = 1;
                criteria.PageSize = Int32.MaxValue;
                criteria.RemoteProxyOption = RemoteProxyOption.Default;
                criteria.WhereClause = "DeviceID = ?";
                criteria.Arguments = new object[] { _partitionLite.DeviceID };
                
                var itv2IntrusionUsers = ClientServerConnection.Instance.FindObservableCollection(criteria, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (_unassignedUsers == null)
                {
                    _unassignedUsers = new ObservableCollection<UserInfo>();
                }
                if (itv2IntrusionUsers != null)
                {
                    // LINQ Except returns distinct values, so an ObjectID listed twice by the
                    // query yields one entry. A null assignedObjectList makes Except throw, which
                    // the catch absorbs.
                    foreach (var id in itv2IntrusionUsers.Select(obj => (int)obj["ObjectID"]).ToList().Except(assignedObjectList).ToList())
                    {
                        object[] arguments = { id };
                        
                        // A user whose ObjectID lookup returns nothing is skipped rather than
                        // shown.
                        var itv2IntrusionUser = ClientServerConnection.Instance.FindCoreDSO(new IntrusionLiteObjects.Itv2UserLite().DsoType, "ObjectID = ?", arguments, false) as CoreDSO;
                        if (itv2IntrusionUser != null)
                        {
                            // UserIndex is parsed from its string form; a non-numeric value throws
                            // and stops the rest of the list through the catch below.
                            var user = new UserInfo
                                           {
                                               UserIndex = int.Parse((itv2IntrusionUser["UserIndex"]).ToString()), 
                                               Name = (itv2IntrusionUser["Name"]).ToString(),
                                               ObjectID = Convert.ToInt32(itv2IntrusionUser["ObjectID"])
                                           };
                            _unassignedUsers.Add(user);
                        }
                    }
                    // ItemsSource is assigned only when the query returned a collection, so a
                    // failed query leaves the list unbound.
                    lstUnAssignedUsers.ItemsSource = _unassignedUsers;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Loads every mapping row for this DeviceId and PartitionGUID, fills _assignedUsers, and
        /// returns the distinct user ObjectIDs for the unassigned query. On any exception it
        /// returns null.
        /// </summary>
        private List<int> AssignedUsersList()
        {
            try
            {
                var assignedUsers = new CollectionCriteria(typeof (IntrusionObjects.PartitionUserMapping).FullName);
                assignedUsers.WhereClause = "DeviceId = ? and PartitionGUID = ?";
                assignedUsers.Arguments = new object[] { _partitionLite.DeviceID, _partitionLite.GUID };
                assignedUsers.PageNumber = 1;
                assignedUsers.PageSize = Int32.MaxValue;
                assignedUsers.RemoteProxyOption = RemoteProxyOption.Default;
                var partitionUsesrMappingCol = ClientServerConnection.Instance.FindObservableCollection(assignedUsers, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                var userList = new List<int>();
                
                if (_assignedUsers == null)
                {
                    _assignedUsers = new ObservableCollection<UserInfo>();
                }
                if (partitionUsesrMappingCol != null)
                {
                    foreach (var userLink in partitionUsesrMappingCol)
                    {
                        // Each mapping stores only UserObjectID, so the user record is looked up
                        // separately to get UserIndex and Name.
                        object[] objectId = { Convert.ToInt32(userLink["UserObjectID"]) };
                        var assignedUser = ClientServerConnection.Instance.FindCoreDSO(new IntrusionLiteObjects.Itv2UserLite().DsoType, "ObjectID = ?", objectId, false) as CoreDSO;

                        if (assignedUser != null)
                        {
                            var user = new UserInfo
                                           {
                                               UserIndex = int.Parse((assignedUser["UserIndex"]).ToString()),
                                               Name = (assignedUser["Name"]).ToString(),
                                               ObjectID = Convert.ToInt32(assignedUser["ObjectID"])
                                           };
                            // The returned list stays distinct, while _assignedUsers still gets
                            // one entry per mapping. Two mappings for the same user therefore show
                            // that user twice but exclude them once.
                            if (!userList.Contains(int.Parse((assignedUser["ObjectID"]).ToString())))
                            {
                                userList.Add(int.Parse((assignedUser["ObjectID"]).ToString()));
                            }
                            _assignedUsers.Add(user);
                        }
                    }
                }
                // Bound even when the mapping query returned nothing, so the list shows an empty
                // collection instead of staying unbound.
                lstAssignedUsers.ItemsSource = _assignedUsers;
                return userList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        private void LstUnAssignedUsersKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+A is detected on key release by reading the live state of either Ctrl key. It
            // toggles between selecting all and clearing the selection when everything is already
            // selected.
            if ((e.Key == Key.A && Keyboard.IsKeyDown(Key.LeftCtrl)) || (e.Key == Key.A && Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                if (lstUnAssignedUsers.Items.Count == lstUnAssignedUsers.SelectedItems.Count)
                {
                    lstUnAssignedUsers.UnselectAll();
                }
                else
                {
                    lstUnAssignedUsers.SelectAll();
                }
            }
        }

        /// <summary>
        /// Same Ctrl+A toggle as the unassigned list, applied to the assigned list.
        /// </summary>
        private void LstAssignedUsersKeyUp(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.A && Keyboard.IsKeyDown(Key.LeftCtrl)) || (e.Key == Key.A && Keyboard.IsKeyDown(Key.RightCtrl)))
            {
                if (lstAssignedUsers.Items.Count == lstAssignedUsers.SelectedItems.Count)
                {
                    lstAssignedUsers.UnselectAll();
                }
                else
                {
                    lstAssignedUsers.SelectAll();
                }
            }
        }

        /// <summary>
        /// Disabling first means the button comes back only after another Add or Remove. The panel
        /// record is read by the partition's DeviceID and checked before anything is written.
        /// </summary>
        private void SetUserAssignmentsClick(object sender, RoutedEventArgs e)
        {
            SetUserAssignments.IsEnabled = false;

            var deviceLite = ClientServerConnection.Instance.FindCoreDSO(new IntrusionLiteObjects.Itv2PanelLite().DsoType,
                                                  "ObjectID = ?", new object[] { _partitionLite.DeviceID },
                                                  false) as CoreDSO;

            if (deviceLite != null)
            {
                // An offline panel only gets a warning; execution continues, so mappings are still
                // changed on the server, but the notification further down is skipped.
                if ((IntrusionObjects2.OnlineStatusEnum)deviceLite["OnlineStatus"] != IntrusionObjects2.OnlineStatusEnum.Online)
                {
                    GuiStaticLibrary.DisplayMessageBox((deviceLite["Name"]) + " " + ManagedResources.FindResourceString("DalroMexPartitionMessagePanelNotOnline"), (string)ManagedResources.FindResource("DalroMexPartitionMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            if (deviceLite != null)
            {
                var status = (IntrusionLiteObjects.SynchronizationStatusLiteEnum)deviceLite["SynchronizationStatus"];
                // Any synchronization in progress (starting or running) aborts before anything is
                // changed on the server.
                if (status == IntrusionLiteObjects.SynchronizationStatusLiteEnum.StartSynchronization || status == IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronizing)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError"),
                        ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // Maps panel UserIndex to user ObjectID and is the payload of the Notify request. It
            // collects both the users just unassigned and the assigned ones. Example: removing
            // user index 3 (ObjectID 40) and keeping index 5 (ObjectID 41) sends {3:40, 5:41}.
            Dictionary<int, int> users = new Dictionary<int, int>();
            if (_unassignedUsers != null)
            {
                // ToList takes a snapshot of the collection. Any existing mapping between the user
                // and this partition is deleted, and the user is still recorded so the panel is
                // told about it.
                foreach (var user in _unassignedUsers.ToList())
                {
                    object[] arguments = { user.ObjectID, _partitionLite.GUID };

                    var unAssignedUser = ClientServerConnection.Instance.FindObject(typeof(IntrusionObjects.PartitionUserMapping), "UserObjectID = ? and PartitionGUID = ?", arguments) as IntrusionObjects.PartitionUserMapping;

                    if (unAssignedUser != null)
                    {
                        ClientServerConnection.Instance.DeleteObject(unAssignedUser.ObjectKey);
                    }
                    var objectId = "ObjectID = ?";
                    object[] arguments2 = { user.ObjectID };
                    var result = ClientServerConnection.Instance.FindCoreDSO((new IntrusionLiteObjects.Itv2UserLite()).DsoType, objectId, arguments2, false) as CoreDSO;
                    if (result != null)
                    {
                        users.Add(Convert.ToInt32(result["UserIndex"]), Convert.ToInt32(result["ObjectID"]));
                    }
                }
            }
            if (_assignedUsers != null)
            {
                // Reads the list's Items, which mirror _assignedUsers because it is the bound
                // ItemsSource. The user is looked up again by UserIndex and DeviceID to get the
                // current ObjectID.
                foreach (var user in lstAssignedUsers.Items.Cast<UserInfo>().ToList())
                {
                    var filter = ("UserIndex = ? and DeviceID = ?");
                    object[] arguments = { user.UserIndex, _partitionLite.DeviceID };

                    var iserLite = ClientServerConnection.Instance.FindCoreDSO((new IntrusionLiteObjects.Itv2UserLite()).DsoType,
                                                    filter, arguments, false) as CoreDSO;
                    filter = "UserObjectID = ? and DeviceID = ? and PartitionGUID = ?";
                    if (iserLite != null)
                    {
                        object[] arguments2 = { iserLite["ObjectID"], _partitionLite.DeviceID, _partitionLite.GUID };
                        var partitionUsesrMappingCol = ClientServerConnection.Instance.FindCollection(typeof(IntrusionObjects.PartitionUserMapping), filter, arguments2) as IDataServiceCollection;
                        if (partitionUsesrMappingCol != null)
                        {
                            partitionUsesrMappingCol.LoadContainerOnEnumeration = false;
                            var userLink = partitionUsesrMappingCol.ToArray();

                            // An existing mapping is left untouched and only recorded in the
                            // dictionary under its UserNumber; a new mapping is created only when
                            // none exists.
                            if (userLink.Any())
                            {
                                foreach (var mapping in userLink)
                                {
                                    var po = mapping as IntrusionObjects.PartitionUserMapping;
                                    if (po != null)
                                    {
                                        if (users.ContainsKey(po.UserNumber))
                                        {
                                            users[po.UserNumber] = Convert.ToInt32(iserLite["ObjectID"]);
                                        }
                                        else
                                        {
                                            users.Add(po.UserNumber, Convert.ToInt32(iserLite["ObjectID"]));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                var link = ClientServerConnection.Instance.CreateObject(typeof(IntrusionObjects.PartitionUserMapping)) as IntrusionObjects.PartitionUserMapping;
                                if (link != null)
                                {
                                    // Example: partition GroupNumber 2 and user index 5 give
                                    // "Partition_User_Link_Partition_2_User_5".
                                    link.Name = "Partition_User_Link_Partition_" + _partitionLite.GroupNumber + "_User_" + Convert.ToInt32(iserLite["UserIndex"]);
                                    link.UserObjectType = new IntrusionLiteObjects.Itv2UserLite().DsoType;
                                    link.UserObjectID = Convert.ToInt32(iserLite["ObjectID"]);
                                    link.UserNumber = Convert.ToInt32(iserLite["UserIndex"]);
                                    link.PartitionObjectType = typeof(IntrusionObjects2.Itv2IntrusionPartition).ToString();
                                    link.PartitionGUID = _partitionLite.GUID;
                                    link.PartitionObjectID = _partitionLite.ObjectID;
                                    link.DeviceID = _partitionLite.DeviceID;
                                    ClientServerConnection.Instance.PersistObject(link);
                                    // TryParse writes 0 to number on failure, so an unparsable
                                    // UserIndex is recorded under key 0, not -1.
                                    var number = -1;
                                    Int32.TryParse((iserLite["UserIndex"]).ToString(), out number);
                                    if (users.ContainsKey(number))
                                    {
                                        users[number] = Convert.ToInt32(iserLite["ObjectID"]);
                                    }
                                    else
                                    {
                                        users.Add(number, Convert.ToInt32(iserLite["ObjectID"]));
                                    }
                                }
                            }
                            // The collection is disposed only when it returned items.
                            if (partitionUsesrMappingCol != null && partitionUsesrMappingCol.Count > 0)
                            {
                                partitionUsesrMappingCol.Dispose();
                            }
                        }
                    }
                }
                // Notification is sent only when the panel was found online and at least one user
                // was recorded; otherwise the server-side mapping changes stand without telling
                // the panel.
                if (deviceLite != null && ((IntrusionObjects2.OnlineStatusEnum)deviceLite["OnlineStatus"]) == IntrusionObjects2.OnlineStatusEnum.Online)
                {
                    if (users.Count > 0)
                    {
                        var partitionUserMappingEventArgs = new IntrusionEventArgs.PartitionUserMappingEventArgs(null, _partitionLite.DeviceID, users);
                        // Calls "Notify" on the client interface engine with the partition's data
                        // service object, the mapping event args carrying the DeviceID and
                        // dictionary, and true.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { _partitionLite.GetDso(), partitionUserMappingEventArgs, true });
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected unassigned users to the assigned collection; the Contains checks keep
        /// a user from appearing twice. Nothing is saved until Set is clicked.
        /// </summary>
        private void BtnAddClick(object sender, RoutedEventArgs e)
        {
            var activesList = lstUnAssignedUsers.SelectedItems.Cast<UserInfo>().ToList();
            
            if(activesList.Count>0)
            {
                SetUserAssignments.IsEnabled = true;
            }
            foreach (UserInfo userinfo in activesList)
            {
                if (userinfo != null && _unassignedUsers.Contains(userinfo))
                {
                    _unassignedUsers.Remove(userinfo);
                }
                if (userinfo != null && !_assignedUsers.Contains(userinfo))
                {
                    _assignedUsers.Add(userinfo);
                    DragDrop.DoDragDrop(lstUnAssignedUsers, userinfo, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Mirror of BtnAddClick: moves the selected assigned users back to the unassigned
        /// collection and enables Set if any were selected.
        /// </summary>
        private void BtnRemoveClick(object sender, RoutedEventArgs e)
        {
            var activesList = lstAssignedUsers.SelectedItems.Cast<UserInfo>().ToList();
            if (activesList.Count > 0)
            {
                SetUserAssignments.IsEnabled = true;
            }
            foreach (UserInfo userinfo in activesList)
            {
                if (userinfo != null && _assignedUsers.Contains(userinfo))
                {
                    _assignedUsers.Remove(userinfo);
                }
                if (userinfo != null && !_unassignedUsers.Contains(userinfo))
                {
                    _unassignedUsers.Add(userinfo);
                    DragDrop.DoDragDrop(lstUnAssignedUsers, userinfo, DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Discards unsaved moves by rebuilding both lists from the server. ItemsSource is cleared
        /// before Items.Clear because WPF rejects Items changes while an ItemsSource is set. The
        /// fields are nulled so the fetch methods create fresh collections instead of appending.
        /// </summary>
        private void BtnResetClick(object sender, RoutedEventArgs e)
        {
            SetUserAssignments.IsEnabled = false;
            lstUnAssignedUsers.ItemsSource = null;
            lstUnAssignedUsers.Items.Clear();
            lstAssignedUsers.ItemsSource = null;
            lstAssignedUsers.Items.Clear();
            _unassignedUsers = null;
            _assignedUsers = null;
            FetchAllUsers();
        }

        #region BaseAddin Members
        ///<summary>
        /// Publish all event/methods this AddIn is making available to outside wold here
        ///</summary>
        public override void PublishEventsAndMethods()
        {
            
        }
        ///<summary>
        /// The Extension Model will call this memeber when it is being unloaded
        /// The Addin should override this with anything it would like to clean up prior to being unloaded.
        ///</summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }
        ///<summary>
        /// Intialize this addIn, The host may pass in appServices Interface that provides services to the AddIn like Server Call, Logging  
        ///</summary>
        /// <param name="appServices">The object provides services to the extension model to interact with its host application </param>
        ///	<param name="optionalArgs">optional arguments passed by the host</param>
        ///	<param name="uniqueInstance">intance id of extension</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            
            // Initialization is handed entirely to the base add-in.
            base.Initialize(appServices, uniqueInstance, optionalArgs);
        }
        #endregion

        #region Properties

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
        /// Fetch the passed sourceObject 
        /// </summary>
        public object DataObject
        {
            get { return GetValue(DataObjectProperty); }
            set
            {
                // The PropertyChanged event is raised only when DataObject is assigned through
                // this CLR setter; a binding or XAML value goes to the dependency property
                // directly and skips it.
                SetValue(DataObjectProperty, value);
                OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// The property changed handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the property changed event
        /// </summary>
        /// <param name="property"></param>
        public void OnPropertyChanged(string property)
        {
            // The null check lets the control raise the event when nothing has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
