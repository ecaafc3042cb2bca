/*
 * Registers a client add-in for elevator landings (LandingLite objects) with the host framework.
 * It publishes health-info, verb, alert-map and class-image methods, and maps verbs to the UI
 * classes that serve them. GetVerbs picks a verb set by context, and the command handlers send
 * floor-status Notify requests to the server. Secure and Unsecure first pass the elevator check in
 * Execute; Normal checks the elevator's online status instead. The nested image classes pick a
 * state icon from the landing's floor status, and ReceiverContextMenu turns the host's verbs into
 * WPF menu items.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;

using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using static JALBERIO.Unified.Client.Framework.Utilities;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Enterprise.Elevator.Veldadex.DopAddin;


namespace BRAVEBEX.Enterprise.Elevator.Veldadex.FloorAddin
{
    /// <summary>
    /// Add-in entry class for landing objects. PublishEventsAndMethods must run for the host to
    /// reach its methods, and Shutdown, also reached through Dispose, unpublishes the class-image
    /// handler it registered.
    /// </summary>
    [AddIn("FloorAddin")]
    public class FloorAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Verb name for creating a DOP under a landing. It is offered under the DOP add-in's name
        /// and DopLite's type, not under this add-in.
        /// </summary>
        public static readonly string DenyNewDop = "VeldadexDopAddin.NewDop";
        /// <summary>
        /// Verb name that GetVerbs uses for the Secure floor command. ExecuteVerb_SecureAction
        /// handles it in DirectMode.
        /// </summary>
        public static readonly string DenyFloorSecure = "BRAVEBEX.Elevator.Veldadex.Panel.SecureFloor";
        /// <summary>
        /// Verb name that GetVerbs uses for the Unsecure floor command. ExecuteVerb_UnSecureAction
        /// handles it in DirectMode.
        /// </summary>
        public static readonly string DenyFloorUnSecure = "BRAVEBEX.Elevator.Veldadex.Panel.UnSecureFloor";
        /// <summary>
        /// Verb name that GetVerbs uses for returning a floor to Normal. FireNormalLanding handles
        /// it in DirectMode.
        /// </summary>
        public static readonly string DenyFloorNormal = "BRAVEBEX.Elevator.Veldadex.Panel.Normal";
        /// <summary>
        /// The lite type this add-in serves. It is the default Datatype in GetVerbs, the TypeList
        /// entry in AddInInfo and the Edit and ContextMenu type in UITypeNames.
        /// </summary>
        private Type _liteObjectType = typeof(LandingLite);

        /// <summary>
        /// Maps each communication state, as an int, to its health-monitoring StateInfo. It is
        /// static, so the first GetOnlineStatusInfo call builds it and every instance shares it.
        /// </summary>
        private static Dictionary<int, JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo> _onlineStateDictionary;

        public FloorAddin()
        {
        }

        /// <summary>
        /// Handler published through PublishGetClassImageSourceMethod. The base helper resolves the
        /// request into one of the GetClassImageSourceFrom* overrides further down.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        /// <summary>
        /// Builds the publication dataset, adds one Methods row per exposed method and registers
        /// the matching handler. Only then does it hand the dataset to the framework, so every row
        /// must be added before the final call.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            //First get the publication dataset that includes all the standard datatable schemas for each supported publication type (Methods and Events).
            DataSet publication = Utilities.CreatePublication(InstanceId);
            // Each Rows.Add below supplies, in order: owner name, method name, in/out directions,
            // argument types, argument names and a description.
            DataTable methodsTable = publication.Tables["Methods"];
            //Add a row for each event this addin is publishing
            methodsTable.Rows.Add("FloorAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");

            //If we have any methods, then add a row for each method this addin is publishing and register a method handler that will be exposed to the Framework for each one.
            RegisterMethodHandler("FloorAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // GetHealthInfo is keyed by the LandingLite full type name rather than "FloorAddin",
            // so callers look it up by the data object's type.
            methodsTable.Rows.Add(typeof(LandingLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the VELDADEX Landing health information");
            RegisterMethodHandler(typeof(LandingLite).FullName, "GetHealthInfo", new ACVSMethodHandler(GetHealthInfo));

            // Declares two out arguments. GetJournalToAlertMaps fills both on the caller's
            // dataset.
            methodsTable.Rows.Add("FloorAddin", "GetJournalToAlertMaps", "out,out", "Type[],Dictionary<string, EnumInfo[]>[]", "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports");
            RegisterMethodHandler("FloorAddin", "GetJournalToAlertMaps", new ACVSMethodHandler(GetJournalToAlertMaps));


            // Adds the class-image row and handler through the base class. Shutdown unpublishes
            // the same handler.
            PublishGetClassImageSourceMethod(methodsTable, new ACVSMethodHandler(GetClassImageSource));

            // Performs the actual publication of every row added above for this InstanceId.
            PublishEventsAndMethods(InstanceId, publication); //Do actual publishing per publication dataset.

        }

        /// <summary>
        /// Reads the "DataObject" argument, resolves it to a LandingLite and returns a HealthInfo
        /// with one Name device entry and one communication-status entry. If the argument is
        /// missing or is not a landing, "HealthInfo" is returned as null instead.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            CoreDSO coreDso = Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);
            // A null or absent DataObject still yields a valid result set, just with a null
            // HealthInfo.
            if (coreDso == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }
            // The as-cast makes any non-landing object take the same null-HealthInfo path.
            LandingLite landingLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as LandingLite;
            if (landingLite == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }
            var healthInfo = new HealthInfo();
            //DeviceInfo
            var deviceInfoCollection = GetDeviceInfo(landingLite);
            // The helpers below never return null, so these null checks only guard the AddRange
            // calls.
            if (deviceInfoCollection != null)
            {
                healthInfo.DeviceInfo.AddRange(deviceInfoCollection);
            }
            //StatusInfo
            var statusInfoCollection = GetStatusInfo(landingLite);
            if (statusInfoCollection != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfoCollection);
            }
            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// Reports the landing's display name as the single device property, with its label taken
        /// from resources.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(LandingLite serverLite)
        {
            return new List<DeviceInfoProperty>
			{
				new DeviceInfoProperty
				{
					PropertyName = "Name",
					DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"),
					PropertyValue = serverLite.Name
				}
			};
        }
        /// <summary>
        /// Collects status properties. GetOnlineStatusInfo always returns an object, so the list
        /// currently holds exactly one entry.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(LandingLite serverLite)
        {
            var properties = new List<StatusInfoProperty>();
            var onlineStatus = GetOnlineStatusInfo(serverLite);
            if (onlineStatus != null)
            {
                properties.Add(onlineStatus);
            }
            return properties;
        }

        /// <summary>
        /// Builds the communication-status property: all known states as the States map, and
        /// CurrentState set from the landing's CommunicationStatus.
        /// </summary>
        private static StatusInfoProperty GetOnlineStatusInfo(LandingLite serverLite)
        {
            var onlineStatus = new StatusInfoProperty();
            onlineStatus.Name = "CommunicationStatus";
            onlineStatus.DisplayName = "CommunicationStatus";
            onlineStatus.Type = typeof(CommunicationStateEnum);
            // Lazy one-time build of the shared map, with the three enum values Unknown, Online
            // and Offline as int keys.
            if (_onlineStateDictionary == null)
            {
                _onlineStateDictionary = new Dictionary<int, JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo>
				{
					{(int)CommunicationStateEnum.Unknown, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Unknown)},
					{(int)CommunicationStateEnum.Online, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Online)},
					{(int)CommunicationStateEnum.Offline, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Offline)},
				};
            }
            // Every property built here shares the same dictionary instance.
            onlineStatus.States = _onlineStateDictionary;
            // If the landing reports a status value outside the three mapped keys, CurrentState is
            // left at its default instead of throwing.
            if ((_onlineStateDictionary != null) && (_onlineStateDictionary.ContainsKey((int)serverLite.CommunicationStatus)))
            {
                onlineStatus.CurrentState = _onlineStateDictionary[(int)serverLite.CommunicationStatus];
            }
            return onlineStatus;
        }

        /// <summary>
        /// Answers which lite types raise alerts and which journal-message enum values can be
        /// mapped to alerts. Both results are written into the incoming methodArgs, which is then
        /// returned.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // Only landings are declared as an alert source.
            Type[] liteObjectsToProcess = {
				                              typeof(LandingLite)
			                              };
        
            Dictionary<string, EnumInfo[]> enumInfo = new Dictionary<string, EnumInfo[]>();
            // Keyed by the journal message type name. EnumValueNames and TranslatedEnumValueNames
            // are parallel arrays in the same Normal, Secure, Unsecure order, so index 1 pairs
            // "Secure" with its translation.
            enumInfo.Add("BRAVEBEX.Enterprise.Victor.JournalHelper.JournalElevatorMessage",
                         new[] { new EnumInfo{  EnumType = typeof(FloorStatus), 
                             EnumValueNames = new[] { "Normal", "Secure", "Unsecure"},
                             TranslatedEnumValueNames =
                             new[] { ManagedResources.GetTranslatedEnumValue(typeof(FloorStatus), FloorStatus.Normal.ToString()), 
                             ManagedResources.GetTranslatedEnumValue(typeof(FloorStatus), FloorStatus.Secure.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(FloorStatus), FloorStatus.Unsecure.ToString())}
                                               }}
                );

            // SetArgValue takes the dataset by ref, so the returned methodArgs carries both out
            // values.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", liteObjectsToProcess);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", enumInfo);
            
            return methodArgs;
        }

        /// <summary>
        /// Tells the framework which class serves each verb for the landing type: Edit for "Edit",
        /// ClassImage for "ClassImage" and ReceiverContextMenu for "ContextMenu". Each row names
        /// the assembly file to load the class from.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // The first row comes from GenerateArgs. The following rows are appended to that
                // same first table, so all three mappings share one schema.
                DataSet result = Utilities.GenerateArgs(
                    "Type", this._liteObjectType.FullName,
                    "Verb", "Edit",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Edit).FullName
                    );

                // Held in a local because AddRowToTable takes the table by ref.
                DataTable tb = result.Tables[0];
                Utilities.AddRowToTable(ref tb, new object[] {"Type", typeof(LandingLite).ToString(),
											"Verb", "ClassImage",
											"Assembly",Assembly.GetExecutingAssembly().Location,
											"Class",typeof(FloorAddin.ClassImage).FullName});
                // Uses the assembly that defines ReceiverContextMenu, which is this one, because
                // the class is nested here.
                Utilities.AddRowToTable(ref tb, new object[] {"Type", _liteObjectType.FullName,
												"Verb", "ContextMenu",
												"Assembly", typeof(FloorAddin.ReceiverContextMenu).Assembly.Location,
												"Class", typeof(FloorAddin.ReceiverContextMenu).FullName});
                return result;
            }
        }

        /// <summary>
        /// Describes this add-in to the host. The table is named "Receiver" plus the InstanceId, so
        /// each instance gets its own table name, matching MultiInstance = true.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                const string VELDADEX_ADD_IN = "VELDADEX";

                DataSet dataSet = new DataSet("AddInInfo");
                dataSet.Locale = CultureInfo.InvariantCulture;
                // Flags say: many instances allowed, unloadable, not a host, has GUI and verbs.
                // The Role lists give the lite types, setup tab, group and icon key used for role
                // configuration.
                DataTable dataTable = Utilities.GenerateTable("Receiver" + this.InstanceId,
                                                              "AddInName", "FloorAddin",
                                                              "AddInInstance", this.InstanceId,
                                                              "DisplayName", VELDADEX_ADD_IN,
                                                              "TypeList", new Type[] { _liteObjectType },
                                                              "MultiInstance", true, "Unloadable", true,
                                                              "IsHost", false, "IsGUI", true,
                                                              "GUIPosition", "", "HasVerbs", true,
                                                                                  "RoleBaseTypeList", new Type[] {_liteObjectType, typeof(LandingLite)},
                                                              "RoleTabTypeList", new string[] { "FloorSystemAddin_Setup" },
                                                              "RoleGroupTypeList", new string[] { "FloorSystemAddin_Group" },
                                                              "RoleIconTypeList", new string[] { "4612-ElevatorLanding" }
                                                              );

                dataSet.Tables.Add(dataTable);

                return dataSet;
            }
        }

        /// <summary>
        /// Retrieve this addins list of supported verbs.
        /// </summary>
        /// <param name="methodArgs">
        /// in: DataSet (string Context, (optional) string Datatype, (optional) CoreDSO Instance (optional) array of instances, string ExecuteVerb (optional), out List of AddInVerb Verbs)
        /// </param>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Owner name stamped on most verbs. The New DOP verb uses the DOP add-in's name
            // instead.
            string addInName = "FloorAddin";

            // Missing arguments fall back to the landing type, context None, no instances and no
            // ExecuteVerb.
            string datatype = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.None.ToString());
            // Enum.Parse throws ArgumentException if Context is not a VerbContext member name, and
            // the exception propagates to the caller.
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            object defaultObj = null;
            // The as-cast leaves dsoList null when Instance is absent or is not a CoreDSO array.
            CoreDSO[] dsoList = Utilities.GetArgValue(methodArgs, "Instance", defaultObj) as CoreDSO[];
            string runVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);

            List<AddInVerb> verbs = new List<AddInVerb>();

            // None and Receiver contexts get plain AddInVerb entries with no execute callback. The
            // last number is the group: Show, Edit and Delete are 0; New DOP, Find in Map and Find
            // in Journal are 1; Secure and Unsecure are 2; Normal is 21.
            if (verbContext == VerbContext.None || verbContext == VerbContext.Receiver)
            {
                verbs.Add(new AddInVerb(addInName, datatype, dsoList,
                    "LanneDex.CrossFire.Common.Core.DenyRead", 
                    ManagedResources.FindResourceString("Show"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInName, datatype, dsoList, 
                    "LanneDex.CrossFire.Common.Core.DenyUpdate", 
                    ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInName, datatype, dsoList, 
                    "LanneDex.CrossFire.Common.Core.DenyDelete", 
                    ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                // Owned by the DOP add-in and typed as DopLite, so this entry is attributed to
                // that add-in rather than to FloorAddin.
                verbs.Add(new AddInVerb(typeof(DopAddin.DopAddin).FullName, typeof(DopLite).FullName, dsoList,
                    FloorAddin.DenyNewDop, "New VELDADEX DOP",null, 1, true, null));
                verbs.Add(new AddInVerb(addInName, datatype, dsoList, 
                    "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"),
                    null, 1, true, null));
                verbs.Add(new AddInVerb(addInName, datatype, dsoList, 
                    "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), 
                    null, 1, true, null));
                AddInVerb secureVerb = new AddInVerb(addInName, datatype, dsoList, 
                    DenyFloorSecure,
                    ManagedResources.FindResourceString("ELandingSecure"), null, 2, true, null);
                verbs.Add(secureVerb);

                AddInVerb unsecureVerb = new AddInVerb(addInName, datatype, dsoList,
                    DenyFloorUnSecure, 
                    ManagedResources.FindResourceString("ELandingUnSecure"), null, 2, true, null);
                verbs.Add(unsecureVerb);

                // Group 2 * 10 + 1 = 21. In a menu built like ReceiverContextMenu below, which
                // adds a separator whenever the group number rises, Normal gets its own separator
                // after the group-2 Secure and Unsecure items.
                verbs.Add(new AddInVerb(addInName, datatype, dsoList, 
                    DenyFloorNormal, ManagedResources.FindResourceString("ELandingNormal"), 
                    null, 2 * 10 + 1, true, null));
            }
            else if (verbContext == VerbContext.SystemTree)
            {
                Image img;
                // Both branches load the same resource image, so the datatype test does not change
                // the result.
                if (datatype == typeof(LandingLite).FullName)
                {
                    img = ManagedResources.FindResourceImage("4612-ElevatorLanding-NewAdd", GuiStaticLibrary.SmallIconSize);
                }
                else
                {
                    img = ManagedResources.FindResourceImage("4612-ElevatorLanding-NewAdd", GuiStaticLibrary.SmallIconSize);
                }
                img.Height = img.Width = GuiStaticLibrary.SmallIconSize;
                System.Windows.Media.ImageSource imageSource = ManagedResources.FindResourceImageSource("4612-ElevatorLanding");
                // SystemTree offers only "ShowAll", as an AddInCommand whose callback is
                // ExecuteVerb_ShowAll.
                AddInVerb verb = new AddInCommand(addInName, datatype, dsoList,
                    "LanneDex.CrossFire.Common.Core.DenyRead", 
                    ManagedResources.FindResourceString("ShowAll"), imageSource, 1, true, ExecuteVerb_ShowAll, false, null);
    
                verbs.Add(verb);
                 
            }
            else if (verbContext == VerbContext.DirectMode)
            {
                // DirectMode returns executable commands, each bound to the handler that runs it
                // when the user picks it.
                System.Windows.Media.ImageSource editImage = ManagedResources.FindResourceImageSource("4612-ElevatorLanding-Edit", GuiStaticLibrary.SmallIconSize);
                System.Windows.Media.ImageSource deleteImage = ManagedResources.FindResourceImageSource("4612-ElevatorLanding-Delete", GuiStaticLibrary.SmallIconSize);
                System.Windows.Media.ImageSource dopImage =ManagedResources.FindResourceImageSource("4610-ElevatorKiosk", GuiStaticLibrary.SmallIconSize);
                verbs.Add(new AddInCommand(addInName, datatype, dsoList, 
                    "LanneDex.CrossFire.Common.Core.DenyUpdate", 
                    ManagedResources.FindResourceString("Edit"), editImage , 0, true, 
                    ExecuteVerb_Edit, false, null));
                verbs.Add(new AddInCommand(addInName, datatype, dsoList,
                    "LanneDex.CrossFire.Common.Core.DenyDelete", 
                    ManagedResources.FindResourceString("Delete"), deleteImage, 0, true, 
                    ExecuteVerb_Delete, false, null));
                verbs.Add(new AddInCommand(typeof(DopAddin.DopAddin).FullName, typeof(DopLite).FullName, dsoList,
                    DenyNewDop, ManagedResources.FindResourceString("EDopNew"), 
                    dopImage, 1, true, ExecuteVerb_NewDop, false, null));
                AddInVerb secureVerb = new AddInCommand(addInName, datatype, dsoList,
                    DenyFloorSecure,
                    ManagedResources.FindResourceString("ELandingSecure"), null, 2, true, 
                    ExecuteVerb_SecureAction, false, null);
                verbs.Add(secureVerb);

                AddInVerb unsecureVerb = new AddInCommand(addInName, datatype, dsoList,
                    DenyFloorUnSecure, 
                    ManagedResources.FindResourceString("ELandingUnSecure"), 
                    null, 2, true, ExecuteVerb_UnSecureAction, false, null);
                verbs.Add(unsecureVerb);

                verbs.Add(new AddInCommand(addInName, datatype, dsoList,
                    DenyFloorNormal, 
                    ManagedResources.FindResourceString("ELandingNormal"),
                    null, 2, true, FireNormalLanding, false, null));
                // Find in Journal and Find in Map are added only when exactly one object is
                // selected. A null list or two or more objects leaves them out.
                if (dsoList != null && dsoList.Length == 1)
                {
                    System.Windows.Media.ImageSource imgJournal = 
                        ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);

                    AddInCommand journalVerb = new AddInCommand(addInName, datatype, dsoList, 
                        "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), 
                        imgJournal, 1, true, ExecuteVerb_FindInJournal, false, null);
                    verbs.Add(journalVerb);

                    System.Windows.Media.ImageSource mapImageNormal = 
                        ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);

                    verbs.Add(new AddInCommand(addInName, datatype, dsoList, 
                        "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"),
                        mapImageNormal, 1, true, ExecuteVerb_FindInMap, false, null));
                }
            }

            // Writes the list into the caller's dataset. An unrecognised context still returns an
            // empty "Verbs" list.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
            return methodArgs;
        }


        /// <summary>
        /// Sends the verb's selected objects to the host's DataVisualizer through
        /// "SetSearchOjects". It returns true even when no verb or no objects were supplied.
        /// </summary>
        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            if (verb != null && verb.DsoList.Count > 0)
            {
                DataSet dataSet = Utilities.GenerateArgs("objects", verb.DsoList);
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", dataSet);
            }
            return true;
        }

        /// <summary>
        /// Initialize the FloorAddin.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// The shared library does the work; sender is passed through as-cast, so a non-verb sender
        /// arrives as null.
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
        /// Opens a prefilled editor for a new DOP under the selected landing; see DisplayViewer.
        /// </summary>
        private bool ExecuteVerb_NewDop(object sender, EventArgs e)
        {
            return DisplayViewer(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Runs the elevator check in Execute on the first selected landing and, if it passes, asks
        /// the server to mark the floor Secure. The method returns true whether or not the request
        /// was sent.
        /// </summary>
        private bool ExecuteVerb_SecureAction(object sender, EventArgs e)
        {
            
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                // Expects at least one selected object, since only the first one is used.
                var coredso = verb.DsoList[0];
                // Execute shows its own message box and returns false when the elevator is
                // disabled or its status fields fail the check.
                if (Execute(coredso))
                {
                    // The landing id comes from the data-service form of the object's "ObjectID"
                    // field, converted with Convert.ToInt32.
                    FloorStatusArgs args = new FloorStatusArgs(Convert.ToInt32(coredso.ToDataServiceObject()["ObjectID"]), BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Secure);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", coredso, args, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the selected landing to Normal status. Unlike Secure and Unsecure, it looks up
        /// the landing's ElevatorLite by ElevatorGUID and blocks only when neither the primary nor
        /// the backup link is Online.
        /// </summary>
        private bool FireNormalLanding(object sender, EventArgs e)
        {
             
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                CoreDSO coredso = verb.DsoList[0];
                LandingLite landing = GuiStaticLibrary.GetLiteDsoFromCoreDso(coredso) as LandingLite;
                // Resolves the elevator through the landing's ElevatorGUID, using the elevator
                // type name as the lookup key.
                ElevatorLite elev = GuiStaticLibrary.GetCoreDSO("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", landing.ElevatorGUID) as ElevatorLite;
                if (coredso != null)
                {
                    // Either link being Online is enough to continue. Otherwise the user is told
                    // the elevator is offline and the method returns false.
                    if (elev.CommunicationStatus != CommunicationStateEnum.Online && elev.BackupCommunicationStatus != CommunicationStateEnum.Online)
                    {
                        GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("EFloorAddin_Offline"),
                        ManagedResources.FindResourceString("VeldadexMessageBoxCaption"),
                        System.Windows.MessageBoxButton.OK);
                        return false;
                    }

                    // Parses "ObjectID" with the invariant culture, so the string form must be a
                    // plain integer.
                    FloorStatusArgs args = new FloorStatusArgs(int.Parse(coredso["ObjectID"].ToString(), System.Globalization.CultureInfo.InvariantCulture), FloorStatus.Normal);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", coredso, args, true);
                    return true;
                }
            }
           
            return false;

        }

        /// <summary>
        /// Checks whether a floor command may be sent for the landing. It returns true for a null
        /// landing or when the elevator cannot be found, and returns false after showing an error
        /// box when the elevator is disabled or the status check fails.
        /// </summary>
        public bool Execute(CoreDSO liteDSO)
        {
            if (liteDSO != null)
            {
                // The landing's "ElevatorObjectID" is the key used to look up the elevator record.
                var element = liteDSO["ElevatorObjectID"];
                CoreDSO SarElevator;
                // Queries by ObjectID with a parameterized filter and casts the result to CoreDSO.
                SarElevator = ClientServerConnection.Instance.FindCoreDSO("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", "ObjectID=?", new object[] { element }, true) as CoreDSO;

                if (SarElevator != null)
                {

                    // "Enabled" is compared through its string form, so only a value that prints
                    // exactly as "False" blocks here.
                    if (SarElevator["Enabled"].ToString() == "False")
                    {
                        System.Windows.Forms.MessageBox.Show(ManagedResources.FindResourceString("EServerOffline"), ManagedResources.FindResourceString("EServerCaption"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return false;
                    }
                        // Blocks only when all five status fields (primary, backup and the three
                        // server link fields) each read 0 or 1. If any one field holds another
                        // value, the check passes. For example, statuses 1, 0, 1, 1, 2 return
                        // true.
                        if (((int)SarElevator["CommunicationStatus"] == 1 ||
                             (int)SarElevator["CommunicationStatus"] == 0) &&
                            ((int)SarElevator["BackupCommunicationStatus"] == 1 ||
                            (int)SarElevator["BackupCommunicationStatus"] == 0) &&
                            ((int)SarElevator["ServerCELICommStatus"] == 1 ||
                            (int)SarElevator["ServerCELICommStatus"] == 0) &&
                            ((int)SarElevator["ServerDELICommStatus"] == 1 ||
                            (int)SarElevator["ServerDELICommStatus"] == 0) &&
                            ((int)SarElevator["ServerEELICommStatus"] == 1 ||
                            (int)SarElevator["ServerEELICommStatus"] == 0))
                        {
                            System.Windows.Forms.MessageBox.Show(ManagedResources.FindResourceString("EServerOffline"), ManagedResources.FindResourceString("EServerCaption"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            return false;
                        }
                }
            } 
            // Reached when the landing is null, the elevator was not found or both checks passed.
            return true;
        }

        /// <summary>
        /// Same flow as ExecuteVerb_SecureAction, but it requests Unsecure status and also always
        /// returns true.
        /// </summary>
        private bool ExecuteVerb_UnSecureAction(object sender, EventArgs e)
        {
             
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                var coredso = verb.DsoList[0];
                if (Execute(coredso))
                {
                    FloorStatusArgs args = new FloorStatusArgs(Convert.ToInt32(coredso.ToDataServiceObject()["ObjectID"]), BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus.Unsecure);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", coredso, args, true);
                }
            }
            return true;
        }

        /// <summary>
        /// Creates a DopLite through the type registry, copies the landing's and elevator's ids
        /// onto it and opens the host editor for it. Any exception makes it return false; the
        /// cursor is restored on every path.
        /// </summary>
        private bool DisplayViewer(AddInVerb verb, JALBERIO.Unified.Client.Framework.Contracts.IHost host)
        {
            // Saves the current override so the finally block can put it back instead of clearing
            // it.
            Cursor originalCursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The instance is created by reflection from the registered type name. If the
                // as-cast yields null, the editor is skipped but true is still returned.
                using (DopLite newPanel = TypeManager.Instance["BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.DopLite"].InvokeMember("",
                    System.Reflection.BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture) as DopLite)
                {

                    CoreDSO coredso = verb.DsoList[0];

                    if (newPanel != null)
                    {
                        // These casts require the landing fields to hold a Guid and ints. A
                        // missing or differently typed field throws, and the catch turns that into
                        // false.
                        newPanel.ElevatorGUID = (Guid)coredso["ElevatorGUID"];
                        newPanel.LandingGUID = (Guid)coredso["GUID"];
                        // DeviceGUID is given the elevator's GUID, the same value as ElevatorGUID.
                        newPanel.DeviceGUID = (Guid)coredso["ElevatorGUID"];
                        newPanel.LandingObjectID = (int)coredso["ObjectID"];
                        newPanel.ElevatorObjectID = (int)coredso["ElevatorObjectID"];
                        newPanel.LandingIndex = (int)coredso["LandingIndex"];
                        GuiStaticLibrary.DisplayEditor(host, newPanel.GetDso(), null);
                         newPanel.Dispose();
                    }
                }

                return true;
            }
            catch
            {
                // Every failure, including lookup, cast and editor errors, is reported only as
                // false.
                return false;
            }
            finally
            {
                Mouse.OverrideCursor = originalCursor;
            }
        }

        /// <summary>
        /// Deletion is left to the shared library, which is not given the host here.
        /// </summary>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        /// <summary>
        /// Removes the class-image handler that PublishEventsAndMethods registered, before the base
        /// shutdown runs.
        /// </summary>
        public override void Shutdown()
        {
            UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));
            base.Shutdown();
        }

        /// <summary>
        /// Standard dispose pattern. Disposing shuts the add-in down, so Shutdown runs here as well
        /// as when the host calls it.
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

        /// <summary>
        /// A CoreDSO gets a state-aware image source. Any other object, including null, gets null.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
            {
                return null;
            }
            return new FloorAddin.ClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// Type-based requests get a source with no data object, which shows the default icon
        /// state.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new FloorAddin.ClassImageSource();
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new FloorAddin.ClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new FloorAddin.ClassImageSource();
        }

        /// <summary>
        /// Per-object state icon. The four keys below are the base landing icon followed by the
        /// Normal, Secured and UnSecured override icons, with description keys in the same order.
        /// </summary>
        public class ClassImage : StateImageBase
        {
            public ClassImage()
            {
                // Index 0 is the standard icon, and indexes 1 to 3 match the values of the key
                // enum below.
                StateImageKeys = new string[] { "4612-ElevatorLanding", //MAIN_COLOR 
											"4612-ElevatorLanding-OverrideNormal", //FLOOR_STATUS_NORMAL
											"4612-ElevatorLanding-OverrideSecured",
											"4612-ElevatorLanding-OverrideUnSecured"
                                            };
                StateImageDescriptionKeys = new string[] {
											"ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
											FloorStatus.Normal.ToString(),
											FloorStatus.Secure.ToString(),
											FloorStatus.Unsecure.ToString()};
            }

            /// <summary>
            /// Enum values 1, 2 and 3 line up with positions 1 to 3 of the key arrays.
            /// </summary>
            enum key : int
            {
                FLOOR_STATUS_NORMAL = 1,
                FLOOR_STATUS_SECURE,
                FLOOR_STATUS_UNSECURE,
            }

            /// <summary>
            /// Picks the icon index from the landing's current FloorStatus. A non-landing object
            /// resets it to 0, and a null data object leaves it unchanged.
            /// </summary>
            public override void LoadCustomImage()
            {
                if (_dataObject != null)
                {
                    LandingLite landing = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as LandingLite;
                    if (landing != null)
                    {
                        // A FloorStatus value other than these three leaves _currentKey as it was.
                        if (landing.FloorStatus == BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.FloorStatus.Normal) _currentKey = (int)key.FLOOR_STATUS_NORMAL;
                        else if (landing.FloorStatus == BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.FloorStatus.Secure) _currentKey = (int)key.FLOOR_STATUS_SECURE;
                        else if (landing.FloorStatus == BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.FloorStatus.Unsecure) _currentKey = (int)key.FLOOR_STATUS_UNSECURE;
                    }
                    else
                    {
                        // Objects that are not landings fall back to the standard icon at index 0.
                        _currentKey = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Image-source counterpart of ClassImage. It carries the same keys and the same
        /// status-to-index rule, and names ClassImage as its image class.
        /// </summary>
        public class ClassImageSource : StateImageSourceBase
        {
            /// <summary>
            /// Chains to the data-object constructor with null, which is the form used for
            /// type-based and default requests.
            /// </summary>
            public ClassImageSource()
                : this(null)
            {

            }

            /// <summary>
            /// Description keys follow the same order as StateImageKeys, so each index names its
            /// icon.
            /// </summary>
            public ClassImageSource(CoreDSO dataObject)
                : base(dataObject)
            {
                StateImageDescriptionKeys = new string[] {
											"ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
											FloorStatus.Normal.ToString(),
											FloorStatus.Secure.ToString(),
											FloorStatus.Unsecure.ToString()};
            }

            /// <summary>
            /// Full name of the image class paired with this source.
            /// </summary>
            protected override string ClassImageTypeName
            {
                get
                {
                    return typeof(FloorAddin.ClassImage).FullName;
                }
            }

            /// <summary>
            /// A new array is returned on each read, in the same order as ClassImage's keys.
            /// </summary>
            public override string[] StateImageKeys
            {
                get
                {
                    return new string[] { "4612-ElevatorLanding", //MAIN_COLOR 
											"4612-ElevatorLanding-OverrideNormal", //FLOOR_STATUS_NORMAL
											"4612-ElevatorLanding-OverrideSecured",
											"4612-ElevatorLanding-OverrideUnSecured"
                                            };
                }
            }

            /// <summary>
            /// Same index mapping as ClassImage.key: 1 Normal, 2 Secure, 3 Unsecure.
            /// </summary>
            enum key : int
            {
                FLOOR_STATUS_NORMAL = 1,
                FLOOR_STATUS_SECURE,
                FLOOR_STATUS_UNSECURE,
            }

            /// <summary>
            /// Same selection as ClassImage.LoadCustomImage, applied to CurrentKey: an unmatched
            /// status leaves it unchanged, and a non-landing object sets it to 0.
            /// </summary>
            public override void LoadCustomImage()
            {
                if (DataObject != null)
                {
                    LandingLite landing = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as LandingLite;
                    if (landing != null)
                    {
                        if (landing.FloorStatus == BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.FloorStatus.Normal) CurrentKey = (int)key.FLOOR_STATUS_NORMAL;
                        else if (landing.FloorStatus == BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.FloorStatus.Secure) CurrentKey = (int)key.FLOOR_STATUS_SECURE;
                        else if (landing.FloorStatus == BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects.Definitions.FloorStatus.Unsecure) CurrentKey = (int)key.FLOOR_STATUS_UNSECURE;
                    }
                    else
                    {
                        CurrentKey = 0;
                    }
                }
            }
        }
         
        /// <summary>
        /// WPF context menu built from the host's verbs for the selected objects. Initialize must
        /// run before Startup, since Startup uses the stored services and id.
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            public ReceiverContextMenu()
            {
            }

            /// <summary>
            /// Set in Initialize and used by Startup to unload this instance.
            /// </summary>
            private IAppServices _appServices;

            #region ISystemClient Members

            /// <summary>
            /// Finds the add-in that owns the requested Datatype (FloorAddin when there is none),
            /// fetches its context-menu verbs and adds one menu item per verb. Client-action verbs
            /// are gathered into a single submenu.
            /// </summary>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                InstanceId = uniqueInstance;
                _appServices = appServices;

                string addInName = "FloorAddin";

                // An absent or empty Datatype keeps "FloorAddin" as the add-in name.
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    string type = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                    if (!string.IsNullOrEmpty(type))
                    {
                        addInName = GuiStaticLibrary.GetAddInFromType(type, appServices);
                    }
                }

                // Items follow the order of this list, so the separator logic below assumes it is
                // sorted by GroupNumber.
                List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);

                // The client-action submenu is created only when the first such verb appears.
                MenuItem externalMenu = null;
                int currentVerbGroupNumber = 0;
                int index = 0;
                foreach (AddInVerb verb in verbs)
                {
                    // Adds a separator whenever the group number rises. Starting from 0, group-0
                    // verbs get none, and the first verb of group 1, 2 or 21 gets one.
                    if (verb.GroupNumber > currentVerbGroupNumber)
                    {
                        Items.Add(new Separator());
                        currentVerbGroupNumber = verb.GroupNumber;
                    }

                    MenuItem currentMenuItem = new MenuItem()
                    {
                        Header = verb.DisplayName,
                        Icon = verb.Icon,
                        IsEnabled = verb.CanExecute(appServices)
                    };
                    // Clicking runs the verb's own Execute, and the verb is stored in Tag for
                    // later lookups.
                    currentMenuItem.Click += verb.Execute;
                    currentMenuItem.Tag = verb;
                    // The automation id combines the verb name with its position among all verbs,
                    // so the second verb gets suffix ".1" even if it went into the submenu.
                    System.Windows.Automation.AutomationProperties.SetAutomationId(currentMenuItem, "Core.Event.ReceiverContextMenu." +
                        verb.CoreVerbFullName + "." + index.ToString(CultureInfo.InvariantCulture));

                    // Verbs named "DenyExecuteClientAction" are moved into the submenu, matched
                    // case-insensitively.
                    if (string.Compare(verb.CoreVerbFullName,
                        "DenyExecuteClientAction",
                        StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (externalMenu == null)
                        {
                            externalMenu = new MenuItem();
                            externalMenu.Header = ManagedResources.FindResourceString("ClientActions");
                            System.Windows.Controls.Image clientActionImage = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            externalMenu.Icon = clientActionImage;
                        }
                        externalMenu.Items.Add(currentMenuItem);
                    }
                    else
                    {
                        Items.Add(currentMenuItem);
                    }

                    index++;
                }

                // The submenu is appended after all other items, so client actions always come
                // last.
                if (externalMenu != null)
                {
                    Items.Add(externalMenu);
                }
            }

            /// <summary>
            /// Nothing to release; the menu items hold the verbs themselves.
            /// </summary>
            public void Shutdown()
            {
            }

            /// <summary>
            /// Asks the host to unload this instance by its id. Initialize must already have set
            /// _appServices and InstanceId.
            /// </summary>
            public void Startup()
            {
                _appServices.UnloadAddIn(InstanceId);
            }

            /// <summary>
            /// Set only in Initialize, from the unique instance id the host passes in.
            /// </summary>
            public string InstanceId { get; private set; }

            #endregion
        }
    }
}
