/*
 * Turns client notifications about intrusion partitions and outputs into panel work: cache
 * updates, label, timer and enable writes, arm and disarm, system tests, output control, and zone,
 * output and user-to-partition assignment writes. RegisterCallbacks binds each event-args type to
 * one static handler through ClientServerConnection.Instance. Most handlers find the panel from
 * the DeviceID of the partition or output, then the Itv2PanelController from the panel's ObjectID,
 * and stop quietly if either is missing. Configuration writes follow an enter-config, write,
 * exit-config order on that controller. Several paths mark the panel Synchronizing first and end
 * by sending a Synchronized status and a journal command. Each registered callback catches its own
 * exceptions and logs them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using TORLEVO.Enterprise.Common.EventManagement;
using Quartz;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands.OperationCommands;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using PartitionArmEventArgs = BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionArmEventArgs;
using PartitionDisarmEventArgs = BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionDisarmEventArgs;


/// <summary>
/// Itv2PartitionController
/// </summary>
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers
{
    /// <summary>
    /// Each instance only keeps the panel controller given to its constructor. All callback
    /// handling below is static, so it runs the same whatever instances exist.
    /// </summary>
    internal class Itv2PartitionController : IDisposable
    {
        /// <summary>
        /// Assigned once in the constructor; readonly keeps it from being replaced afterwards.
        /// </summary>
        private readonly Itv2PanelController _controller;
        private static readonly EventHandler Itv2PartitionObjectChangedHandler = Itv2PartitionObjectChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller"></param>
        public Itv2PartitionController(Itv2PanelController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Registration of callbacks.
        /// </summary>
        public static void RegisterCallbacks()
        {
            // Each registration filters on a type's full name, so only notifications about
            // Itv2IntrusionPartition objects reach these handlers, apart from the two output
            // registrations below. Create, arm, disarm and the action callbacks use
            // ImmediateReturn.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, Itv2PartitionObjectCreated, NotificationReturn.ImmediateReturn);
            // Change and delete are the only registrations made with
            // NotificationReturn.Confirmation instead of ImmediateReturn.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, Itv2PartitionObjectChanged, NotificationReturn.Confirmation);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, Itv2PartitionObjectDeleted, NotificationReturn.Confirmation); 
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionArmEventArgs), new[] {typeof(Itv2IntrusionPartition).FullName}, PartitionArmActionOccured, NotificationReturn.ImmediateReturn);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionDisarmEventArgs), new[] {typeof(Itv2IntrusionPartition).FullName}, PartitionDisarmActionOccured, NotificationReturn.ImmediateReturn);
            
            // System tests are registered against the partition type, but the handler takes the
            // partition number from the event args rather than from the sender.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionSystemTestEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, SystemTestActionOccured, NotificationReturn.ImmediateReturn);
            
            // Output activation and deactivation filter on the output type instead of the
            // partition type. Their handlers look up the output by the ObjectId carried in the
            // event args.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ActivateOutputEventArgs), new[] { typeof(Itv2IntrusionOutput).FullName }, OutputActiveActionOccured, NotificationReturn.ImmediateReturn);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(DeactivateOutputEventArgs), new[] { typeof(Itv2IntrusionOutput).FullName }, OutputInactiveActionOccured, NotificationReturn.ImmediateReturn);

            // Zone assignments, user-to-partition mappings and output assignments are each written
            // to the panel by their own handler below. All three are raised against a partition
            // object.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ZoneAssignmentSetEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, SetZoneAssignments, NotificationReturn.ImmediateReturn);
            
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(PartitionUserMappingEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, SendUserPartitionAssignmentToPanel, NotificationReturn.ImmediateReturn);

            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(OutputAssignmentSetEventArgs), new[] { typeof(Itv2IntrusionPartition).FullName }, SetOutputAssignments, NotificationReturn.ImmediateReturn);
        }

        /// <summary>
        /// Callback for partition object creation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private static void Itv2PartitionObjectCreated(object sender, EventArgs eventArgs)
        {
            // The sender is converted from CoreDSO to its data-service object. A null sender, or
            // one that is not a partition, leaves the cache untouched because of the
            // null-conditional call and the as-cast.
            try
            {
                var itv2IntrusionPartition = (sender as CoreDSO)?.ToDataServiceObject() as Itv2IntrusionPartition;
                if (itv2IntrusionPartition == null) return;

                // The change handler calls this same AddOrUpdate, so create and change
                // notifications keep the cache current through one path.
                ServerComponentKnownObjects.Instance.Itv2Cache.Partition.AddOrUpdate(itv2IntrusionPartition);
            }
            catch (Exception ex)
            {
                // Only ex.Message is written; the stack trace is not kept in this log line.
                ITV2ServerHelper.WriteErrorLog($"Exception: Itv2PartitionController.{nameof(Itv2PartitionObjectCreated)}().  Exception Details: {ex.Message}");
            }
        }
        
        /// <summary>
        /// Callback for partition object deletion.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private static void Itv2PartitionObjectDeleted(object sender, EventArgs eventArgs)
        {
            try
            {
                // Unlike the create handler, the sender here is cast straight to
                // Itv2IntrusionPartition, with no CoreDSO conversion.
                if (sender == null || eventArgs == null) return;

                var itv2IntrusionPartition = sender as Itv2IntrusionPartition;
                if (itv2IntrusionPartition == null) return;

                // Only the cache entry is removed; nothing is sent to the panel when a partition
                // is deleted.
                ServerComponentKnownObjects.Instance.Itv2Cache.Partition.Remove(itv2IntrusionPartition);
            }
            catch (Exception ex)
            {
                // The same message goes to both the error log and the trace log.
                string message = $"Exception: Itv2PartitionController.{nameof(Itv2PartitionObjectDeleted)}().  Exception Details: {ex.Message}";
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Callback for partition object change notification.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private static void Itv2PartitionObjectChanged(object sender, EventArgs eventArgs)
        {
           // Declared outside the try so the catch can put the panel name in the log. It stays
           // null when the failure comes before the lookup.
           Itv2IntrusionPanel itv2IntrusionPanel = null;
            try
            {
                // A null sender or null args ends the handler before the cache is touched.
                if (sender == null || eventArgs == null) return;

                var itv2IntrusionPartition = sender as Itv2IntrusionPartition;
                if (itv2IntrusionPartition == null) return;

                // The cache is refreshed before any panel write, so it holds the new values even
                // when the write is skipped during synchronization or import.
                ServerComponentKnownObjects.Instance.Itv2Cache.Partition.AddOrUpdate(itv2IntrusionPartition);

                // The partition's DeviceID is the panel's object id. The panel's synchronization,
                // import and protocol settings below all come from this lookup.
                itv2IntrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2IntrusionPartition.DeviceID);

                // Only ObjectChangedEventArgs carry the list of changed properties. Any other args
                // type stops after the cache update.
                ObjectChangedEventArgs objectChangedEventArgs = eventArgs as ObjectChangedEventArgs;
                if (objectChangedEventArgs != null)
                {
                    // Any of the three timer properties can set this flag, and the timers are
                    // written once after the loop. A change that touches several timers therefore
                    // still produces a single write.
                    bool isConfigurationWriteOperationRequired = false;
                    Itv2PanelController itv2PanelController = null;
                    foreach (PropertyChangedEventArgs propertyChangedEventArgs in objectChangedEventArgs.ChangedProperties)
                    {
                        if (propertyChangedEventArgs.OldValue != propertyChangedEventArgs.NewValue)
                        {
                            switch (propertyChangedEventArgs.Property)
                            {
                                // A name change is written right away as a label for this one
                                // partition. It is skipped while the panel synchronizes or
                                // imports, and continue moves on to the next changed property.
                                case "Name":
                                    if (itv2IntrusionPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing
                                        || itv2IntrusionPanel.ImportStatus ==
                                        ImportStatusEnum.ImportInProgress)
                                        continue;

                                    // The dictionary is keyed by GroupNumber, so the label goes to
                                    // the partition's number on the panel. For example, partition
                                    // 3 named Lobby gives {3: Lobby}.
                                    Dictionary<int, string> partitionNumbersAndNames =
                                        new Dictionary<int, string>() {{itv2IntrusionPartition.GroupNumber, itv2IntrusionPartition.Name}};
                                    itv2PanelController = Itv2ServerComponent.GetController(itv2IntrusionPanel.ObjectID);
                                    if (itv2PanelController == null) continue;
                                    // The label write sits between enter-config with the installer
                                    // code and exit-config with a wait for the response.
                                    // WritePartitionLabels also takes the panel's protocol type as
                                    // a string.
                                    ConfigurationWrite itv2ChangePartitionNameConfigurationOperation =
                                        new ConfigurationWrite(itv2PanelController);
                                    itv2ChangePartitionNameConfigurationOperation.PrepareAndSendEnterConfig(
                                        itv2IntrusionPanel.InstallerCode);
                                    itv2ChangePartitionNameConfigurationOperation.WritePartitionLabels(
                                        partitionNumbersAndNames, itv2IntrusionPanel.ProtocolType.ToString());
                                    itv2ChangePartitionNameConfigurationOperation
                                        .PrepareAndSendExitConfigWithResponse();
                                    break;
                                // Partitions with a GroupNumber of 1 or lower are never enabled or
                                // disabled from here. No partition is changed at all during
                                // synchronization or import.
                                case "Enabled":
                                {
                                    if (itv2IntrusionPartition.GroupNumber <= 1 ||
                                        itv2IntrusionPanel.SynchronizationStatus ==
                                        PanelSynchronizeStatus.Synchronizing
                                        || itv2IntrusionPanel.ImportStatus ==
                                        ImportStatusEnum.ImportInProgress)
                                        continue;
                                    // NewValue is unboxed straight to bool, so the changed value
                                    // must arrive as a boxed bool.
                                    bool isPartitionEnabled = (bool) propertyChangedEventArgs.NewValue;
                                    itv2PanelController = Itv2ServerComponent.GetController(itv2IntrusionPanel.ObjectID);
                                    if (itv2PanelController == null) continue;
                                    // The enable command is queued on the controller's MiscQueue
                                    // rather than written inline. The same identifier is set on
                                    // the command and passed to Enqueue.
                                    int queueIdentifier =
                                        Convert.ToInt32(QueueIdentifierEnum.MiscQueue);
                                    PartitionEnableWriteCommand itv2EnableDisablePartitionStatusCommand =
                                        new PartitionEnableWriteCommand(itv2IntrusionPanel,
                                            itv2IntrusionPartition, isPartitionEnabled)
                                            {QueueIdentifier = queueIdentifier};
                                    itv2PanelController.QueueProcessor.Enqueue(queueIdentifier,
                                        itv2EnableDisablePartitionStatusCommand);
                                }
                                    break;
                                // These three timer cases only raise the flag. The write after the
                                // loop reads all three current values from the partition.
                                case "ExitDelay1":
                                case "EntryDelay2":
                                case "EntryDelay1":
                                    isConfigurationWriteOperationRequired = true;
                                    break;
                            }
                        }
                    }

                    // The timer write is also skipped while the panel synchronizes or imports.
                    // InvokeConfigurationWriteCommand then additionally requires the panel to be
                    // online and to have a controller.
                    if (isConfigurationWriteOperationRequired && itv2IntrusionPanel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing
                        && itv2IntrusionPanel.ImportStatus != ImportStatusEnum.ImportInProgress)
                    {
                        // All three timers are sent, not just the one that changed, each read from
                        // the partition as it now stands. For example, if only EntryDelay1
                        // changed, ExitDelay1 and EntryDelay2 are rewritten with their current
                        // values.
                        Dictionary<string, object> parameterCollection =
                            new Dictionary<string, object>()
                            {
                                {"ExitDelay1", itv2IntrusionPartition.ExitDelay1},
                                {"EntryDelay2", itv2IntrusionPartition.EntryDelay2},
                                {"EntryDelay1", itv2IntrusionPartition.EntryDelay1},
                                {"Partition", itv2IntrusionPartition.GroupNumber}
                            };
                        InvokeConfigurationWriteCommand(itv2IntrusionPanel,
                            new ConfigurationWriteEventArgs(ConfigurationWriteType.SystemTimer, parameterCollection));
                    }
                }
            }
            catch (Exception exception)
            {
                // The panel name is logged when the lookup succeeded; otherwise an empty string is
                // logged.
                Utility.LogException(exception, "Itv2PartitionController.ObjectChanged().",
                    itv2IntrusionPanel != null ? itv2IntrusionPanel.Name : string.Empty);
            }
        }
        
        /// <summary>
        /// Writes the partition enable status to the panel.
        /// </summary>
        /// <param name="itv2PanelObject"></param>
        /// <param name="itv2IntrusionPartition"></param>
        /// <param name="isEnable"></param>
        public static void WritePartitionEnableStatusToPanel(Itv2IntrusionPanel itv2PanelObject, Itv2IntrusionPartition itv2IntrusionPartition, bool isEnable)
        {
            // Rewrites the enabled flags of every partition on the panel, not only the one passed
            // in. It then resends the timer, zone-assignment and output-assignment sections and
            // reads back the user assignments. A null panel or null partition returns with nothing
            // written.
            if (itv2PanelObject == null || itv2IntrusionPartition == null) return;

            Itv2PanelController itv2PanelController =
                Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
            // Holds the persisted map of partition number to enabled flag for the whole panel. The
            // requested change is applied to this dictionary before it is written.
            Dictionary<int, bool>
                itv2PartitionsWithEnableStatus = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider
                    .Partition.GetPartitionsWithEnableStatusByPanelGuid(itv2PanelObject.GUID);
            // When there is no controller, or the map is null or empty, nothing happens at all,
            // not even the Synchronizing status change.
            if (itv2PanelController != null && itv2PartitionsWithEnableStatus != null &&
                itv2PartitionsWithEnableStatus.Count > 0)
            {
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(
                    itv2PanelObject.ObjectKey, PanelSynchronizeStatus.Synchronizing);

                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(
                    itv2PanelObject, PanelSynchronizeStatus.Synchronizing);

                // If the partition's number is missing from the map, the map is written unchanged.
                // For example, {1: true, 2: true} with partition 2 and isEnable false becomes {1:
                // true, 2: false}.
                if (itv2PartitionsWithEnableStatus.ContainsKey(itv2IntrusionPartition.GroupNumber))
                {
                    itv2PartitionsWithEnableStatus[itv2IntrusionPartition.GroupNumber] = isEnable;
                }

                // The enable flags go out in their own enter-config, EnableDisablePartition,
                // exit-config sequence, which completes before the sections below are resent.
                ConfigurationWrite itv2EnableDisablePartitionStatusConfigurationOperation =
                    new ConfigurationWrite(itv2PanelController);
                itv2EnableDisablePartitionStatusConfigurationOperation.PrepareAndSendEnterConfig(itv2PanelObject
                    .InstallerCode);
                itv2EnableDisablePartitionStatusConfigurationOperation.EnableDisablePartition(itv2PanelObject.ProtocolType.ToString(), itv2PartitionsWithEnableStatus);
                itv2EnableDisablePartitionStatusConfigurationOperation.PrepareAndSendExitConfigWithResponse();
                // Section definitions for the panel's protocol type. The three sections used below
                // are picked out by their Type string.
                SectionReadValue sectionReadValue =
                    SectionReadWriteHelper.GetValues(itv2PanelObject.ProtocolType.ToString());

                // This object is used only to resend the timer, zone-assignment and
                // output-assignment sections.
                Synchronization itv2SynchronizeActionWithPanel = new Synchronization(itv2PanelController, false);
                // These parameters enter config on the partition's number, in read-only
                // access-code programming mode, with the installer code. The same dictionary is
                // reused for the EXITCONFIG below.
                Dictionary<string, object> parameterCollection =
                    new Dictionary<string, object>()
                    {
                        {"Partition", itv2IntrusionPartition.GroupNumber},
                        {"ProgrammingType", ProgrammingTypeEnum.AccessCodeProgramming},
                        {"ProgrammingAccessCode", itv2PanelObject.InstallerCode},
                        {"ReadWriteAccess", ReadWriteAccessEnum.ReadOnlyMode}
                    };
                // EnqueueReceiveResponse is called before SendItv2Command, both here and for the
                // exit below, which also registers ENTERCONFIGRESPONSE.
                itv2PanelController.EnqueueReceiveResponse(StatusResponse.ENTERCONFIGRESPONSE);
                itv2PanelController.SendItv2Command(Itv2Commands.Itv2Commands.ENTERCONFIG.ToString(), parameterCollection);

                // List.Find returns null when no section has the given type, and that null is
                // passed on to the Synchronization method as is.
                Section systemTimerValueSection =
                    sectionReadValue.Sections.Find(s => s.Type == "SystemTimer");
                itv2SynchronizeActionWithPanel.SendSystemTimer(systemTimerValueSection);

                Section zoneAssignmentSection =
                    sectionReadValue.Sections.Find(s => s.Type == "ZoneAssignment");
                itv2SynchronizeActionWithPanel.SendZoneAssignment(zoneAssignmentSection);
                Section outputAssignmentSection =
                    sectionReadValue.Sections.Find(s => s.Type == "OutputAssignment");
                itv2SynchronizeActionWithPanel.SendOutputAssignment(outputAssignmentSection);
                itv2PanelController.EnqueueReceiveResponse(StatusResponse.ENTERCONFIGRESPONSE);
                itv2PanelController.SendItv2Command(Itv2Commands.Itv2Commands.EXITCONFIG.ToString(), parameterCollection);
                // User assignments are read in a separate enter/exit config sequence that starts
                // after this exit.
                FetchPartitionUserAssignments(itv2PanelController);

                // Synchronized is sent as a status command through the panel controller.
                // Synchronizing, by contrast, was written directly through
                // SetSynchronizationStatus.
                string[] propertyName = {"SynchronizationStatus"};
                object[] propertyValue = {PanelSynchronizeStatus.Synchronized};
                itv2PanelController.SendStatusCommand(itv2PanelObject, propertyName, propertyValue);
                itv2PanelController.SendJournalCommand(itv2PanelObject);
            }
        }
        #region RENBELIX Intrusion Event Handlers
        /// <summary>
        /// To Manage Access Code and Partitions assigned to it.
        /// </summary>
        /// <param name="controller"></param>
        private static void FetchPartitionUserAssignments(Itv2PanelController controller)
        {
            // Enters config on partition 1 in read-only mode with the panel's AccessCode rather
            // than the installer code. It then reads user-to-partition assignments in batches and
            // exits without waiting for a reply.
            try
            {
                Itv2IntrusionPanel itv2PanelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.
                    FindPanelByObjectId(controller.PanelObjectId);
                // The enter-config response is registered before the command goes out.
                controller.EnqueueReceiveResponse(StatusResponse.ENTERCONFIGRESPONSE);
                Dictionary<string, object> parameterCollection =
                    new Dictionary<string, object>()
                    {
                        {"Partition", 1},
                        {"ProgrammingType", ProgrammingTypeEnum.AccessCodeProgramming},
                        {"ProgrammingAccessCode", itv2PanelObject.AccessCode},
                        {"ReadWriteAccess", ReadWriteAccessEnum.ReadOnlyMode}
                    };
                controller.SendItv2Command(Itv2Commands.Itv2Commands.ENTERCONFIG.ToString(), parameterCollection);
                
                // This static value from Itv2ServerComponent is the number of users per query. If
                // it is zero, the division below throws and the catch logs the exception.
                int numberOfUsersToHandle = Itv2ServerComponent.numberOfUsersToHandle;
                // User 1 is left out: numbering starts at 2 and the count is MaxUsers - 1. Example
                // with MaxUsers 95 and 10 users per query: 94 users, ceiling of 94 / 10 = 10 queries,
                // starting at 2, 12, …, 92. The last query asks for 94 - 90 = 4 users.
                int numberOfUsers = itv2PanelObject.MaxUsers - 1;
                // With MaxUsers of 1 or less, the count here is zero or negative, so the loop
                // sends no queries. The enter and exit commands are still sent.
                int NOOfQueries = (numberOfUsers + numberOfUsersToHandle - 1) / numberOfUsersToHandle;// A last query with fewer users is counted by rounding up
               
                for (int i = 0; i < NOOfQueries; i++)
                {
                    int nextUserIndex = (i * numberOfUsersToHandle) + 2;
                    // Each query takes a full batch while its end stays below the total, otherwise
                    // the remainder. With an exact multiple, such as 90 users in batches of 10,
                    // the last query (i = 8) takes the else branch and still asks for 90 - 80 =
                    // 10.
                    int noOfUsersToFetch = (((i * numberOfUsersToHandle) + numberOfUsersToHandle) < numberOfUsers) ? numberOfUsersToHandle : (numberOfUsers - (i * numberOfUsersToHandle));
                    Dictionary<string, object> newParameterCollection = new Dictionary<string, object>()
                    {
                        {"UserCodeStartIndex", nextUserIndex},
                        {"UserCodeCount", noOfUsersToFetch},
                        {"Partition", 1},
                        {"ProgrammingType", ProgrammingTypeEnum.AccessCodeProgramming},
                        {"ProgrammingAccessCode", itv2PanelObject.AccessCode},
                        {"ReadWriteAccess", ReadWriteAccessEnum.ReadOnlyMode}
                    };
                    // One USERREADACCESSCODESASSIGNMENT_RESPONSE is registered per query, just
                    // before that query is sent.
                    controller.EnqueueReceiveResponse(StatusResponse
                        .USERREADACCESSCODESASSIGNMENT_RESPONSE);
                    string itv2Command = Itv2Commands.Itv2Commands.USERREADACCESSCODESASSIGNMENT.ToString();
                    controller.SendItv2Command(itv2Command, newParameterCollection)
                        ;
                }

                // The exit uses a fresh collection holding only the partition and is sent without
                // waiting. No response is registered for it.
                parameterCollection = new Dictionary<string, object>()
                    {
                        {"Partition", 1}
                    };
                controller.SendItv2Command(Itv2Commands.Itv2Commands.EXITCONFIG.ToString(), parameterCollection, isWaitForResponse: false);
            }
            catch (Exception exception)
            {
                // The panel name for the log comes from controller.LocalPanel rather than the
                // panel looked up above.
                Utility.LogException(exception, "SynchronizationCommand.FetchUserAccessCodeReads()", controller.LocalPanel.Name);
            }
        }

        /// <summary>
        /// To write config as per the information available in persistence layer.
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="e"></param>
        private static void InvokeConfigurationWriteCommand(Itv2IntrusionPanel panel, ConfigurationWriteEventArgs e)
        {
            // A null or offline panel returns with nothing written and nothing logged.
            if (panel == null || (panel.OnlineStatus != OnlineStatusEnum.Online))
            {
                return;
            }

            Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
            if (controller == null) return;

            // Only SystemTimer writes are handled. Any other WriteType returns once the controller
            // lookup succeeds.
            if (e.WriteType == ConfigurationWriteType.SystemTimer)
            {
                ConfigurationWrite itv2EnableDisablePartitionStatusConfigurationOperation =
                    new ConfigurationWrite(controller);

                // The values are unboxed with direct int casts, so a missing key or a non-int
                // value throws. That exception reaches the caller's catch; the change handler
                // supplies all four keys.
                int partition = (int) e.Parameters["Partition"];
                int entryDelay1 = (int) e.Parameters["EntryDelay1"];
                int entryDelay2 = (int) e.Parameters["EntryDelay2"];
                int exitDelay1 = (int) e.Parameters["ExitDelay1"];

                itv2EnableDisablePartitionStatusConfigurationOperation.PrepareAndSendEnterConfig(panel.InstallerCode);

                // Timer names are mapped to values for a single partition. For example, partition
                // 2 with delays 30, 45 and 60 gives {2: {EntryDelay1: 30, EntryDelay2: 45,
                // ExitDelay1: 60}}.
                Dictionary<string, int> systemTimers = new Dictionary<string, int>
                {
                    {"EntryDelay1", entryDelay1},
                    {"EntryDelay2", entryDelay2},
                    {"ExitDelay1", exitDelay1}
                };

                Dictionary<int, Dictionary<string, int>> partitionWiseTimers =
                    new Dictionary<int, Dictionary<string, int>>()
                    {
                        {partition, systemTimers}
                    };

                // The timers are written between the enter-config above and an exit-config that
                // waits for a response.
                itv2EnableDisablePartitionStatusConfigurationOperation.WriteSystemTimerData(partitionWiseTimers, panel.ProtocolType.ToString());
                itv2EnableDisablePartitionStatusConfigurationOperation.PrepareAndSendExitConfigWithResponse();
            }
        }

        /// <summary>
        /// Performs the Partition Disarm action which is invoked from client through SCF. (Event Arg - PartitionDisarmEventArgs)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void PartitionDisarmActionOccured(object sender, EventArgs e)
        {
            // Declared outside the try so the catch can log the panel name once it has been found.
            Itv2IntrusionPanel itv2PanelObject = null;
            try
            {
                PartitionDisarmEventArgs itv2PartitionDisarmEventArgs =
                    e as PartitionDisarmEventArgs;

                if (String.IsNullOrEmpty(itv2PartitionDisarmEventArgs.AccessCode))
                    //this is just a blocker to disarm the partition since access code or user id is mandatory in itv2 for disarm.
                    //All other behaviour for partition disarm is handled by SCF
                {
                    ITV2ServerHelper.WriteTraceLog(
                        string.Format(CultureInfo.InvariantCulture,
                            "Disarm requires access code which is empty. PanelName :  {0}",
                            itv2PanelObject?.Name));
                    return;
                }

                // The partition supplies both values the panel needs: DeviceID finds the panel,
                // and GroupNumber tells the panel which partition to disarm.
                CoreDSO itv2PartitionSCFObject = sender as CoreDSO;
                Itv2IntrusionPartition itv2IntrusionPartition =
                    ((CoreDSO) sender).ToDataServiceObject() as Itv2IntrusionPartition;
                // A missing partition, sender object or args ends the handler without any log
                // entry.
                if (itv2IntrusionPartition == null || itv2PartitionSCFObject == null || itv2PartitionDisarmEventArgs == null) return;

                itv2PanelObject =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(
                        itv2IntrusionPartition.DeviceID);
                if (itv2PanelObject == null)
                {
                    return;
                }
                Itv2PanelController itv2PanelController =
                    Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
                if (itv2PanelController == null) return;

                ControlOperations itv2ArmDisarmOperation = new ControlOperations();
                // Disarm always passes PartitionArmedStateEnum.Disarmed together with the access
                // code from the args. The arm handler passes the requested ArmMode instead.
                itv2ArmDisarmOperation.PartitionArmDisarmAction(itv2PanelController,
                    itv2IntrusionPartition.GroupNumber, itv2IntrusionPartition.DeviceID,
                    PartitionArmedStateEnum.Disarmed, itv2PartitionDisarmEventArgs.AccessCode);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(PartitionDisarmActionOccured)}().",
                    itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
            }
        }

        /// <summary>
        /// Performs the Partition Arm action which is invoked from client through SCF. (Event Arg - PartitionArmEventArgs)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void PartitionArmActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel itv2PanelObject = null;
            try
            {
                PartitionArmEventArgs itv2PartitionArmEventArgs =
                    e as PartitionArmEventArgs;

                // Unlike disarm, there is no empty access-code check here. The arm mode and access
                // code are passed on exactly as received.
                CoreDSO itv2PartitionSCFObject = sender as CoreDSO;
                Itv2IntrusionPartition itv2IntrusionPartition =
                    ((CoreDSO) sender).ToDataServiceObject() as Itv2IntrusionPartition;

                // A missing partition, sender object or args returns before any panel lookup.
                if (itv2IntrusionPartition == null || itv2PartitionSCFObject == null || itv2PartitionArmEventArgs == null) return;

                itv2PanelObject =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(
                        itv2IntrusionPartition.DeviceID);
                if (itv2PanelObject == null)
                {
                    return;
                }
                Itv2PanelController itv2PanelController =
                    Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
                if (itv2PanelController == null) return;

                ControlOperations itv2ArmDisarmOperation = new ControlOperations();
                // ArmMode from the args selects the armed state, so this one call covers every arm
                // type the client can request.
                itv2ArmDisarmOperation.PartitionArmDisarmAction(itv2PanelController,
                    itv2IntrusionPartition.GroupNumber, itv2IntrusionPartition.DeviceID,
                    itv2PartitionArmEventArgs.ArmMode, itv2PartitionArmEventArgs.AccessCode);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(PartitionArmActionOccured)}().",
                     itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
            }
        }

        /// <summary>
        /// Starts a system test on the partition number carried in the args, then queues a journal
        /// entry for the completed test on the send queue.
        /// </summary>
        private static void SystemTestActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel itv2PanelObject = null;
            try
            {
                PartitionSystemTestEventArgs systemTest =
                    e as PartitionSystemTestEventArgs;

                // Only the sender's DeviceID field is read, through its indexer, so the sender is
                // never converted to a partition here.
                CoreDSO partitionPDO = sender as CoreDSO;
                if (partitionPDO == null || systemTest == null)
                    return;

                itv2PanelObject =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(
                        Convert.ToInt32(partitionPDO["DeviceID"]));
                if (itv2PanelObject == null)
                {
                    return;
                }
                Itv2PanelController itv2PanelController =
                    Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
                if (itv2PanelController == null) return;

                // The partition number is sent as an invariant-culture string and the mode is
                // SystemTest. The access code is trimmed; a null code throws on Trim and is logged
                // by the catch.
                Dictionary<string, object> parameterCollection =
                    new Dictionary<string, object>()
                    {
                        {"Partition", systemTest.PartitionNumber.ToString(CultureInfo.InvariantCulture)},
                        {"TypeOfMode", ITV2ProtocolLibrary.TypeOfMode.SystemTest},
                        {"ModeControl", (ITV2ProtocolLibrary.ModeControl)0x01},
                        {"AccessCode", systemTest.AccessCode.Trim()}
                    };
                // ENTERCONFIGRESPONSE is registered as the expected reply for the SYSTEMTESTING
                // command.
                itv2PanelController.EnqueueReceiveResponse(StatusResponse.ENTERCONFIGRESPONSE);
                string itv2Command = Itv2Commands.Itv2Commands.SYSTEMTESTING.ToString();
                itv2PanelController.SendItv2Command(itv2Command, parameterCollection);

                // The journal command goes to the SendQueue, whereas the enable command in the
                // change handler uses the MiscQueue.
                int queueIdentifier = Convert.ToInt32(QueueIdentifierEnum.SendQueue);
                // The partition for the journal is found by number and panel GUID. A null result
                // is passed into the journal command as is.
                Itv2IntrusionPartition itv2Partition =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                        .FindPartitionByPartitionNumberAndPanelGuid(systemTest.PartitionNumber,
                            itv2PanelObject.GUID);
                Itv2SystemTestCompletedJournal Itv2SystemTestCompletedCommand =
                    new Itv2SystemTestCompletedJournal(itv2PanelObject, itv2Partition)
                        {QueueIdentifier = queueIdentifier};
                itv2PanelController.QueueProcessor.Enqueue(queueIdentifier,
                Itv2SystemTestCompletedCommand);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(SystemTestActionOccured)}().",
                     itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
            }
        }

        /// <summary>
        /// Activates an output named by the ObjectId and OutputId in the args. It uses the
        /// partition the output is assigned to and the trimmed access code.
        /// </summary>
        private static void OutputActiveActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel itv2PanelObject = null;
            try
            {
                ActivateOutputEventArgs itv2OutputAction =
                    e as ActivateOutputEventArgs;
                // A null sender, or args of any other type, returns without logging.
                if (sender == null || itv2OutputAction == null) return;
                
                // An empty or null access code is written to the trace log and stops the
                // activation before any lookup.
                if (String.IsNullOrEmpty(itv2OutputAction.AccessCode))
                {
                    ITV2ServerHelper.WriteTraceLog(
                        string.Format(CultureInfo.InvariantCulture,
                            "Output activation requires access code which is empty. PanelName :  {0}",
                            itv2PanelObject?.Name));
                    return;
                }

                // The output record is found by ObjectId, and its DeviceID then identifies the
                // panel. A missing output, panel or controller ends the handler silently.
                Itv2Output itv2Output =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output
                        .FindOutputByObjectId(itv2OutputAction.ObjectId);
                if (itv2Output == null) return;
                //Find partition to activate output
                itv2PanelObject =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(
                        itv2Output.DeviceID);
                if (itv2PanelObject == null) return;
                Itv2PanelController itv2PanelController =
                    Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
                if (itv2PanelController == null) return;

                // The partition number comes from persistence, using the output's GUID and the
                // panel's ObjectID. The control operation needs it together with the OutputId from
                // the args.
                int partitionNumber =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.
                        FindAssignedPartitionNumberForOutput(itv2Output.GUID, itv2PanelObject.ObjectID);
                ControlOperations itv2PartitionOutputOperation = new ControlOperations();
                // The final true selects activation; the deactivate handler passes false to the
                // same method.
                itv2PartitionOutputOperation.OutputActiveInactiveAction(itv2PanelController, partitionNumber,
                    itv2OutputAction.OutputId, itv2OutputAction.AccessCode.Trim(), true);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(OutputActiveActionOccured)}().",
                    itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
            }
        }

        /// <summary>
        /// This action is to deactive the output
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OutputInactiveActionOccured(object sender, EventArgs e)
        {
            // Mirrors the activation handler but deactivates the output. The panel variable is
            // kept outside the try for logging.
            Itv2IntrusionPanel itv2PanelObject = null;
            try
            {
                DeactivateOutputEventArgs itv2OutputAction =
                    e as DeactivateOutputEventArgs;
                // A null sender, or args that are not DeactivateOutputEventArgs, ends the handler
                // without a log entry.
                if (sender == null || itv2OutputAction == null) return;
                
                // Deactivation also needs an access code. An empty one is traced and nothing is
                // sent.
                if (String.IsNullOrEmpty(itv2OutputAction.AccessCode))
                {
                    ITV2ServerHelper.WriteTraceLog(
                        string.Format(CultureInfo.InvariantCulture,
                            "Output deactivation requires access code which is empty. PanelName :  {0}",
                            itv2PanelObject?.Name));
                    return;
                }

                // The output is resolved by ObjectId before anything else, since its DeviceID is
                // the only route to the panel here.
                Itv2Output itv2Output =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output
                        .FindOutputByObjectId(itv2OutputAction.ObjectId);
                if (itv2Output == null) return;
                itv2PanelObject =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(
                        itv2Output.DeviceID);
                if (itv2PanelObject == null) return;
                Itv2PanelController itv2PanelController =
                    Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
                if (itv2PanelController == null) return;

                // The output's assigned partition number is looked up the same way as for
                // activation.
                int partitionNumber =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.
                        FindAssignedPartitionNumberForOutput(itv2Output.GUID, itv2PanelObject.ObjectID);
                ControlOperations itv2PartitionOutputOperation = new ControlOperations();
                // Passing false asks OutputActiveActionOccured's shared control method to switch
                // the output off.
                itv2PartitionOutputOperation.OutputActiveInactiveAction(itv2PanelController, partitionNumber,
                    itv2OutputAction.OutputId, itv2OutputAction.AccessCode.Trim(), false);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(OutputInactiveActionOccured)}().",
                    itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
            }
        }

        /// <summary>
        /// To write zone assignment as per persistence layer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private static void SetZoneAssignments(object sender, EventArgs eventArgs)
        {
            // These three locals sit outside the try so the catch can log the panel and restore
            // the earlier synchronization status.
            Itv2IntrusionPanel itv2PanelObject = null;
            bool isSynchronizationStatusPending = false;
            PanelSynchronizeStatus previousSynchronizationStatus = default(PanelSynchronizeStatus);
            try
            {
                Itv2IntrusionPartition itv2IntrusionPartition =
                   ((CoreDSO)sender).ToDataServiceObject() as Itv2IntrusionPartition;
                if (itv2IntrusionPartition == null)
                    return;
                itv2PanelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2IntrusionPartition.DeviceID);
                // Offline panels are skipped before anything changes, so their synchronization
                // status is never touched.
                if (itv2PanelObject == null || itv2PanelObject.OnlineStatus != OnlineStatusEnum.Online)
                {
                    return;
                }

                Itv2PanelController itv2PanelController =
                    Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
                if (itv2PanelController == null) return;

                // Args of the wrong type end the handler only after the panel and controller
                // lookups, and still before any status change.
                ZoneAssignmentSetEventArgs zoneAssignmentSetEventArgs = eventArgs as ZoneAssignmentSetEventArgs;
                if (zoneAssignmentSetEventArgs == null)
                    return;

                // The panel is marked Synchronizing before writing, and Synchronized is sent at
                // the end. If the write throws in between, the catch logs and restores the
                // previous synchronization status.
                previousSynchronizationStatus = itv2PanelObject.SynchronizationStatus;
                isSynchronizationStatusPending = true;
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(
                    itv2PanelObject.ObjectKey, PanelSynchronizeStatus.Synchronizing);

                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(
                    itv2PanelObject, PanelSynchronizeStatus.Synchronizing);

                // Both flags are set on the controller before the write starts. The
                // user-assignment handler sets them the same way.
                itv2PanelController.WasConfigurationWriteDone = true;
                itv2PanelController.CurrentOperation = OperationEnums.Synchronization;
                ConfigurationWrite itv2ZoneAssignmentConfigurationOperation =
                        new ConfigurationWrite(itv2PanelController);
                // Online status is checked again around enter and exit config, while
                // WriteZoneAssignments runs either way.
                if (itv2PanelObject.OnlineStatus == OnlineStatusEnum.Online)
                {
                    itv2ZoneAssignmentConfigurationOperation.PrepareAndSendEnterConfig(itv2PanelObject.InstallerCode);
                }

                // The partition number and the assigned zones both come from the args, not from
                // the sender partition.
                itv2ZoneAssignmentConfigurationOperation.WriteZoneAssignments(
                    zoneAssignmentSetEventArgs.PartitionNumber, zoneAssignmentSetEventArgs.AssignedZones, itv2PanelObject);
                if (itv2PanelObject.OnlineStatus == OnlineStatusEnum.Online)
                {
                    // This path uses PrepareAndSendExitConfig, whereas the timer and enable writes
                    // use PrepareAndSendExitConfigWithResponse.
                    itv2ZoneAssignmentConfigurationOperation.PrepareAndSendExitConfig();
                }

                // Zone status is requested after exit-config and before Synchronized is reported.
                itv2PanelController.FetchZoneStatusRequests(itv2PanelObject);

                var propertyName = new String[] { "SynchronizationStatus" };
                var propertyValue = new object[] { PanelSynchronizeStatus.Synchronized };

                itv2PanelController.SendStatusCommand(itv2PanelObject, propertyName, propertyValue);
                // The flag is cleared right after Synchronized is sent, so a failure in the
                // journal command alone does not restore the old status.
                isSynchronizationStatusPending = false;

                itv2PanelController.SendJournalCommand(itv2PanelObject);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(SetZoneAssignments)}().",
                    itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
                if (isSynchronizationStatusPending && itv2PanelObject != null)
                {
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(
                        itv2PanelObject.ObjectKey, previousSynchronizationStatus);
                }
            }
        }

        /// <summary>
        /// To write output assignment as per persistence layer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private static void SetOutputAssignments(object sender, EventArgs eventArgs)
        {
            // Kept outside the try so the catch can name the panel and put its old status back.
            Itv2IntrusionPanel itv2PanelObject = null;
            bool isSynchronizationStatusPending = false;
            PanelSynchronizeStatus previousSynchronizationStatus = default(PanelSynchronizeStatus);
            try
            {
                Itv2IntrusionPartition itv2IntrusionPartition =
                   ((CoreDSO)sender).ToDataServiceObject() as Itv2IntrusionPartition;
                if (itv2IntrusionPartition == null)
                    return;

                itv2PanelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2IntrusionPartition.DeviceID);
                // Offline panels are left alone, with no status change and no write.
                if (itv2PanelObject == null || itv2PanelObject.OnlineStatus != OnlineStatusEnum.Online)
                {
                    return;
                }

                Itv2PanelController itv2PanelController =
                    Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);
                if (itv2PanelController == null) return;

                OutputAssignmentSetEventArgs outputAssignmentSetEventArgs = eventArgs as OutputAssignmentSetEventArgs;
                if (outputAssignmentSetEventArgs == null)
                    return;

                // The earlier status is captured before it is overwritten. The pending flag lets
                // the catch restore it only when the change has actually happened.
                previousSynchronizationStatus = itv2PanelObject.SynchronizationStatus;
                isSynchronizationStatusPending = true;
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(
                    itv2PanelObject.ObjectKey, PanelSynchronizeStatus.Synchronizing);

                Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(
                    itv2PanelObject, PanelSynchronizeStatus.Synchronizing);

                itv2PanelController.WasConfigurationWriteDone = true;
                itv2PanelController.CurrentOperation = OperationEnums.Synchronization;
                ConfigurationWrite itv2ZoneAssignmentConfigurationOperation =
                        new ConfigurationWrite(itv2PanelController);

                // Unlike the zone-assignment path, enter and exit config are sent here without a
                // second online check.
                itv2ZoneAssignmentConfigurationOperation.PrepareAndSendEnterConfig(itv2PanelObject.InstallerCode);
                // Each dictionary entry produces one WriteOutputAssignments call with the entry's
                // key and its partition list. For example, {3: [1, 2], 4: null} gives two calls,
                // the second with an empty list.
                foreach (KeyValuePair<int, List<int>> item in outputAssignmentSetEventArgs.AssignedPartitionsToOutput)
                {
                    List<int> targetPartitionList = item.Value;
                    // A null list is replaced by an empty one, so that entry is still written
                    // rather than skipped.
                    if (targetPartitionList == null)
                    {
                        targetPartitionList = new List<int>();
                    }

                    itv2ZoneAssignmentConfigurationOperation.WriteOutputAssignments(item.Key, targetPartitionList,
                        itv2PanelObject.ProtocolType.ToString());
                }

                itv2ZoneAssignmentConfigurationOperation.PrepareAndSendExitConfig();
                var propertyName = new String[] { "SynchronizationStatus" };
                var propertyValue = new object[] { PanelSynchronizeStatus.Synchronized };

                itv2PanelController.SendStatusCommand(itv2PanelObject, propertyName, propertyValue);
                // From this point a failure no longer rolls back the status, because Synchronized
                // has already been sent.
                isSynchronizationStatusPending = false;
                    itv2PanelController.SendJournalCommand(itv2PanelObject);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(SetOutputAssignments)}().",
                    itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
                // The previous status is restored only if it was replaced and the panel is known.
                if (isSynchronizationStatusPending && itv2PanelObject != null)
                {
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(
                        itv2PanelObject.ObjectKey, previousSynchronizationStatus);
                }
            }
        }

        /// <summary>
        /// To send Partition User Assignment to the panel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void SendUserPartitionAssignmentToPanel(object sender, EventArgs e)
        {
            // Kept outside the try so the catch can include the panel name.
            Itv2IntrusionPanel itv2PanelObject = null;
            try
            {
                PartitionUserMappingEventArgs partitionUserMappingEventArgs =
                        e as PartitionUserMappingEventArgs;

                // Args of any other type fall through and do nothing: no status change and no log
                // entry.
                if (partitionUserMappingEventArgs != null)
                {
                    Itv2IntrusionPartition itv2Partition = ((CoreDSO) sender).ToDataServiceObject() as Itv2IntrusionPartition;

                    if (itv2Partition == null)
                        return;

                    var partitionUserMaps = partitionUserMappingEventArgs.UserNumberAndUserObjectMap;

                    // A null or empty user map ends the handler before the panel is looked up.
                    if (partitionUserMaps == null || partitionUserMaps.Count <= 0)
                        return;

                    itv2PanelObject =
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.
                        FindPanelByObjectId(itv2Partition.DeviceID);

                    // Offline panels receive no user-assignment writes.
                    if (itv2PanelObject == null || itv2PanelObject.OnlineStatus != OnlineStatusEnum.Online)
                        return;

                    Itv2PanelController itv2PanelController =
                        Itv2ServerComponent.GetController(itv2PanelObject.ObjectID);

                    if (itv2PanelController == null)
                        return;

                    // Unlike the zone and output assignment handlers, the earlier status is not
                    // saved here, and the outer catch only logs.
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(itv2PanelObject.ObjectKey, PanelSynchronizeStatus.Synchronizing);

                    Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(
                        itv2PanelObject, PanelSynchronizeStatus.Synchronizing);

                    itv2PanelController.WasConfigurationWriteDone = true;//To update the status of panel with new Itv2 Sync mechanism
                    itv2PanelController.CurrentOperation = OperationEnums.Synchronization;

                    // Enter-config uses partition 1 with the panel's AccessCode and
                    // ReadWriteModeOnly, unlike the read-only mode used when fetching assignments.
                    // The finally block reuses this collection for EXITCONFIG.
                    Dictionary<string, object> parameterCollection =
                        new Dictionary<string, object>()
                        {
                            {"Partition", 1},
                            {"ProgrammingType", ProgrammingTypeEnum.AccessCodeProgramming},
                            {"ProgrammingAccessCode", itv2PanelObject.AccessCode},
                            {"ReadWriteAccess", ReadWriteAccessEnum.ReadWriteModeOnly}
                        };
                    itv2PanelController.EnqueueReceiveResponse(StatusResponse.ENTERCONFIGRESPONSE);
                    itv2PanelController.SendItv2Command(Itv2Commands.Itv2Commands.ENTERCONFIG.ToString(), parameterCollection);
                    try
                    {

                    foreach (var userPartitionMap in partitionUserMaps)
                    {
                        // User number 1 is never written, matching the fetch, which also starts at
                        // user 2.
                        if (userPartitionMap.Key != 1)
                        {
                            // The list starts empty for each user. If the mapping query returns no
                            // collection, that user is written with no partitions.
                            List<int> itv2PartitionIdList = new List<int>();

                            // Mappings are queried by this user's object id and this panel's
                            // DeviceID. All of the user's partitions on the panel are gathered,
                            // not only the partition that raised the event.
                            IDataServiceCollection
                                itv2PartitionUserMappingUMCollection =
                                ClientServerConnection.Instance.FindCollection(
                                    typeof (PartitionUserMapping), "UserObjectID = ? and DeviceID = ?",
                                    new object[]
                                    {
                                        userPartitionMap.Value, itv2Partition.DeviceID
                                    }) as IDataServiceCollection;

                            if (itv2PartitionUserMappingUMCollection != null)
                            {
                                itv2PartitionUserMappingUMCollection.LoadContainerOnEnumeration = false;

                                // Each mapping's PartitionGUID string is parsed, resolved to its
                                // partition and reduced to a GroupNumber, and Distinct drops
                                // repeats. For example, two mappings to partition 2 give a single
                                // 2. A string that does not parse makes Guid.Parse throw, and the
                                // finally block still sends the exit.
                                itv2PartitionIdList.AddRange(itv2PartitionUserMappingUMCollection
                                    .Select(mapObject =>
                                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.
                                            Partition.FindPartitionByGuid(
                                                Guid.Parse(mapObject["PartitionGUID"].ToString()))).Select(
                                                    partitionToAssign => partitionToAssign.GroupNumber)
                                    .Distinct());
                            }


                            // Each command writes exactly one user. For example, user 5 mapped to
                            // partitions 1 and 3 sends start index 5, count 1 and partitions [1,
                            // 3].
                            Dictionary<string, object> newParameterCollection = new Dictionary<string, object>()
                            {
                                {"UserCodeStartIndex", userPartitionMap.Key},
                                {"UserCodeCount", 1},
                                {"PartitionBitMaskLengthPerUsers", 1},
                                {"Partitions", itv2PartitionIdList.ToArray()}
                            };
                            // ENTERCONFIGRESPONSE is registered as the expected reply before each
                            // user's write command.
                            itv2PanelController.EnqueueReceiveResponse(StatusResponse.ENTERCONFIGRESPONSE);
                            itv2PanelController.SendItv2Command(
                                Itv2Commands.Itv2Commands.USERWRITEACCESSCODESASSIGNMENT.ToString(), newParameterCollection);

                            // The cached user profile is used only for the trace line. A user
                            // missing from the cache skips the trace but not the write.
                            Itv2User accessCodeInfo =
                                ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(userPartitionMap.Value);

                            if (accessCodeInfo != null)
                            {
                                ITV2ServerHelper.WriteTraceLog(
                                    string.Format(CultureInfo.InvariantCulture,
                                        "User Partition Assignment Information: Partition {0} is assigned to User {1} on Panel {2}",
                                        String.Join(",", itv2PartitionIdList.ToArray()), accessCodeInfo.Name,
                                        itv2PanelObject.Name));
                            }

                            // Each user's mapping collection is disposed before moving to the next
                            // user.
                            if (itv2PartitionUserMappingUMCollection != null)
                                itv2PartitionUserMappingUMCollection.Dispose();
                        }
                    }

                    }
                    finally
                    {
                        // The exit reuses the enter parameters and does not wait for a response. It is
                        // also sent when a user's write throws, so the panel does not stay in
                        // configuration mode.
                        itv2PanelController.SendItv2Command(Itv2Commands.Itv2Commands.EXITCONFIG.ToString(), parameterCollection, isWaitForResponse:false);
                    }

                    // Synchronized is reported only when the whole block, including the exit in
                    // finally, completes without throwing.
                    var propertyName = new String[] { "SynchronizationStatus" };
                    var propertyValue = new object[] { PanelSynchronizeStatus.Synchronized };

                    itv2PanelController.SendStatusCommand(itv2PanelObject, propertyName, propertyValue);

                    itv2PanelController.SendJournalCommand(itv2PanelObject);
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, $"Itv2PartitionController.{nameof(SendUserPartitionAssignmentToPanel)}().",
                    itv2PanelObject != null ? itv2PanelObject.Name : string.Empty);
            }
        }

		#endregion
		/// <summary>
		/// Disposing an instance does not unregister the static callbacks that RegisterCallbacks
		/// set up.
		/// </summary>
		public void Dispose()
        {
        }
    }
}
