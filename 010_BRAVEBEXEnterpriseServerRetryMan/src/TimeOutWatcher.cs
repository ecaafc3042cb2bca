/*
 * Holds objects with deadlines in a concurrent dictionary keyed by a new Guid, and runs a
 * background loop that invokes each due item's callback. The loop blocks on the current
 * cancellation token's wait handle for _currentTimeOut milliseconds. SetWaitTimeOut sets that wait
 * from the earliest NextActionTime and cancels the token to wake the loop, which then swaps in a
 * fresh token source and waits again. Adding, removing and clearing all call SetWaitTimeOut, so
 * the wait follows the current deadlines. Due items are removed before their callback runs, and
 * failures go to the event log.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BRAVEBEX.Enterprise.Server.RetryManagerLibrary
{
    public class TimeOutWatcher
    {
        private readonly ConcurrentDictionary<Guid, TimeOutObjectContainer> _retryMessageDictionary;
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();
        private CancellationToken _token;
        /// <summary>
        /// A value of -1 makes WaitOne block with no timeout, so an empty watcher sleeps until the
        /// token is cancelled.
        /// </summary>
        private int _currentTimeOut = -1;
        private bool _stopped;
        /// <summary>
        /// Serializes SetWaitTimeOut so choosing the next wait and cancelling the token happen
        /// together for each caller.
        /// </summary>
        private readonly object _waitTimeOutLock = new object();

        public TimeOutWatcher()
        {
            _token = _tokenSource.Token;
            _retryMessageDictionary = new ConcurrentDictionary<Guid, TimeOutObjectContainer>();
            // LongRunning suits a loop that blocks for the life of the watcher instead of holding
            // a pool thread.
            Task.Factory.StartNew(() => RetryComputationLogic(_token), CancellationToken.None,
                TaskCreationOptions.LongRunning, TaskScheduler.Default);

        }
        
        public Guid AddToTimeOutWatcher(object objectData, int timeOutMilliseconds,
            TimerFiredDelegate callbackDelegate)
        {
            var guid = Guid.NewGuid();
            var timeOutObjectContainer = new TimeOutObjectContainer
            {
                ObjectData = objectData,
                TokenId = guid,
                TimeOutPeriod = timeOutMilliseconds,
                TimeOutOccuredCallback = callbackDelegate
            };
          
            // A fresh Guid is almost never present already; if TryAdd fails because the key
            // exists, the ContainsKey check ends the loop.
            while (!_retryMessageDictionary.TryAdd(guid, timeOutObjectContainer))
            {
                if (_retryMessageDictionary.ContainsKey(guid))
                {
                    break;
                }
            }

            // Wakes the loop so an earlier deadline is picked up, e.g. a 500 ms item added while
            // the loop waits 10000 ms.
            SetWaitTimeOut(_token);
            return guid;
        }

        public void StopTimeOutManager()
        {
            _retryMessageDictionary.Clear();
            // Must be set before Cancel, otherwise the woken loop would create a new token source
            // and keep running.
            _stopped = true;
            _tokenSource.Cancel();
        }

        public void RemoveFromTimeOutWatcher(Guid tokenId)
        {
            TimeOutObjectContainer returnValue;

            // Ends once the item is removed or the key is absent, so an unknown Id only triggers a
            // recalculation of the wait.
            while (!_retryMessageDictionary.TryRemove(tokenId, out returnValue))
            {
                if (!_retryMessageDictionary.ContainsKey(tokenId))
                {
                    break;
                }                
            }

            SetWaitTimeOut(_token);
        }

        public object GetObjectFromTimeOutWatcher(Guid tokenId)
        {
            // Null is returned both for an unknown Id and for an item whose data is null.
            TimeOutObjectContainer returnValue = null;

            if (_retryMessageDictionary.TryGetValue(tokenId, out returnValue))
            {
                return returnValue.ObjectData;
            }

            return null;
        }

        public int Count()
        {
            return _retryMessageDictionary.Count;
        }

        private void RetryComputationLogic(CancellationToken cancellationToken)
        {
            while (true)
            {
                // Returns when the wait elapses or SetWaitTimeOut cancels the token; reads the
                // _token field, which is replaced after each wake-up.
                _token.WaitHandle.WaitOne(_currentTimeOut);

                // A cancelled token means a wake-up, not an expiry, so the loop renews the token
                // and waits again with the new _currentTimeOut.
                if (_token.IsCancellationRequested)
                {
                    if (_stopped)
                    {
                        break;
                    }

                    // noted that we are inside the token cancellation, but as we want to continue
                    // checking the thread, this is OK, even though it's a little ugly.
                    _tokenSource = new CancellationTokenSource();
                    _token = _tokenSource.Token;
                }
                else
                {
                    // Get a local copy of the dictionary values
                    var match = _retryMessageDictionary.ToArray();

                    if (match.Any())
                    {
                        var matchedItems =
                            match.Where(timeOutObjectContainer => timeOutObjectContainer.Value.HasTimedOut).ToList();

                        if (matchedItems.Any())
                        {
                            // Each RemoveFromTimeOutWatcher call runs SetWaitTimeOut, which
                            // cancels the token so the next wait is recalculated from the items
                            // left.
                            Parallel.ForEach(matchedItems, item =>
                            {
                                try
                                {
                                    var timeOutObjectContainer = item;

                                    // Remove from dictionary and call the delegate callback
                                    RemoveFromTimeOutWatcher(item.Value.TokenId);
                                    timeOutObjectContainer.Value.TimeOutOccuredCallback(
                                        timeOutObjectContainer.Value.ObjectData, timeOutObjectContainer.Value.TokenId);
                                }
                                catch (Exception ex)
                                {
                                    // Catching here stops one failing callback from ending the
                                    // Parallel.ForEach and with it the background loop.
                                    EventLog.WriteEntry("RTL", ex.ToString());
                                    EventLog.WriteEntry("RTL",
                                        ex.StackTrace.ToString(CultureInfo.InvariantCulture));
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
        }

        /// <summary>
        /// Flushes out all the uow waiting to time out.
        /// </summary>
        public void ClearTimeOutMessages()
        {
            // With the dictionary empty, SetWaitTimeOut sets the wait to -1, so the loop sleeps
            // until the next add.
            _retryMessageDictionary.Clear();
            SetWaitTimeOut(_token);
        }

        private void SetWaitTimeOut(CancellationToken cancellationToken)
        {
            lock (_waitTimeOutLock)
            {
                // Get a local copy of the dictionary values
                var match = _retryMessageDictionary.ToArray();

                if (match.Any())
                {
                    // Find the value closest to the current time out, so that it can be used as the next time out notification time.
                    var orderByLinq =
                        match.OrderBy(timeOutObjectContainer => timeOutObjectContainer.Value.NextActionTime).FirstOrDefault();

                    if (orderByLinq.Value != null)
                    {
                        // An overdue deadline gives the shortest wait, so it fires at once.
                        var difference = orderByLinq.Value.NextActionTime.Subtract(DateTime.UtcNow).TotalMilliseconds;
                        // An overdue deadline gives 1 rather than 0, so the loop still waits
                        // briefly before checking again.
                        if (difference <= 0)
                        {
                            _currentTimeOut = 1;
                        }
                        else
                        {
                            // Rounding up keeps the wait from ending just before the deadline; 2.3
                            // ms left gives a 3 ms wait.
                            _currentTimeOut = (int)Math.Ceiling(difference);
                        }
                    }
                }
                else
                {
                    _currentTimeOut = -1;
                }

                // Cancelling is what makes the waiting loop notice the new _currentTimeOut.
                _tokenSource.Cancel();
            }
        }

        /// <summary>
        /// Receives the stored ObjectData and the Guid returned by AddToTimeOutWatcher.
        /// </summary>
        public delegate void TimerFiredDelegate(object timeOutObjectContainer, Guid tokenId);
    }
}
