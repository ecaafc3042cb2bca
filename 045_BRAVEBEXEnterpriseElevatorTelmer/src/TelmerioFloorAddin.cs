/*
 * Runs the client add-in for elevator landings of type TelmerioEsFloorLite.
 * PublishEventsAndMethods registers the verb, alert-map and class-image handlers with the host,
 * which then calls GetVerbs to build verb lists for each context; the context-menu verbs carry
 * executors that run here. The secure, un-secure and normal actions first pass through Execute,
 * which looks up the landing's server object and can stop the action, and only then send a
 * FloorStatusArgs notification through ClientServerConnection. The nested ClassImage and
 * ClassImageSource pick one of four landing icons from the landing's FloorStatus, and the nested
 * ReceiverContextMenu turns a verb list into WPF menu items. The health-status state table is
 * static, so all instances share it.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Elevator.Telmerio.DopAddin;
using BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.FloorAddin
{
    /// <summary>
    /// Add-in for elevator landings (TelmerioEsFloorLite): publishes its verbs, alert maps and
    /// state icons to the host, and runs the secure, unsecure and normal landing actions.
    /// </summary>
    [AddIn("TelmerioFloorAddin")]
    public class TelmerioFloorAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Verb names passed to AddInVerb in GetVerbs, both in the Find list and in the context
        /// menu. DenyNewDop is issued under TelmerioDopAddin's name, not under this add-in's name.
        /// </summary>
        public static readonly string DenyNewDop = "TelmerioDopAddin.NewDop";
        public static readonly string DenyFloorSecure = "BRAVEBEX.Elevator.Telmerio.Panel.SecureFloor";
        public static readonly string DenyFloorUnSecure = "BRAVEBEX.Elevator.Telmerio.Panel.UnSecureFloor";
        public static readonly string DenyFloorNormal = "BRAVEBEX.Elevator.Telmerio.Panel.Normal";

        /// <summary>
        /// Maps the int value of a landing's CommunicationStatus to its health StateInfo. It is
        /// static, so the first GetOnlineStatusInfo call builds it once. Every instance then shares
        /// it, and each later status object gets this same dictionary as its States.
        /// </summary>
        private static Dictionary<int, StateInfo> _onlineStateDictionary;

        #region ClassImageSource Definitions
        /// <summary>
        /// Default for the "Datatype" argument in GetVerbs and the type published in UITypeNames
        /// and AddInInfo; it always holds typeof(TelmerioEsFloorLite).
        /// </summary>
        private Type _liteObjectType = typeof(TelmerioEsFloorLite);
        /// <summary>
        /// Handler the host reaches through the published class-image method; it defers to the base
        /// GetClassImageSourceCore with StateImageSourceBase as the type argument, and Shutdown
        /// unpublishes it.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }
        #endregion

        /// <summary>
        /// Builds one publication data set, adds a row per method to its "Methods" table and
        /// registers the matching handler. The rows and handlers must be in place before the final
        /// call sends the set for InstanceId.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            DataSet publication = Utilities.CreatePublication(InstanceId);
            DataTable methods = publication.Tables["Methods"];

            // The columns are owner, method, a comma-separated direction for each argument, the
            // matching types, the matching argument names and a description. The three lists line
            // up by position, so the five GetVerbs arguments take five entries in each list.
            methods.Rows.Add("TelmerioFloorAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>",
                "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");
            RegisterMethodHandler("TelmerioFloorAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // Both arguments are outputs; GetJournalToAlertMaps ignores its input and writes these
            // two names.
            methods.Rows.Add("TelmerioFloorAddin", "GetJournalToAlertMaps", "out,out", "Type[],Dictionary<string, EnumInfo[]>[]",
                "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports");
            RegisterMethodHandler("TelmerioFloorAddin", "GetJournalToAlertMaps", new ACVSMethodHandler(GetJournalToAlertMaps));

            // Publishes GetClassImageSource through the base helper; Shutdown calls the matching
            // unpublish before the base shutdown runs.
            PublishGetClassImageSourceMethod(methods, new ACVSMethodHandler(GetClassImageSource));
            PublishEventsAndMethods(InstanceId, publication);
        }

        /// <summary>
        /// Gets the health information for a given TelmerioEsFloorLite
        /// </summary>
        /// <param name="methodArgs">Optional Args
        /// Required:
        /// DataObject (CoreDSO)</param>
        /// <returns>Optional Args
        /// Required:
        /// HealthInfo (HealthInfo)</returns>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // A missing DataObject argument comes back as null, and the method then answers with a
            // HealthInfo argument of null rather than throwing. The same happens when the object
            // does not resolve to a TelmerioEsFloorLite.
            CoreDSO dataObject = Utilities.GetArgValue(methodArgs, "DataObject", (CoreDSO)null);
            if (dataObject == null)
                return Utilities.GenerateArgs("HealthInfo", null);

            // Get the Lite Object for efficiency
            TelmerioEsFloorLite floorLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dataObject) as TelmerioEsFloorLite;
            if (floorLite == null)
                return Utilities.GenerateArgs("HealthInfo", null);

            // The result combines the device list, which holds the landing name, with the status
            // list, which holds its communication status; both helpers build new lists on each
            // call.
            HealthInfo healthInfo = new HealthInfo();

            // add device information
            IEnumerable<DeviceInfoProperty> deviceInfo = GetDeviceInfo(floorLite);
            if (deviceInfo != null)
                healthInfo.DeviceInfo.AddRange(deviceInfo);

            // add status information
            IEnumerable<StatusInfoProperty> statusInfo = GetStatusInfo(floorLite);
            if (statusInfo != null)
              healthInfo.StatusInfo.AddRange(statusInfo);

            // create the resulting arg set
            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// Get the general device information
        /// </summary>
        /// <param name="floorLite"></param>
        /// <returns></returns>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(TelmerioEsFloorLite floorLite)
        {
            // Only the Name property is reported; its display label comes from a shared resource
            // string.
            List<DeviceInfoProperty> properties = new List<DeviceInfoProperty>();

            properties.Add(new DeviceInfoProperty()
            {
                PropertyName = "Name",
                DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"),
                PropertyValue = floorLite.Name
            });
            return properties;
        }

        /// <summary>
        /// Gets the status information of the floor
        /// </summary>
        /// <param name="floorLite">TelmerioEsFloorLite</param>
        /// <returns></returns>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(TelmerioEsFloorLite floorLite)
        {
            List<StatusInfoProperty> statusInformation = new List<StatusInfoProperty>();

            // GetOnlineStatusInfo always returns an object in the shown code, so this list holds
            // exactly one entry.
            StatusInfoProperty onlineStatus = GetOnlineStatusInfo(floorLite);
            if (onlineStatus != null)
                statusInformation.Add(onlineStatus);

            return statusInformation;
        }

        /// <summary>
        /// Gets the Online status of the floor
        /// </summary>
        /// <param name="floorLite">TelmerioEsFloorLite</param>
        /// <returns>StatusInfoProperty</returns>
        private static StatusInfoProperty GetOnlineStatusInfo(TelmerioEsFloorLite floorLite)
        {
            // Type tells the consumer which enum the States keys belong to; Name and DisplayName
            // both use the raw text rather than a translated resource.
            StatusInfoProperty statusInfo = new StatusInfoProperty()
            {
                Name = "CommunicationStatus",
                DisplayName = "CommunicationStatus",
                Type = typeof(CommunicationStateEnum),
            };

            // One-time fill keyed by the enum's int value: 0 is Uninitialized, 1 is Online and 2
            // is Offline. The insertion order differs from the key order, which does not matter
            // for lookups.
            if (_onlineStateDictionary == null)
            {
                _onlineStateDictionary = new Dictionary<int, StateInfo>();
                _onlineStateDictionary.Add(0, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Uninitialized)); // Uninitialized
                _onlineStateDictionary.Add(2, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Offline)); // Offline
                _onlineStateDictionary.Add(1, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Online)); // Online
            }

            statusInfo.States = _onlineStateDictionary;
            // CurrentState is set only when the landing's status casts to 0, 1 or 2. For example,
            // a status that casts to 2 gets the Offline entry. Any other value leaves CurrentState
            // at its default, and only States is filled.
            if (_onlineStateDictionary != null && _onlineStateDictionary.ContainsKey((int)floorLite.CommunicationStatus))
                statusInfo.CurrentState = _onlineStateDictionary[(int)floorLite.CommunicationStatus];

            return statusInfo;
        }

        #region GetJournalToAlertMaps
        /// <summary>
        /// Gets JournalToAlert maps for this addin.
        /// </summary>
        /// <param name="methodArgs">Optional Args
        /// Required:
        /// none</param>
        /// <returns>Optional Args
        /// Required:
        /// AlertSourceType (Type[]), JournalToAlertMap (Dictionary&lt;string, EnumInfo[]&gt;[])</returns>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // The landing type is the only alert source; the map gives one journal message name an
            // EnumInfo for Helper.FloorStatus.
            Type[] alertSourceTypes = new Type[] { typeof(TelmerioEsFloorLite) };
            Dictionary<string, EnumInfo[]> journalToAlertMap = new Dictionary<string, EnumInfo[]>();

            // add elevator message map
            journalToAlertMap.Add("JournalElevatorMessage", new EnumInfo[]
                {
                    new EnumInfo()
                    {
                        // EnumValueNames and TranslatedEnumValueNames are parallel: index 0 is
                        // Normal, 1 is Secure and 2 is Unsecure. A new status must therefore go at
                        // the same position in both arrays.
                        EnumType = typeof(BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus),
                        EnumValueNames = new string[] { "Normal", "Secure", "Unsecure" },
                        TranslatedEnumValueNames = new string[] 
                        { 
                            ManagedResources.GetTranslatedEnumValue(typeof(BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus) , BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal.ToString()),
                            ManagedResources.GetTranslatedEnumValue(typeof(BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus) , BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Secure.ToString()),
                            ManagedResources.GetTranslatedEnumValue(typeof(BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus), BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unsecure.ToString())
                        }
                    }
                });

            // set the arguments
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", alertSourceTypes);
            // The results are written into the caller's methodArgs, and that same set is returned
            // rather than a new one.
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", journalToAlertMap);

            return methodArgs;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Tells the host which class to create for each verb on the landing type: the Edit type
        /// for "Edit", the nested ClassImage for "ClassImage" and the nested ReceiverContextMenu
        /// for "ContextMenu". Each row also carries the assembly path to load that class from.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                var result = Utilities.GenerateArgs(
                    "Type", _liteObjectType.FullName, "Verb", "Edit",
                    "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);

                // GenerateArgs puts the first row in Tables[0]; the next two rows go into that
                // same table, so all three share its Type, Verb, Assembly and Class columns.
                var table = result.Tables[0];
                // For a non-generic type, ToString() gives the same text as FullName, so this row
                // uses the same Type key as the other two.
                Utilities.AddRowToTable(ref table, 
                    "Type", typeof(TelmerioEsFloorLite).ToString(),
                    "Verb", "ClassImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(ClassImage).FullName);

          // ReceiverContextMenu is nested in this class, so its Assembly.Location is the same path
          // as the executing assembly used in the rows above.
          Utilities.AddRowToTable(ref table,
            "Type", _liteObjectType.FullName,
            "Verb", "ContextMenu",
            "Assembly", typeof(ReceiverContextMenu).Assembly.Location,
            "Class", typeof(ReceiverContextMenu).FullName);

          return result;
            }
        }

        /// <summary>
        /// Describes the add-in to the host in a table named "Receiver" plus the instance id. The
        /// table lists one managed type and marks the add-in as allowing several instances,
        /// unloadable, a GUI add-in but not a host, and having verbs. The data set's Locale is set
        /// to the invariant culture.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                string displayName = "TELMERIO";
                DataSet result = new DataSet("AddInInfo");
                result.Locale = CultureInfo.InvariantCulture;
                // RoleBaseTypeList names TelmerioEsFloorLite twice, because _liteObjectType holds
                // that same type.
                DataTable table = Utilities.GenerateTable("Receiver" + InstanceId,
                    "AddInName", "TelmerioFloorAddin",
                    "AddInInstance", InstanceId,
                    "DisplayName", displayName,
                    "TypeList", new Type[] { _liteObjectType },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[] { _liteObjectType, typeof(TelmerioEsFloorLite) },
                    "RoleTabTypeList", new string[] { "TelmerioFloorAddinSetup" },
                    "RoleGroupTypeList", new string[] { "TelmerioFloorAddinGroup" },
                    "RoleIconTypeList", new string[] { "4612-ElevatorLanding" });
                result.Tables.Add(table);
                return result;
            }

        }


        #endregion

        /// <summary>
        /// Gets the verbs this AddIn supports based on the Context.
        /// </summary>
        /// <param name="methodArgs">Required Args
        /// Optional:
        /// Context(string)
        /// Datatype(string)
        /// Instance(CoreDSO[])
        /// ExecuteVerb(string)
        /// Returns:
        /// Verbs(List&lt;AddinVerb&gt;)</param>
        /// <returns></returns>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Arguments fall back to defaults: the landing type for Datatype and Find for Context.
            string addinName = "TelmerioFloorAddin";
            string typeName = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            string context = Utilities.GetArgValue<string>(methodArgs, "Context", VerbContext.Find.ToString());
            // Enum.Parse is case-sensitive here and throws ArgumentException for Context text that
            // names no VerbContext member.
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            // Instance is read as object and cast with as, so a missing argument, or one of
            // another type, gives null; the verbs are then built with a null instance list.
            CoreDSO[] instances = Utilities.GetArgValue(methodArgs, "Instance", (object)null) as CoreDSO[];
            string executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);

            List<AddInVerb> verbs = new List<AddInVerb>();

            // None of the Find-list verbs get an image, a group or an executor; they carry only
            // the owner, type, instances, verb name and display text.
            if( verbContext == VerbContext.Find || verbContext == VerbContext.FindHideShowAll)
            {
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                    "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show")));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                    "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit")));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                    "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete")));
                // This verb belongs to the DOP add-in and its type, so its permission is checked
                // against TelmerioEsDopLite, not the landing.
                verbs.Add(new AddInVerb(typeof(TelmerioDopAddin).FullName,
                    typeof(TelmerioEsDopLite).FullName, verbName: DenyNewDop, dsoList: instances,
                    displayName: "New TELMERIO DEC"));

                // The map and journal verbs use bare names with no namespace prefix, unlike the
                // core Show, Edit and Delete verbs. The same names come back in the context-menu
                // branch.
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                  "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap")));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                  "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal")));

                // The three landing actions reuse the public verb names declared at the top of the
                // class, so the Find list and the context menu use the same names.
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                   DenyFloorSecure, "Secure Landing"));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                   DenyFloorUnSecure, "Un-Secure Landing"));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                   DenyFloorNormal, "Normal"));
            }
            else if (verbContext == VerbContext.Action)
            {
                Image image;
                if (typeName == typeof(TelmerioEsFloorLite).FullName)
                    image = ManagedResources.FindResourceImage("4612-ElevatorLanding-NewAdd", GuiStaticLibrary.SmallIconSize);
                else
                    image = ManagedResources.FindResourceImage("4612-ElevatorLanding-NewAdd", GuiStaticLibrary.SmallIconSize);
                image.Height = image.Width = GuiStaticLibrary.SmallIconSize;

                Image imageBrowse;
                if (typeName == typeof(TelmerioEsFloorLite).FullName)
                    imageBrowse = ManagedResources.FindResourceImage("4612-ElevatorLanding");
                else
                    imageBrowse = ManagedResources.FindResourceImage("4612-ElevatorLanding");

                // The Action context offers a single ShowAll verb in group 1, showing the
                // 4612-ElevatorLanding image and run by ExecuteVerb_ShowAll.
                AddInVerb verb = new AddInVerb(addinName, typeName, instances,
                    "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imageBrowse, 1, true, ExecuteVerb_ShowAll);
                verbs.Add(verb);
            }
            else if (verbContext == VerbContext.ContextMenu)
            {
                // Group numbers order the context menu: 0 for Edit and Delete, 1 for New DEC, 2
                // for the three landing actions and 3 for journal and map. ReceiverContextMenu
                // adds a separator each time the group number rises. If the verbs arrive in this
                // order, a full list for one landing gets separators before groups 1, 2 and 3.
                Image imageEdit = ManagedResources.FindResourceImage("4612-ElevatorLanding-Edit", GuiStaticLibrary.SmallIconSize);
                Image imageDelete = ManagedResources.FindResourceImage("4612-ElevatorLanding-Delete", GuiStaticLibrary.SmallIconSize);
                Image imageHostForDEC = ManagedResources.FindResourceImage("4610-ElevatorKiosk", GuiStaticLibrary.SmallIconSize);

                verbs.Add(new AddInVerb(addinName, typeName, instances,
                    "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imageEdit, 0, true, ExecuteVerb_Edit));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                    "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imageDelete, 0, true, ExecuteVerb_Delete));

                // The New DEC verb is issued under TelmerioDopAddin and the DOP type, but its
                // executor is this add-in's ExecuteVerb_NewDop. That executor opens the DOP editor
                // already filled in from the selected landing.
                verbs.Add(new AddInVerb(typeof(TelmerioDopAddin).FullName,
                    typeof(TelmerioEsDopLite).FullName, verbName: DenyNewDop, dsoList: instances, imageSource:imageHostForDEC,
                    displayName: "New TELMERIO DEC", groupNumber: 1, executor: ExecuteVerb_NewDop));

                // Each landing-action executor acts only on the first selected landing, even when
                // several are selected.
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                   DenyFloorSecure, "Secure Landing", groupNumber: 2, executor: ExecuteVerb_SecureAction));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                   DenyFloorUnSecure, "Un-Secure Landing", groupNumber: 2, executor: ExecuteVerb_UnSecureAction));
                verbs.Add(new AddInVerb(addinName, typeName, instances,
                   DenyFloorNormal, "Normal", groupNumber: 2, executor: FireNormalLanding));

                // Journal and map searches need exactly one landing; with no instance list, or
                // with two or more landings, these two verbs are left out.
                if (instances != null && instances.Length == 1)
                {
                    Image imageJournal = ManagedResources.FindResourceImage("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                    AddInVerb verb = new AddInVerb(addinName, typeName, instances,
                      "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), imageJournal, 3, true, ExecuteVerb_FindInJournal);
                    verbs.Add(verb);

                    Image imageMap = ManagedResources.FindResourceImage("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    verbs.Add(new AddInVerb(addinName, typeName, instances,
                    "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), imageMap, 3, true, ExecuteVerb_FindInMap));
                }
            }
            // Verbs is written into methodArgs and returned; a context that matches no branch
            // still returns an empty list.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
            return methodArgs;
        }

        /// <summary>
        /// Passes the verb's objects to the host's DataVisualizer through SetSearchOjects. It
        /// returns true even when the sender is not a verb or its list is empty, and in those cases
        /// nothing is sent.
        /// </summary>
        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            if (verb != null && verb.DsoList.Count > 0)
            {
                DataSet notificationArgs = Utilities.GenerateArgs("objects", verb.DsoList);
                this.InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", notificationArgs);
            }

            return true;
        }
        #region Initialize

        /// <summary>
        /// No add-in-specific work runs at startup; only the base startup runs.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }
        #endregion

        /// <summary>
        /// This handler and the next few delegate to GuiStaticLibrary with the host from
        /// HostSystem, and their bool result goes straight back to the verb's caller.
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
        /// Runs DisplayViewer with the selected landing; its false result marks a failed attempt to
        /// open the editor.
        /// </summary>
        private bool ExecuteVerb_NewDop(object sender, System.EventArgs e)
        {
            return DisplayViewer(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Execute must pass the server check first; then the landing's ObjectID and Secure go out
        /// as a FloorStatusArgs notification. The handler returns true whether or not anything was
        /// sent, so a blocked action reaches the user only through Execute's message box.
        /// </summary>
        private bool ExecuteVerb_SecureAction(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                // Expects DsoList to hold at least one object and uses only the first.
                var dso = verb.DsoList[0];
                if (Execute(dso))
                {
                FloorStatusArgs floorArgs;

                 // ObjectID is read from the data-service form of the DSO and converted with
                 // Convert.ToInt32, so another numeric type, or numeric text, still gives an int.
                 floorArgs = new FloorStatusArgs(Convert.ToInt32(dso.ToDataServiceObject()["ObjectID"]), BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Secure);
                // The DSO and the status arguments go through the client-server connection to the
                // IClientInterfaceEngine "Notify" request. The un-secure and normal handlers send
                // the same request with only the status changed.
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", dso, floorArgs, true);
                }
            }
            
            return true;
        }
        /// <summary>
        /// Runs the same steps as the secure handler, but with FloorStatus.Normal; it is the
        /// executor of the "Normal" verb.
        /// </summary>
        private bool FireNormalLanding(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                var dso = verb.DsoList[0];
                if (Execute(dso))
                {
                    FloorStatusArgs floorArgs;

                floorArgs = new FloorStatusArgs(Convert.ToInt32(dso.ToDataServiceObject()["ObjectID"]), BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", dso, floorArgs, true);
                }
            }
            return true;
        }
        /// <summary>
        /// Runs before every landing action. It returns true, so the action goes on, when liteDSO
        /// is null or no server object is found. It returns false after showing a modal error when
        /// the server is disabled, or when both its primary and backup status values are 0 or 1.
        /// </summary>
        public bool Execute(CoreDSO liteDSO)
        {
            if (liteDSO != null)
            {
                CoreDSO serverCoreDSO; //Execute the action on the VELDADEX ES Server that is connected to this Floor.
                // The landing's ElevatorObjectID is used to look up the owning VeldadexES server
                // object by ObjectID.
                var elevatorID = liteDSO["ElevatorObjectID"];
                // The server is looked up by type name with a parameterised ObjectID filter, using
                // the landing's ElevatorObjectID as the value. A result that is not a CoreDSO
                // counts as not found.
                serverCoreDSO = ClientServerConnection.Instance.FindCoreDSO("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", "ObjectID=?", new object[] { elevatorID }, true) as CoreDSO;

                if (serverCoreDSO != null)
                {
                    // Enabled is compared as text, so the action is blocked here only when the
                    // value's ToString() is exactly "False", as a boxed bool false gives.
                    if (serverCoreDSO["Enabled"].ToString() == "False")
                    {
                        // The Windows Forms box is modal, so Execute waits until OK is pressed
                        // before it returns false.
                        System.Windows.Forms.MessageBox.Show(ManagedResources.FindResourceString("EServerOffline"), ManagedResources.FindResourceString("TelmerioServerCaption"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return false;
                    }
                    // Both status values are cast straight to int, so they must be boxed ints. For
                    // example, primary 1 with backup 0 blocks, primary 2 passes whatever the
                    // backup is, and primary 0 with backup 2 passes.
                    if (((int)serverCoreDSO["CommunicationStatus"]) == 1 || ((int)serverCoreDSO["CommunicationStatus"]) == 0)
                    {
                        if (((int)serverCoreDSO["BackupCommunicationStatus"]) == 1 || ((int)serverCoreDSO["BackupCommunicationStatus"]) == 0)
                        {
                            System.Windows.Forms.MessageBox.Show(ManagedResources.FindResourceString("EServerOffline"), ManagedResources.FindResourceString("TelmerioServerCaption"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Runs the same steps as the secure handler, but with FloorStatus.Unsecure; it is the
        /// executor of the "Un-Secure Landing" verb.
        /// </summary>
        private bool ExecuteVerb_UnSecureAction(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                var dso = verb.DsoList[0];

                if (Execute(dso))
                {
                    FloorStatusArgs floorArgs;

                floorArgs = new FloorStatusArgs(Convert.ToInt32(dso.ToDataServiceObject()["ObjectID"]), BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unsecure);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", dso, floorArgs, true);
                }

            }
            
            return true;
        }

        /// <summary>
        /// Opens the editor for a new DOP tied to the first selected landing. The wait cursor is
        /// set for the whole step, and the finally block restores whatever cursor was there before,
        /// even after a failure.
        /// </summary>
        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            Cursor originalCursor = Mouse.OverrideCursor;

            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // The DOP object is created by reflection through the type registered in
                // TypeManager, using its parameterless constructor. A result that is not a
                // TelmerioEsDopLite gives null; then no editor opens, but true is still returned.
                using (TelmerioEsDopLite tempDop = TypeManager.Instance[typeof(TelmerioEsDopLite).FullName].InvokeMember("",
                    BindingFlags.CreateInstance, null, null, null, CultureInfo.InvariantCulture) as TelmerioEsDopLite)
                {
                    var dso = verb.DsoList[0];
                    if (tempDop != null)
                    {
                        // The landing's ElevatorGUID fills both ElevatorGUID and DeviceGUID. The
                        // direct casts expect boxed Guid and int values, and a value of the wrong
                        // type throws into the catch below, which returns false.
                        tempDop.ElevatorGUID = (Guid) dso["ElevatorGUID"];
                        tempDop.LandingGUID = (Guid)dso["GUID"];
                        tempDop.DeviceGUID = (Guid) dso["ElevatorGUID"];
                        tempDop.LandingObjectID = (int) dso["ObjectID"];
                        tempDop.ElevatorObjectID = (int) dso["ElevatorObjectID"];
                        tempDop.LandingIndex = (int)dso["LandingIndex"];
                        // The editor gets the DSO of the filled-in temporary object, so it opens
                        // already tied to this landing's elevator, landing and index.
                        GuiStaticLibrary.DisplayEditor(host, tempDop.GetDso(), null);
                        tempDop.Dispose();
                    }
                }

                return true;
            }
            catch
            {
                // Any exception raised in the try block ends as false, and no message is shown.
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = originalCursor;
            }
        }

        /// <summary>
        /// This is the only delegate that passes no host to GuiStaticLibrary.
        /// </summary>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        #region Shutdown and Dispose

        /// <summary>
        /// Unpublishes the class-image method before the base shutdown runs, the reverse of the
        /// publication order.
        /// </summary>
        public override void Shutdown()
        {
            UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));
            base.Shutdown();
        }

        /// <summary>
        /// Dispose runs Shutdown through Dispose(true), so disposing the add-in also unpublishes
        /// its class-image method.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Shutdown();
            }
        }
        #endregion
        #region Overrides of BaseAddInV2

        /// <summary>
        /// An object that is not a CoreDSO gets null. A CoreDSO gets a ClassImageSource bound to
        /// it, whose LoadCustomImage then reads the landing's status.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
                return null;

            return new ClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// Type-based, name-based and default requests all get an unbound source; with no data
        /// object, its LoadCustomImage sets no key.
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
        /// <summary>
        /// Get Class image
        /// </summary>
        public class ClassImage : StateImageBase
        {
            /// <summary>
            /// The values index StateImageKeys and StateImageDescriptionKeys. Position 0, which is
            /// not in the enum, is the standard icon; the enum starts at 1, so the three statuses
            /// take positions 1 to 3.
            /// </summary>
            private enum key
            {
                FLOOR_STATUS_NORMAL = 1,
                FLOOR_STATUS_SECURE,
                FLOOR_STATUS_UNSECURE
            }

            public ClassImage()
            {
                // This array runs parallel to StateImageDescriptionKeys and to the key enum; for
                // example, position 2 is the secured icon with the Secure description.
                StateImageKeys = new string[] 
                {
                    "4612-ElevatorLanding",     // Standard (Uninitialized),
                    "4612-ElevatorLanding-OverrideNormal",    // Floor Normal
                    "4612-ElevatorLanding-OverrideSecured",    // Floor Secure
                    "4612-ElevatorLanding-OverrideUnSecured", // Floor Unsecure
                };
                StateImageDescriptionKeys = new string[] 
                {
                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal.ToString(),
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Secure.ToString(),
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unsecure.ToString(),
                };
            }
            /// <summary>
            /// Picks the icon index from the landing's status. For example, a landing with
            /// FloorStatus Secure sets _currentKey to 2, which selects
            /// "4612-ElevatorLanding-OverrideSecured". An object that is not a landing resets the
            /// key to 0, while a null data object, or a status outside the three, leaves the
            /// previous key.
            /// </summary>
            public override void LoadCustomImage()
            {
                if (_dataObject != null)
                {
                    TelmerioEsFloorLite floorLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as TelmerioEsFloorLite;
                    if (floorLite != null)
                    {
                        // This compares against LiteObjects.Definitions.FloorStatus, while the
                        // descriptions use Helper.FloorStatus; the two enums are tied together
                        // here only by member name.
                        if(floorLite.FloorStatus==BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions.FloorStatus.Normal)
                        {
                            _currentKey=(int) key.FLOOR_STATUS_NORMAL;
                            return;
                        }
                        if (floorLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions.FloorStatus.Secure)
                        {
                            _currentKey = (int)key.FLOOR_STATUS_SECURE;
                            return;
                        }
                        if (floorLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions.FloorStatus.Unsecure)
                        {
                            _currentKey = (int)key.FLOOR_STATUS_UNSECURE;
                            return;
                        }
                    }
                    else
                        _currentKey=0;

                }
            }
        }

        /// <summary>
        /// Get Class image source
        /// </summary>
        public class ClassImageSource : StateImageSourceBase
        {
            /// <summary>
            /// Uses the same numbering as ClassImage.key; both enums must stay in step with the
            /// order of StateImageKeys.
            /// </summary>
            private enum key
            {
                FLOOR_STATUS_NORMAL = 1,
                FLOOR_STATUS_SECURE,
                FLOOR_STATUS_UNSECURE
            }

            /// <summary>
            /// The parameterless form chains to the data-object constructor with null, which gives
            /// an unbound source.
            /// </summary>
            public ClassImageSource()
                : this(null)
            {

            }
            public ClassImageSource(CoreDSO dataObject)
                : base(dataObject)
            {
                StateImageDescriptionKeys = new string[] 
                {
                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Normal.ToString(),
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Secure.ToString(),
                    BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unsecure.ToString(),
                };

            }

            /// <summary>
            /// Tells the base class, by full name, that ClassImage is the image type for this
            /// source.
            /// </summary>
            protected override string ClassImageTypeName
            {
                get { return typeof(ClassImage).FullName; }
            }

            public override string[] StateImageKeys
            {
                get
                {
                    // A new array is built on each read, and its order has to match
                    // StateImageDescriptionKeys and the key enum.
                    return new string[] 
                {
                    "4612-ElevatorLanding",     // Standard (Uninitialized),
                    "4612-ElevatorLanding-OverrideNormal",    // Floor Normal
                    "4612-ElevatorLanding-OverrideSecured",    // Floor Secure
                    "4612-ElevatorLanding-OverrideUnSecured", // Floor Unsecure
                };
                }
            }


            #region Overrides of StateImageSourceBase

            /// <summary>
            /// Makes the same choice as ClassImage.LoadCustomImage but writes CurrentKey instead of
            /// _currentKey.
            /// </summary>
            public override void LoadCustomImage()
            {
                if (DataObject != null)
                {
                    TelmerioEsFloorLite floorLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as TelmerioEsFloorLite;
                    if (floorLite != null)
                    {
                        if (floorLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions.FloorStatus.Normal)
                        {
                            CurrentKey = (int)key.FLOOR_STATUS_NORMAL;
                            return;
                        }
                        if (floorLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions.FloorStatus.Secure)
                        {
                            CurrentKey = (int)key.FLOOR_STATUS_SECURE;
                            return;
                        }
                        if (floorLite.FloorStatus == BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects.Definitions.FloorStatus.Unsecure)
                        {
                            CurrentKey = (int)key.FLOOR_STATUS_UNSECURE;
                            return;
                        }
                    }
                    else
                        CurrentKey = 0;
                }
            }

            #endregion


        }

        #endregion

        /// <summary>
        /// WPF context menu registered for the "ContextMenu" verb in UITypeNames. Initialize builds
        /// every item in one pass; Startup then asks the app services to unload this instance by
        /// its id.
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            #region Data

            private IAppServices _appServices;

            #endregion

            #region Construction

            public ReceiverContextMenu()
            {
            }

            #endregion

            #region ISystemClient Implementation

            #region Initialize
            /// <summary>
            /// Stores the instance id and the app services first, because Startup uses both.
            /// </summary>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                InstanceId = uniqueInstance;
                _appServices = appServices;
                // Falls back to this add-in's name unless a non-empty Datatype argument maps to
                // another add-in through GuiStaticLibrary.
                string assemblyName = "TelmerioFloorAddin";
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    string typeName = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                    if (!string.IsNullOrEmpty(typeName))
                    {
                        assemblyName = GuiStaticLibrary.GetAddInFromType(typeName, appServices);
                    }
                }
                List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, assemblyName);

                MenuItem clientActionsMenu = null;
                // prevGroupNumber starts at 0, so group-0 verbs get no leading separator. A
                // separator appears only when the group number goes up, never when it stays the
                // same or falls; for example, groups 0, 0, 1, 2, 2 give separators before the
                // third and fourth items.
                int prevGroupNumber = 0;
                int index = 0;
                foreach (AddInVerb verb in verbs)
                {
                    if (verb.GroupNumber > prevGroupNumber)
                    {
                        // The separator always goes into the top-level menu, even when the verb
                        // that triggered it ends up in the client-actions submenu.
                        Items.Add(new Separator());
                        prevGroupNumber = verb.GroupNumber;
                    }
                    // CanExecute is checked only once, while the menu is built; IsEnabled is a
                    // plain value, not a binding, so it does not follow later changes.
                    MenuItem item = new MenuItem() { Header = verb.DisplayName, Icon = verb.Icon, IsEnabled = verb.CanExecute(appServices) };
                    item.Click += verb.Execute;
                    item.Tag = verb;
                    // index counts every verb, including those moved into the submenu, so the
                    // automation ids stay distinct even when two verbs share a CoreVerbFullName.
                    System.Windows.Automation.AutomationProperties.SetAutomationId(item, "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." + index.ToString(CultureInfo.InvariantCulture));
                    // Verbs named DenyExecuteClientAction, matched without regard to case, are
                    // gathered under one "ClientActions" item. That item is created on first need
                    // and appended after all other items.
                    if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (clientActionsMenu == null)
                        {
                            clientActionsMenu = new MenuItem();
                            clientActionsMenu.Header = ManagedResources.FindResourceString("ClientActions");
                            Image image = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            clientActionsMenu.Icon = image;
                        }
                        clientActionsMenu.Items.Add(item);
                    }
                    else
                    {
                        Items.Add(item);
                    }
                    ++index;
                }

                if (clientActionsMenu != null)
                {
                    Items.Add(clientActionsMenu);
                }
            }

            #endregion

            #region Shutdown

            /// <summary>
            /// Releases nothing; the menu holds only the app services reference and its items.
            /// </summary>
            public void Shutdown()
            {
            }
            #endregion

            #region Startup

            /// <summary>
            /// Requires Initialize to have run first, since it uses the stored _appServices and
            /// InstanceId.
            /// </summary>
            public void Startup()
            {
                _appServices.UnloadAddIn(InstanceId);
            }
            #endregion

            /// <summary>
            /// Set only in Initialize, and null before that call.
            /// </summary>
            public string InstanceId { get; private set; }
            #endregion  // ISystemClient Implementation
        }
    }
}
