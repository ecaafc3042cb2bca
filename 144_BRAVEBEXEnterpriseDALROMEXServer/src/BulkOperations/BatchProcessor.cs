/*
 * Runs bulk panel operations on a dedicated thread while capping how many panels are busy at once.
 * EnqueueOperation queues one entry per online panel, marks sync or import status, and sets the
 * work event. The thread wakes, resets that event, and dispatches queued entries while the
 * in-progress list is below the batch count. ControllerOperationCompleted must be called for each
 * finished panel to free its slot and wake the thread again; without it the slots stay full and
 * queued work waits. Shutdown sets the second event, which ends the thread loop.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Threading;
	using LanneDex.CrossFire.Common.DataServiceLayer;
	using BRAVEBEX.Enterprise.Common.IntrusionObjects;
	using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
	using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
	using BRAVEBEX.Intrusion.Common.ITV2Objects;
	using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
	
	
	class BatchProcessor : IDisposable
	{
		#region Private Members
		private ConcurrentQueue<BatchOperationEntry> _panelsToBeProcessed;

		private int _batchCount;

		/// <summary>
		/// Ids of dispatched panels not yet reported complete. An id is added once per dispatch, so
		/// a panel dispatched twice counts twice and each Remove drops one copy.
		/// </summary>
		private List<int> _inProgressPanels;

		private readonly IntrusionJournalHelper _journalHelper;

		private readonly object _startLock = new object();

		private Thread _taskBulkProcessingThread;
        /// <summary>
        /// Index 0 is work-available and index 1 is shutdown. Both are manual-reset, so they stay
        /// set until reset explicitly.
        /// </summary>
        private ManualResetEvent[] _taskBulkProcessingSignals;

		#endregion

		#region Internal Interface

		internal BatchProcessor(IntrusionJournalHelper journalHelper)
		{
			// The batch count comes from the "BatchCount" config key. If reading or converting it
			// throws, the count falls back to 10.
			try
			{
				_batchCount = Convert.ToInt32(ITV2ServerHelper.GetKeyValueFromConfigFile("BatchCount"));
			}
			catch
			{
				_batchCount = 10;
			}
			_panelsToBeProcessed = new ConcurrentQueue<BatchOperationEntry>();
			_inProgressPanels = new List<int>(_batchCount);
			_journalHelper = journalHelper;
			InitializeThread();
		}

		#endregion

		#region Private methods
		private void InitializeThread()
		{	

            // Two Wait handles:
            // 1. Work Wait Available
            // 2. Shutdown
			
            _taskBulkProcessingSignals = new ManualResetEvent[2];
            _taskBulkProcessingSignals[0] = new ManualResetEvent(initialState: false);
            _taskBulkProcessingSignals[1] = new ManualResetEvent(initialState: false);
			
            // This is a foreground thread by default, so it keeps the process alive until Shutdown
            // ends its loop.
            _taskBulkProcessingThread = new Thread(Start);
			_taskBulkProcessingThread.Start();
		}
		
		public void Shutdown()
		{
            _taskBulkProcessingSignals[1].Set();
		}

		internal void EnqueueOperation(IEnumerable<int> objectIds, OperationEnums operation, Dictionary<string, object> parameters)
		{
			try
			{
				foreach (var objectId in objectIds)
				{
					Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(objectId);
					// Only online panels are queued; any other panel in the list is
					// skipped without a log entry.
					if (panel.OnlineStatus == OnlineStatusEnum.Online)
					{
						BatchOperationEntry entry = new BatchOperationEntry { ObjectId = objectId, Operation = operation, Parameters = parameters };
						_panelsToBeProcessed.Enqueue(entry);
						if (operation == OperationEnums.Synchronization)
						{
							ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(panel.ObjectKey, PanelSynchronizeStatus.StartSynchronization);
                            _journalHelper.JournalPanelSynchronizationStatusActivity(panel, PanelSynchronizeStatus.StartSynchronization);
						}
						else if (operation == OperationEnums.ImportConfiguration)
						{
							ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetImportConfigurationStatus(panel.ObjectKey, ImportStatusEnum.Pending);
							Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelImportStatusActivity(panel, ImportStatusEnum.Pending);
						}
					}
				}
				// Sets the event once, after the whole list, even when no panel was queued; the
				// thread then simply finds the queue empty.
				_taskBulkProcessingSignals[0].Set();
			}
			catch (Exception ex)
			{
				string errorText = string.Format(CultureInfo.InvariantCulture, "Exception: BatchProcessor.EnqueueOperation().  Exception Details: {0}", ex.Message);
				ITV2ServerHelper.WriteErrorLog(errorText);
				ITV2ServerHelper.WriteTraceLog(errorText);
			}
		}
		
		private void Start()
		{
			try
			{
				while (true)
				{
					try
					{
                        // When both events are set, WaitAny returns the lower index. Pending work
                        // is therefore drained before shutdown is noticed on the next pass,
                        // because event 0 has been reset by then.
                        int ind = WaitHandle.WaitAny(_taskBulkProcessingSignals);
                        if (ind == 1)
                        {
                            //Shutdown , stop the working thread
                            return;
                        }

                        // Resetting before the drain means that a Set arriving during the drain,
                        // from a new enqueue or a completion, wakes the thread again instead of
                        // being lost.
                        _taskBulkProcessingSignals[0].Reset();
						
                        do
						{
							// Example: batch count 10, 3 panels in progress, 12 queued. Seven
							// entries that have controllers are dispatched, and the remaining 5
							// wait for completions to free slots.
							while (InProgressPanelCount < _batchCount)
							{
								BatchOperationEntry entry = null;
								// Retries only while the queue is non-empty. If it empties, entry
								// stays null and nothing is dispatched.
								while (!_panelsToBeProcessed.TryDequeue(out entry))
								{
									if (_panelsToBeProcessed.IsEmpty)
									{
										break;
									}
								}
								if (entry != null)
								{
									Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(entry.ObjectId);
									if (panel != null)
									{
										Itv2PanelController controller = Itv2ServerComponent.GetController(entry.ObjectId);
										if (controller != null && controller.TransportLayer != null)
										{
											// The id is added before dispatch, so a completion
											// reported during StartProcess finds an id to remove.
											AddToInprogressPanels(entry.ObjectId);
											StartProcess(panel, controller, entry);
										}
										else
										{
											// The entry is dropped here, not requeued.
											ITV2ServerHelper.WriteTraceLog(((controller == null) ? "Controller is null" : "Transport Layer is null") + " in batch processor for panel : " + panel.Name);
										}
									}
								}
								// Stops when the queue empties; the slot limit ends the loop
								// through its own condition.
								if (_panelsToBeProcessed == null || _panelsToBeProcessed.Count <= 0)
								{
									break;
								}
							}
						}
						while(false);
					}
					catch (Exception ex)
					{
						string errorText = string.Format(CultureInfo.InvariantCulture, "Exception: BatchProcessor.Start().  Exception Details: {0}", ex.Message);
						ITV2ServerHelper.WriteErrorLog(errorText);
						ITV2ServerHelper.WriteTraceLog(errorText);
					}
				}
			}
			catch (Exception ex2)
			{
				string errorText2 = string.Format(CultureInfo.InvariantCulture, "Exception: BatchProcessor.Start().  Exception Details: {0}", ex2.Message);
				ITV2ServerHelper.WriteErrorLog(errorText2);
				ITV2ServerHelper.WriteTraceLog(errorText2);
			}
		}
		
		private int InProgressPanelCount
		{
			get
			{
				return _inProgressPanels.Count;
			}
		}

		private void AddToInprogressPanels(int id)
		{
			lock (_startLock)
			{
				_inProgressPanels.Add(id);
			}
		}

		private void RemoveFromInprogressPanels(int id)
		{
			lock (_startLock)
			{
				_inProgressPanels.Remove(id);
			}
		}

		/// <summary>
		/// Dispatches by operation. If a required parameter is missing, the case does nothing, even
		/// though the caller has already put the id in the in-progress list.
		/// </summary>
		private void StartProcess(Itv2IntrusionPanel panel, Itv2PanelController controller, BatchOperationEntry identifier)
		{
			try
			{
				switch (identifier.Operation)
				{
				case OperationEnums.FetchStatus:
					controller.FetchPartitionAndZoneStatus(panel);
					break;
				case OperationEnums.Synchronization:
					if (identifier.Parameters.ContainsKey("SynchronizationType"))
					{
						// The unboxing cast throws if the stored value is not this enum type; the
						// catch below logs it.
						SynchronizationTypeEnum syncType = (SynchronizationTypeEnum)identifier.Parameters["SynchronizationType"];
						controller.SynchronizePanel(syncType);
					}
					break;
				case OperationEnums.FirmwareDownload:
					object username;
					object password;
					if (identifier.Parameters.TryGetValue("Username", out username) && identifier.Parameters.TryGetValue("Password", out password))
					{
						controller.StartFirmwareDownload(panel, username.ToString(), password.ToString());
					}
					break;
				case OperationEnums.ImportConfiguration:
					if (identifier.Parameters.ContainsKey("ImportData"))
					{
						// `as` yields null for a non-Panel value. Completed status is recorded as
						// soon as ImportPanelData returns.
						controller.ImportPanelData(identifier.Parameters["ImportData"] as Panel);
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetImportConfigurationStatus(panel.ObjectKey, ImportStatusEnum.Completed);
						Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelImportStatusActivity(panel, ImportStatusEnum.Completed);						
					}
					break;
				}
			}
			catch (Exception ex)
			{
				string errorText = string.Format(CultureInfo.InvariantCulture, "Exception: BatchProcessor.StartProcess().  Exception Details: {0}", ex.Message);
				ITV2ServerHelper.WriteErrorLog(errorText);
				ITV2ServerHelper.WriteTraceLog(errorText);
			}
		}

		/// <summary>
		/// Frees the panel's slot and sets the work event so the thread can dispatch more queued
		/// entries.
		/// </summary>
		public void ControllerOperationCompleted(int panelObjectId)
		{
			RemoveFromInprogressPanels(panelObjectId);
            _taskBulkProcessingSignals[0].Set();
		}
		#endregion

		/// <summary>
		/// Does nothing; only Shutdown stops the processing thread.
		/// </summary>
		public void Dispose()
		{
			
		}
	}
}
