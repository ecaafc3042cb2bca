/*
 * Base for queue consumers. Derived classes fill the protected Queue, then call
 * TryStartProcessLoop. That method starts ProcessQueue on the thread pool only when cancellation
 * is not requested, the previous task has finished, and the queue is non-empty. The lock makes
 * this check-and-start atomic, so at most one such task runs at a time. Dispose cancels the shared
 * token source, after which no new loop starts. A running loop stops only if it watches
 * QueueCancellationTokenSource itself.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Abstract class used for implementing a queue consumer pattern.
    /// </summary>
    public abstract class BatchProcessorBase<T> : IDisposable
    {        
        #region Protected Fields

        /// <summary>
        /// Set by the derived class and not read in this class.
        /// </summary>
        protected readonly int _maxBatchSize;
        #endregion

        #region Private Fields

        private readonly ConcurrentQueue<T> _queue;
        private readonly CancellationTokenSource _cancelSource;
        private readonly object _queueTaskLock;
        private Task _queueTask;
        private bool _isDisposed = false;
        #endregion

        #region Constructors

        protected BatchProcessorBase(int maxBatchSize)
        {
            this._maxBatchSize = maxBatchSize;
            this._queue = new ConcurrentQueue<T>();
            this._cancelSource = new CancellationTokenSource();
            this._queueTaskLock = new object();
            // An already-completed task lets the first TryStartProcessLoop call pass the
            // IsCompleted check.
            this._queueTask = Task.FromResult<bool>(true);
        }

        #endregion

        #region Public / Protected Methods

        public abstract void Enqueue(T item);
        protected abstract Task ProcessBatchAsync(IList<T> list, CancellationToken cancelToken);
        protected abstract Task ProcessQueue();

        protected ConcurrentQueue<T> Queue
        {
            get
            {
                return _queue;
            }
        }

        protected CancellationTokenSource QueueCancellationTokenSource
        {
            get
            {
                return _cancelSource;
            }
        }

        /// <summary>
        /// Repeated calls return early. The token source is not disposed, and a running task is not
        /// awaited.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            //Signal cancellation
            _cancelSource.Cancel();
            _isDisposed = true;
            ITV2ServerHelper.WriteTraceLog("BatchProcessorBase DISPOSE-1A Exit");
        }

        protected void TryStartProcessLoop()
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog("BatchProcessorBase TryStartProcessLoop: Enter  ");
                lock (_queueTaskLock)
                {
                    if (_cancelSource.IsCancellationRequested)
                    {
                        //return if signal to cancel is detected
                        return;
                    }
                    if (!_queueTask.IsCompleted)
                    {
                        //return if queue is already being processed
                        ITV2ServerHelper.WriteTraceLog("BatchProcessorBase TryStartProcessLoop: TASKEXECUTEINPROGRESS-1A  ");
                        return;
                    }
                    if (_queue.Count == 0)
                    {
                        //return if the queue is empty
                        ITV2ServerHelper.WriteTraceLog("BatchProcessorBase TryStartProcessLoop: QUEUEEMPTY-1A  " + _queue.Count.ToString());
                        return;
                    }
                    //If the queue task is not running and the queue is not empty
                    ITV2ServerHelper.WriteTraceLog("BatchProcessorBase: BatchProcessorBase TRYPROCESSLOOP-1A  " + _queue.Count.ToString());
                    // Task.Run unwraps the Task returned by ProcessQueue, so _queueTask completes
                    // only when that async work ends. If the token is cancelled before start, the
                    // task is cancelled without running.
                    _queueTask = Task.Run(() => ProcessQueue(), _cancelSource.Token);                 
                }
            }
            catch (Exception)
            {
                // Exceptions here are swallowed; only a trace line is written.
                ITV2ServerHelper.WriteTraceLog("BatchProcessorBase TryStartProcessLoop: Exit  ");
            }
            ITV2ServerHelper.WriteTraceLog("BatchProcessorBase TryStartProcessLoop: Exit  ");
  
        }

        /// <summary>
        /// Returns true once the latest loop task has finished, faulted or been cancelled.
        /// </summary>
        protected bool IsTaskCompleted()
        {
            if (_queueTask == null)
            {
                return false;
            }
            return _queueTask.IsCompleted;
        }

        #endregion
    }
}
