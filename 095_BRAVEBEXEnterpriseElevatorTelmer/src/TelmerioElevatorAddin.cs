/*
 * Plugs the OtisEsLite elevator-system type into a host client: it tells the host which UI classes
 * to load for that type, publishes methods the host calls by name, and builds the verb lists
 * behind tree and map menus. PublishEventsAndMethods adds a row and registers a handler for
 * GetVerbs, GetHealthInfo, GetJournalToAlertMaps and the class-image-source method, and Shutdown
 * (also reached through Dispose) unpublishes the image-source handler. The two image classes turn
 * the primary and backup communication status into an icon index, and ReceiverContextMenu turns a
 * verb list into menu items. Verb handlers either forward to GuiStaticLibrary or create a child
 * lite object prefilled from the selected elevator and open it in an editor. The health-state
 * dictionaries are static, built on first use and shared by every instance.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using System.Linq;
using BRAVEBEX.Enterprise.Elevator.Telmerio.ClmAddin;
using BRAVEBEX.Enterprise.Elevator.Telmerio.FloorAddin;
using BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin;
using EnumInfo = JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.EnumInfo;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.ElevatorAddin
{
    #region AddIn

    /// <summary>
    /// The same string is repeated as the class name in the published method rows, as callingAddin
    /// in GetVerbs, as the default add-in name in ReceiverContextMenu and as AddInName in
    /// AddInInfo.
    /// </summary>
    [AddIn("TelmerioElevatorAddin")]
    public class TelmerioElevatorAddin : AddInBase, IDisposable
    {
        #region Public Constructors

        /// <summary>
        /// Does no setup; registration with the host happens in PublishEventsAndMethods.
        /// </summary>
        public TelmerioElevatorAddin()
        {
        }

        /// <summary>
        /// Lite type this add-in serves: the default Datatype in GetVerbs and the Type column in
        /// UITypeNames and AddInInfo. The image and health code tests objects against OtisEsLite,
        /// so with any other type here those tests would fall to their default branches.
        /// </summary>
        private Type _liteObjectType = typeof(OtisEsLite);
        /// <summary>
        /// Verb names for the three create-child verbs in GetVerbs; each one is paired there with
        /// another add-in's full type name and a child lite type rather than with this add-in.
        /// </summary>
        public static readonly string DenyNewLanding = "TelmerioFloorAddin.NewLanding";
        public static readonly string DenyNewUserType = "UserTypeAddin.NewUserType";
        public static readonly string DenyNewDopClm = "TelmerioClearanceAddin.NewDopClm";



        /// <summary>
        /// State image for an elevator object; LoadCustomImage sets _currentKey as an index into
        /// StateImageKeys, and StateImageDescriptionKeys at the same index gives the matching
        /// description.
        /// </summary>
        public class ClassImage : StateImageBase
        {
            public ClassImage()
            {
                // Order matters: index 0 is the plain icon and indexes 1 to 3 match the key enum
                // below (online 1, offline 2, unknown 3).
                StateImageKeys = new[] { "4605-Elevator","4605-Elevator-Online", "4605-Elevator-Offline", "4605-Elevator-Unknown"};

                // Lines up index for index with StateImageKeys; for example index 2 pairs the
                // offline image with the offline description.
                StateImageDescriptionKeys = new[]
                {
                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                    "CommunicationStateEnum_Online",
                    "CommunicationStateEnum_Offline",
                    "CommunicationStateEnum_Unknown"
                };
            }
            /// <summary>
            /// Online on either the primary or the backup link wins over offline, and offline on
            /// either wins over unknown. Example: primary Offline and backup Online gives index 1;
            /// primary Unknown and backup Offline gives index 2; both Unknown gives index 3.
            /// </summary>
            public override void LoadCustomImage()
            {
                // With no data object the key is not touched, so whatever index was there before
                // stays.
                if (_dataObject != null)
                {
                    if (GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) is OtisEsLite serverLite)
                    {
                        if (serverLite.CommunicationStatus == CommunicationStateEnum.Online || serverLite.BackupCommunicationStatus == CommunicationStateEnum.Online)
                        {
                            _currentKey = (int)key.ONLINE_STATUS_ONLINE;
                        }
                        else if (serverLite.CommunicationStatus == CommunicationStateEnum.Offline || serverLite.BackupCommunicationStatus == CommunicationStateEnum.Offline)
                        {
                            _currentKey = (int)key.ONLINE_STATUS_OFFLINE;
                        }
                        else
                        {
                            // Reached only when neither link reads Online or Offline.
                            _currentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                        }
                    }
                    else
                    {
                        // Index 0 is the plain "4605-Elevator" image in StateImageKeys, used when
                        // the data object does not resolve to a OtisEsLite.
                        _currentKey = 0;
                    }
                }
            }
            /// <summary>
            /// Values start at 1 so that 0 stays free for the plain icon used when the object is
            /// not a OtisEsLite.
            /// </summary>
            private enum key
            {
                ONLINE_STATUS_ONLINE = 1,
                ONLINE_STATUS_OFFLINE,
                ONLINE_STATUS_UNKNOWN
            }
        }

        /// <summary>
        /// Image-source counterpart of ClassImage, handed out by the GetClassImageSourceFrom
        /// overrides at the end of the add-in. It repeats the same key order and the same status
        /// rule, so the two classes need to change together for icons to agree.
        /// </summary>
        public class ClassImageSource : StateImageSourceBase
        {
            #region Public Constructors

            /// <summary>
            /// Chains to the data-object constructor with null; this is the form used for
            /// type-based and default requests, where LoadCustomImage has no object to read.
            /// </summary>
            public ClassImageSource() : this(null)
            {
            }

            /// <summary>
            /// Sets only the descriptions here; the image keys come from the StateImageKeys
            /// override below.
            /// </summary>
            public ClassImageSource(CoreDSO dataObject) : base(dataObject)
            {
                StateImageDescriptionKeys = new[]
                {
                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                    "CommunicationStateEnum_Online",
                    "CommunicationStateEnum_Offline",
                    "CommunicationStateEnum_Unknown"
                };
            }

            #endregion Public Constructors

            #region Protected Properties

            /// <summary>
            /// Points the base class at ClassImage by its full type name.
            /// </summary>
            protected override string ClassImageTypeName
            {
                get { return typeof(ClassImage).FullName; }
            }

            #endregion Protected Properties

            #region Public Properties

            /// <summary>
            /// Builds a new array on every read, in the same order as ClassImage: index 0 plain,
            /// then online, offline and unknown.
            /// </summary>
            public override string[] StateImageKeys
            {
                get
                {
                    return new[]
                    {
                        "4605-Elevator",
                        "4605-Elevator-Online",
                        "4605-Elevator-Offline",
                        "4605-Elevator-Unknown"
                    };
                }
            }

            /// <summary>
            /// Same rule as ClassImage.LoadCustomImage but writes CurrentKey: online on either link
            /// gives 1, else offline on either gives 2, else 3, and an object that does not resolve
            /// to a OtisEsLite gives 0. A null DataObject leaves CurrentKey as it was.
            /// </summary>
            public override void LoadCustomImage()
            {
                if (DataObject != null)
                {
                    if (GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) is OtisEsLite serverLite)
                    {
                        if (serverLite.CommunicationStatus == CommunicationStateEnum.Online || serverLite.BackupCommunicationStatus == CommunicationStateEnum.Online)
                        {
                            CurrentKey = (int)key.ONLINE_STATUS_ONLINE;
                        }
                        else if (serverLite.CommunicationStatus == CommunicationStateEnum.Offline || serverLite.BackupCommunicationStatus == CommunicationStateEnum.Offline)
                        {
                            CurrentKey = (int)key.ONLINE_STATUS_OFFLINE;
                        }
                        else
                        {
                            CurrentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                        }
                    }
                    else
                    {
                        CurrentKey = 0;
                    }
                }
            }
            /// <summary>
            /// Same values as ClassImage.key; they index StateImageKeys above.
            /// </summary>
            private enum key
            {
                ONLINE_STATUS_ONLINE = 1,
                ONLINE_STATUS_OFFLINE,
                ONLINE_STATUS_UNKNOWN
            }

            #endregion Public Properties
        }

        /// <summary>
        /// Context menu built from a verb list: Initialize decides which add-in to ask for verbs,
        /// then adds one item per verb, inserts separators on group changes and gathers
        /// client-action verbs into one submenu.
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            /// <summary>
            /// Kept from Initialize because Startup needs it to unload this instance.
            /// </summary>
            private IAppServices _appServices;

            #region Public Constructors

            public ReceiverContextMenu()
            {
            }

            #endregion Public Constructors

            #region ISystemClient Implementation

            /// <summary>
            /// Must run before Startup, which reads both InstanceId and _appServices set here.
            /// </summary>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                InstanceId = uniqueInstance;
                _appServices = appServices;

                // Default source of verbs when no usable Datatype argument is passed.
                string addInName = "TelmerioElevatorAddin";
                // We use the type parameter to determine which addin to get the verbs from
                // If not set then default remain as this addin
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    // An empty Datatype value keeps the default add-in name.
                    string type = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                    if (string.IsNullOrEmpty(type) == false)
                    {
                        // Looks up the add-in that owns the given type, so the menu shows that
                        // add-in's verbs instead of this one's.
                        addInName = GuiStaticLibrary.GetAddInFromType(type, appServices);
                    }
                }

                // Call out to get the verbs
                List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);

                // Add button handlers for each verb
                MenuItem clientActions = null;
                // Starts at 0, so verbs in group 0 get no separator; one goes in only when the
                // group number rises. Example: groups 0, 0, 1, 2 give item, item, separator, item,
                // separator, item. A lower group after a higher one adds no separator.
                int prevGroup = 0;
                // Running index of verbs seen, used only to keep automation IDs distinct even when
                // two verbs share a CoreVerbFullName.
                int count = 0;
                foreach (AddInVerb v in verbs)
                {
                    // The separator goes into the top-level Items even when this verb ends up in
                    // the client-actions submenu.
                    if (v.GroupNumber > prevGroup)
                    {
                        this.Items.Add(new Separator());
                        prevGroup = v.GroupNumber;
                    }
                    // IsEnabled is taken from CanExecute once, while the menu is built.
                    MenuItem b =
                        new MenuItem
                        {
                            Header = v.DisplayName,
                            Icon = v.Icon,
                            IsEnabled = v.CanExecute(appServices)
                        };

                    // The verb's own Execute handles the click, and Tag keeps the verb reachable
                    // from the menu item.
                    b.Click += v.Execute;

                    b.Tag = v;
                    // Example: the fourth verb, named DenyFindInMap, gets
                    // Core.Event.ReceiverContextMenu.DenyFindInMap.3, since count starts at 0.
                    AutomationProperties.SetAutomationId(b, "Core.Event.ReceiverContextMenu." + v.CoreVerbFullName + "." + count.ToString(CultureInfo.InvariantCulture));
                    // Client-action verbs are matched by name without regard to case; the shared
                    // submenu is created on the first one and reused for the rest.
                    if (string.Compare(v.CoreVerbFullName,
                                        "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (clientActions == null)
                        {
                            clientActions = new MenuItem();
                            clientActions.Header = ManagedResources.FindResourceString("ClientActions");
                            Image clientActionsIcon = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);

                            clientActions.Icon = clientActionsIcon;
                        }
                        clientActions.Items.Add(b);
                    }
                    else
                    {
                        Items.Add(b);
                    }
                    count++;
                }

                // Added after every other item, so client actions sit at the bottom of the menu
                // whatever their group numbers.
                if (clientActions != null)
                    this.Items.Add(clientActions);
            }

            public void Shutdown()
            {

            }

            /// <summary>
            /// Unloads this menu's instance from the host as soon as it starts; _appServices is
            /// null until Initialize has run.
            /// </summary>
            public void Startup()
            {
                _appServices.UnloadAddIn(InstanceId);
            }

            /// <summary>
            /// Set only in Initialize.
            /// </summary>
            public string InstanceId { get; private set; }
            #endregion ISystemClient Implementation
        }
        #endregion Public Constructors

        #region Private Methods
        /// <summary>
        /// Passed by this same method group to both PublishGetClassImageSourceMethod and
        /// UnpublishGetClassImageSourceMethod, so publish and unpublish name the same handler; the
        /// work is done by the base helper GetClassImageSourceCore.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        #endregion Private Methods

        #region Public Methods


        /// <summary>
        /// Builds the publication dataset, adds one Methods row per method with parameter
        /// directions, types, names and a description, and pairs each row with a
        /// RegisterMethodHandler call naming the same class and method; the whole set is published
        /// under InstanceId at the end.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // get the publication dataset
            DataSet publication = Utilities.CreatePublication(InstanceId);
            // Rows below follow the column order class, method, directions, types, names,
            // description.
            DataTable methods = publication.Tables["Methods"];

            // Directions and names mirror GetVerbs: Context, Datatype, Instance and ExecuteVerb go
            // in, and Verbs comes out in the same dataset.
            methods.Rows.Add(
                new object[]
                    {
                        "TelmerioElevatorAddin", "GetVerbs", "in,in,in,in,out",
                        "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs",
                        "Retrieve this addins list of supported verbs."
                    });
            
            RegisterMethodHandler("TelmerioElevatorAddin", "GetVerbs",
                new ACVSMethodHandler(GetVerbs));
            

            // This method is keyed by the lite type's full name rather than by the add-in name, so
            // it is called for OtisEsLite objects.
            methods.Rows.Add(
                new object[]
                {
                    typeof(OtisEsLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo",
                    "Retrieve the Telmerio Elevator System's health information"
                });
            RegisterMethodHandler(typeof(OtisEsLite).FullName, "GetHealthInfo", GetHealthInfo);

            // Two out parameters: the alert source types and a map from journal message name to
            // the enum values that can raise alerts.
            methods.Rows.Add(
                        new object[]
                        {
                        "TelmerioElevatorAddin", "GetJournalToAlertMaps", "out,out",
                        "Type[],Dictionary<string, EnumInfo[]>[]", "AlertSourceType,JournalToAlertMap",
                        "get the datatypes and the Alert Messages that it supports"
                        });
            RegisterMethodHandler("TelmerioElevatorAddin", "GetJournalToAlertMaps",
                new ACVSMethodHandler(GetJournalToAlertMaps));

            // Adds the image-source method to the same Methods table, so it is published together
            // with the rows above.
            PublishGetClassImageSourceMethod(methods, GetClassImageSource);

            // Sent last, once every row has been added.
            PublishEventsAndMethods(InstanceId, publication);

        }

        /// <summary>
        /// Returns a null HealthInfo, not an exception, when the DataObject argument is missing or
        /// is not a OtisEsLite.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            CoreDSO coreDso = Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);
            if (coreDso == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }
            // For a OtisEsLite, HealthInfo gets one device property (the name) and the primary and
            // backup communication status properties.
            if (GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) is OtisEsLite serverLite)
            {
                var healthInfo = new HealthInfo();
                IEnumerable<DeviceInfoProperty> deviceProperties = GetDeviceInfo(serverLite);
                if (deviceProperties != null)
                {
                    healthInfo.DeviceInfo.AddRange(deviceProperties);
                }
                IEnumerable<StatusInfoProperty> statusProperties = GetStatusInfo(serverLite);
                if (statusProperties != null)
                {
                    healthInfo.StatusInfo.AddRange(statusProperties);
                }
                return Utilities.GenerateArgs("HealthInfo", healthInfo);
            }
            return Utilities.GenerateArgs("HealthInfo", null);
        }
        /// <summary>
        /// Single-entry list holding the object's Name under a translated display label.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(OtisEsLite serverLite)
        {
            return new List<DeviceInfoProperty> { new DeviceInfoProperty { PropertyName = "Name", DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"), PropertyValue = serverLite.Name } };
        }

        /// <summary>
        /// Primary status goes first, then backup; both getters return a new property object, so
        /// the list holds two entries.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(OtisEsLite serverLite)
        {
            var statusInfoProperties = new List<StatusInfoProperty>();
            StatusInfoProperty onlineStatus = GetOnlineStatusInfo(serverLite);
            if (onlineStatus != null)
            {
                statusInfoProperties.Add(onlineStatus);
            }
            StatusInfoProperty backupStatus = GetBackupStatusInfo(serverLite);
            if (backupStatus != null)
            {
                statusInfoProperties.Add(backupStatus);
            }
            return statusInfoProperties;
        }

        /// <summary>
        /// Static caches shared by every instance; each maps a CommunicationStateEnum value cast to
        /// int onto its health StateInfo and is built on first use by its getter.
        /// </summary>
        private static Dictionary<int, StateInfo> _onlineStateDictionary;
        private static Dictionary<int, StateInfo> _backupStateDictionary;
        /// <summary>
        /// Fills States with the full three-entry map and sets CurrentState only when the current
        /// value is one of those keys; otherwise CurrentState keeps whatever a new
        /// StatusInfoProperty starts with. Example: CommunicationStatus Offline picks the Offline
        /// entry.
        /// </summary>
        private static StatusInfoProperty GetOnlineStatusInfo(OtisEsLite serverLite)
        {
            var onlineStatus = new StatusInfoProperty { Name = "CommunicationStatus", DisplayName = "CommunicationStatus", Type = typeof(CommunicationStateEnum) };
            if (_onlineStateDictionary == null)
            {
                _onlineStateDictionary = new Dictionary<int, StateInfo>
                {
                    {(int) CommunicationStateEnum.Unknown, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Unknown)},
                    {(int) CommunicationStateEnum.Online, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Online)},
                    {(int) CommunicationStateEnum.Offline, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Offline)}
                };
            }
            onlineStatus.States = _onlineStateDictionary;
            if (_onlineStateDictionary != null && _onlineStateDictionary.ContainsKey((int)serverLite.CommunicationStatus))
            {
                onlineStatus.CurrentState = _onlineStateDictionary[(int)serverLite.CommunicationStatus];
            }
            return onlineStatus;
        }

        /// <summary>
        /// Same steps as GetOnlineStatusInfo but reads BackupCommunicationStatus and fills its own
        /// cache, so the two properties never share a dictionary instance.
        /// </summary>
        private static StatusInfoProperty GetBackupStatusInfo(OtisEsLite serverLite)
        {
            var backupStatus = new StatusInfoProperty { Name = "BackupCommunicationStatus", DisplayName = "BackupCommunicationStatus", Type = typeof(CommunicationStateEnum) };
            if (_backupStateDictionary == null)
            {
                _backupStateDictionary = new Dictionary<int, StateInfo>
                {
                    {(int) CommunicationStateEnum.Unknown, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Unknown)},
                    {(int) CommunicationStateEnum.Online, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Online)},
                    {(int) CommunicationStateEnum.Offline, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Offline)}
                };
            }
            backupStatus.States = _backupStateDictionary;
            if (_backupStateDictionary != null && _backupStateDictionary.ContainsKey((int)serverLite.BackupCommunicationStatus))
            {
                backupStatus.CurrentState = _backupStateDictionary[(int)serverLite.BackupCommunicationStatus];
            }
            return backupStatus;
        }

        /// <summary>
        /// Declares OtisEsLite as the only alert source type and maps JournalElevatorMessage to the
        /// Online and Offline values of CommunicationStateEnum with their translated names; Unknown
        /// is not listed. Both outputs are written into the incoming methodArgs, which is then
        /// returned.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            var datatypes = new Type[] { typeof(OtisEsLite) };
            var map = new Dictionary<string, EnumInfo[]>
            {
                {
                    "JournalElevatorMessage",
                    new []
                    {
                        new EnumInfo
                        {
                            // EnumValueNames and TranslatedEnumValueNames pair by index: entry 0
                            // is Online and entry 1 is Offline.
                            EnumType = typeof(CommunicationStateEnum),
                            EnumValueNames = new[] { "Online", "Offline" },
                            TranslatedEnumValueNames = new[]
                            {
                                ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.Online.ToString()), 
                                ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.Offline.ToString()),
                            }
                        }
                    }
                }
            };
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", datatypes);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", map);
            return methodArgs;
        }

        /// <summary>
        /// Registers the UI classes for OtisEsLite, one per verb: Edit, ClassImage, ContextMenu
        /// and HealthImage. _liteObjectType and typeof(OtisEsLite) name the same type here.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // The first row creates the table; the rows after it are appended to Tables[0] of
                // this same dataset.
                DataSet uiTypeNames = Utilities.GenerateArgs(
                    "Type", _liteObjectType.FullName,
                    "Verb", "Edit",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Edit).FullName);


                DataTable table = uiTypeNames.Tables[0];
                Utilities.AddRowToTable(ref table, 
                                        "Type", typeof(OtisEsLite).ToString(),
                                        "Verb", "ClassImage",
                                        "Assembly", Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(ElevatorAddin.TelmerioElevatorAddin.ClassImage).FullName);

                // The assembly comes from ReceiverContextMenu's own type; as a nested class here
                // it lives in the executing assembly too.
                Utilities.AddRowToTable(
                    ref table,
                    "Type", _liteObjectType.FullName,
                    "Verb", "ContextMenu",
                    "Assembly", typeof(ReceiverContextMenu).Assembly.Location,
                    "Class", typeof(ReceiverContextMenu).FullName);

                Utilities.AddRowToTable(ref table,
                    "Type", typeof(OtisEsLite).FullName,
                    "Verb", "HealthImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(ServerHealthImage).FullName);
                return uiTypeNames;
            }
        }
        /// <summary>
        /// Describes the add-in to the host in a one-table dataset whose table name is built from
        /// InstanceId; the group name is looked up from resources each time the property is read.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                string groupName = ManagedResources.FindResourceString("TelmerioEsAddin_Group");

                DataSet dataSet = new DataSet("AddInInfo");
                // Invariant locale keeps the dataset's formatting independent of the user's
                // culture.
                dataSet.Locale = CultureInfo.InvariantCulture;

                // core addin config table
                string addInTableName = "Receiver" + InstanceId;
                // TypeList ties the add-in to _liteObjectType; the role lists give the setup tab,
                // group and icon as resource keys.
                DataTable addInTable =
                    Utilities.GenerateTable(
                        addInTableName,
                        "AddInName", "TelmerioElevatorAddin",
                        "AddInInstance", InstanceId,
                        "DisplayName", groupName,
                        "TypeList", new Type[] { _liteObjectType },
                        "MultiInstance", true,
                        "Unloadable", true,
                        "IsHost", false,
                        "IsGUI", true,
                        "GUIPosition", "",
                        "HasVerbs", true,
                        "RoleBaseTypeList", new Type[] { _liteObjectType, typeof(OtisEsLite) },
                        "RoleTabTypeList", new[] { "TelmerioEsAddin_Setup" },
                        "RoleGroupTypeList", new[] { "TelmerioEsAddin_Group" },
                        "RoleIconTypeList", new[] { "4605-Elevator" }
                      );

                dataSet.Tables.Add(addInTable);
                return dataSet;
            }
        }

        /// <summary>
        /// Builds the verb list for the context given in methodArgs and writes it back as Verbs.
        /// Datatype falls back to the lite type name and Context to ConfigurationTreeView. The
        /// configuration tree and map object manager get the full set without icons or handlers,
        /// blank tree space gets New and ShowAll, a tree object gets Edit, Delete, the three
        /// create-child verbs and, for a single selection, the two find verbs; any other context
        /// gives an empty list.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string callingAddin = "TelmerioElevatorAddin";
            string datatype = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            String context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.ConfigurationTreeView.ToString());
            // Enum.Parse is case-sensitive here and throws on a Context string that is not a
            // VerbContext name.
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            object defaultValue = null;
            // An Instance that is missing or not a CoreDSO array becomes null, and verbs are still
            // built with that null list.
            CoreDSO[] coreDsos = Utilities.GetArgValue(methodArgs, "Instance", defaultValue) as CoreDSO[];
            Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);

            List<AddInVerb> verbs = new List<AddInVerb>();
            // Verbs in this branch carry no icon and no handler, all in group 0.
            if ((verbContext == VerbContext.ConfigurationTreeView) || (verbContext == VerbContext.MapObjectManager))
            {
                // Add the CORE new, show, edit, delete verbs
                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyCreate",
                                        ManagedResources.FindResourceString("New"), null, 0, true, null));

                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyRead",
                                        ManagedResources.FindResourceString("Show"), null, 0, true, null));

                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyUpdate",
                                        ManagedResources.FindResourceString("Edit"), null, 0, true, null));

                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyDelete",
                                        ManagedResources.FindResourceString("Delete"), null, 0, true, null));


                // Create-child verbs name the child add-in and child lite type, not this add-in,
                // so each verb is tied to that child type.
                verbs.Add(new AddInVerb(typeof(TelmerioFloorAddin).FullName, typeof(TelmerioEsFloorLite).FullName, coreDsos,
                                        DenyNewLanding, "New TELMERIO Landing", null, 0, true, null));

                verbs.Add(new AddInVerb(typeof(UserTypeAddin.UserTypeAddin).FullName, typeof(TelmerioEsElevatorDirectCallLite).FullName,
                                        coreDsos,
                                        DenyNewUserType, "New TELMERIO User type", null, 0, true, null));

                verbs.Add(new AddInVerb(typeof(TelmerioClearanceAddin).FullName, typeof(TelmerioEsDopClearanceLandingMatrixLite).FullName,
                                       coreDsos,
                                       DenyNewDopClm, "New TELMERIO DEC Clearance Landing Matrix", null, 0, true, null));

                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));

                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
            }
            else if (verbContext == VerbContext.TreeBlankSpace)
            {
                Image img;
                if (datatype == typeof(OtisEsLite).FullName)
                    img = ManagedResources.FindResourceImage("4605-Elevator");
                else
                    img = ManagedResources.FindResourceImage("4605-Elevator");

                // New and ShowAll both use group 1, so ReceiverContextMenu puts one separator
                // above New and none between the two.
                img.Height = img.Width = GuiStaticLibrary.SmallIconSize;
                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyCreate",
                                        ManagedResources.FindResourceString("New"), img,
                                        1, true, ExecuteVerb_New));

                Image showIcon;
                if (datatype == typeof(OtisEsLite).FullName) 
                    showIcon = ManagedResources.FindResourceImage("4605-Elevator");
                else
                    showIcon = ManagedResources.FindResourceImage("4605-Elevator");

                AddInVerb showVerb = new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyRead",
                                        ManagedResources.FindResourceString("ShowAll"), showIcon, 1, true,
                                        ExecuteVerb_ShowAll);
               verbs.Add(showVerb);
            }
            else if (verbContext == VerbContext.TreeObject)
            {
                // Icons load at small icon size; the next five verbs use group 0, so no separator
                // comes before them in ReceiverContextMenu.
                Image editIcon = ManagedResources.FindResourceImage("4605-Elevator-Edit", GuiStaticLibrary.SmallIconSize);
                Image deleteIcon = ManagedResources.FindResourceImage("4605-Elevator-Delete", GuiStaticLibrary.SmallIconSize);
                Image newLandingIcon = ManagedResources.FindResourceImage("4612-ElevatorLanding", GuiStaticLibrary.SmallIconSize);
                Image newUserTypeIcon = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess", GuiStaticLibrary.SmallIconSize);
                Image newDopClmIcon = ManagedResources.FindResourceImage("4615-ElevatorClearanceLandingMatrix", GuiStaticLibrary.SmallIconSize);

                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyUpdate",
                                        ManagedResources.FindResourceString("Edit"),
                                        editIcon, 0, true, ExecuteVerb_Edit));

                verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "LanneDex.CrossFire.Common.Core.DenyDelete",
                                        ManagedResources.FindResourceString("Delete"),
                                        deleteIcon, 0, true, ExecuteVerb_Delete));

                verbs.Add(new AddInVerb(typeof(TelmerioFloorAddin).FullName, typeof(TelmerioEsFloorLite).FullName, coreDsos,
                                        DenyNewLanding, "New TELMERIO Landing", newLandingIcon, 0, true, ExecuteVerb_NewLanding));

                verbs.Add(new AddInVerb(typeof(UserTypeAddin.UserTypeAddin).FullName, typeof(TelmerioEsElevatorDirectCallLite).FullName,
                                        coreDsos,
                                        DenyNewUserType, "New TELMERIO User Type", newUserTypeIcon, 0, true, ExecuteVerb_NewRcgif));

                verbs.Add(new AddInVerb(typeof(TelmerioClearanceAddin).FullName, typeof(TelmerioEsDopClearanceLandingMatrixLite).FullName,
                                       coreDsos,
                                       DenyNewDopClm, "New TELMERIO DEC Clearance Landing Matrix", newDopClmIcon, 0, true, ExecuteVerb_NewDopClm));

                // Find verbs appear only for exactly one selected object. Find in Journal uses
                // group 2 and Find in Map group 1, added in that order, so ReceiverContextMenu
                // places a separator before Find in Journal (2 above 0) and none before Find in
                // Map (1 is not above 2).
                if (coreDsos != null && coreDsos.Length == 1)
                {
                    Image findInJournalIcon = ManagedResources.FindResourceImage("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                    AddInVerb findInJournalVerb = new AddInVerb(callingAddin, datatype, coreDsos, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), findInJournalIcon, 2, true, ExecuteVerb_FindInJournal);
                    verbs.Add(findInJournalVerb);

                    Image findInMapIcon = ManagedResources.FindResourceImage("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    verbs.Add(new AddInVerb(callingAddin, datatype, coreDsos, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMapIcon, 1, true, ExecuteVerb_FindInMap));
                }
            }

            // Verbs is written back into the same methodArgs that came in.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

            return methodArgs;
        }

        /// <summary>
        /// Sends the selected objects to the host's DataVisualizer through SetSearchOjects; returns
        /// true even when the sender is not a verb or no object is selected.
        /// </summary>
        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                if (verb.DsoList.Count > 0)
                {
                    DataSet args = Utilities.GenerateArgs("objects", verb.DsoList);
                    InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);
                }
            }
            return true;
        }

        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// Find in Map, Show All, New and Edit hand the verb and host to GuiStaticLibrary; the as
        /// cast gives null when the sender is not an AddInVerb.
        /// </summary>
        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Creates a TelmerioEsFloorLite through TypeManager by full type name, links it to the
        /// selected elevator by ObjectID and GUID, starts at landing index 0 and opens it in the
        /// host editor. Any exception while doing so, including the one from a null verb, is caught
        /// and gives false.
        /// </summary>
        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            // Saved so finally restores the cursor that was set before, whether the work succeeds
            // or throws.
            Cursor cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                using (TelmerioEsFloorLite telmerioEsFloorLite =
                    TypeManager.Instance[typeof(TelmerioEsFloorLite).FullName].InvokeMember("",
                                                                     BindingFlags.CreateInstance, null, null,
                                                                     null, CultureInfo.InvariantCulture) as
                    TelmerioEsFloorLite)
                {
                    CoreDSO dataObject = verb.DsoList[0];
                    if (telmerioEsFloorLite != null)
                    {
                        // Only the first selected object is used; ElevatorGUID and DeviceGUID both
                        // take the elevator's GUID.
                        telmerioEsFloorLite.ElevatorObjectID = (int) dataObject["ObjectID"];
                        telmerioEsFloorLite.ElevatorGUID = (Guid) dataObject["GUID"];
                        telmerioEsFloorLite.DeviceGUID
                        = (Guid)dataObject["GUID"];
                        telmerioEsFloorLite.LandingIndex = 0;

                        GuiStaticLibrary.DisplayEditor(host, telmerioEsFloorLite.GetDso());
                        telmerioEsFloorLite.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Same steps as DisplayViewer for a TelmerioEsElevatorDirectCallLite: elevator GUID,
        /// ObjectID and device GUID come from the first selected object, and no landing index is
        /// set.
        /// </summary>
        private bool DisplayRcgifViewer(AddInVerb verb, IHost host)
        {
            Cursor cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                using (TelmerioEsElevatorDirectCallLite addUserTypeLite =
                    TypeManager.Instance[typeof(TelmerioEsElevatorDirectCallLite).FullName].InvokeMember("",
                                                                     BindingFlags.CreateInstance, null, null,
                                                                     null, CultureInfo.InvariantCulture) as
                    TelmerioEsElevatorDirectCallLite)
                {
                    CoreDSO dataObject = verb.DsoList[0];

                    if (addUserTypeLite != null)
                    {
                        addUserTypeLite.ElevatorGUID = (Guid)dataObject["GUID"];
                        addUserTypeLite.ElevatorObjectID = (int)dataObject["ObjectID"];
                        addUserTypeLite.DeviceGUID
                        = (Guid)dataObject["GUID"];
                        GuiStaticLibrary.DisplayEditor(host, addUserTypeLite.GetDso());
                        addUserTypeLite.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        private bool DisplayCopClmViewer(AddInVerb verb, IHost host)
        {
            Cursor cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Same steps for a TelmerioEsDopClearanceLandingMatrixLite, which gets only the elevator
        /// GUID and ObjectID, with no device GUID.
        /// </summary>
        private bool DisplayDopClmViewer(AddInVerb verb, IHost host)
        {
            Cursor cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                using (TelmerioEsDopClearanceLandingMatrixLite telmerioEsDopClmLite =
                    TypeManager.Instance[typeof(TelmerioEsDopClearanceLandingMatrixLite).FullName].InvokeMember("",
                                                                     BindingFlags.CreateInstance, null, null,
                                                                     null, CultureInfo.InvariantCulture) as
                    TelmerioEsDopClearanceLandingMatrixLite)
                {
                    CoreDSO dataObject = verb.DsoList[0];
                    if (telmerioEsDopClmLite != null)
                    {
                        telmerioEsDopClmLite.ElevatorGUID = (Guid)dataObject["GUID"];
                        telmerioEsDopClmLite.ElevatorObjectID = (int)dataObject["ObjectID"];

                        GuiStaticLibrary.DisplayEditor(host, telmerioEsDopClmLite.GetDso());
                        telmerioEsDopClmLite.Dispose();
                    }
                }
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Delete goes to GuiStaticLibrary without the host.
        /// </summary>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        /// <summary>
        /// Opens the new-landing editor for the selected elevator.
        /// </summary>
        private bool ExecuteVerb_NewLanding(object sender, EventArgs e)
        {
            return DisplayViewer(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_NewCopClm(object sender, EventArgs e)
        {
            return DisplayCopClmViewer(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Opens the new clearance-landing-matrix editor for the selected elevator.
        /// </summary>
        private bool ExecuteVerb_NewDopClm(object sender, EventArgs e)
        {
            return DisplayDopClmViewer(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Allows only one user type: it fetches all TelmerioEsElevatorDirectCallLite objects as
        /// one page (page size int.MaxValue, page 1), and if at least one exists it shows a message
        /// and returns false instead of opening the editor.
        /// </summary>
        private bool ExecuteVerb_NewRcgif(object sender, EventArgs e)
        {
            var collectionCriteria = new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioEsElevatorDirectCallLite)),
                PageSize = int.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Default
            };

            // A result that is not an ObservableDSOCollection, or an empty one, lets the editor
            // open.
            if (ClientServerConnection.Instance.FindObservableCollection(collectionCriteria, false, CultureInfo.CurrentCulture) is ObservableDSOCollection observableCollection && observableCollection.Count >= 1)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("TelmerioEsAddinUserTypeExist"));
                return false;
            }

            return DisplayRcgifViewer(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Unpublishes the same handler that PublishEventsAndMethods registered, before the base
        /// shutdown runs.
        /// </summary>
        public override void Shutdown()
        {
            UnpublishGetClassImageSourceMethod(GetClassImageSource);
            base.Shutdown();
        }

        #endregion Public Methods

        #region Cleanup Code - Don't Change !!

        /// <summary>
        /// Dispose ends in Shutdown, so disposing the add-in also unpublishes the image-source
        /// method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work; when disposing is false nothing runs, since Shutdown
        /// touches managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Get rid of managed resources
                Shutdown();
            }
        }
        #endregion Cleanup Code - Don't Change !!

        #region Public Properties

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Anything that is not a CoreDSO gets null; a CoreDSO gets an image source bound to it, so
        /// its icon follows its communication status.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
                return null;

            return new ClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// Type-based, type-name and default requests get an unbound source, whose LoadCustomImage
        /// finds no data object and sets no key.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new ClassImageSource();
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new ClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new ClassImageSource();
        }

        #endregion Protected Methods
    }

    #endregion AddIn
}
