/*
 * Runs one-shot timeouts for arbitrary objects. Each registered object gets a Guid and a deadline,
 * and a single long-running background loop removes the entry and invokes its callback once that
 * deadline passes. The loop sleeps on the current token's wait handle for _currentTimeOut
 * milliseconds. Every add, remove or clear recomputes that delay from the earliest deadline and
 * cancels the token to wake the loop, which then swaps in a fresh token source and waits again.
 * StopTimeOutManager ends the loop for good.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Globalization;

namespace ITV2VirtualKeyPadImp
{
    /// <summary>
    /// Holds one registered object together with its deadline, id and callback.
    /// </summary>
    public class TimeOutObjectContainer
    {
        private int _timeOutPeriod = 0;
        /// <summary>
        /// Assigning this also restarts the deadline from now: setting 500 makes NextActionTime the
        /// current UTC time plus 500 ms, and reassigning it later restarts the countdown rather
        /// than extending the old one.
        /// </summary>
        public int TimeOutPeriod
        {
            get { return _timeOutPeriod; }
            set
            {
                _timeOutPeriod = value;
                NextActionTime = DateTime.UtcNow.AddMilliseconds(_timeOutPeriod);
            }
        }

        public object ObjectData { get; set; }
        public Guid TokenId { get; set; }

        /// <summary>
        /// The watcher loop invokes this with ObjectData and TokenId after it has removed the
        /// entry.
        /// </summary>
        public TimeOutWatcher.TimerFiredDelegate TimeOutOccuredCallback { get; set; }

        public bool HasTimedOut
        {
            // Inclusive, so an entry counts as timed out exactly at its deadline.
            get { return DateTime.UtcNow >= NextActionTime; }
        }

        public DateTime NextActionTime { get; set; }
    }


    public class TimeOutWatcher
    {
        /// <summary>
        /// Keyed by TokenId; it is read by the background loop and changed by callers on other
        /// threads.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, TimeOutObjectContainer> _retryMessageDictionary;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimeOutWatcher" /> class.
        /// </summary>
        public TimeOutWatcher()
        {
            // Captured before the task starts, because the loop waits on _token's wait handle.
            _token = _tokenSource.Token;

            _retryMessageDictionary = new ConcurrentDictionary<Guid, TimeOutObjectContainer>();

            // start a task
            Task.Factory.StartNew(() => RetryComputationLogic(_token), CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Adds to retry watcher.
        /// </summary>
        /// <param name="objectData">The object data.</param>
        /// <param name="timeOutMilliseconds">The timeout in milliseconds.</param>
        /// <returns>The guid for the registried object</returns>
        public Guid AddToTimeOutWatcher(object objectData, int timeOutMilliseconds, TimerFiredDelegate callbackDelegate)
        {
            Guid tokenId = Guid.NewGuid();
            // TimeOutPeriod is set inside the initializer, so the deadline is fixed at creation
            // time.
            var timeOutObjectContainer = new TimeOutObjectContainer
                {
                    ObjectData = objectData, 
                    TokenId = tokenId, 
                    TimeOutPeriod = timeOutMilliseconds, 
                    TimeOutOccuredCallback = callbackDelegate
                };

            // The loop ends when the add succeeds, or when a failed add finds the key absent.
            while(!_retryMessageDictionary.TryAdd(tokenId, timeOutObjectContainer))
            {
                if (!_retryMessageDictionary.ContainsKey(tokenId))
                    break;
            }

            // Wakes the loop so that a deadline earlier than the current wait is honored.
            SetWaitTimeOut(_token);

            return tokenId;
        }

        public void StopTimeOutManager()
        {
            _retryMessageDictionary.Clear();
            // _stopped is set before Cancel so that the woken loop returns instead of creating a
            // new token source.
            _stopped = true;
            _tokenSource.Cancel();
        }

        /// <summary>
        /// Removes from retry watcher.
        /// </summary>
        /// <param name="tokenId">The token id.</param>
        public void RemoveFromTimeOutWatcher(Guid tokenId)
        {
			TimeOutObjectContainer val;
			// For an unknown id the first TryRemove fails and ContainsKey is false, so the method
			// returns at once, although the wait is still recomputed.
			while(!_retryMessageDictionary.TryRemove(tokenId, out val))
            {
                if (!_retryMessageDictionary.ContainsKey(tokenId))
                    break;
            }
            SetWaitTimeOut(_token);
        }

        /// <summary>
        /// Gets the object data from retry watcher.
        /// </summary>
        /// <param name="tokenId">The token id.</param>
        /// <returns>The object data for the token</returns>
        public object GetObjectFromTimeOutWatcher(Guid tokenId)
        {
            TimeOutObjectContainer timeOutObjectContainer = null;
            // Returns null both when the id is absent and when the stored data was null.
            if (_retryMessageDictionary.TryGetValue(tokenId, out timeOutObjectContainer))
            {
                return timeOutObjectContainer.ObjectData;
            }

            return null;
        }

        public int Count()
        {
            return _retryMessageDictionary.Count;
        }

        /// <summary>
        /// Retries the computation logic.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        private void RetryComputationLogic(CancellationToken cancellationToken)
        {
            while (true)
            {
                // wait for the cancellation or the timeout
                _token.WaitHandle.WaitOne(_currentTimeOut);
                // Cancellation here is normally the wake-up signal from SetWaitTimeOut; only when
                // _stopped is set does it mean shutdown.
                if (_token.IsCancellationRequested)
                {
                    if(_stopped)
                        return;

                    // A cancelled source stays cancelled, so without a fresh one every later
                    // WaitOne would return immediately.
                    _tokenSource = new CancellationTokenSource();
                    _token = _tokenSource.Token;
                    
                    continue;
                }

                // Get next timing message
                var messageArray = _retryMessageDictionary.ToArray();
                if (messageArray.Any())
                {
                    // Works on a snapshot, so items added after it are handled on a later pass.
                    var timedOutItems = messageArray.Where(timeOutObjectContainer => timeOutObjectContainer.Value.HasTimedOut).ToList();
                    if (timedOutItems.Any())
                    {
                        Parallel.ForEach(timedOutItems, (item) =>
                        {
                            try
                            {
                                var removeItem = item;
                                // The entry is removed before the callback runs. Each removal
                                // calls SetWaitTimeOut, which cancels the token so that the next
                                // pass recomputes the wait; callbacks run in parallel in no set
                                // order.
                                RemoveFromTimeOutWatcher(item.Value.TokenId);
                                removeItem.Value.TimeOutOccuredCallback(removeItem.Value.ObjectData, removeItem.Value.TokenId);
                            }
                            catch (Exception Ex)
                            {
                                // Exceptions from the removal or the callback are written to the
                                // event log under source "RTL"; one failing item does not stop the
                                // others.
                                EventLog.WriteEntry("RTL", Ex.ToString());
                                EventLog.WriteEntry("RTL", Ex.StackTrace.ToString(CultureInfo.InvariantCulture));
                            }
                        });
                    }
                    else
                    {
                        // Nothing was due yet, so recompute the wait from the remaining deadlines.
                        SetWaitTimeOut(_token);
                    }
                }
            }
        }

        public void ClearTimeOutMessages()
        {
            _retryMessageDictionary.Clear();
            SetWaitTimeOut(_token);
        }

        /// <summary>
        /// Sets the wait time out.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        private void SetWaitTimeOut(CancellationToken cancellationToken)
        {
            // Serializes computing _currentTimeOut and cancelling, so concurrent callers do not
            // interleave their writes.
            lock (_waitTimeOutLock)
            {
                // Set new wait time out
                var messageArray = _retryMessageDictionary.ToArray();
                if (messageArray.Any())
                {
                    var minItem = messageArray.OrderBy(timeOutObjectContainer => timeOutObjectContainer.Value.NextActionTime).FirstOrDefault();
                    if (minItem.Value != null)
                    {
                        // For a deadline 250 ms ahead this gives about 250, rounded up to an int below.
                        var milliseconds = minItem.Value.NextActionTime.Subtract(DateTime.UtcNow).TotalMilliseconds;
                        if (milliseconds <= 0)
                        {
                            // A deadline that is already due still yields a positive wait, so the
                            // loop wakes almost at once.
                            _currentTimeOut = 1; //immediate wake up
                        }
                        else 
                        {
                            // Rounds up: 0.2 ms left gives 1, and 250.3 gives 251, so the computed
                            // wait is never shorter than the time remaining.
                            _currentTimeOut = (int)Math.Ceiling(milliseconds);
                        }
                    }
                }
                else
                {
                    // -1 makes WaitOne wait indefinitely, until the next cancellation.
                    _currentTimeOut = -1;
                }
                // Cancels even when the dictionary is empty, so the loop wakes and picks up the
                // new value.
                _tokenSource.Cancel();
            }
        }

        /// <summary>
        /// The first argument receives the stored ObjectData, not the container.
        /// </summary>
        public delegate void TimerFiredDelegate(object timeOutObjectContainer, Guid tokenId);

        /// <summary>
        /// Replaced by the loop after each wake-up signal.
        /// </summary>
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private CancellationToken _token;
        /// <summary>
        /// Starts at -1, so the loop sleeps until the first registration.
        /// </summary>
        private int _currentTimeOut = -1;
        private bool _stopped = false;
        private readonly object _waitTimeOutLock = new object();
    }
}
