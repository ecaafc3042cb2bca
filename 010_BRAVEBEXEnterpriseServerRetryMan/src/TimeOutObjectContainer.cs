using System;

namespace BRAVEBEX.Enterprise.Server.RetryManagerLibrary
{
    /// <summary>
    /// The class stores the necessary objects for getting the UoW TimeOutObjectContainer timer to run.
    /// </summary>
    public class TimeOutObjectContainer
    {
        /// <summary>
        /// Raw period in milliseconds; the deadline itself lives in NextActionTime, which the
        /// setter recomputes.
        /// </summary>
        private int _timeOutPeriod;
        /// <summary>
        /// Timeout period between each of the periodic notification
        /// of UnitofWork TimeOutObjectContainer.
        /// </summary>
        public int TimeOutPeriod
        {
            get
            {
                return _timeOutPeriod;
            }
            set
            {
                _timeOutPeriod = value;
                // Setting the period restarts the clock from now, e.g. 5000 set at 12:00:00.000
                // gives a deadline of 12:00:05.000. Reassigning the same value later pushes the
                // deadline back.
                NextActionTime = DateTime.UtcNow.AddMilliseconds(_timeOutPeriod);
            }
        }

        /// <summary>
        /// Object data
        /// </summary>
        public object ObjectData { get; set; }

        /// <summary>
        /// Token Id
        /// </summary>
        public Guid TokenId { get; set; }

        /// <summary>
        /// Call back delegate to call after the time out has occurred
        /// </summary>
        public TimeOutWatcher.TimerFiredDelegate TimeOutOccuredCallback { get; set; }

        /// <summary>
        /// Flag stores whether the TimeOutObjectContainer has expired.
        /// true - Time out occurs,
        /// false - Time out doesn't occur yet
        /// </summary>
        public bool HasTimedOut
        {
            // Compared on each scan by the watcher thread; an item counts as due exactly at its
            // deadline, not only after it.
            get { return DateTime.UtcNow >= NextActionTime; }
        }

        /// <summary>
        /// The time the call back delegate needs to be called, based on the call back delegate.
        /// </summary>
        public DateTime NextActionTime { get; set; }
    }
}
