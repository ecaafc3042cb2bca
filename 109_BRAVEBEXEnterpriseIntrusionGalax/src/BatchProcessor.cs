/*
 * Runs panel synchronization requests while capping how many panels are worked on at once.
 * EnqueueOperation puts panel object ids into a concurrent queue and calls Start. Start moves ids
 * into an in-progress list until it holds batchCount entries, and starts each one through its
 * registered GalaxyPanelController. When a controller raises OperationCompleted, its id leaves the
 * list and Start runs again, so queued panels flow in as slots free up. The operation and
 * parameters are held in single fields, so each EnqueueOperation call replaces them for every
 * panel still queued.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Batch registration of synchronization operations
    /// </summary>
    internal class BatchProcessor : IDisposable
    {
        /// <summary>
        /// Panel ids to be processed
        /// </summary>
        private ConcurrentQueue<int> _panelsToBeProcessed;
        /// <summary>
        /// Panel which are currently under processing
        /// </summary>
        private List<int> _inProgressPanels;
        /// <summary>
        /// Hold current operation
        /// </summary>
        private OperationEnums _currentOperation;
        /// <summary>
        /// Hols reference of journal helper
        /// </summary>
        private readonly IntrusionJournalHelper _journalHelper;
        /// <summary>
        /// Two parameters may be required
        /// 1. Synchronization type
        /// 2. Operation
        /// </summary>
        private Dictionary<string, object> _parameters;

        //Lock object reference
        private readonly object _batchLock = new object();
        /// <summary>
        /// Default of three panels at once. The constructor replaces it when the
        /// PanelSynchronizeBatchCount app setting parses as an integer. A value of 0 or less means
        /// Start never dequeues anything.
        /// </summary>
        private readonly int batchCount = 3;

        /// <summary>
        /// Constructor
        /// </summary>
        internal BatchProcessor(IntrusionJournalHelper journalHelper)
        {
            int Result;
            if (int.TryParse(ConfigurationManager.AppSettings["PanelSynchronizeBatchCount"], out Result))
            {
                batchCount = Result;
            }
            _panelsToBeProcessed = new ConcurrentQueue<int>();
            //Initialized with default batch count
            _inProgressPanels = new List<int>(batchCount);
            _journalHelper = journalHelper;
        }

        /// <summary>
        /// Enqueue panel ids to be processed
        /// </summary>
        internal void EnqueueOperation(IEnumerable<int> objectIds, OperationEnums operation, Dictionary<string, object> parameters)
        {
            _parameters = parameters;
            foreach (int objectId in objectIds)
            {
                _panelsToBeProcessed.Enqueue(objectId);
            }

            //Update current batch
            _currentOperation = operation;

            //Start execution
            Start();
        }

        /// <summary>
        /// Start batch processing
        /// </summary>
        internal void Start()
        {
            lock (_batchLock)
            {
                // Counting starts from the panels already running, so the cap includes them. For
                // example, with batchCount 3, one panel in progress and ids 5, 7 and 9 queued,
                // only 5 and 7 are started and 9 waits for a completion.
                var count = _inProgressPanels.Count;
                while (count < batchCount)
                {
                    int panelId;
                    // An empty queue leaves panelId at 0, which the positive-id test skips. Ids of
                    // zero or less are dropped the same way.
                    _panelsToBeProcessed.TryDequeue(out panelId);
                    if (panelId > 0)
                    {
                        _inProgressPanels.Add(panelId);
                        StartProcess(panelId);
                        // The count is re-read from the list rather than incremented. StartProcess
                        // removes the id again when the panel has no controller, so that slot is
                        // reused in the same pass.
                        count = _inProgressPanels.Count;
                    }
                                 
                    if (_panelsToBeProcessed == null)
                    {
                        break;
                    }
                    if (_panelsToBeProcessed.Count <= 0)
                    {
                        break;
                    }
                }
            }

        }

        private void StartProcess(int identifier)
        {
            //Find panel object
            var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(identifier);

            GalaxyPanelController _galaxyPanelController;
            // A panel with no registered controller is skipped and its slot is freed, as no
            // completion event can free it.
            if (GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey,out _galaxyPanelController))
            {
                _galaxyPanelController.RaiseLcdUpadateEvent("", true);
                _galaxyPanelController.OperationComplete = false;
                // The handler is subscribed before the synchronization starts, so a completion
                // raised during SynchronizePanel still reaches this processor.
                _galaxyPanelController.OperationCompleted += OnControllerOperationCompleted;
                // For any other operation, or when there is no SynchronizationType parameter,
                // nothing is started. The id then stays in the in-progress list until the
                // controller raises OperationCompleted.
                if (_currentOperation == OperationEnums.Synchronization && _parameters.ContainsKey("SynchronizationType"))
                {
                    // The stored value must unbox to SynchronizationTypeEnum. Anything else throws
                    // InvalidCastException here, while Start still holds the lock.
                    var syncType = (SynchronizationTypeEnum)_parameters["SynchronizationType"];
                    _galaxyPanelController.SynchronizePanel(syncType, _journalHelper);
                }
            }
            else
            {
                _inProgressPanels.Remove(identifier);
            }
        }

        private void OnControllerOperationCompleted(object sender, EventArgs e)
        {
            var operation = sender as GalaxyPanelController;
            if (operation != null)
            {
                // The slot is freed by the controller's PanelObjectId, which must equal the object
                // id Start queued. Start then refills the freed slot from the queue.
                _inProgressPanels.Remove(operation.PanelObjectId);
                Start();
            }
        }
        public void Dispose()
        {
            for (int i = 0; i < _panelsToBeProcessed.Count; i++)
            {
                int item;
                _panelsToBeProcessed.TryDequeue(out item);
            }

            // The fields are set to null, so the instance cannot be used after Dispose.
            _panelsToBeProcessed = null;
            _inProgressPanels.Clear();
            _inProgressPanels = null;
        }
    }
}
