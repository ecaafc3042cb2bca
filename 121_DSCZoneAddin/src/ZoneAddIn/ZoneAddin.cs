/*
 * Publishes zone-related services to the add-in host and answers the host's calls for them.
 * PublishEventsAndMethods adds one row per service to a publication DataSet, registers a handler
 * for most of them, and hands the set over. Each handler receives a DataSet of arguments, reads
 * inputs with Utilities.GetArgValue, and returns outputs through SetArgValue or GenerateArgs.
 * UITypeNames and AddInInfo tell the GUI which classes to load for the zone type and how to list
 * the add-in, and GetVerbs builds per-context command lists, some bound to the ExecuteVerb_
 * handlers. The static state dictionary is built on first use and then shared by every instance.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Media;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Resources;
using DSCZoneAddin;
using ConnectedPro.Common.DSC.Objects;
using ConnectedPro.Common.DSC.Common;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using static BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite.ExtensionMethods;

namespace ZoneAddIn
{
    /// <summary>
    /// The purpose of this class is to support some client functionality regarding the Zone.
    /// </summary>
    [AddIn("ZoneAddin")]
    public class ZoneAddin : AddInBase
    {
        #region Instance Variables

        /// <summary>
        /// This instance variable store the type of DSO (cclient DSOLite) this addin supports.
        /// Originally it was to support the database view, and nothing more. Now it supports more.
        /// </summary>
        private Type _liteObjectType = typeof(ZoneLite);

        /// <summary>
        /// Dictionary of supported health states.
        /// </summary>
        private static Dictionary<int, StateInfo> _zoneStateDictionary;

        #endregion

        #region Specific AddIn PublishEventsAndMethods

        /// <summary>
        /// This procedure contains those methods that the rest of the system will need to execute.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // The publication is keyed to this instance, and its "Methods" table takes one row per
            // published method: owner, method name, directions, datatypes, argument names and
            // description, with the three comma lists aligned by position.
            DataSet methodArgDs = Utilities.CreatePublication(InstanceId);

            DataTable methodTable = methodArgDs.Tables["Methods"];

            // The last of the five arguments, Verbs, is the output that GetVerbs writes back into
            // the same DataSet.
            methodTable.Rows.Add("ZoneAddin", "GetVerbs",
                                 "in,in,in,in,out",  // Argument Direction ("in", "out", "in, out")
                                 "string,string,CoreDSO[],string,List<AddInVerb>", // Argument Datatypes
                                 "Context,Datatype,Instance,ExecuteVerb,Verbs", // Argument Names
                                 "Retrieve this addins list of supported verbs.");

            // Health info is published under the ZoneLite full type name rather than "ZoneAddin",
            // so a caller asks for it by data type; the registration below uses the same owner and
            // name pair.
            methodTable.Rows.Add(typeof(ZoneLite).FullName,
                                 "GetHealthInfo",
                                 "in, out", // Argument Direction ("in", "out", "in, out")
                                 "CoreDSO, HealthInfo", // Argument Datatypes
                                 "DataObject, HealthInfo", // Argument Names
                                 "Retrieve the DSC Zone's health information");
            RegisterMethodHandler(typeof(ZoneLite).FullName, "GetHealthInfo", GetHealthInfo);

            // The owner "ZoneAddin" and the name "GetVerbs" passed here match the row added above.
            RegisterMethodHandler("ZoneAddin", "GetVerbs", GetVerbs);

            // Post event that another client addin can listen to for clear journal information.
            methodTable.Rows.Add("ZoneAddin", "GetJournalToAlertMaps",
                                "out,out", // Argument Direction ("in", "out", "in, out")
                                "Type,Dictionary<string, EnumInfo[]>", // Argument Datatypes
                                "AlertSourceType,JournalToAlertMap", // Argument Names
                                "get the datatypes and the Alert Messages that it supports");
            // Both declared arguments are outputs, and the handler reads nothing from its input.
            RegisterMethodHandler("ZoneAddin", "GetJournalToAlertMaps", GetJournalToAlertMaps);

            // Shutdown passes this same method group to UnpublishGetClassImageSourceMethod to
            // withdraw it again.
            PublishGetClassImageSourceMethod(methodTable, GetClassImageSource);

            // Publish changes.
            PublishEventsAndMethods(InstanceId, methodArgDs);
        }

        /// <summary>
        /// Serves as the delegate given both to the publish call and to the unpublish call in
        /// Shutdown.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        /// <summary>
        /// This is the only variant that hands the caller's object to ZoneClassImageSource; the
        /// three below ignore their argument and build a default one.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            return new ZoneClassImageSource(dataObject);
        }

        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new ZoneClassImageSource();
        }

        /// <summary>
        /// Any type name yields the same default source as the two neighbouring overrides.
        /// </summary>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new ZoneClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new ZoneClassImageSource();
        }

        /// <summary>
        /// Get the health information for a given Zone DSO.
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // Get the Input argument, the DSO.
            CoreDSO dataObject = Utilities.GetArgValue(methodArgs, "DataObject", (CoreDSO)null);
            // When the DataObject argument is absent, GetArgValue returns the null default and the
            // call answers with a null HealthInfo rather than throwing.
            if (dataObject == null)
                return Utilities.GenerateArgs("HealthInfo", null);

            // ReSharper disable once AssignNullToNotNullAttribute
            var receiverLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dataObject) as ZoneLite;
            // The `as` cast gives null when the lite object is not a ZoneLite, for example a DSO
            // of another device type, and the answer is then also a null HealthInfo.
            if (receiverLite == null)
                return Utilities.GenerateArgs("HealthInfo", null);

            // Filled in two parts; both helpers return a list in every case, so the null checks
            // below only guard the AddRange calls.
            var healthInfo = new HealthInfo();

            //Device info
            var deviceInfo = GetDeviceInfo(receiverLite);
            if (deviceInfo != null)
            {
                // At present this adds a single Name property.
                healthInfo.DeviceInfo.AddRange(deviceInfo);
            }

            //Device status
            var statusInfo = GetStatusInfo(receiverLite);
            if (statusInfo != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfo);
            }


            // The result goes back wrapped under the "HealthInfo" output name that was published
            // for this method.
            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// Get device info
        /// </summary>
        /// <param name="receiverLite"></param>
        /// <returns></returns>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(ZoneLite receiverLite)
        {
            var result = new List<DeviceInfoProperty>();

            // The label comes from a shared resource key, while the value is the zone's own name.
            result.Add(new DeviceInfoProperty
            {
                PropertyName = "Name",
                DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"),
                PropertyValue = receiverLite.Name
            });


            return result;
        }

        /// <summary>
        /// Get device status info
        /// </summary>
        /// <param name="receiverLite"></param>
        /// <returns></returns>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(ZoneLite receiverLite)
        {
            var result = new List<StatusInfoProperty>();

            // The helper returns an object in every case, so the list always ends up with exactly
            // one status entry.
            var communicationStatus = GetCommunicationStatusInfo(receiverLite);
            if (communicationStatus != null)
                result.Add(communicationStatus);

            return result;
        }

        /// <summary>
        /// Get communication status info.
        /// </summary>
        /// <param name="receiverLite"></param>
        /// <returns></returns>
        private static StatusInfoProperty GetCommunicationStatusInfo(ZoneLite receiverLite)
        {
            // Name and DisplayName are both the literal "ZoneStatus", not a resource lookup, and
            // Type records which enum the state keys come from.
            StatusInfoProperty result = new StatusInfoProperty()
            {
                Name = "ZoneStatus",
                DisplayName = "ZoneStatus",
                Type = typeof(DSCZoneStatus)
            };

            // The table is static, so it is built on the first call by any instance and reused
            // afterwards; its keys are the integer values of seven DSCZoneStatus members, and its
            // values come from GetHealthStateInfo.
            if (_zoneStateDictionary == null)
            {
                _zoneStateDictionary = new Dictionary<int, StateInfo>
                {
                    [(int)DSCZoneStatus.Normal] = DSCZoneStatus.Normal.GetHealthStateInfo(),
                    [(int)DSCZoneStatus.Alarm] = DSCZoneStatus.Alarm.GetHealthStateInfo(),
                    [(int)DSCZoneStatus.Unknown] = DSCZoneStatus.Unknown.GetHealthStateInfo(),
                    [(int)DSCZoneStatus.Fault] = DSCZoneStatus.Fault.GetHealthStateInfo(),
                    [(int)DSCZoneStatus.NotReady] = DSCZoneStatus.NotReady.GetHealthStateInfo(),
                    [(int)DSCZoneStatus.Open] = DSCZoneStatus.Open.GetHealthStateInfo(),
                    [(int)DSCZoneStatus.Tamper] = DSCZoneStatus.Tamper.GetHealthStateInfo()
                };
            }

            // Every result shares the same dictionary reference as its full set of possible
            // states.
            result.States = _zoneStateDictionary;
            // For a zone in Alarm, the key (int)DSCZoneStatus.Alarm is found and its state info
            // becomes CurrentState; a status value without an entry leaves CurrentState unset.
            if (_zoneStateDictionary != null && _zoneStateDictionary.ContainsKey((int)receiverLite.ZoneStatus))
            {
                result.CurrentState = _zoneStateDictionary[(int)receiverLite.ZoneStatus];
            }
            return result;
        }

        /// <summary>
        /// Be able to publish the mapping from journal the the text of the events in the Alert
        /// To forcefuly map every string then the enumvaluetype must exist in resx file.
        /// replace the EnumType to string, to manually add things.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {

            // Keys are full names of journal message types, and each value lists which enum values
            // of that message map to alert texts.
            var log2resxTranslation = new Dictionary<string, EnumInfo[]>();
            // Only zone state-change journal entries are mapped here.
            log2resxTranslation.Add("ConnectedPro.Common.DSC.Common.DSCObjectChangedState", new EnumInfo[]
            {
                new EnumInfo()
                {
                    // EnumValueNames and TranslatedEnumValueNames are parallel arrays: "ZoneAlarm"
                    // pairs with the translated DSCZoneStatus.Alarm, and so on through Open.
                    // Reordering or extending one without the other pairs the wrong texts.
                    EnumType = typeof(JournalLogZoneObjectChangeStateCodes),
                    EnumValueNames = new string[]
                    {
                        "ZoneAlarm",
                        "ZoneTamper",
                        "ZoneFault",
                        "ZoneOpen",
                    },
                    TranslatedEnumValueNames = new string[]{
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Alarm.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Tamper.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Fault.ToString()),
                        ManagedResources.GetTranslatedEnumValue(typeof(DSCZoneStatus), DSCZoneStatus.Open.ToString()),
                    },
                    InheritTimeZoneFromParent = true
                }
            });
            // The incoming DataSet is reused as the reply, and both published outputs are written
            // into it.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", typeof(ZoneLite));
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", log2resxTranslation);
            return methodArgs;
        }

        #endregion

        #region Specific AddIn UITypeNames (Edit pages, Toolbar, ContextMenu)

        /// <summary>
        /// This procedure is needed to tell the GUI in which context a certain element can be displayed.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // The first row creates the table with the Edit entry, and every later row is
                // appended to its Tables[0]; each row names the assembly path and class the GUI
                // loads for that zone verb.
                DataSet uiTypeNameDs = Utilities.GenerateArgs(
                    "Type", _liteObjectType.FullName,
                    "Verb", "Edit",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(DSCZoneAddin.Edit).FullName);

                DataTable uiTypeNameDt = uiTypeNameDs.Tables[0];
                // `Type.ToString()` yields the same full name as FullName for this non-generic
                // type, so this row keys on the same string as the others.
                Utilities.AddRowToTable(ref uiTypeNameDt,
                                        "Type", _liteObjectType.ToString(),
                                        "Verb", "Toolbar",
                                        "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(RibbonBarElements).FullName);
                // Points the ContextMenu verb at ContextMenuCollection, which then fetches its
                // items from the context-menu verbs built in GetVerbs.
                Utilities.AddRowToTable(ref uiTypeNameDt,
                                        "Type", _liteObjectType.FullName,
                                        "Verb", "ContextMenu",
                                        "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(ContextMenuCollection).FullName);

                // Publish class image.
                Utilities.AddRowToTable(ref uiTypeNameDt,
                                        "Type", typeof(ZoneLite).ToString(),
                                        "Verb", "ClassImage",
                                        "Assembly", typeof(ZoneClassImage).Assembly.Location,
                                        "Class", typeof(ZoneClassImage).FullName);
                // The health image row uses this assembly's location, while the class image row
                // above takes the assembly that holds ZoneClassImage.
                Utilities.AddRowToTable(ref uiTypeNameDt,
                                        "Type", typeof(ZoneLite).FullName,
                                        "Verb", "HealthImage",
                                        "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(DSCZoneHealthImage).FullName);
                // The caller receives five rows: Edit, Toolbar, ContextMenu, ClassImage and
                // HealthImage.
                return uiTypeNameDs;
            }
        }

        #endregion

        #region AddIn startup and shutdown procedures

        /// <summary>
        /// This procedure provides a description of the Zone AddIn components to the GUI.
        /// This always uses the supplied_name to identify it.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // The display name is a fixed literal, not a resource lookup, so it is not
                // translated.
                string strDisplayName = "Intrusion";

                DataSet addinInfoDs = new DataSet("AddInInfo");
                // The invariant locale keeps the DataSet's formatting independent of the user's
                // culture.
                addinInfoDs.Locale = CultureInfo.InvariantCulture;

                // Add table containing the AddIn Information.
                DataTable addInInfoDt = Utilities.GenerateTable("ZoneAddin." + InstanceId,
                                                                "AddInName", "ZoneAddin",
                                                                "AddInInstance", InstanceId,
                                                                "DisplayName", strDisplayName,
                                                                "TypeList", new Type[] { _liteObjectType },
                                                                "MultiInstance", true,
                                                                "Unloadable", true,
                                                                "IsHost", false,
                                                                "IsGUI", true,
                                                                "GUIPosition", "",
                                                                "HasVerbs", true,
                                                                "RoleBaseTypeList", new Type[] { _liteObjectType },
                                                                "RoleTabTypeList", new string[] { "ZoneAddin_Setup" },
                                                                "RoleGroupTypeList", new string[] { "ZoneAddin_Tab" },
                                                                "RoleIconTypeList", new string[] { "_4232_Zone" }
                                                                );
                // The info table is named "ZoneAddin." plus the instance id, so an instance "1"
                // gives "ZoneAddin.1", which keeps multiple instances apart.
                addinInfoDs.Tables.Add(addInInfoDt);

                return addinInfoDs;
            }
        }

        /// <summary>
        /// This allows the Zone AddIn to startup.
        /// </summary>
        public override void Startup()
        {
        }

        /// <summary>
        /// This allows the Zone AddIn to properly close down.
        /// </summary>
        public override void Shutdown()
        {
            // Withdraws the image-source method published in PublishEventsAndMethods, using the
            // same method group.
            UnpublishGetClassImageSourceMethod(GetClassImageSource);
        }
        #endregion

        #region GetVerbs Support (command structure for toolbars and context menu)

        /// <summary>
        /// Function used by the XWidget, and any Addin, to get the supported verbs (actions) for a particular datatype in a particular context.
        /// </summary>
        public DataSet GetVerbs(DataSet methodArgs)
        {
            // The verb's own type is always ZoneLite, while the requested type comes from the
            // arguments and defaults to the same name.
            string verbDataType = typeof(ZoneLite).FullName;
            string requestedDataType = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            // The context defaults to ObjectBlock, and Enum.Parse throws ArgumentException for a
            // string that names no VerbContext member; the match is case-sensitive.
            string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.ObjectBlock.ToString());
            VerbContext contextEnum = (VerbContext)Enum.Parse(typeof(VerbContext), context);

            // Reading the value as object and then using `as` turns a value of any other type into
            // null instead of raising a cast error.
            CoreDSO[] filteredSelectedDsos = Utilities.GetArgValue<object>(methodArgs, "Instance", null) as CoreDSO[];

            string verb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);

            List<AddInVerb> verbs = new List<AddInVerb>();
            // DataChecklist, History and any unlisted context fall through with an empty list,
            // which is still returned under "Verbs".
            switch (contextEnum)
            {
                // Object blocks and search results receive four commands built from only an
                // identifier and resource text, with no image or handler attached.
                case VerbContext.ObjectBlock:
                case VerbContext.SearchResult:
                    verbs.Add(new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyRead")));
                    verbs.Add(new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("LanneDex.CrossFire.Common.Core.DenyUpdate")));
                    verbs.Add(new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap")));
                    verbs.Add(new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal")));
                    break;

                case VerbContext.DataChecklist:
                    break;

                // The ShowAll icon is loaded only when the requested type is ZoneLite; otherwise
                // the command carries a null image.
                case VerbContext.Toolbar:
                    ImageSource imageShowAll = null;
                    if (requestedDataType == typeof(ZoneLite).FullName)
                    {
                        imageShowAll = ManagedResources.FindResourceImageSource("_4232_Zone_ShowAll");
                    }
                    verbs.Add(new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imageShowAll, 0, true, ExecuteVerb_ShowAll));
                    break;

                case VerbContext.ContextMenu:
                    ImageSource imageEdit = ManagedResources.FindResourceImageSource("_4232_Zone_Edit", GuiStaticLibrary.ContextMenuIconSize);
                    verbs.Add(new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), imageEdit, 0, true, ExecuteVerb_Edit));

                    // Find in Journal is offered only when exactly one DSO is selected, so a null
                    // selection or several selections leave it out.
                    if (filteredSelectedDsos != null && filteredSelectedDsos.Length == 1)
                    {
                        var FindInDatView = new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"),
                            ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.ContextMenuIconSize), 1, true, ExecuteVerb_FindInJournal);
                        verbs.Add(FindInDatView);
                    }
                    // Find in Map is added for any selection, including none.
                    ImageSource imageFindInMap = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.ContextMenuIconSize);
                    verbs.Add(new AddInCommand(verbDataType, requestedDataType, filteredSelectedDsos, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), imageFindInMap, 1, true, ExecuteVerb_FindInMap));
                    break;

                case VerbContext.History:
                    break;


            }

            // The built list goes back in the "Verbs" output of the same DataSet, matching the out
            // argument published for GetVerbs.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
            return methodArgs;
        }

        private bool ExecuteVerb_New(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Delegates to the shared library, passing the clicked verb and the host system.
        /// </summary>
        private bool ExecuteVerb_Edit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            // A sender that is not an AddInVerb, or a verb with an empty DsoList, does nothing,
            // yet the method still returns true.
            if (sender is AddInVerb verbObject)
            {
                if (verbObject.DsoList.Count > 0)
                {
                    DataSet arg = Utilities.GenerateArgs("objects", verbObject.DsoList);
                    // Sends the selected objects to the host's DataVisualizer under the method
                    // name "SetSearchOjects", spelled as the host expects it.
                    InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", arg);
                }
            }
            return true;
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        /// <summary>
        /// Handles the Toolbar ShowAll command by passing the verb and host system to the shared
        /// library.
        /// </summary>
        private bool ExecuteVerb_ShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_View(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessViewVerb(sender as AddInVerb, HostSystem, null);
        }

        /// <summary>
        /// Handles the context menu's Find in Map command in the same way, returning the library's
        /// result.
        /// </summary>
        private bool ExecuteVerb_FindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }
        #endregion
    }
}
