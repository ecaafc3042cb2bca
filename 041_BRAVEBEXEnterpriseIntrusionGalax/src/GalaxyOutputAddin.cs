/*
 * Gives a client host the verbs, commands, health details, UI class mappings and class images for
 * Galaxy output objects, and sends activate or deactivate notifications for a single output. The
 * host first reads AddInInfo and UITypeNames and calls PublishEventsAndMethods, which sets up the
 * routes for GetVerbs, GetHealthInfo and the class-image method. GetVerbs stores the first object
 * it is passed in _dsoPoint; the Edit context then reads that field to check the Enabled flag and
 * the panel state, and to register server callbacks. The Active and Inactive verbs and those
 * callbacks all lead to one pair of handlers that build a device-to-output map and send it as a
 * Notify request.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    using System;
    using System.AddIn;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Windows;
    using TORLEVO.Enterprise.Client.Core.Objects;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
    using ExtensionMethods = BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects.ExtensionMethods;

    /// <summary>GalaxyOutput add-in.</summary>
    [AddIn(Constants.GALAXY_OUTPUT_ADDIN)]
    public class GalaxyOutputAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Holds the first object from the most recent GetVerbs call that carried an "Instance"
        /// argument; calls without one leave the earlier value in place. The Edit path and the
        /// callback registration both read it.
        /// </summary>
        private DataServiceObject _dsoPoint;
        /// <summary>
        /// Static, so every add-in instance shares it. It maps an enum value, stored as an int, to
        /// its health state and is built on first use by GetActiveStatusInfo.
        /// </summary>
        private static Dictionary<int, StateInfo> _activeStateDictionary;

        /// <summary>
        /// Handler passed to PublishGetClassImageSourceMethod and later to
        /// UnpublishGetClassImageSourceMethod. The base call is closed over StateImageSourceBase.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return this.GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        /// <summary>Releases all resources used by this object.</summary>
        public void Dispose()
        {
            // Suppressing finalization after the full dispose keeps cleanup from running a second
            // time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The callbacks are unregistered on both dispose paths. Shutdown, which unpublishes
            // the image method, runs only when disposing is true.
            this.UnRegisterObjectKeyClientCallback();
            if (disposing)
            {
                this.Shutdown();
            }
        }

        /// <summary>The add-in can publish its own events and methods.</summary>
        public override void PublishEventsAndMethods()
        {
            // Each row added to the "Methods" table describes a callable method: owner name,
            // method, argument directions, argument types, argument names and a description. The
            // column lists line up by position, so "in,in,in,in,out" pairs with Context, Datatype,
            // Instance, ExecuteVerb and Verbs in that order.
            DataSet dataSet = Utilities.CreatePublication(this.InstanceId);
            DataTable table = dataSet.Tables["Methods"];

            // Galaxy Output Add-in callable methods
            table.Rows.Add(Constants.GALAXY_OUTPUT_ADDIN, "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");
            this.RegisterMethodHandler(Constants.GALAXY_OUTPUT_ADDIN, "GetVerbs", GetVerbs);

            // Galaxy Output Lite Object Class callable methods
            // Standard Methods
            table.Rows.Add(typeof(GalaxyOutputLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the DMP Output's health information");
            // The owner key here is the lite object's full type name, not the add-in name, so the
            // call is routed by object type.
            this.RegisterMethodHandler(typeof(GalaxyOutputLite).FullName, "GetHealthInfo", this.GetHealthInfo);

            this.PublishGetClassImageSourceMethod(table, this.GetClassImageSource);
            // This runs last so that every row added above is in the publication that gets sent.
            this.PublishEventsAndMethods(this.InstanceId, dataSet);
        }

        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // A missing or null "DataObject" argument still produces a well-formed reply, with
            // HealthInfo set to null and no exception.
            CoreDSO coreDso = Utilities.GetArgValue(methodArgs, "DataObject", (CoreDSO)null);
            if (coreDso == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // A CoreDSO whose lite object is some other type is handled the same way as a missing
            // argument.
            GalaxyOutputLite liteObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso) as GalaxyOutputLite;
            if (liteObject == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            HealthInfo healthInfo = new HealthInfo();
            // Both helpers always return a list, so the null checks here never skip anything. The
            // status list may be empty, though.
            IEnumerable<DeviceInfoProperty> deviceInfo = GetDeviceInfo(liteObject);
            if (deviceInfo != null)
            {
                healthInfo.DeviceInfo.AddRange(deviceInfo);
            }

            IEnumerable<StatusInfoProperty> statusInfo = GetStatusInfo(liteObject);
            if (statusInfo != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfo);
            }

            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// Device info is a single "Name" row. Its display label comes from a shared resource
        /// string, and its value comes from the lite object.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(GalaxyOutputLite outputLite)
        {
            return new List<DeviceInfoProperty>
            {
                new DeviceInfoProperty
                {
                    PropertyName = "Name",
                    DisplayName = ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                    PropertyValue = outputLite.Name
                }
            };
        }

        /// <summary>
        /// The list is either empty or holds the one active-status entry. GetActiveStatusInfo never
        /// returns null, so in practice it holds one entry.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(GalaxyOutputLite outputLite)
        {
            List<StatusInfoProperty> statusProperties = new List<StatusInfoProperty>();

            StatusInfoProperty activeStatus = GetActiveStatusInfo(outputLite);
            if (activeStatus != null)
            {
                statusProperties.Add(activeStatus);
            }

            return statusProperties;
        }

        private static StatusInfoProperty GetActiveStatusInfo(GalaxyOutputLite outputLite)
        {
            StatusInfoProperty healthProperty = new StatusInfoProperty
            {
                Name = "ActiveStatus",
                DisplayName = "ActiveStatus",
                Type = typeof(OutputActiveStatusLiteEnum)
            };

            // The dictionary is created lazily and only once. After that, every call hands out the
            // same dictionary object as States.
            if (_activeStateDictionary == null)
            {
                _activeStateDictionary = new Dictionary<int, StateInfo> {
                    {(int)OutputActiveStatusLiteEnum.Active, OutputActiveStatusLiteEnum.Active.GetHealthStateInfo()},
                    {(int)OutputActiveStatusLiteEnum.Inactive, OutputActiveStatusLiteEnum.Inactive.GetHealthStateInfo()},
                };
            }

            healthProperty.States = _activeStateDictionary;
            // When ActiveStatus is Active or Inactive, CurrentState gets the matching entry. Any
            // other numeric value leaves CurrentState unset while States is still filled in.
            if (_activeStateDictionary != null && _activeStateDictionary.ContainsKey((int)outputLite.ActiveStatus))
            {
                healthProperty.CurrentState = _activeStateDictionary[(int)outputLite.ActiveStatus];
            }

            return healthProperty;
        }

        /// <summary>The add-in can publish its own Artgen UI information. Generics, verbs, class image, help, wizard.</summary>
        /// <returns>A dataset containing the information to be published by the framework</returns>
        public override DataSet UITypeNames
        {
            get
            {
                // Each row maps a lite type and a verb to a UI class in this assembly. The first
                // row, created by GenerateArgs, is Edit. The rows that follow add ClassImage,
                // ContextMenu and HealthImage to the same table.
                DataSet argSet = Utilities.GenerateArgs(
                    "Type", typeof(GalaxyOutputLite).ToString(),
                    "Verb", "Edit",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(GalaxyOutputAddinEdit).FullName);
                // The ref calls below append to this same table, so the dataset that is returned
                // holds four rows.
                DataTable UITable = argSet.Tables[0];

                // Add Galaxy Output Class Image information to UI
                Utilities.AddRowToTable(ref UITable,
                    "Type", typeof(GalaxyOutputLite).ToString(),
                    "Verb", "ClassImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(GalaxyOutputAddinClassImage).FullName);

                Utilities.AddRowToTable(ref UITable,
                    "Type", typeof(GalaxyOutputLite).FullName,
                    "Verb", "ContextMenu",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(GalaxyOutputAddinContextMenu).FullName);

                Utilities.AddRowToTable(ref UITable,
                    "Type", typeof(GalaxyOutputLite).FullName,
                    "Verb", "HealthImage",
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(GalaxyOutputHealthImage).FullName);

                return argSet;
            }
        }

        /// <summary>Add-in information used by the framework.</summary>
        /// <returns>A dataset containing the add-in information.</returns>
        public override DataSet AddInInfo
        {
            get
            {
                DataSet argSet = new DataSet("AddInInfo")
                {
                    Locale = CultureInfo.InvariantCulture
                };

                // The table is named by joining the add-in constant and the InstanceId with a dot,
                // which lets each of several instances publish its own table in parallel
                // (MultiInstance is true).
                DataTable table = Utilities.GenerateTable(Constants.GALAXY_OUTPUT_ADDIN + "." + this.InstanceId,
                        "AddInName", Constants.GALAXY_OUTPUT_ADDIN,
                        "AddInInstance", this.InstanceId,
                        "DisplayName", "Object",
                        "TypeList", new Type[] { typeof(GalaxyOutputLite) },
                        "MultiInstance", true,
                        "Unloadable", true,
                        "IsHost", false,
                        "IsGUI", true,
                        "GUIPosition", string.Empty,
                        "HasVerbs", true,
                        "RoleBaseTypeList", new Type[] { typeof(GalaxyOutputLite) },
                        "RoleTabTypeList", new string[] { "GalaxyOutputAddin_Tab" },
                        "RoleGroupTypeList", new string[] { "GalaxyOutputAddin_Group" },
                        "RoleIconTypeList", new string[] { "_4216_Output" }
                    );

                argSet.Tables.Add(table);
                return argSet;
            }
        }

        /// <summary>Implementation of the GetVerbs method from the "standard" GalaxyOutput AddIn Methods.</summary>
        /// <returns>A dataset containing the state the host system cares about.</returns>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                // Missing arguments fall back to defaults: the data type becomes an empty string
                // and the context becomes VerbContext.Dso.
                string dataType = Utilities.GetArgValue(methodArgs, "Datatype", string.Empty);
                string contextType = Utilities.GetArgValue(methodArgs, "Context", VerbContext.Dso.ToString());
                // A context string that is not a member of VerbContext makes Enum.Parse throw. The
                // catch below then returns null instead of a dataset.
                VerbContext context = (VerbContext)Enum.Parse(typeof(VerbContext), contextType);
                object _dsos = null;
                // The "Instance" argument is read as an object and cast with 'as', so a value of
                // any other type gives null, not an exception.
                CoreDSO[] dsoInputs = Utilities.GetArgValue(methodArgs, "Instance", _dsos) as CoreDSO[];

                if (dsoInputs != null)
                {
                    // Only the first element is kept. An empty array throws here, and the catch
                    // returns null.
                    _dsoPoint = dsoInputs[0].ToDataServiceObject();
                }

                string executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
                List<AddInVerb> verbsList = new List<AddInVerb>();

                // Contexts not listed here fall through with an empty verb list, which is still
                // written to "Verbs".
                switch (context)
                {
                    // Dso and Context share one fixed set of seven verbs. Only Active, Inactive
                    // and FindInMap have handlers; the other four pass null.
                    case VerbContext.Dso:
                    case VerbContext.Context:
                        verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                        verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                        verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                        verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "OutputAddin.Active", ManagedResources.FindResourceString("Galaxy_OutputAddin_Active"), null, 0, true, this.ExecuteVerbActive));
                        verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "OutputAddin.Inactive", ManagedResources.FindResourceString("Galaxy_OutputAddin_Inactive"), null, 0, true, this.ExecuteVerbInactive));
                        verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 1, true, this.ExecuteVerbFindInMap));
                        verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
                        break;

                    // Display offers only a ShowAll command, which uses the output icon and is
                    // given 1 as its integer argument.
                    case VerbContext.Display:
                        AddInCommand showAll = new AddInCommand(
                            Constants.GALAXY_OUTPUT_ADDIN,
                            dataType,
                            dsoInputs,
                            "LanneDex.CrossFire.Common.Core.DenyRead",
                            ManagedResources.FindResourceString("ShowAll"),
                            ManagedResources.FindResourceImageSource("_4216_Output"),
                            1,
                            true,
                            this.ExecuteVerbShowAll);
                        verbsList.Add(showAll);
                        break;

                    case VerbContext.Edit:
                        // Registration depends on _dsoPoint.TypeFullName, so it needs the
                        // assignment above. Each Edit request replaces the earlier registration,
                        // and Dispose unregisters both handlers.
                        this.RegisterObjectKeyClientCallback();
                        System.Windows.Media.ImageSource editIcon = ManagedResources.FindResourceImageSource("_4216_Output_Edit", GuiStaticLibrary.SmallIconSize);
                        verbsList.Add(new AddInCommand(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), editIcon, 0, true, this.ExecuteVerbEdit));
                        System.Windows.Media.ImageSource removeIcon = ManagedResources.FindResourceImageSource("Red", GuiStaticLibrary.SmallIconSize);
                        verbsList.Add(new AddInCommand(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), removeIcon, 0, true, this.ExecuteVerb_Delete));

                        // The Active and Inactive verbs are offered only when the output's Enabled
                        // flag converts to true and its panel passes CheckPanelAndSyncStatus.
                        // Convert.ToBoolean treats a null flag as false. If _dsoPoint was never
                        // set, this line throws and GetVerbs returns null.
                        bool isAllowForTesting = Convert.ToBoolean(_dsoPoint["Enabled"]) && this.CheckPanelAndSyncStatus(_dsoPoint);
                        if (isAllowForTesting)
                        {
                            verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "OutputAddin.Active", ManagedResources.FindResourceString("Galaxy_OutputAddin_Active"), null, 0, true, this.ExecuteVerbActive));
                            verbsList.Add(new AddInVerb(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "OutputAddin.Inactive", ManagedResources.FindResourceString("Galaxy_OutputAddin_Inactive"), null, 0, true, this.ExecuteVerbInactive));
                        }

                        // The journal and map commands are added only for exactly one selected
                        // object. A multi-select or a null list gets only Edit, Delete and
                        // possibly Active/Inactive.
                        if (dsoInputs != null && dsoInputs.Length == 1)
                        {
                            var findInJournal = new AddInCommand(
                            Constants.GALAXY_OUTPUT_ADDIN,
                            dataType,
                            dsoInputs,
                            "DenyFindInJournal",
                            ManagedResources.FindResourceString("DenyFindInJournal"),
                            ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize),
                            2,
                            true,
                            this.ExecuteVerbFindInJournal);
                            verbsList.Add(findInJournal);

                            System.Windows.Media.ImageSource findInMapIcon = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                            verbsList.Add(new AddInCommand(Constants.GALAXY_OUTPUT_ADDIN, dataType, dsoInputs, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMapIcon, 1, true, this.ExecuteVerbFindInMap));
                        }

                        break;
                }

                // The verb list is written back into the caller's argument set, and that same set
                // is returned instead of a new one.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbsList);
                return methodArgs;
            }
            catch (Exception ex)
            {
                // Every failure in verb building lands here and gives a null result; only the
                // exception message is traced.
                Trace.WriteLine("Exception details:" + ex.Message);
                return null;
            }
        }

        /// <summary>The method called when our addin is started here</summary>
        public override void Startup()
        {
            base.Startup();
        }

        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, this.HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        private bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, this.HostSystem);
        }

        private bool ExecuteVerbNew(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, this.HostSystem);
        }

        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, this.HostSystem);
        }

        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            // Only a non-empty verb selection reaches the host. The method returns true either
            // way, including when nothing was sent.
            if (sender is AddInVerb verb && verb.DsoList.Count > 0)
            {
                DataSet methodArg = Utilities.GenerateArgs("objects", verb.DsoList);
                // The whole DsoList goes to the host's DataVisualizer under the "objects" key.
                this.InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", methodArg);
            }

            return true;
        }

        /// <summary>Shuts down the addin here.</summary>
        public override void Shutdown()
        {
            // Unpublishing uses the same delegate target that was passed at publish time, and it
            // runs before the base shutdown.
            this.UnpublishGetClassImageSourceMethod(this.GetClassImageSource);
            base.Shutdown();
        }

        private bool CheckPanelAndSyncStatus(DataServiceObject dataServiceObject)
        {
            // The panel is found by matching its GUID to the output's "DeviceGUID". A lookup that
            // finds nothing, or a result that is not a CoreDSO, makes the method return false.
            CoreDSO panel = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.GalaxyPanelTypeFullName, "GUID = ?", new object[] { dataServiceObject["DeviceGUID"] }, false) as CoreDSO;

            if (panel != null)
            {
                DataServiceObject panelDso = panel.ToDataServiceObject();
                // Both panel fields are cast straight to enums, so a missing or non-convertible
                // value throws. In the Edit path, that exception reaches the catch in GetVerbs.
                ChannelStatusEnum status = (ChannelStatusEnum)panelDso["CommandChannelStatus"];
                PanelSynchronizeStatus synchronizeStatus = (PanelSynchronizeStatus)panelDso["SynchronizationStatus"];
                // The panel must be Online, and its synchronisation state must be neither
                // NotSynchronized nor Modified; any other synchronisation value passes. A missing
                // panel yields false.
                if (status == ChannelStatusEnum.Online && synchronizeStatus != PanelSynchronizeStatus.NotSynchronized && synchronizeStatus != PanelSynchronizeStatus.Modified)
                {
                    return true;
                }
            }

            return false;
        }

        private void RegisterObjectKeyClientCallback()
        {
            // Unregistering first stops the same handlers from being registered twice when Edit is
            // requested more than once.
            this.UnRegisterObjectKeyClientCallback();
            // Arm events for the current object's type go to the active handler, and disarm events
            // go to the inactive handler. The server returns only the associated data set.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionArmEventArgs), new string[] { this._dsoPoint.TypeFullName }, new EventHandler(this.OutputActiveActionOccured), NotificationReturn.AssociatedDataSetOnly);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionDisarmEventArgs), new string[] { this._dsoPoint.TypeFullName }, new EventHandler(this.OutputInactiveActionOccured), NotificationReturn.AssociatedDataSetOnly);
        }

        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionArmEventArgs), new EventHandler(this.OutputActiveActionOccured));
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionDisarmEventArgs), new EventHandler(this.OutputInactiveActionOccured));
        }

        /// <summary>
        /// Only the first object in the verb's DsoList is used. A sender that is not an AddInVerb
        /// makes the method do nothing.
        /// </summary>
        private void OutputInactiveActionOccured(object sender, EventArgs e)
        {
            try
            {
                if (sender is AddInVerb verb)
                {
                    CoreDSO dso = verb.DsoList[0];
                    if (dso != null)
                    {
                        // Builds a one-entry map from device id to a one-item output list. For
                        // example, DeviceID "7" and OutputIndex "2" give {7: [2]}. A value that is
                        // not an integer throws, and the catch traces the message.
                        Dictionary<int, List<int>> eventPoint = new Dictionary<int, List<int>> { { int.Parse(dso["DeviceID"].ToString()), new List<int> { int.Parse(dso["OutputIndex"].ToString()) } } };
                        GalaxyOutputDeactivateEventArgs args = new GalaxyOutputDeactivateEventArgs(null, eventPoint);
                        // The deactivate args go to the client interface engine as a "Notify"
                        // request, with the output itself as the target object.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", dso, args, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        private void OutputActiveActionOccured(object sender, EventArgs e)
        {
            try
            {
                if (sender is AddInVerb verb)
                {
                    CoreDSO dso = verb.DsoList[0];
                    if (dso != null)
                    {
                        // Built the same way as in the inactive handler. For example, DeviceID
                        // "12" and OutputIndex "0" give {12: [0]}.
                        Dictionary<int, List<int>> eventPoint = new Dictionary<int, List<int>> { { int.Parse(dso["DeviceID"].ToString()), new List<int> { int.Parse(dso["OutputIndex"].ToString()) } } };
                        GalaxyOutputActivateEventArgs args = new GalaxyOutputActivateEventArgs(null, eventPoint);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", dso, args, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Always returns true. Whether the notification was actually sent is visible only through
        /// the trace output.
        /// </summary>
        private bool ExecuteVerbInactive(object sender, EventArgs e)
        {
            this.OutputInactiveActionOccured(sender, e);
            return true;
        }

        private bool ExecuteVerbActive(object sender, EventArgs e)
        {
            this.OutputActiveActionOccured(sender, e);
            return true;
        }

        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            // Anything that is not a CoreDSO gets no image source. The other three overrides
            // return a default source that is not tied to an object.
            if (!(dataObject is CoreDSO))
            {
                return null;
            }

            return new GalaxyOutputAddinClassImageSource(dataObject as CoreDSO);
        }

        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new GalaxyOutputAddinClassImageSource();
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new GalaxyOutputAddinClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new GalaxyOutputAddinClassImageSource();
        }
    }
}
