using System.Linq;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.ThreadPool
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Common;

    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent;

    using ObjectKey = LanneDex.CrossFire.Common.Core.ObjectKey;
    using Thread = System.Threading.Thread;

    /// <summary>
    /// Thread used to manage multiple Galaxy Panel objects (based on factors like load on thread)
    /// </summary>
    public class WorkerThread
    {
        /// <summary>
        /// List of Galaxy Panel objects i.e. list of controllers managed by this thread.
        /// </summary>
        private ConcurrentDictionary<ObjectKey, bool> workers;

        /// <summary>
        /// Backing field for worker thread
        /// </summary>
        private Thread workerThread;

        /// <summary>
        /// The controllers added, for the time between a controller's construction (when it
        /// connects) and its entry in PanelControllersCollection.
        /// </summary>
        private readonly ConcurrentDictionary<ObjectKey, GalaxyPanelController> added = new ConcurrentDictionary<ObjectKey, GalaxyPanelController>();

        /// <summary>
        /// Gets the list of Galaxy Panel objects i.e. list of controllers managed by this thread.
        /// </summary>
        public ConcurrentDictionary<ObjectKey, bool> Workers
        {
            // The value is false when the controller is free to take its next queued command, and
            // true while a command is in flight.
            get
            {
                return this.workers;
            }
        }

        /// <summary>
        /// Gets the human readable name of the thread
        /// </summary>
        public string ThreadName
        {
            get { return "Thread" + this.workerThread.Name; }
        }       

        /// <summary>
        /// Index 0 is the signal that work is available, and index 1 is shutdown. WaitAny returns
        /// the lowest index that is signalled, so pending work is handled before shutdown when both
        /// are set.
        /// </summary>
        private readonly ManualResetEvent[] _whEvents = new ManualResetEvent[2];

        /// <summary>
        /// Initializes a new instance of the WorkerThread class
        /// </summary>
        /// <param name="name">Initial name of the thread</param>
        public WorkerThread(string name)
        {
            this.workers = new ConcurrentDictionary<ObjectKey, bool>();
            this._whEvents[0] = new ManualResetEvent(false);
            this._whEvents[1] = new ManualResetEvent(false);
            this.workerThread = new Thread(this.Execute);
            this.workerThread.Name = name;
            // The thread starts at once and blocks in WaitAny until a job or shutdown is
            // signalled.
            this.workerThread.Start();
        }

        /// <summary>
        /// Add a new worker to this thread 
        /// </summary>
        /// <param name="w">Galaxy panel controller worker</param>
        public void AddWorker(GalaxyPanelController w)
        {
            w.JobAdded += this.worker_JobAdded;
            w.ResetJob += w_ResetJob;
            w.SetJob += w_SetJob;
            lock (workers)
            {
                // A new worker starts as busy (true). It is not sent anything until ResetJob marks
                // it free.
                this.workers[w.PanelObjectKey]= true;
                this.added[w.PanelObjectKey] = w;
            }
        }

        private void w_SetJob(object sender, JobEventArgs e)
        {
            this.SetDownload(e.Worker);
        }

        private void w_ResetJob(object sender, JobEventArgs e)
        {
            this.ResetDownload(e.Worker);
        }
        /// <summary>
        /// Remove the given worker from this thread
        /// </summary>
        /// <param name="w">Galaxy panel controller worker</param>
        /// <returns>true if found and removed otherwise false</returns>
        public bool RemoveWorker(GalaxyPanelController w)
        {
            // The event handlers are unhooked only when this thread owns the worker, so calling
            // this on the wrong thread leaves other threads untouched.
            if (this.workers.ContainsKey(w.PanelObjectKey))
            {
                w.JobAdded -= this.worker_JobAdded;
                w.ResetJob -= w_ResetJob;
                w.SetJob -= w_SetJob;
                bool value;
                GalaxyPanelController removed;
                this.added.TryRemove(w.PanelObjectKey, out removed);
                return this.workers.TryRemove(w.PanelObjectKey, out value);
            }

            return false;
        }

        public void SetDownload(GalaxyPanelController w)
        {
            lock (workers)
            {
                workers[w.PanelObjectKey] = true;
            }
        }
        public void ResetDownload(GalaxyPanelController w)
        {
            lock (workers)
            {
              workers[w.PanelObjectKey]= false;
             // Marking the worker free wakes the loop so it can send that panel's next command.
             _whEvents[0].Set();
            }

        }

        /// <summary>
        /// Signals this thread to stop processing.
        /// </summary>
        public void Shutdown()
        {
            _whEvents[1].Set();
        }

        public void Execute()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        var value = WaitHandle.WaitAny(_whEvents);
                        if (value == 1)
                            break;

                        // The event is reset before the free workers are read. A signal that comes
                        // in during the scan is therefore kept for the next pass and not lost.
                        _whEvents[0].Reset();
                        try
                        {
                            KeyValuePair<ObjectKey, bool>[] notbusyworkers;
                            lock (workers)
                            {
                                notbusyworkers = workers.Where(
                                                kvp => kvp.Value == false).ToArray();
                            }
                            if (notbusyworkers != null)
                            {
                                foreach (var panelObjectKey in notbusyworkers)
                                {
                                    GalaxyPanelController controller;
                                    // A controller not yet in the collection (still being set up)
                                    // is the one added; one removed with RemoveWorker is in neither.
                                    GalaxyServerComponent.PanelControllersCollection.TryGetValue(panelObjectKey.Key,out controller);
                                    if (controller == null)
                                    {
                                        added.TryGetValue(panelObjectKey.Key, out controller);
                                    }
                                    if (controller != null)
                                    {
                                        FunctionInfo message;
                                        // At most one command is taken per free worker on each
                                        // pass, so each panel has a single command in flight.
                                        if (controller.TransactionQueue.TryDequeue(out message))
                                        {
                                            if (message != null)
                                            {
                                                GalaxyServerHelper.WriteTraceLog(string.Format("SendMessage Message : {0}",message.ProtocolMessage));
                                                // The worker is marked busy before the send is
                                                // scheduled, so the next pass does not dequeue a
                                                // second command for the same panel.
                                                SetDownload(controller);
                                                // Sending runs on the high-priority scheduler so
                                                // this loop does not block on panel I/O.
                                                Task.Factory.StartNew(() =>
                                                {
                                                    controller.SendMessage(new GalaxyMessage()
                                                    {
                                                        Parameter= message.Parameter,
                                                        ProtocolMessage=message.ProtocolMessage,
                                                        Command=message.Command
                                                    });
                                                }
                                                        , CancellationToken.None, TaskCreationOptions.None,
                                                        ServerComponentKnownObjects.Instance.TaskSchedulerHighPriority);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Handles the job added on a worker.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void worker_JobAdded(object sender, JobEventArgs e)
        {
            // Only wakes the loop. A job on a busy worker waits until that worker is reset to
            // free.
            _whEvents[0].Set();
        }
    }
}
