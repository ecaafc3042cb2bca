/*
 * Builds a virtual keypad for one intrusion panel by finding the panel user that matches the
 * current operator, which supplies a pin and the partitions that user may operate. Construction
 * calls SetPinandPartitionIds, which picks one of two operator lookups, sets
 * IsKyepadCreationSuccessfull and fills Partitions. Only on success does it register for change
 * notifications on panel users and partition mappings. The handler properties create their
 * handlers on first read, seeded with the pin, partitions, zones or outputs current at that
 * moment. When a registered change arrives, UpdatePartitions reruns the lookup and pushes fresh
 * values into whichever handlers already exist.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Reflection;
using System.Windows;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp;
using JALBERIO.Unified.Client.Core.Misc;
using Interfaces = BRAVEBEX.Intrusion.Common.Interfaces;


namespace Integrations.Helpers.VirtualKeypads
{
    /// <summary>
    /// Callers should check IsKyepadCreationSuccessfull after construction, because a failed lookup
    /// still yields an instance with an empty Partitions array.
    /// </summary>
    class VirtualKeypad: Interfaces.IVirtualKeypad
    {      
        #region  Data Members
        /// <summary>
        /// The panel's ObjectID keys every query here: users, partitions, zones and outputs.
        /// </summary>
        private readonly IntrusionPanel _panel;
        /// <summary>
        /// Each handler field stays null until its property is first read. UpdatePartitions
        /// refreshes only the handlers that are non-null.
        /// </summary>
        private BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.CommandOutputActionHandler _commandOutputActionHandler;
        private BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.CommandOutputUiHandler _commandOutputUiHandler;
        private ITV2VirtualKeyPadImp.VkPartitionActionHandler _partitionActionHandler;
        private ITV2VirtualKeyPadImp.VkPartitionUiHandler _partitionUiHandler;
        private BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.ZoneActionHandler _zoneActionHandler;
        private BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.ZoneUIHandler _zoneUiHandler;
        private BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.TroubleStatusHandler _troubleUiHandler;
        private BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.AlarmHandler _alarmHandler;
        /// <summary>
        /// Written through the out parameter of IsUserMappedToPanel. If the operator or person
        /// lookup fails before that call, the field keeps its previous value, which is null on the
        /// first run.
        /// </summary>
        private string pin;

        #endregion


        #region Constructors
        public VirtualKeypad(IntrusionPanel panel)
        {
            // SetPinandPartitionIds overwrites this at once and sets it back to true only when the
            // operator maps to a user on this panel.
            IsKyepadCreationSuccessfull = true;
            _panel = panel;
            SetPinandPartitionIds();
            if (IsKyepadCreationSuccessfull)
            {
                SubscribeToObjectChanged();
            }
            else
            {
                // On failure a message is shown and no change callbacks are registered, so this
                // keypad never refreshes itself.
                MessageBox.Show(Properties.Resource.OperatorLinkNotAvailable);
            }
        }
        #endregion

        #region Properties
        public bool IsKyepadCreationSuccessfull { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Subscribes the to object changed.
        /// </summary>
        private void SubscribeToObjectChanged()
        {
            // Both registrations route to UpdatePartitions: one for panel-user changes, which can
            // change the pin, and one for partition mapping changes, which can change the allowed
            // partitions.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs).FullName,
             new string[] { typeof(Itv2IntrusionUsers).FullName }, UpdatePartitions);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs).FullName,
             new string[] { typeof(PartitionUserMapping).FullName }, UpdatePartitions);
        }

        /// <summary>
        /// Performs Cleanup activities.
        /// </summary>
        public void DoCleanUp()
        {
            // Passes both type names from SubscribeToObjectChanged in a single unregister call.
            ClientServerConnection.Instance.UnRegisterServerDirectClientCallback
                (typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs).FullName,
                new string[] { typeof(Itv2IntrusionUsers).FullName, typeof(PartitionUserMapping).FullName });
        }
        #endregion

        #region Private Methods

        private void DoNothing(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Reruns the full operator-to-user lookup, so a change can also leave the keypad failed
        /// with an empty Partitions array that is then pushed to the UI handler. Handlers not yet
        /// created skip this and read fresh values when they are first built.
        /// </summary>
        private void UpdatePartitions(object sender, EventArgs e)
        {
            SetPinandPartitionIds();
            if (_partitionActionHandler != null)
            {
                _partitionActionHandler.Pin = pin;
            }
            if (_partitionUiHandler != null)
            {
                _partitionUiHandler.Partitions = Partitions;
            }
            if (_zoneUiHandler != null)
            {
                // Zones and outputs depend only on the panel, but they are queried again on every
                // change notification.
                _zoneUiHandler.Zones = GetZones();
            }
            if (_commandOutputActionHandler != null)
            {
                _commandOutputActionHandler.Pin = pin;
            }
            if (_commandOutputUiHandler != null)
            {
                _commandOutputUiHandler.Outputs = GetOutputs();
            }
        }

        /// <summary>
        /// Returns at most four outputs, one per supported command output type, in the order
        /// CommandOutput1 through CommandOutput4.
        /// </summary>
        private List<Interfaces.IOutput> GetOutputs()
        {
            var outputlst = new List<Interfaces.IOutput>();
            // Page 1 with PageSize int.MaxValue requests every output of the panel in a single
            // page.
            var criteria = new CollectionCriteria(typeof(Itv2IntrusionOutput))
            {
                WhereClause = "DeviceID = ?",
                Arguments = new object[] { _panel.ObjectID },
                PageNumber = 1,
                PageSize = int.MaxValue
            };
            var outputcorelst = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
            // The order of this list fixes the order of the outputs returned. Only the first
            // output of each type is kept, and other output types are dropped. For example, two
            // CommandOutput1 outputs yield one entry.
            var supportedtypelst = new List<ITV2OutputTypeEnum>()
                {
                    ITV2OutputTypeEnum.CommandOutput1, ITV2OutputTypeEnum.CommandOutput2,
                    ITV2OutputTypeEnum.CommandOutput3 ,ITV2OutputTypeEnum.CommandOutput4
                };
            // Stays null when the query result is not a DataServiceCollection, which makes the
            // method return an empty list.
            var Itv2lst = outputcorelst != null ? outputcorelst.Select(item => item as Itv2IntrusionOutput).ToList() : null;

            foreach (var supportedtype in supportedtypelst)
            {
                if (Itv2lst != null)
                {
                    // List.Find returns the first match in query order, so later outputs of the
                    // same type are ignored.
                    var result = Itv2lst.Find(o => o.ITV2OutputType == supportedtype);
                    if (result != null)
                        outputlst.Add(result);
                }
            }
            return outputlst;
        }

        /// <summary>
        /// Both lookup paths feed this method. Partitions is filled only when the lookup succeeds
        /// and at least one partition is assigned.
        /// </summary>
        private void SetPinandPartitionIds()
        {
          
            // Resetting here lets each lookup path signal success simply by setting the flag, so a
            // path that fails or throws leaves it false.
            IsKyepadCreationSuccessfull = false;
            // The C-Cure path runs when the type manager knows the Personnel type. Otherwise the
            // operator is resolved through the reflection-based path.
            var assignedPartitions = CheckIfInvokedFromCCure() ? ProcessCcureInvocation() : ProcessVictorInvocation();
            // When nothing is assigned or creation failed, Partitions is set to an empty array.
            if (IsKyepadCreationSuccessfull && assignedPartitions.Count > 0)
            {
                GetAllPartitions(assignedPartitions);
            }
            else
            {
                Partitions = new Interfaces.IPartition[0];
            }
        }

        /// <summary>
        /// Resolves the logged-in operator through ClientComponentsManager. It finds the Personnel
        /// row for that operator, then the panel user matching the person's GUID.
        /// </summary>
        private List<int> ProcessCcureInvocation()
        {
            var partitionlst = new List<int>();
            
            try
            {
                // An ObjectID of zero or less skips every query and returns an empty list with the
                // flag still false.
                var loggedOperatorId = ClientComponentsManager.TheCurrentOperator.DataServiceObject.ObjectID;
                if (loggedOperatorId > 0)
                {
                    const string whereClaue = "OperatorID = ?";
                    var arguments = new object[] { loggedOperatorId };
                    var person = ClientServerConnection.Instance.FindObject(typeof(Personnel), whereClaue, arguments) as Personnel;
                    int userObjectId;
                    // The person must exist, must not be disabled, and must have a user row on
                    // this panel. The && order means the pin is written only when the person check
                    // passes.
                    if (person != null && !person.Disabled && IsUserMappedToPanel(_panel.ObjectID, person.GUID, out pin, out userObjectId))
                    {

                         // Partition mappings are keyed by the panel user's ObjectID, and the panel
                         // user is found by the person's GUID.
                         partitionlst = GetAssignedPartitions(userObjectId);
                        IsKyepadCreationSuccessfull = true;
                    }

                   
                }
            }
            catch (Exception exception)
            {
                // Any exception is shown to the user and leaves the flag false. The method returns
                // whatever list it held, which is empty unless the exception came after the
                // assignment.
                MessageBox.Show(exception.Message);
            }

            return partitionlst;
            
        }

        /// <summary>
        /// Finds the operator record by the current Windows principal and reads its ObjectID. It
        /// then fetches that operator's Personnel row by calling GetCoreDSO on GuiStaticLibrary
        /// through reflection.
        /// </summary>
        private List<int> ProcessVictorInvocation()
        {
          var partitionlst = new List<int>();

            try
            {
                
                var currentOperator = 
                    ClientServerConnection.Instance.FindCoreDSO("TORLEVO.Enterprise.Common.Services.CoreOperator", "WindowsPrincipal = ?", new object[] { Authorization.TheCurrentWindowsPrincipal}, true) as CoreDSO;

                JALBERIO.Unified.Client.Core.Misc.DsoLiteBase dso = (JALBERIO.Unified.Client.Core.Misc.DsoLiteBase)JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(currentOperator);

                string whereClause = "OperatorID = ?";
                var arguments = new object[] { dso.GetDso()["ObjectID"] };

                // The assembly is loaded from the application base directory, so a missing file
                // throws into the outer catch.
                Assembly  cSharpAssm =  Assembly.LoadFile(AppDomain.CurrentDomain.BaseDirectory + "JALBERIO.Unified.Client.Core.Misc.dll");
                Type asjType = cSharpAssm.GetType("JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary");
                
                dynamic objj = null;

                try
                {

                    // The inner catch swallows any failure here and leaves objj null. The user
                    // check below is then skipped and creation fails without a message.
                    objj = asjType.InvokeMember("GetCoreDSO", BindingFlags.InvokeMethod, Type.DefaultBinder, "", new object[] { "LanneDex.NextGen.Common.SecurityObjects.Personnel", whereClause, arguments, false });
                    
                }
                catch
                {
                }

                // objj is dynamic, so Disabled and GUID are resolved at run time.
                // If a member is missing, the binder throws, the outer catch shows the message,
                // and creation fails.
                int userObjectId = int.MinValue;
                if (objj != null && !objj.Disabled && IsUserMappedToPanel(_panel.ObjectID, objj.GUID, out pin, out userObjectId))
                    {
                        partitionlst = GetAssignedPartitions(userObjectId);
                        IsKyepadCreationSuccessfull = true;
                    
                }


            }

            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }

            return partitionlst;
        }

        /// <summary>
        /// Keys the choice of lookup path on whether the type manager has the Personnel type
        /// registered.
        /// </summary>
        private bool CheckIfInvokedFromCCure()
        {
            return TypeManager.Instance["LanneDex.NextGen.Common.SecurityObjects.Personnel"] != null;
        }

        /// <summary>
        /// Collects the PartitionObjectID of every mapping row for the given panel user. Rows that
        /// are not PartitionUserMapping are skipped, and a null result gives an empty list.
        /// </summary>
        private List<int> GetAssignedPartitions(int userObjectId)
        {
            var lst = new List<int>();
            object[] arguments = { userObjectId };
            const string whereClause = "UserObjectID = ?";
            var criteria = new CollectionCriteria(typeof(PartitionUserMapping).FullName, whereClause,
                arguments);
            var collection = ClientServerConnection.Instance.FindCollection(criteria) as IDataServiceCollection;

            if (collection != null)
            {
                foreach (var dataServiceObject in collection)
                {
                    var partitionUserMapping = dataServiceObject as PartitionUserMapping;
                    if (partitionUserMapping != null)
                    {
                        lst.Add(partitionUserMapping.PartitionObjectID);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// Only the first matching row supplies the pin and the user's ObjectID. If that row is not
        /// an Itv2IntrusionUsers, the method still returns true with an empty pin.
        /// </summary>
        private bool IsUserMappedToPanel(int panelId, Guid personnelGuid, out string pin, out int userObjectId)
        {
            // These defaults are what callers see when no user row matches: an empty pin and
            // int.MinValue, which matches no real ObjectID.
            pin = string.Empty;
            userObjectId = int.MinValue;
            var arguments = new object[] { panelId, personnelGuid };
            const string whereClause = "DeviceID = ? and PersonnelGUID = ?";
            var collection =
                ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionUsers), whereClause, arguments) as
                    DataServiceCollection;
            // Only the first row is read, so if several users on this panel share a GUID, the rest
            // are ignored.
            if (collection != null && collection.Count > 0)
            {
                var itvUser = collection[0] as Itv2IntrusionUsers;
                if (itvUser != null)
                {
                    pin = itvUser.UserPin;
                    userObjectId = itvUser.ObjectID;
                }
                return true;
            }
            return false;

        }

        /// <summary>
        /// Keeps only the panel's partitions whose ObjectID is in the assigned list. For example,
        /// assigned ids 5 and 9 against panel partitions 5, 7 and 9 keep 5 and 9.
        /// </summary>
        private void GetAllPartitions(List<int> partitionObjectIds)
        {
            // Reads ObjectID through the panel's indexer and parses its text form, so a
            // non-numeric value throws.
            var panelId = int.Parse(_panel["ObjectID"].ToString());
            object[] arguments = { panelId };
            const string whereClause = "DeviceID = ?";
            var collection = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionPartition), whereClause, arguments) as
                IDataServiceCollection;

            var partitonsLst = new List<Itv2IntrusionPartition>();
            // When the query result is not an IDataServiceCollection, Partitions is not assigned
            // and keeps whatever it held before.
            if (collection != null)
            {
                foreach (var dataServiceObject in collection)
                {
                    var itv2IntrusionPartition = dataServiceObject as Itv2IntrusionPartition;
                    if (itv2IntrusionPartition != null && partitionObjectIds.Contains(itv2IntrusionPartition.ObjectID))
                    {
                        partitonsLst.Add(itv2IntrusionPartition);
                    }
                }



                if (partitonsLst != null)
                {
                    var partition = from item in partitonsLst
                                    orderby item.Name
                                    select item;
                    if (partition != null)
                    {
                        var partitions = partition.ToArray();
                        Partitions = partitions;
                    }
                }
                // This assignment is the one that remains, so Partitions ends up in the order the
                // query returned, not sorted by name.
                var ptns = partitonsLst.ToArray();
                Partitions = ptns;

            }

        }


        /// <summary>
        /// Set only by SetPinandPartitionIds and GetAllPartitions. It is handed to the partition UI
        /// handler on creation and on every update.
        /// </summary>
        protected Interfaces.IPartition[] Partitions
        {
            get;
            set;
        }

        #endregion

        #region IVirtualKeypad Members

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get { return _panel.Name; } }

        /// <summary>
        /// Gets the output action handler.
        /// </summary>
        public Interfaces.IVkOutputActionHandler OutputActionHandler
        {
            get
            {
                // The pin is copied in when the handler is created. Later pin changes reach it
                // only through UpdatePartitions.
                return _commandOutputActionHandler ??
                       (_commandOutputActionHandler =
                           new BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.CommandOutputActionHandler(_panel) { Pin = pin });
            }
        }

        /// <summary>
        /// Gets the output UI handler.
        /// </summary>
        public Interfaces.IVkOutputUiHandler OutputUiHandler
        {
            get
            {
                return _commandOutputUiHandler ??
                       (_commandOutputUiHandler =
                           new BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.CommandOutputUiHandler(_panel) { Outputs = GetOutputs() });
            }
        }

        /// <summary>
        /// Gets the partition action handler.
        /// </summary>
        public Interfaces.IVkPartitionActionHandler PartitionActionHandler
        {
            get
            {
                return _partitionActionHandler ??
                       (_partitionActionHandler =
                           new ITV2VirtualKeyPadImp.VkPartitionActionHandler(_panel) { Pin = pin });
            }
        }

        /// <summary>
        /// Gets the partition UI handler.
        /// </summary>
        public Interfaces.IVkPartitionUiHandler PartitionUiHandler
        {
            get
            {
                return _partitionUiHandler ??
                       (_partitionUiHandler =
                           new ITV2VirtualKeyPadImp.VkPartitionUiHandler(_panel) { Partitions = Partitions });
            }
        }

        /// <summary>
        /// Gets the zone action handler.
        /// </summary>
        public Interfaces.IVkZoneActionHandler ZoneActionHandler
        {
            // Unlike the partition and output action handlers, this one gets no pin, and
            // UpdatePartitions never touches it.
            get { return _zoneActionHandler ?? (_zoneActionHandler = new BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.ZoneActionHandler(_panel)); }
        }

        /// <summary>
        /// Gets the zone UI handler.
        /// </summary>
        public Interfaces.IVkZoneUiHandler ZoneUiHandler
        {
            get
            {
                return _zoneUiHandler ?? (_zoneUiHandler = new BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.ZoneUIHandler(_panel) { Zones = GetZones() });
            }
        }

        /// <summary>
        /// Returns every zone of the panel ordered by Name, or null when the query result is not a
        /// DataServiceCollection.
        /// </summary>
        private Interfaces.IZone[] GetZones()
        {
            var criteria = new CollectionCriteria(typeof(Itv2IntrusionZone))
            {
                WhereClause = "DeviceID = ?",
                Arguments = new object[] { _panel.ObjectID },
                PageNumber = 1,
                PageSize = int.MaxValue
            };
            var collection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
            Interfaces.IZone[] zones = null;
            if (collection != null)
            {
                // The as cast turns any row that is not an IZone into a null entry instead of
                // throwing.
                var zoneList = collection.Select(item => item as Interfaces.IZone).ToList();
                if (zoneList != null)
                {
                    var zonesByName = from item in zoneList
                                  orderby item.Name
                                  select item;
                    if (zonesByName != null)
                    {
                        zones = zonesByName.ToArray();
                    }
                }
            }
            return zones;
        }

        /// <summary>
        /// Gets the trouble UI handler.
        /// </summary>
        public Interfaces.ITroubleUiHandler TroubleUiHandler
        {
            get
            {
                // Created with only the panel, so UpdatePartitions has nothing to refresh here.
                return _troubleUiHandler ??
                       (_troubleUiHandler = new BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.TroubleStatusHandler(_panel));
            }
        }


		 /// <summary>
        /// return the Intrusion ALARM handler
        /// </summary>
        public Interfaces.ITroubleUiHandler AlarmHandler
        {
            get
            {
                // Exposes an AlarmHandler instance through the ITroubleUiHandler type. Like the
                // trouble handler, it is created with only the panel.
                return _alarmHandler ??
                       (_alarmHandler = new BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp.AlarmHandler(_panel));
            }
        }

        /// <summary>
        /// Gives the Panel type.
        /// </summary>
        public string PanelType
        {
            // Every instance reports the same fixed panel type, whatever panel it was built for.
            get { return "Neo"; }
        }


        #endregion
    }
}
