/*
 * Exposes the elevator-system object type to the host client. The add-in publishes callable
 * methods for verb lookup, health information and journal-to-alert mapping, and describes itself
 * and its UI classes through DataSet tables. All calls exchange DataSet argument bags: values are
 * read with Utilities.GetArgValue and written with GenerateArgs or SetArgValue.
 * PublishEventsAndMethods registers each handler under an owner name so the host can later call it
 * by that name. Verb handlers get the AddInVerb as sender and mostly act on the first object in
 * its DsoList. A static communication-state dictionary is built lazily and shared by every
 * instance of the add-in.
 */
namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    using TORLEVO.Enterprise.Client.Core.Misc;
    using TORLEVO.Enterprise.Client.Core.Misc.HealthMonitoring;
    using TORLEVO.Enterprise.Client.Core.Objects;
    using TORLEVO.Enterprise.Client.Framework;
    using TORLEVO.Enterprise.Client.Framework.AddIn;
    using TORLEVO.Enterprise.Client.Framework.Contracts;
    using TORLEVO.Enterprise.Client.Framework.Interfaces;
    using TORLEVO.Enterprise.Client.Framework.Utilities;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.AddIn;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using BRAVEBEX.Enterprise.Elevator.TK.FloorAddin;
    using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
    using ManagedResources = TORLEVO.Enterprise.Client.Framework.ManagedResources;
    using BRAVEBEX.Enterprise.Elevator.TK.RegisterCallAddin;
    using BRAVEBEX.Enterprise.Elevator.TK.UserTypeAddin;
    using BRAVEBEX.Enterprise.Elevator.TK.CLMAddin;
    using Utilities = TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities;

    /// <summary>
    /// The BelreRen elevator system add-in.
    /// </summary>
    [AddIn("TKElevatorAddin")]
    public class TKElevatorAddin : AddInBase, IDisposable
    {
        // Multi-instance supported
        private const string TKAddin = "TKElevatorAddin";

        /// <summary>
        /// Object type this add-in serves. GetVerbs uses it as the default Datatype, and it fills
        /// the type columns in UITypeNames and AddInInfo.
        /// </summary>
        private Type _liteObjectType = typeof(BelreRenESLite);

        /// <summary>
        /// Static cache of health state info, keyed by the integer value of CommunicationStateEnum.
        /// GetOnlineStatusInfo builds it on first use, and every add-in instance reuses that one
        /// dictionary afterwards.
        /// </summary>
        private static Dictionary<int, StateInfo> _onlineStateDictionary;

        #region Health monitoring related
        /// <summary>
        /// Get the health information.
        /// </summary>
        /// <param name="methodArgs">The method input arguments.</param>
        /// <returns> The health information. </returns>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // Retrieve the elevator system data object from the input data set
            CoreDSO errorHandlingSCU = Utilities.GetArgValue(methodArgs, "DataObject", default(CoreDSO));
            // Without a DataObject argument, the reply carries a null HealthInfo rather than
            // failing.
            if (errorHandlingSCU == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }
            
            // The as-cast yields null when the lite wrapper of the core object is not an elevator
            // system, and that case also returns a null HealthInfo.
            BelreRenESLite errorHandlingServer = GuiStaticLibrary.GetLiteDsoFromCoreDso(errorHandlingSCU) as BelreRenESLite;
            if (errorHandlingServer == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // The result is assembled from two helper lists: device properties first, then status
            // properties.
            HealthInfo healthInfo = new HealthInfo();
            // For a valid object the result always includes the name property.
            IEnumerable<DeviceInfoProperty> deviceInfo = GetDeviceInfo(errorHandlingServer);
            if (deviceInfo != null)
            {
                healthInfo.DeviceInfo.AddRange(deviceInfo);
            }
            
            IEnumerable<StatusInfoProperty> statusInfo = GetStatusInfo(errorHandlingServer);
            if (statusInfo != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfo);
            }
            
            // The key "HealthInfo" matches the out parameter name declared for GetHealthInfo in
            // PublishEventsAndMethods.
            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// Builds a single device property: the object's name, labelled with a resource string
        /// looked up for the current display language.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(BelreRenESLite serverLite)
        {
            List<DeviceInfoProperty> deviceInfo = new List<DeviceInfoProperty>();
            deviceInfo.Add(new DeviceInfoProperty
            {
                PropertyName = "Name",
                DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"),
                PropertyValue = serverLite.Name
            });

            return deviceInfo;
        }

        /// <summary>
        /// The returned list holds at most one entry, the communication status, and is never null.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(BelreRenESLite serverLite)
        {
            List<StatusInfoProperty> statusInfo = new List<StatusInfoProperty>();
            StatusInfoProperty onlineStatusInfo = GetOnlineStatusInfo(serverLite);
            if (onlineStatusInfo != null)
            {
                statusInfo.Add(onlineStatusInfo);
            }

            return statusInfo;
        }

        /// <summary>
        /// States lists every known communication state so the monitor can show all possibilities,
        /// and CurrentState marks the one the object reports now.
        /// </summary>
        private static StatusInfoProperty GetOnlineStatusInfo(BelreRenESLite serverLite)
        {
            StatusInfoProperty onlineStatusInfo = new StatusInfoProperty
            {
                Name = "CommunicationStatus",
                DisplayName = ManagedResources.FindResourceString("TKElevatorSystemAddin_CommunicationStatus"),
                Type = typeof(CommunicationStateEnum)
            };

            // The first call fills the shared cache and later calls reuse it.
            if (_onlineStateDictionary == null)
            {
                // The cache holds exactly three keys: Online, SomeOffline and Offline, each mapped
                // to the state info supplied by HealthMonitoringHelper.
                _onlineStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)CommunicationStateEnum.Online, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Online) },
                    { (int)CommunicationStateEnum.SomeOffline, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.SomeOffline) },
                    { (int)CommunicationStateEnum.Offline, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Offline) }
                };
            }

            onlineStatusInfo.States = _onlineStateDictionary;

            // Example: a status of SomeOffline gives key (int)SomeOffline, which is present, so
            // CurrentState gets that entry. A status value outside the three cached keys leaves
            // CurrentState unset.
            if (_onlineStateDictionary != null && _onlineStateDictionary.ContainsKey((int)serverLite.CommunicationStatus))
            {
                onlineStatusInfo.CurrentState = _onlineStateDictionary[(int)serverLite.CommunicationStatus];
            }

            return onlineStatusInfo;
        }
        #endregion

        #region Journal to alert mapping

        /// <summary>
        /// Get the Journal to alert mapping.
        /// </summary>
        /// <param name="methodArgs">The method arguments.</param>
        /// <returns> The method arguments. </returns>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // Declares that the alerts described here come from elevator-system lite objects.
            Type[] alertSourceType = { typeof(BelreRenESLite) };
            // Maps a journal message type name to enum descriptions, so journal entries of that
            // type can be shown as alerts on communication state.
            Dictionary<string, EnumInfo[]> journalToAlertMap = new Dictionary<string, EnumInfo[]>();
            journalToAlertMap.Add(
                "BRAVEBEX.Enterprise.Victor.JournalHelper.JournalElevatorMessage",
                new EnumInfo[]
                {
                    new EnumInfo()
                    {
                        // EnumValueNames and TranslatedEnumValueNames pair up by index. For
                        // example, index 0 holds "Offline" and its translated text. Both arrays
                        // must therefore keep the same order: Offline, SomeOffline, Online.
                        EnumType = typeof(CommunicationStateEnum),
                        EnumValueNames = new string[] 
                        {
                            CommunicationStateEnum.Offline.ToString(),
                            CommunicationStateEnum.SomeOffline.ToString(),
                            CommunicationStateEnum.Online.ToString()
                        },
                        TranslatedEnumValueNames = new string[] 
                        {
                            ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.Offline.ToString()),
                            ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.SomeOffline.ToString()),
                            ManagedResources.GetTranslatedEnumValue(typeof(CommunicationStateEnum), CommunicationStateEnum.Online.ToString())
                        }
                    }
                });

            // Both results are written into the caller's own argument set, which is then returned.
            // The names must match the out parameters declared at publication.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", alertSourceType);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", journalToAlertMap);
            return methodArgs;
        }
        #endregion

        /// <summary>
        /// Publish events and methods that the add-in supports.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Each row in the publication's Methods table gives the owner name, method name,
            // parameter directions, parameter types, parameter names and a description. The using
            // block disposes the set once it has been published.
            using (DataSet pub = Utilities.CreatePublication(this.InstanceId))
            {
                DataTable methodTable = pub.Tables["Methods"];
                DataRowCollection rows = methodTable.Rows;
                    
                // The five comma-separated entries in each of the direction, type and name strings
                // line up position by position: Context, Datatype, Instance and ExecuteVerb are
                // inputs, and Verbs is the output.
                rows.Add(
                    TKAddin,
                    "GetVerbs",
                    "in,in,in,in,out",
                    "string,string,CoreDSO,string,List<AddinVerb>",
                    "Context,Datatype,Instance,ExecuteVerb,Verbs",
                    "Retrieve this addins list of supported verbs.");
                // The handler is registered under the same owner and method name as its row, so
                // the host can route calls to GetVerbs.
                this.RegisterMethodHandler(TKAddin, "GetVerbs", GetVerbs);

                // GetHealthInfo is owned by the lite type's full name rather than the add-in name.
                // The host can therefore request health information by object type.
                rows.Add(
                    typeof(BelreRenESLite).FullName,
                    "GetHealthInfo",
                    "in, out",
                    "CoreDSO, HealthInfo",
                    "DataObject, HealthInfo",
                    "Retrieve the BelreRen Elevator System health information");
                this.RegisterMethodHandler(typeof(BelreRenESLite).FullName, "GetHealthInfo", GetHealthInfo);

                //Journal to alert map.
                rows.Add(
                    TKAddin,
                    "GetJournalToAlertMaps",
                    "out,out",
                    "Type[],Dictionary<string, EnumInfo[]>[]",
                    "AlertSourceType,JournalToAlertMap",
                    "get the datatypes and the Alert Messages that it supports");
                // Registered under the add-in name, like GetVerbs.
                this.RegisterMethodHandler(TKAddin, "GetJournalToAlertMaps", GetJournalToAlertMaps);

                // Publishing runs only after every row and handler is in place.
                this.PublishEventsAndMethods(this.InstanceId, pub);
            }
        }

        /// <summary>
        /// Gets the list of UI types that have registered verbs and
        /// will need associated types to be loaded.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // Each row maps an object type and a UI verb to the assembly path and class that
                // implement it. GenerateArgs creates the table and its first row, the Edit verb,
                // and the remaining rows are appended to that same table.
                DataSet verbList = Utilities.GenerateArgs(
                    "Type", _liteObjectType.FullName,
                    "Verb", "Edit",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Edit).FullName);

                DataTable ds = verbList.Tables[0];
                // For a non-generic type, ToString gives the same text as FullName, so this row
                // uses the same type key as the FullName rows.
                Utilities.AddRowToTable(
                    ref ds,
                    "Type", _liteObjectType.ToString(),
                    "Verb", "Toolbar",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(RibbonBarElements).FullName);
                Utilities.AddRowToTable(
                    ref ds,
                    "Type", typeof(BelreRenESLite).ToString(),
                    "Verb", "ClassImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(ClassImage).FullName);
                // The context-menu class is located through the assembly that contains
                // ReceiverContextMenu, not through the executing assembly.
                Utilities.AddRowToTable(
                    ref ds,
                    "Type", _liteObjectType.FullName,
                    "Verb", "ContextMenu",
                    "Assembly", Assembly.GetAssembly(typeof(ReceiverContextMenu)).Location,
                    "Class", typeof(ReceiverContextMenu).FullName);

                // Supplies the class that draws the health image for elevator-system objects.
                Utilities.AddRowToTable(
                    ref ds,
                    "Type", typeof(BelreRenESLite).FullName,
                    "Verb", "HealthImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(ServerHealthImage).FullName);

                return verbList;
            }
        }
        
        /// <summary>
        /// Gets the addin information.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // The display name is fetched before the data set is created, so a failed lookup
                // leaves nothing to dispose.
                string displayName = ManagedResources.FindResourceString("TKElevatorSystemAddin_Header");

                // An invariant locale keeps the table's formatting independent of the user's
                // culture.
                DataSet ds = new DataSet("AddInInfo") { Locale = CultureInfo.InvariantCulture };
                // On success the caller takes ownership of the set. On any failure it is disposed
                // here and the exception is rethrown.
                try
                {
                    // Adding the instance id to the table name gives each add-in instance its own
                    // table name.
                    string tableName = "TK" + this.InstanceId;
                    // The flags declare a GUI add-in that can run several instances, can be
                    // unloaded and provides verbs. The role lists name the types, tab, group and
                    // icon used for role permissions.
                    DataTable dataTable = Utilities.GenerateTable(
                        tableName,
                        "AddInName", TKAddin,
                        "AddInInstance", this.InstanceId,
                        "DisplayName", displayName,
                        "TypeList", new[] { this._liteObjectType },
                        "MultiInstance", true,
                        "Unloadable", true,
                        "IsHost", false,
                        "IsGUI", true,
                        "GUIPosition", string.Empty,
                        "HasVerbs", true,
                        "RoleBaseTypeList", new[] { this._liteObjectType, typeof(BelreRenESLite) }, 
                        "RoleTabTypeList", new[] { "LORMETROSystemAddin_Setup" },
                        "RoleGroupTypeList", new[] { "LORMETROSystemAddin_Group" },
                        "RoleIconTypeList", new[] { "4605-Elevator" });

                    ds.Tables.Add(dataTable);
                    return ds;
                }
                catch (Exception)
                {
                    ds.Dispose();
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Permission names for the child-object creation verbs. GetVerbs passes them in the same
        /// slot where the add-in's own verbs pass Deny permission names.
        /// </summary>
        public static readonly string DenyNewLanding = "TKFloorAddin.NewLanding";
        public static readonly string DenyNewClearanceLanding = "TKClearanceLandingMatrixAddin.NewClearanceLanding";
        public static readonly string DenyNewRegisterCall = "TkRegisterCallAddin.NewRegistercall";
        public static readonly string DenyNewUserType = "TkUserTypeAddin.NewUserType";
        /// <summary>
        /// Gets called by the container to determine which buttons appear for a given object.
        /// </summary>
        /// <param name="methodArgs">Passed in arguments -- [ExecuteVerb, Datatype, Context and Instance]</param>
        /// <returns>The method arguments.</returns>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            string addinName = TKAddin;
            // With no Datatype argument, verbs are built for this add-in's lite type. With no
            // Context argument, the Toolbox context is assumed.
            string dsoTypeName = Utilities.GetArgValue(methodArgs, "Datatype", this._liteObjectType.FullName);
            string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.Toolbox.ToString());
            // Enum.Parse is case-sensitive and throws ArgumentException when the text is not a
            // VerbContext name.
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);

            object o = null;
            // A missing Instance argument, or one that is not a CoreDSO array, leaves dsoList
            // null. The verbs still get built, carrying a null object list.
            CoreDSO[] dsoList = Utilities.GetArgValue(methodArgs, "Instance", o) as CoreDSO[];

            List<AddInVerb> lstVerbs = new List<AddInVerb>();
            // Toolbox and Search get ten verbs without images or handlers: the four create, read,
            // update and delete permissions, four child-object creation verbs, and the map and
            // journal lookups.
            if (verbContext == VerbContext.Toolbox || verbContext == VerbContext.Search)
            {
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                // Child verbs name the child add-in and the child lite type instead of this
                // add-in, so each is tied to the type it would create.
                lstVerbs.Add(new AddInVerb(typeof(TKFloorAddin).FullName, typeof(BelreRenESFloorLite).FullName, dsoList, DenyNewLanding, ManagedResources.FindResourceString("TKElevatorSystemAddin_TKLanding"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(typeof(TKCLMAddin).FullName, typeof(BelreRenESClearanceLandingMatrixLite).FullName, dsoList, DenyNewClearanceLanding, ManagedResources.FindResourceString("TKElevatorSystemAddin_TKClearanceLandingMatrix"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(typeof(TkUserTypeAddin).FullName, typeof(DRATENEXElevatorDirectCallLite).FullName, dsoList, DenyNewUserType, ManagedResources.FindResourceString("TKUserTypeAddin_TabDisplayName"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(typeof(TkRegisterCallAddin).FullName, typeof(DRATENEXRegisterCallObjectLite).FullName, dsoList, DenyNewRegisterCall, ManagedResources.FindResourceString("TKRegisterCallAddin_TabDisplayName"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
            }
            else if (verbContext == VerbContext.ContextMenu)
            {
                // The context menu offers New and ShowAll. Each icon's height and width are both
                // set to the small icon size so it renders square at that size.
                var img = ManagedResources.FindResourceImage("4605-Elevator-NewAdd", GuiStaticLibrary.SmallIconSize);
                img.Height = img.Width = GuiStaticLibrary.SmallIconSize;
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), img, 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_New)));

                var imgShowAll = ManagedResources.FindResourceImage("4605-Elevator-ShowAll", GuiStaticLibrary.SmallIconSize);
                imgShowAll.Height = imgShowAll.Width = GuiStaticLibrary.SmallIconSize;
                // ShowAll is checked against the read permission, while New is checked against
                // create.
                var v = new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imgShowAll, 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_ShowAll));
                lstVerbs.Add(v);                    
            }
            else if (verbContext == VerbContext.Details)
            {
                // Details gets Edit, Delete and four child-creation verbs, each wired to a
                // handler. The user-type and register-call verbs share one icon.
                var imgEdit = ManagedResources.FindResourceImage("4605-Elevator-Edit", GuiStaticLibrary.SmallIconSize);
                var imgDelete = ManagedResources.FindResourceImage("4605-Elevator-Delete", GuiStaticLibrary.SmallIconSize);
                var imgLanding = ManagedResources.FindResourceImage("4612-ElevatorLanding", GuiStaticLibrary.SmallIconSize);
                var imgClearanceLanding = ManagedResources.FindResourceImage("4615-ElevatorClearanceLandingMatrix", GuiStaticLibrary.SmallIconSize);
                var imgUserType = ManagedResources.FindResourceImage("4607-ElevatorDirectAccess", GuiStaticLibrary.SmallIconSize);
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imgEdit, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_Edit)));
                lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imgDelete, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_Delete)));
                lstVerbs.Add(new AddInVerb(typeof(TKFloorAddin).FullName, typeof(BelreRenESFloorLite).FullName, dsoList, DenyNewLanding, ManagedResources.FindResourceString("TKElevatorSystemAddin_TKLanding"), imgLanding, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_NewLanding)));
                lstVerbs.Add(new AddInVerb(typeof(TKCLMAddin).FullName, typeof(BelreRenESClearanceLandingMatrixLite).FullName, dsoList, DenyNewClearanceLanding, ManagedResources.FindResourceString("TKElevatorSystemAddin_TKClearanceLandingMatrix"), imgClearanceLanding, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_ClearanceLanding)));
                lstVerbs.Add(new AddInVerb(typeof(TkUserTypeAddin).FullName, typeof(DRATENEXElevatorDirectCallLite).FullName, dsoList, DenyNewUserType, ManagedResources.FindResourceString("TKUserTypeAddin_TabDisplayName"), imgUserType, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_UserType)));
                lstVerbs.Add(new AddInVerb(typeof(TkRegisterCallAddin).FullName, typeof(DRATENEXRegisterCallObjectLite).FullName, dsoList, DenyNewRegisterCall, ManagedResources.FindResourceString("TKRegisterCallAddin_TabDisplayName"), imgUserType, 0, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_RegisterCall)));

                // Find in journal and find in map are offered only for exactly one selected
                // object. A null list, an empty list or a multiple selection omits both.
                if (dsoList != null && dsoList.Length == 1)
                {
                    var v = new AddInVerb(addinName, dsoTypeName, dsoList, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), ManagedResources.FindResourceImage("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize), 2, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_FindInJournal));
                    lstVerbs.Add(v);

                    var img = ManagedResources.FindResourceImage("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    lstVerbs.Add(new AddInVerb(addinName, dsoTypeName, dsoList, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), img, 1, true, new AddInVerb.ExecuteEventHandler(ExecuteVerb_FindInMap)));
                }
            }
            
            // Verbs is written back into the caller's argument set. A context other than the three
            // handled above yields an empty list.
            Utilities.SetArgValue(ref methodArgs, "Verbs", lstVerbs);
            return methodArgs;
        }

        /// <summary>
        /// Creates a new clearance landing matrix tied to the selected elevator system and opens it
        /// in the editor. No catch block is present, so exceptions reach the caller, but the
        /// finally block still restores the cursor.
        /// </summary>
        private Boolean ExecuteVerb_ClearanceLanding(object sender, EventArgs e)
        {
            AddInVerb av = sender as AddInVerb;
            // The cursor in effect now is saved so the finally block can put it back after the
            // wait cursor.
            Cursor cur = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // TypeManager returns the registered Type, and InvokeMember with CreateInstance
                // runs its parameterless constructor. The using block disposes the instance after
                // the editor call returns.
                using (BelreRenESClearanceLandingMatrixLite server = TypeManager.Instance[typeof(BelreRenESClearanceLandingMatrixLite).FullName].InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null, CultureInfo.InvariantCulture) as BelreRenESClearanceLandingMatrixLite)
                {
                    // The parent is the first object in the verb's list. Its ObjectID and GUID are
                    // cast directly, which throws InvalidCastException if they hold other types.
                    CoreDSO errorHandlingSCU = av.DsoList[0] as CoreDSO;
                    server.ElevatorObjectID = (int)errorHandlingSCU["ObjectID"];
                    server.ElevatorGUID = (Guid)errorHandlingSCU["GUID"];
                    if (server != null)
                    {
                        GuiStaticLibrary.DisplayEditor(base.HostSystem, server.GetDso());
                    }
                }
                return true;
            }
            finally
            {
                Mouse.OverrideCursor = cur;
            }
        }

        /// <summary>
        /// Only one direct-call object may exist per elevator system. The handler first queries for
        /// existing ones linked to the selected object's ObjectID and opens the editor only when
        /// none is found.
        /// </summary>
        private Boolean ExecuteVerb_UserType(object sender, EventArgs e)
        {
            AddInVerb av = sender as AddInVerb;
            CoreDSO errorHandlingSCU = av.DsoList[0] as CoreDSO;
            int errorSourceObject = (int)errorHandlingSCU["ObjectID"];
            object[] arguments = {errorSourceObject};
            // The ? placeholder in the where clause is bound to the first value in Arguments. A
            // page size of Int32.MaxValue on page 1 returns every match in a single page.
            var c = new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(DRATENEXElevatorDirectCallLite)),
                WhereClause = "ElevatorObjectID = ?",
                Arguments = arguments,
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Thick
            };

            // A null result or a non-matching collection type counts as no existing object.
            var collection = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObservableCollection(c, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
            if (collection != null && collection.Count>=1)
            {
                // When a match exists, the user is told and false is returned, so no editor opens.
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DrateNexAddinUserTypeExist"));
                return false;
            }
            return DisplayRcgifViewer(sender as AddInVerb, base.HostSystem);
        }

        /// <summary>
        /// Applies the same one-per-elevator rule as ExecuteVerb_UserType, this time to
        /// register-call objects, with its own message key.
        /// </summary>
        private Boolean ExecuteVerb_RegisterCall(object sender, EventArgs e)
        {
            AddInVerb av = sender as AddInVerb;
            CoreDSO errorHandlingSCU = av.DsoList[0] as CoreDSO;
            int errorSourceObject = (int)errorHandlingSCU["ObjectID"];
            object[] arguments = { errorSourceObject };
            var c = new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(DRATENEXRegisterCallObjectLite)),
                WhereClause = "ElevatorObjectID = ?",
                Arguments = arguments,
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Thick
            };

            var collection = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObservableCollection(c, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
            if (collection != null && collection.Count >= 1)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("DrateNexAddinRegisterCallExist"));
                return false;
            }
            return DisplayRegisterCallgifViewer(sender as AddInVerb, base.HostSystem);
        }

        /// <summary>
        /// Show the user type editor
        /// </summary>
        /// <param name="verb">The AddIn Verb.</param>
        /// <param name="host">The host.</param>
        private Boolean DisplayRcgifViewer(AddInVerb verb, IHost host)
        {
                // The wait cursor shows while the object is created and the editor opens. The
                // finally block restores the previous cursor on every path.
                Cursor cur = Mouse.OverrideCursor;
                try
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    // A null creation result skips the editor but still returns true.
                    using (DRATENEXElevatorDirectCallLite server = TypeManager.Instance[typeof(DRATENEXElevatorDirectCallLite).FullName].InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null, CultureInfo.InvariantCulture) as DRATENEXElevatorDirectCallLite)
                    {
                        CoreDSO errorHandlingSCU = verb.DsoList[0] as CoreDSO;
                        if (server != null)
                        {
                            // Both ElevatorGUID and DeviceGUID receive the parent's GUID, and
                            // ElevatorObjectID links the new object to the parent's ObjectID.
                            server.ElevatorGUID = (Guid)errorHandlingSCU["GUID"];
                            server.ElevatorObjectID = (int)errorHandlingSCU["ObjectID"];
                            server.DeviceGUID = (Guid)errorHandlingSCU["GUID"] ;
                            GuiStaticLibrary.DisplayEditor(host, server.GetDso());
                            server.Dispose();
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
                    Mouse.OverrideCursor = cur;
                }
        }

        /// <summary>
        /// Creates a register-call object linked to the selected elevator system and opens it in
        /// the editor. It follows the same steps and error handling as DisplayRcgifViewer.
        /// </summary>
        private Boolean DisplayRegisterCallgifViewer(AddInVerb verb, IHost host)
        {
            Cursor cur = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (DRATENEXRegisterCallObjectLite server = TypeManager.Instance[typeof(DRATENEXRegisterCallObjectLite).FullName].InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null, CultureInfo.InvariantCulture) as DRATENEXRegisterCallObjectLite)
                {
                    CoreDSO errorHandlingSCU = verb.DsoList[0] as CoreDSO;
                    if (server != null)
                    {
                        // The parent's GUID fills both ElevatorGUID and DeviceGUID.
                        server.ElevatorGUID = (Guid)errorHandlingSCU["GUID"];
                        server.ElevatorObjectID = (int)errorHandlingSCU["ObjectID"];
                        server.DeviceGUID = (Guid)errorHandlingSCU["GUID"];
                        GuiStaticLibrary.DisplayEditor(host, server.GetDso());
                        server.Dispose();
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
                Mouse.OverrideCursor = cur;
            }
}
        /// <summary>
        /// Hands the selected objects to the host's DataVisualizer so the journal view can search
        /// for them. The handler returns true even when the list is empty or the sender is not a
        /// verb.
        /// </summary>
        private Boolean ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            AddInVerb av = sender as AddInVerb;
            if (av != null && av.DsoList.Count > 0)
            {
                var args = Utilities.GenerateArgs("objects", av.DsoList);
                // The method name SetSearchOjects is passed as spelled, and the receiving method
                // must use the same spelling.
                base.InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);                
            }

            return true;
        }

        /// <summary>
        /// Invoked after the host add-in is fully loaded.
        /// </summary>
        public override void Startup()
        {
            // No add-in-specific startup work is done beyond the base behaviour.
            base.Startup();
        }

        /// <summary>
        /// The find in map verb for the elevator system
        /// </summary>
        private Boolean ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            // The shared library handles map lookup for the verb's objects.
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, base.HostSystem);
        }

        /// <summary>
        /// Shows all the objects of elevator system type.
        /// </summary>
        private Boolean ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            // Delegates to the shared library to list all objects of the verb's type.
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, base.HostSystem);
        }

        /// <summary>
        /// Shows the new object viewer.
        /// </summary>
        private Boolean ExecuteVerb_New(object sender, EventArgs e)
        {
            // Delegates to the shared library to open a blank editor for the verb's type.
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, base.HostSystem);
        }

        /// <summary>
        /// Shows the edit view of the elevator system object.
        /// </summary>
        private Boolean ExecuteVerb_Edit(object sender, EventArgs e)
        {
            // Delegates editing of the verb's objects to the shared library, passing the host
            // system.
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, base.HostSystem);
        }

        /// <summary>
        /// Show the landing editor
        /// </summary>
        /// <param name="verb">The AddIn Verb.</param>
        private Boolean DisplayViewer(AddInVerb verb)
        {
            // Same creation pattern as the clearance landing handler, with no catch block, so
            // exceptions propagate after the cursor is restored.
            Cursor cur = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (BelreRenESFloorLite server = TypeManager.Instance[typeof(BelreRenESFloorLite).FullName].InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, null, CultureInfo.InvariantCulture) as BelreRenESFloorLite)
                {
                    CoreDSO errorHandlingSCU = verb.DsoList[0] as CoreDSO;
                    // The new landing is linked to the parent through its ObjectID and GUID.
                    // DeviceGUID also takes the parent GUID, and LandingIndex starts at 0.
                    server.ElevatorObjectID = (int)errorHandlingSCU["ObjectID"];
                    server.ElevatorGUID = (Guid)errorHandlingSCU["GUID"];
                    server.DeviceGUID = (Guid)errorHandlingSCU["GUID"];                    
                    server.LandingIndex = 0;
                    if (server != null)
                    {
                        GuiStaticLibrary.DisplayEditor(base.HostSystem, server.GetDso());
                    }
                }
                return true;
            }
            finally
            {
                Mouse.OverrideCursor = cur;
            }
        }

        /// <summary>
        /// Handles requests to delete existing elevator systems.
        /// </summary>
        private Boolean ExecuteVerb_Delete(object sender, EventArgs e)
        {
            // Unlike the other shared-library calls, delete is given only the verb, without the
            // host system.
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        /// <summary>
        /// Handles requests for a new landing.
        /// </summary>
        private Boolean ExecuteVerb_NewLanding(object sender, EventArgs e)
        {
            // Opens the landing editor for the verb's first selected object.
            return this.DisplayViewer(sender as AddInVerb);
        }

        /// <summary>
        /// Invoked when the addin is unloaded by the host.
        /// </summary>
        public override void Shutdown()
        {
            // Only the base shutdown runs, and Dispose(true) reaches this method as well.
            base.Shutdown();
        }

        #region IDisposable Members

        /// <summary>
        /// Called by <see cref="IDisposable.Dispose()"/>.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources, 
        /// <see langword="false"/> to release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only a managed dispose calls Shutdown. With disposing false nothing is released,
            // because this class holds no unmanaged resources of its own.
            if (disposing)
            {
                this.Shutdown();
            }
        }

        /// <summary>
        /// Required method for IDisposable, this object cleaning up.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            // Finalization is suppressed because cleanup has already run through Dispose(true).
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
