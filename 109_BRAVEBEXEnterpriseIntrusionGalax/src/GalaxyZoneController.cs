/*
 * Hooks zone handling for Galaxy panels into client-server notifications. LoadCache registers
 * three callbacks filtered to the Zone type: one for object changes, one for bypass requests and
 * one for reset requests. UnInitialize removes the same three, so LoadCache has to run first for
 * any handler to fire. An object change is passed to a high-priority task scheduler, and that task
 * calls JournalLog once per changed property; JournalLog picks a journal entry from the property
 * name and the zone's current status. Bypass and reset requests carry zone numbers grouped by
 * panel object id. Each group is matched to a panel and its registered GalaxyPanelController, then
 * sent through ControlOperations as a group call or a single-zone call.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Binds all the Galaxy Panel Zone related Callback methods, Actions Received from SC and invoke Respective methods to process the requests.
    /// </summary>
    class GalaxyZoneController : IDisposable
    {
        /// <summary>
        /// Static property created once when the class is first used and shared by all callers; its
        /// setter is private, so only this class can replace the instance.
        /// </summary>
        internal static IQueueProcessor QueueProcessor { get; private set; } = new QueueProcessor();

        /// <summary>
        /// Register to Galaxy Panel Zone related Callback methods, Actions Received from SC and invoke Respective methods to process the requests.
        /// </summary>
        private static void RegisterCallbacks()
        {
            // Registration stops at the first call that throws: callbacks registered before it
            // stay in place, later ones are skipped, and the failure is only logged.
            try
            {
                GalaxyServerHelper.WriteTraceLog("Galaxy Zone RegisterCallBacks");

                // The Zone full-name filter limits delivery to Zone objects, so
                // GalaxyZoneObjectChanged receives change notifications only for zones.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(Zone).FullName }, GalaxyZoneObjectChanged, LanneDex.CrossFire.Common.Core.NotificationReturn.BackgroundProcess);

                // Bypass and reset requests each have their own event-args type, so each request
                // type reaches its own handler under the same Zone filter.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyZoneBypassEventArgs), new[] { typeof(Zone).FullName }, ZoneBypassActionOccured, LanneDex.CrossFire.Common.Core.NotificationReturn.BackgroundProcess);
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(GalaxyZoneResetEventArgs), new[] { typeof(Zone).FullName }, ZoneResetActionOccured, LanneDex.CrossFire.Common.Core.NotificationReturn.BackgroundProcess);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneController.RegisterCallbacks().  Exception Details: {0}", ex.Message);
                // Error Logging
                GalaxyServerHelper.WriteErrorLog(errorMessage);
                // Trace Logging
                GalaxyServerHelper.WriteTraceLog(errorMessage);
            }
        }

        /// <summary>
        /// Updates the Zone properties of Galaxy
        /// </summary>
        /// <param name="sender">Zone Object</param>
        /// <param name="eventArgs">ObjectChangedEventArgs</param>
        private static void GalaxyZoneObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // A null sender or null args is ignored without logging.
                if (sender == null || eventArgs == null) return;

                // The sender must be a CoreDSO, or the cast throws and the catch below logs it;
                // the "as" yields null when the converted object is not a Zone.
                var intrusionZone = ((CoreDSO)sender).ToDataServiceObject() as Zone;

                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyZoneObjectChanged : {0}", intrusionZone.Name));

                // Only ObjectChangedEventArgs carries the list of changed properties, so any other
                // args type is ignored here.
                if (eventArgs is ObjectChangedEventArgs objectChangedEventArgs)
                {
                    // Journaling runs as a separate task on the high-priority scheduler, so the
                    // callback returns without waiting for it; an exception inside that task is
                    // not caught by this try block.
                    Task.Factory.StartNew(
                        () => JournalActivity(intrusionZone, objectChangedEventArgs),
                        CancellationToken.None,
                        TaskCreationOptions.None, ServerComponentKnownObjects.Instance.TaskSchedulerHighPriority);
                }
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneController.GalaxyZoneObjectChanged().  Exception Details: {0}", ex.Message);
                // Error Logging
                GalaxyServerHelper.WriteErrorLog(errorMessage);
                // Trace Logging
                GalaxyServerHelper.WriteTraceLog(errorMessage);
            }
        }

        /// <summary>
        /// The same zone object is used for every changed property, so JournalLog records the
        /// values held on that zone object, not values carried in the property change args.
        /// </summary>
        private static void JournalActivity(Zone intrusionZone, ObjectChangedEventArgs objectChangedEventArgs)
        {
            // One JournalLog call per changed property, in list order; a property name that
            // JournalLog does not handle adds no journal entry.
            foreach (var propertyEventArg in objectChangedEventArgs.ChangedProperties)
            {
                JournalLog(propertyEventArg.Property, intrusionZone);
            }
        }

        /// <summary>
        /// Loads Galaxy Panel Zone Cache
        /// </summary>
        public static void LoadCache()
        {
            // Loading here consists only of registering the three callbacks; no data is read.
            // Calling it twice registers the handlers a second time.
            try
            {
                RegisterCallbacks();
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneController.LoadCache().  Exception Details: {0}", ex.Message);
                // Error Logging
                GalaxyServerHelper.WriteErrorLog(errorMessage);
                // Trace Logging
                GalaxyServerHelper.WriteTraceLog(errorMessage);
            }
        }

        /// <summary>
        /// UnInitialize method executes when a service gets stop. Unloads all the cache related to Galaxy Panel Inputs.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                GalaxyServerHelper.WriteTraceLog("Galaxy Zone UnInitialize");
                // Removes the handlers added in LoadCache; after this, zone changes, bypass and
                // reset requests are no longer handled.
                UnRegisterCallBacks();
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneController.UnInitialize().  Exception Details: {0}", ex.Message);
                // Error Logging
                GalaxyServerHelper.WriteErrorLog(errorMessage);
                // Trace Logging
                GalaxyServerHelper.WriteTraceLog(errorMessage);
            }
        }

        /// <summary>
        /// Unregister to Galaxy Panel Zone related Callback methods, Actions.
        /// </summary>
        private static void UnRegisterCallBacks()
        {
            try
            {
                GalaxyServerHelper.WriteTraceLog("Galaxy Zone UnRegisterCallBacks");
                // Unregistering is done by args type and handler. A delegate to the same static
                // method compares equal to the one registered, so these calls match the
                // RegisterCallbacks entries.
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), GalaxyZoneObjectChanged);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyZoneBypassEventArgs), ZoneBypassActionOccured);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(GalaxyZoneResetEventArgs), ZoneResetActionOccured);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneController.UnRegisterCallBacks().  Exception Details: {0}", ex.Message);
                // Error Logging
                GalaxyServerHelper.WriteErrorLog(errorMessage);
                // Trace Logging
                GalaxyServerHelper.WriteTraceLog(errorMessage);
            }
        }

        /// <summary>
        /// Zone Bypass Action Service Received from Context Server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ZoneBypassActionOccured(object sender, EventArgs e)
        {
            try
            {
                // The trace is written before the null checks, so every invocation is logged,
                // including ones that are then ignored.
                GalaxyServerHelper.WriteActionsTraceLog("ZoneBypassActionOccured");
                if (sender == null || e == null)
                    return;

                if (e is BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs.GalaxyZoneBypassEventArgs actionEventArgs)
                {
                    // Each entry pairs a panel object id (the key) with that panel's zone numbers
                    // (the value). For example, {12: [3, 7]} gives one group bypass of zones 3 and
                    // 7 on panel 12, and {12: [5]} gives a single bypass of zone 5.
                    foreach (var zonegroup in actionEventArgs.ZoneNumbers)
                    {
                        // A group whose panel id is not found is skipped without any log entry.
                        var Panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(zonegroup.Key);
                        if (Panel != null)
                        {
                            string message = "";
                            // Controllers are looked up by the panel's ObjectKey, not by its
                            // object id; TryGetValue leaves the controller null when none is
                            // registered for that key.
                            GalaxyServerComponent.PanelControllersCollection.TryGetValue(Panel.ObjectKey, out GalaxyPanelController controller);

                            if (controller != null)
                            {
                                // More than one zone gives a single GroupBypassZone call with all
                                // the numbers. Exactly one zone gives BypassZone. An empty list
                                // sends nothing, but the trace call below still runs with no
                                // message text.
                                if (zonegroup.Value.Count > 1)
                                {
                                    message = string.Format(CultureInfo.InvariantCulture, "ZoneBypassActionOccured(). for {0} Zone Groups {1}", controller.PanelName, zonegroup.Value.Count.ToString());
                                    // A new ControlOperations instance is created for each
                                    // request; no operations object is kept between calls.
                                    ControlOperations Operation = new ControlOperations();
                                    Operation.GroupBypassZone(controller, zonegroup.Value.ToArray());
                                }
                                else if (zonegroup.Value.Count == 1)
                                {
                                    message = string.Format(CultureInfo.InvariantCulture, "ZoneBypassActionOccured(). for {0} Zone Number {1}", controller.PanelName, zonegroup.Value[0].ToString());
                                    ControlOperations Operation = new ControlOperations();
                                    Operation.BypassZone(controller, zonegroup.Value[0]);
                                }


                                GalaxyServerHelper.WriteActionsTraceLog(message);
                            }
                            else
                            {
                                if (zonegroup.Value.Count == 1)
                                {
                                    ControlOperations Operation = new ControlOperations();
                                    Operation.BypassZone(controller, zonegroup.Value[0]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining groups in this request, and it goes only to the
                // error log, not to the trace log.
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: ZoneBypassActionOccured().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Zone Reset Action Service Received from Context Server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ZoneResetActionOccured(object sender, EventArgs e)
        {
            try
            {
                GalaxyServerHelper.WriteActionsTraceLog("ZoneResetActionOccured");
                if (sender == null || e == null)
                    return;

                if (e is BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs.GalaxyZoneResetEventArgs actionEventArgs)
                {
                    // Same walk as the bypass handler: key is the panel object id, value is the
                    // list of zone numbers for that panel.
                    foreach (var zonegroup in actionEventArgs.ZoneNumbers)
                    {

                        var Panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(zonegroup.Key);
                        if (Panel != null)
                        {
                            string message = "";
                            GalaxyServerComponent.PanelControllersCollection.TryGetValue(Panel.ObjectKey, out GalaxyPanelController controller);

                            // When no controller is registered for the panel, the group is skipped
                            // and nothing is sent.
                            if (controller != null)
                            {
                                // Two or more zones use GroupResetZone and exactly one uses
                                // ResetZone; an empty list resets nothing, but the trace still
                                // runs with no message text.
                                if (zonegroup.Value.Count > 1)
                                {
                                    message = string.Format(CultureInfo.InvariantCulture, "ZoneResetActionOccured(). for {0} Zone Groups {1}", controller.PanelName, zonegroup.Value.Count.ToString());
                                    ControlOperations controlOperation = new ControlOperations();
                                    controlOperation.GroupResetZone(controller, zonegroup.Value.ToArray());
                                }
                                else if (zonegroup.Value.Count == 1)
                                {
                                    message = string.Format(CultureInfo.InvariantCulture, "ZoneResetActionOccured(). for {0} Zone Number {1}", controller.PanelName, zonegroup.Value[0].ToString());
                                    ControlOperations controlOperation = new ControlOperations();
                                    controlOperation.ResetZone(controller, zonegroup.Value[0]);
                                }
                                GalaxyServerHelper.WriteActionsTraceLog(message);
                            }
                        }
                    }
                }
            }
            catch (Exception censored)
            {
                // Errors go only to the error log, and any groups left in the request are not
                // processed.
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneController.ZoneResetActionOccured().  Exception Details: {0}", censored.Message));
            }
        }

        /// <summary>
        /// Dispose has no body; the class keeps no instance state, and its callbacks are removed
        /// through UnInitialize.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// logging and journaling the informations.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="intrusionZone"></param>
        internal static void JournalLog(string property, Zone intrusionZone)
        {
            try
            {
                GalaxyServerHelper.WriteTraceLog($"GalaxyZoneController.JournalLog(): Initiated > {intrusionZone.Name}");
                // Journaling needs the zone to be enabled or the AllowTamperMessages setting to be
                // on. That setting opens every property case below, not only tamper states. When
                // neither holds, only the two trace lines are written.
                if (intrusionZone.Enabled || AppConfigReader.AllowTamperMessages)
                {
                    // Property names are matched as exact, case-sensitive strings, so
                    // "alarmstatus" would hit the default case and journal nothing.
                    switch (property)
                    {
                        case "InputStateStatus":
                            // Only Closed and Open are journaled; any other input state produces
                            // no entry.
                            switch (intrusionZone.InputStateStatus)
                            {
                                case InputStateStatusEnum.Closed:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, InputStateStatusEnum.Closed, JournalType.Zone);
                                    break;
                                case InputStateStatusEnum.Open:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, InputStateStatusEnum.Open, JournalType.Zone);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "GalaxyInputHardwareStatus":
                            // Eight hardware states are journaled, each passing the matched
                            // constant, which equals the zone's current value; any other value
                            // writes nothing.
                            switch (intrusionZone.GalaxyInputHardwareStatus)
                            {
                                case GalaxyInputHardwareStatusEnum.HardwareOK:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.HardwareOK, JournalType.Zone);
                                    break;
                                case GalaxyInputHardwareStatusEnum.ShortCircuit:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.ShortCircuit, JournalType.Zone);
                                    break;
                                case GalaxyInputHardwareStatusEnum.DualIntrusion:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.DualIntrusion, JournalType.Zone);
                                    break;
                                case GalaxyInputHardwareStatusEnum.Tamper:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.Tamper, JournalType.Zone);
                                    break;
                                case GalaxyInputHardwareStatusEnum.Open:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.Open, JournalType.Zone);
                                    break;
                                case GalaxyInputHardwareStatusEnum.Fault:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.Fault, JournalType.Zone);
                                    break;
                                case GalaxyInputHardwareStatusEnum.Masked:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.Masked, JournalType.Zone);
                                    break;
                                case GalaxyInputHardwareStatusEnum.HighResistance:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputHardwareStatusEnum.HighResistance, JournalType.Zone);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "GalaxyInputSupervisionStatus":
                            // Twelve supervision states are journaled, covering each state and its
                            // restore counterpart where one exists; values outside these cases
                            // write nothing.
                            switch (intrusionZone.GalaxyInputSupervisionStatus)
                            {
                                case GalaxyInputSupervisionStatusEnum.Unsealed:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Unsealed, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.Sealed:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Sealed, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.Masked:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Masked, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.Restored:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Restored, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.Alarm:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Alarm, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.AlarmRestore:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.AlarmRestore, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.Tamper:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Tamper, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.TamperRestore:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.TamperRestore, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.Fire:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Fire, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.FireRestore:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.FireRestore, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.Panic:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.Panic, JournalType.Zone);
                                    break;
                                case GalaxyInputSupervisionStatusEnum.PanicRestore:
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, GalaxyInputSupervisionStatusEnum.PanicRestore, JournalType.Zone);
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "AlarmStatus":
                            // Only the Alarm value is journaled; any other AlarmStatus value
                            // writes nothing for this property.
                            if (intrusionZone.AlarmStatus == ZoneAlarmStatus.Alarm)
                            {
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(intrusionZone, ZoneAlarmStatus.Alarm, JournalType.Zone);
                            }
                            break;
                        default:
                            break;
                    }
                }
                // The completion trace is written whether or not an entry was journaled, including
                // when the enabled/setting check skipped the switch.
                GalaxyServerHelper.WriteTraceLog(string.Format("GalaxyZoneController.JournalLog(): Completed"));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyZoneController.JournalLog().  Exception Details: {0}", ex.Message);
                // Error Logging
                GalaxyServerHelper.WriteErrorLog(errorMessage);
                // Trace Logging
                GalaxyServerHelper.WriteTraceLog(errorMessage);
            }
        }
    }
}
