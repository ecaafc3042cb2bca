/*
 * Keeps one TCP client connection to an elevator system's call-type controller, keeps it alive
 * with heartbeats, sends call requests and zone-matrix writes to it, and handles its replies.
 * Initailize builds and connects the client and wires its callbacks, so it has to run before any
 * dispatch method uses callTypeClient. A Connected event sends a heartbeat and starts a one-shot
 * timer that re-arms itself after each beat. Outgoing messages draw packet IDs from a locked
 * counter, while replies write the controller's ID back into it. lastCallTypeMsg records which
 * request kind went out last, so ack and nack replies can be matched to it. Each reply, rejected
 * request or caught send failure calls ResumeNextInQueue on the call-type or unrestricted-zone
 * queue ID.
 */
#define CODE_ANALYSIS
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TransportLibrary.v2;
using NGC = LanneDex.NextGen.Common;
using NGCSO = LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages;
using Messages = BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using System.Diagnostics;
using Quartz;
using Quartz.Impl;
using Quartz.Impl.Matchers;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Properties;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
  
    /// <summary>
    /// Dispose only releases the heartbeat timer. Disconnecting the client happens in UnInitailize,
    /// so owners that want the socket closed must call that too.
    /// </summary>
    public class CommunicationManagerCallType : IDisposable
    {
        /// <summary>
        /// Set by Initailize and null before it. Supplies the server address, object ID, queue
        /// processor, packet delay and processed-packet-ID store used by the dispatch and reply
        /// paths.
        /// </summary>
        private ElevatorSystem EsObject { get; set; }
        public int PortNumber { get; set; }
        /// <summary>
        /// Set true on a Connected event or a heartbeat reply. Set false on a Disconnected event or
        /// a transport error, so it follows whichever of these happened last.
        /// </summary>
        public bool ConnectionStatus { get; set; }

        /// <summary>
        /// Guards callTypePacketID so that concurrent reads, which increment it, and reply-driven
        /// writes do not interleave.
        /// </summary>
        private readonly object ObjCallTypePacketID = new object();
        private readonly object ObjUnrestructionZoneAccessDispatch = new object();

        private ClientConnection callTypeClient = null;
        /// <summary>
        /// Holds the last packet ID handed out. Only the CallTypePacketID property touches it, and
        /// that property both reads and advances it.
        /// </summary>
        private int callTypePacketID = 0;
        /// <summary>
        /// Ensures the Elapsed handler is attached and the timer started only on the first connect.
        /// It also decides whether the timer re-arms after a tick, and UnInitailize clears it to
        /// stop that cycle.
        /// </summary>
        private bool callTypeheartbeatInitialized = false;
        /// <summary>
        /// One-shot timer (AutoReset false). It fires once per Start or re-enable, and
        /// callTypeTimer_Elapsed turns it back on.
        /// </summary>
        private readonly System.Timers.Timer callTypeTimer;
        /// <summary>
        /// Start time of the current call-type dispatch. Reply handlers subtract it from
        /// DateTime.UtcNow.Ticks for the turnaround counter, so callers have to pass a value on
        /// that same tick scale.
        /// </summary>
        private long initCallTime { get; set; }

        /// <summary>
        /// Kind of the most recent request sent. Profile and by-ID replies count only when this
        /// matches their kind, and otherwise fall through to the zone-matrix branch when a matrix
        /// write was last.
        /// </summary>
        private CallTypeMsg lastCallTypeMsg;
        /// <summary>
        /// Time the last zone-matrix write was sent. ResumeUnresrtictedZoneQueue uses it to enforce
        /// EsObject.PacketDelay between writes.
        /// </summary>
        private DateTime _lastMsgDispatch;
        private DateTime _currentMsgDispatch;

        /// <summary>
        /// CommunicationManagerCallType 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public CommunicationManagerCallType()
        {
            // The timer is created here but not started. It first starts in
            // CallTypeConnectionStatusChanged once the connection comes up.
            callTypeTimer = new System.Timers.Timer(Helper.CallTypeHeartbeatIntervalinMiliseconds)
            {
                AutoReset = false
            };
        }

        /// <summary>
        /// Sends CallType Heartbeat Message
        /// </summary>
        private void SendCallTypeHeartbeatMsg()
        {
            // Reading CallTypePacketID consumes the next ID, so each heartbeat advances the
            // counter by one.
            var heartbeat = new Messages.HeartBeat
            {
                MessageHeader =
                {
                    PacketID = CallTypePacketID.ToString(CultureInfo.InvariantCulture)
                }
            };

            // Goes through SendCallTypeHeartBeatMessage, so a SocketException is logged there
            // rather than thrown to the connection callback.
            SendCallTypeHeartBeatMessage(heartbeat.Serialize());            
        }

        /// <summary>
        /// Initializes the Communication Manager class.
        /// Creates the Connection object
        /// Connects using the Client Connection Object
        /// </summary>
        /// <param name="esObject"> Jalvaro Elevator System object that has Elevator system details </param>
        ///<param name="ports"> CallType Ports </param>
        public void Initailize(ElevatorSystem esObject, int ports)
        {
            // Only ArgumentException and its subclasses are caught. A null esObject is therefore
            // logged and not rethrown, which leaves callTypeClient null and the manager
            // unconnected.
            try
            {
                if (esObject == null)
                {
                    throw new ArgumentNullException("esObject");
                }

                // Stored before the client exists, because the status and reply callbacks that may
                // fire during Connect read EsObject and PortNumber.
                EsObject = esObject;
                PortNumber = ports;

                // Connection settings for the transport library: a TCP client aimed at the
                // elevator system's server address on the given call-type port, with the shared
                // connection timeout.
                var callTypeClientParameters = new Dictionary<string, object>();
                callTypeClientParameters.Add(ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient);
                callTypeClientParameters.Add(ConnectionParamsNames.IP_ADDRESS, esObject.ServerIpAddress);
                callTypeClientParameters.Add(ConnectionParamsNames.PORT, ports); 
                callTypeClientParameters.Add(ConnectionParamsNames.CONNECTION_TIMEOUT, Helper.ConnectionTimeOut);
                callTypeClient = ClientConnection.GetClientConnection(callTypeClientParameters);
                // The callbacks are attached before Connect, so events raised while connecting
                // already reach this instance.
                callTypeClient.DataReceived = this.ProcessCallTypeDataReceived;
                callTypeClient.ConnectionStatusChanged = this.CallTypeConnectionStatusChanged;
                callTypeClient.ErrorOccured = callTypeClientErrorOccured;
                if (callTypeClient != null)
                {
                    callTypeClient.Connect();
                }

            }

            catch (ArgumentException exp)
            {
                // PortNumber is logged after the assignment above when the failure happens later.
                // When esObject was null, the logged value is whatever PortNumber held before this
                // call.
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.Constructor().Exception Details: Port > {1} : {0}", exp.Message, PortNumber);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }        

        /// <summary>
        /// A transport error only clears ConnectionStatus. The port status is not journaled here,
        /// and the heartbeat timer keeps running.
        /// </summary>
        private void callTypeClientErrorOccured(Communication communication, TransportLibraryException transportLibraryException)
        {
            ConnectionStatus = false;
        }

        /// <summary>
        /// Uninitializes the Communication Manager class.
        /// </summary>
        public void UnInitailize()
        {
            // Cleared before the timer is closed, so a tick that is already running will not
            // re-enable the timer in its finally block.
            callTypeheartbeatInitialized = false;
            // close the timer
            if( callTypeTimer != null )
            {
                callTypeTimer.Enabled = false;
                callTypeTimer.Close();
                callTypeTimer.Dispose();
            }

            // Disconnect may raise a Disconnected status change, which marks the port OFFLINE
            // through CallTypeConnectionStatusChanged.
            if (callTypeClient != null)
            {
                callTypeClient.Disconnect();
            }
        }

        /// <summary>
        /// Validates the functiontype in the data and sends it for further processing based on the functiontype.
        /// </summary>    
        public void ProcessCallTypeDataReceived(ClientConnection clientConnection, byte[] bytes, int byteToRead)
        {
            try
            {
                if (bytes != null)
                {
                    // Only the first byteToRead bytes are decoded, since the buffer can be longer
                    // than the message received.
                    string msg = Encoding.ASCII.GetString(bytes, 0, byteToRead);
                    Helper.WriteTraceLog("CallType DataReceived ::" + msg);
                    // The function code is the two characters at offsets 3 and 4, parsed as a
                    // decimal number. A message shorter than five characters makes Substring throw
                    // ArgumentOutOfRangeException, which the catch below logs. A non-numeric code
                    // throws FormatException, which is not caught here.
                    var functionType = (CallByTypes)(int.Parse(msg.Substring(3, 2), CultureInfo.InvariantCulture));
                    // The raw bytes, not the decoded string, are passed on, because each message
                    // type deserializes itself from bytes.
                    ProcessCallTypeMessages(functionType, bytes);
                }
            }
            catch (ArgumentException exp)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ProcessCallTypeDataReceived().Exception Details: Port > {1} : {0}", exp.Message, PortNumber);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }
              

        /// <summary>
        /// Sends HeartBeat message to the call type controller.
        /// </summary>        
        public void SendCallTypeHeartBeatMessage(byte[] data)
        {
            try
            {
                if (callTypeClient != null)
                {
                    // The full payload is logged as ASCII before sending. If callTypeClient is
                    // null, nothing is sent and nothing is logged.
                    Helper.WriteTraceLog("CallType HeartBeat Message: Port > " + PortNumber.ToString() + " : " + Encoding.ASCII.GetString(data));
                    callTypeClient.SendData(data);
                }
            }

            catch (System.Net.Sockets.SocketException exp)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendCallTypeHeartBeatMessage().Exception Details: Port > {1} : {0}", exp.Message, PortNumber);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }           
        }

        

        /// <summary>
        /// CallTypePacketID property
        /// </summary>       
        public int CallTypePacketID
        {
            // Each read returns a new ID and advances the counter, so every message built with it
            // consumes one. IDs run from 1 to 999 and then wrap.
            get
            {
                lock (ObjCallTypePacketID)
                {
                    // Wrap rule: after 999 has been issued, the counter resets to 0, so the next
                    // read returns 1. Only an exact 999 wraps. If a reply stored 1200, the next
                    // read returns 1201.
                    if (this.callTypePacketID == 999)
                    {
                        this.callTypePacketID = 0;
                    }

                    return ++this.callTypePacketID;
                }
            }
            // Reply handlers write the controller's packet ID here, so the next outgoing ID is
            // that value plus one. For example, a reply with ID 57 leads to 58 next.
            set
            {
                lock (ObjCallTypePacketID)
                {
                    this.callTypePacketID = value;
                }
            }
        }

        /// <summary>
        /// Timer cleanup runs through Dispose(bool), and finalization is suppressed afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }       

        /// <summary>
        /// Dispatches call type data to call type controller
        /// </summary>        
        public void DispatchCallTypeData(NGCSO.Personnel person, CallTypeData data, string stateCode, long initTime)
        {
            try
            {
                // Stored before argument validation, so even a rejected request restarts the
                // turnaround clock.
                initCallTime = initTime;

                // Null arguments throw ArgumentNullException, which the ArgumentException catch
                // below turns into a queue resume plus a log entry.
                if (person == null)
                {
                    throw new ArgumentNullException("person");
                }

                if (data == null)
                {
                    throw new ArgumentNullException("data");
                }

                if (stateCode == null)
                {
                    throw new ArgumentNullException("stateCode");
                }

                // The three call-type checks are separate ifs. Because data.CallType has one
                // value, at most one block runs.
                if (data.CallType == CallType.CallByProfile)
                {
                    // A profile call needs both a profile name and a terminal ID. If either is
                    // blank, nothing is sent and the queue is resumed directly, since no reply
                    // will arrive to resume it.
                    if (!string.IsNullOrWhiteSpace(data.ProfileName) && !string.IsNullOrWhiteSpace(data.TerminalID))
                    {
                        // The elevator driver is told about the call before the message is sent,
                        // so it sees the call even if SendData then throws.
                        ElevatorDriver.ElevatorDriverInstance.CallTypeMsg(person, data.CallType, stateCode, data.TerminalID, PortNumber.ToString());

                        CallbyProfile messageCallByProfile = new CallbyProfile
                        {
                            MessageHeader =
                            {
                                PacketID = CallTypePacketID.ToString(CultureInfo.InvariantCulture)
                            },

                             TerminalID = data.TerminalID.ToString(CultureInfo.InvariantCulture),
                             ProfileName = data.ProfileName.ToString(CultureInfo.InvariantCulture),
                             UserNumber = data.UserNumber.ToString(CultureInfo.InvariantCulture),
                        };

                        // The cached elevator object is looked up only to put its name in the
                        // trace. The name is empty when it is not cached.
                        var myElevatorObj = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(EsObject.ObjectID);
                        Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Elevator: {0}; Call Type Data > CallByProfile: {1}", myElevatorObj != null ? myElevatorObj.Name : string.Empty, Encoding.ASCII.GetString(messageCallByProfile.Serialize())));
                        // Set before SendData so that a reply processed on the receive thread
                        // finds the matching kind already recorded.
                        lastCallTypeMsg = CallTypeMsg.CallByProfile;
                        callTypeClient.SendData(messageCallByProfile.Serialize());
                    }
                    else
                    {
                        ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        var msg = string.Format(CultureInfo.InvariantCulture, "CallType dispatch failed: Please check the configuration. Port > " + PortNumber.ToString());
                        Helper.WriteErrorLog(msg);
                        Helper.WriteTraceLog(msg);
                    }
                    // Set again after the if/else, so a profile request marks lastCallTypeMsg as
                    // CallByProfile even when it was rejected for missing fields.
                    lastCallTypeMsg = CallTypeMsg.CallByProfile;
                }

                if (data.CallType == CallType.CallByID)
                {
                    // A by-ID call only requires a terminal ID. PersonID is copied into the
                    // message without being checked.
                    if (!string.IsNullOrWhiteSpace(data.TerminalID))
                    {
                        ElevatorDriver.ElevatorDriverInstance.CallTypeMsg(person, data.CallType, stateCode, data.TerminalID, PortNumber.ToString());

                        CallbyID messageCallbyID = new CallbyID
                        {
                            MessageHeader =
                            {
                                PacketID = CallTypePacketID.ToString(CultureInfo.InvariantCulture)
                            },
                              PersonID = data.PersonID.ToString(CultureInfo.InvariantCulture),
                              TerminalID = data.TerminalID.ToString(CultureInfo.InvariantCulture),
                        };

                        var myElevatorObj = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(EsObject.ObjectID);
                        Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Elevator: {0}; Call Type Data > CallByID: {1}", myElevatorObj != null ? myElevatorObj.Name : string.Empty, Encoding.ASCII.GetString(messageCallbyID.Serialize())));
                        lastCallTypeMsg = CallTypeMsg.CallbyID;
                        callTypeClient.SendData(messageCallbyID.Serialize());
                    }
                    else
                    {
                        ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        var msg = string.Format(CultureInfo.InvariantCulture, "CallType dispatch failed: Please check the configuration. Port > " + PortNumber.ToString());
                        Helper.WriteErrorLog(msg);
                        Helper.WriteTraceLog(msg);
                    }
                    // As in the profile branch, this runs whether or not the request was sent.
                    lastCallTypeMsg = CallTypeMsg.CallbyID;
                }

                if (data.CallType == CallType.DirectCall)
                {
                    if (!string.IsNullOrWhiteSpace(data.DestinationFloor) && !string.IsNullOrWhiteSpace(data.TerminalID))
                    {
                        // A destination floor equal to int.MinValue written as text
                        // ("-2147483648") marks a personnel record with no floor. The call is
                        // dropped and the queue resumed, with no message sent.
                        if (string.CompareOrdinal(data.DestinationFloor, int.MinValue.ToString(CultureInfo.InvariantCulture)) == 0)
                        {
                            ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);                          

                            var msg = string.Format(CultureInfo.InvariantCulture, "Failed to dispatch Direct Call - Destination Floor is not assigned to Personnel - {1}. {0} > ", PortNumber, data.PersonID);
                            Helper.WriteErrorLog(msg);
                            Helper.WriteTraceLog(msg);
                        }
                        else
                        {                            
                            // The direct-call variant also passes the destination floor to the
                            // driver.
                            ElevatorDriver.ElevatorDriverInstance.CallTypeMsgDirectCall(person, data.CallType, stateCode, data.TerminalID, PortNumber.ToString(), data.DestinationFloor);

                            // This branch leaves lastCallTypeMsg unchanged. The DirectCallAck and
                            // DirectCallNack handlers do not check it.
                            DirectCall onCmd = new DirectCall
                            {
                                MessageHeader =
                                {
                                    PacketID = CallTypePacketID.ToString(CultureInfo.InvariantCulture)
                                },

                                  PersonID = data.PersonID.ToString(CultureInfo.InvariantCulture),
                                  TerminalID = data.TerminalID.ToString(CultureInfo.InvariantCulture),
                                  DestinationFloor = data.DestinationFloor.ToString(CultureInfo.InvariantCulture),
                            };

                            Helper.WriteTraceLog(Encoding.ASCII.GetString(onCmd.Serialize()));
                            callTypeClient.SendData(onCmd.Serialize());
                        }
                    }
                    else
                    {
                        ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        var msg = string.Format(CultureInfo.InvariantCulture, "CallType dispatch failed: Please check the configuration. Port > " + PortNumber.ToString());
                        Helper.WriteErrorLog(msg);
                        Helper.WriteTraceLog(msg);
                    }
                }
            }
            catch (ArgumentException exp)
            {
                // Covers the null-argument throws above and any other ArgumentException. The queue
                // is resumed because no reply will come for this request.
                ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.DispatchCallTypeData().Exception Details: Port > {1} : {0}", exp.Message, PortNumber);
                Helper.WriteErrorLog(msg );
                Helper.WriteTraceLog(msg);
            }
            catch (System.Net.Sockets.SocketException exp)
            {
                // A failed send also resumes the queue, so one unreachable controller does not
                // leave the call-type queue waiting.
                ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.DispatchCallTypeData().Exception Details: Port > {1} : {0}", exp.Message, PortNumber);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
            finally
            {   
                // Runs on every exit, including the early-rejection and exception paths, so the
                // counter drops by exactly one per DispatchCallTypeData call.
                if (PerformanceCounters.ProcessQueueCounter != null)
                {
                    PerformanceCounters.ProcessQueueCounter.Decrement();
                    PerformanceCounters.ProcessQueueCounter.NextValue();
                }
            }
        }

        /// <summary>
        /// Dispatches Emergency commands 
        /// </summary>        
        public void DispatchEmergencyCmd(int ObjectID, string emergencyCmd)
        {
            // This method has no try/catch, so a SocketException from SendData propagates to the
            // caller.
            if (!string.IsNullOrWhiteSpace(emergencyCmd))
            {
                // The lookup uses the ObjectID argument rather than EsObject, and it only affects
                // journaling and logging. The command is sent even when the lookup finds nothing.
                var myElevatorObj = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(ObjectID);
                if (myElevatorObj != null)
                {
                    ElevatorDriver.ElevatorDriverInstance.EmergencyCmd(myElevatorObj, emergencyCmd + ", Elevator System: " + myElevatorObj.Name + ", CallType Port: " + PortNumber.ToString());
                }

                // Emergency commands do not change lastCallTypeMsg or initCallTime, so replies to
                // them are matched against whatever request was sent before.
                EmergencyCommand onCmd = new EmergencyCommand
                {
                    MessageHeader =
                    {
                        PacketID = CallTypePacketID.ToString(CultureInfo.InvariantCulture)
                    },

                     EmergencyCmd = emergencyCmd,
                };

                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Elevator: {0}; Emergency Command: {1}", myElevatorObj != null ? myElevatorObj.Name : string.Empty, Encoding.ASCII.GetString(onCmd.Serialize())));
                callTypeClient.SendData(onCmd.Serialize());
            }
            else
            {
                // Resumes through EsObject's queue processor with the call-type queue ID, unlike
                // DispatchCallTypeData, which goes through ElevatorDriver.ElevatorInterface.
                EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                var msg = string.Format(CultureInfo.InvariantCulture, "DispatchEmergencyCmd failed: Please check the configuration. Port > " + PortNumber.ToString());
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);               
            }
        }

        /// <summary>
        /// Dispatches unrestricted zone access data to call type controller
        /// </summary>        
        public void DispatchUnrestructedZoneAccessData(UnrestrictedZoneAccess UnrestrictedzoneAccessData)
        {
            // The send runs on a thread-pool task and this method returns immediately. The
            // discarded task keeps any exception other than SocketException, and the caller never
            // sees it.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    ProcessUnRestrictedZoneData(UnrestrictedzoneAccessData);
                }
                catch (System.Net.Sockets.SocketException exp)
                {
                    var msg = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.DispatchUnrestructedZoneAccessData().Exception Details: Port > {1} : {0}", exp.Message, PortNumber);
                    Helper.WriteErrorLog(msg);
                    Helper.WriteTraceLog(msg);
                    // When the send fails, the zone queue is resumed here, because no reply will
                    // arrive to drive ResumeUnresrtictedZoneQueue.
                    EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.UnrestrictedZoneAccessQueueId);
                }
            }, CancellationToken.None);
        }

        private void ProcessUnRestrictedZoneData(UnrestrictedZoneAccess UnrestrictedzoneAccessData)
        {
            // Used only for the elevator name in the trace, and empty when it is not cached.
            var myElevatorObj = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(EsObject.ObjectID);
            
            // A JalvaroUnrestrictedCallType of 2 selects the LT matrix write. Any other value
            // sends the standard matrix write.
            SetUnrestrictedZoneAccess messageData = new SetUnrestrictedZoneAccess(UnrestrictedzoneAccessData.JalvaroUnrestrictedCallType == 2 ? CallByTypes.ZONEALLOCATIONMATRIXWRITELT : CallByTypes.ZONEALLOCATIONMATRIXWRITE)
            {
                MessageHeader =
                {
                    PacketID = UnrestrictedzoneAccessData.PacketID.ToString(CultureInfo.InvariantCulture)
                },

                Unrestrictedzone = UnrestrictedzoneAccessData,
            };

            // Set before sending, so that whichever ack or nack type comes back is routed to the
            // zone-matrix branch.
            lastCallTypeMsg = CallTypeMsg.UnrestrictedZoneMatrix;
            // The numeric zone call type is cast to CallType only so it reads as a name in the
            // trace.
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Elevator: {0}; DispatchUnRestrictedZoneAccessData Queue :Unrestricted Landing Matrix - {1} > {2}: {3}", myElevatorObj != null ? myElevatorObj.Name : string.Empty, (CallType)UnrestrictedzoneAccessData.JalvaroUnrestrictedCallType, PortNumber, Encoding.ASCII.GetString(messageData.Serialize())));
            callTypeClient.SendData(messageData.Serialize());
           // Recorded after the send. ResumeUnresrtictedZoneQueue measures its pacing delay from
           // this moment.
           _lastMsgDispatch = DateTime.Now;
        }

        /// <summary>
        /// Processes the call type messages.
        /// </summary>        
        public void ProcessCallTypeMessages(CallByTypes functiontype, byte[] data)
        {
            Helper.WriteTraceLog(functiontype.ToString());
            try
            {
                switch (functiontype)
                {
                    // Heartbeat replies sync the packet counter and mark the port ONLINE. They
                    // check no request kind and do not touch either queue.
                    case CallByTypes.HeartBeat:
                        Messages.HeartBeat heartBeatMsg = new Messages.HeartBeat();
                        heartBeatMsg.DeSerialize(data);
                        CallTypePacketID = int.Parse(heartBeatMsg.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);
                        ServerObejcts.JalvaroCallTypePorts.SetCallTypeStatus(EsObject.ObjectID, PortNumber, CallTypeStatusEnum.ONLINE);
                        ConnectionStatus = true;                        
                        break;

                    // Both ifs below test lastCallTypeMsg. Since it holds one value, at most one
                    // branch runs, and a nack arriving after some other request kind is ignored.
                    case CallByTypes.CallByProfileNack:    
                        if(lastCallTypeMsg == CallTypeMsg.CallByProfile)
                        {
                            Helper.WriteTraceLog("CallByTypes.CallByProfileNack Recieved. Port > " + PortNumber);
                            Messages.CallbyProfile messageCallByProfileData = new Messages.CallbyProfile();
                            messageCallByProfileData.DeSerialize(data);
                            // Adopts the controller's packet ID so the next outgoing message
                            // continues from it.
                            CallTypePacketID = int.Parse(messageCallByProfileData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);
                            if ( PerformanceCounters.TatPerformanceAggregateCallType != null)
                            {
                                // Turnaround is measured as current UTC ticks minus initCallTime.
                                // For example, a start of 1,000,000 ticks and a reply at 1,250,000
                                // add 250,000 ticks (25 ms) to the aggregate. The base counter
                                // rises by one, so the pair averages per reply.
                                PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                                PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                                PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                            }
                            // Lets the call-type queue move on after this reply.
                            ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        }

                        if (lastCallTypeMsg == CallTypeMsg.UnrestrictedZoneMatrix)
                        {
                            Helper.WriteTraceLog("CallTypeMsg.UnrestrictedZoneMatrix Recieved. Port > " + PortNumber);
                            SetUnrestrictedZoneAccess messageUnRestrictedZoneData = new SetUnrestrictedZoneAccess();
                            // The reply is parsed as a zone-matrix message whichever ack or nack
                            // code arrived, because only its packet ID is used.
                            messageUnRestrictedZoneData.DeSerialize(data);
                            int packetId = int.Parse(messageUnRestrictedZoneData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);

                            // Duplicate guard. If the controller replies twice with, say, packet
                            // 42, only the first reply resumes the zone queue. TryAdd returning
                            // false after ContainsKey passed also skips, so a concurrent duplicate
                            // does not resume twice.
                            if (!EsObject.ProcessedUnRestrictedPackeIDs.ContainsKey(packetId))
                            {
                                if (EsObject.ProcessedUnRestrictedPackeIDs.TryAdd(packetId, DateTime.Now) == true)
                                {                                    
                                    EsObject.UnrestructionZoneAccessPacketID = packetId;
                                    ResumeUnresrtictedZoneQueue();                                    
                                }
                            }
                            // Runs on every zone-matrix reply, new or duplicate, to prune old
                            // entries from the processed-ID store.
                            EsObject.DeleteOldProcessedUnrestrictedPackeIDs();                            
                        }
                        break;
                    case CallByTypes.CallbyIDAck:
                        // Same pattern as the profile nack: the by-ID branch counts only when a
                        // by-ID request was last, and otherwise the zone-matrix branch may handle
                        // it.
                        if (lastCallTypeMsg == CallTypeMsg.CallbyID)
                        {
                            Helper.WriteTraceLog("CallByTypes.CallbyIDAck Recieved. Port > " + PortNumber);
                            Messages.CallbyID messageCallByIDData = new Messages.CallbyID();
                            messageCallByIDData.DeSerialize(data);
                            CallTypePacketID = int.Parse(messageCallByIDData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);
                            if (PerformanceCounters.TatPerformanceAggregateCallType != null)
                            {
                                PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                                PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                                PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                            }
                            ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        }

                        if (lastCallTypeMsg == CallTypeMsg.UnrestrictedZoneMatrix)
                        {
                            Helper.WriteTraceLog("CallTypeMsg.UnrestrictedZoneMatrix Recieved. Port > " + PortNumber);
                            SetUnrestrictedZoneAccess messageUnRestrictedZoneData = new SetUnrestrictedZoneAccess();
                            messageUnRestrictedZoneData.DeSerialize(data);
                            int packetId = int.Parse(messageUnRestrictedZoneData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);

                            if (!EsObject.ProcessedUnRestrictedPackeIDs.ContainsKey(packetId))
                            {
                                if (EsObject.ProcessedUnRestrictedPackeIDs.TryAdd(packetId, DateTime.Now) == true)
                                {                                    
                                    EsObject.UnrestructionZoneAccessPacketID = packetId;
                                    ResumeUnresrtictedZoneQueue();                                    
                                }
                            }
                            // Pruning happens here too, so every zone-matrix reply trims the store
                            // whichever reply code carried it.
                            EsObject.DeleteOldProcessedUnrestrictedPackeIDs();
                        }
                        break;
                    case CallByTypes.CallbyIDNack:
                        // A nack is timed and resumed exactly like an ack. The only difference in
                        // handling is the trace text.
                        if (lastCallTypeMsg == CallTypeMsg.CallbyID)
                        {
                            Helper.WriteTraceLog("CallByTypes.CallbyIDNack Recieved. Port > " + PortNumber);
                            Messages.CallbyID messageCallByIDData = new Messages.CallbyID();
                            messageCallByIDData.DeSerialize(data);
                            CallTypePacketID = int.Parse(messageCallByIDData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);

                            if (PerformanceCounters.TatPerformanceAggregateCallType != null)
                            {
                                PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                                PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                                PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                            }
                            ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        }

                        if (lastCallTypeMsg == CallTypeMsg.UnrestrictedZoneMatrix)
                        {
                            Helper.WriteTraceLog("CallTypeMsg.UnrestrictedZoneMatrix Recieved. Port > " + PortNumber);
                            SetUnrestrictedZoneAccess messageUnRestrictedZoneData = new SetUnrestrictedZoneAccess();
                            messageUnRestrictedZoneData.DeSerialize(data);
                            int packetId = int.Parse(messageUnRestrictedZoneData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);

                            if (!EsObject.ProcessedUnRestrictedPackeIDs.ContainsKey(packetId))
                            {
                                if (EsObject.ProcessedUnRestrictedPackeIDs.TryAdd(packetId, DateTime.Now) == true)
                                {                                    
                                    EsObject.UnrestructionZoneAccessPacketID = packetId;
                                    ResumeUnresrtictedZoneQueue();                                   
                                }
                            }
                            EsObject.DeleteOldProcessedUnrestrictedPackeIDs();
                        }
                        break;
                    // Direct-call replies skip the lastCallTypeMsg check, so they always record
                    // turnaround and resume the call-type queue.
                    case CallByTypes.DirectCallNack:
                        Helper.WriteTraceLog("CallByTypes.DirectCallNack Recieved. Port > " + PortNumber);
                        Messages.DirectCall messageDirectCallData = new Messages.DirectCall();
                        messageDirectCallData.DeSerialize(data);
                        CallTypePacketID = int.Parse(messageDirectCallData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);

                        if (PerformanceCounters.TatPerformanceAggregateCallType != null)
                        {
                            PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                            PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                            PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                        }
                        ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        break;

                    // Same handling as the direct-call nack, without the trace line.
                    case CallByTypes.DirectCallAck:
                        Messages.DirectCall messageDirectCall = new Messages.DirectCall();
                        messageDirectCall.DeSerialize(data);
                        CallTypePacketID = int.Parse(messageDirectCall.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);
                        if (PerformanceCounters.TatPerformanceAggregateCallType != null)
                        {
                            PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                            PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                            PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                        }
                        ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        break;

                    case CallByTypes.CallByProfileAck:
                        // A profile ack counts only if a profile request was the last kind sent.
                        if (lastCallTypeMsg == CallTypeMsg.CallByProfile)
                        {
                            Messages.CallbyProfile messageCallByProfileData = new Messages.CallbyProfile();
                            messageCallByProfileData.DeSerialize(data);
                            CallTypePacketID = int.Parse(messageCallByProfileData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);
                            if (PerformanceCounters.TatPerformanceAggregateCallType != null)
                            {
                                PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                                PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                                PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                            }
                            ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                        }

                        if (lastCallTypeMsg == CallTypeMsg.UnrestrictedZoneMatrix)
                        {
                            Helper.WriteTraceLog("CallTypeMsg.UnrestrictedZoneMatrix Recieved. Port > " + PortNumber);
                            SetUnrestrictedZoneAccess messageUnRestrictedZoneData = new SetUnrestrictedZoneAccess();
                            messageUnRestrictedZoneData.DeSerialize(data);
                            int packetId = int.Parse(messageUnRestrictedZoneData.MessageHeader.PacketID, System.Globalization.CultureInfo.InvariantCulture);

                            if (!EsObject.ProcessedUnRestrictedPackeIDs.ContainsKey(packetId))
                            {
                                if (EsObject.ProcessedUnRestrictedPackeIDs.TryAdd(packetId, DateTime.Now) == true)
                                {                                    
                                    EsObject.UnrestructionZoneAccessPacketID = packetId;
                                    ResumeUnresrtictedZoneQueue();                                    
                                }
                            }
                            EsObject.DeleteOldProcessedUnrestrictedPackeIDs();
                        }
                        break;
                    // Any other function code is treated as the end of the current call-type
                    // request. Turnaround is recorded and the call-type queue resumed, without
                    // deserializing the message.
                    default:
                        if (PerformanceCounters.TatPerformanceAggregateCallType != null)
                        {
                            PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - initCallTime);
                            PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                            PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                        }
                        ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);                        
                        break;
                }
            }
            catch (ArgumentException exp)
            {
                // Catches ArgumentException from deserialization or parsing. A FormatException
                // from int.Parse on a packet ID is not an ArgumentException and escapes to the
                // caller.
                ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ProcessCallTypeMessages().Exception Details: Port > {1} : {0}", exp.Message, PortNumber);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        private void ResumeUnresrtictedZoneQueue()
        {
            _currentMsgDispatch = DateTime.Now;
            // The elapsed time defaults to the full PacketDelay, which means no wait.
            var elapsedMSg = (double)EsObject.PacketDelay;

            // DateTime is a value type, so this test is always true. Before any zone write,
            // _lastMsgDispatch is DateTime.MinValue, and the elapsed time is large enough that no
            // wait happens.
            if (_lastMsgDispatch != null)
            {
                // Pacing example: with PacketDelay at 200 ms and the last write sent 50 ms ago,
                // the thread sleeps 150 ms. If the last write was 250 ms ago, there is no sleep.
                elapsedMSg = _currentMsgDispatch.Subtract(_lastMsgDispatch).TotalMilliseconds;

                if (elapsedMSg < EsObject.PacketDelay)
                {
                    // Thread.Sleep blocks the thread that called ProcessCallTypeMessages, so
                    // further data from this connection waits behind the delay.
                    Thread.Sleep(Convert.ToInt32(EsObject.PacketDelay - elapsedMSg));
                }
            }
            // Resumes the zone queue only after the spacing since the previous matrix write has
            // passed.
            EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.UnrestrictedZoneAccessQueueId);            
        }
        
        /// <summary>
        /// Calls the appropriate method based on the call type connection status.
        /// </summary>        
        public void CallTypeConnectionStatusChanged(Communication communication, ConnectionState connectionState)
        {
            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "CallTypeConnectionStatusChanged Status: Port > {1} : {0}", connectionState.ToString(), PortNumber));
            // Only Connected and Disconnected change state. Other connection states are just
            // traced.
            if (connectionState == ConnectionState.Connected)
            {
                ConnectionStatus = true;
                if (EsObject != null)
                {
                    // The port is journaled and marked ONLINE only when the elevator object is in
                    // the cache. ConnectionStatus is set either way.
                    var myElevatorObj = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(EsObject.ObjectID);
                    if (myElevatorObj != null)
                    {
                        ElevatorDriver.ElevatorDriverInstance.JournalOnline(myElevatorObj, PortNumber + ": " + Resources.CallTypeStatus);
                        ServerObejcts.JalvaroCallTypePorts.SetCallTypeStatus(myElevatorObj.ObjectID, PortNumber, CallTypeStatusEnum.ONLINE);
                    }
                }
                // A heartbeat goes out on every connect, including reconnects, before the timer's
                // next tick.
                SendCallTypeHeartbeatMsg();
                // The handler is attached and the timer started only once. On later reconnects the
                // already self-re-arming timer carries on, which avoids a second subscription that
                // would double the heartbeats.
                if (!callTypeheartbeatInitialized)
                {
                    callTypeTimer.Elapsed += new System.Timers.ElapsedEventHandler(callTypeTimer_Elapsed);                    
                    // start the timer
                    callTypeTimer.Start();
                }
                callTypeheartbeatInitialized = true;
            }

            if (connectionState == ConnectionState.Disconnected)
            {
                // The heartbeat timer is not stopped here and keeps re-arming while disconnected.
                // SendCallTypeHeartBeatMessage logs any resulting SocketException.
                ConnectionStatus = false;
                if (EsObject != null)
                {
                    var myElevatorObj = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(EsObject.ObjectID);
                    if (myElevatorObj != null)
                    {
                        ElevatorDriver.ElevatorDriverInstance.JournalOffline(myElevatorObj, PortNumber + ": " + Resources.CallTypeStatus);
                        ServerObejcts.JalvaroCallTypePorts.SetCallTypeStatus(myElevatorObj.ObjectID, PortNumber, CallTypeStatusEnum.OFFLINE);
                    }
                }
            }
        }

        private void callTypeTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Each tick consumes a fresh packet ID for the heartbeat.
                var heartbeat = new Messages.HeartBeat
                {
                    MessageHeader =
                    {
                        PacketID = CallTypePacketID.ToString(CultureInfo.InvariantCulture)
                    }
                };

                SendCallTypeHeartBeatMessage(heartbeat.Serialize());
                
            }
            catch (ArgumentException asex)
            {
                // Only ArgumentException is caught and logged. The finally block still re-arms the
                // timer.
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception:  .HearBeatTimer_Elapsed().  Exception Details: Port > {2} : {0} \n {1}", asex.Message, asex.StackTrace, PortNumber);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
            finally
            {
                // Re-enabling here makes the one-shot timer behave as periodic, with ticks spaced
                // by the interval plus the time spent sending. Once UnInitailize clears the flag,
                // the cycle stops.
                if( callTypeheartbeatInitialized == true )
                {
                    callTypeTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Releases only the heartbeat timer, whatever the disposing argument is. The client
        /// connection is left as it is.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if(callTypeTimer!=null)
            {
                callTypeTimer.Dispose();
            }
        }
   }
}
