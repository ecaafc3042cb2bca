/*
 * Keeps the server cache of Galaxy Output objects and turns server notifications into panel output
 * commands. LoadCache loads every Output into the cache with a change handler, then registers
 * callbacks for the activate and deactivate event args; UnInitialize undoes these steps in reverse
 * order. When a cached Output reports a change to its ActiveStatus property, the change handler
 * writes a journal entry. The activate and deactivate callbacks resolve each panel object id to
 * its panel controller and pass the listed output numbers to ControlOperations, one at a time or
 * as a group. Every entry point except the change handler catches and logs exceptions instead of
 * rethrowing them.
 */
using System;
using System.Collections.Generic;
#region Common Library
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;
using OutputActiveStatusEnum = BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusEnum;

#endregion

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Output Class
    /// </summary>
    internal class GalaxyOutputController : IDisposable
    {
        #region Private Methods

        /// <summary>
        /// called from OutputController's LoadCache ()
        /// It registers for events triggered by server.
        /// </summary>
        private static void RegisterCallBacks()
        {
            // Both registrations filter on the Output type full name and use the same method
            // groups that UnRegisterCallBacks passes, so the later unregister calls can match
            // them. If the first registration throws, the second is skipped and only the log entry
            // remains.
            try
            {
                GalaxyServerHelper.WriteTraceLog("Galaxy Output RegisterCallBacks");
                // Occurs when Output Activate Event Occurs 
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyOutputActivateEventArgs),
                                                                            new[] { typeof(Output).FullName },
                                                                            OutputActiveActionOccured,
                                                                            NotificationReturn.MultipleVoteFailInterupt);
                // Occurs when Output Deactivate Event Occurs 
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyOutputDeactivateEventArgs),
                                                                            new[] { typeof(Output).FullName },
                                                                            OutputInactiveActionOccured,
                                                                            NotificationReturn.MultipleVoteFailInterupt);
            }
            catch (Exception e)
            {
                // Only the exception message is logged, to both the error log and the trace log,
                // so the stack trace is not kept.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyOutputController.RegisterCallBacks().  Exception Details: {0}", e.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// It unregisters for events triggered by server.
        /// </summary>
        private static void UnRegisterCallBacks()
        {
            // If removing the activate handler throws, the deactivate handler stays registered,
            // because both calls share one try block.
            try
            {
                GalaxyServerHelper.WriteTraceLog("Galaxy Output UnRegisterCallBacks");
                // Remove event handler for when Output Activate event occured 
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyOutputActivateEventArgs), OutputActiveActionOccured);
                // Remove event handler for when Output Deactivate event occured 
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyOutputDeactivateEventArgs), OutputInactiveActionOccured);
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyOutputController.UnRegisterCallBacks().  Exception Details: {0}", e.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }

        #endregion

        #region LoadCache And Initialize Callbacks

        /// <summary>
        /// One delegate instance is created when the class is initialized and is shared by every
        /// LoadCache call.
        /// </summary>
        private static readonly EventHandler GalaxyOutputObjectChangedHandler = GalaxyOutputObjectChanged;
        /// <summary>
        /// Loads Outputs into the cache and registers callbacks.
        /// </summary>
        public static void LoadCache()
        {
            try
            {
                // Page 1 with Int32.MaxValue as the page size puts the whole Output set in a
                // single page. Changes to cached objects are routed through the custom callback to
                // GalaxyOutputObjectChanged.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(Output).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true,
                    customChangedCallback = GalaxyOutputObjectChangedHandler
                });
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Type: '{0}' objects are loaded", typeof(Output).FullName));
                // Callbacks are registered only after the cache load returns without throwing. If
                // loading throws, the catch logs the error and no callbacks are registered.
                RegisterCallBacks();
            }
            catch (Exception e)
            {
                // The logged text names LoadCacheAndRegisterCallbacks rather than LoadCache, so
                // log searches for this failure need that name.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyOutputController.LoadCacheAndRegisterCallbacks().  Exception Details: {0}", e.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// UnInitialize all callbacks
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Callbacks are removed before the cache is unloaded. UnRegisterCallBacks catches
                // its own exceptions, so UnLoadCache still runs when unregistering fails.
                UnRegisterCallBacks();
                BaseServerComponent.UnLoadCache(typeof(Output));
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyOutputController.UnInitialize().  Exception Details: {0}", e.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// A null sender or null event args returns without logging. Only ObjectChangedEventArgs
        /// are processed, and JournalLog is called once per changed property. For example, a change
        /// listing Name and ActiveStatus makes two calls, and only the ActiveStatus call journals.
        /// This handler has no try block of its own.
        /// </summary>
        private static void GalaxyOutputObjectChanged(object sender, EventArgs eventArgs){
            if (sender == null || eventArgs == null)
                return;

            // The as cast gives null when the data service object is not an Output. JournalLog
            // then fails on ActiveStatus inside its own try block and only logs.
            Output galaxyOutput = ((CoreDSO)sender).ToDataServiceObject() as Output;
            ObjectChangedEventArgs arg = eventArgs as ObjectChangedEventArgs;
            if (arg != null)
            {
                PropertyChangedEventArgs[] changedProperties = arg.ChangedProperties;

                GalaxyServerHelper.WriteTraceLog("GalaxyOutputObjectChanged : Journal Logging in loop : Initited");
                foreach (PropertyChangedEventArgs propertyChanged in changedProperties)
                {
                    JournalLog(propertyChanged.Property, galaxyOutput);
                }
                GalaxyServerHelper.WriteTraceLog("GalaxyOutputObjectChanged : Journal Logging in loop : Completed");

            }
        }

        /// <summary>
        /// Only the exact, case-sensitive property name ActiveStatus leads to a journal entry. Any
        /// other property is traced and ignored.
        /// </summary>
        private static void JournalLog(string property, Output intrusionOutput)
        {
            try
            {
                GalaxyServerHelper.WriteTraceLog("GalaxyOutputController : JournalLog : Initiated");
                if (property == "ActiveStatus")
                {
                    // Inactive, Pulsed and Active each journal the output's current status with
                    // JournalType.Output. Any other enum value matches no case and writes no
                    // journal entry.
                    switch (intrusionOutput.ActiveStatus)
                    {
                        case OutputActiveStatusEnum.Inactive:
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalOutputStatusActivity(intrusionOutput, intrusionOutput.ActiveStatus, JournalType.Output);
                            break;
                        case OutputActiveStatusEnum.Pulsed:
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalOutputStatusActivity(intrusionOutput, intrusionOutput.ActiveStatus, JournalType.Output);
                            break;
                        case OutputActiveStatusEnum.Active:
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalOutputStatusActivity(intrusionOutput, intrusionOutput.ActiveStatus, JournalType.Output);
                            break;

                    }
                }
                // The completed trace is written only when no exception occurred. On failure, the
                // catch block logs the error instead.
                GalaxyServerHelper.WriteTraceLog("GalaxyOutputController : JournalLog : Completed");
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyOutputController.JournalLog().  Exception Details: {0}", e.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }

        #endregion

        #region Server Notification Callbacks
        /// <summary>
        /// Runs whenever Output Activate event occurs
        /// from server
        /// </summary>
        ///<param name="e">GalaxyOutputActivateEventArgs</param>
        private static void OutputActiveActionOccured(object sender, EventArgs e)
        {
            // OutputNumbers maps a panel object id to a list of output numbers on that panel. Each
            // entry is handled separately: find the panel, then its controller by ObjectKey, then
            // send the command. An entry whose panel or controller is not found is skipped without
            // logging.
            try
            {
                GalaxyOutputActivateEventArgs arg = e as GalaxyOutputActivateEventArgs;
                if (arg != null)
                {
                    foreach (KeyValuePair<int, List<int>> keyValuePair in arg.OutputNumbers)
                    {
                        // This trace is written once per panel entry inside the loop. The
                        // deactivate handler writes its trace once per notification instead.
                        GalaxyServerHelper.WriteActionsTraceLog("OutputActiveActionOccured");
                        var galaxyPanel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(keyValuePair.Key);
                        if (galaxyPanel != null)
                        {


                            GalaxyPanelController panelController;
                            // TryGetValue leaves panelController null when the key is missing, and
                            // the null check below skips that entry.
                            GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey,
                                                                                         out panelController);
                            if (panelController != null)
                            {
                                // With an empty output list neither branch runs, and this empty
                                // message is still written to the actions trace log.
                                string message = "";


                                // A list of several numbers goes to the group call as one array.
                                // For example, entry {5: [3, 7]} sends outputs 3 and 7 together
                                // with true for activation, while {5: [3]} goes to the
                                // single-output call with number 3.
                                if (keyValuePair.Value.Count > 1)
                                {
                                    //do more then one output activation
                                    message = string.Format(CultureInfo.InvariantCulture, "OutputActiveActionOccured(). for {0} Output Groups {1}", panelController.PanelName, keyValuePair.Value.Count.ToString());
                                    // Each command uses a new ControlOperations instance; no
                                    // instance is kept between notifications.
                                    ControlOperations controlOperations = new ControlOperations();
                                    controlOperations.GropupOutputActiveInactiveAction(panelController, keyValuePair.Value.ToArray(), true);

                                }
                                else if (keyValuePair.Value.Count == 1)
                                {
                                    //do output activation
                                    message = string.Format(CultureInfo.InvariantCulture, "OutputActiveActionOccured(). for {0} Output Number {1}", panelController.PanelName, keyValuePair.Value[0].ToString());
                                    ControlOperations controlOperations = new ControlOperations();
                                    controlOperations.OutputActiveInactiveAction(panelController, keyValuePair.Value[0], true);
                                }

                                GalaxyServerHelper.WriteActionsTraceLog(message);
                            }
                        }

                    }

                }
            }

            catch (Exception ex)
            {
                // The try block wraps the whole loop, so an exception in one panel entry also
                // drops the entries after it.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: OutputActiveActionOccured().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Runs whenever Output Deactivate Event occurs
        /// from server
        /// </summary>
        /// <param name="e">GalaxyOutputDeactivateEventArgs</param>
        private static void OutputInactiveActionOccured(object sender, EventArgs e)
        {
            // Mirrors OutputActiveActionOccured but passes false, so the listed outputs are
            // deactivated. Unknown panels, missing controllers and empty lists are handled the
            // same way.
            try
            {
                GalaxyOutputDeactivateEventArgs arg = e as GalaxyOutputDeactivateEventArgs;
                if (arg != null)
                {
                    // Written once per notification, before any panel entry is processed.
                    GalaxyServerHelper.WriteActionsTraceLog("OutputInactiveActionOccured");
                    foreach (KeyValuePair<int, List<int>> keyValuePair in arg.OutputNumbers)
                    {

                        var galaxyPanel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(keyValuePair.Key);
                        if (galaxyPanel != null)
                        {
                            GalaxyPanelController panelController;
                            GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey,
                                                                                         out panelController);
                            if (panelController != null)
                            {
                                string message = "";
                                // The message for a group deactivation begins with the
                                // OutputActiveActionOccured() prefix, so log searches for
                                // deactivations must cover both names.
                                if (keyValuePair.Value.Count > 1)
                                {
                                    //do more then one output deactivation

                                    message = string.Format(CultureInfo.InvariantCulture, "OutputActiveActionOccured(). for {0} Output Groups {1}", panelController.PanelName, keyValuePair.Value.Count.ToString());
                                    ControlOperations controlOperations = new ControlOperations();
                                    controlOperations.GropupOutputActiveInactiveAction(panelController, keyValuePair.Value.ToArray(), false);
                                }
                                else if (keyValuePair.Value.Count == 1)
                                {
                                    //do output deactivation
                                    message = string.Format(CultureInfo.InvariantCulture, "OutputInactiveActionOccured(). for {0} Output Number {1}", panelController.PanelName, keyValuePair.Value[0].ToString());
                                    // A single number, such as entry {5: [3]}, deactivates output
                                    // 3 on that panel's controller.
                                    ControlOperations controlOperations = new ControlOperations();
                                    controlOperations.OutputActiveInactiveAction(panelController, keyValuePair.Value[0], false);
                                }
                                GalaxyServerHelper.WriteActionsTraceLog(message);
                            }
                        }



                    }

                }
            }
            catch (Exception ex)
            {
                // As in the activate handler, one failing entry stops the remaining entries in the
                // same notification.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: OutputInactiveActionOccured().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(message);
                GalaxyServerHelper.WriteTraceLog(message);
            }

        }



        #endregion



        /// <summary>
        /// Dispose releases nothing; callbacks and the cached Output objects are removed only by
        /// UnInitialize.
        /// </summary>
        public void Dispose()
        {

        }
    }
}
