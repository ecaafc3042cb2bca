/*
 * Queues items and, once enough arrive or a timer fires, drains the queue, cuts the items into
 * batches, groups each batch by panel device and writes each run of consecutive user indexes to an
 * online panel through the shared panel writer. Enqueue and the timer both start the base
 * processing loop, but only when the base reports its task completed. ProcessQueue drains and
 * batches the items and hands each batch to ProcessBatchAsync. That runs NotifyForEachPanel for
 * one panel at a time, which calls NotificationProcessToEnqueToPanelController and then
 * SetUserCodesBatchToPanel for each run. The static lock, writer and sync flag exist once per
 * closed type T, so each T has its own singleton, with a 500 ms gap between batches and a list
 * size of 50 given to the base.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations
{
    /// <summary>
    /// DefaultEventActionBatchProcessor
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DefaultEventActionBatchProcessor<T> : BatchProcessorBase<T> where T : new()
    {
        /// <summary>
        /// Held while ProcessQueue drains the queue and for the whole of a panel's work in
        /// NotifyForEachPanel, including its per-run sleeps. A drain therefore waits until the
        /// current panel's runs have been written.
        /// </summary>
        private static readonly object locks = new object();
        /// <summary>
        /// The same writer serves the enqueue step and SetUserCodesBatchToPanel. The constructor
        /// reassigns it to the writer it is given, which for the singleton is this same instance.
        /// </summary>
        private static Itv2PanelWriteHelper _mPanelWriter = new Itv2PanelWriteHelper();
        private readonly TimeSpan _processDelay;
        private bool _residualUserSync;
        /// <summary>
        /// Backing field for isSyncToPanel, shared by every instance of the same T. The constructor
        /// resets it to false, and nothing in this class reads it.
        /// </summary>
        private static bool IsSyncToPanel = false;
        /// <summary>
        /// The singleton is built on first access to Instance. Lazy's default thread-safe mode
        /// means the constructor, and so the timer setup, runs at most once per T.
        /// </summary>
        private static readonly Lazy<DefaultEventActionBatchProcessor<T>> lazyInstance
            = new Lazy<DefaultEventActionBatchProcessor<T>>(
                () => new DefaultEventActionBatchProcessor<T>(TimeSpan.FromMilliseconds(500), 50, _mPanelWriter));

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static DefaultEventActionBatchProcessor<T> Instance
        {
            // The first read creates the processor and starts its residual timer.
            get { return lazyInstance.Value; }
        }

        /// <summary>
        /// Fires on a thread-pool thread every _batchCountTimer milliseconds. It lets items that
        /// never reach the batch threshold in Enqueue still get processed.
        /// </summary>
        private System.Timers.Timer residueUserSyncTimer;

        /// <summary>
        /// Interval in milliseconds for the residual timer. Only the constructor reads it, so
        /// changing it afterwards does not affect the running timer.
        /// </summary>
        private int _batchCountTimer = 5000;
        private List<T> _list;
        private const int ImportUserBatchCount = 50;

        /// <summary>
        /// Private, so the only way to get an instance is through lazyInstance and Instance.
        /// </summary>
        private DefaultEventActionBatchProcessor(
            TimeSpan processDelay,
            int maxListSize,
            Itv2PanelWriteHelper PanelWriter)
            : base(maxListSize)
        {
            _processDelay = processDelay;
            _mPanelWriter = PanelWriter;
            _residualUserSync = false;
            isSyncToPanel = false;
            // AutoReset keeps the timer firing every interval until it is stopped. Because it is
            // enabled here, the first residual check comes one interval, 5000 ms, after the
            // singleton is created.
            residueUserSyncTimer = new System.Timers.Timer(_batchCountTimer) { AutoReset = true, Enabled = true };
            residueUserSyncTimer.Elapsed += new ElapsedEventHandler(timeSyncTimer_Elapsed);
            residueUserSyncTimer.Start();
            _list = new List<T>();
            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor: CONSTRUCTOR-1A");
        }

        /// <summary>
        /// Gets/Sets flag to signify Sync is/not in progress.
        /// </summary>
        public bool isSyncToPanel
        {
            // Both accessors go to the static field, so a value set through one instance is seen
            // by every instance of the same T.
            get { return IsSyncToPanel; }
            set { IsSyncToPanel = value; }
        }

        /// <summary>
        /// Processes the batch asynchronous.
        /// </summary>
        /// <param name="Userslist">The list.</param>
        /// <param name="cancelToken">The cancel token.</param>
        /// <returns></returns>
        /// <exception cref="TaskCanceledException"></exception>
        protected override async Task ProcessBatchAsync(IList<T> Userslist, CancellationToken cancelToken)
        {
            // A null or empty batch skips all panel work and only logs the exit.
            if (Userslist != null && Userslist.Any())
            {
                ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor: : PROCESSBATCHASYNC-1A " + Userslist[0].ToString() + " - " + Userslist[Userslist.Count - 1].ToString() + "BATCH END");
                // Maps each DeviceID to its items in arrival order, while panelList records each
                // DeviceID once, in first-seen order, and drives the per-panel loop. Example:
                // items a, b, c for devices 7, 3, 7 give {7: [a, c], 3: [b]} and panelList [7, 3].
                var panelTouserList = new Dictionary<int, List<T>>();
                List<int> panelList = new List<int>();
                foreach (var user in Userslist)
                {
                    // DeviceID is read through DefaultITv2User, so this grouping requires every
                    // item to be of that type.
                    var objUser = user as DefaultITv2User;
                    if (!panelTouserList.ContainsKey(objUser.DeviceID))
                    {
                        var batchitemList = new List<T>();
                        panelTouserList.Add(objUser.DeviceID, batchitemList);
                        panelTouserList[objUser.DeviceID].Add(user);
                        panelList.Add(objUser.DeviceID);
                    }
                    else
                    {
                        panelTouserList[objUser.DeviceID].Add(user);
                    }
                }

                if (panelTouserList.Count > 0)
                {
                    if (panelList.Any())
                    {
                        foreach (var i in panelList)
                        {
                            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor ProcessBatchAsync: Panels availabele = " + i.ToString());
                        }
                    }
                    ITV2ServerHelper.WriteTraceLog(
                        string.Format("DefaultEventActionBatchProcessor ProcessBatchAsync: - count panelTouserList ={0}",
                        panelTouserList.Count.ToString()));
                }

                // Panels are handled one after another in the order they were first seen in the
                // batch.
                foreach (var panel in panelList)
                {
                    ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor: ProcessBatchAsync PANEL BEGIN -6A for panel =" + panel.ToString());
                    // Cancellation is checked before each panel, not within one.
                    // TaskCanceledException derives from OperationCanceledException, so
                    // ProcessQueue's catch logs it and the rest of the drained items go
                    // unprocessed.
                    if (cancelToken.IsCancellationRequested)
                    {
                        Trace.TraceInformation("DefaultEventActionBatchProcessor: Task cancellatiion Requested from User Interface");
                        throw new TaskCanceledException();
                    }

                    // Runs the panel's work on the thread pool and blocks on Wait until it
                    // finishes, so two panels are never worked on at the same time. An exception
                    // from NotifyForEachPanel would come out of Wait wrapped in an
                    // AggregateException and pass out of ProcessQueue.
                    var task = Task.Run(() => NotifyForEachPanel(panelTouserList, panel));
                    if (task != null)
                    {
                        task.Wait();
                    }
                    ITV2ServerHelper.WriteTraceLog(string.Format(
                        CultureInfo.InvariantCulture,
                        "DefaultEventActionBatchProcessor  ProcessBatchAsync :  ---- DEFAULTEVENT -1A Task added to enque for panel controller : Panel-{0} with Panellist count {1} DEFAULTEVENT_TASK_COMPLETED",
                        panel,
                        panelList.Count.ToString()));
                }
            }

            // Nothing before this awaits an incomplete task, so the whole method runs
            // synchronously on the caller's thread and returns an already completed task.
            await Task.CompletedTask;
            ITV2ServerHelper.WriteTraceLog(
           "DefaultEventActionBatchProcessor: ProcessBatchAsync DELAY-1A: Exit");
        }

        /// <summary>
        /// Notifies the specified panel.
        /// </summary>
        /// <param name="panelTouserList">The panel to user list.</param>
        /// <param name="panel">The panel id.</param>

        private static void NotifyForEachPanel(Dictionary<int, List<T>> panelTouserList, int panel)
        {
            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor.NotifyForEachPanel Enter");
            var userlist = new List<T>();
            // The shared static lock is held for the entire panel, including the sleeps after each
            // run. A concurrent drain in ProcessQueue waits until this panel is done.
            lock (DefaultEventActionBatchProcessor<T>.locks)
            {
                // A panel id that is not in the dictionary is skipped without a log entry;
                // ProcessBatchAsync only passes keys taken from the dictionary.
                if (panelTouserList.TryGetValue(panel, out userlist))
                {
                    if (userlist.Count > 0)
                    {
                        // OfType drops any item that is not a DefaultITv2User. Sorting by
                        // UserIndex puts consecutive indexes next to each other whatever order
                        // they arrived in.
                        var userlistExtracted = userlist.OfType<DefaultITv2User>().ToList();

                        var userlistOrder = userlistExtracted.OrderBy(w => w.UserIndex).ToList<DefaultITv2User>();

                        if (userlistOrder.Count > 0 || userlistExtracted.Count > 0)
                        {
                            ITV2ServerHelper.WriteTraceLog(
                                string.Format("DefaultEventActionBatchProcessor NotifyForEachPanel  - count userlistOrder ={0} AND count userlist ={1}", userlistOrder.Count.ToString(), userlistExtracted.Count.ToString()));
                        }
                        // userIndexId holds the last index placed in the current run, with 0
                        // meaning no run has started yet. userIndex and users grow together, so
                        // position n in one matches position n in the other.
                        int userIndexId = 0;
                        var userIndex = new List<int>();
                        var users = new List<DefaultITv2User>();
                        bool rebatched = false;
                        // Splits the sorted users into runs whose indexes rise by exactly one.
                        // Example: indexes 3, 4, 5, 9, 10, 12 give runs [3,4,5], [9,10] and [12].
                        // A repeated index such as 4, 4 also starts a new run, because the
                        // difference is 0.
                        foreach (var user in userlistOrder)
                        {
                            int uindex = user.UserIndex;
                            if (userIndexId == 0)
                            {
                                userIndexId = uindex;
                                userIndex.Add(uindex);
                                users.Add(user);
                            }
                            else
                            {
                                if ((uindex - userIndexId) == 1)
                                {
                                    userIndexId = uindex;
                                    userIndex.Add(uindex);
                                    users.Add(user);
                                }
                                else
                                {
                                    ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor: : USER CREATE BATCH RESET FOR PANEL = " + panel.ToString() + " = OLDUSERINDEX = " + userIndexId.ToString() + " - NEWUSERINDEX = " + uindex.ToString() + " BATCH RESET END");
                                    userIndexId = uindex;
                                    rebatched = true;
                                    ITV2ServerHelper.WriteTraceLog(string.Format("DefaultEventActionBatchProcessor: NotifyForEachPanel : - Reset requested ={0}", users.Count.ToString()));
                                }
                            }
                            // On a break the finished run is sent first; then both lists restart
                            // with the current user, which the else branch above did not add.
                            if (rebatched)
                            {
                                if (userIndex.Count > 0)
                                {
                                    NotificationProcessToEnqueToPanelController(panel, userIndex, users);
                                }
                                userIndex.Clear();
                                users.Clear();
                                users.Add(user);
                                userIndex.Add(uindex);
                                rebatched = false;
                            }
                        }

                        // Sends the last run, which the loop itself never flushes.
                        if (userIndex.Count > 0)
                        {
                            NotificationProcessToEnqueToPanelController(panel, userIndex, users);
                        }
                    }
                    else
                    {
                        ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor.NotifyForEachPanel  USERCOUNTZERO-1A");
                    }
                }
            }

            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor.NotifyForEachPanel  Exit");
        }

        /// <summary>
        /// Notifications the process to enque to panel controller.
        /// </summary>
        /// <param name="panelId">The panel.</param>
        /// <param name="userIndex">Index of the user.</param>
        /// <param name="users">The users.</param>
        private static void NotificationProcessToEnqueToPanelController(int panelId, List<int> userIndex, List<DefaultITv2User> users)
        {
            ITV2ServerHelper.WriteTraceLog(
                           "DefaultEventActionBatchProcessor.NotificationProcessToEnqueToPanelController  Enter");

            // Returns before any lookup when the run is empty, because users[0] is read next.
            if (users.Count() == 0)
            {
                ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor.NotificationProcessToEnqueToPanelController  USERCOUNTZERO-1A");
                return;
            }

            // Looks the panel up by the first user's DeviceID. Every user in a run shares that id,
            // since NotifyForEachPanel groups by DeviceID, and it equals panelId.
            var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(users[0].DeviceID);
            // A missing panel, or one that is not Online, drops the whole run with only a trace
            // entry; nothing puts these users back on the queue.
            if ((panel == null) || panel.OnlineStatus != OnlineStatusEnum.Online)
            {
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
            "DefaultEventActionBatchProcessor: NotificationProcessToEnqueToPanelController:   Panel Not Online : Panel-{0}- with userIndex-{1}", users[0].DeviceID, users[0].UserIndex));
                return;
            }

            // With no writer, nothing is written and no pause follows.
            if (_mPanelWriter != null)
            {
                ITV2ServerHelper.WriteTraceLog(string.Format("SyncToPanelActionBatchProcessor.NotificationProcessToEnqueToPanelController -1A  PANELID = {0} - USERS = {1}", panelId, users.Count));

                int mPanelNameResponseQueueTimeout = 40;

                if ((panel == null) || panel.OnlineStatus != OnlineStatusEnum.Online)
                {
                    ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                        "DefaultEventActionBatchProcessor: NotificationProcessToEnqueToPanelController:   Panel Not Online : Panel-{0}- with userIndex-{1} ", users[0].DeviceID, users[0].UserIndex));
                    return;
                }
                SetUserCodesBatchToPanel(panelId, userIndex, users);

                mPanelNameResponseQueueTimeout = 40;

                // Blocks for 40 ms per user after the write; for example, a run of 10 users pauses
                // 400 ms. The caller still holds the static lock, so later runs and queue drains
                // wait as well.
                Thread.Sleep((users.Count * mPanelNameResponseQueueTimeout));
            }

            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor.NotificationProcessToEnqueToPanelController: Exit");
        }

        private static void SetUserCodesBatchToPanel(int panelId, List<int> userIndex, List<DefaultITv2User> users)
        {
            // Every exception is caught, logged with its message to both the error and trace logs,
            // and swallowed. A failure on one run therefore does not stop later runs or panels.
            try
            {
                ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor.SetUserCodesToPanel Enter");

                if (users.Count > 0)
                {
                    // Looks the panel up again by panelId; if it is not found, reading ObjectID
                    // throws and control goes to the catch.
                    var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                    // A panel with no controller is skipped without any log entry.
                    var ctrl = Itv2ServerComponent.GetController(panel.ObjectID);
                    if (ctrl != null)
                    {
                        ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor: SetUserCodesToPanel : Panel controller is valid");

                        if (_mPanelWriter != null)
                        {
                            if (userIndex.Count > 0)
                            {
                                // Passes the run's indexes together with the matching users, in
                                // the same order, to the writer's batch method; what goes to the
                                // panel is decided there.
                                _mPanelWriter.WriteDeletedDefaultUserAccessCodesBatchToSpecificPanel(panelId, userIndex, users);
                                ITV2ServerHelper.WriteTraceLog(
                                    "DefaultEventActionBatchProcessor: SetUserCodesToPanel  : WriteUserAccessCodesBatchToSpecificPanel Completed");
                            }
                            else
                            {
                                ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor.SetUserCodesToPanel USERINDEXNULL -1A");
                            }

                            ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                                 "DefaultEventActionBatchProcessor: SetUserCodesToPanel :  ITv2 USER_SYNC_ENQUE_COMPLETE_DEFAULTUSER-1A for USERCODE: Panel- {0}- with userIndex- {1}", panel.ObjectID, userIndex[0]));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string message = string.Format(
                              CultureInfo.InvariantCulture,
                              "Exception: DefaultEventActionBatchProcessor.SetUserCodesToPanel().  Exception Details: {0}",
                              e.Message);

                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor: SetUserCodesToPanel  Exit");
        }

        /// <summary>
        /// Processes the queue, splitting the dequeued items into batches.
        /// </summary>
        /// <returns></returns>
        protected override async Task ProcessQueue()
        {
            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor ProcessQueue: ProcessBatchAsync Task Enter");
            try
            {
                // When cancellation has been requested or the queue is empty, nothing happens
                // apart from the trace entries.
                if (!QueueCancellationTokenSource.IsCancellationRequested && Queue.Count > 0)
                {
                    T item;
                    List<T> list = new List<T>();
                    ITV2ServerHelper.WriteTraceLog(string.Format(
                                "DefaultEventActionBatchProcessor ProcessQueue: BEfore-1A : List count {0} ", Queue.Count));
                    // Drains the queue into a local list under the static lock, taking items until
                    // TryDequeue fails. Items enqueued during the drain can be picked up too.
                    lock (DefaultEventActionBatchProcessor<T>.locks)
                    {
                        while (!QueueCancellationTokenSource.IsCancellationRequested && Queue.TryDequeue(out item))
                        {
                            // Exit out if cancellation requested.
                            if (QueueCancellationTokenSource.IsCancellationRequested)
                            {
                                break;
                            }

                            list.Add(item);
                        }
                    }
                    ITV2ServerHelper.WriteTraceLog(string.Format(
                               "DefaultEventActionBatchProcessor ProcessQueue: AFTER DEQUE-1A : List count {0} ", list.Count));
                    if (list.Any())
                    {
                        ITV2ServerHelper.WriteTraceLog(
                        "DefaultEventActionBatchProcessor: ProcessQueue: BATCH =  " +
                        list.Count.ToString() + " OR ProcessQueue:RESIDUALUSERSYNC = " + _residualUserSync);

                        // A list larger than _maxBatchSize is cut into chunks of that size,
                        // processed in order with _processDelay after each one. Example with a
                        // maximum of 50 and 120 items: chunks of 50, 50 and 20.
                        if (list.Count > _maxBatchSize)
                        {
                            var userListBatch = getBatchOfUserList(list, _maxBatchSize);

                            ITV2ServerHelper.WriteTraceLog(string.Format(
                              "DefaultEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A : MAXBATCH PARTS {0} ",
                              userListBatch.Count));

                            foreach (var batchItem in userListBatch)
                            {
                                if (batchItem.Any())
                                {
                                    ITV2ServerHelper.WriteTraceLog(string.Format(
                               "DefaultEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A MAXBATCH PART : List count {0} ", batchItem.Count));
                                    await ProcessBatchAsync(batchItem, QueueCancellationTokenSource.Token); // wait for complete for each batch
                                    await Task.Delay(_processDelay);
                                    ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor  ProcessQueue: ProcessQueue: PROCESSQUEUE-1A  MAXBATCH DELAY Completed");
                                }
                            }
                        }
                        else // queueCount less than maxBatchSize
                        {
                            if (list.Any())
                            {
                                // processing for lessr than max batch only
                                var subBatch = _maxBatchSize / 2;

                                // A list of at most _maxBatchSize items is cut into half-size
                                // chunks when it holds more than 2 items and more than half the
                                // maximum; otherwise it goes through whole. Example with a maximum
                                // of 50: 50 items give two chunks of 25, 30 items give 25 and 5,
                                // and 20 items form one batch.
                                if (list.Count > 2 && list.Count > subBatch)
                                {
                                    var userListBatch = getBatchOfUserList(list, subBatch);

                                    ITV2ServerHelper.WriteTraceLog(string.Format(
                                               "DefaultEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A : SUBBATCH PARTS {0} ",
                                               userListBatch.Count));

                                    foreach (var batchItem in userListBatch)
                                    {
                                        if (batchItem.Any())
                                        {
                                            ITV2ServerHelper.WriteTraceLog(string.Format(
                                       "DefaultEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A SUBBATCH PART : List count {0} ", batchItem.Count));
                                            await ProcessBatchAsync(batchItem, QueueCancellationTokenSource.Token); // wait for complete for each batch
                                            await Task.Delay(_processDelay);
                                            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor  ProcessQueue: ProcessQueue: PROCESSQUEUE-1A  SUBBATCH DELAY Completed");
                                        }
                                    }
                                }
                                else
                                {
                                    ITV2ServerHelper.WriteTraceLog(string.Format(
                              "DefaultEventActionBatchProcessor ProcessQueue: PROCESSQUEUE-1A : List count SUBRANGE {0}", list.Count));
                                    // The pause after this batch also delays when the method
                                    // returns, and so when the base can report completion again.
                                    await ProcessBatchAsync(list, QueueCancellationTokenSource.Token); // wait for complete for each batch
                                    await Task.Delay(_processDelay);
                                }

                                ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor  ProcessQueue: ProcessQueue: PROCESSQUEUE-1A  TASK Completed");
                            }
                        }

                        // Clears the residual mark set by the timer once the drained items have
                        // been handled; in this class the flag only feeds trace output.
                        if (_residualUserSync)
                        {
                            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor  ProcessQueue: ProcessBatchAsync_residualUserSync reset");
                            _residualUserSync = false; // reset the flag
                        }
                    }
                    else
                    {
                        ITV2ServerHelper.WriteTraceLog(string.Format(
                              "DefaultEventActionBatchProcessor ProcessQueue: NOEXECUTION-1A : List count {0} ", _list.Count));
                    }
                }

                ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor ProcessQueue: ProcessBatchAsync Task Exit");
            }
            catch (OperationCanceledException ex)
            {
                // Cancellation from ProcessBatchAsync ends up here. Any other exception leaves the
                // method.
                ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor: ProcessQueue Exception: " + ex.Message);
            }

            ITV2ServerHelper.WriteTraceLog("DefaultEventActionBatchProcessor ProcessQueue: ProcessBatchAsync Task Exit");
        }

        /// <summary>
        /// Gets the batch of user list for maximum batch size
        /// </summary>
        /// <param name="list"></param>
        /// <param name="batchSize"></param>
        /// <returns></returns>
        private List<List<T>> getBatchOfUserList(List<T> list, int batchSize)
        {
            // Number of full chunks of batchSize; integer division drops the leftover items, which
            // are handled below.
            var userBatchCount = list.Count / batchSize;
            // Despite its name, this is the size of the leftover chunk; for example, 120 items
            // with a batch size of 50 leave 20.
            var maximumBatchSize = list.Count % batchSize;
            var userBatchList = new List<List<T>>();

            var startIndex = 0;

            for (var u = 0; u < userBatchCount; u++)
            {
                var lastIndex = batchSize;
                userBatchList.Add(list.GetRange(startIndex, lastIndex));
                startIndex = startIndex + lastIndex;
            }

            // The leftover chunk is added only after at least one full chunk. Both callers pass
            // lists longer than batchSize, so every item ends up in some chunk.
            if (userBatchList.Any() && maximumBatchSize > 0 && startIndex > 0)
            {
                userBatchList.Add(list.GetRange(startIndex, maximumBatchSize));
            }

            return userBatchList;
        }

        /// <summary>
        /// Starts processing of items left in the queue when the timer elapses.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data.</param>
        private void timeSyncTimer_Elapsed(object source, ElapsedEventArgs e)
        {
            // Starts the loop only when items are waiting and the base reports its task completed.
            // A tick during an active run does nothing, and the items wait for a later tick or for
            // Enqueue.
            if (Queue.Count > 0 && IsTaskCompleted())
            {
                ITV2ServerHelper.WriteTraceLog(
                    "DefaultEventActionBatchProcessor : timeSyncTimer_Elapsed CREATUSERETIMER-1A" + Queue.Count.ToString());

                // Set before the start so that ProcessQueue's trace marks this drain as
                // timer-driven.
                _residualUserSync = true;
                TryStartProcessLoop();
            }
        }

        /// <summary>
        ///  to process user Sync of each item enqued to panel
        /// </summary>
        /// <param name="item">The item.</param>
        public override void Enqueue(T item)
        {
            // Every item is queued. The loop starts here only once the queue reaches _maxBatchSize
            // and the base reports completion; otherwise the residual timer picks the items up
            // within its interval.
            Queue.Enqueue(item);
            if (Queue.Count >= _maxBatchSize && IsTaskCompleted())
            {
                ITV2ServerHelper.WriteTraceLog(
                   "DefaultEventActionBatchProcessor: Enqueue CREATEUSERMAXBATCHSIZEENQUE-1A " + Queue.Count.ToString());
                // The timer is stopped around the start and restarted afterwards. Start begins a
                // new interval, so the next residual tick comes a full interval after this
                // size-triggered start.
                if (residueUserSyncTimer != null)
                {
                    residueUserSyncTimer.Stop();
                }

                TryStartProcessLoop();
                // Clears the residual mark, because this start was triggered by size and not by
                // the timer.
                _residualUserSync = false;
                if (residueUserSyncTimer != null)
                {
                    residueUserSyncTimer.Start();
                }
            }
        }
    }
}
