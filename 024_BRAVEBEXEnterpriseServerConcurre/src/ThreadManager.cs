/*
 * Process-wide singleton that spreads QueueProcessors over TaskManager threads and owns the
 * scheduler their commands run on. Each new processor gets a fresh TaskManager until their number
 * equals the logical processor count; after that it joins the manager with the fewest processors.
 * StopAll signals every manager to leave its loop, but the managers stay in the list.
 */
namespace BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;

    public sealed class ThreadManager
    {
        #region Public Constant
        /// <summary>
        /// Event log source name used by every class here.
        /// </summary>
        public const string EventSource = "Concurrent Queue Processor";
        #endregion

        #region Private Properties

        private static readonly object InstanceLock = new object();
        private static readonly object TaskManagerLock = new object();

        /// <summary>
        /// Never holds more than _maxThreads entries; managers are added but never removed.
        /// </summary>
        private readonly List<TaskManager> _listOfTaskManagers;
        private readonly int _maxThreads;
        /// <summary>
        /// Created lazily by Instance and shared by every QueueProcessor.
        /// </summary>
        private static volatile ThreadManager _currentInstance;

        #endregion

        #region Private Constructors
        private readonly QueuedTaskScheduler _taskSchedular;
        private readonly TaskScheduler _taskSchedulerHighPriority;
        private ThreadManager()
        {
            // TaskSchedulerHighPriority is a queue of this scheduler, created with priority 0;
            // task managers start every Process call on it.
            _taskSchedular = new QueuedTaskScheduler(TaskScheduler.Default, Int32.MaxValue);
            _taskSchedulerHighPriority = _taskSchedular.ActivateNewQueue(0);
            _listOfTaskManagers = new List<TaskManager>();
            // There is at most one TaskManager thread per logical processor; on 8 processors, for
            // example, the first 8 QueueProcessors each get their own manager.
            _maxThreads = Environment.ProcessorCount;
        }
        #endregion

        #region Singleton Instance

        public static ThreadManager Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    // The instance is created under the lock on first access, so concurrent first
                    // calls share a single instance.
                    return _currentInstance ?? (_currentInstance = new ThreadManager());
                }
            }
        }

        public TaskScheduler TaskSchedulerHighPriority
        {
            get { return _taskSchedulerHighPriority; }
        }

        #endregion

        #region Internal Methods

        internal void AssignProcessorToTaskManager(QueueProcessor processor)
        {
            TaskManager taskManager = null;
            lock (TaskManagerLock)
            {
                // Creation happens inside the lock so concurrent callers cannot pass the cap; the
                // assignment itself runs outside it.
                if (_listOfTaskManagers.Count < _maxThreads)
                {
                    taskManager = new TaskManager();
                    _listOfTaskManagers.Add(taskManager);
                }
            }
            if (taskManager == null)
            {
                // Example with a cap of 2: processors A and B get managers 1 and 2; C goes to
                // manager 1 because ties go to the earliest manager; D then goes to manager 2.
                taskManager = GetTaskManagerWithLeastLoad();
            }
            taskManager.AssignQueueProcessor(processor);
        }

        #endregion

        #region Private Methods

        private TaskManager GetTaskManagerWithLeastLoad()
        {
            lock (TaskManagerLock)
            {
                // The list is never empty here, because this runs only after the cap, which is at
                // least 1, has been reached.
                int min = _listOfTaskManagers[0].Count;
                TaskManager min_tm = _listOfTaskManagers[0];
                for (int i = 1; i < _listOfTaskManagers.Count; i++)
                {
                    if (_listOfTaskManagers[i].Count < min)
                    {
                        min = _listOfTaskManagers[i].Count;
                        min_tm = _listOfTaskManagers[i];
                    }
                }
                return min_tm;
            }
        }

        /// <summary>
        /// Sets each manager's stop event; WaitAny favours the lower index, so a pending wake-up is
        /// handled before a thread exits.
        /// </summary>
        public void StopAll()
        {
            lock (TaskManagerLock)
            {
                for (int i = 0; i < _listOfTaskManagers.Count;i++)
                {
                    _listOfTaskManagers[i].StopTaskManager();
                }
            }
        }

        #endregion
    }
}
