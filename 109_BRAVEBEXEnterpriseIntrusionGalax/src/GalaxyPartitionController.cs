/*
 * Keeps partition objects cached and turns client arm and disarm requests into panel control
 * actions. LoadCache loads every Partition whose Template is false into a live cache whose change
 * callback journals armed-state changes, then registers the arm and disarm client callbacks;
 * UnInitialize unregisters those callbacks and then unloads the cache. Each request maps panel
 * object ids to lists of partition numbers. For each panel, the handlers find the panel and its
 * controller and pass the numbers to ControlOperations. Failures are written to the logs rather
 * than rethrown.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Its only instance member is an empty Dispose. All state lives in the static handler field,
    /// the cache and the callbacks registered with the client connection.
    /// </summary>
    internal class GalaxyPartitionController : IDisposable
    {

        #region Private Static Variables 
        /// <summary>
        /// A single delegate for the change method, handed to the cache filter in LoadCache as its
        /// changed callback.
        /// </summary>
        private static readonly EventHandler GalaxyPartitionObjectChangedHandler = GalaxyPartitionObjectChanged;
        #endregion

        #region Private Static Methods
        /// <summary>
        /// The cache calls this when a cached partition changes. It returns without doing anything
        /// when sender or args is null. When the args are not ObjectChangedEventArgs, nothing is
        /// journaled and no trace lines are written.
        /// </summary>
        private static void GalaxyPartitionObjectChanged(object sender, EventArgs eventArgs)
        {
            if (sender == null || eventArgs == null)
                return;
            // The cast to CoreDSO throws if the sender is some other type. If the converted object
            // is not a Partition, partitionObject is null, and JournalLog's first trace call then
            // fails inside its own try and is logged.
            var partitionObject = ((CoreDSO)sender).ToDataServiceObject() as Partition;
            var args = eventArgs as ObjectChangedEventArgs;
            if (args != null)
            {
                var changedProperties = args.ChangedProperties;
                GalaxyServerHelper.WriteTraceLog("GalaxyPartitionObjectChanged : Journal Logging in loop : Initited");
                // Each changed property gets its own JournalLog call. A change touching three
                // properties makes three calls, and only an ArmedState entry among them produces a
                // journal record.
                foreach (var changedProperty in changedProperties)
                {
                    JournalLog(changedProperty.Property, partitionObject);
                }
                GalaxyServerHelper.WriteTraceLog("GalaxyPartitionObjectChanged : Journal Logging in loop : Completed");
            }
        }

        /// <summary>
        /// Journals only the ArmedState property; every other property name just writes the two
        /// trace lines. Exceptions are logged to both the error and trace logs and never rethrown,
        /// so one failing property does not stop the caller's loop over the rest.
        /// </summary>
        private static void JournalLog(string property, Partition intrusionPartition)
        {
            try
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyPartitionController : JournalLog : Initiated > {0}", intrusionPartition.Name));

                // The property name is matched with an exact, case-sensitive string comparison.
                if (property == "ArmedState")
                {
                    // ArmedState holds a GalaxyModeStatus number (038's ModeStatus reads it by direct cast).
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalPartitionStatusActivity(intrusionPartition,
                        (GalaxyModeStatus)intrusionPartition.ArmedState, JournalType.Partition);
                }
                GalaxyServerHelper.WriteTraceLog("GalaxyPartitionController : JournalLog : Completed");
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPartitionController.JournalLog().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }
        #endregion

        /// <summary>
        /// RegisterCallbacks runs only after BaseServerComponent.LoadCache returns normally. If the
        /// load throws, the error is logged and no arm or disarm callbacks are registered.
        /// </summary>
        public static void LoadCache()
        {
            try
            {
                // The filter selects non-template partitions on a single page of int.MaxValue
                // rows, so every matching object is loaded. KeepLive with customChangedCallback
                // routes later changes to GalaxyPartitionObjectChanged.
                var filter = new CacheFilter
                {
                    TypeFullName = typeof(Partition).FullName,
                    WhereClause = "Template=?",
                    Arguments = new object[] { false },
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customChangedCallback = GalaxyPartitionObjectChangedHandler
                };
                BaseServerComponent.LoadCache(filter);
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Type: '{0}' objects are loaded", typeof(Partition).FullName));
                RegisterCallbacks();
            }
            catch (Exception ex)
            {
                string logMessage = String.Format(CultureInfo.InvariantCulture, "Exception:GalaxyPartitionController.LoadCache().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(logMessage);
                GalaxyServerHelper.WriteTraceLog(logMessage);
            }
        }

        /// <summary>
        /// Runs in the reverse order of LoadCache. Any exception is swallowed without logging. If
        /// unregistering throws, UnLoadCache is not reached and the cache stays loaded.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                UnRegisterCallBacks();
                BaseServerComponent.UnLoadCache(typeof(Partition));
            }
            catch (Exception)
            {
            }
        }

        private static void UnRegisterCallBacks()
        {
            // Passes the same method groups and event-args types that RegisterCallbacks used, so
            // each handler is removed from the type it was registered for.
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyPartitionArmEventArgs), PartitionArmActionOccured);
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyPartitionDisarmEventArgs), PartitionDisarmActionOccured);
        }

        private static void RegisterCallbacks()
        {
            // Each handler is registered for its own event-args type, scoped to the Partition type
            // name, with NotificationReturn.OpenResult.
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyPartitionArmEventArgs), new string[] { typeof(Partition).FullName }, PartitionArmActionOccured, NotificationReturn.OpenResult);
            LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyPartitionDisarmEventArgs), new string[] { typeof(Partition).FullName }, PartitionDisarmActionOccured, NotificationReturn.OpenResult);
        }

        /// <summary>
        /// AreaNumbers maps a panel object id to that panel's partition numbers. The handler
        /// returns early when the args are not disarm args or the map is empty. Panels that cannot
        /// be found, or that have no entry in PanelControllersCollection, are skipped without a log
        /// line.
        /// </summary>
        private static void PartitionDisarmActionOccured(object sender, EventArgs e)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("PartitionDisarmActionOccured");
                var intrusionGalaxyPartitonDisarmEventArgs = e as GalaxyPartitionDisarmEventArgs;
                if (intrusionGalaxyPartitonDisarmEventArgs == null || intrusionGalaxyPartitonDisarmEventArgs.AreaNumbers.Count <= 0)
                    return;
                foreach (var panel in intrusionGalaxyPartitonDisarmEventArgs.AreaNumbers)
                {
                    Panel galaxyPanel =
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(panel.Key);
                    if (galaxyPanel != null)
                    {
                        string msg = "";
                        GalaxyPanelController galaxyPanelController;
                        // The controller lookup uses the found panel's ObjectKey, not the id taken
                        // from the request. TryGetValue leaves the controller null when there is
                        // no entry, and the check below then skips the panel.
                        GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey, out galaxyPanelController);

                        if (galaxyPanelController != null)
                        {
                            // A request with partitions [1, 3] goes to
                            // PartitionGroupArmDisarmAction with the array {1, 3}. A request with
                            // [2] goes to PartitionArmDisarmAction with 2. An empty list takes
                            // neither branch.
                            if (panel.Value.Count > 1)
                            {
                                msg =
                                    string.Format(CultureInfo.InvariantCulture,
                                        "PartitionDisarmActionOccured(). for {0} Partition Groups {1}", galaxyPanelController.PanelName,
                                        panel.Value.Count.ToString());
                                ControlOperations controlOperations = new ControlOperations();
                                controlOperations.PartitionGroupArmDisarmAction(galaxyPanelController, panel.Value.ToArray(), ArmMode.DisArm);
                            }
                            else if (panel.Value.Count == 1)
                            {
                                msg =
                                    string.Format(CultureInfo.InvariantCulture,
                                        "PartitionDisarmActionOccured(). for {0} Partition Number {1}", galaxyPanelController.PanelName,
                                        panel.Value[0].ToString());
                                ControlOperations controlOperations = new ControlOperations();
                                controlOperations.PartitionArmDisarmAction(galaxyPanelController, panel.Value[0], ArmMode.DisArm);
                            }
                            // With an empty partition list, msg is still "" here, so an empty line
                            // is written to the actions trace.
                            GalaxyServerHelper.WriteActionsTraceLog(msg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from any panel ends the whole loop, so panels later in AreaNumbers
                // get no action for this request.
                string msg = string.Format(CultureInfo.InvariantCulture,
                                "Exception: GalaxyPartitionController.PartitionDisarmActionOccured().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(msg);
                GalaxyServerHelper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Mirrors PartitionDisarmActionOccured step for step, but passes ArmMode.Arm. The same
        /// rules apply: early return on wrong or empty args, skipping of unknown panels or
        /// controllers, the group-versus-single choice by list count, and one exception ending the
        /// loop.
        /// </summary>
        private static void PartitionArmActionOccured(object sender, EventArgs eventArgs)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("PartitionArmActionOccured");
                var intrusionGalaxyPartitonArmEventArgs = eventArgs as GalaxyPartitionArmEventArgs;
                if (intrusionGalaxyPartitonArmEventArgs == null || intrusionGalaxyPartitonArmEventArgs.AreaNumbers.Count <= 0)
                    return;
                foreach (var panelList in intrusionGalaxyPartitonArmEventArgs.AreaNumbers)
                {
                    Panel galaxyPanel =
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(panelList.Key);
                    if (galaxyPanel != null)
                    {
                        string msg = "";
                        GalaxyPanelController galaxyPanelController;
                        GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey, out galaxyPanelController);

                        if (galaxyPanelController != null)
                        {
                            // Two or more partition numbers go to the group call as an array, for
                            // example [4, 5] becomes {4, 5}. Exactly one goes to the
                            // single-partition call.
                            if (panelList.Value.Count > 1)
                            {
                                msg = string.Format(CultureInfo.InvariantCulture, "PartitionArmActionOccured(). for {0} Partition Groups {1}", galaxyPanelController.PanelName, panelList.Value.Count.ToString());
                                ControlOperations controlOperations = new ControlOperations();
                                controlOperations.PartitionGroupArmDisarmAction(galaxyPanelController, panelList.Value.ToArray(), ArmMode.Arm);
                            }
                            else if (panelList.Value.Count == 1)
                            {
                                msg = string.Format(CultureInfo.InvariantCulture, "PartitionArmActionOccured(). for {0} Partition Number {1}", galaxyPanelController.PanelName, panelList.Value[0].ToString());

                                ControlOperations controlOperations = new ControlOperations();
                                controlOperations.PartitionArmDisarmAction(galaxyPanelController, panelList.Value[0], ArmMode.Arm);
                            }
                            // When the partition list is empty this logs the empty initial msg,
                            // the same as the disarm path.
                            GalaxyServerHelper.WriteActionsTraceLog(msg);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message is written to both the error log and the trace log, and the
                // exception is not rethrown to the client connection that raised the callback.
                string msg = string.Format(CultureInfo.InvariantCulture,
                                "Exception: GalaxyPartitionController.PartitionArmActionOccured().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(msg);
                GalaxyServerHelper.WriteTraceLog(msg);
            }
        }

        #region Implementation of IDisposable
        /// <summary>
        /// Used to dispose off Galaxy Partition Controller objects
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
