/*
 * Acts as the client add-in for ITV2 outputs. It publishes a verb-listing method, a health-info
 * method and a class-image method to the host, and it declares which classes in this assembly
 * handle edit, class image, context menu and health image for the output type. GetVerbs builds a
 * verb list for each view context and caches the first selected instance in _dsoPoint. The
 * ResultContextMenu branch reads that cached instance to decide whether to offer activate and
 * deactivate verbs, which open an operation form on the selected objects. Health info combines the
 * output's name with its active status, which is mapped through a static dictionary built on first
 * use.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.AddIn;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IntrusionLiteObjects;
namespace IntrusionOutputAddin
{
    /// <summary>
    /// The same "ITV2OutputAddin" literal is repeated as the owner of the published methods, as the
    /// AddInName in AddInInfo, and as the add-in name of every verb.
    /// </summary>
    [AddIn("ITV2OutputAddin")]
    public class OutputAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// GetVerbs sets this field from the first passed instance, and it keeps its value between
        /// calls. The ResultContextMenu branch reads whatever the latest call that carried
        /// instances stored here.
        /// </summary>
        private DataServiceObject _dsoPoint;

        /// <summary>
        /// GetClassImageSource is registered as a delegate in PublishEventsAndMethods and is
        /// removed again by the same method group in Shutdown.
        /// </summary>
        DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase>(methodArgs);
        }

        /// <summary>
        /// Disposing runs Shutdown, which unpublishes the image method and shuts down the base
        /// add-in.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path does work; when disposing is false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Shutdown();
            }
        }

        /// <summary>
        /// GetClassImageSource is registered as a delegate in PublishEventsAndMethods and is
        /// removed again by the same method group in Shutdown.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // The publication set comes with a "Methods" table. Each row added below describes one
            // callable method, and each row is paired with a handler registration.
            DataSet _thisAddInPublications = Utilities.CreatePublication(InstanceId);

            DataTable methodTable = _thisAddInPublications.Tables["Methods"];

            // The comma lists line up by position: Context, Datatype, Instance and ExecuteVerb are
            // inputs, with types string, string, CoreDSO and string, and Verbs is the single
            // output.
            methodTable.Rows.Add(new object[] { 
                "ITV2OutputAddin", 
                "GetVerbs", 
                "in,in,in,in,out", 
                "string,string,CoreDSO,string,List<AddinVerb>", 
                "Context,Datatype,Instance,ExecuteVerb,Verbs", 
                "Retrieve this addins list of supported verbs." });
            // The owner and method name must match the row above for the host to route calls to
            // GetVerbs.
            RegisterMethodHandler("ITV2OutputAddin", "GetVerbs", GetVerbs);

            // Register Health Monitoring Interface
            methodTable.Rows.Add(new object[] { 
                typeof(IntrusionLiteObjects.Itv2OutputLite).FullName, 
                "GetHealthInfo", 
                "in, out", 
                "CoreDSO, HealthInfo", 
                "DataObject, HealthInfo", 
                "Retrieve the ITV2 Output's health information" });
            // Health info is registered under the output lite type's full name rather than the
            // add-in name, so callers reach it through the data type.
            RegisterMethodHandler(typeof(IntrusionLiteObjects.Itv2OutputLite).FullName, "GetHealthInfo", GetHealthInfo);
            PublishGetClassImageSourceMethod(methodTable, GetClassImageSource);


            // Everything is published in one call, after all rows and handlers are in place.
            PublishEventsAndMethods(InstanceId, _thisAddInPublications);
        }

        /// <summary>
        /// Each row maps the output type and a verb name to a class in this assembly. The four rows
        /// are Edit to OutputEdit, ClassImage to Itv2OutputClassImage, ContextMenu to
        /// Itv2OutputContextMenu, and HealthImage to Itv2OutputHealthImage.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // GenerateArgs creates the data set and its first table with the Edit row. Later
                // rows are appended to that same table through the ref parameter.
                DataSet ds = Utilities.GenerateArgs("Type", typeof(IntrusionLiteObjects.Itv2OutputLite).ToString(),
                                                   "Verb", "Edit",
                                                   "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                                   "Class", typeof(OutputEdit).FullName);
                DataTable table = ds.Tables[0];

                // For this non-generic type, ToString and FullName give the same text, so all four
                // rows carry the same Type key.
                Utilities.AddRowToTable(ref table, "Type", typeof(IntrusionLiteObjects.Itv2OutputLite).ToString(),
                                                   "Verb", "ClassImage",
                                                   "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                                   "Class", typeof(Itv2OutputClassImage).FullName);

                Utilities.AddRowToTable(ref table, "Type", typeof(IntrusionLiteObjects.Itv2OutputLite).FullName,
                                                   "Verb", "ContextMenu", "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                                   "Class", typeof(Itv2OutputContextMenu).FullName);

                // Custom Health Monitoring UI Types
                Utilities.AddRowToTable(ref table, "Type", typeof(IntrusionLiteObjects.Itv2OutputLite).FullName,
                                                   "Verb", "HealthImage",
                                                   "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                                   "Class", typeof(Itv2OutputHealthImage).FullName);

                // A new data set is built on every read of the property.
                return ds;
            }
        }


        public override DataSet AddInInfo
        {
            get
            {
                // The data set uses the invariant locale, so its contents do not depend on the
                // user's culture settings.
                var addInInfo = new DataSet("AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };

                // The table name includes InstanceId, so each instance's table is distinct, which
                // fits MultiInstance being true. The role icon key "_4216_Output" is the first,
                // standard-state key used by the output class images.
                var addInInfoTbl = Utilities.GenerateTable("Output" + InstanceId,
                                   "AddInName", "ITV2OutputAddin",
                                   "AddInInstance", InstanceId,
                                   "DisplayName", "Output",
                                   "TypeList", new[] { typeof(IntrusionLiteObjects.Itv2OutputLite) },
                                   "MultiInstance", true,
                                   "Unloadable", true,
                                   "IsHost", false,
                                   "IsGUI", true,
                                   "GUIPosition", "",
                                   "HasVerbs", true,
                                   "RoleBaseTypeList", new[] { typeof(IntrusionLiteObjects.Itv2OutputLite) },
                                   "RoleTabTypeList", new[] { "Itv2OutputAddin_Tab" },
                                   "RoleGroupTypeList", new[] { "Itv2OutputAddin_Group" },
                                   "RoleIconTypeList", new[] { "_4216_Output" }
                                   );
                addInInfo.Tables.Add(addInInfoTbl);
                return addInInfo;
            }
        }

        /// <summary>
        /// The method returns an args set whose HealthInfo is null when no DataObject is passed or
        /// when the object is not an ITV2 output. Otherwise it fills the device and status
        /// sections.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // Without a DataObject argument, the default null CoreDSO is returned and leads to the
            // empty result below.
            var coreDSO = Utilities.GetArgValue(methodArgs, "DataObject", default(CoreDSO));

            if (coreDSO == null)
            {
                // return empty data
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // A lite object of any other type makes the as-cast yield null.
            var outputLite = (JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDSO) as IntrusionLiteObjects.Itv2OutputLite);

            if (outputLite == null)
            {
                // return empty data
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            var returnInfo = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.HealthInfo();

            var deviceInfo = GetDeviceInfo(outputLite);

            // Both helpers always return a list, so these checks pass for any output that reaches
            // this point.
            if (deviceInfo != null)
            {
                returnInfo.DeviceInfo.AddRange(deviceInfo);
            }

            var statusInfo = GetStatusInfo(outputLite);

            if (statusInfo != null)
            {
                returnInfo.StatusInfo.AddRange(statusInfo);
            }

            // The health object is wrapped in the same "HealthInfo" argument name that the empty
            // results use.
            return Utilities.GenerateArgs("HealthInfo", returnInfo);
        }
        /// <summary>
        /// The device section holds one property: the output's name, with a localized label.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.DeviceInfoProperty> GetDeviceInfo(IntrusionLiteObjects.Itv2OutputLite outputLite)
        {
            var deviceInfo =
                new System.Collections.Generic.List<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.DeviceInfoProperty>()
                    {
                        new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.DeviceInfoProperty()
                            {
                                PropertyName = "Name",
                                DisplayName = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                                PropertyValue = outputLite.Name,
                            }
                    };

            return deviceInfo;
        }

        /// <summary>
        /// The status section currently carries only the active status; further status properties
        /// would be appended to this list.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty> GetStatusInfo(IntrusionLiteObjects.Itv2OutputLite outputLite)
        {
            var statusInfo = new System.Collections.Generic.List<JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty>();

            var activeStatusInfo = GetActiveStatusInfo(outputLite);

            if (activeStatusInfo != null)
            {
                statusInfo.Add(activeStatusInfo);
            }

            return statusInfo;
        }

        /// <summary>
        /// The name and display name stay as the literal "ActiveStatus". The possible states come
        /// from the shared dictionary, and CurrentState is set only when the output's status is one
        /// of its keys.
        /// </summary>
        private static JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty GetActiveStatusInfo(IntrusionLiteObjects.Itv2OutputLite outputLite)
        {
            var activeStatusInfo = new JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StatusInfoProperty()
            {
                Name = "ActiveStatus",
                DisplayName = "ActiveStatus",
                Type = typeof(IntrusionLiteObjects.OutputActiveStatusLiteEnum)
            };

            // The dictionary is built once, on first use, and is then shared by every call and
            // every add-in instance.
            if (_activeStateDictionary == null)
            {
                _activeStateDictionary = new System.Collections.Generic.Dictionary<int, JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo>()
                {
                    { (int)IntrusionLiteObjects.OutputActiveStatusLiteEnum.Unknown, IntrusionLiteObjects.OutputActiveStatusLiteEnum.Unknown.GetHealthStateInfo() },
                    { (int)IntrusionLiteObjects.OutputActiveStatusLiteEnum.Active, IntrusionLiteObjects.OutputActiveStatusLiteEnum.Active.GetHealthStateInfo() },
                    { (int)IntrusionLiteObjects.OutputActiveStatusLiteEnum.Inactive, IntrusionLiteObjects.OutputActiveStatusLiteEnum.Inactive.GetHealthStateInfo() }
                };
            }

            // Every returned status entry references the same dictionary instance rather than a
            // copy.
            activeStatusInfo.States = _activeStateDictionary;

            // Only Unknown, Active and Inactive are keys. For example, an Active output looks up
            // (int)Active and gets that enum value's health state; any other value leaves
            // CurrentState unset.
            if (_activeStateDictionary != null && _activeStateDictionary.ContainsKey((int)outputLite.ActiveStatus))
            {
                activeStatusInfo.CurrentState = _activeStateDictionary[(int)outputLite.ActiveStatus];
            }

            return activeStatusInfo;
        }

        /// <summary>
        /// The cache is keyed by the integer value of OutputActiveStatusLiteEnum and holds the
        /// state info that the enum's extension method provides.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, JALBERIO.Unified.Client.Core.Misc.HealthMonitoring.StateInfo> _activeStateDictionary;

        /// <summary>
        /// GetVerbs allow a standard way to get the list of verbs that can be called for a type
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Any exception in building the verbs is traced, and the method then returns null
            // instead of the args.
            try
            {
                string dataType = Utilities.GetArgValue(methodArgs, "Datatype", string.Empty);
                // When no Context argument is given, the context defaults to SelectedObject.
                string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.SelectedObject.ToString());

                // The parse is case-sensitive. A name that is not a VerbContext member throws, and
                // the catch turns that into a null result.
                var viewContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);

                // Instance must be a CoreDSO array; any other value, or no value, leaves dsos
                // null.
                CoreDSO[] dsos = Utilities.GetArgValue(methodArgs, "Instance", (object)null) as CoreDSO[];
                if (dsos != null)
                {
                    // Only the first instance is cached. An empty array makes dsos[0] throw, which
                    // also ends in the null result.
                    _dsoPoint = dsos[0].ToDataServiceObject();
                }

                string executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);

                var addInVerbs = new System.Collections.Generic.List<AddInVerb>();

                // Contexts other than the three handled here fall through and return an empty verb
                // list.
                switch (viewContext)
                {
                    case VerbContext.SelectedObject:
                        {
                            // Show and Edit use the core read and update permission names as their
                            // verb names and have no execute callback here.
                            addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true));
                            addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true));

                            // The activate verb uses DenyOutputActive as its verb name and opens
                            // the operation form through ExecuteVerbActivateOutput.
                            addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos, DenyOutputActive, ManagedResources.FindResourceString("Itv2ActivateCommandOutput"), null, 0, true, ExecuteVerbActivateOutput));

                            addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos, DenyOutputInactive, ManagedResources.FindResourceString("Itv2DeactivateCommandOutput"), null, 0, true, ExecuteVerbDeactivateOutput));

                            // AddInVerb dosen't execute verb, just check whether should display the verb, so ExecuteVerb callback should be null here.
                            // The real execution is implemented in ExecuteVerbFindInMap
                            addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos, "DenyFindInMap",
                                              ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true));

                            // AddInVerb dosen't execute verb, just check whether should display the verb, so ExecuteVerb callback should be null here.
                            // The real execution is implemented in ExecuteVerbFindInJournal
                            addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos,
                                              "DenyFindInJournal",
                                              ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true));
                            break;
                        }
                    // AllInstances offers only Show All, in group 1, which opens the full list
                    // through the host library.
                    case VerbContext.AllInstances:
                        {
                            ImageSource ShowAllImageSource = ManagedResources.FindResourceImageSource("_4216_Output_ShowAll");
                            AddInCommand ShowAllCommand = new AddInCommand("ITV2OutputAddin",
                                dataType,
                                dsos,
                                "LanneDex.CrossFire.Common.Core.DenyRead",
                                ManagedResources.FindResourceString("ShowAll"),
                                ShowAllImageSource,
                                1,
                                true,
                                ExecuteVerbShowAll);
                            addInVerbs.Add(ShowAllCommand);
                            break;
                        }
                    // The result-list context menu always offers Edit. Whether activate and
                    // deactivate appear depends on the cached _dsoPoint, not on the whole
                    // selection.
                    case VerbContext.ResultContextMenu:
                        {
                            ImageSource addImageSource = ManagedResources.FindResourceImageSource("_4216_Output_Edit", GuiStaticLibrary.SmallIconSize);
                            addInVerbs.Add(new AddInCommand("ITV2OutputAddin",
                                                            dataType,
                                                            dsos,
                                                            "LanneDex.CrossFire.Common.Core.DenyUpdate",
                                                            ManagedResources.FindResourceString("Edit"),
                                                            addImageSource,
                                                            0,
                                                            true,
                                                            ExecuteVerbEdit));

                            // Enabled is read from the cached object, so _dsoPoint must have been
                            // set by this or an earlier call.
                            bool bEnabled = Convert.ToBoolean(_dsoPoint["Enabled"]);
                            // The && order keeps the work short: the panel lookup, which queries
                            // through the server connection, runs only for enabled outputs, and
                            // the type check runs only when the panel passes.
                            if (bEnabled && CheckPanelAndSyncStatus(_dsoPoint) && CheckOutputType(_dsoPoint))
                            {
                                addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos, DenyOutputActive, ManagedResources.FindResourceString("Itv2ActivateCommandOutput"), null, 0, true, ExecuteVerbActivateOutput));
                                addInVerbs.Add(new AddInVerb("ITV2OutputAddin", dataType, dsos, DenyOutputInactive, ManagedResources.FindResourceString("Itv2DeactivateCommandOutput"), null, 0, true, ExecuteVerbDeactivateOutput));
                            }
                            // Find in Journal and Find in Map are offered only when exactly one
                            // object is passed.
                            if (dsos != null && dsos.Length == 1)
                            {
                                ImageSource findInJournalImageSource = ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                                // Find in Journal is placed in group 2, while Find in Map, added
                                // after it, is placed in group 1.
                                AddInCommand findInJournalVerb = new AddInCommand("ITV2OutputAddin",
                                    dataType,
                                    dsos,
                                    "DenyFindInJournal",
                                    ManagedResources.FindResourceString("DenyFindInJournal"),
                                    findInJournalImageSource,
                                    2,
                                    true,
                                    ExecuteVerbFindInJournal);
                                addInVerbs.Add(findInJournalVerb);

                                ImageSource findInMapImageSource = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                                addInVerbs.Add(new AddInCommand("ITV2OutputAddin",
                                    dataType,
                                    dsos,
                                    "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMapImageSource, 1, true, ExecuteVerbFindInMap));
                            }
                            break;
                        }
                }

                // The verb list is written back into the caller's own args set, and that same set
                // is returned.
                Utilities.SetArgValue(ref methodArgs, "Verbs", addInVerbs);
                return methodArgs;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception details:" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Call back verb for show outputs activate operation form
        /// </summary>
        /// <param name="sender"> AddInVerb object that call this callback, contains DSOs selected by user</param>
        /// <param name="e">Event arguments</param>
        /// <returns>true </returns>
        private bool ExecuteVerbActivateOutput(object sender, EventArgs e)
        {
            // The verb carries the user's selection, and true tells the form to activate the
            // outputs.
            var verb = sender as AddInVerb;
            if (verb != null && verb.DsoList.Count > 0)
            {
                var outputOpForm = new OutputOperationForm(verb.DsoList, true);
                outputOpForm.ShowDialog();
            }

            // The method returns true even when no form was shown because the sender was not a
            // verb or the list was empty.
            return (true);
        }

        /// <summary>
        /// Call back verb for show outputs deactivate operation form
        /// </summary>
        /// <param name="sender">AddInVerb object that call this callback, contains DSOs selected by user</param>
        /// <param name="e">Event arguments</param>
        /// <returns>true</returns>
        private bool ExecuteVerbDeactivateOutput(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            if (verb != null && verb.DsoList.Count > 0)
            {
                // The same form is used for deactivation, with false selecting that mode.
                var outputOpForm = new OutputOperationForm(verb.DsoList, false);
                outputOpForm.ShowDialog();
            }

            return (true);
        }

        /// <summary>
        /// Condition function to check the type is one of the output with door lock or ato controller
        /// </summary>
        /// <param name="dataServiceObject">DataServiceObject that should check the output type</param>
        /// <returns>return true if is one of the types need to display the output operation verb</returns>
        private bool CheckOutputType(DataServiceObject dataServiceObject)
        {
            // The switch verbs are offered only for the four command outputs (the output types the ITV2 panel lets an operator switch). The
            // cast assumes the stored "ITV2OutputType" value can be converted to this enum.
            return (IntrusionLiteObjects.Itv2OutputTypeLiteEnum)(dataServiceObject["ITV2OutputType"]) == IntrusionLiteObjects.Itv2OutputTypeLiteEnum.CommandOutput1 ||
                   (IntrusionLiteObjects.Itv2OutputTypeLiteEnum)(dataServiceObject["ITV2OutputType"]) == IntrusionLiteObjects.Itv2OutputTypeLiteEnum.CommandOutput2 ||
                   (IntrusionLiteObjects.Itv2OutputTypeLiteEnum)(dataServiceObject["ITV2OutputType"]) == IntrusionLiteObjects.Itv2OutputTypeLiteEnum.CommandOutput3 ||
                   (IntrusionLiteObjects.Itv2OutputTypeLiteEnum)(dataServiceObject["ITV2OutputType"]) == IntrusionLiteObjects.Itv2OutputTypeLiteEnum.CommandOutput4;
        }

        /// <summary>
        /// Condition function to check the panel of the output is online and its synchronization status allows output operations
        /// </summary>
        /// <param name="dataServiceObject">DataServiceObject to check</param>
        /// <returns></returns>
        private bool CheckPanelAndSyncStatus(DataServiceObject dataServiceObject)
        {
            // The output's panel is found by matching the panel GUID against the output's
            // DeviceGUID. No match means the verbs are withheld.
            var coreDSO = ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { dataServiceObject["DeviceGUID"] }, false) as CoreDSO;
            if (coreDSO != null)
            {
                DataServiceObject panel = coreDSO.ToDataServiceObject();
                // The panel must be Online, and its synchronization must be neither Synchronizing
                // nor StartSynchronization. For example, an online panel in any other sync state
                // passes, while a panel that is online but Synchronizing fails.
                if ((BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum)(panel["OnlineStatus"]) == BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online
                    && (IntrusionLiteObjects.SynchronizationStatusLiteEnum)(panel["SynchronizationStatus"]) != IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronizing
                    && (IntrusionLiteObjects.SynchronizationStatusLiteEnum)(panel["SynchronizationStatus"]) != IntrusionLiteObjects.SynchronizationStatusLiteEnum.StartSynchronization)
                {
                    return true;
                }
            }

            return false;
        }

        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// Edit, Find in Map and Show All hand the verb and HostSystem to shared library routines;
        /// a sender that is not an AddInVerb is passed on as null.
        /// </summary>
        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Find in Journal hands the selected objects to the host's data visualizer as its search
        /// objects, and it returns true whether or not anything was sent.
        /// </summary>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            if (verb != null && verb.DsoList.Count > 0)
            {
                // The list is wrapped under the argument name "objects", which the called method
                // reads.
                DataSet findInJournalDs = Utilities.GenerateArgs("objects", verb.DsoList);
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", findInJournalDs);
            }
            return (true);
        }

        public override void Shutdown()
        {
            // The image method is withdrawn with the same delegate it was published with, before
            // the base add-in shuts down.
            UnpublishGetClassImageSourceMethod(GetClassImageSource);
            base.Shutdown();
        }

        /// <summary>
        /// Get the class image source provider object from a given data object
        /// </summary>
        /// <param name="dataObject">The CoreDSO data object from which to create the JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase object</param>
        /// <returns>JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase</returns>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            // Anything that is not a CoreDSO yields null instead of an image source.
            var coreDSO = dataObject as CoreDSO;
            if (null == coreDSO)
            {
                return null;
            }

            return new Itv2OutputClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// Get the class image source provider object from a given .NET type
        /// </summary>
        /// <param name="type">The .NET type from which to create the JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase object</param>
        /// <returns></returns>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // The type and type name are ignored. Each of these overloads, and the default one,
            // returns a source built with a null data object.
            return new Itv2OutputClassImageSource();
        }

        /// <summary>
        /// Gets the .NET string representation of the .NET type from which
        /// to create JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase object
        /// </summary>
        /// <returns>String</returns>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new Itv2OutputClassImageSource();
        }

        /// <summary>
        /// Get the class image source provider object from the add-in's default state
        /// </summary>
        /// <returns>JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase</returns>
        protected override object GetDefaultClassImageSource()
        {
            return new Itv2OutputClassImageSource();
        }

        /// <summary>
        /// These strings serve as the verb names for the activate and deactivate verbs in GetVerbs,
        /// and they are public so that other code can refer to the same names.
        /// </summary>
        public static readonly string DenyOutputActive = "BRAVEBEX.Intrusion.ITV2.Output.Active";
        public static readonly string DenyOutputInactive = "BRAVEBEX.Intrusion.ITV2.Output.Inactive";
    }
}
