using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using System.Diagnostics;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor
{
    /// <summary>
    /// One dispatcher thread. It sleeps until signalled, then scans every queue of its processors
    /// and starts the head command of each ready queue.
    /// </summary>
    internal class TaskManager
    {
        #region Private Properties

        private static readonly object LockObject = new object();

        private readonly List<QueueProcessor> _queueProcessors;
        private readonly ManualResetEvent[] _queueProcessorSignals;
        private readonly Thread _taskManagerThread;
        #endregion

        #region Constructors
        internal TaskManager()
        {
            _queueProcessors = new List<QueueProcessor>();
            //0 = assigningReset 1 = done object
            _queueProcessorSignals = new ManualResetEvent[2];
            _queueProcessorSignals[0] = new ManualResetEvent(false);
            _queueProcessorSignals[1] = new ManualResetEvent(false);
            // Execute reads the list and the signals, so the thread must start only after they
            // exist.
            _taskManagerThread = new Thread(Execute); //always put the task manager thread AFTER everything else is done in constructor
            _taskManagerThread.Start();
        }
        #endregion

        #region Internal Properties

        internal int Count
        {
            get
            {
                lock (LockObject)
                {
                    return _queueProcessors.Count;
                }
            }
        }

        #endregion

        #region Internal Methods

        internal void AssignQueueProcessor(QueueProcessor processor)
        {
            processor.SignalToProcess += ProcessorOnTaskAdded;
            //lock'ing below so that Task Manager execute function should not be in middle of looping all queues at the same time while we are adding an processor so that while loop doesnt crash when it doesnt find that processor while iterating all processors. but locking here should not be expensive as 90% of time that function above is in while loop
            lock (LockObject)
            {
                _queueProcessors.Add(processor);
            }
        }

        internal void StopTaskManager()
        {
            _queueProcessorSignals[1].Set();
        }

        #endregion

        #region Private Methods

        private void ProcessorOnTaskAdded(object sender, EventArgs eventArgs)
        {
            _queueProcessorSignals[0].Set();
        }

        private void Execute()
        {
            while (true)
            {
                try
                {
                    WaitHandle[] handles = _queueProcessorSignals;
                    // Stop wins only when it is the lowest signalled handle; with both set,
                    // WaitAny returns 0 and one more scan runs before stopping.
                    if (WaitHandle.WaitAny(handles) == 1)
                    {
                        break;
                    }
                    // Reset before scanning, so a signal raised during the scan is kept and causes
                    // another pass.
                    _queueProcessorSignals[0].Reset();
                    try
                    {
                        // This loop reads the list without LockObject, while AssignQueueProcessor
                        // adds to it under the lock.
                        if (_queueProcessors.Count > 0)
                        {
                            for (int i = 0; i < _queueProcessors.Count; i++)
                            {
                                var queueProcessor = _queueProcessors[i];
                                var queues = queueProcessor.Queues; //returns .ToList() of the queues so its never null
                                for (int ids = 0; ids < queues.Count; ids++)
                                {
                                    try
                                    {
                                        int qId = queues[ids];
                                        Queue queue = queueProcessor.GetQueue(qId);
                                        if (queue != null && (queue.IsReadyToProcess || queue.RetryTokenSource == null) && queue.Count > 0)//retry token source null condition just for ROI issue for now
                                        {
                                            var command = queue.Peek();
                                            if (command != null)
                                            {
                                                // A fresh token for each dispatch, so cancelling one
                                                // command's retry never affects the next.
                                                queue.RetryTokenSource = new CancellationTokenSource();
                                                // Each dispatch consumes one retry. Example:
                                                // RetryCount 2 gives two timed runs with retry
                                                // continuations; on the third run no delay is
                                                // scheduled, so Retry never fires and
                                                // OperationFailed is not raised from here.
                                                if (command.RetryCount > 0)
                                                {
                                                    command.RetryCount -= 1;
                                                    // Passing the token to ContinueWith as well means
                                                    // cancellation skips Retry entirely rather than
                                                    // running it with a cancelled task.
                                                    Task.Delay(command.Timeout, queue.RetryTokenSource.Token).ContinueWith(queueProcessor.Retry, qId, queue.RetryTokenSource.Token);
                                                }
                                                queue.IsReadyToProcess = false; //set it to false before scheduling the processing below. Because scheduling processing may happen at a later time & if this flag is set to true at that time, it will mean this queue is ready to process again when it's not in reality.
                                                //only when this command is completed (via the command processing completed event handler in the queueprocessing library) will we set iscommandprocesisng to false
                                                Task.Factory.StartNew(() => queueProcessor.Process(qId), CancellationToken.None, TaskCreationOptions.None, ThreadManager.Instance.TaskSchedulerHighPriority);
                                            }
                                            else
                                            {
                                                // Head vanished between the count check and Peek;
                                                // resuming dequeues and signals a rescan.
                                                queueProcessor.ResumeNextInQueue(qId);
                                            }

                                        }
                                    }
                                    catch (ObjectDisposedException exception)
                                    {
                                        EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Task Manager Execute ObjectDisposedException: {0}", exception), EventLogEntryType.Error);
                                    }
                                    catch (Exception exception)
                                    {
                                        EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Task Manager Execute Exception: {0}", exception), EventLogEntryType.Error);
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception exception)
                    {
                        EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Task Manager Execute 1: {0}", exception), EventLogEntryType.Error);
                        EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
                    }

                }
                catch (Exception exception)
                {
                    EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Task Manager Execute 2 : {0}", exception), EventLogEntryType.Error);
                    EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
                }
            }
        }

        #endregion
    }
}
