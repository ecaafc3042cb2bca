/*
 * Queue command that ends a personnel sync: Process marks the elevator system found by EsObjectID
 * as SyncCompleted, then raises ProcessingCompleted without requesting a response and tells the
 * queue processor the sync operation is over.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    class SyncComplete : ICommand
    {
        #region ICommand Implementation
        public void Process()
        {
            // The lookup sits outside the try, so an exception thrown here never reaches the
            // finally block and neither notification is sent.
            ElevatorSystem elevatorSystem = ElevatorSystem.GetEsbyObjectId(EsObjectID);
            try
            {
                if (elevatorSystem != null)
                {
                    ServerObejcts.JalvaroElevatorSystem.UpdateSyncStatus(elevatorSystem, PersonnelSyncState.SyncCompleted);
                }
            }
            catch (ArgumentException ex)
            {
                string exMessage = String.Format(CultureInfo.InvariantCulture, "Exception: SyncComplete.Process().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(exMessage);
                Helper.WriteTraceLog(exMessage);
            }
            finally
            {
                // This runs in finally, so the queue advances and the processor is told the sync
                // ended even if the status update failed or elevatorSystem is null.
                if (ProcessingCompleted != null)
                    ProcessingCompleted.Invoke(this, new CommandEventArguments(false, 0, 0, QueueIdentifier));
                // elevatorSystem may be null here and is passed on as it is.
                ElevatorDriver.ElevatorInterface.Processor.PersonnelSyncOperationCompleted(elevatorSystem);
            }
        }

        public int QueueIdentifier { get; set; }

        public int EsObjectID { get; set; }

        public int Timeout { get; set; }

        public int RetryCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        #endregion
    }
}
