/*
 * Holds one FIFO of commands plus the flags the task manager uses to run them one at a time. A
 * command stays at the head while it runs: Process peeks at it and runs it without removing it,
 * and Dequeue removes it only once it has finished. IsReadyToProcess and RetryTokenSource are read
 * and written both from the task manager thread and from processor callbacks, so each has its own
 * lock. Enqueue marks an empty queue as ready so that the task manager picks up its first command.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using System.Globalization;
namespace BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor
{
    public class Queue
    {
        #region Private Properties

        private ConcurrentQueue<ICommand> _commandQueue;
        /// <summary>
        /// False while the head command is running; the task manager only starts a command when
        /// this is true or when no retry token exists.
        /// </summary>
        private bool _isReadyToProcess;
        /// <summary>
        /// Cancels the pending retry delay for the head command; a new one is created for each
        /// start, and it is cancelled when the head is dequeued or the queue is discarded.
        /// </summary>
        private CancellationTokenSource _retryTokenSource;
        private readonly object readyToProcessLock = new object();
        private readonly object retryTokenLock = new object();
        private readonly object enqueueLock = new object();//this prevents dequeue before queue is ready to process, if listener by that time was not ready and got instance of queue having zero items
        #endregion

        #region Public Properties

        public bool IsReadyToProcess
        {
            get
            {
                lock (readyToProcessLock)
                {
                    return _isReadyToProcess;
                }
            }
            set
            {
                lock (readyToProcessLock)
                {
                    _isReadyToProcess = value;
                }
            }
        }

        //for use by concurrent queue processor only and not for users
        public int Identifier
        {
            get;
            internal set;
        }

        public CancellationTokenSource RetryTokenSource
        {
            get
            {
                lock (retryTokenLock)
                {
                    return _retryTokenSource;
                }
            }
            set
            {
                lock (retryTokenLock)
                {
                    _retryTokenSource = value;
                }
            }
        }


        #endregion

        #region Constructors
        public Queue()
        {
            _commandQueue = new ConcurrentQueue<ICommand>();
        }
        #endregion

        #region Public Methods
        public void Enqueue(ICommand command)
        {
            lock (enqueueLock)
            {
                // Only the step from empty to non-empty sets the flag; adding behind a running
                // command leaves the flag false, so a second command does not start while the
                // first is still at the head.
                if(this.Count==0)
                {
                    this.IsReadyToProcess = true; //needed for cases where network was disconnected and then reconnected which then created this new queue. so make sure to set the flasg true so that this queue gets picked up for processing by Task Manager
                }
            }
            _commandQueue.Enqueue(command);
        }

        public ICommand Peek()
        {
            ICommand current = null;
            // TryPeek on a ConcurrentQueue fails only when the queue is empty, so the Count check
            // ends the loop and null is returned in that case.
            while (!_commandQueue.TryPeek(out current))
            {
                if (_commandQueue.Count <= 0)
                {
                    break;
                }
            }
            return current;
        }
        /// <summary>
        /// Runs the head command in place and returns true; returns false for an empty queue so the
        /// caller can reset the ready flag.
        /// </summary>
        public bool Process()
        {
            if (Count > 0)
            {
                var nextCommand = Peek();

                if (nextCommand != null)
                {
                    nextCommand.Process();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the head after it has finished; on an empty queue the loop exits without
        /// removing anything.
        /// </summary>
        public void Dequeue()
        {
            try
            {
                ICommand current = null;
                while (!_commandQueue.TryDequeue(out current))
                {
                    if (_commandQueue.IsEmpty)
                    {
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                EventLog.WriteEntry(ThreadManager.EventSource, String.Format("Queue.Dequeue : {0}", exception), EventLogEntryType.Error);
                EventLog.WriteEntry(ThreadManager.EventSource, exception.StackTrace.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Error);

            }
        }

        /// <summary>
        /// Empties the queue even if its head is still running; DiscardQueue uses this.
        /// </summary>
        public void DequeueAll()
        {
            while (!_commandQueue.IsEmpty)
            {
                ICommand current = null;
                _commandQueue.TryDequeue(out current);
            }
        }

        public int Count
        {
            // A snapshot that can change right after it is read; a running head is included in it.
            get { return _commandQueue.Count; }
        }
        #endregion
    }
}
