using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary
{
    /// <summary>
    /// Runs tasks on a target scheduler, at most maxConcurrencyLevel at a time, taking them from
    /// priority queues. ActivateNewQueue(priority) gives a TaskScheduler for one queue; whenever a
    /// worker is free it takes the next task from the non-empty queue with the lowest priority
    /// number (0 before 1), round-robin between queues of equal priority, FIFO within a queue.
    /// Tasks queued to this scheduler itself run after all priority queues.
    /// </summary>
    public sealed class QueuedTaskScheduler : TaskScheduler
    {
        /// <summary>True on a thread while it runs a worker of some QueuedTaskScheduler.</summary>
        [ThreadStatic]
        private static bool _isWorkerThread;

        private readonly TaskScheduler _targetScheduler;
        private readonly int _concurrencyLevel;
        private readonly object _lock = new object();
        /// <summary>Priority number to the queues of that priority, lowest number first.</summary>
        private readonly SortedList<int, PriorityGroup> _groups = new SortedList<int, PriorityGroup>();
        private readonly Queue<Task> _ownTasks = new Queue<Task>();
        /// <summary>Workers posted to the target scheduler and not yet finished; under _lock.</summary>
        private int _workers;

        public QueuedTaskScheduler(TaskScheduler targetScheduler, int maxConcurrencyLevel)
        {
            if (targetScheduler == null) throw new ArgumentNullException("targetScheduler");
            _targetScheduler = targetScheduler;
            _concurrencyLevel = maxConcurrencyLevel > 0
                ? Math.Min(maxConcurrencyLevel, targetScheduler.MaximumConcurrencyLevel)
                : targetScheduler.MaximumConcurrencyLevel;
        }

        public override int MaximumConcurrencyLevel
        {
            get { return _concurrencyLevel; }
        }

        /// <summary>
        /// Creates a queue of the given priority (lower number runs first) and returns the
        /// TaskScheduler that feeds it.
        /// </summary>
        public TaskScheduler ActivateNewQueue(int priority)
        {
            var queue = new QueueScheduler(this);
            lock (_lock)
            {
                PriorityGroup group;
                if (!_groups.TryGetValue(priority, out group))
                {
                    group = new PriorityGroup();
                    _groups.Add(priority, group);
                }
                group.Queues.Add(queue);
            }
            return queue;
        }

        public TaskScheduler ActivateNewQueue(QueuePriority priority)
        {
            return ActivateNewQueue((int)priority);
        }

        protected override void QueueTask(Task task)
        {
            lock (_lock)
            {
                _ownTasks.Enqueue(task);
            }
            StartWorkerIfFree();
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            // A task still in a queue is later skipped by TryExecuteTask, which runs a task once.
            return _isWorkerThread && TryExecuteTask(task);
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            lock (_lock)
            {
                return _ownTasks.ToArray();
            }
        }

        private void Enqueue(QueueScheduler queue, Task task)
        {
            lock (_lock)
            {
                queue.Tasks.Enqueue(task);
            }
            StartWorkerIfFree();
        }

        private void StartWorkerIfFree()
        {
            lock (_lock)
            {
                if (_workers >= _concurrencyLevel)
                {
                    return;
                }
                _workers++;
            }
            Task.Factory.StartNew(RunWorker, CancellationToken.None, TaskCreationOptions.None, _targetScheduler);
        }

        /// <summary>
        /// Runs queued tasks, best priority first, until none is left.
        /// </summary>
        private void RunWorker()
        {
            _isWorkerThread = true;
            try
            {
                while (true)
                {
                    Task task;
                    QueueScheduler owner;
                    lock (_lock)
                    {
                        if (!TryTakeNext(out task, out owner))
                        {
                            _workers--;
                            return;
                        }
                    }
                    if (owner != null)
                    {
                        owner.Execute(task);
                    }
                    else
                    {
                        TryExecuteTask(task);
                    }
                }
            }
            finally
            {
                _isWorkerThread = false;
            }
        }

        /// <summary>Called under _lock.</summary>
        private bool TryTakeNext(out Task task, out QueueScheduler owner)
        {
            foreach (var group in _groups.Values)
            {
                int count = group.Queues.Count;
                for (int i = 0; i < count; i++)
                {
                    var queue = group.Queues[(group.NextIndex + i) % count];
                    if (queue.Tasks.Count > 0)
                    {
                        group.NextIndex = (group.NextIndex + i + 1) % count;
                        task = queue.Tasks.Dequeue();
                        owner = queue;
                        return true;
                    }
                }
            }
            owner = null;
            if (_ownTasks.Count > 0)
            {
                task = _ownTasks.Dequeue();
                return true;
            }
            task = null;
            return false;
        }

        private sealed class PriorityGroup
        {
            public readonly List<QueueScheduler> Queues = new List<QueueScheduler>();
            /// <summary>Queue to look at first next time, for round-robin.</summary>
            public int NextIndex;
        }

        /// <summary>
        /// The scheduler handed out for one priority queue; its tasks are run by the parent's
        /// workers.
        /// </summary>
        private sealed class QueueScheduler : TaskScheduler
        {
            private readonly QueuedTaskScheduler _parent;
            /// <summary>Guarded by the parent's lock.</summary>
            internal readonly Queue<Task> Tasks = new Queue<Task>();

            internal QueueScheduler(QueuedTaskScheduler parent)
            {
                _parent = parent;
            }

            public override int MaximumConcurrencyLevel
            {
                get { return _parent.MaximumConcurrencyLevel; }
            }

            internal void Execute(Task task)
            {
                TryExecuteTask(task);
            }

            protected override void QueueTask(Task task)
            {
                _parent.Enqueue(this, task);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return _isWorkerThread && TryExecuteTask(task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                lock (_parent._lock)
                {
                    return Tasks.ToArray();
                }
            }
        }
    }
}
