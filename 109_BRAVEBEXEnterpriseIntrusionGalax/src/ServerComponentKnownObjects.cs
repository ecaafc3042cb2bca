using System.Threading.Tasks;
using Common.Logging;
using System;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Intent of this class is to provide a Singleton implementation of this class,so that we can have one instance of this class to be created for this Intrusion Server component.
    /// Allows access to all properties that points of objects private to Intrusion server component.
    /// </summary>
    public sealed class ServerComponentKnownObjects
    {
        /// <summary>
        /// Synclock for multi threading
        /// </summary>
        private static readonly object InstanceLock = new object();

        /// <summary>
        /// Singleton class current instance
        /// </summary>
        private static volatile ServerComponentKnownObjects currentInstance;

        /// <summary>
        /// Galaxy Persistence Layer object
        /// </summary>
        private PersistenceLayerProvider galaxyPersistenceLayerProvider;

        /// <summary>
        /// Galaxy Business Layer Object
        /// </summary>
        private BusinesslayerProvider galaxyBusinesslayerProvider;

        /// <summary>
        /// Batch Processor Object
        /// </summary>
        private BatchProcessor processor;

        /// <summary>
        /// BatchProcessorCommunication Object
        /// </summary>
        private BatchProcessorCommunication processorCom;

        /// <summary>
        /// Reference for Galaxy Server Component Singleton object creation
        /// </summary>
        public static ServerComponentKnownObjects Instance
        {
            get
            {
                // Double-checked locking. The volatile field makes the unlocked first read see a
                // fully built instance, and the second check inside the lock stops two threads
                // that both saw null from creating two instances.
                if (currentInstance == null)
                {
                    lock (InstanceLock)
                    {
                        if (currentInstance == null)
                        {
                            currentInstance = new ServerComponentKnownObjects();
                        }
                    }
                }
                return currentInstance;
            }
        }

        /// <summary>
        /// deafult constructor of Singleton class
        /// </summary>
        private ServerComponentKnownObjects()
        {
            #region Custom Scheduler For Thread based Task Scheduling
            // The scheduler wraps the default scheduler with no concurrency cap (int.MaxValue).
            // Priority only decides which queue is drained first, not how many tasks run at once.
            QueuedTaskScheduler scheduler = new QueuedTaskScheduler(TaskScheduler.Default, int.MaxValue);
            //// Create tasks that use the scheduler.  
            ////Creating a High priority Queue to Process Alarm Messages
            this.TaskSchedulerHighPriority = scheduler.ActivateNewQueue(QueuePriority.High);
            ////Creating a Medium priority Queue to Process Other messages Except Alarm Message.
            this.TaskSchedulerMediumPriority = scheduler.ActivateNewQueue(QueuePriority.AboveNormal);
            #endregion
        }

        /// <summary>
        /// TaskScheduler Instance which is to be Used in the GalaxyClass.cs.
        /// </summary>
        public TaskScheduler TaskSchedulerHighPriority
        {
            get;
            private set;
        }
        /// <summary>
        /// TaskScheduler Instance which is to be Used in the GalaxyClass.cs.
        /// </summary>
        public TaskScheduler TaskSchedulerMediumPriority
        {
            get;
            private set;
        }

        /// <summary>
        ///  Instance of PersistenceLayerProvider Class
        /// </summary>
        internal PersistenceLayerProvider GalaxyPersistenceLayerProvider
        {
            get
            {
                // Lazily created without a lock, so two threads racing on first access can each
                // build one and the last write wins. The same holds for the other lazy properties
                // below.
                return this.galaxyPersistenceLayerProvider ?? (this.galaxyPersistenceLayerProvider = new PersistenceLayerProvider());
            }
        }

        /// <summary>
        ///  Instance of BusinesslayerProvider Class
        /// </summary>
        internal BusinesslayerProvider GalaxyBusinesslayerProvider
        {
            get
            {
                return this.galaxyBusinesslayerProvider ?? (this.galaxyBusinesslayerProvider = new BusinesslayerProvider());
            }
        }

        /// <summary>
        /// Instance of BatchProcessor Class
        /// </summary>
        internal BatchProcessor Processor
        {

            // Built on first access using the journal helper as it is at that moment. If the
            // helper is not set yet, the processor keeps whatever value was passed.
            get { return this.processor ?? (this.processor = new BatchProcessor(GalaxyServerComponent.IntrusionFrameworkJournalHelper)); }

        }

        /// <summary>
        /// Instance of BatchProcessorCommunication Class
        /// </summary>
        internal BatchProcessorCommunication ProcessorCom
        {

            get { return this.processorCom ?? (this.processorCom = new BatchProcessorCommunication()); }

        }

    }

}
