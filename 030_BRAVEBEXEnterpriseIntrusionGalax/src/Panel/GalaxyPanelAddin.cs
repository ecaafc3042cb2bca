/*
 * Client add-in for Galaxy intrusion panels: it publishes its methods to the host, builds the verb
 * and command lists for panel objects, and reports panel health and alert maps.
 * PublishEventsAndMethods registers GetVerbs, GetHealthInfo, GetJournalToAlertMaps and the class
 * image handler. The host calls each of them with a DataSet argument bag, which the method reads
 * with GetArgValue and answers with SetArgValue or GenerateArgs. GetVerbs stores the first
 * selected object in dsoPoint, and the right-click path and the keypad verb later read that shared
 * field, so GetVerbs must have run with an Instance argument before them. Open keypad windows are
 * tracked per panel ObjectID and closed by Shutdown, which Dispose reaches after removing the
 * synchronize callback.
 */
using System;
using System.AddIn;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaxyVirtualKeyPad;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Misc.HealthMonitoring;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.Panel
{
    /// <summary>
    /// Add-in registered under the name GalaxyPanelAddin. AddInInfo declares it multi-instance,
    /// unloadable and GUI, handling only GalaxyPanelLite objects. Its state is dsoPoint, the keypad
    /// dictionary, and two static state maps that all instances share.
    /// </summary>
    [AddIn("GalaxyPanelAddin")]
    public class GalaxyPanelAddin : AddInBase, IDisposable
    {
        #region Declarations

        /// <summary>
        /// Data object of the first item in the last Instance array passed to GetVerbs. It stays
        /// set between calls and is read by callback registration, by the right-click status lookup
        /// and by keypad creation.
        /// </summary>
        DataServiceObject dsoPoint;
        /// <summary>
        /// Open keypad windows keyed by panel ObjectID. ExecuteVerbVirtualKeyPad adds an entry when
        /// it opens a keypad, and action removes it. While an entry exists for a panel, the keypad
        /// verb opens no second window for that panel.
        /// </summary>
        ConcurrentDictionary<int, Window> dictVirtualKeypadInstance = new ConcurrentDictionary<int, Window>();

        #endregion

        #region Private Methods

        /// <summary>
        /// Handler published through PublishGetClassImageSourceMethod. Shutdown withdraws it by
        /// passing a delegate to this same method. The lookup itself is done by the base helper
        /// with StateImageSourceBase as the type argument.
        /// </summary>
        DataSet GetClassImageSource(DataSet methodArgs)
        {
            return GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Removes the synchronize client callback first, then runs Dispose(true), which closes the
        /// keypads and shuts the add-in down through Shutdown.
        /// </summary>
        public void Dispose()
        {
            UnRegisterObjectKeyClientCallback();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path does work. With false nothing happens, because Shutdown touches
        /// managed windows and host registrations.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                //it safe to call manage object here
                Shutdown();
            }
        }
        #endregion

        #region AddInBase

        /// <summary>
        /// Builds one publication DataSet and adds a row to its Methods table for each method,
        /// pairing each row with a handler registration under the same object and method names. The
        /// direction, type and name lists in a row are comma-separated and line up by position; for
        /// example GetVerbs takes four inputs and returns Verbs. The whole set is sent to the host
        /// last, so every row is present when it is published.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            DataSet publication = Utilities.CreatePublication(InstanceId);
            DataTable methodPublication = publication.Tables["Methods"];

            //get the supported verbs
            methodPublication.Rows.Add("GalaxyPanelAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs.");
            base.RegisterMethodHandler("GalaxyPanelAddin", "GetVerbs", new ACVSMethodHandler(GetVerbs));

            // GetHealthInfo is published under the full name of GalaxyPanelLite rather than the
            // add-in name, so it is keyed to the panel data type.
            methodPublication.Rows.Add(typeof(GalaxyPanelLite).FullName, "GetHealthInfo", "in, out", "CoreDSO, HealthInfo", "DataObject, HealthInfo", "Retrieve the Galaxy Panel's health information");
            base.RegisterMethodHandler(typeof(GalaxyPanelLite).FullName, "GetHealthInfo", new ACVSMethodHandler(GetHealthInfo));

            methodPublication.Rows.Add("GalaxyPanelAddin", "GetJournalToAlertMaps", "out,out", "Type[],Dictionary<string, EnumInfo[]>[]", "AlertSourceType,JournalToAlertMap", "get the datatypes and the Alert Messages that it supports");
            base.RegisterMethodHandler("GalaxyPanelAddin", "GetJournalToAlertMaps", new ACVSMethodHandler(GetJournalToAlertMaps));

            base.PublishGetClassImageSourceMethod(methodPublication, new ACVSMethodHandler(GetClassImageSource));

            base.PublishEventsAndMethods(InstanceId, publication);
        }

        /// <summary>
        /// Tells the host which source types raise alerts and, for each journal message type, which
        /// enum values can map to alerts. Only GalaxyPanelLite is listed as a source, and the
        /// single journal message type carries two enum descriptions.
        /// </summary>
        public DataSet GetJournalToAlertMaps(DataSet methodArgs)
        {
            var alertSourceTypes = new Type[]
            {
                typeof(GalaxyPanelLite)
            };

            var journalToAlertMaps = new Dictionary<string, EnumInfo[]>
            {
                {
                    "BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects.JournalIntrusionMessage", new[]
                    {
                        new EnumInfo
                        {
                            // Each EnumInfo pairs raw value names with translated names by
                            // position, so both arrays must keep the same order and length.
                            // Unknown is left out for ChannelStatusEnum. For
                            // PanelSynchronizeStatus, Unknown and NotSynchronized are left out and
                            // Synchronizing is included.
                            EnumType = typeof (ChannelStatusEnum),
                            TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof (ChannelStatusEnum).FullName),
                            EnumValueNames = new[]
                            {
                                "Online",
                                "Offline",
                                "Disabled"
                            },
                            TranslatedEnumValueNames = new[]
                            {
                                ManagedResources.GetTranslatedEnumValue(typeof(ChannelStatusEnum), ChannelStatusEnum.Online.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(ChannelStatusEnum), ChannelStatusEnum.Offline.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof(ChannelStatusEnum), ChannelStatusEnum.Disabled.ToString())
                            }
                        },
                        new EnumInfo
                        {
                            EnumType = typeof (PanelSynchronizeStatus),
                            TranslatedEnumTypeName = ManagedResources.FindResourceString(typeof (PanelSynchronizeStatus).FullName),
                            EnumValueNames = new[]
                            {
                                "SynchronizationFailed",
                                "Synchronized",
                                "Synchronizing"
                            },
                            TranslatedEnumValueNames = new[]
                            {
                                ManagedResources.GetTranslatedEnumValue(typeof (PanelSynchronizeStatus), PanelSynchronizeStatus.SynchronizationFailed.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof (PanelSynchronizeStatus), PanelSynchronizeStatus.Synchronized.ToString()),
                                ManagedResources.GetTranslatedEnumValue(typeof (PanelSynchronizeStatus), PanelSynchronizeStatus.Synchronizing.ToString())
                            }
                        }
                    }
                }
            };

            // Both outputs are set on the incoming methodArgs object, which is then returned.
            Utilities.SetArgValue(ref methodArgs, "AlertSourceType", alertSourceTypes);
            Utilities.SetArgValue(ref methodArgs, "JournalToAlertMap", journalToAlertMaps);

            return methodArgs;
        }

        /// <summary>
        /// Reads DataObject, converts it to its lite form and builds a HealthInfo of device and
        /// status properties. A missing data object, or one whose lite form is not a
        /// GalaxyPanelLite, yields a HealthInfo argument of null rather than an exception.
        /// </summary>
        public DataSet GetHealthInfo(DataSet methodArgs)
        {
            CoreDSO dataObject = Utilities.GetArgValue(methodArgs, "DataObject", (CoreDSO)null);

            if (dataObject == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            // The as cast turns any other lite type into null, which is handled just below.
            var liteObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(dataObject) as GalaxyPanelLite;

            if (liteObject == null)
            {
                return Utilities.GenerateArgs("HealthInfo", null);
            }

            var healthInfo = new HealthInfo();
            // The helpers below always return a list, so in practice both null checks pass.
            var deviceInfo = GetDeviceInfo(liteObject);
            if (deviceInfo != null)
            {
                healthInfo.DeviceInfo.AddRange(deviceInfo);
            }

            var statusInfo = GetStatusInfo(liteObject);
            if (statusInfo != null)
            {
                healthInfo.StatusInfo.AddRange(statusInfo);
            }

            return Utilities.GenerateArgs("HealthInfo", healthInfo);
        }

        /// <summary>
        /// One device property: the panel name, shown under the shared lite-object Name resource
        /// string.
        /// </summary>
        private static IEnumerable<DeviceInfoProperty> GetDeviceInfo(GalaxyPanelLite panelLite)
        {
            return new List<DeviceInfoProperty>
            {
                new DeviceInfoProperty
                {
                    PropertyName = "Name",
                    DisplayName = ManagedResources.FindResourceString("JALBERIO.Unified.Client.Core.Misc.DsoLiteBase_Name"),
                    PropertyValue = panelLite.Name
                }
            };
        }

        /// <summary>
        /// Collects the online and synchronization entries in that order. Both helpers always
        /// return an object, so the list always holds two entries.
        /// </summary>
        private static IEnumerable<StatusInfoProperty> GetStatusInfo(GalaxyPanelLite panelLite)
        {
            var result = new List<StatusInfoProperty>();

            var onlineStatusInfo = GetOnlineStatusInfo(panelLite);
            if (onlineStatusInfo != null)
            {
                result.Add(onlineStatusInfo);
            }

            var synchronizationStatusInfo = GetSynchronizationStatusInfo(panelLite);
            if (synchronizationStatusInfo != null)
            {
                result.Add(synchronizationStatusInfo);
            }

            return result;
        }

        /// <summary>
        /// Map from ChannelStatusEnum value to its health StateInfo. It is built on first use and
        /// shared by all add-in instances.
        /// </summary>
        static Dictionary<int, StateInfo> _onlineStateDictionary;

        /// <summary>
        /// Builds the OnlineStatus entry. States is the map of channel states, and CurrentState is
        /// looked up from the panel's CommandChannelStatus. For example, a panel whose
        /// CommandChannelStatus is Offline gets the StateInfo from
        /// ChannelStatusEnum.Offline.GetHealthStateInfo() as its CurrentState.
        /// </summary>
        private static StatusInfoProperty GetOnlineStatusInfo(GalaxyPanelLite panelLite)
        {
            var statusInfo = new StatusInfoProperty
            {
                Name = "OnlineStatus",
                DisplayName = "OnlineStatus",
                Type = typeof(ChannelStatusEnum)
            };

            // The map is built on the first call only. Later calls reuse it, so every
            // StatusInfoProperty returned shares one dictionary object.
            if (_onlineStateDictionary == null)
            {
                _onlineStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)ChannelStatusEnum.Unknown, ChannelStatusEnum.Unknown.GetHealthStateInfo() },
                    { (int)ChannelStatusEnum.Online, ChannelStatusEnum.Online.GetHealthStateInfo() },
                    { (int)ChannelStatusEnum.Offline, ChannelStatusEnum.Offline.GetHealthStateInfo() },
                    { (int)ChannelStatusEnum.Disabled, ChannelStatusEnum.Disabled.GetHealthStateInfo() }
                };
            }
         
            statusInfo.States = _onlineStateDictionary;
            // The map holds Unknown, Online, Offline and Disabled. Any other channel value
            // leaves CurrentState unset, while States is still filled.
            if (_onlineStateDictionary != null && _onlineStateDictionary.ContainsKey((int)panelLite.CommandChannelStatus))
            {
                statusInfo.CurrentState = _onlineStateDictionary[(int)panelLite.CommandChannelStatus];
            }

            return statusInfo;
        }

        /// <summary>
        /// Same lazily built map as the online one, for PanelSynchronizeStatus values.
        /// </summary>
        static Dictionary<int, StateInfo> _synchronizationStateDictionary;

        /// <summary>
        /// Builds the SynchronizationStatus entry the same way. The map holds Unknown,
        /// SynchronizationFailed, NotSynchronized and Synchronized, so a panel in the Synchronizing
        /// state gets States filled but no CurrentState.
        /// </summary>
        private static StatusInfoProperty GetSynchronizationStatusInfo(GalaxyPanelLite panelLite)
        {
            var statusInfo = new StatusInfoProperty
            {
                Name = "SynchronizationStatus",
                DisplayName = "SynchronizationStatus",
                Type = typeof(PanelSynchronizeStatus)
            };

            if (_synchronizationStateDictionary == null)
            {
                _synchronizationStateDictionary = new Dictionary<int, StateInfo>
                {
                    { (int)PanelSynchronizeStatus.Unknown, PanelSynchronizeStatus.Unknown.GetHealthStateInfo() },
                    { (int)PanelSynchronizeStatus.SynchronizationFailed, PanelSynchronizeStatus.SynchronizationFailed.GetHealthStateInfo() },
                    { (int)PanelSynchronizeStatus.NotSynchronized, PanelSynchronizeStatus.NotSynchronized.GetHealthStateInfo() },
                    { (int)PanelSynchronizeStatus.Synchronized, PanelSynchronizeStatus.Synchronized.GetHealthStateInfo() }
                };
            }

            statusInfo.States = _synchronizationStateDictionary;
            if (_synchronizationStateDictionary != null && _synchronizationStateDictionary.ContainsKey((int)panelLite.SynchronizationStatus))
            {
                statusInfo.CurrentState = _synchronizationStateDictionary[(int)panelLite.SynchronizationStatus];
            }

            return statusInfo;
        }

        /// <summary>
        /// Subscribes SynchronizeActionOccured to SynchronizeEventArgs notifications for the type
        /// of dsoPoint. It reads dsoPoint.TypeFullName, so GetVerbs must already have set dsoPoint.
        /// </summary>
        private void RegisterObjectKeyClientCallback()
        {
            UnRegisterObjectKeyClientCallback();
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(SynchronizeEventArgs), new string[] { dsoPoint.TypeFullName }, SynchronizeActionOccured, NotificationReturn.None);
        }

        /// <summary>
        /// Matches only by event type and handler, so unlike registration it does not read
        /// dsoPoint.
        /// </summary>
        private void UnRegisterObjectKeyClientCallback()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(SynchronizeEventArgs), SynchronizeActionOccured);
        }


        /// <summary>
        /// Tells the host which classes in this assembly implement the Edit, ClassImage,
        /// ContextMenu and HealthImage UI verbs for GalaxyPanelLite. GenerateArgs creates the table
        /// with its first row, and AddRowToTable appends the other three rows to Tables[0].
        /// </summary>
        public override DataSet UITypeNames
        {
            get
            {
                // For this non-generic type, ToString and FullName give the same text, so all four
                // rows carry the same Type value.
                DataSet dataSetReturn = Utilities.GenerateArgs("Type", typeof(GalaxyPanelLite).ToString(),
                                "Verb", "Edit",
                                "Assembly", Assembly.GetExecutingAssembly().Location,
                                "Class", typeof(GalaxyPanelAddinEdit).FullName);

                DataTable dataTableReturn = dataSetReturn.Tables[0];
                Utilities.AddRowToTable(ref dataTableReturn,
                                        "Type", typeof(GalaxyPanelLite).ToString(),
                                        "Verb", "ClassImage",
                                        "Assembly", Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(GalaxyPanelAddinClassImage).FullName);
                Utilities.AddRowToTable(ref dataTableReturn,
                                        "Type", typeof(GalaxyPanelLite).FullName,
                                        "Verb", "ContextMenu",
                                        "Assembly", Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(GalaxyPanelAddinContextMenu).FullName);
                Utilities.AddRowToTable(ref dataTableReturn,
                                        "Type", typeof(GalaxyPanelLite).FullName,
                                        "Verb", "HealthImage",
                                        "Assembly", Assembly.GetExecutingAssembly().Location,
                                        "Class", typeof(GalaxyPanelHealthImage).FullName);
                return dataSetReturn;
            }
        }

        /// <summary>
        /// Describes this add-in to the host as one table named
        /// GalaxyPanelAddin.&lt;InstanceId&gt;, with columns given as alternating name and value
        /// pairs. For example, an InstanceId of 3 gives the table name GalaxyPanelAddin.3. The
        /// invariant culture keeps that name and the DataSet formatting independent of the user's
        /// locale.
        /// </summary>
        public override System.Data.DataSet AddInInfo
        {
            get
            {
                // Create the structure to hold the AddInInfo.
                DataSet addInInfo = new DataSet("AddInInfo");
                addInInfo.Locale = System.Globalization.CultureInfo.InvariantCulture;
                DataTable table = Utilities.GenerateTable(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "{0}.{1}", "GalaxyPanelAddin", InstanceId),
                    "AddInName", "GalaxyPanelAddin",
                    "AddInInstance", InstanceId,
                    "DisplayName", "Object",
                    "TypeList", new Type[] { typeof(GalaxyPanelLite) },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", string.Empty,
                    "HasVerbs", true,
                    "RoleBaseTypeList", new Type[] { typeof(GalaxyPanelLite) },
                    "RoleTabTypeList", new string[] { "GalaxyPanelAddin_Tab" },
                    "RoleGroupTypeList", new string[] { "GalaxyPanelAddin_Group" },
                    "RoleIconTypeList", new string[] { "_4233_IntrusionPanel" });
                addInInfo.Tables.Add(table);
                return addInInfo;
            }
        }

        /// <summary>
        /// Calling Method to get on Right Click Add in Verbs
        /// </summary>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Any exception, such as an unknown Context string in Enum.Parse, is traced, and the
            // method then returns null instead of the argument set.
            try
            {
                string dataType = Utilities.GetArgValue(methodArgs, "Datatype", string.Empty);
                string verbContextString = Utilities.GetArgValue(methodArgs, "Context", VerbContext.None.ToString());
                // Context must name a VerbContext member; when Context is missing it defaults to
                // None.
                VerbContext verbContext = (VerbContext)Enum.Parse(typeof(VerbContext), verbContextString);

                object arg = null;
                // Instance is expected to be a CoreDSO array. Any other value leaves dsoArray
                // null, and dsoPoint then keeps the value from an earlier call.
                CoreDSO[] dsoArray = Utilities.GetArgValue(methodArgs, "Instance", arg) as CoreDSO[];
                if (dsoArray != null)
                    dsoPoint = dsoArray[0].ToDataServiceObject();

                Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
                List<AddInVerb> verbList = new List<AddInVerb>();
                ImageSource imageSourceTmp;

                // Each context yields a different verb set. A context not listed here yields an
                // empty list, which is still returned as Verbs.
                switch (verbContext)
                {
                    // None and AllChanges list every verb. Only Synchronize, FindInMap and
                    // VirtualKeyPad get a handler here; New, Show, Edit, Delete and Find in
                    // Journal pass null.
                    case VerbContext.None:
                    case VerbContext.AllChanges:
                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), null, 0, true, null));
                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true, null));
                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true, null));
                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true, null));

                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "PanelAddin.Syncronize", ManagedResources.FindResourceString("GalaxySynchronize"), null, 0, true, ExecuteVerbSyncronize));
                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), null, 1, true, ExecuteVerbFindInMap));
                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), null, 0, true, null));

                        verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "PanelAddin.VirtualKeyPad", ManagedResources.FindResourceString("GalaxyVirtualKeyPad"), null, 0, true, ExecuteVerbVirtualKeyPad));

                        break;
                    // The top toolbar offers New and Show All as commands, both with the intrusion
                    // panel image.
                    case VerbContext.TopToolbar:
                        imageSourceTmp = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel");

                        verbList.Add(new AddInCommand("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), imageSourceTmp, 1, true, ExecuteVerbNew));
                        AddInCommand addinCommandShowAll = new AddInCommand("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), imageSourceTmp, 1, true, ExecuteVerbShowAll);
                        verbList.Add(addinCommandShowAll);
                        break;
                    case VerbContext.RightClick:
                        // The synchronize callback is registered again on every right-click for
                        // dsoPoint's type, replacing the earlier one. Dispose removes it, by handler.
                        RegisterObjectKeyClientCallback();

                        // Edit and Delete are always added on right-click; the other entries
                        // depend on the panel's current record and on how many objects are
                        // selected.
                        var editImg = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Edit", GuiStaticLibrary.SmallIconSize);
                        verbList.Add(new AddInCommand("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), editImg, 0, true, ExecuteVerbEdit));

                        var imgDelete = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Delete", GuiStaticLibrary.SmallIconSize);
                        verbList.Add(new AddInCommand("GalaxyPanelAddin", dataType, dsoArray, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), imgDelete, 0, true, ExecuteVerb_Delete));

                        // Looks up the panel record again by the GUID of dsoPoint. If none is
                        // found, only Edit, Delete and the single-selection find commands are
                        // offered.
                        var dso = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.GalaxyPanelTypeFullName, "GUID = ?", new object[] { ((CoreDevice)(object)dsoPoint).GUID }, false) as CoreDSO;

                        if (dso != null)
                        {
                            DataServiceObject _dso = dso.ToDataServiceObject();

                            // A panel whose Enabled field is false gets neither Synchronize nor
                            // VirtualKeyPad.
                            if (Convert.ToBoolean(_dso["Enabled"]))
                            {
                                // Synchronize is offered only when the panel is Online and its
                                // status is neither Synchronized nor Synchronizing. For example,
                                // Online with SynchronizationFailed or NotSynchronized shows it,
                                // and Offline with any status does not.
                                if (((ChannelStatusEnum)_dso["CommandChannelStatus"]) == ChannelStatusEnum.Online && ((PanelSynchronizeStatus)_dso["SynchronizationStatus"]) != PanelSynchronizeStatus.Synchronized && ((PanelSynchronizeStatus)_dso["SynchronizationStatus"]) != PanelSynchronizeStatus.Synchronizing)
                                {
                                    verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "PanelAddin.Syncronize", ManagedResources.FindResourceString("GalaxySynchronize"), null, 0, true, ExecuteVerbSyncronize));
                                }

                                // The keypad verb is offered for an online panel that is not
                                // synchronizing, whether or not it is already Synchronized.
                                if (((ChannelStatusEnum)_dso["CommandChannelStatus"]) == ChannelStatusEnum.Online && ((PanelSynchronizeStatus)_dso["SynchronizationStatus"]) != PanelSynchronizeStatus.Synchronizing)
                                {
                                    verbList.Add(new AddInVerb("GalaxyPanelAddin", dataType, dsoArray, "PanelAddin.VirtualKeyPad", ManagedResources.FindResourceString("GalaxyVirtualKeyPad"), null, 0, true, ExecuteVerbVirtualKeyPad));
                                }
                            }
                        }

                        // Find in Journal and Find in Map are offered only when exactly one object
                        // is selected.
                        if (dsoArray != null && dsoArray.Length == 1)
                        {
                            ImageSource imageFindInJournal = ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize);
                            AddInCommand acaFindInJournal = new AddInCommand("GalaxyPanelAddin", dataType, dsoArray, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), imageFindInJournal, 2, true, ExecuteVerbFindInJournal);
                            verbList.Add(acaFindInJournal);
                            var imageFindInMap = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                            verbList.Add(new AddInCommand("GalaxyPanelAddin", dataType, dsoArray, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), imageFindInMap, 1, true, ExecuteVerbFindInMap));
                        }
                        break;
                }

                // The verb list is written back into the incoming argument set under Verbs.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbList);
                return methodArgs;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception details:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Synchronize verb handler. It forwards to SynchronizeActionOccured and always reports
        /// success, because that method traces and swallows its own errors.
        /// </summary>
        private bool ExecuteVerbSyncronize(object sender, EventArgs e)
        {
            SynchronizeActionOccured(sender, e);
            return true;
        }

        /// <summary>
        /// Opens a keypad window for the verb's first panel unless one is already tracked for that
        /// panel's ObjectID, in which case nothing happens. Either way the verb reports success.
        /// </summary>
        private bool ExecuteVerbVirtualKeyPad(object sender, EventArgs e)
        {
            AddInVerb addInVerb = sender as AddInVerb;
            if (addInVerb != null)
            {
                CoreDSO dsoPanel = addInVerb.DsoList[0];
                if (dsoPanel != null)
                {
                    Window activeKeypadForPanel;
                    // ObjectID is parsed from its string form, so the key is an int in the same
                    // form that action receives.
                    dictVirtualKeypadInstance.TryGetValue(int.Parse(dsoPanel["ObjectID"].ToString()), out activeKeypadForPanel);

                    if (activeKeypadForPanel == null)
                    {
                        // The keypad gets the panel type from dsoPoint, the panel object itself,
                        // and action, which removes this panel's entry when it is called with the
                        // panel's ObjectID.
                        Keypad keypad = new Keypad(dsoPoint.TypeFullName, dsoPanel, action);
                        dictVirtualKeypadInstance[int.Parse(dsoPanel["ObjectID"].ToString())] = keypad;

                        // A Minimized state is restored to Normal before the window is shown.
                        if (keypad.WindowState == WindowState.Minimized)
                        {
                            keypad.WindowState = WindowState.Normal;
                        }

                        keypad.Show();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Removal callback handed to each Keypad. After it runs, the next keypad verb for that
        /// ObjectID opens a new window; TryRemove ignores an ID that is not tracked.
        /// </summary>
        private void action(int objectID)
        {
            Window _keypad;
            dictVirtualKeypadInstance.TryRemove(objectID, out _keypad);
        }

        /// <summary>
        /// Sends a Synchronize request for the verb's first panel: a SynchronizeEventArgs carrying
        /// that panel's ObjectID and the Synchronize action code goes to the Notify service of the
        /// client interface engine. A sender that is not an AddInVerb does nothing. Errors, such as
        /// an ObjectID that does not parse as an int, are traced and swallowed.
        /// </summary>
        private void SynchronizeActionOccured(object sender, EventArgs e)
        {
            try
            {
                AddInVerb addInVerb = sender as AddInVerb;
                if (addInVerb != null)
                {
                    CoreDSO dsoPanel = addInVerb.DsoList[0];
                    if (dsoPanel != null)
                    {
                        // One object ID per request; for example, an ObjectID of "12" gives the
                        // list [12].
                        List<int> objectIds = new List<int>() { (int.Parse(dsoPanel["ObjectID"].ToString())) };
                        SynchronizeEventArgs synchronizeEventArgs = new SynchronizeEventArgs(null, objectIds, (int)BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPanelActions.Synchronize);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", dsoPanel, synchronizeEventArgs, true);
                    }
                }
            }
            catch (Exception exp)
            {
                Trace.WriteLine(exp.Message);
            }
        }

        /// <summary>
        /// Adds nothing to the base startup.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// This handler and the Delete, FindInMap, New and ShowAll handlers below pass the verb to
        /// shared library routines. A sender that is not an AddInVerb is passed on as null.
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
        /// Sends the selected objects to the DataVisualizer through the host so the journal can
        /// search them. An empty or missing selection sends nothing, and the handler reports
        /// success either way.
        /// </summary>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            AddInVerb addInVerb = sender as AddInVerb;

            if (addInVerb != null && addInVerb.DsoList.Count > 0)
            {
                //Datavisualizer need a dataset
                DataSet dataSetFindInJournal = Utilities.GenerateArgs("objects", addInVerb.DsoList);
                base.InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", dataSetFindInJournal);
            }

            return true;
        }
        /// <summary>
        /// Closes every tracked keypad window, then withdraws the class image handler and runs the
        /// base shutdown. If closing a window removes its entry through action, enumerating the
        /// ConcurrentDictionary does not throw.
        /// </summary>
        public override void Shutdown()
        {
            if (dictVirtualKeypadInstance.Count > 0)
            {
                foreach (KeyValuePair<int, Window> _pair in dictVirtualKeypadInstance)
                {
                    _pair.Value.Close();
                }
            }

            base.UnpublishGetClassImageSourceMethod(new ACVSMethodHandler(GetClassImageSource));
            base.Shutdown();
        }

        /// <summary>
        /// Returns a panel image source bound to the data object, or null for anything that is not
        /// a CoreDSO.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
            {
                return null;
            }

            return new GalaxyPanelAddinImageSource(dataObject as CoreDSO);
        }

        /// <summary>
        /// The type-based, type-name-based and default lookups all return an unbound image source;
        /// their type and name arguments are not examined.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new GalaxyPanelAddinImageSource();
        }

        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new GalaxyPanelAddinImageSource();
        }

        protected override object GetDefaultClassImageSource()
        {
            return new GalaxyPanelAddinImageSource();
        }
        #endregion
    }
}
