/*
 * Publishes an elevator-system add-in to the host and supplies the verbs, health data, journal
 * alert maps, icons and context menu for elevator objects. PublishEventsAndMethods pairs each
 * published method row with a registered handler, and Shutdown reverses the image-source
 * publication. GetVerbs builds a different verb list for each verb context. Its command verbs end
 * in handlers that either call shared library routines or build a new child object linked to the
 * selected elevator and open it in an editor. The nested image classes map the elevator's
 * communication links to an icon key, and the nested context menu turns a verb list into grouped
 * menu items.
 */
using System;
using System.AddIn;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Veldadex.CopAddin;
using BRAVEBEX.Enterprise.Elevator.Veldadex.CopClearanceAddin;
using BRAVEBEX.Enterprise.Elevator.Veldadex.DirectElevatorAddin;
using BRAVEBEX.Enterprise.Elevator.Veldadex.DopClearanceAddin;
using BRAVEBEX.Enterprise.Elevator.Veldadex.FloorAddin;
using BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.ElevatorAddin
{
    /// <summary>
    /// Add-in for elevator system objects.
    /// </summary>
    [AddIn("ElevatorAddin")]
    public class ElevatorAddin : AddInBase, IDisposable
    {
        /// <summary>
        /// Verb names for creating child objects of an elevator. GetVerbs pairs each one with the
        /// owning add-in's type name and the child lite type, so the host routes the verb to that
        /// add-in rather than to this one.
        /// </summary>
        public static readonly string DenyNewLanding = "VeldadexFloorAddin.NewLanding";
        public static readonly string DenyNewCop = "VeldadexCopAddin.NewCop";
        public static readonly string DenyNewRcgif = "VeldadexDirectElevatorAddin.NewRcgif";
        public static readonly string DenyNewCopClm = "VeldadexCopClearanceAddin.NewCopClm";
        public static readonly string DenyNewDopClm = "VeldadexDopClearanceAddin.NewDopClm";

        /// <summary>
        /// Public constructor
        /// </summary>
        public ElevatorAddin()
        {
        }

        /// <summary>
        /// Client lite type this add-in serves. It is the default Datatype in GetVerbs and the Type
        /// key in UITypeNames and AddInInfo, so changing it changes all three at once.
        /// </summary>
        private System.Type _liteObjectType = typeof(ElevatorLite);

        /// <summary>
        /// Handler published through PublishGetClassImageSourceMethod and removed again in
        /// Shutdown. The base routine builds its result from the GetClassImageSourceFrom* overrides
        /// at the end of the class.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return base.GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }

        /// <summary>
        /// Builds one publication dataset, adds a row to its Methods table for each callable
        /// method, and registers a handler under the same owner and method name for each row. The
        /// row names and the handler names have to stay identical, or the host can call a method
        /// that nothing answers.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            // The rows below go into the Methods table of a publication created for this instance.
            // The columns are owner, method name, argument directions, argument types, argument
            // names and description.
            DataSet args = Utilities.CreatePublication(InstanceId);
            DataTable methodTable = args.Tables["Methods"];

            // Adding this methods so that host requests the verbs when they are published to it.
            // So that they will be added to toolbar
            methodTable.Rows.Add("ElevatorAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");
            // Registering GetVerbs lets the host fetch the verbs once they are published, which is
            // how they reach the toolbar.
            RegisterMethodHandler("ElevatorAddin", "GetVerbs", GetVerbs);
            // Health info is published under the ElevatorLite type name rather than the add-in
            // name, so a request for an elevator object reaches this handler.
            methodTable.Rows.Add(typeof(ElevatorLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the VELDADEX Elevator System health information");
            RegisterMethodHandler(typeof(ElevatorLite).FullName, "GetHealthInfo", GetHealthInfo);

            // Adding this methods so that Receiver can notify journal about the alert messages that it supports
            methodTable.Rows.Add("ElevatorAddin", "GetJournalToAlertMaps", "out,out", "Type[],Dictionary<string, EnumInfo[]>[]", "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports");
            // The two out arguments match the names that GetJournalToAlertMaps writes:
            // AlertSourceType and JournalToAlertMap.
            RegisterMethodHandler("ElevatorAddin", "GetJournalToAlertMaps", GetJournalToAlertMaps);

            // Adds the class-image-source method to the same table. Shutdown later removes it
            // through UnpublishGetClassImageSourceMethod with the same handler.
            this.PublishGetClassImageSourceMethod(methodTable, this.GetClassImageSource);

            // Hands the completed dataset to the host once every row has been added.
            PublishEventsAndMethods(InstanceId, args);
        }

        /// <summary>
        /// Reads the DataObject argument, converts it to an ElevatorLite, and returns a HealthInfo
        /// argument. That argument holds one device row (the name) and one status row for each
        /// communication link.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            var dso = Utilities.GetArgValue<CoreDSO>(methodArgs, "DataObject", null);
            // A missing DataObject, or one that does not convert to ElevatorLite, yields a
            // HealthInfo argument whose value is null rather than an empty HealthInfo.
            if (dso == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }
            var serverLite = (GuiStaticLibrary.GetLiteDsoFromCoreDso(dso)) as ElevatorLite;
            if (serverLite == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }
            // GetOnlineStatusInfo always returns an entry, so the status list always has ten rows,
            // in the order GetStatusInfo asks for them.
            var retVal = new HealthInfo();
            var deviceInfo = GetDeviceInfo(serverLite);
            if (deviceInfo != null)
            {
                retVal.DeviceInfo.AddRange(deviceInfo);
            }
            var statusInfo = GetStatusInfo(serverLite);
            if (statusInfo != null)
            {
                retVal.StatusInfo.AddRange(statusInfo);
            }
            return Utilities.GenerateArgs("HealthInfo", retVal);
        }

        /// <summary>
        /// Builds the device section of the health view. It holds a single Name row whose label
        /// comes from a shared resource string and whose value is the elevator's Name.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(ElevatorLite serverLite)
        {
            var retVal = new List<DeviceInfoProperty>();
            var namePropertyInfo = new DeviceInfoProperty
            {
                PropertyName = "Name",
                DisplayName = ManagedResources.FindResourceString("ACVS.Enterprise.Client.Core.Misc.DsoLiteBase_Name"),
                PropertyValue = serverLite.Name
            };
            retVal.Add(namePropertyInfo);
            return retVal;
        }
        /// <summary>
        /// Asks GetOnlineStatusInfo for ten links in a fixed order: five ELI links (primary,
        /// backup, servers C, D and E), then the five EDA links in the same pattern. The health
        /// view lists them in this order.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(ElevatorLite serverLite)
        {
            var retVal = new List<StatusInfoProperty>();
            var primaryEli = GetOnlineStatusInfo(serverLite, "CommunicationStatus");
            if (primaryEli != null)
            {
                retVal.Add(primaryEli);
            }
            var backupEli = GetOnlineStatusInfo(serverLite, "BackupCommunicationStatus");
            if (backupEli != null)
            {
                retVal.Add(backupEli);
            }
            var serverCEli = GetOnlineStatusInfo(serverLite, "ServerCELICommStatus");
            if (serverCEli != null)
            {
                retVal.Add(serverCEli);
            }
            var serverDEli = GetOnlineStatusInfo(serverLite, "ServerDELICommStatus");
            if (serverDEli != null)
            {
                retVal.Add(serverDEli);
            }
            var serverEEli = GetOnlineStatusInfo(serverLite, "ServerEELICommStatus");
            if (serverEEli != null)
            {
                retVal.Add(serverEEli);
            }
            var edaPrimary = GetOnlineStatusInfo(serverLite, "EDAPrimaryCommunicationStatus");
            if (edaPrimary != null)
            {
                retVal.Add(edaPrimary);
            }
            var edaBackup = GetOnlineStatusInfo(serverLite, "EDABackupCommunicationStatus");
            if (edaBackup != null)
            {
                retVal.Add(edaBackup);
            }
            var edaServerC = GetOnlineStatusInfo(serverLite, "ServerEDACCommStatus");
            if (edaServerC != null)
            {
                retVal.Add(edaServerC);
            }
            var edaServerD = GetOnlineStatusInfo(serverLite, "ServerEDADCommStatus");
            if (edaServerD != null)
            {
                retVal.Add(edaServerD);
            }
            var edaServerE = GetOnlineStatusInfo(serverLite, "ServerEDAECommStatus");
            if (edaServerE != null)
            {
                retVal.Add(edaServerE);
            }
            return retVal;
        }
        /// <summary>
        /// Maps a link name to the matching CommunicationStateEnum property on the elevator and
        /// wraps it in a StatusInfoProperty. The display name is the raw link name and is not
        /// translated. A null, empty or unrecognised name keeps the empty display name and the
        /// Unknown status, so the result points at the Unknown state entry.
        /// </summary>
        private static StatusInfoProperty GetOnlineStatusInfo(ElevatorLite serverLite, string strCommStatus)
        {
            var displayName = string.Empty;
            var currentStatus = CommunicationStateEnum.Unknown;
            if (!string.IsNullOrEmpty(strCommStatus))
            {
                // Each case reads a different property of the same elevator. A new link needs a
                // case here and a matching call in GetStatusInfo.
                switch (strCommStatus)
                {
                    case "CommunicationStatus":
                        {
                            displayName = strCommStatus;
                            currentStatus = serverLite.CommunicationStatus;
                            break;
                        }
                    case "BackupCommunicationStatus":
                        {
                            displayName = strCommStatus;
                            currentStatus = serverLite.BackupCommunicationStatus;
                            break;
                        }
                    case "ServerCELICommStatus":
                        {
                            displayName = strCommStatus;
                            currentStatus = serverLite.ServerCELICommStatus;
                            break;
                        }
                    case "ServerDELICommStatus":
                        {
                            displayName = "ServerDELICommStatus";
                            currentStatus = serverLite.ServerDELICommStatus;
                            break;
                        }
                    case "ServerEELICommStatus":
                        {
                            displayName = "ServerEELICommStatus";
                            currentStatus = serverLite.ServerEELICommStatus;
                            break;
                        }
                    case "EDAPrimaryCommunicationStatus":
                        {
                            displayName = "EDAPrimaryCommunicationStatus";
                            currentStatus = serverLite.EDAPrimaryCommunicationStatus;
                            break;
                        }
                    case "EDABackupCommunicationStatus":
                        {
                            displayName = "EDABackupCommunicationStatus";
                            currentStatus = serverLite.EDABackupCommunicationStatus;
                            break;
                        }
                    case "ServerEDACCommStatus":
                        {
                            displayName = "ServerEDACCommStatus";
                            currentStatus = serverLite.ServerEDACCommStatus;
                            break;
                        }
                    case "ServerEDADCommStatus":
                        {
                            displayName = "ServerEDADCommStatus";
                            currentStatus = serverLite.ServerEDADCommStatus;
                            break;
                        }
                    case "ServerEDAECommStatus":
                        {
                            displayName = "ServerEDAECommStatus";
                            currentStatus = serverLite.ServerEDAECommStatus;
                            break;
                        }
                }
            }
            // Name carries the link name, and Type tells the consumer which enum the States keys
            // belong to.
            var onlineInfo = new StatusInfoProperty
            {
                Name = strCommStatus,
                DisplayName = displayName,
                Type = typeof(CommunicationStateEnum)
            };
            // The state table is built on the first call and then reused by every later call. Each
            // StatusInfoProperty therefore receives the same dictionary instance, keyed by the
            // integer value of Unknown, Offline and Online.
            _onlineStateDictionary = _onlineStateDictionary ?? new Dictionary<int, StateInfo>
            {
                {(int)CommunicationStateEnum.Unknown, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Unknown)},
                {(int)CommunicationStateEnum.Offline, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Offline)},
                {(int)CommunicationStateEnum.Online, HealthMonitoringHelper.GetHealthStateInfo(CommunicationStateEnum.Online)}
            };
            onlineInfo.States = _onlineStateDictionary;
            // CurrentState is set only when the status value is one of the three keys. For any
            // other enum value it is left unset.
            if (_onlineStateDictionary != null && _onlineStateDictionary.ContainsKey((int)currentStatus))
            {
                onlineInfo.CurrentState = _onlineStateDictionary[(int)currentStatus];
            }
            return onlineInfo;
        }

        /// <summary>
        /// Shared lazy cache for GetOnlineStatusInfo. It is static, so all instances of the add-in
        /// share one copy.
        /// </summary>
        private static Dictionary<int, StateInfo> _onlineStateDictionary;

        /// <summary>
        /// Fills the two out arguments in the incoming dataset and returns that same dataset.
        /// AlertSourceType names ElevatorLite as the only alert source. JournalToAlertMap maps one
        /// journal message type name to ten enum descriptions.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {

            System.Type[] JournalEventTypes = new System.Type[] { typeof(ElevatorLite) };
            Dictionary<string, EnumInfo[]> veldadexDic = new Dictionary<string, EnumInfo[]>();
            // Ten entries: ELI primary, backup and servers C, D and E, then RCGIF in the same
            // order. In each entry EnumValueNames and TranslatedEnumValueNames line up by index.
            // For example, index 0 pairs "Offline" with "ELI Primary - " followed by the
            // translated Offline text.
            EnumInfo[] EnumInfoArray = new EnumInfo[]
            {
                    new EnumInfo() { EnumType = typeof(EliPrimaryCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "ELI Primary - " + ManagedResources.GetTranslatedEnumValue(typeof(EliPrimaryCommunicationStateEnum), EliPrimaryCommunicationStateEnum.Offline.ToString()), "ELI Primary - " + ManagedResources.GetTranslatedEnumValue(typeof(EliPrimaryCommunicationStateEnum), EliPrimaryCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(EliBackupCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "ELI Backup - " + ManagedResources.GetTranslatedEnumValue(typeof(EliBackupCommunicationStateEnum), EliBackupCommunicationStateEnum.Offline.ToString()), "ELI Backup - " + ManagedResources.GetTranslatedEnumValue(typeof(EliBackupCommunicationStateEnum), EliBackupCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(EliServerCCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "ELI Server C - " + ManagedResources.GetTranslatedEnumValue(typeof(EliServerCCommunicationStateEnum), EliServerCCommunicationStateEnum.Offline.ToString()), "ELI Server C - " + ManagedResources.GetTranslatedEnumValue(typeof(EliServerCCommunicationStateEnum), EliServerCCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(EliServerDCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "ELI Server D - " + ManagedResources.GetTranslatedEnumValue(typeof(EliServerDCommunicationStateEnum), EliServerDCommunicationStateEnum.Offline.ToString()),"ELI Server D - " + ManagedResources.GetTranslatedEnumValue(typeof(EliServerDCommunicationStateEnum), EliServerDCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(EliServerECommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "ELI Server E - " + ManagedResources.GetTranslatedEnumValue(typeof(EliServerECommunicationStateEnum), EliServerECommunicationStateEnum.Offline.ToString()), "ELI Server E - " + ManagedResources.GetTranslatedEnumValue(typeof(EliServerECommunicationStateEnum), EliServerECommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(RcgifPrimaryCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "RCGIF Primary - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifPrimaryCommunicationStateEnum), RcgifPrimaryCommunicationStateEnum.Offline.ToString()), "RCGIF Primary - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifPrimaryCommunicationStateEnum), RcgifPrimaryCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(RcgifBackupCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "RCGIF Backup - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifBackupCommunicationStateEnum), RcgifBackupCommunicationStateEnum.Offline.ToString()), "RCGIF Backup - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifBackupCommunicationStateEnum), RcgifBackupCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(RcgifServerCCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "RCGIF Server C - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifServerCCommunicationStateEnum), RcgifServerCCommunicationStateEnum.Offline.ToString()), "RCGIF Server C - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifServerCCommunicationStateEnum), RcgifServerCCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(RcgifServerDCommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "RCGIF Server D - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifServerDCommunicationStateEnum), RcgifServerDCommunicationStateEnum.Offline.ToString()), "RCGIF Server D - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifServerDCommunicationStateEnum), RcgifServerDCommunicationStateEnum.Online.ToString()) } },
                    new EnumInfo() { EnumType = typeof(RcgifServerECommunicationStateEnum), EnumValueNames = new string[] { "Offline", "Online" }, TranslatedEnumValueNames = new string[] { "RCGIF Server E - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifServerECommunicationStateEnum), RcgifServerECommunicationStateEnum.Offline.ToString()), "RCGIF Server E - " + ManagedResources.GetTranslatedEnumValue(typeof(RcgifServerECommunicationStateEnum), RcgifServerECommunicationStateEnum.Online.ToString()) } }
            };
            // The whole array sits under a single key, so every entry applies to that one journal
            // message type.
            veldadexDic.Add("BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes.JournalVeldadexMessage", EnumInfoArray);
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", JournalEventTypes);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", veldadexDic);
            return methodArgs;
        }

        /// <summary>
        /// Tells the host which class to load for each verb on this lite type: Edit for editing,
        /// ClassImage for icons, ReceiverContextMenu for right-click, and
        /// VeldadexElevatorHealthImage for health.
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // The first row creates the table that the other rows are appended to. The Edit,
                // ClassImage and health image classes load from this assembly's file, and the
                // context menu loads from the assembly that defines ReceiverContextMenu.
                var uiTypeName = Utilities.GenerateArgs("Type", _liteObjectType.FullName, "Verb", "Edit", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(Edit).FullName);
                var table = uiTypeName.Tables[0];
                // All four rows use ElevatorLite as their type key, because _liteObjectType is
                // ElevatorLite.
                Utilities.AddRowToTable(ref table, "Type", typeof(ElevatorLite).ToString(), "Verb", "ClassImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(ClassImage).FullName);
                Utilities.AddRowToTable(ref table, "Type", _liteObjectType.FullName, "Verb", "ContextMenu", "Assembly", typeof(ReceiverContextMenu).Assembly.Location, "Class", typeof(ReceiverContextMenu).FullName);
                Utilities.AddRowToTable(ref table, "Type", typeof(ElevatorLite).FullName, "Verb", "HealthImage", "Assembly", Assembly.GetExecutingAssembly().Location, "Class", typeof(VeldadexElevatorHealthImage).FullName);

                return uiTypeName;

            }
        }

        /// <summary>
        /// Icon with state badges for an elevator object. StateImageKeys and
        /// StateImageDescriptionKeys line up by index: 0 is the standard icon, and 1, 2 and 3 are
        /// Online, Offline and Unknown. The key enum values select 1 or 2.
        /// </summary>
        public class ClassImage : StateImageBase
        {
            private enum key
            {
                ONLINE_STATUS_ONLINE = 1,
                ONLINE_STATUS_OFFLINE = 2
            }
            public ClassImage()
            {
                // The description keys here and in ClassImageSource must stay in the same order as
                // the image keys.
                this.StateImageKeys = new[] { "4605-Elevator", "4605-Elevator-Online", "4605-Elevator-Offline", "4605-Elevator-Unknown" };
                this.StateImageDescriptionKeys = new[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "CommunicationStateEnum_Online", "CommunicationStateEnum_Offline", "CommunicationStateEnum_Unknown" };
            }
            /// <summary>
            /// Chooses _currentKey from the elevator's ten communication links. If no data object
            /// is set, the key is not changed. If the data object does not convert to ElevatorLite,
            /// the key is reset to 0, the standard icon.
            /// </summary>
            public override void LoadCustomImage()
            {
                if (_dataObject != null)
                {
                    var edgeDeviceLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(_dataObject) as ElevatorLite;
                    if (edgeDeviceLite != null)
                    {
                        // Any one of the ten links being Offline selects the Offline image (key
                        // 2), whatever the other links report. If neither condition matches,
                        // _currentKey keeps its earlier value.
                        if (edgeDeviceLite.CommunicationStatus == CommunicationStateEnum.Offline || edgeDeviceLite.BackupCommunicationStatus == CommunicationStateEnum.Offline
                         || edgeDeviceLite.ServerCELICommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerDELICommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerEELICommStatus == CommunicationStateEnum.Offline
                         || edgeDeviceLite.EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline || edgeDeviceLite.EDABackupCommunicationStatus == CommunicationStateEnum.Offline
                         || edgeDeviceLite.ServerEDACCommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerEDADCommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerEDAECommStatus == CommunicationStateEnum.Offline)
                            _currentKey = (int)key.ONLINE_STATUS_OFFLINE;

                        else if (edgeDeviceLite.CommunicationStatus == CommunicationStateEnum.Online || edgeDeviceLite.BackupCommunicationStatus == CommunicationStateEnum.Offline
                          || edgeDeviceLite.ServerCELICommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerDELICommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerEELICommStatus == CommunicationStateEnum.Offline
                          || edgeDeviceLite.EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline || edgeDeviceLite.EDABackupCommunicationStatus == CommunicationStateEnum.Offline
                         || edgeDeviceLite.ServerEDACCommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerEDADCommStatus == CommunicationStateEnum.Offline || edgeDeviceLite.ServerEDAECommStatus == CommunicationStateEnum.Offline)
                            _currentKey = (int)key.ONLINE_STATUS_ONLINE;
                    }
                    else _currentKey = 0;
                }
            }
        }

        /// <summary>
        /// Image source for the same icons, which the add-in hands out through the
        /// GetClassImageSourceFrom* overrides. It carries the data object and names ClassImage as
        /// the class that renders it.
        /// </summary>
        public class ClassImageSource : StateImageSourceBase
        {
            private enum key
            {
                ONLINE_STATUS_ONLINE = 1,
                ONLINE_STATUS_OFFLINE = 2
            }

            public ClassImageSource()
                : this(null)
            {
            }

            /// <summary>
            /// A null dataObject is allowed: the parameterless constructor passes null to build a
            /// source for a type rather than a specific object.
            /// </summary>
            public ClassImageSource(CoreDSO dataObject)
                : base(dataObject)
            {
                base.StateImageDescriptionKeys = new[]
                            {
                                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                                "CommunicationStateEnum_Online",
                                "CommunicationStateEnum_Offline",
                                "CommunicationStateEnum_Unknown"
                            };
            }

            protected override string ClassImageTypeName
            {
                get
                {
                    return (typeof(ClassImage).FullName);
                }
            }

            /// <summary>
            /// Returns a new array on each read, with the same four keys and order as ClassImage.
            /// </summary>
            public override string[] StateImageKeys
            {
                get
                {
                    return new[] {"4605-Elevator", "4605-Elevator-Online","4605-Elevator-Offline","4605-Elevator-Unknown"};
                }
            }

            /// <summary>
            /// Same key scheme as ClassImage, but this version tests only four links: the primary
            /// and backup links and the EDA primary and backup links. An Offline on servers C, D or
            /// E alone does not select key 2 here.
            /// </summary>
            public override void LoadCustomImage()
            {
                if (DataObject != null)
                {
                    var edgeDeviceLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as ElevatorLite;
                    if (edgeDeviceLite != null)
                    {
                        if (edgeDeviceLite.CommunicationStatus == CommunicationStateEnum.Offline || edgeDeviceLite.BackupCommunicationStatus == CommunicationStateEnum.Offline
                          || edgeDeviceLite.EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline || edgeDeviceLite.EDABackupCommunicationStatus == CommunicationStateEnum.Offline)

                            CurrentKey = (int)key.ONLINE_STATUS_OFFLINE;

                        else if (edgeDeviceLite.CommunicationStatus == CommunicationStateEnum.Online || edgeDeviceLite.BackupCommunicationStatus == CommunicationStateEnum.Offline
                          || edgeDeviceLite.EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline || edgeDeviceLite.EDABackupCommunicationStatus == CommunicationStateEnum.Offline)

                            CurrentKey = (int)key.ONLINE_STATUS_ONLINE;
                    }
                    else
                    {
                        // A data object that is not an ElevatorLite falls back to key 0, the
                        // standard icon.
                        CurrentKey = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Context menu for a receiver list button or object
        /// </summary>
        public class ReceiverContextMenu : ContextMenu, ISystemClient
        {
            /// <summary>
            /// Called by an AddIn controller, passes through important needed
            /// objects and set some values. Also preloads context menu if that's
            /// how this menu's contents are represented.
            /// </summary>
            /// <param name="appServices">app services object</param>
            /// <param name="uniqueInstance">unique ID string</param>
            /// <param name="optionalArgs">optional parameters 
            /// (in this case a dataset with the selected object's datatype)</param>
            public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
            {
                // InstanceId and _appServices must be set here before Startup, which uses both.
                InstanceId = uniqueInstance;
                _appServices = appServices;
                // The add-in name defaults to this add-in and is replaced only when a non-empty
                // Datatype argument is present. The replacement is whichever add-in the library
                // maps that type to.
                var addInFromDatatype = "ElevatorAddin";
                if (Utilities.HasArg(optionalArgs, "Datatype"))
                {
                    var dataType = Utilities.GetArgValue(optionalArgs, "Datatype", String.Empty);
                    if (!String.IsNullOrEmpty(dataType))
                    {
                        addInFromDatatype = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                    }
                }
                // The verb list comes from the shared library for the chosen add-in. The loop
                // below builds menu items from it in list order.
                List<AddInVerb> verbList = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInFromDatatype);

                // Holds the shared Client Actions submenu. It is created on the first
                // client-action verb, so it exists only when there is at least one such verb.
                var clientActionMenuItem = (MenuItem)null;
                var groupNumber = 0;
                int index = 0;
                foreach (var verb in verbList)
                {
                    // A separator goes in each time a verb's group number rises above the highest
                    // seen so far. For groups 0,0,1,1,2 the menu reads: item, item, separator,
                    // item, item, separator, item. Group 0 never gets a leading separator, and a
                    // lower group after a higher one gets none.
                    if (verb.GroupNumber > groupNumber)
                    {
                        Items.Add(new Separator());
                        groupNumber = verb.GroupNumber;
                    }
                    // IsEnabled is evaluated once, while the menu is built, and does not refresh
                    // while the menu stays open.
                    var unExecutedMenuItem = new MenuItem
                    {
                        Header = verb.DisplayName,
                        Icon = verb.Icon,
                        IsEnabled = verb.CanExecute(appServices)
                    };
                    // The verb is stored in Tag and also handles Click, so the handler can recover
                    // the verb from the item.
                    unExecutedMenuItem.Click += verb.Execute;
                    unExecutedMenuItem.Tag = verb;
                    // The automation id combines the verb name with a running index across all
                    // verbs, including those placed in the submenu. Two verbs with the same name
                    // therefore still get distinct ids.
                    AutomationProperties.SetAutomationId(unExecutedMenuItem, "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." + index.ToString(CultureInfo.InvariantCulture));
                    // Verbs named DenyExecuteClientAction are matched case-insensitively and moved
                    // into the submenu instead of the top level.
                    if (String.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (clientActionMenuItem == null)
                        {
                            clientActionMenuItem = new MenuItem();
                            clientActionMenuItem.Header = ManagedResources.FindResourceString("ClientActions");
                            var imageIcon = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                            clientActionMenuItem.Icon = imageIcon;
                        }
                        clientActionMenuItem.Items.Add(unExecutedMenuItem);
                    }
                    else
                        this.Items.Add(unExecutedMenuItem);
                    ++index;
                }
                // The submenu is added after the loop, so it always appears last, below every
                // other item.
                if (clientActionMenuItem != null)
                {
                    this.Items.Add(clientActionMenuItem);
                }
            }

            /// <summary>
            /// Cleanup function
            /// </summary>
            public void Shutdown()
            {
            }

            /// <summary>
            /// Called when the menu gets displayed.
            /// </summary>
            public void Startup()
            {
                // Asks the host to unload the instance registered under InstanceId, which
                // Initialize must have set.
                _appServices.UnloadAddIn(this.InstanceId);
            }

            public string InstanceId { get; private set; }

            /// <summary>
            /// _appServices object which contains many services useful to add-ins.
            /// </summary>
            private IAppServices _appServices;
        }

        public override DataSet AddInInfo
        {
            get
            {
                var hostSystem = "VELDADEX";
                var info = new DataSet("AddInInfo");
                info.Locale = CultureInfo.InvariantCulture;
                // Describes a single instance in a table named after the instance id. The flags
                // allow several instances, allow unloading, mark the add-in as a GUI add-in with
                // verbs and not as a host, and list the role tab, group and icon names.
                var table = Utilities.GenerateTable("Receiver" + InstanceId, "AddInName", "ElevatorAddin", "AddInInstance", InstanceId, "DisplayName", hostSystem, "TypeList", new Type[] { _liteObjectType }, "MultiInstance", true, "Unloadable", true, "IsHost",false,"IsGUI", true, "GUIPosition", "", "HasVerbs", true, "RoleBaseTypeList", new Type[] { _liteObjectType, typeof(ElevatorLite) }, "RoleTabTypeList", new[] { "ESystemAddin_Setup" }, "RoleGroupTypeList", new[] { "ESystemAddin_Group" }, "RoleIconTypeList", new[] { "4605-Elevator" });
                info.Tables.Add(table);
                return info;
            }
        }

        /// <summary>
        /// Returns the verbs supported by this add-in for the requested context.
        /// </summary>
        /// <param name="methodArgs">Context, Datatype, Instance and ExecuteVerb arguments</param>
        /// <returns>the arguments with the Verbs list set</returns>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Missing arguments fall back to defaults: Datatype to the elevator lite type, Context
            // to the no-context value, Instance to null, and ExecuteVerb to an empty string.
            string addInName = "ElevatorAddin";
            var verbObjectTypeFullName = Utilities.GetArgValue(methodArgs, "Datatype", _liteObjectType.FullName);
            var context = Utilities.GetArgValue(methodArgs, "Context", VerbContext._CoreVerbDenyNoContext.ToString());
            // Enum.Parse throws when Context holds a string that is not a VerbContext member name.
            // A missing Context parses the default to the no-context value.
            VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
            object nullObject = null;
            // A missing Instance, or one that is not a CoreDSO array, leaves dsoList null. The
            // verbs are then built with no objects attached.
            CoreDSO[] dsoList = Utilities.GetArgValue(methodArgs, "Instance", nullObject) as CoreDSO[];
            var verbToExecute = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);

            var verbs = new List<AddInVerb>();
            // With no context or the extra context, the list describes verbs without handlers.
            // Create, read, update and delete are group 0, the five child-object verbs are group
            // 1, and the map and journal lookups are group 2.
            if (verbContext == VerbContext._CoreVerbDenyNoContext || verbContext == VerbContext._CoreVerbDenyXtraContext)
            {
                verbs.Add(new AddInVerb(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                verbs.Add(new AddInVerb(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));
                // The child-object verbs carry the child add-in and child lite type names in place
                // of this add-in's name and type.
                verbs.Add(new AddInVerb(typeof(FloorAddin.FloorAddin).FullName, typeof(LandingLite).FullName, dsoList, DenyNewLanding, "New VELDADEX Landing", null, 1, true, null));
                verbs.Add(new AddInVerb(typeof(CopAddin.CopAddin).FullName, typeof(CopLite).FullName, dsoList, DenyNewCop, "New VELDADEX COP", null, 1, true, null));
                verbs.Add(new AddInVerb(typeof(DirectElevatorAddin.DirectElevatorAddin).FullName, typeof(ElevatorDirectCallLite).FullName, dsoList, DenyNewRcgif, "New VELDADEX Elevator Direct Access", null, 1, true, null));
                verbs.Add(new AddInVerb(typeof(CopClearanceAddin.CopClearanceAddin).FullName, typeof(ClearanceLandingMatrixLite).FullName, dsoList, DenyNewCopClm, "New VELDADEX COP Clearance Landing Matrix", null, 1, true, null));
                verbs.Add(new AddInVerb(typeof(DopClearanceAddin.DopClearanceAddin).FullName, typeof(DopClearanceLandingMatrixLite).FullName, dsoList, DenyNewDopClm, "New VELDADEX DOP Clearance Landing Matrix", null, 1, true, null));
                verbs.Add(new AddInVerb(addInName, verbObjectTypeFullName, dsoList, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 2, true, null));
                verbs.Add(new AddInVerb(addInName, verbObjectTypeFullName, dsoList, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 2, true, null));
            }
            else if (verbContext == VerbContext._CoreVerbDenyContextNew)
            {
                // The New context offers only New and ShowAll, both as group-1 commands with the
                // elevator icon.
                ImageSource image = ManagedResources.FindResourceImageSource("4605-Elevator");
                verbs.Add(new AddInCommand(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), image, 1, true, ExecuteVerb_New, false, null));
                ImageSource shoAllImageSource = ManagedResources.FindResourceImageSource("4605-Elevator");
                AddInVerb addNewVerb = new AddInCommand(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), shoAllImageSource, 1, true, ExecuteVerb_ShowAll);
                verbs.Add(addNewVerb);
            }
            else if (verbContext == VerbContext._CoreVerbDenyContextSelection)
            {
                // The two clearance-matrix commands share one icon key, so they show the same
                // icon.
                ImageSource editImg = ManagedResources.FindResourceImageSource("4605-Elevator-Edit", GuiStaticLibrary.SmallIconSize);
                ImageSource deleteImg = ManagedResources.FindResourceImageSource("4605-Elevator-Delete", GuiStaticLibrary.SmallIconSize);
                ImageSource newLandingImg = ManagedResources.FindResourceImageSource("4612-ElevatorLanding", GuiStaticLibrary.SmallIconSize);
                ImageSource newCopImg = ManagedResources.FindResourceImageSource("4608-ElevatorCOP", GuiStaticLibrary.SmallIconSize);
                ImageSource newElevatorImg = ManagedResources.FindResourceImageSource("4607-ElevatorDirectAccess", GuiStaticLibrary.SmallIconSize);
                ImageSource newCopClmImg = ManagedResources.FindResourceImageSource("4615-ElevatorClearanceLandingMatrix", GuiStaticLibrary.SmallIconSize);
                ImageSource newDopClmImg = ManagedResources.FindResourceImageSource("4615-ElevatorClearanceLandingMatrix", GuiStaticLibrary.SmallIconSize);
                // The selection context turns each verb into a command with its handler: Edit and
                // Delete in group 0, then the five child creators in group 1.
                verbs.Add(new AddInCommand(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), editImg, 0, true, ExecuteVerb_Edit, false, null));
                verbs.Add(new AddInCommand(addInName, verbObjectTypeFullName, dsoList, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), deleteImg, 0, true, ExecuteVerb_Delete, false, null));
                verbs.Add(new AddInCommand(typeof(FloorAddin.FloorAddin).FullName, typeof(LandingLite).FullName, dsoList, DenyNewLanding, "New VELDADEX Landing", newLandingImg, 1, true, ExecuteVerb_NewLanding, false, null));
                verbs.Add(new AddInCommand(typeof(CopAddin.CopAddin).FullName, typeof(CopLite).FullName, dsoList, DenyNewCop, "New VELDADEX COP", newCopImg, 1, true, ExecuteVerb_NewCop, false, null));
                verbs.Add(new AddInCommand(typeof(DirectElevatorAddin.DirectElevatorAddin).FullName, typeof(ElevatorDirectCallLite).FullName, dsoList, DenyNewRcgif, "New VELDADEX Elevator Direct Access", newElevatorImg, 1, true, ExecuteVerb_NewRcgif, false, null));
                verbs.Add(new AddInCommand(typeof(CopClearanceAddin.CopClearanceAddin).FullName, typeof(ClearanceLandingMatrixLite).FullName, dsoList, DenyNewCopClm, "New VELDADEX COP Clearance Landing Matrix", newCopClmImg, 1, true, ExecuteVerb_NewCopClm, false, null));
                verbs.Add(new AddInCommand(typeof(DopClearanceAddin.DopClearanceAddin).FullName, typeof(DopClearanceLandingMatrixLite).FullName, dsoList, DenyNewDopClm, "New VELDADEX DOP Clearance Landing Matrix", newDopClmImg, 1, true, ExecuteVerb_NewDopClm, false, null));
                // The journal and map lookups are offered only when exactly one object is
                // selected. A null list or a multi-selection leaves them out.
                if (dsoList != null && dsoList.Length == 1)
                {
                    ImageSource findInJurImg = ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                    var findInJurVerb = new AddInCommand(addInName, verbObjectTypeFullName, dsoList, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), findInJurImg, 1, true, ExecuteVerb_FindInJournal);
                    verbs.Add(findInJurVerb);
                    ImageSource findInMapSource = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                    verbs.Add(new AddInCommand(addInName, verbObjectTypeFullName, dsoList, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMapSource, 1, true, ExecuteVerb_FindInMap));
                }
            }
            // The verbs are written back into the caller's dataset under Verbs, and that same
            // dataset is returned.
            Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
            return methodArgs;
        }

        private bool ExecuteVerb_FindInJournal(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            // Does nothing when the sender is not a verb or it carries no objects, and reports
            // true in either case. Otherwise it sends the selected objects to the host's
            // DataVisualizer through SetSearchOjects.
            if (verb != null && verb.DsoList.Count > 0)
            {
                var args = Utilities.GenerateArgs("objects", verb.DsoList);
                base.InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", args);
            }
            return true;
        }

        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// These handlers pass the clicked verb and the host to shared library routines and return
        /// whatever those report. A sender that is not an AddInVerb reaches them as null.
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
        /// Creates a new landing object through the type manager and links it to the first selected
        /// elevator. It sets that elevator's ObjectID and GUID, with the GUID used for both the
        /// elevator and the device, and the landing index 0. It then opens the object in the
        /// editor.
        /// </summary>
        private bool DisplayViewer(AddInVerb verb, IHost host)
        {
            // The current cursor is saved before the wait cursor is shown, so that finally can
            // restore it on success and on failure.
            var cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                // TypeManager creates the instance by reflection with an empty member name and
                // CreateInstance. The as cast yields null if the created object is of another
                // type.
                using (var dataObject = (TypeManager.Instance[typeof(LandingLite).FullName].InvokeMember(String.Empty, BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture)) as LandingLite)
                {
                    // Any exception in the block, such as an empty DsoList or a failed cast of
                    // ObjectID or GUID, is caught and turned into a false result.
                    var selectLiveObject = verb.DsoList[0];
                    dataObject.ElevatorObjectID = (int)selectLiveObject["ObjectID"];
                    dataObject.ElevatorGUID = (Guid)selectLiveObject["GUID"];
                    dataObject.DeviceGUID = (Guid)selectLiveObject["GUID"];
                    dataObject.LandingIndex = 0;
                    if (dataObject != null)
                    {
                        GuiStaticLibrary.DisplayEditor(host, ((DsoLiteBase)dataObject).GetDso(), null);
                        dataObject.Dispose();
                    }
                }
                return true;
            }
            catch { return false; }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }
        /// <summary>
        /// Same pattern as DisplayViewer for a COP object. It copies the first selected elevator's
        /// ObjectID and GUID into the elevator and device fields before opening the editor.
        /// </summary>
        private bool DisplayCopViewer(AddInVerb verb, IHost host)
        {
            var cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (var dataObject = (TypeManager.Instance[typeof(CopLite).FullName].InvokeMember(String.Empty, BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture)) as CopLite)
                {
                    var selectLiveObject = verb.DsoList[0];
                    if (dataObject != null)
                    {
                        dataObject.ElevatorGUID = (Guid)selectLiveObject["GUID"];
                        dataObject.ElevatorObjectID = (int)selectLiveObject["ObjectID"];
                        dataObject.DeviceGUID = (Guid)selectLiveObject["GUID"];
                        GuiStaticLibrary.DisplayEditor(host, ((DsoLiteBase)dataObject).GetDso(), null);
                        dataObject.Dispose();
                    }
                }
                return true;
            }
            catch { return false; }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }
        /// <summary>
        /// Same pattern for a direct-access object. It is reached only through
        /// ExecuteVerb_NewRcgif, after the check that no such object exists yet.
        /// </summary>
        private bool DisplayRcgifViewer(AddInVerb verb, IHost host)
        {
            var cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (var dataObject = (TypeManager.Instance[typeof(ElevatorDirectCallLite).FullName].InvokeMember(String.Empty, BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture)) as ElevatorDirectCallLite)
                {
                    var selectLiveObject = verb.DsoList[0];
                    if (dataObject != null)
                    {
                        dataObject.ElevatorGUID = (Guid)selectLiveObject["GUID"];
                        dataObject.ElevatorObjectID = (int)selectLiveObject["ObjectID"];
                        dataObject.DeviceGUID = (Guid)selectLiveObject["GUID"];
                        GuiStaticLibrary.DisplayEditor(host, ((DsoLiteBase)dataObject).GetDso(), null);
                        dataObject.Dispose();
                    }
                }
                return true;
            }
            catch { return false; }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }
        /// <summary>
        /// Same pattern for a COP clearance landing matrix. It sets only the elevator GUID and
        /// ObjectID, not a device GUID.
        /// </summary>
        private bool DisplayCopClmViewer(AddInVerb verb, IHost host)
        {
            var cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (var dataObject = (TypeManager.Instance[typeof(ClearanceLandingMatrixLite).FullName].InvokeMember(String.Empty, BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture)) as ClearanceLandingMatrixLite)
                {
                    var selectLiveObject = verb.DsoList[0];
                    if (dataObject != null)
                    {
                        dataObject.ElevatorGUID = (Guid)selectLiveObject["GUID"];
                        dataObject.ElevatorObjectID = (int)selectLiveObject["ObjectID"];
                        GuiStaticLibrary.DisplayEditor(host, ((DsoLiteBase)dataObject).GetDso(), null);
                        dataObject.Dispose();
                    }
                }
                return true;
            }
            catch { return false; }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Same pattern for a DOP clearance landing matrix. Like the COP matrix, it sets only the
        /// elevator fields.
        /// </summary>
        private bool DisplayDopClmViewer(AddInVerb verb, IHost host)
        {
            var cursor = Mouse.OverrideCursor;
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;
                using (var dataObject = (TypeManager.Instance[typeof(DopClearanceLandingMatrixLite).FullName].InvokeMember(String.Empty, BindingFlags.CreateInstance, null, null, null, System.Globalization.CultureInfo.InvariantCulture)) as DopClearanceLandingMatrixLite)
                {
                    var selectLiveObject = verb.DsoList[0];
                    if (dataObject != null)
                    {
                        dataObject.ElevatorGUID = (Guid)selectLiveObject["GUID"];
                        dataObject.ElevatorObjectID = (int)selectLiveObject["ObjectID"];
                        GuiStaticLibrary.DisplayEditor(host, ((DsoLiteBase)dataObject).GetDso(), null);
                        dataObject.Dispose();
                    }
                }
                return true;
            }
            catch { return false; }
            finally
            {
                Mouse.OverrideCursor = cursor;
            }
        }

        /// <summary>
        /// Delete is handed to the library with the verb alone. The host is not passed.
        /// </summary>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }
        /// <summary>
        /// Each creator routes to the matching Display*Viewer with the host, and returns that
        /// method's result.
        /// </summary>
        private bool ExecuteVerb_NewLanding(object sender, EventArgs e)
        {
            return DisplayViewer(sender as AddInVerb, HostSystem);
        }
        private bool ExecuteVerb_NewCop(object sender, EventArgs e)
        {
            return DisplayCopViewer(sender as AddInVerb, HostSystem);
        }
        private bool ExecuteVerb_NewCopClm(object sender, EventArgs e)
        {
            return DisplayCopClmViewer(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_NewDopClm(object sender, EventArgs e)
        {
            return DisplayDopClmViewer(sender as AddInVerb, HostSystem);
        }

        private bool ExecuteVerb_NewRcgif(object sender, EventArgs e)
        {

            // Builds a query for all direct-access objects: page 1, a page size of Int32.MaxValue,
            // read from the local cache. The criteria carry only the type, so any existing object
            // of that type blocks creation, whichever elevator it belongs to.
            var collectionCriteria = new CollectionCriteria()
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ElevatorDirectCallLite)),
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.LocalCache
            };
            var _foundCollection = ClientServerConnection.Instance.FindObservableCollection(
            collectionCriteria,
            false,
            System.Globalization.CultureInfo.CurrentCulture) as ObservableDSOCollection;
            // When one or more objects already exist, a message box is shown and false is returned
            // without opening an editor. A null result or an empty collection lets creation go
            // ahead.
            if (_foundCollection != null && _foundCollection.Count >= 1)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Veldadex_EDAError"), ManagedResources.FindResourceString("VeldadexMessageBoxCaption"), MessageBoxButton.OK);
                return false;
            }
            else
            {
                return DisplayRcgifViewer(sender as AddInVerb, HostSystem);
            }
        }
        /// <summary>
        /// Removes the class-image-source method published in PublishEventsAndMethods, then runs
        /// the base shutdown.
        /// </summary>
        public override void Shutdown()
        {
            this.UnpublishGetClassImageSourceMethod(this.GetClassImageSource);
            base.Shutdown();
        }
        #region IDisposable Members

        /// <summary>
        /// Dispose runs Shutdown through Dispose(true) and stops finalization. Calling it after an
        /// explicit Shutdown runs that sequence a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false, nothing is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
 
                Shutdown();
            }
        }

        /// <summary>
        /// Builds an image source bound to the object when it is a CoreDSO. Any other value,
        /// including null, yields null.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
                return null;
            return new ClassImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// The type-based and default variants ignore their argument and return a source with no
        /// data object, which LoadCustomImage leaves at its starting key.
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

        #endregion
    }
}
