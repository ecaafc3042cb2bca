/*
 * Limits how many elevator systems run personnel synchronization at the same time.
 * EnqueueOperation puts ids into a concurrent queue, and Start moves them into an in-progress
 * list, up to batchCount of them, asking the elevator interface to begin each sync. When a sync
 * finishes, PersonnelSyncOperationCompleted removes that id and calls Start again to fill the
 * freed slot. After construction, the in-progress list is changed only while _batchLock is held.
 */
using System;
using static BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ElevatorDriver;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.BulkOperations
{
	/// <summary>
	/// Manages Elevator BulkOperations
	/// </summary>
	internal class BatchProcessor : IDisposable
	{
		internal BatchProcessor()
		{
			// A missing, non-numeric or zero setting keeps the field's default of 2.
			if (int.TryParse(ConfigurationManager.AppSettings["PersonnelSynchronizeBatchCount"], out int batchCount) && batchCount != 0)
			{
				this.batchCount = batchCount;
			}
			_ElevatorSystemsToBeProcessed = new ConcurrentQueue<int>();
			this._inProgressElevatorSystems = new List<int>(this.batchCount);
		}

		#region Public Methods

		/// <summary>
		/// Queues the object for Personnel Sync operations.
		/// This method is thread-safe
		/// </summary>
		/// <param name="objectIds">The object ids.</param>
		internal void EnqueueOperation(IEnumerable<int> objectIds)
		{
			foreach (int objectId in objectIds)
			{
				Helper.WriteTraceLog($"Enqueuing the Elevator Object ID: {objectId} for Personnel Synchronization");
				_ElevatorSystemsToBeProcessed.Enqueue(objectId);
			}
			// Calling Start right away lets the new ids take any free slots immediately.
			Start();
		}

		internal void Start()
		{
			lock (_batchLock)
			{
				int nowProcessing = _inProgressElevatorSystems.Count;
				// For example, with batchCount 2 and one sync already running, this call takes at
				// most one id from the queue.
				while (nowProcessing < batchCount)
				{
					// Get from queue
					_ElevatorSystemsToBeProcessed.TryDequeue(out int identifier);
					// When the dequeue fails, identifier is left at 0, so only positive ids are
					// started.
					if (identifier > 0)
					{
						_inProgressElevatorSystems.Add(identifier);
						StartProcess(identifier);
						++nowProcessing;
					}
					if (_ElevatorSystemsToBeProcessed is null || _ElevatorSystemsToBeProcessed.Count <= 0)
					{
						return;
					}
				}
				return;
			}
		}

		private void StartProcess(int identifier)
		{
			ElevatorDriver.ElevatorInterface.StartSynchronization(identifier);
		}

		internal void PersonnelSyncOperationCompleted(ElevatorSystem esObject)
		{
			if (esObject != null)
			{
				lock (_batchLock)
				{
					// An id that is not in the list is ignored, so a repeated completion for the
					// same system does not free an extra slot.
					if (this._inProgressElevatorSystems.Contains(esObject.ObjectID))
					{
						this._inProgressElevatorSystems.Remove(esObject.ObjectID);
						// Start takes _batchLock again while it is already held here, which C#
						// lock allows on the same thread.
						Start();
					}
				}
			}
		}

		public void Dispose()
		{
			for (int count = 0; count < this._ElevatorSystemsToBeProcessed.Count; count++)
			{
				this._ElevatorSystemsToBeProcessed.TryDequeue(out var _);
			}
			this._ElevatorSystemsToBeProcessed = null;
			lock (_batchLock)
			{
				this._inProgressElevatorSystems.Clear();
				this._inProgressElevatorSystems = null;
			}
		}
		#endregion Public Methods

		#region Private Fields
		private ConcurrentQueue<int> _ElevatorSystemsToBeProcessed;
		private List<int> _inProgressElevatorSystems;
		private readonly int batchCount = 2;

		private readonly object _batchLock = new object();
		#endregion Private Fields
	}
}
