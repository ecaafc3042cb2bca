/*
 * Holds one process-wide set of shared server objects: a task scheduler with one queue exposed as
 * TaskSchedulerHighPriority, a cache, and lazily created business, persistence, bulk-queue, batch
 * and manual-action components. The instance itself is created on first access to Instance under
 * double-checked locking. The scheduler, queue and cache are built in its constructor, while each
 * other component is built on first read of its property and then reused.
 */
using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    public sealed class ServerComponentKnownObjects
    {
        QueuedTaskScheduler _taskSchedular;

        /// <summary>
        /// Marked volatile so a thread that sees a non-null reference outside the lock also sees a
        /// fully constructed instance.
        /// </summary>
        static volatile ServerComponentKnownObjects _currentInstance;
        /// <summary>
        /// Guards both singleton creation and creation of the batch processor.
        /// </summary>
        static readonly object InstanceLock = new object();

        Itv2BusinesslayerProvider _itv2BusinesslayerProvider;
        Itv2PersistenceLayerProvider _itv2PersistenceLayerProvider;

        QueueProcessor _bulkProcessor;
        BatchProcessor _processor;

        Itv2ManualActionController _manualActionController;

        public static ServerComponentKnownObjects Instance
        {
            get
            {
                // The outer check avoids taking the lock on every read. The inner one stops a
                // thread that waited on the lock from building a second instance.
                if (_currentInstance == null)
                {
                    lock (InstanceLock)
                    {
                        if (_currentInstance == null)
                        {
                            _currentInstance = new ServerComponentKnownObjects();
                        }
                    }
                }
                return _currentInstance;
            }
        }

        ServerComponentKnownObjects()
        {
            _taskSchedular = new QueuedTaskScheduler(System.Threading.Tasks.TaskScheduler.Default, Int32.MaxValue);
            // Activated once here, so every caller of TaskSchedulerHighPriority shares this same
            // queue of _taskSchedular.
            TaskSchedulerHighPriority = _taskSchedular.ActivateNewQueue(0);
            Itv2Cache = new Caching.Itv2Cache();
        }

        public System.Threading.Tasks.TaskScheduler TaskSchedulerHighPriority { get; private set; }

        internal Itv2BusinesslayerProvider Itv2BusinesslayerProvider
        {
            get
            {
                // Created on first read and then reused for the life of the singleton.
                return _itv2BusinesslayerProvider ?? (_itv2BusinesslayerProvider =
                    new Itv2BusinesslayerProvider());
            }
        }

        internal Itv2PersistenceLayerProvider Itv2PersistenceLayerProvider
        {
            get
            {
                return _itv2PersistenceLayerProvider ?? (_itv2PersistenceLayerProvider =
                    new Itv2PersistenceLayerProvider());
            }
        }

        internal QueueProcessor BulkProcessor
        {
            get
            {
                return _bulkProcessor ?? (_bulkProcessor = new QueueProcessor());
            }
        }

        internal BatchProcessor Processor
        {
            get
            {
                // The batch processor captures the journal helper at first access, so that helper
                // must already be set by then.
                // Under a lock: panels coming online together each ask for it first, and a second processor's
                // worker thread, which nothing shuts down, would keep the process alive after shutdown.
                lock (InstanceLock)
                    return _processor ?? (_processor = new BatchProcessor(Itv2ServerComponent.IntrusionFrameworkJournalHelper));
            }
        }

        internal Itv2ManualActionController ManualActionController
        {
            get
            {
                return _manualActionController ?? (_manualActionController =
                    new Itv2ManualActionController());
            }
        }

        /// <summary>
        /// Set once in the constructor, so unlike the lazily built components it is already
        /// non-null when Instance returns.
        /// </summary>
        internal Caching.Itv2Cache Itv2Cache { get; private set; }

    }
}
