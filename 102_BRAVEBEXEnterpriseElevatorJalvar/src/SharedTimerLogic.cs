using System.Timers;

using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Server.RetryManagerLibrary;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Shares one TimeOutWatcher between callers.
    /// </summary>
    public class SharedTimerLogic
    {
        /// <summary>
        /// Gets the time out watcher.
        /// </summary>
        /// <value>The time out watcher.</value>
        public TimeOutWatcher TimerCallback
        {
            get
            {
                return timeOutWatcher;
            }
        }

        /// <summary>
        /// Created once per SharedTimerLogic and readonly, so every caller of TimerCallback gets
        /// this same watcher for the object's whole lifetime.
        /// </summary>
        readonly TimeOutWatcher timeOutWatcher = new TimeOutWatcher();
    }
}
