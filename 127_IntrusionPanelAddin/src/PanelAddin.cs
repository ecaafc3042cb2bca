/*
 * Supplies the host with everything it needs to show and act on one lite panel object type: UI
 * class names, context verbs, a health summary, journal-to-alert enum lists and class images.
 * PublishEventsAndMethods adds a row per callable method to a publication table and binds each row
 * to a handler, and the host then reaches GetVerbs, GetHealthInfo, GetJournalToAlertMaps and
 * GetClassImageSource through those bindings. GetVerbs stores the first selected instance in the
 * shared dsoPoint field. The arm, disarm, import and export handlers later read that field, so
 * they act on whatever selection the latest GetVerbs call saw. Commands that need the server are
 * sent as event-argument objects in a Notify service request, while the health status maps are
 * static and built lazily on first use.
 */
using JALBERIO.Unified.Client.Core.Misc;

using System;
using System.AddIn;
using System.Data;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Media;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using PartitionArmEventArgs = BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionArmEventArgs;
using PartitionDisarmEventArgs = BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionDisarmEventArgs;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using JALBERIO.Unified.Client.Core.MiscControls;


namespace IntrusionPanelAddin
{
    /// <summary>
    /// The name string in this attribute is also used as the publishing target in
    /// PublishEventsAndMethods, as the first argument of every verb in GetVerbs and as AddInName in
    /// AddInInfo.
    /// </summary>
    [AddIn("ITV2PanelAddin")]
    public class PanelAddin: AddInBase, IDisposable
    {
        #region Private Members
        /// <summary>
        /// Set from the first element of the Instance argument whenever GetVerbs receives a
        /// non-null array, and otherwise left at its previous value, which starts as null.
        /// RegisterObjectKeyClientCallback reads its TypeFullName, and the export, import, arm and
        /// disarm dialogs are all built from it. A verb run after a later GetVerbs call therefore
        /// works on the newer selection, not the one its menu was built for.
        /// </summary>
        private DataServiceObject dsoPoint;
        /// <summary>
        /// Maps from a status value cast to int to the StateInfo used for health display. Because
        /// the field is static, it is created once by its builder method on first call and then
        /// shared by every PanelAddin instance in the process.
        /// </summary>
        private static Dictionary<int, StateInfo> _onlineStateDictionary;
        private static Dictionary<int, StateInfo> _synchronizationStateDictionary;
        private static Dictionary<int, StateInfo> _firmwareDownloadStateDictionary;
        /// <summary>
        /// Trouble maps follow the same lazy, process-wide pattern; each one is filled by its
        /// matching Get…Info builder the first time that builder runs.
        /// </summary>
        private static Dictionary<int, StateInfo> _systemTroubleDictionary;
        private static Dictionary<int, StateInfo> _communicationTroubleDictionary;
        private static Dictionary<int, StateInfo> _sensorTroubleDictionary;
        private static Dictionary<int, StateInfo> _relayTroubleDictionary;
        private static Dictionary<int, StateInfo> _systemPeripheralTroubleDictionary;
        #endregion 

        #region Public Methods
        /// <summary>
        /// Handler behind the class-image method that PublishGetClassImageSourceMethod publishes.
        /// It hands the call to the base generic with StateImageSourceBase as the type argument,
        /// and that generic reaches the GetClassImageSourceFrom… overrides at the end of the class.
        /// Shutdown passes a delegate to this same method when it unpublishes.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        /// <summary>
        /// Removes the four type callbacks first, then runs Dispose(true), which calls Shutdown to
        /// unpublish the class-image method. SuppressFinalize follows because that cleanup has
        /// already run.
        /// </summary>
        public void Dispose()
        {
            UnRegisterObjectKeyClientCallback();
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
       
        /// <summary>
        /// Work happens only when disposing is true. With false, nothing here runs, so Shutdown is
        /// reached only through the public Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                this.Shutdown();
        }

        /// <summary>
        /// Builds the publication for this instance and fills its Methods table with one row per
        /// callable method. Each row holds the target, the method name, the in/out direction list,
        /// the type list, the argument-name list and a description, all as comma-separated strings.
        /// Each row is followed by a RegisterMethodHandler call with the same target and name, so
        /// renaming one side means renaming the other. The base overload at the end sends the
        /// finished publication.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // Create the publication for all contracts and events
            DataSet publication = Utilities.CreatePublication(InstanceId);
            // Rows are added as positional object arrays, so every array below must follow this
            // table's column order.
            DataTable mtable = publication.Tables["Methods"];

            // Add verb list method
            //the following variables correspond to the columns in the methods
            
            mtable.Rows.Add(new object[] 
            {
                "ITV2PanelAddin", 
                "GetVerbs", 
                "in,in,in,in,out", 
                "string,string,CoreDSO,string,List<AddinVerb>", 
                "Context,Datatype,Instance,ExecuteVerb,Verbs", 
                "Retrieve this addins list of supported verbs."
            });

            // GetVerbs reads Context, Datatype, Instance and ExecuteVerb from its DataSet and
            // writes the Verbs list back under the out name declared in the row above.
            RegisterMethodHandler("ITV2PanelAddin", "GetVerbs", new ACVSMethodHandler(this.GetVerbs));

            // The Health for a Neo Panel (therefore Itv2Panel lite)
            var args = new object[]
            {
                typeof(IntrusionLiteObjects.Itv2PanelLite).FullName,
                "GetHealthInfo",
                "in, out",
                "CoreDSO, HealthInfo",
                "DataObject, HealthInfo",
                "Retrieve the Neo Panel's health information"
            };
            // This row's target is the lite panel type's full name rather than the add-in name, so
            // the host looks it up by object type. Its argument names, DataObject in and
            // HealthInfo out, are the keys GetHealthInfo reads and writes.
            mtable.Rows.Add(args);
            // The target string here must equal the first column of the row just added, which is
            // why both take it from the same typeof expression.
            RegisterMethodHandler(typeof(IntrusionLiteObjects.Itv2PanelLite).FullName, "GetHealthInfo", new ACVSMethodHandler(GetHealthInfo));

            mtable.Rows.Add(new object[] 
            {
                "ITV2PanelAddin", 
                "GetJournalToAlertMaps", 
                "out,out", 
                "Type[],Dictionary<string, EnumInfo[]>[]", 
                "AlertSourceType,JournalToAlertMap", 
                "get the datatypes and the Alert Messages that it supports"
            });
            // The out names AlertSourceType and JournalToAlertMap declared in the row above are
            // the keys GetJournalToAlertMaps sets on its argument DataSet.
            RegisterMethodHandler("ITV2PanelAddin", "GetJournalToAlertMaps", new ACVSMethodHandler(this.GetJournalToAlertMaps));

            //When the default image is needed (when we're creating the node)
            PublishGetClassImageSourceMethod(mtable, new ACVSMethodHandler(GetClassImageSource));

            // Publish events and methods in base
            PublishEventsAndMethods(InstanceId, publication);
        }

        /// <summary>
        /// Produces the health view for one panel. A missing DataObject, or one that does not
        /// resolve to the lite panel type, yields a result whose HealthInfo is null. Otherwise the
        /// result carries an identification section with the name and a status section with the
        /// online and synchronization entries.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            // A null default means an absent argument and an explicit null are treated the same by
            // the check below.
            CoreDSO dso = Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);
            if (dso == null)
                return Utilities.GenerateArgs("HealthInfo", null);
            // The as cast turns any other lite type into null, so objects of other types get the
            // empty HealthInfo instead of an exception.
            var panelLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as IntrusionLiteObjects.Itv2PanelLite;
            if (panelLite == null)
                return Utilities.GenerateArgs("HealthInfo", null);

            // Lists are filled only through AddRange, so an empty source leaves the section empty
            // rather than null.
            var healthInfo = new HealthInfo();

            //Device Container (Identification)
            var deviceInfo = GetDeviceInfo(panelLite);
            // GetDeviceInfo always returns a one-item list, so this branch always runs as the code
            // stands.
            if (deviceInfo != null)
                healthInfo.DeviceInfo.AddRange(deviceInfo);

            //Device Container (Status)
            var statusInfo = GetStatusInfo(panelLite);
            // GetStatusInfo always returns a list, though it may be empty if both of its builders
            // returned null.
            if (statusInfo != null)
                healthInfo.StatusInfo.AddRange(statusInfo);

            // GenerateArgs wraps the single HealthInfo value under the out name declared when the
            // method was published.
            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// The identification section has one entry: the panel's Name, labelled with a localized
        /// string from the resource lookup. Changing the label means changing the resource key, not
        /// this code.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {

            return new List<DeviceInfoProperty>
            {
                new DeviceInfoProperty
                {
                    // PropertyName is the fixed key, while DisplayName is the localized label
                    // shown to the user.
                    PropertyName = "Name",
                    DisplayName = ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                    PropertyValue = panelLite.Name
                } 
            };
        }
        /// <summary>
        /// Builds the status section with the online entry first and the synchronization entry
        /// second. Each builder result is added only when it is non-null.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            var ret = new List<StatusInfoProperty>();
            // GetOnlineStatusInfo always returns a new property, so the null check that follows
            // always passes for it.
            var onlineStatus = GetOnlineStatusInfo(panelLite);
            if (onlineStatus != null) ret.Add(onlineStatus);
            var synchronizationStatus = GetSynchronizationStatusInfo(panelLite);
            if (synchronizationStatus != null) ret.Add(synchronizationStatus);
            return ret;
        }
        /// <summary>
        /// Returns one status property. States holds the whole int-to-StateInfo map so the consumer
        /// can show every possible state, and CurrentState is set only when the panel's
        /// OnlineStatus, cast to int, is a key. For example, a value of 3 picks the Online entry, 2
        /// picks Offline and 0 picks Disabled. A value of 1 is not a key, so CurrentState keeps its
        /// default.
        /// </summary>
        private static StatusInfoProperty GetOnlineStatusInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            // Name and DisplayName use the same literal, and Type tells the consumer which enum
            // the state keys come from.
            var ret = new StatusInfoProperty
            {
                Name = "OnlineStatus",
                DisplayName = "OnlineStatus",
                Type = typeof(IntrusionLiteObjects.OnlineStatusLiteEnum),
            };
            // Built on the first call from any instance and reused afterwards. Each StateInfo
            // comes from the GetHealthStateInfo extension for the matching enum member.
            if (_onlineStateDictionary == null)
                _onlineStateDictionary = new Dictionary<int, StateInfo>
                {
                    {0, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.OnlineStatusLiteEnum.Disabled)},
                    {3, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.OnlineStatusLiteEnum.Online)},
                    {2, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.OnlineStatusLiteEnum.Offline)}
                };
            // The property holds a reference to the shared static map, not a copy, so any change
            // made through States would be seen by every later call.
            ret.States = _onlineStateDictionary;
            // ContainsKey guards the indexer below, which would throw KeyNotFoundException for a
            // status value that has no entry.
            if (_onlineStateDictionary != null && _onlineStateDictionary.ContainsKey((int)panelLite.OnlineStatus))
                ret.CurrentState = _onlineStateDictionary[(int)panelLite.OnlineStatus];
            return ret;
        }
        /// <summary>
        /// Follows the same pattern as the online builder. Keys 0, 1, 2 and 3 map to Unknown,
        /// Synchronizing, Synchronized and SynchronizationFailed. A SynchronizationStatus whose int
        /// value is not one of these four gets a property with States filled but no CurrentState.
        /// </summary>
        private static StatusInfoProperty GetSynchronizationStatusInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            var ret = new StatusInfoProperty
            {
                Name = "SynchronizationStatus",
                DisplayName = "SynchronizationStatus",
                Type = typeof(IntrusionLiteObjects.SynchronizationStatusLiteEnum),
            };
            // The entries are listed out of numeric order. A collection initializer calls Add for
            // each one, so adding a duplicate key here would throw ArgumentException the first
            // time the map is built.
            if (_synchronizationStateDictionary == null)
                _synchronizationStateDictionary = new Dictionary<int, StateInfo>
                {
                    {0, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SynchronizationStatusLiteEnum.Unknown)},
                    {3, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SynchronizationStatusLiteEnum.SynchronizationFailed)},
                    {2, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronized)},
                    {1, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronizing)}
                };
            // States is shared across calls in the same way as the online map.
            ret.States = _synchronizationStateDictionary;
            if (_synchronizationStateDictionary != null && _synchronizationStateDictionary.ContainsKey((int)panelLite.SynchronizationStatus))
                ret.CurrentState = _synchronizationStateDictionary[(int)panelLite.SynchronizationStatus];
            return ret;
        }
        /// <summary>
        /// Uses the same lookup over sixteen entries keyed 0 to 16 with 5 left out. A SystemTrouble
        /// value of 9 picks DeviceDelinquency, while a value of 5, or anything above 16, leaves
        /// CurrentState unset.
        /// </summary>
        private static StatusInfoProperty GetSystemTroubleInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            var ret = new StatusInfoProperty
            {
                Name = "SystemTrouble",
                DisplayName = "SystemTrouble",
                Type = typeof(IntrusionLiteObjects.SystemTroubleLiteEnum),
            };
            // The entries are not in key order. Each key must appear only once, because the
            // initializer's Add throws on a repeat.
            if (_systemTroubleDictionary == null)
                _systemTroubleDictionary = new Dictionary<int, StateInfo>
                {
                    {0, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.Normal)},
                    {2, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.GroundFault)},
                    {15, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.IpRemoteServer)},
                    {3, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.AllReceiverNotAvailableStatus)},
                    {10, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.DeviceLowSensitivity)},
                    {8, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.RadioSimFailure)},
                    {7, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.EthernetTrouble)},
                    {4, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.DeviceAcTrouble)},
                    {16, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.OutputLow)},
                    {14, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.SimLockTrouble)},
                    {13, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.RadioLowSignalTrouble)},
                    {11, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.Tlm)},
                    {12, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.PrinterOffline)},
                    {1, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.ModuleAcTrouble)},
                    {6, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.FireTrouble)},
                    {9, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemTroubleLiteEnum.DeviceDelinquency)}
                };
            // States exposes all sixteen entries whatever the panel currently reports.
            ret.States = _systemTroubleDictionary;
            // A panel value missing from the map produces a property without a current state
            // rather than an exception.
            if (_systemTroubleDictionary != null && _systemTroubleDictionary.ContainsKey((int)panelLite.SystemTrouble))
                ret.CurrentState = _systemTroubleDictionary[(int)panelLite.SystemTrouble];
            return ret;
        }
        /// <summary>
        /// Communication trouble has contiguous keys 0 to 10. Key 0 is Normal, 3 is IpPath1Trouble
        /// and 7 is IpPath2Trouble, and 11 or higher has no entry.
        /// </summary>
        private static StatusInfoProperty GetCommunicationTroubleInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            var ret = new StatusInfoProperty
            {
                Name = "CommunicationTrouble",
                DisplayName = "CommunicationTrouble",
                Type = typeof(IntrusionLiteObjects.CommunicationTroubleLiteEnum),
            };
            // Eleven entries, each built once on first use and shared by every instance
            // afterwards.
            if (_communicationTroubleDictionary == null)
                _communicationTroubleDictionary = new Dictionary<int, StateInfo>
                {
                    {0, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.Normal)},
                    {1, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.MissingArcReceiver1)},
                    {2, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.MissingArcReceiver2)},
                    {7, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.IpPath2Trouble)},
                    {6, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.GprsPath)},
                    {5, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.GsmNetwork)},
                    {4, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.GsmTrouble)},
                    {3, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.IpPath1Trouble)},
                    {8, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.PhonePath1)},
                    {9, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.PhonePath2)},
                    {10, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.CommunicationTroubleLiteEnum.RadioPath)}
                };
            ret.States = _communicationTroubleDictionary;
            // The cast reads the enum's underlying int. For example, CommunicationTrouble at 6
            // selects the GprsPath entry.
            if (_communicationTroubleDictionary != null && _communicationTroubleDictionary.ContainsKey((int)panelLite.CommunicationTrouble))
                ret.CurrentState = _communicationTroubleDictionary[(int)panelLite.CommunicationTrouble];
            return ret;
        }
        /// <summary>
        /// Sensor trouble has only keys 0, 4 and 5, so a panel value of 1, 2 or 3 produces a
        /// property with no current state.
        /// </summary>
        private static StatusInfoProperty GetSensorTroubleInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            // This is the same initialization as the other builders, written on one line.
            var ret = new StatusInfoProperty(){Name = "SensorTrouble",DisplayName = "SensorTrouble",
                Type = typeof(IntrusionLiteObjects.SensorTroubleLiteEnum)};
            if (_sensorTroubleDictionary == null)
                _sensorTroubleDictionary = new Dictionary<int, StateInfo>
                {
                    {0, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SensorTroubleLiteEnum.Normal)},
                    {4, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SensorTroubleLiteEnum.FireSensor)},
                    {5, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SensorTroubleLiteEnum.BellTrouble)}
                };
            // The three-entry map is still published in full as the list of possible states.
            ret.States = _sensorTroubleDictionary;
            if (_sensorTroubleDictionary != null && _sensorTroubleDictionary.ContainsKey((int)panelLite.SensorTrouble))
                ret.CurrentState = _sensorTroubleDictionary[(int)panelLite.SensorTrouble];
            return ret;
        }
        /// <summary>
        /// Relay trouble has a two-entry map with keys 0 (Normal) and 2 (RelayTrouble). The method
        /// sets States and returns without reading panelLite.
        /// </summary>
        private static StatusInfoProperty GetRelayTroubleInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            var ret = new StatusInfoProperty
            {
                Name = "RelayTrouble",
                DisplayName = "RelayTrouble",
                Type = typeof(IntrusionLiteObjects.RelayTroubleLiteEnum),
            };
            // Built lazily and shared by every instance, like the other maps.
            if (_relayTroubleDictionary == null)
                _relayTroubleDictionary = new Dictionary<int, StateInfo>
                {
                    {0, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.RelayTroubleLiteEnum.Normal)},
                    {2, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.RelayTroubleLiteEnum.RelayTrouble)}
                };
            ret.States = _relayTroubleDictionary;
            return ret;
        }
        /// <summary>
        /// System peripheral trouble has keys 0 to 7 plus 15, so the values 8 to 14 and anything
        /// above 15 leave CurrentState unset. For example, a value of 15 selects ModuleAuxTrouble.
        /// </summary>
        private static StatusInfoProperty GetSystemPeripheralTroubleInfo(IntrusionLiteObjects.Itv2PanelLite panelLite)
        {
            var ret = new StatusInfoProperty
            {
                Name = "SystemPeripheralTrouble",
                DisplayName = "SystemPeripheralTrouble",
                Type = typeof(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum),
            };
            // Nine entries, listed out of order, each of which must be unique for the
            // initializer's Add calls to succeed.
            if (_systemPeripheralTroubleDictionary == null)
                _systemPeripheralTroubleDictionary = new Dictionary<int, StateInfo>
                {
                    {0, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.Normal)},
                    {3, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.PrinterOffline)},
                    {7, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.RfJamTrouble)},
                    {5, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.RfDeviceNotNetworked)},
                    {1, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.ModuleBatteryChargerTrouble)},
                    {6, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.ModuleBatteryDisconnected)},
                    {4, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.ModuleBatteryMissingTrouble)},
                    {15, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.ModuleAuxTrouble)},
                    {2, IntrusionLiteObjects.ExtensionMethods.GetHealthStateInfo(IntrusionLiteObjects.SystemPeripheralTroubleLiteEnum.ModuleBusLowVoltageTrouble)}
                };
            ret.States = _systemPeripheralTroubleDictionary;
            // The guard is needed because of the gap from 8 to 14; the indexer would throw for
            // those values.
            if (_systemPeripheralTroubleDictionary != null && _systemPeripheralTroubleDictionary.ContainsKey((int)panelLite.SystemPeripheralTrouble))
                ret.CurrentState = _systemPeripheralTroubleDictionary[(int)panelLite.SystemPeripheralTrouble];
            return ret;
        }

        /// <summary>
        /// Tells the host which data types can raise alerts (only the lite panel type) and, for
        /// each journal message type, which enum values can be alerted on. Each EnumInfo pairs
        /// EnumValueNames with TranslatedEnumValueNames by index, so both arrays must hold the same
        /// members in the same order. The results are written into the incoming methodArgs, which
        /// is then returned.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            // A one-element array; AlertSourceType was declared as Type[] when this method was
            // published.
            var dsoTypes = new Type[] { typeof(IntrusionLiteObjects.Itv2PanelLite) };
            var journalToAlertMap = new Dictionary<string, EnumInfo[]>();

            // The key is a journal message type name written as a string literal, so the compiler
            // does not check it. The value holds three EnumInfo entries, for online status,
            // trouble types and synchronize status.
            journalToAlertMap.Add("BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects.JournalITV2Message", 
                                new[]
                                {
                                    new EnumInfo
                                    {
                                        // Value names come from ToString on enum members. Renaming
                                        // a member therefore changes both the string sent to the
                                        // host and the key passed to GetTranslatedEnumValue for
                                        // that value.
                                        EnumType = typeof(OnlineStatusEnum),
                                        EnumValueNames = new[] 
                                        { 
                                            OnlineStatusEnum.Online.ToString(), 
                                            OnlineStatusEnum.Offline.ToString(), 
                                            OnlineStatusEnum.Disabled.ToString()
                                        },
                                        TranslatedEnumValueNames = new[] 
                                        { 
                                            ManagedResources.GetTranslatedEnumValue(typeof(OnlineStatusEnum), OnlineStatusEnum.Online.ToString()),
                                            ManagedResources.GetTranslatedEnumValue(typeof(OnlineStatusEnum), OnlineStatusEnum.Offline.ToString()),
                                            ManagedResources.GetTranslatedEnumValue(typeof(OnlineStatusEnum), OnlineStatusEnum.Disabled.ToString())
                                        }
                                    },
                                    new EnumInfo
                                        {
                                            EnumType = typeof(TroubleTypesEnum),
                                            TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(TroubleTypesEnum).FullName),
                                            EnumValueNames = new[] 
                                            { 
                                                TroubleTypesEnum.ModuleAcTrouble.ToString(), 
                                                TroubleTypesEnum.CoTrouble.ToString(), 
                                                TroubleTypesEnum.ConfigurationTrouble.ToString(), 
                                                TroubleTypesEnum.DeviceDelinquency.ToString(), 
                                                TroubleTypesEnum.DeviceFault.ToString(), 
                                                TroubleTypesEnum.DeviceTamper.ToString(), 
                                                TroubleTypesEnum.TimeAndDate.ToString(), 
                                                TroubleTypesEnum.ServiceRequestTrouble.ToString(), 
                                                TroubleTypesEnum.DeviceInternalFault.ToString(), 
                                                TroubleTypesEnum.FireTrouble.ToString(), 
                                                TroubleTypesEnum.GroundFault.ToString(), 
                                                TroubleTypesEnum.OutputFault.ToString(), 
                                                TroubleTypesEnum.DeviceLowBattery.ToString(), 
                                                TroubleTypesEnum.FailureToCommunicate.ToString(), 
                                                TroubleTypesEnum.GsipReceiverTrouble.ToString(), 
                                                TroubleTypesEnum.AllReceiverNotAvailableStatus.ToString(), 
                                                TroubleTypesEnum.AllReceiverSuperVisionTrouble.ToString(), 
                                                TroubleTypesEnum.DeviceAcTrouble.ToString(), 
                                                TroubleTypesEnum.DeviceLowSensitivity.ToString(), 
                                                TroubleTypesEnum.RfDeviceNotNetworked.ToString(), 
                                                TroubleTypesEnum.CommunicationTrouble.ToString(), 
                                                TroubleTypesEnum.BellTrouble.ToString(), 
                                                TroubleTypesEnum.RfJamTrouble.ToString(), 
                                                TroubleTypesEnum.Tlm.ToString(), 
                                                TroubleTypesEnum.PrinterOffline.ToString(), 
                                                TroubleTypesEnum.SimLockTrouble.ToString(), 
                                                TroubleTypesEnum.GsmTrouble.ToString(), 
                                                TroubleTypesEnum.EthernetTrouble.ToString(), 
                                                TroubleTypesEnum.NoTroubles.ToString(), 
                                                TroubleTypesEnum.ModuleSupervisoryTrouble.ToString(), 
                                                TroubleTypesEnum.ModuleTamper.ToString(), 
                                                TroubleTypesEnum.ModuleLowBattery.ToString(), 
                                                TroubleTypesEnum.ModuleBatteryMissingTrouble.ToString(), 
                                                TroubleTypesEnum.ModuleBatteryChargerTrouble.ToString(), 
                                                TroubleTypesEnum.ModuleBusLowVoltageTrouble.ToString(), 
                                                TroubleTypesEnum.ModuleAuxTrouble.ToString(), 
                                                TroubleTypesEnum.DefaultCode.ToString(), 
                                                TroubleTypesEnum.DuplicatedCode.ToString(), 
                                                TroubleTypesEnum.GasTrouble.ToString(), 
                                                TroubleTypesEnum.HeatTrouble.ToString(), 
                                                TroubleTypesEnum.FreezeTrouble.ToString(), 
                                                TroubleTypesEnum.ProbeTrouble.ToString(), 
                                                TroubleTypesEnum.SmokeTrouble.ToString(), 
                                                TroubleTypesEnum.RadioSimFailure.ToString(), 
                                                TroubleTypesEnum.ModuleBatteryDisconnected.ToString(), 
                                                TroubleTypesEnum.RadioLowSignalTrouble.ToString(), 
                                                TroubleTypesEnum.GsmNetwork.ToString(), 
                                                TroubleTypesEnum.IpRemoteServer.ToString(), 
                                                TroubleTypesEnum.LowInputVoltage.ToString(), 
                                                TroubleTypesEnum.OutputLow.ToString()
                                            },
                                            TranslatedEnumValueNames = new[] 
                                            { 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleAcTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.CoTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ConfigurationTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DeviceDelinquency.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DeviceFault.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DeviceTamper.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.TimeAndDate.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ServiceRequestTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DeviceInternalFault.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.FireTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.GroundFault.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.OutputFault.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DeviceLowBattery.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.FailureToCommunicate.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.GsipReceiverTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.AllReceiverNotAvailableStatus.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.AllReceiverSuperVisionTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DeviceAcTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DeviceLowSensitivity.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.RfDeviceNotNetworked.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.CommunicationTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.BellTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.RfJamTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.Tlm.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.PrinterOffline.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.SimLockTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.GsmTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.EthernetTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.NoTroubles.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleSupervisoryTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleTamper.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleLowBattery.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleBatteryMissingTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleBatteryChargerTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleBusLowVoltageTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleAuxTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DefaultCode.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.DuplicatedCode.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.GasTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.HeatTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.FreezeTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ProbeTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.SmokeTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.RadioSimFailure.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.ModuleBatteryDisconnected.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.RadioLowSignalTrouble.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.GsmNetwork.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.IpRemoteServer.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.LowInputVoltage.ToString()), 
                                                ManagedResources.GetTranslatedEnumValue(typeof(TroubleTypesEnum), TroubleTypesEnum.OutputLow.ToString()), 
                                            },
                                        },
                                        new EnumInfo
                                        {
                                            EnumType = typeof(PanelSynchronizeStatus),
                                            TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof(PanelSynchronizeStatus).FullName),
                                            EnumValueNames = new[] 
                                            { 
                                                PanelSynchronizeStatus.SynchronizationFailed.ToString(), 
                                                PanelSynchronizeStatus.Synchronized.ToString(), 
                                                PanelSynchronizeStatus.Synchronizing.ToString(), 
                                            },
                                            TranslatedEnumValueNames = new[] 
                                            { 
                                                ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.SynchronizationFailed.ToString()),
                                                ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.Synchronized.ToString()),
                                                ManagedResources.GetTranslatedEnumValue(typeof(PanelSynchronizeStatus), PanelSynchronizeStatus.Synchronizing.ToString())
                                            },
                                        }
                                    }
                                );

            // SetArgValue takes methodArgs by ref, so it may replace the DataSet; the return below
            // hands back whatever the variable holds after both calls.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", dsoTypes);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", journalToAlertMap);
            return methodArgs;
        }
        
        #endregion

        #region AddInBase Methods and Properties

        /// <summary>
        /// Tells the host which class in this assembly serves each verb for the lite panel type:
        /// Edit, ClassImage, ContextMenu and HealthImage. Every row carries the type name, the
        /// verb, this assembly's file path and the handling class's full name.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // GenerateArgs creates the table with its first row, and each later row is
                // appended to that same first table.
                DataSet types = Utilities.GenerateArgs(
                    "Type", typeof(IntrusionLiteObjects.Itv2PanelLite).ToString(),
                    "Verb", "Edit",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(IntrusionPanelEdit).FullName);

                // Table 0 is the one GenerateArgs just created; AddRowToTable takes it by ref.
                DataTable dt = types.Tables[0];
                // The first two rows take the type string from ToString and the last two from
                // FullName. For a non-generic type, both give the same namespace-qualified name.
                Utilities.AddRowToTable(ref dt,
                    "Type", typeof(IntrusionLiteObjects.Itv2PanelLite).ToString(),
                    "Verb", "ClassImage",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Itv2PanelClassImage).FullName);

                // ContextMenu points the host at the context menu class, while GetVerbs supplies
                // the entries the host shows.
                Utilities.AddRowToTable(ref dt,
                    "Type", typeof(IntrusionLiteObjects.Itv2PanelLite).FullName,
                    "Verb", "ContextMenu",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Itv2PanelContextMenu).FullName);

                // HealthImage maps to the class the host uses for health display of this type.
                Utilities.AddRowToTable(ref dt,
                    "Type", typeof(IntrusionLiteObjects.Itv2PanelLite).FullName,
                    "Verb", "HealthImage",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Itv2PanelHealthImage).FullName);

                return types;
            }
        }

        /// <summary>
        /// Describes this instance to the host as one table named "Panel" plus InstanceId; for
        /// example, an instance id of 2 gives "Panel2". The flags mark it as a GUI add-in that is
        /// not a host, that may have several instances and may be unloaded, and that has verbs. The
        /// role lists tie the lite panel type to the setup tab, group and icon keys.
        /// </summary>
        public override DataSet AddInInfo
        {
            get
            {
                // Invariant culture keeps the DataSet's number and date formatting the same on
                // every machine locale.
                DataSet info = new DataSet("AddInInfo") { Locale = System.Globalization.CultureInfo.InvariantCulture };

                // Describe this AddIn.
                DataTable dt = Utilities.GenerateTable("Panel" + InstanceId,
                    "AddInName", "ITV2PanelAddin",
                    "AddInInstance", this.InstanceId,
                    "DisplayName", "Panel",
                    "TypeList", new Type[] { typeof(IntrusionLiteObjects.Itv2PanelLite) },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", "",
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[] { typeof(IntrusionLiteObjects.Itv2PanelLite) },
                    "RoleTabTypeList", new string[] { "Itv2PanelAddin_Setup" },
                    "RoleGroupTypeList", new string[] { "Itv2PanelAddin_Group" },
                    "RoleIconTypeList", new string[] { "_4233_IntrusionPanel" }
                    );
                // Only the one table is added, so the host reads the add-in description from table
                // 0.
                info.Tables.Add(dt);

                return info;
            }
        }
        /// <summary>
        /// Reads the call arguments, saves the first instance in dsoPoint, and builds a verb list
        /// that depends on the context. CollectionGrid and Node get a fixed list, Tray gets New and
        /// Show All commands with icons, and Context gets Edit and Delete plus panel commands
        /// chosen from the panel's current state. Any other context value parses but matches no
        /// case, so it yields an empty list. The list is written under Verbs; any exception is
        /// traced and the method returns null.
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                // The Datatype string is passed unchanged into every verb as its second argument.
                string datatype = Utilities.GetArgValue<string>(methodArgs, "Datatype", string.Empty);
                // A missing Context argument defaults to CollectionGrid.
                string context = Utilities.GetArgValue<string>(methodArgs, "Context", VerbContext.CollectionGrid.ToString());
               // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not
               // in VerbContext; the catch then turns that into a null result.
               VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
                object value = null;
                // The as cast leaves instances null when the argument is missing or is not a
                // CoreDSO array, and in that case dsoPoint keeps its earlier value.
                CoreDSO[] instances = Utilities.GetArgValue<object>(methodArgs, "Instance", value) as CoreDSO[];
                if (instances != null)
                {
                    // An empty array throws IndexOutOfRangeException here, which also ends in the
                    // catch and a null result.
                    dsoPoint = instances[0].ToDataServiceObject(); //the data service lite object
                }

                // executeVerb is read from the arguments but none of the cases below use it.
                string executeVerb = Utilities.GetArgValue<string>(methodArgs, "ExecuteVerb", string.Empty);
                List<AddInVerb> verbs = new List<AddInVerb>();

                // Verbs are added in display order, and each case ends with break before the list
                // is stored.
                switch (verbContext)
                {
                    // CollectionGrid falls through to Node, so both get the same list. This list
                    // does not look at panel state: synchronize, arm, disarm, open/close, import
                    // and export are offered whatever the panel's status.
                    case VerbContext.CollectionGrid:
                    case VerbContext.Node: //new, show, edit, delete
                        // The fourth constructor argument is one of the Deny strings, either a
                        // literal or one of the constants at the end of the class. The last
                        // argument is the handler, and it is null for New, Show, Edit, Delete and
                        // the entries after Export.
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyCreate",
                            ManagedResources.FindResourceString("New"), null, 0, true, null));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyRead",
                            ManagedResources.FindResourceString("Show"), null, 0, true, null));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate",
                            ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyDelete",
                            ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                        // Synchronize and synchronize-to-panel use the static string fields rather
                        // than literals, so the same values are reused in the Context case.
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenySynchronizeFrom,
                            ManagedResources.FindResourceString("ITV2Synchronize"), null, 0, true, ExecuteVerbSyncronize));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenySynchronizeTo,
                            ManagedResources.FindResourceString("Itv2SynchronizeToPanel"), null, 0, true, ExecuteVerbSyncronizeToPanel));
                        // The arm and disarm handlers open a dialog on dsoPoint, so they act on
                        // the first instance from this call.
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelGlobalAwayArm,
                            ManagedResources.FindResourceString("Itv2GlobalAwayArmText"), null, 0, true, ExecuteVerbGlobalAwayArmAction));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelGlobalStayArm,
                            ManagedResources.FindResourceString("Itv2GlobalStayArmText"), null, 0, true, ExecuteVerbGlobalStayArmAction));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelGlobalDisarm,
                            ManagedResources.FindResourceString("Itv2GlobalDisarmText"), null, 0, true, ExecuteVerbGlobalDisarmAction));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelEnableOpenClose,
                            ManagedResources.FindResourceString("Itv2EnableOpenCloseManualActionText"), null, 0, true, ExecuteVerbEnableOpenCloseAction));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelDisableOpenClose,
                            ManagedResources.FindResourceString("Itv2DisableOpenCloseManualActionText"), null, 0, true, ExecuteVerbDisableOpenCloseAction));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyImportConfig,
                            ManagedResources.FindResourceString("ITV2ImportConfig"), null, 0, true, ExecuteVerbImport));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyExportConfig,
                            ManagedResources.FindResourceString("ITV2ExportConfig"), null, 0, true, ExecuteVerbExport));
                        // The literal "DenyFindInMap" serves both as the fourth argument and as
                        // the resource key for the caption; the journal entry below does the same.
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, "DenyFindInMap",
                            ManagedResources.FindResourceString("DenyFindInMap"), null, 0, true, null));
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, "DenyFindInJournal",
                            ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));
                        // The handler is null, so this entry carries only a caption and its Deny
                        // string.
                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyViewEncryptedText,
                            ManagedResources.FindResourceString("ITV2ViewEncryptedText"), null, 0, true, null));
                        break;

                    // The Tray context offers New and Show All only, each with its own icon and a
                    // non-null handler.
                    case VerbContext.Tray: //show all, new
                        ImageSource iconNew = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_NewAdd");
                        // AddInCommand instances are stored in the same List<AddInVerb>, so it is
                        // assignable to AddInVerb.
                        verbs.Add(new AddInCommand("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyCreate",
                            ManagedResources.FindResourceString("New"), iconNew, 1, true, ExecuteVerbNew));
                        ImageSource iconShowAll = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_ShowAll");
                        // Kept in a local before adding; the result is the same as adding it
                        // directly.
                        AddInCommand ctxShowAll = new AddInCommand("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyRead",
                            ManagedResources.FindResourceString("ShowAll"), iconShowAll, 1, true, ExecuteVerbShowAll);
                        verbs.Add(ctxShowAll);
                        break;

                    // Context menu case: Edit and Delete are always offered, and the panel
                    // commands depend on a fresh server lookup of the panel.
                    case VerbContext.Context: //edit, delete
                        // Callbacks are registered each time a context menu is built for instances.
                        // They are keyed on dsoPoint.TypeFullName.
                        if (instances != null) RegisterObjectKeyClientCallback();

                        // The icons here are loaded at the small icon size, unlike the Tray icons.
                        ImageSource iconEdit = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Edit", GuiStaticLibrary.SmallIconSize);
                        verbs.Add(new AddInCommand("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyUpdate",
                            ManagedResources.FindResourceString("Edit"), iconEdit, 0, true, ExecuteVerbEdit));
                        ImageSource iconDelete = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Delete", GuiStaticLibrary.SmallIconSize);
                        verbs.Add(new AddInCommand("ITV2PanelAddin", datatype, instances, "LanneDex.CrossFire.Common.Core.DenyDelete",
                            ManagedResources.FindResourceString("Delete"), iconDelete, 0, true, ExecuteVerb_Delete));

                        // The lookup runs on dsoPoint's GUID, which this call set from its first
                        // instance; a call without instances gets no panel commands. dsoPoint must
                        // also be castable to CoreDevice here.
                        CoreDSO dso = instances == null ? null : ClientServerConnection.Instance.FindCoreDSO(IntrusionLiteObjects.LiteObjectTypes.Itv2PanelTypeFullName,
                                                    "GUID = ?", new object[] { ((CoreDevice)dsoPoint).GUID }, false) as CoreDSO;
                        // dso is null when there are no instances or when the lookup finds no
                        // match. In that case only Edit and Delete are returned.
                        if (dso != null)
                        {
                            // Reads Enabled, OnlineStatus, SynchronizationStatus and ImportStatus
                            // by column name from the freshly fetched object, not from the
                            // instances passed in.
                            DataServiceObject point = dso.ToDataServiceObject();
                            // A disabled panel skips the whole synchronize, keypad, arm and
                            // open/close block, but Export, and Import when its state test passes,
                            // are still checked below.
                            if (Convert.ToBoolean(point["Enabled"]))
                            {
                                // The panel must be online, not synchronizing or starting
                                // synchronization, and not importing or starting an import. For
                                // example, an online panel that is Synchronized with no import
                                // running gets both synchronize verbs, the virtual keypad, the
                                // three arm/disarm verbs and both open/close verbs. An online
                                // panel that is still Synchronizing gets none of them.
                                if ((IntrusionLiteObjects.OnlineStatusLiteEnum)point["OnlineStatus"] == IntrusionLiteObjects.OnlineStatusLiteEnum.Online
                                    && (IntrusionLiteObjects.SynchronizationStatusLiteEnum)point["SynchronizationStatus"] != IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronizing
                                    && (IntrusionLiteObjects.SynchronizationStatusLiteEnum)point["SynchronizationStatus"] != IntrusionLiteObjects.SynchronizationStatusLiteEnum.StartSynchronization
                                    && (IntrusionLiteObjects.ImportStatusLiteEnum)point["ImportStatus"] != IntrusionLiteObjects.ImportStatusLiteEnum.ImportInProgress
                                    && (IntrusionLiteObjects.ImportStatusLiteEnum)point["ImportStatus"] != IntrusionLiteObjects.ImportStatusLiteEnum.ImportStarted)
                                {
                                    verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenySynchronizeFrom,
                                                            ManagedResources.FindResourceString("ITV2Synchronize"), null, 0, true,
                                                            ExecuteVerbSyncronize));
                                    verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenySynchronizeTo,
                                                            ManagedResources.FindResourceString("Itv2SynchronizeToPanel"), null, 0, true,
                                                            ExecuteVerbSyncronizeToPanel));
                                    // The virtual keypad is offered only when synchronization has
                                    // completed, which is a narrower test than the one guarding
                                    // the enclosing block.
                                    if ((IntrusionLiteObjects.SynchronizationStatusLiteEnum) point["SynchronizationStatus"] ==
                                        IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronized)
                                    {
                                        verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyVirtualKeyPad,
                                                                ManagedResources.FindResourceString("ITV2VirtualKeypad"), null, 0, true,
                                                                ExecuteVirtualKeyPad));
                                    }
                                    // These arm entries repeat the grid list's handlers, which
                                    // open the access-code dialog for dsoPoint.
                                    verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelGlobalAwayArm,
                                                            ManagedResources.FindResourceString("Itv2GlobalAwayArmText"), null, 0, true,
                                                            ExecuteVerbGlobalAwayArmAction));
                                    verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelGlobalStayArm,
                                                            ManagedResources.FindResourceString("Itv2GlobalStayArmText"), null, 0, true,
                                                            ExecuteVerbGlobalStayArmAction));
                                    verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelGlobalDisarm,
                                                            ManagedResources.FindResourceString("Itv2GlobalDisarmText"), null, 0, true,
                                                            ExecuteVerbGlobalDisarmAction));
                                    verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelEnableOpenClose,
                                                            ManagedResources.FindResourceString("Itv2EnableOpenCloseManualActionText"), null, 0, true,
                                                            ExecuteVerbEnableOpenCloseAction));
                                    verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyPanelDisableOpenClose,
                                                            ManagedResources.FindResourceString("Itv2DisableOpenCloseManualActionText"), null, 0, true,
                                                            ExecuteVerbDisableOpenCloseAction));

                                }
                            }

                            // Export is offered whenever the lookup found the panel, whether it is
                            // enabled or not and whatever its state.
                            verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyExportConfig,
                                                    ManagedResources.FindResourceString("ITV2ExportConfig"), null, 0, true, ExecuteVerbExport));
                            // This is the same state test as the enabled block but without the
                            // Enabled check, so a disabled but idle online panel still gets
                            // Import.
                            if ((IntrusionLiteObjects.OnlineStatusLiteEnum) point["OnlineStatus"] == IntrusionLiteObjects.OnlineStatusLiteEnum.Online
                                                                && (IntrusionLiteObjects.SynchronizationStatusLiteEnum)point["SynchronizationStatus"] != IntrusionLiteObjects.SynchronizationStatusLiteEnum.Synchronizing
                                                                && (IntrusionLiteObjects.SynchronizationStatusLiteEnum)point["SynchronizationStatus"] != IntrusionLiteObjects.SynchronizationStatusLiteEnum.StartSynchronization
                                                                && (IntrusionLiteObjects.ImportStatusLiteEnum)point["ImportStatus"] != IntrusionLiteObjects.ImportStatusLiteEnum.ImportInProgress
                                                                && (IntrusionLiteObjects.ImportStatusLiteEnum)point["ImportStatus"] != IntrusionLiteObjects.ImportStatusLiteEnum.ImportStarted)
                            {
                                verbs.Add(new AddInVerb("ITV2PanelAddin", datatype, instances, DenyImportConfig,
                                                        ManagedResources.FindResourceString("ITV2ImportConfig"), null, 0, true, ExecuteVerbImport));
                            }

                            // Find in Journal and Find in Map appear only for a single selection;
                            // with two or more instances they are left out.
                            if (instances != null && instances.Length == 1)
                            {
                                ImageSource iconFindInJournal = ManagedResources.FindResourceImageSource(
                                                                          "_Journal_Find_in_Journal",
                                                                          GuiStaticLibrary.SmallIconSize);
                                // This command passes its selection to the host's journal view
                                // through ExecuteVerbFindInJournal.
                                AddInCommand ctxFindInJournal = new AddInCommand("ITV2PanelAddin", datatype, instances, "DenyFindInJournal",
                                                                            ManagedResources.FindResourceString("DenyFindInJournal"),
                                                                            iconFindInJournal, 2, true, ExecuteVerbFindInJournal);

                                verbs.Add(ctxFindInJournal);


                                ImageSource iconFindInMap = ManagedResources.FindResourceImageSource(
                                                                       "Maps_FindInMap",
                                                                       GuiStaticLibrary.SmallIconSize);
                                AddInCommand ctxFindInMap = new AddInCommand("ITV2PanelAddin", datatype, instances, "DenyFindInMap",
                                                                            ManagedResources.FindResourceString("DenyFindInMap"),
                                                                            iconFindInMap, 1, true, ExecuteVerbFindInMap);
                                verbs.Add(ctxFindInMap);
                            }
                        }

                        break;
                }

                // The list is stored under Verbs, the out name declared for GetVerbs when it was
                // published.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

                return methodArgs;
            }
            catch (Exception ex)
            {
                // Only the message is traced. A null return rather than methodArgs means the
                // caller receives no Verbs argument at all.
                Trace.WriteLine("Exception details:"+ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Opens the virtual keypad for the first instance on the verb itself, not for dsoPoint.
        /// The as cast hands ShowKeyPad null when the service object is not the intrusion panel
        /// type. The method returns true on every path.
        /// </summary>
        private bool ExecuteVirtualKeyPad(object sender, EventArgs e)
        {
            AddInVerb verb = sender as AddInVerb;
            if (verb != null)
            {
                // DsoList[0] throws for an empty list, and this method has no catch around it.
                CoreDSO dsoPointVirtualKeypad = verb.DsoList[0];
                if (dsoPointVirtualKeypad != null)
                {
                   CommonUtilityClasses.VirtualKeypadCreator.ShowKeyPad(dsoPointVirtualKeypad.ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IntrusionObjects.IntrusionPanel);
                }
            }
            return true;
        }


        /// <summary>
        /// Subscribes four handlers to server events of four argument types, each filtered to
        /// dsoPoint's type name and delivered immediately. dsoPoint must already be set, which
        /// GetVerbs does earlier in the same call. Each Context menu with instances registers
        /// again.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            // SynchronizeActionOccured is also called directly as a verb handler; as a callback it
            // acts only when the sender is an AddInVerb.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(SynchronizeEventArgs), new string[] { dsoPoint.TypeFullName }, SynchronizeActionOccured, NotificationReturn.Immediately);
            // A matching export event from the server opens the export dialog for dsoPoint through
            // ExportActionOccured.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(Itv2ExportEventArgs), new string[] { dsoPoint.TypeFullName }, ExportActionOccured, NotificationReturn.Immediately);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionArmEventArgs), new string[] { dsoPoint.TypeFullName }, PartitionArmActionOccured, NotificationReturn.Immediately);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionDisarmEventArgs), new string[] { dsoPoint.TypeFullName }, PartitionDisarmActionOccured, NotificationReturn.Immediately);
        }

        /// <summary>
        /// Has an empty body; it exists so that the arm event type has a delegate to register here
        /// and unregister in UnRegisterObjectKeyClientCallback.
        /// </summary>
        private void PartitionArmActionOccured(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Has an empty body and serves as the registered and unregistered handler for the disarm
        /// event type.
        /// </summary>
        private void PartitionDisarmActionOccured(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Removes the four handlers by event type and delegate. Dispose calls this before shutting
        /// the add-in down.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(SynchronizeEventArgs), SynchronizeActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(Itv2ExportEventArgs), ExportActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionArmEventArgs), PartitionArmActionOccured);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(PartitionDisarmEventArgs), PartitionDisarmActionOccured);
        }

        /// <summary>
        /// Sends a synchronize request for every selected panel in one message.
        /// ExecuteVerbSyncronize calls it directly, and it is also registered as a server callback;
        /// it acts only when the sender is an AddInVerb with at least one instance. For example,
        /// instances with ObjectIDs 4, 9 and 12 give pointIds [4, 9, 12]. The object sent with the
        /// request is the last element of DsoList.
        /// </summary>
        private void SynchronizeActionOccured(object sender, EventArgs e)
        {
            try
            {
                AddInVerb cmd = sender as AddInVerb;

                if (cmd != null && cmd.DsoList.Count > 0)
                {
                    // Declared outside the loop so that, once the loop ends, it still holds the
                    // last list entry for the Notify call.
                    CoreDSO dso = null;

                    List<int> pointIds = new List<int>();

                    for (int i = 0; i < cmd.DsoList.Count; i++)
                    {
                        dso = cmd.DsoList[i];
                        if (dso != null)
                        {
                            // int.Parse throws FormatException for a non-integer ObjectID; the
                            // catch traces it and no request is sent.
                            pointIds.Add(int.Parse(dso["ObjectID"].ToString()));
                        }
                    }

                    // An instance list made only of nulls leaves pointIds empty, and nothing is
                    // sent.
                    if (pointIds.Count > 0)
                    {
                        // The third argument is 1 here and 2 in SynchronizeToPanelActionOccured,
                        // which is the only difference between the two requests.
                        SynchronizeEventArgs eventArgs = new SynchronizeEventArgs(null, pointIds,1);

                        // Sends the object, the event arguments and true to the client interface
                        // engine's Notify service. The other command handlers below send their own
                        // event types through the same call.
                        ClientServerConnection.Instance.ServiceRequest(
                            typeof(IClientInterfaceEngine).FullName, "Notify",
                            new object[] { dso, eventArgs, true }
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Sends the to-panel synchronize request for the first instance only, even when more are
        /// selected. An empty DsoList throws ArgumentOutOfRangeException here, which the catch
        /// traces.
        /// </summary>
        private void SynchronizeToPanelActionOccured(object sender, EventArgs e)
        {
            try
            {
                AddInVerb cmd = sender as AddInVerb;

                if (cmd != null)
                {
                    CoreDSO dso = cmd.DsoList[0];

                    if (dso != null)
                    {
                        List<int> pointIds = new List<int>();

                        pointIds.Add(int.Parse(dso["ObjectID"].ToString()));

                        // Differs from the from-panel request only in the third argument, 2
                        // instead of 1.
                        SynchronizeEventArgs eventArgs = new SynchronizeEventArgs(null, pointIds,2);

                        ClientServerConnection.Instance.ServiceRequest(
                            typeof(IClientInterfaceEngine).FullName, "Notify",
                            new object[] { dso, eventArgs, true }
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Sends an open/close request with true for the first instance. Failures are traced, and
        /// true is returned either way.
        /// </summary>
        private bool ExecuteVerbEnableOpenCloseAction(object sender, EventArgs e)
        {
            try
            {
                AddInVerb cmd = sender as AddInVerb;

                if (cmd != null)
                {
                    CoreDSO dso = cmd.DsoList[0];

                    if (dso != null)
                    {
                        List<int> pointIds = new List<int>();

                        pointIds.Add(int.Parse(dso["ObjectID"].ToString()));

                        // The bool is true here and false in the disable handler, which is the
                        // only difference between the two requests.
                        PanelEnableOpenCloseEventArgs eventArgs = new PanelEnableOpenCloseEventArgs(null, pointIds, true);

                        ClientServerConnection.Instance.ServiceRequest(
                            typeof(IClientInterfaceEngine).FullName, "Notify",
                            new object[] { dso, eventArgs, true }
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return true;
        }
        /// <summary>
        /// Same request as the enable handler with the flag false, again for the first instance
        /// only.
        /// </summary>
        private bool ExecuteVerbDisableOpenCloseAction(object sender, EventArgs e)
        {
            try
            {
                AddInVerb cmd = sender as AddInVerb;

                if (cmd != null)
                {
                    CoreDSO dso = cmd.DsoList[0];

                    if (dso != null)
                    {
                        List<int> pointIds = new List<int>();

                        pointIds.Add(int.Parse(dso["ObjectID"].ToString()));

                        PanelEnableOpenCloseEventArgs eventArgs = new PanelEnableOpenCloseEventArgs(null, pointIds, false);

                        ClientServerConnection.Instance.ServiceRequest(
                            typeof(IClientInterfaceEngine).FullName, "Notify",
                            new object[] { dso, eventArgs, true }
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
            return true;
        }
        /// <summary>
        /// Opens the export dialog modally on dsoPoint, not on the sender's instances. Because it
        /// is also a registered server callback, a matching export event opens the same dialog.
        /// </summary>
        private void ExportActionOccured(object sender, EventArgs e)
        {
            // dsoPoint is null until GetVerbs has received instances, and the form is constructed
            // with whatever value it holds.
            ExportOperationForm frmExportOperation = new ExportOperationForm(dsoPoint);
            frmExportOperation.ShowDialog();
        }

        /// <summary>
        /// Adds nothing to the base startup; publishing happens in PublishEventsAndMethods, not
        /// here.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }

        #endregion

        #region New Verb
        /// <summary>
        /// Edit, Delete, Find in Map, New and Show All pass the sender, cast to AddInVerb, to the
        /// shared GUI library. A sender of another type reaches it as null.
        /// </summary>
        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// The delete handler does not receive the host system; the edit, find-in-map, new and
        /// show-all handlers do.
        /// </summary>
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

        /// <summary>
        /// Hands the whole instance list to the host's data visualizer as its search objects. The
        /// method name string is sent exactly as written, so it must match what the host publishes.
        /// The call is skipped when there is no verb or no instance, and true is returned in every
        /// case.
        /// </summary>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            AddInVerb action = sender as AddInVerb;
            if (action != null && action.DsoList.Count > 0)
            {
                DataSet methodArgs = Utilities.GenerateArgs(
                    "objects", action.DsoList);
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", methodArgs);
            }
            return true;
        }
        #endregion

        #region Others
        /// <summary>
        /// Unpublishes the class-image method and then shuts down the base. Dispose(true) also
        /// reaches this.
        /// </summary>
        public override void Shutdown()
        {
            // Unpublish class image method
            UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));

            // Shutdown base
            base.Shutdown();
        }


        /// <summary>
        /// Shows the firmware login dialog for the first instance. A WPF ShowDialog returns bool?,
        /// so comparing with == true treats a null result as not confirmed, and only a confirmed
        /// dialog writes the current time to the console.
        /// </summary>
        private bool ExecuteVerb_FirmwareDownload(object sender, EventArgs e)
        {
            AddInVerb cmd = sender as AddInVerb;

            if (cmd != null)
            {
                FirmwareDownloadLogin dlgFirmwareLogin = new FirmwareDownloadLogin(cmd.DsoList[0]);
                if (dlgFirmwareLogin.ShowDialog() == true)
                {
                    Console.WriteLine(DateTime.Now);
                }
            }
            return true;
        }
        
        /// <summary>
        /// Sends a cancel-firmware-download request for the first instance, built in the same way
        /// as the other single-instance Notify requests. This method has no catch, so any exception
        /// from the list index or int.Parse goes to the caller.
        /// </summary>
        private bool ExecuteVerb_FirmwareCancelDownload(object sender, EventArgs e)
        {
            AddInVerb cmd = sender as AddInVerb;

            if (cmd != null)
            {
                CoreDSO dso = cmd.DsoList[0];

                if (dso != null)
                {
                    List<int> pointIds = new List<int>();

                    pointIds.Add(int.Parse(dso["ObjectID"].ToString()));

                    CancelFirmwareDownloadEventArgs eventArgs = new CancelFirmwareDownloadEventArgs(null, pointIds);

                    ClientServerConnection.Instance.ServiceRequest(
                        typeof(IClientInterfaceEngine).FullName, "Notify",
                        new object[] { dso, eventArgs, true }
                    );
                }
            }
            return true;
        }

        /// <summary>
        /// Ignores the verb's own instances; the dialog is built from dsoPoint.
        /// </summary>
        private bool ExecuteVerbExport(object sender, EventArgs e)
        {
            ExportActionOccured(sender, e);
            return true;
        }
        /// <summary>
        /// Opens the access-code form for dsoPoint with the away-arm action; stay-arm and disarm
        /// below differ only in the action enum passed. The form is shown modally, and true is
        /// returned once it closes.
        /// </summary>
        private bool ExecuteVerbGlobalAwayArmAction(object sender, EventArgs e)
        {
            PanelAccessCodeForm frmPanelAccessCodeForm = new PanelAccessCodeForm(dsoPoint, PanelAccessCodeForm.GlobalArmActions.AwayArm);
            frmPanelAccessCodeForm.ShowDialog();

            return true;
        }

        private bool ExecuteVerbGlobalStayArmAction(object sender, EventArgs e)
        {
            PanelAccessCodeForm frmPanelAccessCodeForm = new PanelAccessCodeForm(dsoPoint, PanelAccessCodeForm.GlobalArmActions.StayArm);
            frmPanelAccessCodeForm.ShowDialog();

            return true;
        }

        private bool ExecuteVerbGlobalDisarmAction(object sender, EventArgs e)
        {
            PanelAccessCodeForm frmPanelAccessCodeForm = new PanelAccessCodeForm(dsoPoint, PanelAccessCodeForm.GlobalArmActions.Disarm);
            frmPanelAccessCodeForm.ShowDialog();

            return true;
        }
        /// <summary>
        /// Opens the import dialog modally for dsoPoint and returns true when it closes.
        /// </summary>
        private bool ExecuteVerbImport(object sender, EventArgs e)
        {
            ImportOperationForm frmImportOperation = new ImportOperationForm(dsoPoint);
            frmImportOperation.ShowDialog();
            return true;
        }

        /// <summary>
        /// Builds a query for lite panels whose column equals value. An already-saved panel
        /// excludes itself by ObjectID, while a new one matches everything. For example, column
        /// Name with value "Lobby" on a saved panel with ObjectID 7 gives "Name = ? and ObjectID !=
        /// ?" with arguments ["Lobby", 7]. On a new panel it gives "Name = ?" with ["Lobby"].
        /// </summary>
        private CollectionCriteria GetIfExistsCriteria(string column, IntrusionLiteObjects.Itv2PanelLite itv2PanelLite, object value)
        {
            CollectionCriteria criteria = new CollectionCriteria();
            criteria.TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(IntrusionLiteObjects.Itv2PanelLite));
            // The where clause and the argument array below test the same State condition, so each
            // placeholder always has a matching argument.
            criteria.WhereClause = itv2PanelLite.GetDso().State != ObjectState.New ?
                                    column + " = ? and ObjectID != ?" : column + " = ?";

            criteria.Arguments = itv2PanelLite.GetDso().State != ObjectState.New ?
                                    new object[] { value, itv2PanelLite.ObjectID } : new object[] { value };
            // A page size of int.MaxValue on page 1 brings every match back in one page.
            criteria.PageSize = int.MaxValue;
            criteria.PageNumber = 1;
            criteria.RemoteProxyOption = RemoteProxyOption.Default;
            return criteria;
        }

        /// <summary>
        /// Verb wrapper for SynchronizeActionOccured, which sends the request for all selected
        /// instances; true is returned whatever happens.
        /// </summary>
        private bool ExecuteVerbSyncronize(object sender, EventArgs e)
        {
            SynchronizeActionOccured(sender, e);

            return true;
        }
        /// <summary>
        /// Verb wrapper for the single-instance to-panel request; true is returned whatever
        /// happens.
        /// </summary>
        private bool ExecuteVerbSyncronizeToPanel(object sender, EventArgs e)
        {
            SynchronizeToPanelActionOccured(sender, e);

            return true;
        }
        #endregion

        #region Class Image Sources
        /// <summary>
        /// Only a CoreDSO gets an image source built from its own data; any other object, null
        /// included, gets null.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
                return null;
            return new Itv2PanelClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// The type argument is not used; every client type gets a default-constructed image
        /// source.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new Itv2PanelClassImageSource();
        }

        /// <summary>
        /// The type name is not used either, so the result matches the default image source below.
        /// </summary>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new Itv2PanelClassImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new Itv2PanelClassImageSource();
        }
        #endregion

        /// <summary>
        /// These are the Deny strings passed as the fourth argument of the verbs in GetVerbs.
        /// Because they are static readonly rather than const, other assemblies read them at run
        /// time and pick up new values without being recompiled.
        /// </summary>
        public static readonly string DenySynchronizeFrom = "BRAVEBEX.Intrusion.ITV2.Panel.SynchronizeFromPanel";
        public static readonly string DenySynchronizeTo = "BRAVEBEX.Intrusion.ITV2.Panel.SynchronizeToPanel";
        public static readonly string DenyViewEncryptedText = "BRAVEBEX.Intrusion.ITV2.Panel.ViewEncryptedText";
        public static readonly string DenyImportConfig = "BRAVEBEX.Intrusion.ITV2.Panel.ImportConfig";
        public static readonly string DenyExportConfig = "BRAVEBEX.Intrusion.ITV2.Panel.ExportConfig";
        public static readonly string DenyVirtualKeyPad = "BRAVEBEX.Intrusion.ITV2.Panel.VirtualKeyPad";
        public static readonly string DenyPanelGlobalStayArm = "BRAVEBEX.Intrusion.ITV2.Panel.GlobalStayArm";
        public static readonly string DenyPanelGlobalAwayArm = "BRAVEBEX.Intrusion.ITV2.Panel.GlobalAwatyArm";
        public static readonly string DenyPanelGlobalDisarm = "BRAVEBEX.Intrusion.ITV2.Panel.GlobalDisarm";
        public static readonly string DenyPanelEnableOpenClose = "BRAVEBEX.Intrusion.ITV2.Panel.EnableOpenClose";
        public static readonly string DenyPanelDisableOpenClose = "BRAVEBEX.Intrusion.ITV2.Panel.DisableOpenClose";
    }
}
