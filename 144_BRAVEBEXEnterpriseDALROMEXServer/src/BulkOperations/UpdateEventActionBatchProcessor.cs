/*
 * Batches queued personnel updates and pushes each person's intrusion-panel user records to the
 * panels they are mapped to. Items arrive through Enqueue, which starts the base class's
 * processing loop once the queue reaches the batch limit, while a 5-second timer starts it for any
 * smaller residue. ProcessQueue drains the queue, splits it into chunks and hands each chunk to
 * ProcessBatchAsync. That method looks up each person's panel user rows, groups them by panel and,
 * one panel at a time, runs NotifyForEachPanel under the shared static lock. From there the user
 * is refreshed through the shared panel writer and, if the panel is online, access codes,
 * partition mappings and attributes are written in that order with short pauses between them, each
 * write marking the panel Synchronizing and then sending Synchronized.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System;
using System.Timers;
using System.Threading;
using System.Collections.Concurrent;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations
{
    /// <summary>
    /// Reached only through Instance, since the constructor is private. The static lock, writer and
    /// sync flag are shared per closed generic type, so every caller using the same T goes through
    /// the same queue and lock.
    /// </summary>
    public class UpdateEventActionBatchProcessor<T>: BatchProcessorBase<T> where T :new()
    {
        /// <summary>
        /// Pause awaited after each chunk handed to ProcessBatchAsync. The singleton sets it to 500
        /// ms, so a queue split into three chunks spends about 1.5 s in these pauses alone.
        /// </summary>
        private readonly TimeSpan _processDelay;
        /// <summary>
        /// Interval in milliseconds for the residue timer. The timer is built from this value in
        /// the constructor, so changing the field afterwards does not change the running timer.
        /// </summary>
        private int _batchCountTimer = 5000;
        /// <summary>
        /// Set when the timer, rather than a full queue, started the loop. ProcessQueue only logs
        /// it and clears it after a drain that found items.
        /// </summary>
        private bool _residualUserSync;
        /// <summary>
        /// Auto-resetting timer that starts processing for items that never reached the batch
        /// limit; see timeSyncTimer_Elapsed.
        /// </summary>
        private System.Timers.Timer residueUserSyncTimer;
        private List<T> _list;
        /// <summary>
        /// Static lock shared by the queue drain in ProcessQueue and by every panel notification in
        /// NotifyForEachPanel, so a drain and a panel write never overlap within one closed type.
        /// </summary>
        private static readonly object locks = new object();
        /// <summary>
        /// Writer used for every panel operation. Each write path checks it for null before use and
        /// skips the panel work when it is missing.
        /// </summary>
        private static Itv2PanelWriteHelper _mPanelWriter= new Itv2PanelWriteHelper();
        /// <summary>
        /// Flag forwarded to the partition and attribute writers. The constructor resets it to
        /// false, and the isSyncToPanel property is its only public access.
        /// </summary>
        private static bool IsSyncToPanel = false;
        /// <summary>
        /// Created on first access of Instance with a 500 ms delay, a size of 50 passed to the base
        /// class, and the shared writer. Lazy runs this construction only once, even when several
        /// threads touch Instance at the same moment.
        /// </summary>
        private static readonly Lazy<UpdateEventActionBatchProcessor<T>> lazyInstance =
       new Lazy<UpdateEventActionBatchProcessor<T>>(() =>
       new UpdateEventActionBatchProcessor<T>(TimeSpan.FromMilliseconds(500), 50, _mPanelWriter));
        /// <summary>
        /// Reads and writes the static flag, so setting it through Instance changes it for every
        /// later partition and attribute write on this closed type.
        /// </summary>
        public bool isSyncToPanel
        {
            get
            {
                return IsSyncToPanel;
            }
            set
            {
                IsSyncToPanel = value;
            }
        }

        public static UpdateEventActionBatchProcessor<T> Instance => lazyInstance.Value;

        /// <summary>
        /// Starts the residue timer right away. From construction on, timeSyncTimer_Elapsed can
        /// fire every 5 s on a thread-pool thread, whether or not Enqueue has been called.
        /// </summary>
        private UpdateEventActionBatchProcessor(TimeSpan processDelay, int maxListSize,
           Itv2PanelWriteHelper PanelWriter) : base(maxListSize)
        {
           
            _processDelay = processDelay;
            _mPanelWriter = PanelWriter;
            _residualUserSync = false;
            IsSyncToPanel = false;
            residueUserSyncTimer = new System.Timers.Timer(_batchCountTimer);
            residueUserSyncTimer.AutoReset = true;
            residueUserSyncTimer.Enabled = true;
            residueUserSyncTimer.Elapsed += new ElapsedEventHandler(timeSyncTimer_Elapsed);
            residueUserSyncTimer.Start();
            _list = new List<T>();
            ITV2ServerHelper.WriteTraceLog("UpdateEventActionBatchProcessor: CONSTRUCTOR-1A");
        }


        /// <summary>
        /// Finds every panel user row whose PersonnelGUID equals the person's GUID, passing the
        /// GUID as a query argument rather than building it into the filter string. Returns null
        /// when the result is not an IDataServiceCollection. A null personnel throws on the GUID
        /// read.
        /// </summary>
        internal static IDataServiceCollection GetPanelPersonnelMapping(Personnel personnel)
        {
           object[] args =
            {
                        personnel.GUID
            };
            var list = ClientServerConnection.Instance.FindCollection(typeof(Itv2IntrusionUsers), "PersonnelGUID = ?", args) as IDataServiceCollection;
            if (list != null)
            {
                list.LoadContainerOnEnumeration = false;
            }
            return list;
        }
        /// <summary>
        /// Processes one chunk item by item: each item is cast to Personnel, its panel user rows
        /// are grouped by DeviceID, and each panel is notified in turn. A null or empty chunk, or a
        /// missing writer, makes the method do nothing. The body runs synchronously and blocks on
        /// each panel's task, so the caller's await resumes only after every panel of every item is
        /// done.
        /// </summary>
        protected override async Task ProcessBatchAsync(IList<T> Userslist, CancellationToken cancelToken)
        {
            if (Userslist != null && Userslist.Any() && _mPanelWriter!=null)
            {
                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: : PROCESSBATCHASYNC-1A  userlist count = {Userslist.Count}");
                foreach (T obj in Userslist)
                {
                    // panelList keeps panel ids in first-seen order, while panelTouserList holds
                    // each panel's rows. For example, rows on devices 7, 3, 7 give panelList [7,
                    // 3], with two rows under 7 and one row under 3.
                    var panelList = new List<int>();
                    var panelTouserList = new Dictionary<int, List<Itv2IntrusionUsers>>();
                    var listItv2Users = GetPanelPersonnelMapping(obj as Personnel);
                    if (listItv2Users != null)
                    {
                        // Each row is cast with as. A row of another type becomes null and throws
                        // on its DeviceID read in the loop below.
                        var umobject = listItv2Users.Select(userforpanel => userforpanel as Itv2IntrusionUsers).ToList();
                        foreach (Itv2IntrusionUsers itv2User in umobject)
                        {  
                            if (!panelTouserList.ContainsKey(itv2User.DeviceID))
                            {
                                var list = new List<Itv2IntrusionUsers>();
                                panelTouserList.Add(itv2User.DeviceID, list);
                                panelTouserList[itv2User.DeviceID].Add(itv2User);
                               
                                panelList.Add(itv2User.DeviceID);
                            }
                            else
                            {
                                panelTouserList[itv2User.DeviceID].Add(itv2User);
                            }

                        }
                       
                        // Logging only; nothing in this block changes state.
                        if (panelTouserList.Count > 0)
                        {
                            if (panelList.Any())
                            {
                                foreach (var panel in panelList)
                                {
                                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessBatchAsync: Panels availabele = {panel}");
                                }
                            }
                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessBatchAsync: - count panelTouserList ={panelTouserList.Count}");
                        }
                        // Panels are handled in first-seen order, one at a time.
                        foreach (var panel in panelList)
                        {
                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: ProcessBatchAsync PANEL BEGIN -6A for panel ={panel}");
                            // Cancellation is checked before each panel, never inside one, so a
                            // panel already under way finishes. TaskCanceledException derives from
                            // OperationCanceledException, which ProcessQueue catches. That ends
                            // the whole drain, and items already dequeued are not put back.
                            if (cancelToken.IsCancellationRequested)
                            {
                                ITV2ServerHelper.WriteTraceLog("UpdateEventActionBatchProcessor: ProcessBatchAsync task cancelled for panel" + panel);
                                throw new TaskCanceledException();
                            }
                            if (panelTouserList.TryGetValue(panel, out var userlistpanel))
                            {
                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor  ProcessBatchAsync: - count userlist -5A ={userlistpanel.Count} for panel {panel}");
                                // A one-entry dictionary is built so that NotifyForEachPanel sees
                                // only this panel's rows.
                                var panelTouserListTemp = new Dictionary<int, List<Itv2IntrusionUsers>> { { panel, userlistpanel } };
                                // The write runs on a thread-pool task, but it is waited on at
                                // once below. Panels therefore never run concurrently, and the
                                // current thread stays blocked for the whole panel write,
                                // including its sleeps.
                                var task = Task.Run(
                                            () =>
                                            {
                                                NotifyForEachPanel(panelTouserListTemp, panel);
                                            });
                                try
                                {
                                    // A failure inside the panel write surfaces as
                                    // AggregateException. It is logged with the inner message when
                                    // there is one, and the loop moves on to the next panel.
                                    task?.Wait();
                                }
                                catch (AggregateException ex)
                                {
                                    string message = string.Format(CultureInfo.InvariantCulture, "Exception: UpdateEventActionBatchProcessor.ProcessBatchAsync() for panel {0}.  Exception Details: {1}", panel, ex.InnerException?.Message ?? ex.Message);
                                    ITV2ServerHelper.WriteErrorLog(message);
                                    ITV2ServerHelper.WriteTraceLog(message);
                                }
                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor  ProcessBatchAsync :  ---- UPDATEEVENT-1A Task added to enque for panel controller : Panel-{panel} with Panellist count {panelList.Count} UPDATEEVENT_TASK_COMPLETED");
                            }
                        }
                        
                        ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: ProcessBatchAsync DELAY-1A: ALLTASKS COMPLETED");
                    }
                }
            }
            // Everything above ran synchronously. This await completes at once and only keeps the
            // method async.
            await Task.CompletedTask;
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: ProcessBatchAsync DELAY-1A: Exit");
        }
        /// <summary>
        /// Takes the static lock, pulls this panel's rows and builds two parallel lists, user
        /// indexes and rows, in the same order, so position i of one matches position i of the
        /// other. An absent key does nothing, and an empty list only logs. The lock is held through
        /// the whole downstream write, including its sleeps, so a concurrent ProcessQueue drain
        /// waits until it is released.
        /// </summary>
        private static void NotifyForEachPanel(Dictionary<int, List<Itv2IntrusionUsers>> panelTouserList, int panel)
        {
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.NotifyForEachPanel Enter");
            lock (locks)
            {
                if (panelTouserList.TryGetValue(panel, out var userList))
                {
                    if (userList.Count > 0)
                    {
                        // OfType also filters out any null entries.
                        List<Itv2IntrusionUsers> items = userList.OfType<Itv2IntrusionUsers>().ToList();
                        if (items.Count > 0)
                        {
                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor NotifyForEachPanel  - count  count userlist ={items.Count}");
                        }
                        List<int> userIndexCollector = new List<int>();
                        List<Itv2IntrusionUsers> userCollector = new List<Itv2IntrusionUsers>();
                        foreach (Itv2IntrusionUsers obj in items)
                        {
                            int userIndex = obj.UserIndex;
                            userIndexCollector.Add(userIndex);
                            userCollector.Add(obj);
                        
                        }
                        if (userIndexCollector.Count > 0)
                        {
                            NotificationProcessToEnqueToPanelController(panel, userIndexCollector, userCollector);
                        }
                    }
                    else
                    {
                        ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.NotifyForEachPanel  USERCOUNTZERO-1A");
                    }
                }
            }
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.NotifyForEachPanel  Exit");
        }


        /// <summary>
        /// Looks up the panel once from the first row's DeviceID. It then fetches each row's
        /// Personnel by GUID and refreshes the panel user through the writer with that person's
        /// Disabled flag. The refresh happens whether or not the panel is online; only the three
        /// panel writes depend on OnlineStatus being Online. Rows whose Personnel is not found are
        /// skipped entirely.
        /// </summary>
        private static void NotificationProcessToEnqueToPanelController(int panelId,
            List<int> userIndex, List<Itv2IntrusionUsers> users)
        {

            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.NotificationProcessToEnqueToPanelController  Enter");
            // Required because users[0] is read right below.
            if (users.Count == 0)
            {
                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.NotificationProcessToEnqueToPanelController  USERCOUNTZERO-1A");
                return;
            }
            Itv2IntrusionPanel Itv2IntrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(users[0].DeviceID);
            if (Itv2IntrusionPanel != null && _mPanelWriter!=null)
            {

                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.NotificationProcessToEnqueToPanelController -1A  PANELID = {panelId} - USERS = {users.Count}");

                foreach (Itv2IntrusionUsers itv2User in users)
                {
                    
                    var result = ClientServerConnection.Instance.FindObject(typeof(Personnel), "GUID = ?", new object[1]
                    {
                        itv2User.PersonnelGUID
                    }) as Personnel;
                    if (result != null)
                    {
                        bool personnelIsDisabled = result.Disabled;
                        _mPanelWriter.UpdateUsersForAssociatedPersonnel(result, itv2User, personnelIsDisabled);
                        // The status checked here is the one read before the loop, so a panel that
                        // comes online mid-loop is still treated as offline for the remaining
                        // rows.
                        if (Itv2IntrusionPanel == null || Itv2IntrusionPanel.OnlineStatus != OnlineStatusEnum.Online)
                        {
                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: NotificationProcessToEnqueToPanelController:   Panel Not Online : Panel-{users[0].DeviceID}- with userIndex-{users[0].UserIndex} ");
                            continue;
                        }
                        // Each of the three writes gets the full index and row lists, not just
                        // this row, so with three found users the whole set is written three
                        // times. The order is codes, then partitions, then attributes, with pauses
                        // of 80, 160 and 80 ms, about 320 ms per user, all while the static lock
                        // is held.
                        SetUserCodesBatchToPanel(panelId, userIndex, users, personnelIsDisabled);
                        Thread.Sleep(80);
                        SetUserPartitionBatchToPanel(panelId, userIndex, users);
                        Thread.Sleep(160);
                        SetUserAttributesBatchToPanel(panelId, userIndex, users);
                        Thread.Sleep(80);
                       
                    }
                
                }
            }
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.NotificationProcessToEnqueToPanelController: Exit");
        }

        /// <summary>
        /// Writes partition-to-user mappings for the panel, using the cached profile of the first
        /// row and the first index, while the writer receives the whole row list. Any exception,
        /// including a null panel reaching ObjectID, is caught and logged, so a failed partition
        /// write does not stop the attribute write that follows. Its exception and exit trace lines
        /// carry the SetUserAttributesBatchToPanel label.
        /// </summary>
        private static void SetUserPartitionBatchToPanel(int panelId, List<int> userIndex, List<Itv2IntrusionUsers> users)
        {
            try
            { ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.SetUserPartitionBatchToPanel Enter");
                if (users.Count > 0)
                {
                    Itv2IntrusionPanel Itv2IntrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                    Itv2PanelController itv2PanelController = Itv2ServerComponent.GetController(Itv2IntrusionPanel.ObjectID);
                    if (itv2PanelController != null)
                    {
                        ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserPartitionBatchToPanel : Panel controller is valid");
                        if (_mPanelWriter!=null)
                        {
                            // Marks the controller as written and in synchronization, and sets the
                            // stored panel status to Synchronizing before the write. The
                            // Synchronized status command at the end is sent even when the profile
                            // is missing and nothing was written.
                            itv2PanelController.WasConfigurationWriteDone = true;
                            itv2PanelController.CurrentOperation = OperationEnums.Synchronization;
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(Itv2IntrusionPanel.ObjectKey, PanelSynchronizeStatus.Synchronizing);
                            var itv2UserProfile = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(users[0].ObjectID);
                            if (itv2UserProfile != null && userIndex.Count>0)
                            {
                                _mPanelWriter.WritePartitionUserMappingForPartitionUpdatedUser(itv2UserProfile, userIndex[0], itv2PanelController, Itv2IntrusionPanel.AccessCode, users, IsSyncToPanel);
                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserPartitionBatchToPanel  : WriteUserAttributesBatchToPanel Completed");
                            }
                            else {

                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.SetUserPartitionBatchToPanel USERINDEXNULL -1A");
                            }
                            string[] statusType = {"SynchronizationStatus"};
                            object[] paramOfStatusType = {PanelSynchronizeStatus.Synchronized};
                            itv2PanelController.SendStatusCommand(Itv2IntrusionPanel, statusType, paramOfStatusType);
                            ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "UpdateEventActionBatchProcessor: SetUserPartitionBatchToPanel :  ITv2 USER_CREATION_ENQUE_COMPLETE-1A for USERPARTITION: Panel- {0}- with userIndex- {1}", Itv2IntrusionPanel.ObjectID, userIndex[0]));
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: UpdateEventActionBatchProcessor.SetUserAttributesBatchToPanel().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserAttributesBatchToPanel  Exit");
        }


        /// <summary>
        /// Sends access codes for all given rows to the panel or, when the person is disabled, the
        /// deleted-code variant for the same rows; the flag comes from the Personnel record read by
        /// the caller. Setup, the final Synchronized status send and the catch-and-log match the
        /// partition writer, so the partition and attribute writes still run after a failure here.
        /// </summary>
        private static void SetUserCodesBatchToPanel(int panelId, List<int> userIndex, List<Itv2IntrusionUsers> users,bool ispersonnelDisabled)
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.SetUserCodesToPanel Enter");
                if (users.Count > 0)
                {
                    Itv2IntrusionPanel Itv2IntrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                    Itv2PanelController itv2PanelController = Itv2ServerComponent.GetController(Itv2IntrusionPanel.ObjectID);
                    if (itv2PanelController != null)
                    {
                        ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserCodesToPanel : Panel controller is valid");
                        if (_mPanelWriter != null)
                        {
                            itv2PanelController.WasConfigurationWriteDone = true;
                            itv2PanelController.CurrentOperation = OperationEnums.Synchronization;
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(Itv2IntrusionPanel.ObjectKey, PanelSynchronizeStatus.Synchronizing);
                            var itv2UserProfile = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(users[0].ObjectID);
                            // The cached profile is not passed to either code writer, yet a
                            // missing profile still skips the code write entirely.
                            if (itv2UserProfile != null && userIndex.Count>0)
                            {
                                // For a disabled person, every index is sent through the
                                // deleted-code call. For an enabled person, the same indexes are
                                // sent again through the regular code call.
                                if (ispersonnelDisabled) 
                                {   
                                    _mPanelWriter.WriteDeletedUserAccessCodesBatchToSpecificPanel(panelId, userIndex, users);
                                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserCodesToPanel  : WriteDeletedUserAccessCodesBatchToSpecificPanel Completed");
                                }
                                else 
                                { 
                                    _mPanelWriter.WriteUserAccessCodesBatchToSpecificPanel(panelId, userIndex, users);
                                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserCodesToPanel  : WriteUserAccessCodesBatchToSpecificPanel Completed");
                                }
                            }
                            else {

                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.SetUserCodesToPanel USERINDEXNULL -1A");
                            }
                            string[] statusType = {"SynchronizationStatus"};
                            object[] paramOfStatusType = {PanelSynchronizeStatus.Synchronized};
                            itv2PanelController.SendStatusCommand(Itv2IntrusionPanel, statusType, paramOfStatusType);
                            ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "UpdateEventActionBatchProcessor: SetUserCodesToPanel :  ITv2 USER_CREATION_ENQUE_COMPLETE-1A for USERCODE: Panel- {0}- with userIndex- {1}", Itv2IntrusionPanel.ObjectID, userIndex[0]));
                        }
                    }
                   
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: UpdateEventActionBatchProcessor.SetUserCodesToPanel().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserCodesToPanel  Exit");
        }
        /// <summary>
        /// Writes user attributes through the writer, using the first row's profile and first index
        /// together with the full row list and the static sync flag. Setup, status sends and error
        /// handling match the other two panel writers.
        /// </summary>
        private static void SetUserAttributesBatchToPanel(int panelId, List<int> userIndex, List<Itv2IntrusionUsers> users)
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.SetUserAttributesBatchToPanel Enter");
                if (users.Count > 0)
                {
                    Itv2IntrusionPanel Itv2IntrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                    Itv2PanelController itv2PanelController = Itv2ServerComponent.GetController(Itv2IntrusionPanel.ObjectID);
                    if (itv2PanelController != null)
                    {
                        ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserAttributesBatchToPanel : Panel controller is valid");
                        if (_mPanelWriter != null)
                        {
                            itv2PanelController.WasConfigurationWriteDone = true;
                            itv2PanelController.CurrentOperation = OperationEnums.Synchronization;
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(Itv2IntrusionPanel.ObjectKey, PanelSynchronizeStatus.Synchronizing);
                            var itv2UserProfile = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(users[0].ObjectID);
                            if (itv2UserProfile != null && userIndex.Count>0)
                            {
                                _mPanelWriter.WriteUserAttributesBatchToPanel(itv2UserProfile, userIndex[0], itv2PanelController, Itv2IntrusionPanel.AccessCode, users, IsSyncToPanel);
                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserAttributesBatchToPanel  : WriteUserAttributesBatchToPanel Completed");
                            }
                            else
                            {

                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor.SetUserAttributesBatchToPanel USERINDEXNULL -1A");
                            }
                            string[] statusType = {"SynchronizationStatus"};
                            object[] paramOfStatusType = {PanelSynchronizeStatus.Synchronized};
                            itv2PanelController.SendStatusCommand(Itv2IntrusionPanel, statusType, paramOfStatusType);
                            ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "UpdateEventActionBatchProcessor: SetUserAttributesBatchToPanel :  ITv2 USER_CREATION_ENQUE_COMPLETE-1A for USERATTRIBUTES: Panel- {0}- with userIndex- {1}", Itv2IntrusionPanel.ObjectID, userIndex[0]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: UpdateEventActionBatchProcessor.SetUserAttributesBatchToPanel().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor: SetUserAttributesBatchToPanel  Exit");
        }
        

        /// <summary>
        /// Drains the whole queue under the static lock, then picks a chunk size. A count above the
        /// batch limit is split into full-size chunks, a count above half the limit (and above 2)
        /// into half-size chunks, and anything smaller goes as one chunk. Each chunk is followed by
        /// the process delay. With a limit of 50, 120 items give 50, 50 and 20; 30 items give 25
        /// and 5; 20 items go as one.
        /// </summary>
        protected override async Task ProcessQueue()
        {
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: ProcessBatchAsync Task Enter");
            try
            {
                if (!QueueCancellationTokenSource.IsCancellationRequested && Queue.Count > 0)
                {
               
                    var dequeuedItems = new List<T>();
                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: BEfore-1A : List count {Queue.Count} ");
                    // This is the lock NotifyForEachPanel holds during panel writes, so the drain
                    // waits for any running notification. The loop runs until the queue is empty,
                    // so items enqueued during the drain are taken as well.
                    Monitor.Enter(locks);
                    while (!QueueCancellationTokenSource.IsCancellationRequested && Queue.TryDequeue(out T obj))
                    {
                        if (QueueCancellationTokenSource.IsCancellationRequested)
                        {
                            break;
                        }
                        dequeuedItems.Add(obj);
                    }
                    Monitor.Exit(locks);
                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: AFTER DEQUE-1A : List count {dequeuedItems.Count} ");
                    if (dequeuedItems.Any())
                    {
                        ITV2ServerHelper.WriteTraceLog("UpdateEventActionBatchProcessor: ProcessQueue: BATCH =  " + dequeuedItems.Count + " OR ProcessQueue:RESIDUALUSERSYNC = " + _residualUserSync);
                        if (dequeuedItems.Count > _maxBatchSize)
                        {

                            List<List<T>> userParts = getBatchOfUserList(dequeuedItems, _maxBatchSize);
                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A : MAXBATCH PARTS {userParts.Count} ");
                            // Now we can process smaller chunks of users
                            foreach (var userList in userParts)
                            {
                                if (userList.Any())
                                {
                                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A MAXBATCH PART : List count {userList.Count} ");
                                    await ProcessBatchAsync(userList, QueueCancellationTokenSource.Token);

                                    await Task.Delay(_processDelay);
                                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor  ProcessQueue: ProcessQueue: PROCESSQUEUE-1A  MAXBATCH DELAY Completed");

                                }

                            }

                        }
                        else
                        {
                            if (dequeuedItems.Any())
                            {
                                // Integer division: a limit of 50 gives 25, and a limit of 5 gives
                                // 2.
                                int subBatchSize = _maxBatchSize / 2;
                                if (dequeuedItems.Count > 2 && dequeuedItems.Count > subBatchSize) 
                                {

                                    List<List<T>> userParts = getBatchOfUserList(dequeuedItems, subBatchSize);
                                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A : SUBBATCH PARTS {userParts.Count} ");
                                    // Now we can process smaller chunks of users
                                    foreach (var userList in userParts)
                                    {
                                        if (userList.Any())
                                        {
                                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A SUBBATCH PART : List count {userList.Count} ");
                                            await ProcessBatchAsync(userList, QueueCancellationTokenSource.Token);

                                            await Task.Delay(_processDelay);
                                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor  ProcessQueue: ProcessQueue: PROCESSQUEUE-1A  SUBBATCH DELAY Completed");

                                        }

                                    }
                                }
                                else { 
                                    ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A : List count SUBRANGE {dequeuedItems.Count}");
                                    await ProcessBatchAsync(dequeuedItems, QueueCancellationTokenSource.Token);

                                    await Task.Delay(_processDelay);
                                }
                                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor  ProcessQueue: ProcessQueue: PROCESSQUEUE-1A  TASK Completed");
                            }
                        }
                        // The flag is cleared only after a drain that found items.
                        if (_residualUserSync)
                        {
                            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor  ProcessQueue: ProcessBatchAsync_residualUserSync reset");
                            _residualUserSync = false;
                        }
                    }
                    else 
                    {
                        ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: NOEXECUTION-1A : List count {_list.Count} ");

                    }
                }
                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: ProcessBatchAsync Task Exit");
            }
            catch (OperationCanceledException ex)
            {
                ITV2ServerHelper.WriteTraceLog("UpdateEventActionBatchProcessor: ProcessQueue Exception: " + ex.Message);
            }
            ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor ProcessQueue: ProcessBatchAsync Task Exit");
        }

        /// <summary>
        /// Cuts the list into consecutive ranges of batchSize, plus a shorter final range for the
        /// remainder. GetRange returns new lists, so the parts are unaffected by later edits to the
        /// source. For example, 53 items with size 25 give 25, 25 and 3. The remainder is added
        /// only when at least one full range exists, which holds because both callers pass lists
        /// longer than batchSize.
        /// </summary>
        private List<List<T>> getBatchOfUserList(List<T>list, int batchSize) {
            int totalUsers = list.Count;
            // Calculate the number of parts to divide into
            int numberOfParts = totalUsers / batchSize;
            int remainingUsers = totalUsers % batchSize;
           
            List<List<T>> userParts = new List<List<T>>();
            int currentIndex = 0;
            for (int i = 0; i < numberOfParts; i++)
            {
                int currentPartSize = batchSize;
                userParts.Add(list.GetRange(currentIndex, currentPartSize));
                currentIndex += currentPartSize;
            }
            if (userParts.Any() && remainingUsers > 0 && currentIndex > 0)
            {
                userParts.Add(list.GetRange(currentIndex, remainingUsers));
            }
            return userParts;

        }
        /// <summary>
        /// Runs on each 5 s tick. It starts processing only when items are waiting and
        /// IsTaskCompleted returns true, so a tick during an active drain does nothing, and the
        /// items wait for a later tick or a full queue.
        /// </summary>
        private void timeSyncTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            if (Queue.Count > 0 && IsTaskCompleted())
            {
                ITV2ServerHelper.WriteTraceLog($"UpdateEventActionBatchProcessor : timeSyncTimer_Elapsed CREATUSERETIMER-1A" + Queue.Count);
               
                _residualUserSync = true;
                TryStartProcessLoop();
                
                   
            }

        }

        /// <summary>
        /// Adds the item and starts processing early once the queue holds at least the batch limit
        /// and IsTaskCompleted returns true. Otherwise the item waits for a timer tick. Stopping
        /// and restarting the timer around the start resets its 5 s countdown, so a tick does not
        /// follow right behind this start.
        /// </summary>
        public override void Enqueue(T item)
        {
            Queue.Enqueue(item);
            if (Queue.Count >= _maxBatchSize && IsTaskCompleted())
            {
                ITV2ServerHelper.WriteTraceLog("UpdateEventActionBatchProcessor: Enqueue CREATEUSERMAXBATCHSIZEENQUE-1A " + Queue.Count);
                if (residueUserSyncTimer != null)
                {
                    residueUserSyncTimer.Stop();
                }
                TryStartProcessLoop();
                _residualUserSync = false;
                if (residueUserSyncTimer != null)
                {
                    residueUserSyncTimer.Start();
                }
                    
            }
        }
    }
}
