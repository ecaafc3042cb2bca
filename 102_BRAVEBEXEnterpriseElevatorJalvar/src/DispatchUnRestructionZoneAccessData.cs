using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using System.Threading;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Command which contains all the required parameters to dispatch unrestricted zone access data
    /// </summary>
    class DispatchUnRestructionZoneAccessData : ICommand
    {

        #region ICommand Members
        /// <summary>
        /// Identifier that specifies whether the response for this command is needed to be delivered
        /// </summary>
        public bool IsResponseNeeded { get; set; }

        /// <summary>
        /// Queue Processor Identification to which this command is associated 
        /// </summary>
        public int QueueIdentifier { get; set; }

        /// <summary>
        /// Specifies retry count the command has been executed
        /// </summary>
        public int RetryCount { get; set; }

        /// <summary>
        /// Specifies the Timeout value for this command
        /// </summary>
        public int Timeout { get; set; }
        /// <summary>
        /// Boolean test to check if the schedule is active or not
        /// </summary>
        public bool IsScheduleActive { get; set; }

        /// <summary>
        /// Elevator System Object Id.
        /// </summary>
        public int elevatorObjectId { get; set; }

        /// <summary>
        /// The terminal that receives the unrestricted access template.
        /// </summary>
        public int TerminalID { get; set; }

        /// <summary>
        /// The access template sent unchanged as AccessAllowTemplate.
        /// </summary>
        public string Template { get; set; }
        /// <summary>
        /// Indicates that the dispatch process has been completed 
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        /// <summary>
        /// Function Type enumeration for the dispatch rule.
        /// </summary>
        public FunctionTypes Types { get; set; }
        /// <summary>
        ///  This function actually process the dispatch command passed to it
        /// </summary>
        public void Process()
        {
         
            // Sends the template to one elevator terminal through the elevator system's
            // communication manager, then tells the queue the command is done.
            BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.UnrestrictedZoneAccess clearanceAccessData = null;
            try
            {
                ElevatorSystem elevatorSystem = ElevatorSystem.GetEsbyObjectId(elevatorObjectId);
                
                // With an unknown elevator system ProcessingCompleted is not raised, so the next
                // queued command is resumed here instead.
                if (elevatorSystem == null)
                {
                    ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.UnrestrictedZoneAccessQueueId);
                    return;
                }

                // Both branches build and send the same message; IsScheduleActive does not change
                // what is sent.
                if (IsScheduleActive)
                {
                    clearanceAccessData = new UnrestrictedZoneAccess { TerminalID = this.TerminalID, AccessAllowTemplate = this.Template };
                    elevatorSystem.ComManager.DispatchUnrestructedZoneAccessData(clearanceAccessData);
                }
                else
                {
                    clearanceAccessData = new UnrestrictedZoneAccess { TerminalID=this.TerminalID, AccessAllowTemplate = this.Template };
                    elevatorSystem.ComManager.DispatchUnrestructedZoneAccessData(clearanceAccessData);
                }
                //If process was successful then notify that the processing has completed
                if (this.ProcessingCompleted != null){
                    // The two zero arguments are passed as shown; completion is signalled only
                    // after a dispatch that did not throw.
                    this.ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
                }

            }
            catch (DataServiceException ex)
            {
                string errMsg = String.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: UnRestrictedzoneAccess.Process().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errMsg);
                Helper.WriteTraceLog(errMsg);

                // On a data service failure ProcessingCompleted is not raised, so the next queued
                // command is resumed here instead. Other exception types are not caught and do not
                // resume the queue.
                ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.UnrestrictedZoneAccessQueueId);
            }
           


        }//End of Process() function

        #endregion
    }

}
