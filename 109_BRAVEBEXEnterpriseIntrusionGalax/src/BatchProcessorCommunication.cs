/*
 * Connects panels to hardware in batches, starting at most a configurable number of panels per
 * pass. EnqueueOperation queues panel object ids and calls Start, which dequeues ids under a lock
 * and hands each one to StartProcess. A panel whose controller is already registered is
 * reconnected. Otherwise a new GalaxyPanelController is created, subscribed for completion, added
 * to the shared controller collection, and given two seconds before being marked complete. A
 * ComOperationCompleted event removes the panel's id and calls Start again to fill the freed slot.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Threading.Tasks;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Batch registration of panel communication operations
    /// </summary>
    public class BatchProcessorCommunication : IDisposable
    {
        /// <summary>
        /// Panel ids to be processed
        /// </summary>
        private ConcurrentQueue<int> _panelsToBeProcessed;
        /// <summary>
        /// Panel which are currently under processing
        /// </summary>
        private List<int> _inProgressPanelsCom;
        /// <summary>
        /// Hold current operation
        /// </summary>
        private ComOperationEnums _currentOperationCom;                
        /// <summary>
        /// Two parameters may be required
        /// 1. communication type
        /// 2. communication operation
        /// </summary>
        private Dictionary<string, object> _parametersCom;

        //Lock object reference
        private readonly object _batchLock = new object();
        /// <summary>
        /// Default of ten panels. The constructor replaces it when the PanelCommunicationBatchCount
        /// app setting parses as an integer.
        /// </summary>
        private readonly int batchCountCom = 10;

        /// <summary>
        /// Constructor
        /// </summary>
        internal BatchProcessorCommunication()
        {
            int Result;
            if (int.TryParse(ConfigurationManager.AppSettings["PanelCommunicationBatchCount"], out Result))
            {
                batchCountCom = Result;
            }

            _panelsToBeProcessed = new ConcurrentQueue<int>();
            //Initialized with default batch count
            _inProgressPanelsCom = new List<int>(batchCountCom);
        }

        /// <summary>
        /// Enqueue panel ids to be processed
        /// </summary>
        internal void EnqueueOperation(IEnumerable<int> objectIds, ComOperationEnums operation, Dictionary<string, object> parameters)
        {
            _parametersCom = parameters;
            foreach (int objectId in objectIds)
            {
                _panelsToBeProcessed.Enqueue(objectId);
            }

            //Update current batch
            _currentOperationCom = operation;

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
                var count = _inProgressPanelsCom.Count;
                // Here count is incremented for each panel started rather than re-read from the
                // list. For example, with a cap of 10 and 4 panels in progress, at most 6 ids are
                // dequeued in this pass.
                while (count < batchCountCom)
                {
                    int panelId;
                    // An empty queue leaves panelId at 0, which the positive-id test skips.
                    _panelsToBeProcessed.TryDequeue(out panelId);
                    if (panelId > 0)
                    {
                        _inProgressPanelsCom.Add(panelId);
                        StartProcess(panelId);
                        ++count;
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
            var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(identifier);
            // Nothing is done unless the current operation is Communication and the parameters
            // contain a CommunicationType key. The key's value itself is never read.
            if (_currentOperationCom == ComOperationEnums.Communication && _parametersCom.ContainsKey("CommunicationType"))
            {
                GalaxyPanelController _galaxyPanelController;

                // A controller that is already registered is only reconnected. No completion
                // handler is attached in this branch.
                if (GalaxyServerComponent.PanelControllersCollection.ContainsKey(panel.ObjectKey))
                {
                    GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out _galaxyPanelController);
                    if (_galaxyPanelController != null)
                    { 
                    _galaxyPanelController.ConnectToHardware(panel);
                    }
            }
            else
            {
                    _galaxyPanelController = new GalaxyPanelController(panel);
                    _galaxyPanelController.RaiseLcdUpadateEvent("", true);

                    _galaxyPanelController.ComOperationComplete = false;
                    // The handler is attached only to newly created controllers. Their completion
                    // event frees this panel's slot through OnControllerOperationCompleted.
                    _galaxyPanelController.ComOperationCompleted += OnControllerOperationCompleted;

                    if (!GalaxyServerComponent.PanelControllersCollection.ContainsKey(panel.ObjectKey))
                    {
                        GalaxyServerComponent.PanelControllersCollection.TryAdd(panel.ObjectKey, _galaxyPanelController);
                    }

                    // Blocks the calling thread for 2000 ms while Start still holds _batchLock. A
                    // pass that creates ten new controllers therefore holds the lock for about 20
                    // seconds, and every other Start call waits.
                    Task.Delay(2000).Wait();
                    _galaxyPanelController.ComOperationComplete = true;
                }
            }
        }

        private void OnControllerOperationCompleted(object sender, EventArgs e)
        {
            var operation = sender as GalaxyPanelController;
            if (operation != null)
            {
                // The entry is removed by PanelObjectId, then Start refills the freed slot from
                // the queue.
                _inProgressPanelsCom.Remove(operation.PanelObjectId);
                Start();
            }
        }

        public void Dispose()
        {
            for (int i=0; i<_panelsToBeProcessed.Count;i++)
            {
                int item;
                _panelsToBeProcessed.TryDequeue(out item);
            }

            // The fields are set to null, so the instance cannot be used after Dispose.
            _panelsToBeProcessed = null;
            _inProgressPanelsCom.Clear();
            _inProgressPanelsCom = null;
        }
    }
}
