/*
 * Maintains a TCP client connection to an elevator system's database interface port and uses it to
 * exchange heartbeat, personnel insert/change/delete and restricted landing matrix messages.
 * Initailize stores the elevator system, creates the client and wires its data, status and error
 * callbacks before connecting. A Connected status sends a first heartbeat and starts a one-shot
 * timer that re-arms itself after each send. A Disconnected status marks the system offline and
 * discards its sync queue. Outgoing messages draw packet numbers from two static counters shared
 * by every instance, and replies without an error code call ResumeNextInQueue for the matching
 * queue on the elevator system's queue processor.
 */
#pragma warning disable CA2000

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Net.Sockets;
    using System.Text;
    using System.Timers;

    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
    using Messages = BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;

    using ServerComponent.Properties;

    using LanneDex.CrossFire.Common.DataServiceLayer;

    using TransportLibrary.v2;

    /// <summary>
    /// One instance serves one elevator system at a time. UnInitailize drops the elevator system,
    /// stops the timer and disconnects the client, while Dispose releases only the timer.
    /// </summary>
    public class CommunicationManager : IDisposable
    {
        /// <summary>
        /// The obj lock
        /// </summary>
        private static readonly object ObjSyncPacketID = new object();

        /// <summary>
        /// The obj lock
        /// </summary>
        private static readonly object ObjZoneAccessPacketID = new object();

        /// <summary>
        /// The synchronization client
        /// </summary>
        private ClientConnection syncClient;

        /// <summary>
        /// The synchronization clinet heartbeat forwarder
        /// </summary>
        private readonly System.Timers.Timer heartBeatTimer;

        /// <summary>
        /// The synchronization packet ID.
        /// </summary>
        private static int syncPacketID;

        /// <summary>
        /// The zone access packet ID.
        /// </summary>
        private static int zoneAccessPacketID;

        /// <summary>
        /// This variable to detect whether sync heart initilized or not
        /// </summary>
        private bool syncheartbeatInitialized;

        /// <summary>
        /// the time at which the call is made
        /// </summary>
        private long initCallTime;

        /// <summary>
        /// Set by Initailize and cleared by UnInitailize. The Disconnected branch checks it for
        /// null before use, while the dispatch and reply paths dereference it directly.
        /// </summary>
        private ElevatorSystem EsObject { get; set; }

        /// <summary>
        /// Set true on a Connected status or a heartbeat reply, and false on a Disconnected status
        /// or any transport error callback.
        /// </summary>
        public bool ConnectionStatus { get; set; }

        /// <summary>
        /// Gets the synchronization packet ID.
        /// </summary>
        /// <value>The synchronization packet ID.</value>
        public static int SyncPacketID
        {
            get
            {
                // Each read consumes a number. The counter runs 1 to 999, and a read that finds
                // 999 resets it to 0 before incrementing, so after 998 the next reads return 999
                // and then 1.
                lock (ObjSyncPacketID)
                {
                    if (syncPacketID == 999)
                    {
                        syncPacketID = 0;
                    }

                    return ++syncPacketID;
                }
            }

            set
            {
                // ProcessSyncMessages uses this to adopt the packet number of a received reply.
                // The next read then returns that number plus one, or 1 if the adopted number was
                // 999.
                lock (ObjSyncPacketID)
                {
                    syncPacketID = value;
                }
            }
        }

        /// <summary>
        /// Gets the zone access packet ID.
        /// </summary>
        /// <value>The zone access packet ID.</value>
        public static int ZoneAccessPacketID
        {
            get
            {
                // Kept separately from the sync counter for SetZoneAccess messages, with the same
                // 999-to-1 wrap and its own lock object.
                lock (ObjZoneAccessPacketID)
                {
                    if (zoneAccessPacketID == 999)
                    {
                        zoneAccessPacketID = 0;
                    }

                    return ++zoneAccessPacketID;
                }
            }

            set
            {
                lock (ObjZoneAccessPacketID)
                {
                    zoneAccessPacketID = value;
                }
            }
        }

        /// <summary>
        /// Communication Manager Class Constructor
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public CommunicationManager()
        {
            // AutoReset is false, so the timer fires once each time it is started or enabled.
            // heartBeatTimer_Elapsed re-enables it after each send, so a slow send delays the next
            // tick instead of overlapping it.
            this.heartBeatTimer = new System.Timers.Timer(Helper.DataExchangeHeartbeatIntervalinMiliseconds) { AutoReset = false };
        }

        /// <summary>
        /// Initailize the communication manager object for all the listeners.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">esObject</exception>
        public void Initailize(ElevatorSystem esObject)
        {
            try
            {
                // ArgumentNullException derives from ArgumentException, so a null esObject is
                // caught by the handler below and logged rather than reaching the caller.
                if (esObject == null)
                {
                    throw new ArgumentNullException("esObject");
                }

                this.EsObject = esObject;

                // Parameters for a TCP client aimed at the elevator system's server address and
                // database interface port, using the shared connection timeout from Helper.
                var jalvaroDeviceIpEndPoint = new Dictionary<string, object>
                {
                    { TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient},
                    { TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS, esObject.ServerIpAddress },
                    { TransportLibrary.v2.ConnectionParamsNames.PORT, esObject.DatabaseInterfacePort },
                    { TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TIMEOUT, Helper.ConnectionTimeOut }
                };

                this.syncClient = ClientConnection.GetClientConnection(jalvaroDeviceIpEndPoint);

                // The callbacks are attached before Connect, so status changes raised while
                // connecting reach SyncClientConnectionStatusChanged.
                this.syncClient.DataReceived = ProcessSyncClientDataReceived;
                this.syncClient.ConnectionStatusChanged = SyncClientConnectionStatusChanged;
                this.syncClient.ErrorOccured = SyncClientErrorOccured;

                if (this.syncClient != null)
                {
                    this.syncClient.Connect();
                }
            }
            catch (ArgumentException argumentException)
            {
                // Only argument errors are caught here. The log text names the constructor,
                // although the failing code is in Initailize.
                String exception = String.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: CommunicationManager.Constructor().Exception Details: {0}",
                    argumentException.Message);
                Helper.WriteErrorLog(exception);
                Helper.WriteTraceLog(exception);
            }
        }

        /// <summary>
        /// Uns the initailize.
        /// </summary>
        public void UnInitailize()
        {
            // Cleared first, so that a heartBeatTimer_Elapsed run already in progress does not
            // re-enable the timer in its finally block.
            this.syncheartbeatInitialized = false;

            this.EsObject = null;

            if (this.heartBeatTimer != null)
            {
                this.heartBeatTimer.Enabled = false;
                this.heartBeatTimer.Close();
                this.heartBeatTimer.Dispose();
            }

            if (this.syncClient != null)
            {
                // If Disconnect raises a Disconnected status, EsObject is already null at that
                // point, so the null-guarded journaling and queue steps in that handler are
                // skipped.
                this.syncClient.Disconnect();
                this.syncClient = null;
            }
        }

        /// <summary>
        /// A transport error only clears ConnectionStatus. Offline journaling and queue discarding
        /// happen in the status-change handler on Disconnected.
        /// </summary>
        public void SyncClientErrorOccured(Communication communication, TransportLibraryException transportLibraryException)
        {
            this.ConnectionStatus = false;
        }

        /// <summary>
        /// Synchronization client connection status changed.
        /// </summary>
        /// <param name="connectionState">State of the connection.</param>
        public void SyncClientConnectionStatusChanged(Communication communication, ConnectionState connectionState)
        {
            Helper.WriteTraceLog(
                string.Format(
                    CultureInfo.InvariantCulture,
                    "SyncClientConnectionStatusChanged Status: {0}",
                    connectionState.ToString()));

            // On Connected, one heartbeat is sent at once, and the Elapsed handler is attached and
            // the timer started only the first time. The flag stays true across later Disconnected
            // events, so a reconnect neither adds a second Elapsed handler nor restarts a timer
            // that is already re-arming itself.
            if (connectionState == ConnectionState.Connected)
            {
                this.ConnectionStatus = true;
                this.SyncHeartBeatMessage();
                if (!this.syncheartbeatInitialized)
                {
                    this.heartBeatTimer.Elapsed += this.heartBeatTimer_Elapsed;
                    this.heartBeatTimer.Start();
                }

                this.syncheartbeatInitialized = true;
            }

            if (connectionState == ConnectionState.Disconnected)
            {
                this.ConnectionStatus = false;

                if (this.EsObject != null)
                {
                    // The cached elevator system is checked so that the offline journal entry is
                    // written only on a change of state, not again when the system is already
                    // Offline.
                    var esObject = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(this.EsObject.ObjectID);

                    if (esObject != null && esObject.CommunicationStatus != CommunicationStateEnum.Offline)
                    {
                        ElevatorDriver.ElevatorDriverInstance.JournalOffline(esObject, Resources.DatabasePortStatus);
                    }
                }

                // After journaling, the cached status, the fault sync state and the local EsObject
                // status are all set offline or NotSynced. Only the sync queue is discarded; the
                // zone access queues are left as they are.
                ServerObejcts.JalvaroElevatorSystem.SetOnlineStatus(this.EsObject, CommunicationStateEnum.Offline);
                ServerObejcts.JalvaroElevatorSystem.UpdateFaultSyncStatus(this.EsObject, PersonnelSyncState.NotSynced);

                if (this.EsObject != null)
                {
                    this.EsObject.CommunicationStatus = CommunicationStateEnum.Offline;
                }

                if (this.EsObject != null && this.EsObject.QueueProcessor != null)
                {
                    this.EsObject.QueueProcessor.DiscardQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
                }
            }
        }

        /// <summary>
        /// Brings the elevator system back in step after a connection: it journals the system
        /// online, runs its offline synchronization, then dispatches clearance and unrestricted
        /// landing matrices.
        /// </summary>
        public void UpdateElevatorSystemOnSuccessfulConnection()
        {
            if (this.EsObject != null)
            {
                // Nothing happens unless both EsObject and its cached counterpart exist. The
                // journaling and landing matrix lookups use the cached object and its ObjectID.
                var esObject = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(this.EsObject.ObjectID);
                if (esObject != null)
                {
                    ElevatorDriver.ElevatorDriverInstance.JournalOnline(esObject, Resources.DatabasePortStatus);
                    this.EsObject.ProcessOfflineSynchronizationOnConnected();

                    // All clearance landing matrices of this system are handed to SchedulesObject
                    // in one call, before the unrestricted ones are handled one by one.
                    SchedulesObject.DispatchLMForActiveDeactiveSchedules(JalvaroZoneMatrix.FindAllClearanceLandingMatrixObjects(esObject.ObjectID));
                    var lmResult = JalvaroUnrestrictedZone.FindAllLandingMatrixByESObjectID(esObject.ObjectID);
                    if (lmResult != null)
                    {
                        foreach (var unrestrictedLM in lmResult)
                        {
                            // Each unrestricted landing matrix is converted to its data service
                            // object to read the ScheduleIndex of its schedule.
                            var scheduleObject = SchedulesObject.FindScheduleObject(
                                                               (unrestrictedLM.ToDataServiceObject() as JalvaroUnrestrictedCLM).ScheduleIndex);
                            // The matrix is dispatched with true only when its schedule exists and
                            // is Active. A missing or inactive schedule dispatches it with false.
                            if (scheduleObject != null && scheduleObject.Active)
                            {
                                SchedulesObject.DispatchAllowRestrictForActiveSchedules(unrestrictedLM, true);
                            }
                            else
                            {
                                SchedulesObject.DispatchAllowRestrictForActiveSchedules(unrestrictedLM, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Heartbeat forwarder timer elapsed function.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ElapsedEventArgs"/> instance containing the event data</param>
        private void heartBeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Each tick takes a fresh sync packet number, so heartbeats and personnel messages
                // share one numbering sequence.
                Messages.HeartBeat messageHeartBeat = new Messages.HeartBeat
                    {
                        MessageHeader =
                        {
                            PacketID = SyncPacketID.ToString(CultureInfo.InvariantCulture)
                        }
                    };
                this.SyncHeartBeatMessage(messageHeartBeat.Serialize());
            }
            catch (ArgumentException argumentException)
            {
                // Socket failures are handled inside SyncHeartBeatMessage(byte[]), so only
                // argument errors reach this handler.
                string exception = String.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.Sync_CallbackFromTOW().Exception Details: {0}",
                    argumentException.Message);
                Helper.WriteErrorLog(exception);
                Helper.WriteTraceLog(exception);
            }
            finally
            {
                // The one-shot timer is re-armed whether or not the send failed, unless
                // UnInitailize has cleared the flag.
                if (this.syncheartbeatInitialized)
                {
                    this.heartBeatTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Sends a synchronization heart beat message.
        /// </summary>
        private void SyncHeartBeatMessage()
        {
            // Builds a heartbeat the same way a timer tick does. It is sent right after the
            // connection comes up, so the first heartbeat does not wait a full interval.
            Messages.HeartBeat messageHeartBeat = new Messages.HeartBeat
                {
                    MessageHeader =
                    {
                        PacketID = SyncPacketID.ToString(CultureInfo.InvariantCulture)
                    }
                };
            this.SyncHeartBeatMessage(messageHeartBeat.Serialize());
        }

        /// <summary>
        /// Processes the synchronization client data received.
        /// </summary>
        /// <param name="clientConnection">The client connection.</param>
        /// <param name="bytes">The bytes.</param>
        /// <param name="byteToRead">The byte to read.</param>
        public void ProcessSyncClientDataReceived(ClientConnection clientConnection, byte[] bytes, int byteToRead)
        {
            try
            {
                if (bytes != null)
                {
                    // Only the first byteToRead bytes are decoded for the log and the function
                    // code, but the whole buffer is passed on to ProcessSyncMessages.
                    string data = Encoding.ASCII.GetString(bytes, 0, byteToRead);

                    Helper.WriteTraceLog("Sync DataReceived ::" + data);

                    // Characters 3 and 4 hold a two-digit function code; for example, "05" at
                    // those positions yields FunctionTypes value 5. A message shorter than five
                    // characters makes Substring throw ArgumentOutOfRangeException, which the
                    // handler below logs.
                    FunctionTypes functionType = (FunctionTypes)int.Parse(data.Substring(3, 2), CultureInfo.InvariantCulture);

                    this.ProcessSyncMessages(functionType, bytes);
                }
            }
            catch (ArgumentException argumentException)
            {
                string exception = String.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: ElevatorSystem.ProcessSyncClientDataReceived().Exception Details: {0}",
                    argumentException.Message);
                Helper.WriteErrorLog(exception);
                Helper.WriteTraceLog(exception);
            }
        }

        /// <summary>
        /// Dispatch Personnel Data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void DispatchPersonnelData(PersonnelMessage data, bool isDelete, long initTime)
        {
            // Stored before the null check so that the reply handler can measure turnaround from
            // this dispatch. Each later dispatch overwrites it.
            this.initCallTime = initTime;

            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            
            try
            {
                // An insert/change is sent unless this is a delete with all three batch numbers
                // empty. For example, isDelete true with BatchNumber2 set still sends
                // InsertChangePerson, while isDelete true with no batch numbers sends
                // DeletePersonnel.
                if (isDelete == false || !String.IsNullOrEmpty(data.BatchNumber1) || !String.IsNullOrEmpty(data.BatchNumber2) || !String.IsNullOrEmpty(data.BatchNumber3))
                {
                    Messages.InsertChangePerson message = new Messages.InsertChangePerson
                    {
                        MessageHeader =
                       {
                           PacketID = SyncPacketID.ToString(CultureInfo.InvariantCulture)
                       },
                        Personnel =
                       {
                           PersonID = data.PersonID,
                           FamilyName = data.FamilyName,
                           FirstName = data.FirstName,
                           Enterprise = String.Empty,
                           Company = data.Company,
                           ProfileName = data.ProfileName,
                           Department = String.Empty,
                           BatchNumber1 = data.BatchNumber1,
                           BatchNumber2 = data.BatchNumber2,
                           BatchNumber3 = data.BatchNumber3,
                           EntryDate = data.EntryDate,
                           ExitDate = data.ExitDate,
                           PhoneNumber = data.PhoneNumber,
                           HomeFloor = data.HomeFloor
                       },
                        ProtocolVersion = this.EsObject.ProtocolVersion,
                    };

                    // The cached elevator system is used here only for its Name in the trace line.
                    var jalvaroElevatorSystem = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(this.EsObject.ObjectID);
                    
                    Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Elevator: {0}; InsertChangePerson: {1}", jalvaroElevatorSystem.Name, Encoding.ASCII.GetString(message.Serialize())));

                    this.syncClient.SendData(message.Serialize());

                    // LastSyncLocalTime advances to the record's LastModifiedTime only after
                    // SendData returns without throwing, under a lock on the EsObject instance.
                    // Deletes do not advance it.
                    lock (this.EsObject)
                    {
                        this.EsObject.LastSyncLocalTime = data.LastModifiedTime;
                    }
                }
                else
                {
                    Messages.DeletePersonnel message = new Messages.DeletePersonnel
                    {
                        MessageHeader =
                       {
                           PacketID = SyncPacketID.ToString(CultureInfo.InvariantCulture)
                       },
                        PersonnelID = data.PersonID
                    };

                    var jalvaroElevatorSystem = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(this.EsObject.ObjectID);

                    Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Elevator: {0}; DeletePersonnel: {1}", jalvaroElevatorSystem.Name, Encoding.ASCII.GetString(message.Serialize())));

                    this.syncClient.SendData(message.Serialize());
                }
            }
            catch (ArgumentException argumentException)
            {
                // When building or sending fails, personnel sync is marked NotSynced and the
                // operation is reported as completed to the processor. The socket failure handler
                // below does the same.
                ServerObejcts.JalvaroElevatorSystem.UpdateSyncStatus(EsObject, PersonnelSyncState.NotSynced);
                ElevatorDriver.ElevatorInterface.Processor.PersonnelSyncOperationCompleted(EsObject);
                
                string exception = String.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: CommunicationManager.DispatchPersonneleData().Exception Details: {0}",
                    argumentException.Message);
                Helper.WriteErrorLog(exception);
                Helper.WriteTraceLog(exception);
            }
            catch (SocketException socketException)
            {
                ServerObejcts.JalvaroElevatorSystem.UpdateSyncStatus(EsObject, PersonnelSyncState.NotSynced);
                ElevatorDriver.ElevatorInterface.Processor.PersonnelSyncOperationCompleted(EsObject);

                string exception = String.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: CommunicationManager.DispatchPersonneleData().Exception Details: {0}",
                    socketException.Message);
                Helper.WriteErrorLog(exception);
                Helper.WriteTraceLog(exception);
            }
        }

        /// <summary>
        /// Dispatch zone access data.
        /// </summary>
        /// <param name="zoneAccessData">The zone access data.</param>
        public void DispatchZoneAccessData(ZoneAccess zoneAccessData)
        {
            // Uses the zone access packet counter. This method has no exception handling, so
            // serialization or send errors propagate to the caller.
            Messages.SetZoneAccess message = new Messages.SetZoneAccess
                {
                    MessageHeader =
                   {
                       PacketID = ZoneAccessPacketID.ToString(CultureInfo.InvariantCulture)
                   },
                    zone = zoneAccessData
                };

            var jalvaroElevatorSystem = ServerObejcts.JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(this.EsObject.ObjectID);

            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Elevator: {0}; Restricted Landing Matrix: {1}", jalvaroElevatorSystem.Name, Encoding.ASCII.GetString(message.Serialize())));

            this.syncClient.SendData(message.Serialize());
        }

        /// <summary>
        /// Sends the heart beat message to the synchronization server.
        /// </summary>
        public void SyncHeartBeatMessage(byte[] data)
        {
            try
            {
                // Sends only while a client exists. After UnInitailize sets syncClient to null, a
                // late timer tick sends nothing.
                if (this.syncClient != null)
                {
                    Helper.WriteTraceLog("Synchronization HeartBeat Message::" + Encoding.ASCII.GetString(data));
                    this.syncClient.SendData(data);
                }
            }
            catch (SocketException socketException)
            {
                // Socket errors are logged and not rethrown, so the timer's finally block still
                // re-arms it.
                string exception = String.Format(
                    CultureInfo.InvariantCulture,
                    "Exception: CommunicationManager.SyncHeartBeatMessage().Exception Details: {0}",
                    socketException.Message);
                Helper.WriteErrorLog(exception);
                Helper.WriteTraceLog(exception);
            }
        }

        /// <summary>
        /// Processes the sync messages.
        /// </summary>
        /// <param name="functiontype">The functiontype.</param>
        /// <param name="data">The data.</param>
        public void ProcessSyncMessages(FunctionTypes functiontype, byte[] data)
        {
            // Each recognised reply writes its packet number into SyncPacketID, so the next
            // outgoing sync message continues from the peer's number. For example, a reply with
            // packet number 41 makes the next read return 42.
            Helper.WriteTraceLog(functiontype.ToString());
            try
            {
                switch (functiontype)
                {
                    case FunctionTypes.HeartBeat:
                        Messages.HeartBeat heartBeat = new Messages.HeartBeat();
                        heartBeat.DeSerialize(data);
                        SyncPacketID = int.Parse(heartBeat.MessageHeader.PacketID, CultureInfo.InvariantCulture);
                        // Heartbeat replies notify the elevator system through
                        // HeartbeatReceivedForDataExchangePort and mark the connection up. They
                        // resume no queue.
                        this.EsObject.HeartbeatReceivedForDataExchangePort();
                        this.ConnectionStatus = true;
                        break;

                    case FunctionTypes.InsertChangePerson:
                    case FunctionTypes.InsertChangePersonEcho:
                        Messages.InsertChangePerson addEditPersonnel = new Messages.InsertChangePerson();
                        addEditPersonnel.DeSerialize(data);
                        SyncPacketID = int.Parse(addEditPersonnel.MessageHeader.PacketID, CultureInfo.InvariantCulture);
                        // An error response leaves the sync queue unresumed. Only a reply without
                        // an error records turnaround and resumes the queue.
                        if (!this.IsResponseError(addEditPersonnel.MessageHeader))
                        {
                            if (PerformanceCounters.TatPerformanceAggregateForSync != null)
                            {
                                // Turnaround is DateTime.UtcNow ticks minus initCallTime, in
                                // 100-nanosecond ticks; a dispatch 2 ms earlier adds 20000. The
                                // value is meaningful only if the caller passed a UtcNow tick
                                // count. The base counter is incremented once per sample.
                                PerformanceCounters.TatPerformanceAggregateForSync.IncrementBy(DateTime.UtcNow.Ticks - this.initCallTime);
                                PerformanceCounters.AverageDurationBaseForTatForSync.Increment();
                                PerformanceCounters.TatPerformanceAggregateForSync.NextValue();
                            }
                            this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
                        }
                        
                        break;
                    case FunctionTypes.DeletePersonnel:
                    case FunctionTypes.DeletePersonnelEcho:
                        Messages.DeletePersonnel deletePersonnel = new Messages.DeletePersonnel();
                        deletePersonnel.DeSerialize(data);
                        // Delete replies resume the sync queue but record no turnaround.
                        SyncPacketID = int.Parse(deletePersonnel.MessageHeader.PacketID, CultureInfo.InvariantCulture);
                        if (!this.IsResponseError(deletePersonnel.MessageHeader))
                        {
                            this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
                        }

                        break;
                    case FunctionTypes.RestrictedLandingMatrix:
                    case FunctionTypes.RestrictedLandingMatrixEcho:
                        Messages.SetZoneAccess zoneAccess = new Messages.SetZoneAccess();
                        zoneAccess.DeSerialize(data);
                        // The zone access reply overwrites the sync counter, not
                        // ZoneAccessPacketID, and resumes the zone access queue.
                        SyncPacketID = int.Parse(zoneAccess.MessageHeader.PacketID, CultureInfo.InvariantCulture);
                        if (!this.IsResponseError(zoneAccess.MessageHeader))
                        {
                            this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.ZoneAccessQueueId);
                        }

                        break;
                    default:
                        {
                            // Any other function type records turnaround into the call-type
                            // counters and resumes all three queues, whatever its content.
                            if (PerformanceCounters.TatPerformanceAggregateCallType != null)
                            {
                                PerformanceCounters.TatPerformanceAggregateCallType.IncrementBy(DateTime.UtcNow.Ticks - this.initCallTime);
                                PerformanceCounters.AverageDurationBaseForTatCallType.Increment();
                                PerformanceCounters.TatPerformanceAggregateCallType.NextValue();
                            }

                            this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
                            this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.ZoneAccessQueueId);
                            this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.UnrestrictedZoneAccessQueueId);
                            break;
                        }
                }
            }
            catch (ArgumentException argumentException)
            {
                // A reply that raises an argument error, for example a packet number that does not
                // parse as an argument, resumes all three queues as in the default case before
                // logging.
                this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
                this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.ZoneAccessQueueId);
                this.EsObject.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.UnrestrictedZoneAccessQueueId);
                String exception = String.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ProcessSyncMessages().Exception Details: {0}", argumentException.Message);
                Helper.WriteErrorLog(exception);
                Helper.WriteTraceLog(exception);
            }
        }

        /// <summary>
        /// Five error codes count as a failed reply and are logged. Any other code is not treated
        /// as a failure, but its ErrorMessage is still logged when present.
        /// </summary>
        private bool IsResponseError(MessageHeader mh)
        {
            bool isErrorResponse = false;
            switch (mh.ErrorCode)
            {
                case ErrorCodes.InvalidRow1:
                case ErrorCodes.InvalidRow2:
                case ErrorCodes.ParseError:
                case ErrorCodes.SyncError:
                case ErrorCodes.UnknownError:
                    Helper.WriteErrorLog(mh.ErrorMessage);
                    Helper.WriteTraceLog(mh.ErrorMessage);
                    isErrorResponse = true;
                    break;
                default:
                    if (!String.IsNullOrEmpty(mh.ErrorMessage))
                    {
                        Helper.WriteErrorLog(mh.ErrorMessage);
                        Helper.WriteTraceLog(mh.ErrorMessage);
                    }
                    break;
            }

            return isErrorResponse;
        }

        /// <summary>
        /// IDisposable method.
        /// </summary>
        public void Dispose()
        {
            // Runs the cleanup below and suppresses finalization, since the class declares no
            // finalizer work of its own.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases only the heartbeat timer, whatever the value of disposing. The client
        /// connection is disconnected by UnInitailize, not here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.heartBeatTimer != null)
            {
                this.heartBeatTimer.Dispose();
            }
        }
    }
}
