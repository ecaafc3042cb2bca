/*
 * Exposes Galaxy secondary devices to the host client as an add-in: it publishes a verb list and a
 * health-info method, supplies class images, UI type registrations and add-in metadata, and maps a
 * journal message format to module-status alert values. PublishEventsAndMethods writes one row per
 * method into a publication table and registers the matching handler under the same owner and
 * method name. After that, the host calls GetVerbs, GetHealthInfo and the class-image method with
 * argument DataSets. A health query turns the caller's data object into a
 * GalaxySecondaryDeviceLite, then combines a name property with a module-status entry taken from a
 * static state table that every instance shares. Verbs returned by GetVerbs carry the handler
 * methods near the end of the class, which pass the work to shared library routines together with
 * the host system. Shutdown, which Dispose also calls, unpublishes the class-image method that
 * PublishEventsAndMethods published.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using static JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    /// <summary>
    /// The Galaxy Secondary Device addin for Intrusion
    /// </summary>
    /// <seealso cref="JALBERIO.Unified.Client.Framework.AddIn.AddInBase" />
    /// <seealso cref="System.IDisposable" />
    [AddIn(Constants.GALAXY_SECONDARY_DEVICE_ADDIN)]
    public class GalaxySecondaryDeviceAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// GetVerbs sets this from the first instance of the latest call that passes an instance
        /// array; a call without one leaves the previous value in place.
        /// </summary>
        private DataServiceObject _dsoPoint = null;
        /// <summary>
        /// Because this map is static, GetArmedStatusInfo builds it once on first use, and every
        /// add-in instance then shares it.
        /// </summary>
        private static Dictionary<int, StateInfo> moduleStateDictionary = null;

        #region "Class Image Methods and Properties"

        /// <summary>
        /// This is the class-image handler, passed both to PublishGetClassImageSourceMethod and to
        /// UnpublishGetClassImageSourceMethod in Shutdown; the base class does the lookup, with
        /// StateImageSourceBase as the image source type.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        #endregion "Class Image Methods and Properties"

        #region IDisposable members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path (disposing true) calls Shutdown; a false argument
            // does nothing.
            if (disposing)
            {
                //shutdown any subscriptions
                Shutdown();
            }
        }

        #endregion IDisposable members

        #region IAddIn members

        /// <summary>
        /// Publish the eventsl and methods for this addin
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // build the table containing the events and methods this addin supports
            DataSet argsPublish = Utilities.CreatePublication(InstanceId);

            // Rows go into the Methods table that CreatePublication made; each row gives the owner
            // name, method name, comma-separated argument directions, types and names in matching
            // order, and a description.
            DataTable table = argsPublish.Tables["Methods"];
            // GetVerbs is published under the add-in name with five arguments, of which only Verbs
            // is an output.
            table.Rows.Add(new object[] { Constants.GALAXY_SECONDARY_DEVICE_ADDIN, "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });
            // The handler is registered under the same owner and method name strings as the row
            // above.
            RegisterMethodHandler(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // publish methods

            //Get Health Information
            table.Rows.Add(new object[] { typeof(GalaxySecondaryDeviceLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the Galaxy Secondary Device's health information" });
            // GetHealthInfo is owned by the device lite type's full name instead of the add-in
            // name, so it is keyed by object type.
            RegisterMethodHandler(typeof(GalaxySecondaryDeviceLite).FullName, "GetHealthInfo", new ACVSMethodHandler(GetHealthInfo));

            // Adds the class-image method row to the same table before publication; Shutdown
            // removes it again.
            PublishGetClassImageSourceMethod(table, GetClassImageSource);

            // Sends the finished table to the host under this instance's id, so every row must be
            // added before this call.
            PublishEventsAndMethods(InstanceId, argsPublish);
        }

        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // Reads the DataObject argument and falls back to null when it is absent.
            var dso = Utilities.GetArgValue(methodArgs, "DataObject", (CoreDSO)null);
            // A missing data object gives a HealthInfo argument of null rather than an exception.
            if (dso == null)
            {
                return Utilities.GenerateArgs(new object[] { "HealthInfo", null });
            }

            // The lite object must be a GalaxySecondaryDeviceLite; objects of any other type also
            // give a null HealthInfo.
            if (!(GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) is GalaxySecondaryDeviceLite deviceLite))
            {
                return Utilities.GenerateArgs(new object[] { "HealthInfo", null });
            }

            var retVal = new HealthInfo();

            //Device Info
            var deviceInfo = GetDeviceInfo(deviceLite);
            if (deviceInfo != null)
            {
                retVal.DeviceInfo.AddRange(deviceInfo);
            }

            //Status Info
            var statusInfo = GetStatusInfo(deviceLite);
            if (statusInfo != null)
            {
                retVal.StatusInfo.AddRange(statusInfo);
            }

            // Returns a new argument DataSet that holds only HealthInfo, not the caller's
            // methodArgs.
            return Utilities.GenerateArgs(new object[] { "HealthInfo", retVal });
        }

        /// <summary>
        /// Yields one Name property, labelled by the shared resource string, whose value is the
        /// device's Name.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(GalaxySecondaryDeviceLite deviceLite)
        {
            var list = new List<DeviceInfoProperty>();
            var prop = new DeviceInfoProperty
            {
                PropertyName = "Name",
                DisplayName = ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                PropertyValue = deviceLite.Name
            };
            list.Add(prop);

            return list;
        }

        /// <summary>
        /// GetArmedStatusInfo always returns an object, so this list holds exactly one entry, the
        /// module status.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(GalaxySecondaryDeviceLite deviceLite)
        {
            var list = new List<StatusInfoProperty>();

            var armedStatusInfo = GetArmedStatusInfo(deviceLite);
            if (armedStatusInfo != null)
            {
                list.Add(armedStatusInfo);
            }

            return list;
        }

        /// <summary>
        /// Builds the ModuleStatus entry: States lists every known module status with its health
        /// state, and CurrentState is the state that matches the device's ModuleStatus.
        /// </summary>
        private static StatusInfoProperty GetArmedStatusInfo(GalaxySecondaryDeviceLite deviceLite)
        {
            var retVal = new StatusInfoProperty
            {
                Name = "ModuleStatus",
                DisplayName = "ModuleStatus",
                Type = typeof(GalaxySecondaryDeviceModuleStatus)
            };
            // The shared map is built on first use; it covers five statuses (Normal, Tamper,
            // Trouble, ModuleMissing and ModuleRestored), keyed by their integer values.
            if (moduleStateDictionary == null)
            {
                moduleStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)GalaxySecondaryDeviceModuleStatus.Normal, GalaxySecondaryDeviceModuleStatus.Normal.GetHealthStateInfo() },
                    { (int)GalaxySecondaryDeviceModuleStatus.Tamper, GalaxySecondaryDeviceModuleStatus.Tamper.GetHealthStateInfo() },
                    { (int)GalaxySecondaryDeviceModuleStatus.Trouble, GalaxySecondaryDeviceModuleStatus.Trouble.GetHealthStateInfo() },
                    { (int)GalaxySecondaryDeviceModuleStatus.ModuleMissing, GalaxySecondaryDeviceModuleStatus.ModuleMissing.GetHealthStateInfo() },
                    { (int)GalaxySecondaryDeviceModuleStatus.ModuleRestored, GalaxySecondaryDeviceModuleStatus.ModuleRestored.GetHealthStateInfo() },
                };
            }
            // States receives the static dictionary built above, the same object on every call.
            retVal.States = moduleStateDictionary;

            // A ModuleStatus outside the five keys leaves CurrentState unset; a device reporting
            // Tamper, for example, gets the Tamper entry as its current state.
            if(moduleStateDictionary != null && moduleStateDictionary.ContainsKey((int)deviceLite.ModuleStatus))
            {
                retVal.CurrentState = moduleStateDictionary[(int)deviceLite.ModuleStatus];
            }
            
            return retVal;
        }

        /// <summary>
        /// Describes which journal messages can raise alerts for this add-in's objects: the only
        /// alert source type is GalaxySecondaryDeviceLite, and the galaxy journal message format
        /// maps to the module-status enum.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            var alertSourceTypes = new[]
            {
                typeof(GalaxySecondaryDeviceLite)
            };

            var journalToAlertMap = new Dictionary<string, EnumInfo[]>();
            // JournalGalaxyMessage to AlertSourceType map
            journalToAlertMap.Add(Constants.JournalGalaxyMessageFormat, new EnumInfo[]
            {
                new EnumInfo()
                {
                    // EnumValueNames and TranslatedEnumValueNames are parallel arrays: entry n of
                    // one is the translation of entry n of the other, so a new status goes at the
                    // same position in both; the same five statuses also key
                    // moduleStateDictionary.
                    EnumType = typeof(GalaxySecondaryDeviceModuleStatus),
                    TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(GalaxySecondaryDeviceModuleStatus).FullName),
                    EnumValueNames = new []
                    {
                        GalaxySecondaryDeviceModuleStatus.Normal.ToString(),
                        GalaxySecondaryDeviceModuleStatus.Tamper.ToString(),
                        GalaxySecondaryDeviceModuleStatus.Trouble.ToString(),
                        GalaxySecondaryDeviceModuleStatus.ModuleMissing.ToString(),
                        GalaxySecondaryDeviceModuleStatus.ModuleRestored.ToString(),
                    },
                    TranslatedEnumValueNames = new string[]
                    {
                        ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.Normal.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.Tamper.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.Trouble.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.ModuleMissing.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(GalaxySecondaryDeviceModuleStatus), GalaxySecondaryDeviceModuleStatus.ModuleRestored.ToString())
                    }
                }
            });

            // Both results are written into the caller's own DataSet, and that DataSet is returned
            // instead of a new one.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", alertSourceTypes);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", journalToAlertMap);

            return methodArgs;
        }

        #endregion IAddIn members

        /// <summary>
        /// Anything that is not a CoreDSO, null included, gets no image source; a CoreDSO gets one
        /// built from that object.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
            {
                return null;
            }

            return new GalaxySecondaryDeviceAddinClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// The type and the type name are ignored: each lookup by type returns a default image
        /// source, the same as GetDefaultClassImageSource.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new GalaxySecondaryDeviceAddinClassImageSource();
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new GalaxySecondaryDeviceAddinClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new GalaxySecondaryDeviceAddinClassImageSource();
        }

        /// <summary>
        /// Gets the UI type names.
        /// </summary>
        /// <value>
        /// The UI type names.
        /// </value>
        public override DataSet UITypeNames
        {
            get
            {
                // Registers four UI classes for GalaxySecondaryDeviceLite, one per verb: Edit,
                // ClassImage, ContextMenu and HealthImage. Each row is a flat name/value list that
                // names this assembly's file location and the class's full name.
                var dataSet = Utilities.GenerateArgs(new object[] {
                "Type",
                typeof(GalaxySecondaryDeviceLite).ToString(),
                "Verb",
                "Edit",
                "Assembly",
                Assembly.GetExecutingAssembly().Location,
                "Class",
                typeof(GalaxySecondaryDeviceAddinEdit).FullName
                });
                // GenerateArgs created the first row; the remaining rows are appended to that same
                // first table with the same name/value layout.
                var dataTable = dataSet.Tables[0];
                Utilities.AddRowToTable(ref dataTable, new object[] {
                "Type",
                typeof(GalaxySecondaryDeviceLite).ToString(),
                "Verb",
                "ClassImage",
                "Assembly",
                Assembly.GetExecutingAssembly().Location,
                "Class",
                typeof(GalaxySecondaryDeviceAddinClassImage).FullName
                });
                Utilities.AddRowToTable(ref dataTable, new object[] {
                "Type",
                typeof(GalaxySecondaryDeviceLite).FullName,
                "Verb",
                "ContextMenu",
                "Assembly",
                Assembly.GetExecutingAssembly().Location,
                "Class",
                typeof(GalaxySecondaryDeviceAddinContextMenu).FullName
                });

                Utilities.AddRowToTable(ref dataTable, new object[] {
                "Type",
                typeof(GalaxySecondaryDeviceLite).FullName,
                "Verb",
                "HealthImage",
                "Assembly",
                Assembly.GetExecutingAssembly().Location,
                "Class",
                typeof(GalaxySecondaryDeviceHealthImage).FullName
                });

                // The DataSet is rebuilt on every read of the property.
                return dataSet;
            }
        }

        /// <summary>
        /// Gets the add in information.
        /// </summary>
        /// <value>
        /// The add in information.
        /// </value>
        public override DataSet AddInInfo
        {
            get
            {
                // With the invariant culture, string comparisons in this set do not depend on the
                // current culture.
                var dataSet = new DataSet("AddInInfo")
                {
                    Locale = CultureInfo.InvariantCulture
                };
                // The table name includes InstanceId, which keeps each instance's metadata apart;
                // this matters because MultiInstance is true below.
                var dataTable = Utilities.GenerateTable("GalaxySecondaryDeviceAddin." + InstanceId,
                    new object[]
                    { "AddInName",
                    Constants.GALAXY_SECONDARY_DEVICE_ADDIN,
                    "AddInInstance",
                    InstanceId,
                    "DisplayName",
                    "Object",
                    "TypeList",
                    new[] { typeof(GalaxySecondaryDeviceLite) },
                    "MultiInstance",
                    true,
                    "Unloadable",
                    true,
                    "IsHost",
                    false,
                    "IsGUI",
                    true,
                    "GUIPosition",
                    "",
                    "HasVerbs",
                    true,
                    "RoleBaseTypeList",
                    new[] { typeof(GalaxySecondaryDeviceLite) },
                    "RoleTabTypeList",
                    new[] { "GalaxySecondaryDeviceAddin_Tab" },
                    "RoleGroupTypeList",
                    new[] { "GalaxySecondaryDeviceAddin_Group" },
                    "RoleIconTypeList",
                    new[] { "SecondaryDeviceDefaultIcon" }
                    });

                dataSet.Tables.Add(dataTable);
                return dataSet;
            }
        }

        /// <summary>
        /// Builds the verb list for the requested context and writes it to the Verbs argument of
        /// the caller's DataSet, which is then returned. Any exception, such as an unknown Context
        /// string or an empty instance array, is traced and makes the result null.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                var dataType = Utilities.GetArgValue(methodArgs, "Datatype", string.Empty);
                // A missing Context argument defaults to All, which gives the same verbs as List.
                var contextString = Utilities.GetArgValue(methodArgs, "Context", VerbContext.All.ToString());
                // Enum.Parse here is case-sensitive and throws for names not in VerbContext; the
                // catch below turns that into a null return.
                var context = (VerbContext)Enum.Parse(typeof(VerbContext), contextString);

                // Instance must be a CoreDSO array; a missing argument or any other type gives
                // null, and the verbs are then built with a null instance list.
                var cdsList = Utilities.GetArgValue<object>(methodArgs, "Instance", null) as CoreDSO[];

                if (cdsList != null)
                {
                    // Only the first selected object is kept; an empty array throws here, and
                    // GetVerbs returns null.
                    _dsoPoint = cdsList[0].ToDataServiceObject();
                }

                var executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
                var verbsDictionary = new List<AddInVerb>();
                switch (context)
                {
                    // All and List return five verbs with no images: Show, Edit and Delete in
                    // group 0, Find In Map in group 1 with its handler, and Find In Journal in
                    // group 0 with no handler.
                    case VerbContext.All:
                    case VerbContext.List:
                        // Show Verb
                        verbsDictionary.Add(new AddInVerb(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                            "LanneDex.CrossFire.Common.Core.DenyRead",
                            ManagedResources.FindResourceString("Show"), null, 0, true));
                        // Edit Verb - Allow multiselect so this verb should always be present in the right click menu
                        verbsDictionary.Add(new AddInVerb(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                            "LanneDex.CrossFire.Common.Core.DenyUpdate",
                            ManagedResources.FindResourceString("Edit"), null, 0, true));
                        verbsDictionary.Add(new AddInVerb(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList, "LanneDex.CrossFire.Common.Core.DenyDelete",
                            ManagedResources.FindResourceString("Delete"), null, 0, true));

                        // Find In Map Verb
                        verbsDictionary.Add(new AddInVerb(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                                "DenyFindInMap",
                                ManagedResources.FindResourceString("DenyFindInMap"), null, 1, true,
                                ExecuteVerbFindInMap));

                        verbsDictionary.Add(new AddInVerb(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                            "DenyFindInJournal",
                            ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true));

                        break;

                    // Home gives one ShowAll command in group 1 with the default device icon,
                    // handled by ExecuteVerbShowAll.
                    case VerbContext.Home:
                        var image = ManagedResources.FindResourceImageSource("SecondaryDeviceDefaultIcon");
                        var showVerb = new AddInCommand(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                            "LanneDex.CrossFire.Common.Core.DenyRead",
                            ManagedResources.FindResourceString("ShowAll"), image, 1, true, ExecuteVerbShowAll);
                        verbsDictionary.Add(showVerb);
                        break;

                    // Right-click always offers Edit and Delete with small icons in group 0.
                    case VerbContext.RightClick:
                        // Edit Verb
                        var image1 = ManagedResources.FindResourceImageSource("SecondaryDeviceEdit", GuiStaticLibrary.SmallIconSize);
                        verbsDictionary.Add(new AddInCommand(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                            "LanneDex.CrossFire.Common.Core.DenyUpdate",
                            ManagedResources.FindResourceString("Edit"), image1, 0, true, ExecuteVerbEdit));
                        // Delete Verb
                        var image2 = ManagedResources.FindResourceImageSource("SecondaryDeviceDelete", GuiStaticLibrary.SmallIconSize);
                        verbsDictionary.Add(new AddInCommand(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                            "LanneDex.CrossFire.Common.Core.DenyDelete",
                            ManagedResources.FindResourceString("Delete"), image2, 0, true, ExecuteVerb_Delete));

                        // Find In Journal (group 2) and Find In Map (group 1) appear only for a
                        // single selection; selecting two devices gives just Edit and Delete.
                        if (cdsList != null && cdsList.Length == 1)
                        {
                            // Find In Journal Verb
                            var findInJournalCommand = new AddInCommand(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                                   "DenyFindInJournal",
                                   ManagedResources.FindResourceString("DenyFindInJournal"),
                                   ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize),
                                   2, true, ExecuteVerbFindInJournal);
                            verbsDictionary.Add(findInJournalCommand);

                            // Find In Map Verb
                            var image3 = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                            verbsDictionary.Add(new AddInCommand(Constants.GALAXY_SECONDARY_DEVICE_ADDIN, dataType, cdsList,
                                "DenyFindInMap",
                                 ManagedResources.FindResourceString("DenyFindInMap"),
                                 image3, 1, true,
                                 ExecuteVerbFindInMap));
                        }
                        break;
                }

                // Contexts not handled above arrive here with an empty list, which is still
                // returned as Verbs.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbsDictionary);

                return methodArgs;
            }
            catch (Exception ex)
            {
                // Only the message is traced; the caller receives null instead of methodArgs.
                Trace.WriteLine("Exception details:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Startups this instance.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// Each verb handler casts the sender with as, so a sender that is not an AddInVerb reaches
        /// the library routine as null; the host system is passed to the routines that take it.
        /// </summary>
        private bool ExecuteVerbEdit(object sender, EventArgs e) => ProcessEditVerb(sender as AddInVerb, HostSystem);

        private bool ExecuteVerb_Delete(object sender, EventArgs e) => ProcessDeleteVerb(sender as AddInVerb);

        private bool ExecuteVerbFindInMap(object sender, EventArgs e) => ProcessFindInMap(sender as AddInVerb, HostSystem);

        private bool ExecuteVerbNew(object sender, EventArgs e) => GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);

        private bool ExecuteVerbShowAll(object sender, EventArgs e) => ProcessShowAllVerb(sender as AddInVerb, HostSystem);

        /// <summary>
        /// Sends the verb's selected objects to the host's DataVisualizer as search objects. It
        /// acts only when the sender is an AddInVerb with at least one object, and it returns true
        /// in every case.
        /// </summary>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            if (sender is AddInVerb == true)
            {
                var dataTosend = sender as AddInVerb;
                if (dataTosend != null && dataTosend.DsoList.Count > 0)
                {
                    DataSet args = Utilities.GenerateArgs(new object[]
                    {
                        "objects", dataTosend.DsoList
                    });

                    // The call targets Host with the instance wildcard and passes the object list
                    // under the argument name objects.
                    InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);
                }
            }
            return true;
        }

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public override void Shutdown()
        {
            // Removes the class-image method that PublishEventsAndMethods published, before the
            // base shutdown runs.
            UnpublishGetClassImageSourceMethod(GetClassImageSource);
            base.Shutdown();
        }

    }
}
