/*
 * Maps integer queue ids to Queue instances and moves each one through a cycle of running the head
 * command and then advancing. Enqueue creates a queue on first use, hooks the command's completion
 * event and raises SignalToProcess to wake the task manager chosen in the constructor; that
 * manager later calls Process, which runs the head. A completion that needs no response, or an
 * explicit ResumeNextInQueue, removes the head, cancels its retry timer, marks the queue ready and
 * signals again. Retry runs when the timeout delay elapses and either reports OperationFailed or
 * re-arms the queue for another attempt.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.RetryManagerLibrary;

namespace BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor
{
    public class QueueProcessor : IQueueProcessor
    {
        #region Public Delegate

        /// <summary>
        /// The assigned TaskManager subscribes to this; raising it sets that manager's wake-up
        /// event.
        /// </summary>
        public event EventHandler SignalToProcess;

        #endregion

        #region Public Properties
        public TimeOutWatcher TimeOutWatcher { get; set; }

        #endregion


        /// <summary>
        /// Keyed by queue id; entries are added on the first Enqueue and never removed here, so
        /// DiscardQueue leaves an empty queue in place.
        /// </summary>
        private readonly ConcurrentDictionary<int, Queue> _commandDictionary;
        /// <summary>
        /// Serializes ResetQueueFlag calls across all queues of this processor.
        /// </summary>
        private readonly object resetLock = new object();

        #region Constructors

        public QueueProcessor()
        {
            _commandDictionary = new ConcurrentDictionary<int, Queue>();
            // The dictionary has to exist before this call, because once the processor is added,
            // the manager's loop can enumerate Queues after a wake-up from any processor.
            ThreadManager.Instance.AssignProcessorToTaskManager(this);
        }

        #endregion

        #region Internal Properties

        internal bool HasTasks
        {
            // False when no queue exists; otherwise true if any queue holds a command, counting a
            // head that is still running.
            get { return _commandDictionary == null || _commandDictionary.Count <= 0 ? false : _commandDictionary.Values.Any(q => q.Count > 0); }
        }

        internal int TaskCount
        {
            // Sums commands across all queues, including running heads.
            get { return _commandDictionary.Values.Select(queue => queue.Count).Sum(); }
        }



        public IList<int> Queues
        {
            // A copied list of ids, so the task manager can iterate it while other threads add
            // queues.
            get { return _commandDictionary.Keys.ToList(); }
        }

        #endregion

        #region Internal Methods

        public Queue GetQueue(int queueName)
        {
            Queue queue = null;
            try
            {
                // TryGetValue fails only when the key is absent, so the ContainsKey check ends the
                // loop and null is returned for an unknown id.
                while (!_commandDictionary.TryGetValue(queueName, out queue))
                {
                    if (!_commandDictionary.ContainsKey(queueName))
                    {
                        break;
                    }
                }

            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("GetQueue : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }
            return queue;
        }

        public void Process(int queueName)
        {
            try
            {
                var queue = GetQueue(queueName);
                // The task manager marks the queue not ready before calling this; if the queue was
                // empty, resetting the flag keeps it from staying blocked.
                if (queue != null && queue.Process() == false)
                {
                    ResetQueueFlag(queue);
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Process : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// When isDequeue is true, removes the head and cancels its retry timer; in every case it
        /// then marks the queue ready and raises SignalToProcess. Without the dequeue, the same
        /// head is re-armed and the task manager starts it again.
        /// </summary>
        private void ResetQueueFlag(Queue queue, bool isDequeue=false)
        {
            lock(resetLock)//to prevent a race condition scenario where ch 9 ret events are coming in very quick sucession and this reset function was being called too close to each other
            {
                try
                {
                    if (isDequeue)
                    {
                        queue.Dequeue();
                        if (queue.RetryTokenSource != null)
                        {
                            // The Retry continuation was scheduled with this same token, so
                            // cancelling stops both the delay and the continuation.
                            queue.RetryTokenSource.Cancel();
                            queue.RetryTokenSource.Dispose();
                            queue.RetryTokenSource = null;
                        }
			        }
                }
                catch (Exception exception)
                {
                    EventLog.WriteEntry(ThreadManager.EventSource, String.Format("ResetQueueFlag : {0}", exception), EventLogEntryType.Error);
                    EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
                }
                finally
                {
                    // This sits in finally so that a failed dequeue cannot leave the queue stuck
                    // as not ready.
                    queue.IsReadyToProcess = true;
                    try
                    {
                        if (SignalToProcess != null)
                        {
                            SignalToProcess(this, EventArgs.Empty);
                        }
                    }
                    catch(Exception exception)
                    {
                        EventLog.WriteEntry(ThreadManager.EventSource, String.Format("ResetQueueFlag : {0}", exception), EventLogEntryType.Error);
                        EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
                    }
                }
            }


        }
        /// <summary>
        /// Re-arms the head without removing it, so the task manager runs it again.
        /// </summary>
        public void ResetQueueFlag(int queueIdentifier)
        {
            var queue = GetQueue(queueIdentifier);
            if (queue != null)
            {
                ResetQueueFlag(queue);//here false to not dequeue as this method called only when command fully processed
            }
        }
        #endregion

        #region Public Methods

        public void Enqueue(int queueName, ICommand command)
        {
            try
            {
                // Callers can race to create the same id; TryAdd fails only when another thread
                // added the id first, and then ContainsKey ends the loop and the losing Queue
                // instance is discarded.
                if (!_commandDictionary.ContainsKey(queueName))
                {
                    while (!_commandDictionary.TryAdd(queueName, new Queue() { Identifier = queueName}))
                    {
                        if (_commandDictionary.ContainsKey(queueName))
                        {
                            break;
                        }
                    }
                }

                // The queue is looked up again because the stored instance may be another
                // thread's, not the one built above.
                var queue = GetQueue(queueName);

                if (queue != null)
                {
                    // Subscribed per enqueue; removed first so a command instance enqueued again
                    // raises completion into this handler only once.
                    command.ProcessingCompleted -= CommandProcessingCompleted;
                    command.ProcessingCompleted += CommandProcessingCompleted;
                    queue.Enqueue(command);

                    if (SignalToProcess != null)
                    {
                        // Wakes the task manager, which starts the head only if the queue is
                        // ready, so enqueueing behind a running command does not start anything
                        // early.
                        SignalToProcess(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Enqueue : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Used when the head has finished: it removes the head, cancels its retry timer and lets
        /// the next command run.
        /// </summary>
        public void ResumeNextInQueue(int queueIdentifier)
        {
            try
            {
                var queue = GetQueue(queueIdentifier);
                if (queue != null)
                {
                    ResetQueueFlag(queue, true);//dequeue will happen in this method as when a command is fully processed within the timeout, only then we want to dequeue the command
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("ResumeNextInQueue : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }
        }

        #endregion

        #region Private Methods

        private void CommandProcessingCompleted(object sender, CommandEventArguments e)
        {
            try
            {
                // A command that awaits a response keeps the queue blocked until ResumeNextInQueue
                // is called or the retry delay fires.
                if (!e.IsResponseNeeded)
                {
                    ResumeNextInQueue(e.QueueIdentifier);
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("CommandProcessingCompleted : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Continuation of the task manager's delay, with data holding the queue id. Example: a
        /// head enqueued with RetryCount 2 starts with 1 left; when the delay fires, this resets
        /// the queue; it restarts with 0 left; on the next delay, this reports OperationFailed.
        /// </summary>
        public void Retry(Task t, object data)
        {
            try
            {
                var queue = this.GetQueue((int)data);
                if (queue != null)
                {

                    var command = queue.Peek();

                    // RetryCount is what remains after the task manager's decrement, so 0 means
                    // the last attempt has run out of time; a null head, from an emptied queue,
                    // goes to the reset branch.
                    if (command != null && command.RetryCount <= 0)
                    {
                        //start timeout here
                        Timedout(queue, command);
                    }
                    else
                    {
                        ResetQueueFlag(queue);
                    }
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Retry : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }
        }

        private void Timedout(Queue queue, ICommand command)
        {
            try
            {
                // If the queue is already marked ready, no failure is reported; the failed command
                // is passed as the event's sender.
                if (queue != null && queue.IsReadyToProcess == false)
                {
                    if (OperationFailed != null)
                    {
                        OperationFailed(command, EventArgs.Empty);
                    }
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Timeout : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }
        }

        #endregion

        #region IQueueProcessor Members

        /// <summary>
        /// Cancels the head's retry timer and empties the queue, but leaves the ready flag as it
        /// is; the next Enqueue into the now-empty queue sets the flag to ready again.
        /// </summary>
        public void DiscardQueue(int queueIdentifier)
        {
            try
            {
                var queue = GetQueue(queueIdentifier);
                if (queue != null)
                {
                    if (queue.RetryTokenSource != null)
                    {
                        queue.RetryTokenSource.Cancel();
                    }
                    queue.DequeueAll();
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("DiscardQueue : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);
            }

        }

        #endregion

        #region Public Event handler

        /// <summary>
        /// Raised with the failed command as sender and empty arguments.
        /// </summary>
        public event EventHandler OperationFailed;

        #endregion

        /// <summary>
        /// Returns the number of commands in queue q, or -1 when no queue has that id.
        /// </summary>
        public int QueueCommandCount(int q)
        {
            try
            {
                Queue queue;
                _commandDictionary.TryGetValue(q, out queue);
                if (queue != null)
                {
                    return queue.Count;
                }
            }
            catch (Exception)
            {

            }
            return -1;
        }
    }
}
