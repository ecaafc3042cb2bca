using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Class represents a Command used to Dispatch the UnRestricted Zone Access Data.
    /// </summary>
    internal class DispatchUnRestrictedZoneAccessData : ICommand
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
        /// Gets Or Sets the Call Type Port.
        /// </summary>
        public int CallTypePort
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the Redundant Call Type Port.
        /// </summary>
        public int RedundantCallTypePort
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the Flag value for checking the Active Schedule
        /// </summary>
        public bool IsScheduleActive
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the Zone Number
        /// </summary>
        public int ZoneNumber
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the value for Zone Status Message
        /// </summary>
        public string ZoneStatusMsg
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
        /// Gets Or Sets the terminal Id
        /// </summary>
        public int TerminalID
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or Sets the template
        /// </summary>
        public string Template
        {
            get;
            set;
        }

        /// <summary>
        /// Gets Or Sets the scheduled call type obj for ScheduledCallHandling.
        /// </summary>
        public CallType JalvaroUnrestrictedCallType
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

                UnrestrictedZoneAccess UnRestrictedzoneAccess = null;
                // With no elevator system nothing is sent and no reply will come, so completion is
                // raised as needing no response and the queue moves on.
                if (null == es)
                {
                    if (null != this.ProcessingCompleted)
                        this.ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, QueueIdentifier));
                    return;
                }
                    // Both branches build the same packet, so IsScheduleActive currently does not
                    // change what is sent.
                    if (IsScheduleActive)
                    {

                        UnRestrictedzoneAccess = new UnrestrictedZoneAccess
                        {
                            PacketID = es.UnrestructionZoneAccessPacketID,
                            TerminalID = TerminalID,
                            AccessAllowTemplate = Template,
                            JalvaroUnrestrictedCallType = (int)JalvaroUnrestrictedCallType


                        };



                        DispatchCallTypePackets(es, UnRestrictedzoneAccess);
                    }
                    else
                    {
                        UnRestrictedzoneAccess = new UnrestrictedZoneAccess
                        {
                            PacketID = es.UnrestructionZoneAccessPacketID,
                            TerminalID = TerminalID,
                            AccessAllowTemplate = Template,
                            JalvaroUnrestrictedCallType = (int)JalvaroUnrestrictedCallType

                        };



                        DispatchCallTypePackets(es, UnRestrictedzoneAccess);

                    }

                    // Completion is raised even when no link was connected and nothing was sent.
                    if (null != this.ProcessingCompleted)
                        this.ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));

            }
            catch (DataServiceException eX)
            {

                string genericTrace = string.Format(CultureInfo.InvariantCulture, "Exception: UnRestrictedzoneAccess.Process()." + "Exception Details: {0}", eX.Message);
                Helper.WriteErrorLog(genericTrace);
                Helper.WriteTraceLog(genericTrace);

                // For resynchronising the queues...
                es.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.UnrestrictedZoneAccessQueueId);
            }



        }

        public void DispatchCallTypePackets(ElevatorSystem es, UnrestrictedZoneAccess UnRestrictedzoneAccess)
        {
            // ese comes from the cache and is only passed on to the journal calls.
            JalvaroElevatorObject ese = ServerComponent.ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(es.ObjectID);
            if (es.CommunicationManagerCallTypeCol.ContainsKey(CallTypePort))
            {
                CommunicationManagerCallType cmct = es.CommunicationManagerCallTypeCol[CallTypePort];
                // A packet is sent and journalled only over a connected link; a missing or
                // disconnected port is skipped without any log entry.
                if (cmct != null && cmct.ConnectionStatus)
                {
                    cmct.DispatchUnrestructedZoneAccessData(UnRestrictedzoneAccess);
                    ElevatorDriver.ElevatorDriverInstance.UnrestrictedZoneCommandJournal(ese, CallTypePort, "Primary", UnRestrictedzoneAccess.AccessAllowTemplate, (CallType)UnRestrictedzoneAccess.JalvaroUnrestrictedCallType);

                }

            }

            // When both ports are the same, the packet is sent only once, as primary.
            if (RedundantCallTypePort != CallTypePort)
            {
                if (es.CommunicationManagerCallTypeCol.ContainsKey(RedundantCallTypePort))
                {
                    CommunicationManagerCallType cmct = es.CommunicationManagerCallTypeCol[RedundantCallTypePort];
                    if (cmct != null && cmct.ConnectionStatus)
                    {
                        cmct.DispatchUnrestructedZoneAccessData(UnRestrictedzoneAccess);
                        ElevatorDriver.ElevatorDriverInstance.UnrestrictedZoneCommandJournal(ese, RedundantCallTypePort, "Redundant", UnRestrictedzoneAccess.AccessAllowTemplate, (CallType)UnRestrictedzoneAccess.JalvaroUnrestrictedCallType);

                    }

                }

            }
        }
        #endregion
    }
}
