using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Class represents a Command used to Dispatch the Zone Access Data.
    /// </summary>
    internal class DispatchZoneAccessData : ICommand
    {
        public event EventHandler<CommandEventArguments> ProcessingCompleted;


        #region Properties
        /// <summary>
        /// Gets Or Sets the value of Function Types.
        /// </summary>
        public FunctionTypes Types
        {
            get;
            set;
        }        
        /// <summary>
        /// Gets Or Sets the Personnel ID.
        /// </summary>
        public string PcpID
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the Elevator Object ID.
        /// </summary>
        public int elevatorObjectId
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the Zone names that are always having access
        /// </summary>
        public string Always
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the Zone names that don't have access
        /// </summary>
        public string None
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the Zone names that don't have access 
        /// </summary>
        public string ResetNone
        {
            get;
            set;
        }
        #endregion
        #region ICommand Members
        /// <summary>
        /// Gets Or Sets the value based on whether Response is Needed or not.
        /// </summary>
        public bool IsResponseNeeded
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the value for Queue Identifier.
        /// </summary>
        public int QueueIdentifier
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the value of Retry count.
        /// </summary>
        public int RetryCount
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the value of Timeout.
        /// </summary>
        public int Timeout
        {
            get;
            set;
        }
        /// <summary>
        /// Method process the Command
        /// </summary>
        public void Process()
        {
            // The lookup runs outside the try, so its exceptions are not caught here.
            ElevatorSystem es = ElevatorSystem.GetEsbyObjectId(elevatorObjectId);
            try
            {

                ZoneAccess zoneAccess = null;
                if (null == es)
                {
                    // With no elevator system the command returns without raising completion and
                    // without resuming the queue.
                    return;
                }
                // If the communication manager is missing or disconnected, nothing is sent but
                // completion is still raised, so the data is not retried.
                if (null != es.ComManager && es.ComManager.ConnectionStatus)
                {
                    // PcpID, Always and None must be non-null here; a null throws
                    // NullReferenceException, which the DataServiceException handler does not
                    // catch. ResetNone is not used.
                    zoneAccess = new ZoneAccess
                                       {
                                          
                                           PersonID = PcpID.ToString(),
                                           Always = Always.TrimEnd(','),
                                           None = None.TrimEnd(','),
                                         
                                       };
                                      
                    es.ComManager.DispatchZoneAccessData(zoneAccess);   
                    
                }

                if (null != this.ProcessingCompleted)
                    this.ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
            }            
            catch (DataServiceException eX)
            {                

                string genericTrace = string.Format(CultureInfo.InvariantCulture, "Exception: DispatchZoneAccessData.Process()." + "Exception Details: {0}", eX.Message);
                Helper.WriteErrorLog(genericTrace);
                Helper.WriteTraceLog(genericTrace);

                // For resynchronising the queues...
                es.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.ZoneAccessQueueId);
            }

            
        }
        #endregion    
    }
}
