/*
 * Plugs intrusion-panel partitions into the host client as an add-in. It publishes method handlers
 * for verbs, health info, journal alert maps and class images, and it declares the UI classes and
 * metadata the host uses for the partition type. The host calls PublishEventsAndMethods, and later
 * calls back into the registered handlers with DataSet arguments. GetVerbs stores the first
 * selected object in the dsoPoint field and builds a list of verbs that depends on the context.
 * The arm/disarm, system test, edit, find and show-all callbacks run only when the user picks one
 * of those verbs. GetHealthInfo fetches the partition again and maps its armed, ready and
 * alarm-in-memory values through static dictionaries that every instance shares. Shutdown, which
 * Dispose(true) also reaches, removes the class-image method.
 */
namespace PartitionAddin
{
    using TORLEVO.Enterprise.Client.Core.Objects;
    using IntrusionLiteObjects;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.AddIn;
    using JALBERIO.Unified.Client.Framework.Interfaces;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.AddIn;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Data;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Media;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    
    /// <summary>
    /// Implementation of the Partition Add-in
    /// </summary>
    [AddIn("ITV2PartitionAddin")]
    public class PartitionAddin : AddInBase, IDisposable
    {
        #region Class Constants

        /// <summary>
        /// Arm/Disarm operation permission name.
        /// </summary>
        public static readonly string DenyPartitionArmDisarm = "BRAVEBEX.Intrusion.ITV2.Partition.ArmDisarm";

        /// <summary>
        /// The string constant of Partition System Test operation.
        /// </summary>
        public static readonly string DenyPartitionSystemTest = "BRAVEBEX.Intrusion.ITV2.Partition.SystemTest";
        #endregion Class Constants

        #region Private Fields
        /// <summary>
        /// Written by GetVerbs from the first element of the Instance argument, then replaced by
        /// the server's copy when the lookup finds one. It is read only inside the Update branch of
        /// that same GetVerbs call, so it holds the last selection until the next call overwrites
        /// it.
        /// </summary>
        private DataServiceObject dsoPoint;
        #endregion

        /// <summary>
        /// Gets the Class Image
        /// </summary>
        /// <param name="methodArgs">Method Arguments</param>
        /// <returns>Method Data</returns>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            // Receives the class-image handler's calls after PublishGetClassImageSourceMethod
            // registers it. The generic argument passes StateImageSourceBase to the base helper,
            // and the overrides at the end of the class return Itv2PartitionClassImageSource
            // objects.
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        #region IDisposable Members

        /// <summary>
        /// Dispose any resources
        /// </summary>
        public void Dispose()
        {
            // Runs the managed clean-up path, which ends in Shutdown, so disposing the add-in also
            // removes the class-image method publication.
            Dispose(true);
            // Tells the runtime not to finalize this object, because Dispose has already released
            // its resources.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose any resources
        /// </summary>
        /// <param name="disposing">true to dispose managed resources</param>
        protected virtual void Dispose(bool disposing)
        {
            // A false argument does nothing here, because this class owns only managed state that
            // is released through Shutdown.
            if (disposing)
            {
                Shutdown();
            }
        }

        #endregion

        /// <summary>
        /// Publish Events and Methods
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Builds a publication DataSet for this add-in instance. Each row added to its Methods
            // table holds an owner, a method name, comma-separated directions, types and argument
            // names, and a description. The three lists in a row must line up by position; for
            // GetVerbs there are five of each.
            DataSet ps = Utilities.CreatePublication(InstanceId);
            DataTable methods = ps.Tables["Methods"];

            #region GetVerbs Method
            // Lists GetVerbs' inputs (Context, Datatype, Instance, ExecuteVerb) and its one output
            // Verbs. These are the keys GetVerbs reads from and writes to methodArgs.
            methods.Rows.Add(
            "ITV2PartitionAddin",
            "GetVerbs",
            "in,in,in,in,out",
            "string,string,CoreDSO,string,List<AddinVerb>",
            "Context,Datatype,Instance,ExecuteVerb,Verbs",
            "Retrieve this addins list of supported verbs.");

            // Routes calls to this owner and method name pair to GetVerbs. The row above only
            // describes the method, so both the row and this registration are needed for callers
            // to find and reach it.
            RegisterMethodHandler("ITV2PartitionAddin", "GetVerbs", GetVerbs);

            #endregion

            #region GetHealthInfo

            // Health info is published under the partition type's full name, not the add-in name,
            // so requests are keyed by object type. Its argument names DataObject and HealthInfo
            // match what GetHealthInfo reads and returns.
            methods.Rows.Add(
            typeof(Itv2PartitionLite).FullName,
            "GetHealthInfo",
            "in, out",
            "CoreDSO, HealthInfo",
            "DataObject, HealthInfo",
            "Retrieve the Neo Partition's health information");

            // Must use the same owner string as the row above, typeof(Itv2PartitionLite).FullName,
            // or the handler and its description would be under different keys.
            RegisterMethodHandler(typeof(Itv2PartitionLite).FullName, "GetHealthInfo", this.GetHealthInfo);

            #endregion

            #region GetJournalToAlertMaps

            // The output names AlertSourceType and JournalToAlertMap are the exact keys that
            // GetJournalToAlertMaps sets, so renaming one side needs the same change on the other.
            methods.Rows.Add(
            "ITV2PartitionAddin",
            "GetJournalToAlertMaps",
            "out,out",
            "Type,Dictionary<string, EnumInfo[]>",
            "AlertSourceType,JournalToAlertMap",
            "get the datatypes and the Alert Messages that it supports");

            // The owner here is the plain add-in name, as with GetVerbs, not the partition type
            // name used for health info.
            RegisterMethodHandler("ITV2PartitionAddin", "GetJournalToAlertMaps", this.GetJournalToAlertMaps);

            #endregion

            #region GetClassImageSource
            // Adds the class-image method rows and handler through the base helper. Shutdown
            // removes them with the same GetClassImageSource delegate, so both calls must keep
            // naming that method.
            PublishGetClassImageSourceMethod(methods, GetClassImageSource);
            #endregion

            // Sends the finished publication to the host. Rows added to the table after this call
            // would not be part of it, so this must stay last.
            PublishEventsAndMethods(InstanceId, ps);
        }

        /// <summary>
        /// Retrieve the user interface types associated with this add-in.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // Each row binds a (Type, Verb) pair to a class in this assembly that the host can
                // load. The first row maps the edit action on partitions to PartitionEdit. For
                // these non-generic types, ToString and FullName give the same string, so rows
                // using either form key the same type.
                DataSet ds = Utilities.GenerateArgs(
                    "Type", typeof(Itv2PartitionLite).ToString(),
                    "Verb", ClientInterfaceNames.EditAction,
                    "Assembly", Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(PartitionEdit).FullName);

                #region ClassImage
                // Takes the single table GenerateArgs created, so the rows appended below join the
                // same table. The property then returns four rows: edit, class image, context menu
                // and health image.
                DataTable uiTable = ds.Tables[0];
                Utilities.AddRowToTable(
                ref uiTable,
                "Type", typeof(Itv2PartitionLite).ToString(),
                "Verb", StateImageSourceBase.ClassImageVerb,
                "Assembly", Assembly.GetExecutingAssembly().Location,
                "Class", typeof(Itv2PartitionClassImage).FullName);
                #endregion ClassImage

                #region ContextMenu
                Utilities.AddRowToTable(
                ref uiTable,
                "Type", typeof(Itv2PartitionLite).FullName,
                "Verb", ClientInterfaceNames.ContextMenu,
                "Assembly", Assembly.GetExecutingAssembly().Location,
                "Class", typeof(Itv2PartitionContextMenu).FullName);
                #endregion ContextMenu

                #region HealthImage
                Utilities.AddRowToTable(
                ref uiTable,
                "Type", typeof(Itv2PartitionLite).FullName,
                "Verb", ClientInterfaceNames.HealthImage,
                "Assembly", Assembly.GetExecutingAssembly().Location,
                "Class", typeof(Itv2PartitionHealthImage).FullName
                );

                #endregion

                return ds;
            }
        }

        /// <summary>
        /// Retrieve the definition of the Add-in.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // An invariant locale keeps the DataSet's formatting of values the same whatever
                // the user's culture is.
                DataSet rc = new DataSet("AddInInfo") { Locale = CultureInfo.InvariantCulture };
                // The table name is "Partition" with InstanceId appended, so an instance id of 2
                // gives Partition2. MultiInstance true lets the host create several instances,
                // each of which describes itself under its own table name.
                DataTable dt =
                    Utilities.GenerateTable(
                        "Partition" + InstanceId,
                        "AddInName", "ITV2PartitionAddin",
                        "AddInInstance", InstanceId,
                        "DisplayName", "Partition",
                        "TypeList", new[] { typeof(Itv2PartitionLite) },
                        "MultiInstance", true,
                        "Unloadable", true,
                        "IsHost", false,
                        "IsGUI", true,
                        "GUIPosition", string.Empty,
                        "HasVerbs", true,
                        "RoleBaseTypeList", new[] { typeof(Itv2PartitionLite) },
                        "RoleTabTypeList", new[] { "Itv2PartitionAddin_Setup" },
                        "RoleGroupTypeList", new[] { "Itv2PartitionAddin_Group" },
                        "RoleIconTypeList", new[] { "_4230_Partition" });
                // The returned DataSet carries exactly this one table.
                rc.Tables.Add(dt);
                return rc;
            }
        }

        /// <summary>
        /// Used to get partition Enum value.
        /// </summary>
        /// <param name="methodArgs">Method Arguments</param>
        /// <returns>Method Data</returns>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // Reported as AlertSourceType, which tells the caller that the mappings below apply to
            // partition objects.
            Type[] types = { typeof(Itv2PartitionLite) };
            // Keyed by a journal message type name. The value lists three EnumInfo entries: armed
            // state, ready state and alarm-in-memory status.
            Dictionary<string, EnumInfo[]> dict = new Dictionary<string, EnumInfo[]>();
            dict.Add(
                "BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects.JournalITV2Message",
                new[] 
                { 
                    new EnumInfo() 
                    { 
                        // EnumValueNames and TranslatedEnumValueNames pair up by index. For
                        // example, index 3 is "Disarm" in the first array and the Disarm
                        // translation in the second, so adding or reordering a value means editing
                        // both arrays the same way. Unknown is not among these ten armed values.
                        EnumType = typeof(PartitionArmedStateEnum), 
                        EnumValueNames = new[] { "ArmWithNoEntryDelay","AwayArm", "AwayArmWithNoEntryDelay", "Disarm", "NightArm", "NightArmWithNoEntryDelay", "QuickArm","StayArm","StayArmWithNoEntryDelay","UserArm" },
                        TranslatedEnumValueNames = 
                            new[] 
                            { 
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.ArmWithNoEntryDelay.ToString()), 
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.AwayArm.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.AwayArmWithNoEntryDelay.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.Disarm.ToString()), 
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.NightArm.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.NightArmWithNoEntryDelay.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.QuickArm.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.StayArm.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.StayArmWithNoEntryDelay.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionArmedStateEnum), PartitionArmedStateEnum.UserArm.ToString())
                            }                               
                    },
                    new EnumInfo() 
                    { 
                        EnumType = typeof(PartitionReadyStateEnum), 
                        EnumValueNames = new[] { "NotReady","Ready"},
                        TranslatedEnumValueNames = 
                            new[] 
                            { 
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionReadyStateEnum), PartitionReadyStateEnum.NotReady.ToString()), 
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionReadyStateEnum), PartitionReadyStateEnum.Ready.ToString()),
                            }                               
                    },
                    new EnumInfo() 
                    { 
                        EnumType = typeof(PartitionAlarmInMemoryStatusEnum), 
                        EnumValueNames = new[] { "NoAlarmsInMemory","AlarmsInMemory"},
                        TranslatedEnumValueNames = 
                            new[] 
                            { 
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmInMemoryStatusEnum), PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory.ToString()), 
                                ManagedResources.GetTranslatedEnumValue(typeof(PartitionAlarmInMemoryStatusEnum), PartitionAlarmInMemoryStatusEnum.AlarmsInMemory.ToString()),
                            }                               
                    }
                });

            // The outputs are written into the incoming methodArgs, which is returned. The caller
            // gets its own DataSet back with the outputs added.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", types);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", dict);

            return methodArgs;
        }

        /// <summary>
        /// Get Health Information for the current Object
        /// </summary>
        /// <param name="methodArgs">Method args</param>
        /// <returns>Method Data</returns>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // A missing DataObject argument falls back to null, which is handled by the early
            // return below.
            CoreDSO dsoPartition = Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);
            if (dsoPartition == null)
            {
                // The caller still gets a DataSet with a HealthInfo entry, holding null, instead
                // of a null result.
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // Looks the partition up on the server again by ObjectID, so the health values come
            // from that fetched copy, not from the passed object. If the lookup fails or returns
            // another type, one of the as-casts gives null.
            var partitionLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(
                ClientServerConnection.Instance.FindCoreDSO(
                new Itv2PartitionLite().DsoType,
                "ObjectID = ?",
                new object[] { dsoPartition["ObjectID"] },
                false) as CoreDSO) as Itv2PartitionLite;

            // Covers both a partition that is not found and a result that is not an
            // Itv2PartitionLite.
            if (partitionLite == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // Filled from two helpers. The null checks below pass in every case, because both
            // helpers return new lists.
            HealthInfo healthInfo = new HealthInfo();

            var deviceInfo = GetDeviceInfo(partitionLite);
            if (deviceInfo != null)
            {
                healthInfo.DeviceInfo.AddRange(deviceInfo);
            }

            var statusInfo = GetStatusInfo(partitionLite);
            if (statusInfo != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfo);
            }

            // Wraps the filled HealthInfo under the same HealthInfo key that the null paths use.
            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        #region Private Methods

        #region Add-in Specific DeviceInfo and StatusInfo.

        /// <summary>
        /// Get DeviceInfo of Partition
        /// </summary>
        /// <param name="partitionLite">Partition</param>
        /// <returns>The Device Info</returns>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(Itv2PartitionLite partitionLite)
        {
            // Device info holds only the partition name, with its label taken from the shared
            // resource string.
            return new List<DeviceInfoProperty>()
            {
                new DeviceInfoProperty()
                {
                    PropertyName = "Name",
                    DisplayName = ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                    PropertyValue = partitionLite.Name
                }
            };
        }

        /// <summary>
        /// Get StatusInfo of Component.
        /// </summary>
        /// <param name="partitionLite">Component</param>
        /// <returns>The Status Info</returns>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(Itv2PartitionLite partitionLite)
        {
            // Each of the three helpers returns a new non-null object, so the list always holds
            // three entries in a fixed order: armed, ready, then alarm in memory.
            List<StatusInfoProperty> statusInfoPropertyCollection = new List<StatusInfoProperty>();

            // Each helper attaches a shared state dictionary and sets CurrentState only when the
            // partition's value is one of that dictionary's keys.
            var armedStatusInfoProperty = GetArmedStatusInfo(partitionLite);
            if (armedStatusInfoProperty != null)
            {
                statusInfoPropertyCollection.Add(armedStatusInfoProperty);
            }

            var readyStatusInfoProperty = GetReadyStatusInfo(partitionLite);
            if (readyStatusInfoProperty != null)
            {
                statusInfoPropertyCollection.Add(readyStatusInfoProperty);
            }

            var alarmInMemoryStatusInfoProperty = GetAlarmInMemoryStatusInfo(partitionLite);
            if (alarmInMemoryStatusInfoProperty != null)
            {
                statusInfoPropertyCollection.Add(alarmInMemoryStatusInfoProperty);
            }

            return statusInfoPropertyCollection;
        }

        /// <summary>
        /// Dictionary for ArmedState info to health state mapping.
        /// </summary>
        private static Dictionary<int, StateInfo> _armedStateDictionary = null;

        /// <summary>
        /// Dictionary for ReadyState info to health state mapping.
        /// </summary>
        private static Dictionary<int, StateInfo> _readyStateDictionary = null;

        /// <summary>
        /// Dictionary for AlarmInMemoryStatus info to health state mapping.
        /// </summary>
        private static Dictionary<int, StateInfo> _alarmInMemoryStatusDictionary = null;

        /// <summary>
        /// Get the Armed StatusInfoProperty.
        /// </summary>
        /// <param name="partitionLite">Component</param>
        /// <returns>The Arned StatusInfoProperty</returns>
        private static StatusInfoProperty GetArmedStatusInfo(Itv2PartitionLite partitionLite)
        {
            // Typed with the lite armed-state enum. The journal map above uses
            // PartitionArmedStateEnum instead, so the two enums must be kept in step by hand.
            var statusInfoProperty = new StatusInfoProperty() { Name = "ArmedState", DisplayName = "ArmedState", Type = typeof(PartitionArmedStateLiteEnum) };

            // Built on the first call and then reused by every later call on every instance,
            // because the field is static.
            if (_armedStateDictionary == null)
            {
                // Has fourteen entries: Unknown, the ten journal-mapped states, and
                // InstantStayArm, GlobalAwayArm and GlobalStayArm. The collection initializer
                // calls Add, so two members that cast to the same int would throw
                // ArgumentException on the first call.
                _armedStateDictionary = new Dictionary<int, StateInfo>()
                {
                    { (int)PartitionArmedStateLiteEnum.Unknown, PartitionArmedStateLiteEnum.Unknown.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.ArmWithNoEntryDelay, PartitionArmedStateLiteEnum.ArmWithNoEntryDelay.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.AwayArm, PartitionArmedStateLiteEnum.AwayArm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.AwayArmWithNoEntryDelay, PartitionArmedStateLiteEnum.AwayArmWithNoEntryDelay.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.Disarm, PartitionArmedStateLiteEnum.Disarm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.NightArm, PartitionArmedStateLiteEnum.NightArm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.NightArmWithNoEntryDelay, PartitionArmedStateLiteEnum.NightArmWithNoEntryDelay.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.QuickArm, PartitionArmedStateLiteEnum.QuickArm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.StayArm, PartitionArmedStateLiteEnum.StayArm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.StayArmWithNoEntryDelay, PartitionArmedStateLiteEnum.StayArmWithNoEntryDelay.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.UserArm, PartitionArmedStateLiteEnum.UserArm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.InstantStayArm, PartitionArmedStateLiteEnum.InstantStayArm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.GlobalAwayArm, PartitionArmedStateLiteEnum.GlobalAwayArm.GetHealthStateInfo() },
                    { (int)PartitionArmedStateLiteEnum.GlobalStayArm, PartitionArmedStateLiteEnum.GlobalStayArm.GetHealthStateInfo() }
                };
            }

            // Assigns the shared dictionary itself, not a copy, so anything that changes States
            // changes it for all partitions.
            statusInfoProperty.States = _armedStateDictionary;

            // After the lazy build the null test always passes. ContainsKey decides the outcome:
            // an ArmStatus that casts to an int not in the table leaves CurrentState at whatever
            // StatusInfoProperty set it to.
            if (_armedStateDictionary != null && _armedStateDictionary.ContainsKey((int)partitionLite.ArmStatus))
            {
                statusInfoProperty.CurrentState = _armedStateDictionary[(int)partitionLite.ArmStatus];
            }

            return statusInfoProperty;
        }

        /// <summary>
        /// Get the Ready StatusInfoProperty.
        /// </summary>
        /// <param name="partitionLite">Component</param>
        /// <returns>The Ready StatusInfoProperty</returns>
        private static StatusInfoProperty GetReadyStatusInfo(Itv2PartitionLite partitionLite)
        {
            // Uses the lite ready-state enum, with the same names for Name and DisplayName.
            var statusInfoProperty = new StatusInfoProperty() { Name = "ReadyState", DisplayName = "ReadyState", Type = typeof(PartitionReadyStateLiteEnum) };

            if (_readyStateDictionary == null)
            {
                // Has three entries (NotReady, Ready, Unknown). Here Unknown is a key, while the
                // journal map lists only the first two.
                _readyStateDictionary = new Dictionary<int, StateInfo>()
                {
                    { (int)PartitionReadyStateLiteEnum.NotReady, PartitionReadyStateLiteEnum.NotReady.GetHealthStateInfo() },
                    { (int)PartitionReadyStateLiteEnum.Ready, PartitionReadyStateLiteEnum.Ready.GetHealthStateInfo() },
                    { (int)PartitionReadyStateLiteEnum.Unknown, PartitionReadyStateLiteEnum.Unknown.GetHealthStateInfo() }
                };
            }

            statusInfoProperty.States = _readyStateDictionary;

            // Same lookup rule as the armed state: a ReadyState outside these three keys leaves
            // CurrentState unset.
            if (_readyStateDictionary != null && _readyStateDictionary.ContainsKey((int)partitionLite.ReadyState))
            {
                statusInfoProperty.CurrentState = _readyStateDictionary[(int)partitionLite.ReadyState];
            }

            return statusInfoProperty;
        }

        /// <summary>
        /// Get the AlarmInMemory StatusInfoProperty.
        /// </summary>
        /// <param name="partitionLite">Component</param>
        /// <returns>The AlarmInMemory StatusInfoProperty</returns>
        private static StatusInfoProperty GetAlarmInMemoryStatusInfo(Itv2PartitionLite partitionLite)
        {
            // Reports the lite alarm-in-memory enum for the partition's AlarmInMemoryStatus value.
            var statusInfoProperty = new StatusInfoProperty() { Name = "AlarmInMemoryStatus", DisplayName = "AlarmInMemoryStatus", Type = typeof(PartitionAlarmInMemoryStatusLiteEnum) };

            if (_alarmInMemoryStatusDictionary == null)
            {
                // Three entries, including Unknown, built once and shared like the other two
                // dictionaries.
                _alarmInMemoryStatusDictionary = new Dictionary<int, StateInfo>()
                {
                    { (int)PartitionAlarmInMemoryStatusLiteEnum.AlarmsInMemory, PartitionAlarmInMemoryStatusLiteEnum.AlarmsInMemory.GetHealthStateInfo() },
                    { (int)PartitionAlarmInMemoryStatusLiteEnum.NoAlarmsInMemory, PartitionAlarmInMemoryStatusLiteEnum.NoAlarmsInMemory.GetHealthStateInfo() },
                    { (int)PartitionAlarmInMemoryStatusLiteEnum.Unknown, PartitionAlarmInMemoryStatusLiteEnum.Unknown.GetHealthStateInfo() }
                };
            }

            statusInfoProperty.States = _alarmInMemoryStatusDictionary;

            // An AlarmInMemoryStatus that is not one of the three keys leaves CurrentState unset.
            if (_alarmInMemoryStatusDictionary != null && _alarmInMemoryStatusDictionary.ContainsKey((int)partitionLite.AlarmInMemoryStatus))
            {
                statusInfoProperty.CurrentState = _alarmInMemoryStatusDictionary[(int)partitionLite.AlarmInMemoryStatus];
            }

            return statusInfoProperty;
        }

        #endregion

        /// <summary>
        /// Used to get verb.
        /// </summary>
        /// <param name="methodArgs">
        /// Method Arguments.
        /// </param>
        /// <returns>
        /// Method Data reflecting the 'Verbs' arg.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Used throughout, in particular at Add-in level"),
        SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Adhering to the established pattern even if it means this method is long.")]
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                // A missing Datatype becomes an empty string and is passed unchanged into every
                // verb.
                string type = Utilities.GetArgValue(methodArgs, ArgumentNames.Datatype, string.Empty);
                // A missing Context defaults to the Action name. Enum.Parse is case-sensitive here
                // and throws on any other name, and the catch below then makes the whole call
                // return null.
                string context = Utilities.GetArgValue(methodArgs, ArgumentNames.Context, VerbContext.Action.ToString());
                VerbContext vc = (VerbContext)Enum.Parse(typeof(VerbContext), context);
                object value = null;
                // The null default keeps GetArgValue from failing. The as-cast turns a value that
                // is not a CoreDSO array into null, so every later use of dsoList is guarded.
                CoreDSO[] dsoList = Utilities.GetArgValue(methodArgs, ArgumentNames.Instance, value) as CoreDSO[];
                if (dsoList != null)
                {
                    // Only the first selected object is kept in dsoPoint, so the enabled, panel
                    // and arm checks in the Update branch reflect that one object even when several
                    // are selected. An empty array passes the null check and throws here.
                    this.dsoPoint = dsoList[0].ToDataServiceObject();
                    // Fetches the partition again by object id, so the Update checks use server
                    // data. When the lookup finds nothing, dsoPoint keeps the converted copy of
                    // the selection.
                    var dataServiceObject = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PartitionTypeFullName, ObjectConstants.SqlObjectIdCondition, new object[] { this.dsoPoint[DataServiceObject.ObjectIdField] }, false) as CoreDSO;
                    if (dataServiceObject != null)
                    {
                        this.dsoPoint = dataServiceObject.ToDataServiceObject();
                    }
                }

                string verb = Utilities.GetArgValue(methodArgs, ArgumentNames.ExecuteVerb, string.Empty);

                List<AddInVerb> verbs = new List<AddInVerb>();
                // Decides which verbs to offer. Action and Read give a fixed list, Enterprise
                // gives one show-all command, and Update depends on the partition and panel state.
                // Any other context returns an empty list.
                switch (vc)
                {
                    // Action and Read offer the same six verbs whatever state the partition is in.
                    // Only arm/disarm and system test have callbacks here, so Show, Edit and the
                    // two find verbs carry null handlers.
                    case VerbContext.Action:
                    case VerbContext.Read:
                        verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, ClientConstants.DenyCompleteReadAccessOperationName, ManagedResources.FindResourceString("Show"), null, 0, true, null));
                        verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, ClientConstants.DenyCompleteUpdateAccessOperationName, ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                        // The third argument is the operation name, so DenyPartitionArmDisarm is
                        // the permission name attached to this verb.
                        verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, DenyPartitionArmDisarm, ManagedResources.FindResourceString("DalroMexPartitionArm_Disarm"), null, 0, true, this.ExecuteVerbArmDisarmAction));
                        verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, DenyPartitionSystemTest, ManagedResources.FindResourceString("Itv2SystemTest"), null, 0, true, this.ExecuteVerbSystemTestAction));
                        verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));
                        verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
                        break;
                    // The Enterprise context offers only the show-all command, with the partition
                    // icon, and that command calls ExecuteVerbShowAll.
                    case VerbContext.Enterprise:
                        ImageSource image = ManagedResources.FindResourceImageSource("_4230_Partition");
                        AddInCommand command = new AddInCommand(
                            this.InstanceId,
                            type,
                            dsoList,
                            ClientConstants.DenyCompleteReadAccessOperationName,
                            ManagedResources.FindResourceString(ClientNames.ShowAllName),
                            image,
                            1,
                            true,
                            this.ExecuteVerbShowAll);
                        verbs.Add(command);
                        break;
                    // Update always offers Edit first. The later verbs depend on the selection and
                    // on fetched state.
                    case VerbContext.Update:
                        ImageSource imageUpdate = ManagedResources.FindResourceImageSource("_4230_Partition_Edit", GuiStaticLibrary.SmallIconSize);
                        verbs.Add(
                            new AddInCommand(this.InstanceId, type, dsoList, ClientConstants.DenyCompleteUpdateAccessOperationName, ManagedResources.FindResourceString(ClientNames.EditName), imageUpdate, 0, true, this.ExecuteVerbEdit));
                        // Reads dsoPoint, which is set only when Instance held an array, so an Update
                        // call without instances offers only the commands below.
                        if (dsoList != null && Convert.ToBoolean(this.dsoPoint[ObjectConstants.EnabledFieldName]) && this.CheckPanelAndSyncStatus(this.dsoPoint))
                        {
                            // Arm/disarm appears only when the partition's Enabled field is true
                            // and its panel is online and not synchronizing.
                            verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, DenyPartitionArmDisarm, ManagedResources.FindResourceString("DalroMexPartitionArm_Disarm"), null, 0, true, this.ExecuteVerbArmDisarmAction));
                            
                            // System test also needs the partition to be disarmed or in an unknown
                            // armed state, so an armed partition gets arm/disarm but no system
                            // test.
                            if (this.CheckPartitionArmState(this.dsoPoint))
                            {
                                verbs.Add(new AddInVerb(this.InstanceId, type, dsoList, DenyPartitionSystemTest, ManagedResources.FindResourceString("Itv2SystemTest"), null, 0, true, this.ExecuteVerbSystemTestAction));
                            }
                        }

                        // Find in journal and find in map are offered only for a single selection.
                        // Two or more selected partitions get neither.
                        if (dsoList != null && dsoList.Length == 1)
                        {
                            verbs.Add(new AddInCommand(this.InstanceId, type, dsoList, "DenyFindInJournal", ManagedResources.FindResourceString(ClientNames.Find_in_JournalName), ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize), 2, true, this.ExecuteVerbFindInJournal));

                            ImageSource imageMap = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                            verbs.Add(
                                new AddInCommand(this.InstanceId, type, dsoList, "DenyFindInMap", ManagedResources.FindResourceString(ClientNames.Find_in_MapName), imageMap, 1, true, this.ExecuteVerbFindInMap));
                        }

                        break;
                }

                // The list is stored under Verbs, the output name published for GetVerbs, even
                // when it is empty.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

                return methodArgs;
            }
            catch (Exception ex)
            {
                // Any failure, such as an unknown Context name, an empty Instance array or a
                // failed cast in the state checks, is written to the trace. The method then
                // returns null, so no verbs are offered.
                Trace.WriteLine("Exception details:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Check Panel and Sync- Whether panel is healthy before send the system test
        /// </summary>
        /// <param name="dataServiceObject">dataServiceObject(Partition)</param>
        /// <returns>the panel is healthy</returns>
        private bool CheckPanelAndSyncStatus(DataServiceObject dataServiceObject)
        {
            // Finds the panel whose GUID equals the partition's DeviceGUID, which links each
            // partition to its panel.
            CoreDSO dsoPanel = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PanelTypeFullName, "GUID = ?", new object[] { dataServiceObject["DeviceGUID"] }, false) as CoreDSO;
            if (dsoPanel != null)
            {
                var dsoPaneldataServiceObject = dsoPanel.ToDataServiceObject();
                // Healthy means the panel is Online and its synchronization status is neither
                // Synchronizing nor StartSynchronization. The casts unbox the stored field values.
                // If a value cannot be unboxed to the enum the cast throws, and GetVerbs turns
                // that into a null result.
                if (((OnlineStatusEnum)dsoPaneldataServiceObject["OnlineStatus"] == OnlineStatusEnum.Online) &&
                    ((SynchronizationStatusLiteEnum)dsoPaneldataServiceObject["SynchronizationStatus"] != SynchronizationStatusLiteEnum.Synchronizing) && 
                    ((SynchronizationStatusLiteEnum)dsoPaneldataServiceObject["SynchronizationStatus"] != SynchronizationStatusLiteEnum.StartSynchronization))
                {
                    return true;
                }
            }

            // A panel that is not found counts as not healthy, so the arm/disarm and system-test
            // verbs are left out.
            return false;
        }

        /// <summary>
        /// Check whether the partition is disarmed or in an unknown armed state
        /// </summary>
        /// <param name="dso">The partition</param>
        /// <returns>If the partition is disarmed or its armed state is unknown</returns>
        private bool CheckPartitionArmState(DataServiceObject dso)
        {
            // Fetches the partition again, this time by GUID, and reads ArmStatus as
            // PartitionArmedStateEnum, not the lite enum that the health code uses.
            CoreDSO dsoPartition = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2PartitionTypeFullName, "GUID = ?", new object[] { dso["GUID"] }, false) as CoreDSO;
            if (dsoPartition != null)
            {
                var dsoPartitiondataServiceObject = dsoPartition.ToDataServiceObject();

                // Returns true for Disarm or Unknown. For example, a partition in StayArm falls
                // through to false and gets no system-test verb.
                if (((PartitionArmedStateEnum)dsoPartitiondataServiceObject["ArmStatus"] == PartitionArmedStateEnum.Disarm) || ((PartitionArmedStateEnum)dsoPartitiondataServiceObject["ArmStatus"] == PartitionArmedStateEnum.Unknown))
                {
                    return true;
                }
            }

            // A partition that is not found also gives false.
            return false;
        }
  
        /// <summary>
        /// Systems the test action occurred.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Empty event args.</param>
        private void SystemTestActionOccured(object sender, EventArgs e)
        {
            try
            {
                // ShowDialog blocks until the access-code form closes. The form's okClicked and
                // password fields are read afterwards.
                AccessCodeForm accForm = new AccessCodeForm();

                accForm.ShowDialog();

                // If the dialog is cancelled nothing is sent, and the caller still reports the
                // action as handled.
                if (accForm.okClicked)
                {
                    // Continues only when the sender is an AddInVerb, because the partition to
                    // test comes from its DsoList.
                    AddInVerb addInVerb = sender as AddInVerb;
                    if (addInVerb != null)
                    {
                        // Only the first object in the verb's list is tested. The group number
                        // also comes from this object.
                        CoreDSO coreDSO = addInVerb.DsoList[0];
                        if (coreDSO != null)
                        {
                            // ObjectID is parsed with the invariant culture, and GroupNumber goes
                            // through Convert.ToInt32. Trimming the password removes leading and
                            // trailing spaces typed in the dialog.
                            PartitionSystemTestEventArgs eventArgs =
                                new PartitionSystemTestEventArgs(null, int.Parse(coreDSO["ObjectID"].ToString(), CultureInfo.InvariantCulture), 
                                                                 Convert.ToInt32(coreDSO.ToDataServiceObject()["GroupNumber"]),   
                                                                 accForm.password.Trim());

                            // Sends the test as a Notify request to the client interface engine,
                            // passing the partition, the event args and true.
                            ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine).FullName, "Notify", new object[] { coreDSO, eventArgs, true });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the whole exception, including its stack trace, and returns. The user gets
                // no message from this method.
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Executes the system test action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Empty event args.</param>
        /// <returns>True to indicate that the action has handled.</returns>
        private bool ExecuteVerbSystemTestAction(object sender, EventArgs e)
        {
            // Returns true whether the test was sent, cancelled or failed, because failures are
            // handled inside SystemTestActionOccured.
            this.SystemTestActionOccured(sender, e);
            return true;
        }

        /// <summary>
        /// Executes the verb arm/disarm action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        /// <returns>True to inidicate that the action has handled.</returns>
        private bool ExecuteVerbArmDisarmAction(object sender, EventArgs e)
        {
            AddInVerb addInVerb = sender as AddInVerb;
            // Unlike the system test, the operation form receives the whole selection, so several
            // partitions can be armed or disarmed together.
            if ((addInVerb != null) && (addInVerb.DsoList.Count > 0))
            {
                PartitionOperationForm popForm = new PartitionOperationForm(addInVerb.DsoList);
                // Blocks until the form closes. An empty list or a sender that is not an AddInVerb
                // opens nothing, and the method still returns true.
                popForm.ShowDialog();
            }

            return true;
        }

        /// <summary>
        /// Executes the find in journal verb action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        /// <returns>True to inidicate that the action has handled.</returns>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            AddInVerb addInVerb = sender as AddInVerb;
            if ((addInVerb != null) && (addInVerb.DsoList.Count > 0))
            {
                // Hands the whole selection to the host's DataVisualizer under the objects key, as
                // its search objects.
                DataSet ds = Utilities.GenerateArgs("objects", addInVerb.DsoList);
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", ds);
            }

            return true;
        }

        /// <summary>
        /// Startup.
        /// </summary>
        public override void Startup()
        {
            // Adds no startup work of its own. Publishing happens in PublishEventsAndMethods.
            base.Startup();
        }

        /// <summary>
        /// Executes the verb edit action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        /// <returns>True to inidicate that the action has handled.</returns>
        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            // A sender that is not an AddInVerb becomes null before it is passed on. The result
            // reports whether the edit was handled.
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Executes the verb findinmap action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        /// <returns>True to inidicate that the action has handled.</returns>
        private bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            // Delegates to the shared find-in-map logic, which is offered only in the
            // single-selection Update case.
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Executes the verb show all action.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        /// <returns>True to inidicate that the action has handled.</returns>
        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            // Backs the Enterprise show-all command built in GetVerbs.
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Shutdown.
        /// </summary>
        public override void Shutdown()
        {
            // Removes the class-image handler with the same delegate used when publishing, before
            // the base class shuts down.
            UnpublishGetClassImageSourceMethod(this.GetClassImageSource);
            base.Shutdown();
        }

        /// <summary>
        /// Retrieve the ClassImageSource for the Data Object
        /// </summary>
        /// <param name="dataObject">The data object.</param>
        /// <returns>The ClassImageSource object</returns>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            // Any argument that is not a CoreDSO, including null, gives no image source.
            if (!(dataObject is CoreDSO))
            {
                return null;
            }

            // Binds the image source to this object so it can reflect that partition.
            return new Itv2PartitionClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// Retrieve the ClassImageSource for the Client Type
        /// </summary>
        /// <param name="type">The client type</param>
        /// <returns>The ClassImageSource object</returns>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            // The type argument is not used. Every partition type gets an image source that is not
            // bound to any object.
            return new Itv2PartitionClassImageSource();
        }

        /// <summary>
        /// Retrieve the ClassImageSource for the Client Type Name
        /// </summary>
        /// <param name="typeName">The client type name</param>
        /// <returns>The ClassImageSource object</returns>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            // The type name is not used, and the result is the same unbound image source.
            return new Itv2PartitionClassImageSource();
        }

        /// <summary>
        /// Gets the Default ClassImageSource 
        /// </summary>
        /// <returns>Default ClassImageSource</returns>
        protected override object GetDefaultClassImageSource()
        {
            // The default is the same unbound partition image source that the type-based lookups
            // return.
            return new Itv2PartitionClassImageSource();
        }

        #endregion
    }
}
