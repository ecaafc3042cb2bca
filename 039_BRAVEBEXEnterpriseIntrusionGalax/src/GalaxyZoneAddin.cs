/*
 * Client add-in for GalaxyZoneLite objects: it publishes methods to the client framework, builds
 * the verbs shown for zones, reports zone health, supplies journal-to-alert enum maps and maps UI
 * verbs to classes. The framework first calls PublishEventsAndMethods, which pairs each published
 * method row with a handler. GetVerbs keeps the first selected object in _dsoPoint, and its Pivot
 * branch uses that object to check the panel and to register bypass/reset callbacks. The bypass
 * and reset handlers turn the selected zone into a device-to-zone-index dictionary and send it as
 * a Notify service request. Dispose removes the callbacks before running Shutdown, which
 * unpublishes the class image source method.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// The attribute gives the add-in name the framework uses; the same string is used as the owner
    /// name in the published method rows and in every verb built below.
    /// </summary>
    [AddIn("GalaxyZoneAddin")]
    public class GalaxyZoneAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Set by GetVerbs from the first element of the Instance argument and kept between calls.
        /// The Pivot branch reads its Enabled and DeviceGUID fields, and
        /// RegisterObjectKeyClientCallback uses its TypeFullName as the callback filter.
        /// </summary>
        private DataServiceObject _dsoPoint;

        #region Publish Events and Methods

        #region GetClassImageSource

        /// <summary>
        /// Handler passed to PublishGetClassImageSourceMethod; it hands the request to the base
        /// generic helper with StateImageSourceBase as the type argument. Shutdown passes this same
        /// method to UnpublishGetClassImageSourceMethod.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }
        #endregion

        /// <summary>
        /// Dispose(true) unregisters the zone callbacks and then runs Shutdown; SuppressFinalize
        /// tells the runtime not to finalize this instance afterwards.
        /// </summary>
        public void Dispose() 
        { 
            Dispose(true); 
            GC.SuppressFinalize(this);        
        }

        /// <summary>
        /// Callback removal runs on both paths, but Shutdown, which also unpublishes the image
        /// source method, runs only when disposing is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            UnRegisterObjectKeyClientCallback();

            if (disposing)
                Shutdown();
        }

        /// <summary>
        /// This method is used to register the desired public events and methods of the add-in for consumption by other add-ins.
        /// This method is called at add-in startup by the client framework.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // The publication DataSet is keyed to this instance and must contain a "Methods"
            // table, which the next statement indexes by name.
            DataSet publishedEventsAndMethods = Utilities.CreatePublication(InstanceId);

            // Publish out the events and methods for consumption by other add-ins
            DataTable methodsTable = publishedEventsAndMethods.Tables["Methods"];

            // Get Verbs
            methodsTable.Rows.Add("GalaxyZoneAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>",
                "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");

            // The owner and method strings must match the row just added so that callers who read
            // the publication reach this handler.
            RegisterMethodHandler("GalaxyZoneAddin", "GetVerbs", GetVerbs);

            //Method Get Health Info
            methodsTable.Rows.Add(typeof(GalaxyZoneLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the Galaxy Zone's health information");
            // Here the owner is the GalaxyZoneLite full type name rather than the add-in name, so
            // the health method is published against the data type.
            RegisterMethodHandler(typeof(GalaxyZoneLite).FullName, "GetHealthInfo", GetHealthInfo);

            //Method GetJournalToAlertMaps
            methodsTable.Rows.Add("GalaxyZoneAddin", "GetJournalToAlertMaps", "out,out", "Type[],Dictionary<string, EnumInfo[]>[]",
                "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports");
            // Paired with the row above by the same owner and method strings.
            RegisterMethodHandler("GalaxyZoneAddin", "GetJournalToAlertMaps", GetJournalToAlertMaps);

            //GetClassImageSource
            PublishGetClassImageSourceMethod(methodsTable, GetClassImageSource);

            //Publish changes to client framework
            PublishEventsAndMethods(InstanceId, publishedEventsAndMethods);
        }

        #region GetHealthInfo
        /// <summary>
        /// Reads the DataObject argument and returns a new DataSet holding a single HealthInfo
        /// argument. When the argument is missing, or it does not convert to a GalaxyZoneLite,
        /// HealthInfo is null. Otherwise it holds one device property (the name) and two status
        /// properties (supervision, then hardware).
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // The typed default of null makes a missing DataObject argument come back as null
            // instead of throwing.
            CoreDSO dataObject = Utilities.GetArgValue(methodArgs, "DataObject", (CoreDSO)null);
            if (dataObject == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // The negated pattern assigns zoneLite only when the conversion yields a
            // GalaxyZoneLite; any other lite type, or null, ends here.
            if (!(GuiStaticLibrary.GetLiteDsoFromCoreDso(dataObject) is GalaxyZoneLite zoneLite))
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // DeviceInfo and StatusInfo are filled by AddRange, so they are expected to be
            // non-null lists on a new HealthInfo.
            var healthInfo = new HealthInfo();
            
            var deviceInfo = GetDeviceInfo(zoneLite);
            // GetDeviceInfo always returns a one-element list, so this branch always runs.
            if (deviceInfo != null)
            {
                healthInfo.DeviceInfo.AddRange(deviceInfo);
            }
            
            var statusInfo = GetStatusInfo(zoneLite);
            // GetStatusInfo always returns a list, possibly empty, so this branch always runs.
            if (statusInfo != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfo);
            }

            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// Returns a one-element list: the property "Name" with its localized display label and the
        /// zone's Name as the value.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(GalaxyZoneLite zoneLite)
        {           
            return new List<DeviceInfoProperty> {
                new DeviceInfoProperty
                {
                    PropertyName = "Name",
                    DisplayName =  ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                    PropertyValue = zoneLite.Name
                }
            };     
        }

        /// <summary>
        /// Collects the supervision status first and the hardware status second. Both helpers
        /// always return an object, so the list always has two entries in that order.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(GalaxyZoneLite zoneLite)
        {
            var statusInfoList = new List<StatusInfoProperty>();

            // Despite its name, this helper reports the zone's GalaxyInputSupervisionStatus, not
            // an armed state.
            var armedStatusInfo = GetArmedStatusInfo(zoneLite);
            if (armedStatusInfo != null)
            {
                statusInfoList.Add(armedStatusInfo);
            }

            var hwStatusInfo = GetHwStatusInfo(zoneLite);
            if (hwStatusInfo != null)
            {
                statusInfoList.Add(hwStatusInfo);
            }            

            return statusInfoList;
        }

        /// <summary>
        /// Static cache of the seven supervision states, shared by every instance of the add-in. It
        /// is built on the first health request and reused afterwards. Keys are the integer values
        /// of the enum members.
        /// </summary>
        private static Dictionary<int, StateInfo> bypassResetStateDictionary = null;
        /// <summary>
        /// Builds a status property for GalaxyInputSupervisionStatus whose States is the shared
        /// seven-entry map. CurrentState is filled only when the zone's status is one of those
        /// keys. For example, a zone in ZoneMasked gets ZoneMasked's StateInfo, while a value
        /// outside the seven leaves CurrentState at whatever StatusInfoProperty starts with.
        /// </summary>
        private static StatusInfoProperty GetArmedStatusInfo(GalaxyZoneLite zoneLiteLite)
        {
            var armedStatusInfo = new StatusInfoProperty()
            {
                Name = "GalaxyInputSupervisionStatus",
                DisplayName = "GalaxyInputSupervisionStatus",
                Type = typeof(GalaxyInputSupervisionStatus)
            };

            // The map is created once and not rebuilt afterwards, so a change to the listed states
            // takes effect only in a new process.
            if (bypassResetStateDictionary == null)
            {
                bypassResetStateDictionary = new Dictionary<int, StateInfo>
                {
                    { Convert.ToInt32(GalaxyInputSupervisionStatus.OpenLoop), GalaxyInputSupervisionStatus.OpenLoop.GetHealthStateInfo() },
                    { Convert.ToInt32(GalaxyInputSupervisionStatus.Trouble), GalaxyInputSupervisionStatus.Trouble.GetHealthStateInfo() },
                    { Convert.ToInt32(GalaxyInputSupervisionStatus.Tamper), GalaxyInputSupervisionStatus.Tamper.GetHealthStateInfo() },
                    { Convert.ToInt32( GalaxyInputSupervisionStatus.SoakTest), GalaxyInputSupervisionStatus.SoakTest.GetHealthStateInfo() },
                    { Convert.ToInt32( GalaxyInputSupervisionStatus.ClosedLoop), GalaxyInputSupervisionStatus.ClosedLoop.GetHealthStateInfo() },
                    { Convert.ToInt32( GalaxyInputSupervisionStatus.ZoneMasked), GalaxyInputSupervisionStatus.ZoneMasked.GetHealthStateInfo() },
                    { Convert.ToInt32( GalaxyInputSupervisionStatus.ZoneFaulted), GalaxyInputSupervisionStatus.ZoneFaulted.GetHealthStateInfo() },
                };
            }
            // Every returned property points States at the same static dictionary instance.
            armedStatusInfo.States = bypassResetStateDictionary;

            // Convert.ToInt32 on an enum value gives its underlying number, matching how the keys
            // were built.
            if (bypassResetStateDictionary != null && bypassResetStateDictionary.ContainsKey(Convert.ToInt32(zoneLiteLite.GalaxyInputSupervisionStatus)))
            {
                armedStatusInfo.CurrentState = bypassResetStateDictionary[Convert.ToInt32(zoneLiteLite.GalaxyInputSupervisionStatus)];
            }

            return armedStatusInfo;
        }

        /// <summary>
        /// Static cache of the eight hardware states, built once and shared across instances the
        /// same way as the supervision map.
        /// </summary>
        private static Dictionary<int, StateInfo> hwStateDictionary = null;
        /// <summary>
        /// Same scheme as GetArmedStatusInfo, but for GalaxyInputHardwareStatus, with eight mapped
        /// states from Faulted through Closed. A hardware status not among them leaves CurrentState
        /// unset.
        /// </summary>
        private static StatusInfoProperty GetHwStatusInfo(GalaxyZoneLite zoneLiteLite)
        {
            var hwStatusInfo = new StatusInfoProperty()
            {
                Name = "GalaxyInputHardwareStatus",
                DisplayName = "GalaxyInputHardwareStatus",
                Type = typeof(GalaxyInputHardwareStatus)
            };

            if (hwStateDictionary == null)
            {
                hwStateDictionary = new Dictionary<int, StateInfo>
                 {
                     { Convert.ToInt32(GalaxyInputHardwareStatus.Faulted), GalaxyInputHardwareStatus.Faulted.GetHealthStateInfo() },
                     { Convert.ToInt32(GalaxyInputHardwareStatus.Masked), GalaxyInputHardwareStatus.Masked.GetHealthStateInfo() },
                     { Convert.ToInt32(GalaxyInputHardwareStatus.HighResistance), GalaxyInputHardwareStatus.HighResistance.GetHealthStateInfo() },
                     { Convert.ToInt32( GalaxyInputHardwareStatus.LowResistance), GalaxyInputHardwareStatus.LowResistance.GetHealthStateInfo() },
                     { Convert.ToInt32( GalaxyInputHardwareStatus.OpenCircuit), GalaxyInputHardwareStatus.OpenCircuit.GetHealthStateInfo() },
                    { Convert.ToInt32( GalaxyInputHardwareStatus.ShortCircuit), GalaxyInputHardwareStatus.ShortCircuit.GetHealthStateInfo() },
                    { Convert.ToInt32( GalaxyInputHardwareStatus.Open), GalaxyInputHardwareStatus.Open.GetHealthStateInfo() },
                    { Convert.ToInt32( GalaxyInputHardwareStatus.Closed), GalaxyInputHardwareStatus.Closed.GetHealthStateInfo() },
                };
            }
            // All hardware status properties share this one dictionary as their States.
            hwStatusInfo.States = hwStateDictionary;

            if (hwStateDictionary != null && hwStateDictionary.ContainsKey(Convert.ToInt32(zoneLiteLite.GalaxyInputHardwareStatus)))
            {
                hwStatusInfo.CurrentState = hwStateDictionary[Convert.ToInt32(zoneLiteLite.GalaxyInputHardwareStatus)];
            }

            return hwStatusInfo;
        }
        #endregion

        #region GetJournalToAlertMaps

        /// <summary>
        /// Writes two arguments into the incoming methodArgs and returns that same DataSet.
        /// AlertSourceType names GalaxyZoneLite. JournalToAlertMap maps one journal message type
        /// name to four EnumInfo entries: zone alarm, supervision, input state and input hardware.
        /// In each entry, index i of EnumValueNames must match index i of TranslatedEnumValueNames,
        /// so a new value has to be added at the same position in both arrays.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // GalaxyZoneLite is the only type this add-in declares as an alert source.
            var alertSourceTypes = new[] { typeof(GalaxyZoneLite) };

            Dictionary<string, EnumInfo[]> journalToAlertMap = new Dictionary<string, EnumInfo[]>();

            // The key is a type name in string form, so it must match the full name of the journal
            // message type exactly; the dictionary holds just this one key.
            journalToAlertMap.Add("BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects.JournalGalaxyMessage",
                new EnumInfo[]
                {
                    new EnumInfo()
                    {
                        // Only Alarm and AlarmRestore are offered for the alarm enum. The raw
                        // names come from ToString and the labels from the resource lookup for the
                        // same name.
                        EnumType = typeof(ZoneAlarmStatus),
                        TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(ZoneAlarmStatus).FullName),
                        EnumValueNames = new string[]
                        {
                            ZoneAlarmStatus.Alarm.ToString(),
                            ZoneAlarmStatus.AlarmRestore.ToString(),
                        },
                        TranslatedEnumValueNames = new string[]
                        {
                            ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatus), ZoneAlarmStatus.Alarm.ToString()),
                            ManagedResources.GetTranslatedEnumValue(typeof(ZoneAlarmStatus), ZoneAlarmStatus.AlarmRestore.ToString()),
                        }
                    },
                    new EnumInfo()
                    {
                         EnumType = typeof(GalaxyInputSupervisionStatusEnum),
                         TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(GalaxyInputSupervisionStatusEnum).FullName),
                         EnumValueNames = new string[] 
                         { 
                             GalaxyInputSupervisionStatusEnum.ZoneMasked.ToString(),
                             GalaxyInputSupervisionStatusEnum.ZoneFaulted.ToString(), 
                             GalaxyInputSupervisionStatusEnum.ZoneSupervisionFail.ToString(), 
                             GalaxyInputSupervisionStatusEnum.Bypass.ToString(), 
                             GalaxyInputSupervisionStatusEnum.Suspended.ToString(), 
                             GalaxyInputSupervisionStatusEnum.SoakTest.ToString(), 
                             GalaxyInputSupervisionStatusEnum.Reset.ToString(), 
                             GalaxyInputSupervisionStatusEnum.ClosedLoop.ToString(), 
                             GalaxyInputSupervisionStatusEnum.OpenLoop.ToString(),
                             GalaxyInputSupervisionStatusEnum.Trouble.ToString(),
                             GalaxyInputSupervisionStatusEnum.Tamper.ToString(),
                             GalaxyInputSupervisionStatusEnum.SoakTestAndOmitted.ToString(),
                         },
                         TranslatedEnumValueNames = new string[] 
                         { 
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.ZoneMasked.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.ZoneFaulted.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.ZoneSupervisionFail.ToString()), 
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.Bypass.ToString()), 
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.Suspended.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.SoakTest.ToString()), 
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.Reset.ToString()), 
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.ClosedLoop.ToString()), 
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.OpenLoop.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.Trouble.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.Tamper.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputSupervisionStatusEnum), GalaxyInputSupervisionStatusEnum.SoakTestAndOmitted.ToString()),
                         }
                    },
                    new EnumInfo()
                    {
                        EnumType = typeof(InputStateStatusEnum),
                        TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(InputStateStatusEnum).FullName),
                        EnumValueNames = new string[]
                         {
                             InputStateStatusEnum.Active.ToString(),
                             InputStateStatusEnum.Inactive.ToString(),
                             InputStateStatusEnum.Disabled.ToString(),
                         },
                        TranslatedEnumValueNames = new string[]
                         {
                             ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatusEnum), InputStateStatusEnum.Active.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatusEnum), InputStateStatusEnum.Inactive.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(InputStateStatusEnum), InputStateStatusEnum.Disabled.ToString()),
                         }
                    },
                    new EnumInfo()
                        {
                        EnumType = typeof(GalaxyInputHardwareStatusEnum),
                        TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(GalaxyInputHardwareStatusEnum).FullName),
                        EnumValueNames = new string[]
                         {
                             GalaxyInputHardwareStatusEnum.Closed.ToString(),
                             GalaxyInputHardwareStatusEnum.Open.ToString(),
                             GalaxyInputHardwareStatusEnum.ShortCircuit.ToString(),
                             GalaxyInputHardwareStatusEnum.OpenCircuit.ToString(),
                             GalaxyInputHardwareStatusEnum.LowResistance.ToString(),
                             GalaxyInputHardwareStatusEnum.HighResistance.ToString(),
                             GalaxyInputHardwareStatusEnum.Masked.ToString(),
                             GalaxyInputHardwareStatusEnum.Faulted.ToString(),
                         },
                        TranslatedEnumValueNames = new string[]
                         {
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.Closed.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.Open.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.ShortCircuit.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.OpenCircuit.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.LowResistance.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.HighResistance.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.Masked.ToString()),
                             ManagedResources.GetTranslatedEnumValue(typeof(GalaxyInputHardwareStatusEnum), GalaxyInputHardwareStatusEnum.Faulted.ToString()),
                         }
                    },
            });

            // SetArgValue takes methodArgs by ref, so the returned DataSet is the caller's
            // argument set with these values added.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", alertSourceTypes);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", journalToAlertMap);
            return methodArgs;
        }
        #endregion

        #endregion

        #region Public UI Properties

        /// <summary>
        /// Builds a new table on every read that maps GalaxyZoneLite plus a verb (Edit, ClassImage,
        /// ContextMenu, HealthImage) to a class in this assembly. The first row comes from
        /// GenerateArgs and the other three are appended to the same table.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // For a non-generic type, ToString returns the same text as FullName, so these
                // rows and the FullName rows below name the type the same way.
                DataSet uiTypeNames = Utilities.GenerateArgs(
                    "Type", typeof(GalaxyZoneLite).ToString(),
                    "Verb", "Edit",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(GalaxyZoneAddinEdit).FullName);

                // The rows below are appended to the table GenerateArgs created, which is expected
                // to be the first table in the set.
                DataTable unitIdentityTable = uiTypeNames.Tables[0];

                // Assembly.GetExecutingAssembly().Location is the path of this add-in's own
                // assembly, so every listed class must live here.
                Utilities.AddRowToTable(ref unitIdentityTable,
                    "Type", typeof(GalaxyZoneLite).ToString(),
                    "Verb", "ClassImage",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(GalaxyZoneAddinClassImage).FullName);

                Utilities.AddRowToTable(ref unitIdentityTable,
                        "Type", typeof(GalaxyZoneLite).FullName,
                        "Verb", "ContextMenu",
                        "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                        "Class", typeof(GalaxyZoneAddinContextMenu).FullName);

                Utilities.AddRowToTable(ref unitIdentityTable,
                        "Type", typeof(GalaxyZoneLite).FullName,
                        "Verb", "HealthImage",
                        "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                        "Class", typeof(GalaxyZoneHealthImage).FullName);

                // Returns a set with four rows, one for each UI verb.
                return uiTypeNames;
            }
        }

        /// <summary>
        /// Builds the add-in description on each read, with the invariant culture so formatting
        /// does not depend on the user's locale. MultiInstance is true, so the table name ends with
        /// InstanceId to keep it distinct between instances.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                DataSet addInInfo = new DataSet("AddInInfo") { Locale = CultureInfo.InvariantCulture };

                DataTable addInData = Utilities.GenerateTable("GalaxyZoneAddin." + InstanceId,
                    "AddInName", "GalaxyZoneAddin",
                    "AddInInstance", InstanceId,
                    "DisplayName", "Object",
                    "TypeList", new Type[] { typeof(GalaxyZoneLite) },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[] { typeof(GalaxyZoneLite) },
                    "RoleTabTypeList", new string[] { "GalaxyZoneAddin_Tab" },
                    "RoleGroupTypeList", new string[] { "GalaxyZoneAddin_Group" },
                    "RoleIconTypeList", new string[] { "_4232_Zone" }
                    );
                // The description is returned as a DataSet holding this one table.
                addInInfo.Tables.Add(addInData);

                return addInInfo;
            }
        }
        #endregion

        #region Verb Handling

        /// <summary>
        /// Reads Context, Datatype, Instance and ExecuteVerb, then builds the verb list for the
        /// context and stores it in Verbs on the same DataSet. A missing Context becomes
        /// NonSpecific, which matches no case and gives an empty list. A context string that is not
        /// a VerbContext name makes Enum.Parse throw; the catch then traces the message and returns
        /// null instead of the argument set.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                string datatype = Utilities.GetArgValue(methodArgs, "Datatype", string.Empty);
                string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.NonSpecific.ToString());
                VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);

                // The argument is read as object and cast with as, so a missing value or another
                // type gives null. In that case _dsoPoint keeps whatever an earlier call set.
                CoreDSO[] objectList = Utilities.GetArgValue(methodArgs, "Instance", default(object)) as CoreDSO[];
                if (objectList != null)
                {
                    _dsoPoint = objectList[0].ToDataServiceObject();
                }
                string executeVerb = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
                List<AddInVerb> verbs = new List<AddInVerb>();

                switch (verbContext)
                {
                    // Pane and ContextMenu get the same seven verbs. Bypass and Reset are offered
                    // here without the enabled and panel checks that Pivot applies, and Find in
                    // Map and Find in Journal are offered without a count check.
                    case VerbContext.Pane:
                    case VerbContext.ContextMenu:
                        // A null handler means this verb carries no callback of its own here;
                        // Show, Edit, Delete and Find in Journal are built this way in this
                        // branch.
                        verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "LanneDex.CrossFire.Common.Core.DenyRead",
                            ManagedResources.FindResourceString("Show"),
                            null, 0, true, null));

                        verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "LanneDex.CrossFire.Common.Core.DenyUpdate",
                            ManagedResources.FindResourceString("Edit"),
                            null, 0, true, null));

                        verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "LanneDex.CrossFire.Common.Core.DenyDelete",
                            ManagedResources.FindResourceString("Delete"),
                            null, 0, true, null));

                        // The Bypass verb in this context calls ExecuteVerbBypass, which builds
                        // and sends the bypass notification for the first selected zone.
                        verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "ZoneAddin.Bypass",
                            ManagedResources.FindResourceString("Galaxy_ZoneAddin_Bypass"),
                            null, 0, true, ExecuteVerbBypass));

                        verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "ZoneAddin.Reset",
                            ManagedResources.FindResourceString("Galaxy_ZoneAddin_Reset"),
                            null, 0, true, ExecuteVerbReset));

                        verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "DenyFindInMap",
                            ManagedResources.FindResourceString("DenyFindInMap"),
                            null, 1, true, ExecuteVerbFindInMap));

                        verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "DenyFindInJournal",
                            ManagedResources.FindResourceString("DenyFindInJournal"),
                            null, 0, true, null));
                        break;

                    // Module context offers one command, Show All, with the zone icon.
                    case VerbContext.Module:
                        ImageSource newIcon = ManagedResources.FindResourceImageSource("_4232_Zone");

                        AddInCommand newCommand = new AddInCommand(
                            "GalaxyZoneAddin", datatype, objectList, "LanneDex.CrossFire.Common.Core.DenyRead",
                            ManagedResources.FindResourceString("ShowAll"),
                            newIcon, 1, true, ExecuteVerbShowAll);
                        verbs.Add(newCommand);
                        break;

                    case VerbContext.Pivot:
                        // The callbacks are registered for the type of _dsoPoint, so this depends
                        // on the instance list having set _dsoPoint earlier in this call. Each
                        // pivot request replaces the earlier registration. UnRegisterObjectKeyClientCallback
                        // removes them when the add-in is disposed.
                        RegisterObjectKeyClientCallback();

                        // Pivot commands carry small icons, sized by
                        // GuiStaticLibrary.SmallIconSize, unlike the Pane and ContextMenu verbs.
                        ImageSource editImage = ManagedResources.FindResourceImageSource("_4232_Zone_Edit", GuiStaticLibrary.SmallIconSize);

                        verbs.Add(new AddInCommand(
                            "GalaxyZoneAddin", datatype, objectList, "LanneDex.CrossFire.Common.Core.DenyUpdate",
                            ManagedResources.FindResourceString("Edit"),
                            editImage, 0, true, ExecuteVerbEdit));

                        ImageSource redIcon = ManagedResources.FindResourceImageSource("Red", GuiStaticLibrary.SmallIconSize);

                        verbs.Add(new AddInCommand(
                            "GalaxyZoneAddin", datatype, objectList, "LanneDex.CrossFire.Common.Core.DenyDelete",
                            ManagedResources.FindResourceString("Delete"),
                            redIcon, 0, true, ExecuteVerb_Delete));

                        // Both parts must hold before Bypass and Reset are offered: the selected
                        // zone's Enabled field converts to true, and its panel passes
                        // CheckPanelAndSyncStatus. Because && short-circuits, the panel lookup
                        // runs only for enabled zones. For example, a disabled zone gets only Edit
                        // and Delete, plus the Find verbs when it is the only one selected.
                        if(Convert.ToBoolean(_dsoPoint["Enabled"]) && CheckPanelAndSyncStatus(_dsoPoint))
                        {
                            verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                            "ZoneAddin.Bypass",
                            ManagedResources.FindResourceString("Galaxy_ZoneAddin_Bypass"),
                            null, 0, true, ExecuteVerbBypass));

                            verbs.Add(new AddInVerb("GalaxyZoneAddin", datatype, objectList,
                                "ZoneAddin.Reset",
                                ManagedResources.FindResourceString("Galaxy_ZoneAddin_Reset"),
                                null, 0, true, ExecuteVerbReset));

                        }
                       
                        // If there is only one object (not more, not less), add more specific verbs
                        if (objectList != null && objectList.Length == 1)
                        {
                            // Find In Journal
                            AddInCommand findInJournal = new AddInCommand(
                                "GalaxyZoneAddin", datatype, objectList, "DenyFindInJournal",
                                ManagedResources.FindResourceString("DenyFindInJournal"),
                                ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize),
                                2, true, ExecuteVerbFindInJournal);

                            // Find in Journal is added before Find in Map, so the list order
                            // differs from the Pane and ContextMenu branch.
                            verbs.Add(findInJournal);

                            // Find in Map
                            ImageSource findInMapIcon = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);

                            verbs.Add(new AddInCommand(
                                "GalaxyZoneAddin", datatype, objectList, "DenyFindInMap",
                                ManagedResources.FindResourceString("DenyFindInMap"),
                                findInMapIcon, 1, true, ExecuteVerbFindInMap));
                        }
                        break;
                }

                // Stored under the "Verbs" name declared in the published signature.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

                return methodArgs;
            }
            catch (Exception ex)
            {
                // Only the message is traced, and the caller receives null instead of a DataSet.
                Trace.WriteLine(String.Concat("Exception details:", ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Finds the panel whose GUID equals the zone's DeviceGUID and reports whether it can take
        /// Bypass and Reset commands.
        /// </summary>
        private bool CheckPanelAndSyncStatus(DataServiceObject dataServiceObject)
        {
            // The zone's DeviceGUID is bound to the single placeholder in the filter. The result
            // is cast with as, so a result that is not a CoreDSO is treated like a missing panel.
            var panelCoreDso = ClientServerConnection.Instance.FindCoreDSO(GalaxyLiteObjects.LiteObjectTypes.GalaxyPanelTypeFullName, "GUID = ?", new object[] { dataServiceObject["DeviceGUID"] }, false) as CoreDSO;
            if (panelCoreDso != null)
            {
                // The panel's fields are read by name from its data service object; the stored
                // values are cast straight to the channel and synchronization enums.
                var panelDso = panelCoreDso.ToDataServiceObject();

                // Bypass and Reset are offered only when the panel's command channel is Online and
                // the panel is neither Synchronizing nor in the StartSynchronization state.
                // A missing panel counts as not ready.
                if ((ChannelStatusEnum)panelDso["CommandChannelStatus"] == ChannelStatusEnum.Online
                    && (PanelSynchronizeStatus)panelDso["SynchronizationStatus"] != PanelSynchronizeStatus.Synchronizing
                    && (PanelSynchronizeStatus)panelDso["SynchronizationStatus"] != PanelSynchronizeStatus.StartSynchronization)
                    return true;
            }
            // Reached when no panel is found or any of the three panel conditions fails.
            return false;
        }

        #endregion

        #region Life Cycle

        /// <summary>
        /// The client framework calls this method when it is ready for the add-in to perform its startup processing.
        /// </summary>
        public override void Startup()
        {
            // Only the base startup runs; method publication happens separately in
            // PublishEventsAndMethods.
            base.Startup();
        }

        /// <summary>
        /// The sender is cast with as, so a sender that is not an AddInVerb reaches
        /// GuiStaticLibrary as null; the result of the edit processing is returned as is.
        /// </summary>
        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        private bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbNew(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Sends every object in the verb's DsoList as the "objects" argument to the host's
        /// DataVisualizer SetSearchOjects method. It does nothing when the sender is not an
        /// AddInVerb or the list is empty, and returns true in every case.
        /// </summary>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            AddInVerb addInVerb = sender as AddInVerb;
            if (addInVerb != null && addInVerb.DsoList.Count > 0)
            {
                DataSet methodArgs = Utilities.GenerateArgs(
                      "objects", addInVerb.DsoList);

                // Issue a search in the journal Viewer
                InvokeMethod(
                "Host",
                "*",
                "DataVisualizer",
                "SetSearchOjects",
                methodArgs);
            }

            return true;
        }

        /// <summary>
        /// The client framework calls this method when it is time for the add-in to perform it shutdown processing.
        /// </summary>
        public override void Shutdown()
        {
            // The image source method is unpublished before the base shutdown runs; Dispose
            // reaches this through Dispose(true).
            UnpublishGetClassImageSourceMethod(GetClassImageSource);
            base.Shutdown();
        }

        /// <summary>
        /// Each call removes both handlers before adding them again, so only one registration per
        /// event type is kept. The filter array names only _dsoPoint's type, so callbacks fire only
        /// for that object type. NotificationReturn.None is passed on both registrations.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            UnRegisterObjectKeyClientCallback();
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ZoneBypassEventArgs),
                    new string[] { _dsoPoint.TypeFullName }, ZoneBypassActionOccured, LanneDex.CrossFire.Common.Core.NotificationReturn.None);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ZoneResetEventArgs),
                    new string[] { _dsoPoint.TypeFullName }, ZoneResetActionOccured, LanneDex.CrossFire.Common.Core.NotificationReturn.None);
        }

        /// <summary>
        /// Removal is by event args type and handler, so it needs no type filter and does not
        /// depend on _dsoPoint.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ZoneBypassEventArgs), ZoneBypassActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ZoneResetEventArgs), ZoneResetActionOccured);
        }

        /// <summary>
        /// Handles both the server callback for ZoneBypassEventArgs and the Bypass verb via
        /// ExecuteVerbBypass. It acts only when the sender is an AddInVerb, and only on the first
        /// object in its DsoList. It sends a single-entry map from device ID to the list of zone
        /// indexes. For example, DeviceID "3" and ZoneIndex "12" become {3: [12]}, which goes to
        /// the client interface engine's Notify with the object and true.
        /// </summary>
        private void ZoneBypassActionOccured(object sender, EventArgs e)
        {
            try
            {
                var addInVerb = sender as AddInVerb;
                if (addInVerb != null)
                {
                    var dso = addInVerb.DsoList[0];
                    if (dso != null)
                    {
                        // Both fields are parsed from their string form, so a non-numeric value
                        // throws FormatException, which the catch below only traces.
                        var bypassZones = new Dictionary<int, List<int>>()
                        {
                            { int.Parse(dso["DeviceID"].ToString()), new List<int>() { int.Parse(dso["ZoneIndex"].ToString()) } },
                        };

                        // The first constructor argument is passed as null; only the zone map
                        // carries data.
                        var args = new GalaxyZoneBypassEventArgs(null, bypassZones);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { dso, args, true });
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Same flow as the bypass handler, but it builds GalaxyZoneResetEventArgs. It handles both
        /// the ZoneResetEventArgs callback and the Reset verb, and sends one device ID mapped to
        /// the first object's zone index through Notify.
        /// </summary>
        private void ZoneResetActionOccured(object sender, EventArgs e)
        {
            try
            {
                var addInVerb = sender as AddInVerb;
                if (addInVerb != null)
                {
                    var dso = addInVerb.DsoList[0];
                    if (dso != null)
                    {
                        var resetZones = new Dictionary<int, List<int>>()
                        {
                            { int.Parse(dso["DeviceID"].ToString()), new List<int>() { int.Parse(dso["ZoneIndex"].ToString()) } },
                        };

                        var args = new GalaxyZoneResetEventArgs(null, resetZones);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { dso, args, true });

                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Always reports success, even when the handler did nothing or caught an exception.
        /// </summary>
        private bool ExecuteVerbBypass(object sender, EventArgs e)
        {
            ZoneBypassActionOccured(sender, e);

            return true;
        }

        /// <summary>
        /// Always returns true, like ExecuteVerbBypass, whatever the reset handler did.
        /// </summary>
        private bool ExecuteVerbReset(object sender, EventArgs e)
        {
            ZoneResetActionOccured(sender, e);

            return true;
        }

        /// <summary>
        /// Only a CoreDSO yields an image source built for that object; any other input, including
        /// null, returns null.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
                return null;

            return new GalaxyZoneAddinClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// Ignores the type and returns a default image source, the same result as the type-name
        /// overload and GetDefaultClassImageSource.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new GalaxyZoneAddinClassImageSource();
        }

        /// <summary>
        /// The type name is not used; every name gets a default image source.
        /// </summary>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new GalaxyZoneAddinClassImageSource();
        }

        /// <summary>
        /// Returns a new default image source on each call.
        /// </summary>
        protected override object GetDefaultClassImageSource()
        {
            return new GalaxyZoneAddinClassImageSource();
        }
        #endregion
    }
}
