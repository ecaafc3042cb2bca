/*
 * Runs one Galaxy intrusion panel over two TCP links: a client connection to the panel's command
 * port, and a server on the alarm port that takes one panel connection at a time. Command-port
 * requests are built from a protocol command's message sequence into FunctionInfo entries on
 * TransactionQueue, and the events JobAdded, ResetJob and SetJob pass this controller to whatever
 * worker listens. Each command-port reply is judged against the shared protocol context's last
 * sent command, which decides whether to move to the next job, resend, or reconnect. Reply
 * payloads go through a synchronized queue to a dedicated parser thread, which hands parsed data
 * to the business layer. Alarm-port commands and replies go through the IQueueProcessor's alarm
 * queues instead. Static cache callbacks for panel creation, change and deletion build, rebuild or
 * dispose controllers in GalaxyServerComponent.PanelControllersCollection.
 */
using System;
using System.Collections;
using Queue = System.Collections.Queue;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.ThreadPool;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using ProtocolInterface;
using TransportLibrary.v2;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.Properties;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Instances live in GalaxyServerComponent.PanelControllersCollection under the panel's
    /// ObjectKey. The static handlers and TerminateAndConnect take an instance out of that
    /// collection before disposing it, and they add a new controller only when the key is free.
    /// </summary>
    public class GalaxyPanelController : IDisposable
    {
        #region Pivate Fileds

        /// <summary>
        /// The cache callbacks are kept in static readonly fields, so LoadCache registers the same
        /// delegate instances on each call instead of building new ones.
        /// </summary>
        private static readonly EventHandler GalaxyPanelObjectCreatedHandler = GalaxyPanelObjectCreated;
        private static readonly EventHandler GalaxyPanelObjectDeletedHandler = GalaxyPanelObjectDeleted;
        private static readonly EventHandler GalaxyPanelObjectChangedHandler = GalaxyPanelObjectChanged;
        /// <summary>
        /// Used only as the 10 ms pause that SyncObjectCreation takes between two queued items.
        /// </summary>
        private const int MAX_NOTVALID_ACK = 10;
        /// <summary>
        /// The command-port TCP client. ConnectToHardware disconnects and replaces it, and Dispose
        /// disconnects it and sets it to null. WriteData sends on it only while
        /// clientConnectionState is Connected.
        /// </summary>
        private TransportLibrary.v2.ClientConnection _transportLayer;
        /// <summary>
        /// The TCP server opened on the panel's alarm port. DisposeAlarmChannel stops it, and
        /// ConnectToHardwareAlarmPort assigns a new server over it.
        /// </summary>
        private TransportLibrary.v2.Server _alarmTransportLayer;
        /// <summary>
        /// The one alarm-port client currently accepted. ClientCreated disconnects any earlier one
        /// before storing the new one, so at most one alarm link is kept at a time.
        /// </summary>
        private TransportLibrary.v2.ClientConnection _alarmConnection;
        private readonly ReaderWriterLockSlim _lockForAlarmProtocolLayerContext = new ReaderWriterLockSlim();
        private readonly ReaderWriterLockSlim _lockForProtocolLayerContext = new ReaderWriterLockSlim();
        /// <summary>
        /// Holds the alarm send and alarm receive queues, addressed by QueueIdentifierEnum values
        /// converted to int. The disconnect, error, teardown and delete paths discard those queues,
        /// so stale alarm commands are not carried into a new link.
        /// </summary>
        private IQueueProcessor _queueProcessor;
        /// <summary>
        /// Created lazily by whichever method first needs the command factory. SyncObjectCreation
        /// parses with it, and ProcessReceivedAlarmPacket queues alarm replies for parsing only
        /// when it is not null.
        /// </summary>
        private GalaxyProtocolLibrary.ProtocolLayer _protocolLayer;
        /// <summary>
        /// Created once in the constructor and never reassigned. PrepareData receives it by ref and
        /// records LastSentMsg on it. Reply handling reads it back for LastSentMsg, the sync byte,
        /// and the zone, area and output number lists.
        /// </summary>
        private object _protocolLayerContext;
        /// <summary>
        /// The alarm-port counterpart of the command-port context. It is also built once in the
        /// constructor and exposed through GetAlarmProtocolLayerContext.
        /// </summary>
        private object _alarmProtocolLayerContext;
        /// <summary>
        /// Built with this controller in the constructor. Dispose unregisters its object-key client
        /// callback.
        /// </summary>
        private readonly VirtualKeyPadController _virtualKeyPadController;
        /// <summary>
        /// The parser thread that runs SyncObjectCreation. ProcessDataWithQueue starts it when it
        /// is missing, stopped or aborted. It ends when _ObjectCreationEvent[1] is set.
        /// </summary>
        private Thread _objectCreationThread;
        /// <summary>
        /// Reached only through the synchronized wrapper _QSyncObjectCreation. Items are
        /// GalaxyEventArgs, either reply payloads to parse or a synchronization-complete marker.
        /// </summary>
        private Queue _QObjectCreation = new Queue();
        public Queue _QSyncObjectCreation;
        /// <summary>
        /// Index 0 means work is queued and index 1 means stop. When both are set,
        /// WaitHandle.WaitAny returns the lower index, so the parser drains pending work before it
        /// sees the stop signal.
        /// </summary>
        public ManualResetEvent[] _ObjectCreationEvent = new ManualResetEvent[2];
        /// <summary>
        /// A snapshot of the panel taken in the constructor. It supplies the ids, name and account
        /// number, and its IsOnline flag follows SetCommandPortlOnlineStatus.
        /// </summary>
        private readonly GalaxyLocalPanel galaxyPanel;
        private byte[] LastByteData = null;
        private int NotVaildAck = 0;
        /// <summary>
        /// Set only when a KeypadInitiateCommand reply carries data. While it is false,
        /// SendStatusCommand does nothing and any retry exhaustion forces a reconnect.
        /// </summary>
        private bool _intialHandshakeCompleted = false;
        /// <summary>
        /// Counts replies that arrive once the current message's retries are spent, and is cleared
        /// by a valid reply. After the handshake, reaching MAX_MISSED_MESSAGE (5) triggers a
        /// reconnect.
        /// </summary>
        private int _missedMessages = 0;
        private int MAX_MISSED_MESSAGE = 5;
        /// <summary>
        /// When true, raw frames, disconnects, offline marks and disposal push LCD updates to
        /// clients through RaiseLcdUpadateEvent.
        /// </summary>
        public bool virtualKeypadMode;
        /// <summary>
        /// Tracks the command connection's last reported state. WriteData drops outgoing bytes
        /// unless it is Connected.
        /// </summary>
        private TransportLibrary.v2.ConnectionState clientConnectionState;
        /// <summary>
        /// True only between a handshake reply and the next disconnect. InitiatePanelComm polls it,
        /// and CheckHeartBeat reads it to decide on Offline.
        /// </summary>
        public bool isOnline = false;
        /// <summary>
        /// Held by the heartbeat from its isOnline check through its Offline write, and by the handshake's Online
        /// write, so an Offline decided before the handshake is never written after its Online.
        /// </summary>
        private readonly object commandStatusLock = new object();
        /// <summary>
        /// Stamped on disconnect, on handshake, and on each heartbeat during synchronization.
        /// CheckHeartBeat measures the offline threshold from it in whole minutes.
        /// </summary>
        private DateTime LastStatusCheckTime = DateTime.UtcNow;
        public bool isSynchronizationInprogress = false;
        /// <summary>
        /// Outgoing command-port work in send order. Both insert overloads lock this object, so
        /// rebuilding the queue for a front insert cannot interleave with another insert.
        /// </summary>
        public ConcurrentQueue<FunctionInfo> TransactionQueue { get; set; } = new ConcurrentQueue<FunctionInfo>();
        /// <summary>
        /// Receives the context's LastSentMsg for each command-port send. It is replaced with an
        /// empty queue on reset, on termination and when synchronization starts.
        /// </summary>
        private ConcurrentQueue<GalaxyProtocolLibrary.Common.CommandType> _sendTrack;
        /// <summary>
        /// Alarm commands in the order they were sent. ProcessReceivedAlarmPacket dequeues one per
        /// reply to learn which command the reply answers.
        /// </summary>
        private ConcurrentQueue<GalaxyProtocolLibrary.Common.CommandType> _alarmSendTrack;
        /// <summary>
        /// Set to Synchronization by SynchronizePanel and put back to Unknown by the
        /// OperationComplete setter. While it is Synchronization, a disconnect marks the
        /// synchronization as failed and CheckHeartBeat keeps restarting the offline timer.
        /// </summary>
        public OperationEnums CurrentOperation;
        public ComOperationEnums ComCurrentOperation;
        private bool _operationComplete;
        private bool _comoperationComplete;

        /// <summary>
        /// The bytes of the last frame that SendMessage wrote to the command port.
        /// </summary>
        public byte[] LastMessage;
        /// <summary>
        /// Recreated on every ConnectToHardware call, so each connection starts with empty area,
        /// zone and output state. zoneStatus.ZoneAreaPair feeds CreateZoneAreaPair when
        /// synchronization completes.
        /// </summary>
        public GalaxyAreaPersistence areaStatus;
        public GalaxyOutputPersistence outputStatus;
        public GalaxyZonePersistence zoneStatus;

        #endregion Pivate Fileds

        #region Properties

        public IQueueProcessor QueueProcessor
        {
            get { return _queueProcessor; }
        }

        /// <summary>
        /// These identity properties read the galaxyPanel snapshot, so they keep their
        /// constructor-time values until the controller is rebuilt.
        /// </summary>
        public int PanelObjectId
        {
            get { return galaxyPanel.ObjectId; }
        }

        public int AccountNumber
        {
            get { return galaxyPanel.AccountNumber; }
        }

        public Guid PanelGuid
        {
            get { return galaxyPanel.Guid; }
        }

        public ObjectKey PanelObjectKey
        {
            get { return galaxyPanel.ObjectKey; }
        }

        public string PanelName
        {
            get { return galaxyPanel.Name; }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Builds the contexts, queue processor, panel snapshot, keypad controller, creation queue
        /// and events, wires the private signal events, registers with MyThreadPool, and connects
        /// only enabled panels. Any exception is logged and swallowed, so the object is still
        /// returned with whatever was set before the throw. For example, a non-numeric
        /// PanelAccountNumber makes int.Parse throw, which leaves galaxyPanel null and the worker
        /// unassigned.
        /// </summary>
        public GalaxyPanelController(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel)
        {
            try
            {
                // Separate contexts for the two ports, so alarm traffic does not overwrite the
                // command port's LastSentMsg or sync byte.
                _protocolLayerContext = new GalaxyProtocolLibrary.ProtocolLayerContext();
                _alarmProtocolLayerContext = new GalaxyProtocolLibrary.ProtocolLayerContext();

                _queueProcessor = new QueueProcessor();
                // Subscribed here so the processor has a failure handler from the start. The
                // handler itself does nothing.
                _queueProcessor.OperationFailed += QueueProcessorOnOperationFailed;

                galaxyPanel = new GalaxyLocalPanel()
                {
                    ObjectKey = panel.ObjectKey,
                    ObjectId = panel.ObjectID,
                    Guid = panel.GUID,
                    IsOnline = (panel.CommandChannelStatus == ChannelStatusEnum.Online),
                    Name = panel.Name,
                    AccountNumber = int.Parse(panel.PanelAccountNumber)
                };
                _virtualKeyPadController = new VirtualKeyPadController(this);
                // The synchronized wrapper makes Enqueue from the receive path and Dequeue on the
                // parser thread safe for Queue.
                _QSyncObjectCreation = Queue.Synchronized(_QObjectCreation);
                // Both events start unsignaled, so the parser thread blocks in WaitAny until work
                // is queued or it is told to stop.
                _ObjectCreationEvent[0] = new ManualResetEvent(false);
                _ObjectCreationEvent[1] = new ManualResetEvent(false);
                #region Event Handlers For ThreadPool
                // Wires SignalEnque to raise JobAdded, and WaitDequeue to raise JobAdded with its
                // extra flag set.
                EnqueSignal += new Signal(_workerQueue_EnqueSignal);
                WaitProcess += new Signal(_workerQueue_WaitProcess);
                #endregion
                MyThreadPool.Instance.AssignThread(this);

                // Connected last: on a fast link the connection is up (and its handshake queued) at
                // once, and the worker that sends it must already be registered.
                // A disabled panel gets a controller and a worker thread but no connections.
                if (panel.Enabled)
                {
                    // The main board zone is created in persistence before any connection opens,
                    // so it exists before replies start updating zone state.
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.CreateMainBoardZone(panel);

                    ConnectToHardware(panel);
                    ConnectToHardwareAlarmPort(panel);
                }


            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.GalaxyPanelController(Constructor).  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The queue is created on first use, because nothing before that point guarantees it is
        /// set.
        /// </summary>
        public void EnqueueReceiveResponse(GalaxyProtocolLibrary.Common.CommandType message)
        {
            if (_sendTrack == null)
            {
                _sendTrack = new ConcurrentQueue<GalaxyProtocolLibrary.Common.CommandType>();
            }
            _sendTrack.Enqueue(message);
        }

        public void EnqueueAlarmReceiveResponse(GalaxyProtocolLibrary.Common.CommandType message)
        {
            if (_alarmSendTrack == null)
            {
                _alarmSendTrack = new ConcurrentQueue<GalaxyProtocolLibrary.Common.CommandType>();
            }
            _alarmSendTrack.Enqueue(message);
        }

        /// <summary>
        /// Swaps in a fresh queue rather than draining the old one. Anything tracked before the
        /// call no longer counts.
        /// </summary>
        public void ResetSendTrack()
        {
            _sendTrack = new ConcurrentQueue<GalaxyProtocolLibrary.Common.CommandType>();
        }

        public void ResetAlarmSendTrack()
        {
            _alarmSendTrack = new ConcurrentQueue<GalaxyProtocolLibrary.Common.CommandType>();
        }

        /// <summary>
        /// Returns the shared command-port context object. Callers cast it to
        /// GalaxyProtocolLibrary.ProtocolLayerContext before reading LastSentMsg or the number
        /// lists.
        /// </summary>
        public object GetProtocolLayerContext()
        {
            try
            {
                return _protocolLayerContext;
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.GetProtocolLayerContext().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
            return null;
        }

        public object GetAlarmProtocolLayerContext()
        {
            try
            {
                return _alarmProtocolLayerContext;
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.GetAlarmProtocolLayerContext().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
            return null;
        }

        /// <summary>
        /// Reconnects the command port. It disconnects any current client, resets the persisted
        /// zone, area and output statuses, builds and subscribes a new client, connects, and then
        /// starts fresh status objects. Failures are logged and not rethrown, so callers continue
        /// as if the call succeeded.
        /// </summary>
        public void ConnectToHardware(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel)
        {
            try
            {
                GalaxyServerHelper.WriteTraceLog(string.Format("ConnectToHardware"));
                if (_transportLayer != null)
                {
                    _transportLayer.Disconnect();
                }

                // Statuses are reset before the connect, so stale states are not shown while the
                // link is down or still being set up.
                SetDefaultStatus(panel.GUID);
                CreateTransportLayer(panel);
                // Handlers are attached before Connect, so a Connected event raised during Connect
                // reaches ConnectionStatusChanged and queues the opening request.
                _transportLayer.ConnectionStatusChanged += ConnectionStatusChanged;
                _transportLayer.ErrorOccured += ErrorOccured;
                _transportLayer.DataReceived += DataReceived;
                _transportLayer.Connect();

                areaStatus = new GalaxyAreaPersistence();
                zoneStatus = new GalaxyZonePersistence();
                outputStatus = new GalaxyOutputPersistence();
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.ConnectToHardware().  Exception Details: {0}", ex.Message));
            }
        }

        private void SetDefaultStatus(Guid panelGuid)
        {
            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateAllZoneStatusToDefault(panelGuid);
            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.UpdateAllPartitionStatusToDefault(panelGuid);
            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.UpdateAllOutputStatusToDefault(panelGuid);
        }

        /// <summary>
        /// Opens a TCP server on HostIPAddress and AlarmPort. Each connection it accepts arrives
        /// through ClientCreated, its errors through AlarmConnErrorOccured, and its data through
        /// AlarmConnDataReceived.
        /// </summary>
        private void ConnectToHardwareAlarmPort(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel)
        {
            try
            {
                _alarmTransportLayer = TransportLibrary.v2.Server.GetServer(new Dictionary<string, object>()
                {
                    {ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpServer},
                    {ConnectionParamsNames.IP_ADDRESS, panel.HostIPAddress},
                    {ConnectionParamsNames.PORT, panel.AlarmPort}
                });


                _alarmTransportLayer.ClientCreated += ClientCreated;
                _alarmTransportLayer.ErrorOccured += AlarmConnErrorOccured;
                _alarmTransportLayer.DataReceived += AlarmConnDataReceived;
                _alarmTransportLayer.Start();
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.ConnectToHardwareAlarmPort().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Accepts a new alarm-port client. An existing client is dropped first, together with its
        /// tracked commands and both alarm queues, so replies on the new link are not matched to
        /// commands sent on the old one. It then marks the alarm channel Online, hooks status
        /// changes, and starts the alarm exchange with a DummyCommand.
        /// </summary>
        private void ClientCreated(ClientConnection clientConnection)
        {
            try
            {

                if (_alarmConnection != null)
                {
                    _alarmConnection.Disconnect();
                    _alarmConnection = null;
                    ResetAlarmSendTrack();
                    if (_queueProcessor != null)
                    {
                        _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                        _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmReceiveQueue));
                    }
                }
                _alarmConnection = clientConnection;


                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetAlarmChannelStatus(galaxyPanel.ObjectKey, ChannelStatusEnum.Online);



                if (_alarmConnection != null)
                {
                    // The handler is assigned with = rather than added, so this connection reports
                    // status changes to AlarmConnectionStatusChanged only.
                    _alarmConnection.ConnectionStatusChanged = AlarmConnectionStatusChanged;
                }
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                if (galaxyPanel != null)
                {
                    parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                }
                // The DummyCommand opens the alarm chain. ProcessReceivedAlarmPacket picks the
                // next command from the reply to it.
                SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.DummyCommand, parameters, true, 0x15f90, 3);
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.ClientCreated().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Mirrors the alarm connection state into persistence. On disconnect it also clears
        /// tracking and both alarm queues, so a later client starts clean. States other than
        /// Connected and Disconnected are ignored.
        /// </summary>
        private void AlarmConnectionStatusChanged(Communication communication, ConnectionState connectionState)
        {
            try
            {
                if (galaxyPanel == null)
                {
                    return;
                }

                switch (connectionState)
                {

                    case ConnectionState.Connected:

                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetAlarmChannelStatus(galaxyPanel.ObjectKey, ChannelStatusEnum.Online);

                        break;

                    case ConnectionState.Disconnected:

                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetAlarmChannelStatus(galaxyPanel.ObjectKey, ChannelStatusEnum.Offline);


                        ResetAlarmSendTrack();
                        if (_queueProcessor != null)
                        {
                            _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                            _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmReceiveQueue));
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ConnectionStatusChanged() for Panel {0}.  Exception Details: {1}", galaxyPanel.Name, ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Builds the command-port TCP client. The timeout is AppConfigReader.ConnectionTimeOut
        /// minutes in milliseconds, so a value of 2 gives 60 * 1000 * 2 = 120000 ms. Errors are
        /// logged here, and the caller then fails at its next use of the field.
        /// </summary>
        private void CreateTransportLayer(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel)
        {
            try
            {
                _transportLayer = ClientConnection.GetClientConnection(new Dictionary<string, object>()
                {
                    {ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient},
                    {ConnectionParamsNames.IP_ADDRESS, panel.IPAddress},
                    {ConnectionParamsNames.PORT, panel.CommandPort},
                    {ConnectionParamsNames.CONNECTION_TIMEOUT, 60 * 1000 * AppConfigReader.ConnectionTimeOut}
                });
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.CreateTransportLayer().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Handles command-port state changes. On Connected it clears queued work and queues the
        /// SystemInfoCommand sequence. Any other state is treated as a disconnect: the panel goes
        /// offline locally, pending work stops, and a synchronization in progress is marked failed.
        /// </summary>
        private void ConnectionStatusChanged(Communication communication, ConnectionState connectionState)
        {
            try
            {
                if (galaxyPanel == null)
                {
                    return;
                }

                // Cleared on every change, so the first SystemControlCommand reply after a
                // reconnect queues one SystemStatusCommand again.
                galaxyPanel.SystemStatusRequested = false;
                if (connectionState == ConnectionState.Connected)
                {
                    GalaxyServerHelper.WriteCommunicationTraceLog(
                            "Connection State Changed Panel '" + galaxyPanel.Name + "' is Connected");
                    clientConnectionState = ConnectionState.Connected;
                    // Work left from the previous connection is dropped before the opening
                    // sequence is queued. ProcessNextJob then raises ResetJob to the worker.
                    ClearTransactionQueue();
                    ProcessNextJob();

                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    if (galaxyPanel != null)
                    {
                        parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                    }
                    List<FunctionInfo> messages = new List<FunctionInfo>();

                    if(_protocolLayer == null)
                    {
                        _protocolLayer = new GalaxyProtocolLibrary.ProtocolLayer();
                    }

                    // Every message in the SystemInfoCommand sequence is queued as one batch at
                    // the front, ahead of anything added later. Because the queue was just
                    // cleared, they are the only entries at that moment.
                    IProtocolCommand command = _protocolLayer.GetCommandFactory().GetCommand(GalaxyProtocolLibrary.Common.CommandType.SystemInfoCommand.ToString());
                    if (command != null)
                    {
                        foreach (IProtocolMessage protocolMessage in command.GetMessageSequence())
                        {
                            messages.Add(new FunctionInfo(
                                protocolMessage,
                                parameters,
                                GalaxyProtocolLibrary.Common.CommandType.None));
                        }
                    }

                    if (messages.Count > 0)
                    {
                        InsertIntoTransactionQueue(messages.ToArray(),0);
                    }
                }
                else
                {
                    // The timer starts at the moment of disconnect. With an OfflineThreshold of 5,
                    // a heartbeat 5 or more minutes later marks the panel Offline unless a
                    // handshake has set isOnline again.
                    LastStatusCheckTime = DateTime.UtcNow;
                    isOnline = false;
                    clientConnectionState = ConnectionState.Disconnected;
                    if (galaxyPanel != null)
                    {
                        GalaxyServerHelper.WriteCommunicationTraceLog(
                            "Connection State Changed Panel '" + galaxyPanel.Name + "' is Disconnected");
                        // Cancels the retry watch and stops the current job, so nothing is resent
                        // into a closed link.
                        RetryWatcher.RemoveFromResponse(this);
                        StopJob();
                        ClearTransactionQueue();
                        // A synchronization cut by a disconnect is marked SynchronizationFailed in
                        // storage and the journal. Completing the operation on the controller
                        // registered under this key then clears CurrentOperation.
                        if (galaxyPanel != null && CurrentOperation == OperationEnums.Synchronization)
                        {
                            SetCommandPortlOnlineStatus(ChannelStatusEnum.Offline);
                            ClientServerConnection.Instance.UpdateObject(galaxyPanel.ObjectKey, new string[] { "SynchronizationStatus" },
                                    new object[] { PanelSynchronizeStatus.SynchronizationFailed });
                            var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(galaxyPanel.ObjectId);
                            if (panel != null)
                            {
                                GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(panel, PanelSynchronizeStatus.SynchronizationFailed);
                            }
                            GalaxyPanelController controller;
                            GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey, out controller);
                            if (controller != null)
                            {
                                controller.OperationComplete = true;
                                controller.CurrentOperation = OperationEnums.Unknown;
                            }
                        }
                        // An empty LCD update tells keypad clients the link is gone.
                        if (virtualKeypadMode)
                            RaiseLcdUpadateEvent(string.Empty, false);
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ConnectionStatusChanged() for Panel {0}.  Exception Details: {1}", galaxyPanel.Name, ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Form set of functions for send off panel command.
        /// </summary>
        /// <param name="commandName">The command name.</param>
        /// <param name="parameters">The parameters for request panel command</param>
        public FunctionInfo FormGalaxyCommand(GalaxyProtocolLibrary.Common.CommandType commandName, Dictionary<string, object> parameters)
        {

            try
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "SendGalaxyCommand().  Message: {0}", commandName.ToString()));

                if (_protocolLayer == null)
                {
                    _protocolLayer = new GalaxyProtocolLibrary.ProtocolLayer();
                }

                IProtocolCommand command = _protocolLayer.GetCommandFactory().GetCommand(commandName.ToString());
                if (command != null)
                {
                    // Returns on the first message of the sequence, so only the first message of a
                    // multi-message command is wrapped. Null is returned when the command is
                    // unknown, its sequence is empty, or an exception is logged.
                    foreach (IProtocolMessage protocolMessage in command.GetMessageSequence())
                    {
                        return new FunctionInfo(protocolMessage, parameters, commandName);
                    }
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: FormGalaxyCommand().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
            return null;
        }

        /// <summary>
        ///  Send off panel command
        /// </summary>
        /// <param name="commandName">The command name.</param>
        /// <param name="parameters">The parameters for request panel command</param>
        public void SendKeyPadCommand(GalaxyProtocolLibrary.Common.CommandType commandName, Dictionary<string, object> parameters)
        {
            try
            {
                if (_protocolLayer == null)
                {
                    _protocolLayer = new GalaxyProtocolLibrary.ProtocolLayer();
                }

                IProtocolCommand command = _protocolLayer.GetCommandFactory().GetCommand(commandName.ToString());
                if (command != null)
                {
                    // Each message of the sequence is appended at the back and tagged
                    // KeypadSendCommand, whatever commandName was. SignalEnque runs even when
                    // nothing was queued.
                    foreach (IProtocolMessage protocolMessage in command.GetMessageSequence())
                    {
                        EnqueueTransaction(new FunctionInfo(protocolMessage, parameters,
                            GalaxyProtocolLibrary.Common.CommandType.KeypadSendCommand));
                    }
                }
                SignalEnque();
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                "Exception: SendKeyPadCommand().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Send off panel command
        /// </summary>
        /// <param name="commandName">The command name.</param>
        /// <param name="parameters">The parameters for request panel command</param>
        /// <param name="timeout">The time out value for sending the request to panel</param>
        /// <param name="retryCount">The retry count to send the packet</param>
        public void SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType commandName,
            Dictionary<string, object> parameters, bool isResponseNeeded, int timeout = 90000, int retryCount = 3)
        {
            try
            {
                if (_protocolLayer == null)
                {
                    _protocolLayer = new GalaxyProtocolLibrary.ProtocolLayer();
                }

                // For an unknown command name the factory yields null. The loop's dereference then
                // throws, and the exception is caught and logged, so nothing is queued.
                IProtocolCommand command = _protocolLayer.GetCommandFactory().GetCommand(commandName.ToString());

                foreach (IProtocolMessage protocolMessage in command.GetMessageSequence())
                {
                    int queueId = Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue);
                    // Each message in the sequence becomes its own AlarmSendQueueCommand on the
                    // alarm send queue. The queue processor delivers these in the order they are
                    // enqueued.
                    var sendQueueCommand = new AlarmSendQueueCommand(this, parameters)
                    {
                        IsResponseNeeded = isResponseNeeded,
                        ProtocolMessage = protocolMessage,
                        QueueIdentifier = queueId,
                        Timeout = AppConfigReader.RetryTimeOut,
                        RetryCount = AppConfigReader.RetryCount
                    };
                    _queueProcessor.Enqueue(queueId, sendQueueCommand);
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyServerHelper.SendGalaxyCommandToAlarmPort().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        private void ErrorOccured(Communication communication, TransportLibraryException transportLibraryException)
        {
        }

        /// <summary>
        /// Clears alarm tracking and marks the alarm channel Offline. That change can reach
        /// GalaxyPanelObjectChanged's AlarmChannelStatus case, which tears the alarm server down
        /// and reopens it.
        /// </summary>
        private void AlarmConnErrorOccured(Communication communication, TransportLibraryException transportLibraryException)
        {
            try
            {
                ResetAlarmSendTrack();
                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetAlarmChannelStatus(galaxyPanel.ObjectKey, ChannelStatusEnum.Offline);
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception:  GalaxyPanelController.AlarmConnErrorOccured().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Sleeps for AppConfigReader.CommandInterval before every command-port write, which spaces
        /// frames apart and blocks the calling thread for that time.
        /// </summary>
        public void SendDataToHardware(byte[] bytes)
        {
            try
            {
                Thread.Sleep(AppConfigReader.CommandInterval);
                GalaxyServerHelper.WriteTraceLog(string.Format("Panel: {0}, sending same packet again After Thread Sleep", galaxyPanel.Name));
                WriteData(bytes);
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.SendDataToHardware().  Exception Details: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Sends the current job's message. A SynchronizationCompleteCommand is not written to the
        /// panel: it is queued behind any pending parsed replies, so completion is processed after
        /// them. Any other message is prepared against the shared context, tracked, watched for
        /// retry, and written.
        /// </summary>
        public void SendMessage(GalaxyMessage galaxyMessage)
        {
            try
            {
                if (galaxyMessage.Command == GalaxyProtocolLibrary.Common.CommandType.SynchronizationCompleteCommand)
                {
                    var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(PanelObjectId);
                    if (panel != null)
                    {
                        var eventArgs = new GalaxyEventArgs()
                        {
                            id = GalaxyProtocolLibrary.Common.CommandType.SynchronizationCompleteCommand,
                            controller = this,
                            panel = panel
                        };
                        // The marker uses the same FIFO as ProcessDataWithQueue. Only
                        // ProcessDataWithQueue starts the parser thread, so the marker is handled
                        // by a thread that was started there.
                        _QSyncObjectCreation.Enqueue(eventArgs);
                        _ObjectCreationEvent[0].Set();
                    }
                    ProcessNextJob();
                }
                else
                {
                    object context = GetProtocolLayerContext();
                    if (galaxyMessage.ProtocolMessage != null)
                    {
                        // Parameters are copied onto the protocol message before PrepareData, so
                        // the bytes reflect this job's values.
                        galaxyMessage.ProtocolMessage.Parameter = galaxyMessage.Parameter;
                        byte[] data = galaxyMessage.ProtocolMessage.PrepareData(ref context);
                        GalaxyProtocolLibrary.ProtocolLayerContext prContext = context as GalaxyProtocolLibrary.ProtocolLayerContext;
                        if (prContext != null)
                        {
                            // PrepareData sets LastSentMsg on the shared context.
                            // ProcessReceivedPacket later switches on that value to judge the
                            // reply.
                            EnqueueReceiveResponse(prContext.LastSentMsg);
                        }
                        CurrentGalaxyMessage = galaxyMessage;
                        // CurrentGalaxyMessage and the retry watch are set before the write, so a
                        // quick reply finds them. The receive path removes the watch first thing.
                        RetryWatcher.AddForResponse(this);
                        // Each pass through here spends one retry. ProcessReceivedPacket treats a
                        // RetryCount of 0 as exhausted, so a message that starts at 3 reaches 0 on
                        // its third send.
                        galaxyMessage.RetryCount--;
                        SendDataToHardware(data);
                        LastMessage = data;
                        GalaxyServerHelper.WriteTraceLog(
                            string.Format("Message sent to galaxy panel: {0} command port : {1}", PanelName,
                                galaxyMessage.ProtocolMessage));
                    }
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: SendSendMessage : Send().  Exception Details: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Writes go out only while the client exists and is Connected. Otherwise the bytes are
        /// dropped without an error.
        /// </summary>
        private void WriteData(byte[] writeBytes)
        {
            try
            {
                if (_transportLayer != null && clientConnectionState == ConnectionState.Connected)
                {
                    _transportLayer.SendData(writeBytes);
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.WriteData().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Rebuilds this panel's controller from the current persisted panel through
        /// TerminateAndConnect. This instance is disposed and replaced when it is registered under
        /// the key. Nothing happens when the panel cannot be found.
        /// </summary>
        public void ReConnect()
        {
            GalaxyServerHelper.WriteTraceLog(string.Format("ReConnect"));
            try
            {
                var panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(PanelObjectId);
                if (panel != null)
                {
                    TerminateAndConnect(panel);
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.ReConnect().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Applies the same CommandInterval spacing as the command port. Bytes are dropped when no
        /// alarm client is connected.
        /// </summary>
        public void SendDataToAlarmHardware(byte[] bytes)
        {
            try
            {
                Thread.Sleep(AppConfigReader.CommandInterval);
                if (_alarmConnection != null)
                {
                    _alarmConnection.SendData(bytes);
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.SendDataToAlarmHardware().  Exception Details: {0}", ex.Message));
            }
        }
        #endregion

        #region Private Methods



        private void DataReceived(ClientConnection clientConnection, byte[] bytes, int byteToRead)
        {
            try
            {
                ProcessReceivedPacket(bytes, byteToRead);
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                      "Exception: GalaxyPanelController.DataReceived().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        private void AlarmConnDataReceived(ClientConnection clientConnection, byte[] bytes, int byteToRead)
        {
            try
            {
                ProcessReceivedAlarmPacket(bytes, byteToRead);
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                      "Exception: GalaxyPanelController.AlarmConnDataReceived().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Judges one command-port reply and decides what the job queue does next. Valid replies,
        /// or replies whose retries are spent, move to the next job. Anything else resends the last
        /// message. Spent retries before the handshake, or 5 misses in a row after it, rebuild the
        /// controller.
        /// </summary>
        private void ProcessReceivedPacket(byte[] databytes, int byteToRead)
        {
            try
            {
                if (databytes != null && byteToRead > 0)
                {
                    // The read is copied into an array of exactly byteToRead bytes, which
                    // Bytes2HexString turns into two hex characters per byte.
                    byte[] newByte = new byte[byteToRead];
                    Array.Copy(databytes, newByte, byteToRead);
                    string message = GalaxyProtocolLibrary.Helper.Bytes2HexString(newByte, byteToRead);
                    // The response code is the second byte. The data is everything between the
                    // first two bytes and the last byte. For a 5-byte frame, the 10 hex characters
                    // give response = characters 2–3 and data = characters 4–7, which are bytes 2
                    // and 3. A 3-byte frame gives empty data.
                    string response = message.Substring(2, 2);
                    string data = message.Substring(4, message.Length - 6);

                    var command = GalaxyProtocolLibrary.Common.CommandType.None;
                    bool isValidMessage = false;

                    // Any reply ends the retry watch for the outstanding message, including
                    // replies that are judged invalid below.
                    RetryWatcher.RemoveFromResponse(this);
                    // Send Acknowledgement
                    if (response == "83")
                    {
                        // A fixed acknowledgement frame is written back, and the method returns
                        // before the job logic below. For this frame there is no ProcessNextJob
                        // and no resend.
                        WriteData(GalaxyProtocolLibrary.Helper.HexString2Bytes("00034af7"));
                        if (virtualKeypadMode)
                            RaiseLcdUpadateEvent(message, false);
                        return;
                    }
                    // Process Positive, Negative and No response
                    if (response == "84" || response == "85" || response == "86")
                    {
                        // The command type is the last dot-separated segment of the current
                        // message's ToString. For example, "A.B.ArmSystemCommand" gives
                        // ArmSystemCommand. If no enum name matches, TryParse leaves the enum's
                        // zero value.
                        Enum.TryParse(Enumerable.Last(CurrentGalaxyMessage.ProtocolMessage.ToString().Split('.')),
                            out command);

                        GalaxyServerHelper.WriteTraceLog(string.Format(
                               "Message received from galaxy: {0} command channel - Response: {1},  byte stream: {2}, CommandType: {3}",
                               galaxyPanel.Name, response, message, command));
                        GalaxyProtocolLibrary.ProtocolLayerContext protocolLayerContext =
                            GetProtocolLayerContext() as GalaxyProtocolLibrary.ProtocolLayerContext;
                        if (protocolLayerContext != null)
                        {
                            // The switch uses the context's LastSentMsg, not the parsed command.
                            // The parsed command is only passed on for parsing and checked in the
                            // system status case.
                            switch (protocolLayerContext.LastSentMsg)
                            {
                                // Replies to these information fetches count as valid whatever
                                // their response code or data.
                                case GalaxyProtocolLibrary.Common.CommandType.SystemInfoCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.FetchSlaveInformationCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.FetchZoneInformationCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.FetchAreaInformationCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.FetchOutputInformationCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.FetchUserInformationCommand:
                                    isValidMessage = true;
                                    break;

                                case GalaxyProtocolLibrary.Common.CommandType.FetchPanelInformationCommand:
                                    // Only response code 84 with empty data counts as invalid
                                    // here. Any other combination lets the job move on.
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else
                                    {
                                        isValidMessage = true;
                                    }
                                    break;

                                // Response code 85 with data stores the sync byte first. Data of
                                // exactly 4 hex characters whose second byte is 37 journals a
                                // reset-bypass failure for the first zone in the context's zone
                                // list. Data of 8 or more characters (4 or more bytes) is parsed,
                                // accepted, and followed by a status refresh. A 6-character
                                // payload does neither, stays invalid, and is resent.
                                case GalaxyProtocolLibrary.Common.CommandType.SynchronizationCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length == 4 && data.Substring(2, 2) == "37")
                                        {
                                            var zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneIndexAndPanelGuid(protocolLayerContext.ZoneNumberList[0], PanelGuid);
                                            if (zone != null && zone.Enabled)
                                            {
                                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(zone, Resources.JournalLogStateSubCode_ResetBypassedInputFailed, JournalType.Zone);
                                            }
                                            isValidMessage = false;
                                        }
                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                            isValidMessage = true;
                                            SendStatusCommandNew();
                                        }
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // Uses the same 84/85 rules as synchronization. A 4-character
                                // rejection journals a bypass failure against the first zone in
                                // the context's zone list.
                                case GalaxyProtocolLibrary.Common.CommandType.BypassZoneCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.ResetBypassedZoneCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.GroupBypassZoneCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.GroupResetBypassedZoneCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length == 4 && data.Substring(2, 2) == "37")
                                        {
                                            var zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneIndexAndPanelGuid(protocolLayerContext.ZoneNumberList[0], PanelGuid);
                                            if (zone != null && zone.Enabled)
                                            {
                                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalZoneStatusActivity(zone, Resources.JournalLogStateSubCode_BypassInputFailed, JournalType.Zone);
                                            }
                                            isValidMessage = false;
                                        }
                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                            isValidMessage = true;
                                            SendStatusCommandNew();
                                        }
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // Uses the same rules. A rejection is written to the trace log
                                // with the first area number instead of being journaled.
                                case GalaxyProtocolLibrary.Common.CommandType.DisarmSystemCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.GroupDisarmSystemCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length == 4 && data.Substring(2, 2) == "37")
                                        {
                                            GalaxyServerHelper.WriteTraceLog("DisarmSystemCommand failed for galaxy panel: " + galaxyPanel.Name + " AreaNumber " + protocolLayerContext.AreaNumberList[0].ToString());
                                            isValidMessage = false;
                                        }
                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                            isValidMessage = true;
                                            SendStatusCommandNew();
                                        }
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // Same as disarm. Here the status refresh is queued before the
                                // reply is marked valid, which has no effect on the outcome.
                                case GalaxyProtocolLibrary.Common.CommandType.ArmSystemCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.GroupArmSystemCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length == 4 && data.Substring(2, 2) == "37")
                                        {
                                            GalaxyServerHelper.WriteTraceLog("ArmSystemCommand failed for galaxy panel: " + galaxyPanel.Name + " AreaNumber " + protocolLayerContext.AreaNumberList[0].ToString());
                                            isValidMessage = false;
                                        }
                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                            SendStatusCommandNew();
                                            isValidMessage = true;
                                        }
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // A 4-character rejection is only logged, and the reply stays
                                // invalid because it is shorter than 8 characters, so the command
                                // is resent.
                                case GalaxyProtocolLibrary.Common.CommandType.OutputInActiveCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length == 4 && data.Substring(2, 2) == "37")
                                        {
                                            GalaxyServerHelper.WriteTraceLog("OutputInActiveCommand failed for galaxy panel: " + galaxyPanel.Name + " outputNumber " + protocolLayerContext.OutputNumberList[0].ToString());
                                        }
                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                            SendStatusCommandNew();
                                            isValidMessage = true;
                                        }
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                case GalaxyProtocolLibrary.Common.CommandType.OutputActiveCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length == 4 && data.Substring(2, 2) == "37")
                                        {
                                            GalaxyServerHelper.WriteTraceLog("OutputActiveCommand failed for galaxy panel: " + galaxyPanel.Name + " outputNumber " + protocolLayerContext.OutputNumberList[0].ToString());
                                        }
                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                            SendStatusCommandNew();
                                            isValidMessage = true;
                                        }
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // For these commands any 85 reply with data is accepted, even a
                                // short one. Only payloads of 8 or more characters are parsed, and
                                // no status refresh is queued.
                                case GalaxyProtocolLibrary.Common.CommandType.ArmSystemForceCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.AreaCancelCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.DisarmSystemForceCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.OutputAbortCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.OutputAbortForceCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                        }
                                        isValidMessage = true;
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // A payload shorter than 8 characters leaves the case with the
                                // reply still invalid, so the command is resent. Longer payloads
                                // are parsed and followed by a status refresh.
                                case GalaxyProtocolLibrary.Common.CommandType.OutputAbortWithPointCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        if (data.Length < 8)
                                        {
                                            break;
                                        }
                                        ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                        isValidMessage = true;
                                        SendStatusCommandNew();
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // These replies count as valid whatever their code. Non-empty data
                                // is parsed with byteToRead 0, so the parser thread keeps the
                                // copied array at its full length.
                                case GalaxyProtocolLibrary.Common.CommandType.CurrentGalaxyMessageCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.AlarmAcknowledgeCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.ZoneShutdownCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.ZoneShutdownReset:
                                    if (data != string.Empty)
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        ProcessDataWithQueue(newByte, command, 0, (GalaxyProtocolLibrary.ProtocolLayerContext)protocolLayerContext.Clone());
                                    }
                                    isValidMessage = true;
                                    break;

                                // Valid only when data is present. The sync byte is stored before
                                // parsing.
                                case GalaxyProtocolLibrary.Common.CommandType.KeypadMessageCommand:
                                    if (data != string.Empty)
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        ProcessDataWithQueue(newByte, command, 0, (GalaxyProtocolLibrary.ProtocolLayerContext)protocolLayerContext.Clone());
                                        isValidMessage = true;
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;

                                // Poll replies are parsed without touching the stored sync byte.
                                case GalaxyProtocolLibrary.Common.CommandType.KeypadPollCommand:
                                    if (data != string.Empty)
                                    {
                                        ProcessDataWithQueue(newByte, command, 0, (GalaxyProtocolLibrary.ProtocolLayerContext)protocolLayerContext.Clone());
                                        isValidMessage = true;
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;
                                // A handshake reply with data completes the initial handshake: the
                                // flag is set, the heartbeat timer restarts, and isOnline becomes
                                // true. The Online write runs on the medium-priority scheduler, so
                                // this receive path does not wait on commandStatusLock or the
                                // store.
                                case GalaxyProtocolLibrary.Common.CommandType.KeypadInitiateCommand:
                                    if (data != string.Empty)
                                    {
                                        FetchSyncByte(data, protocolLayerContext);
                                        _intialHandshakeCompleted = true;
                                        LastStatusCheckTime = DateTime.UtcNow;
                                        isOnline = true;
                                        GalaxyServerHelper.WriteCommunicationTraceLog(
                                            "Handshake completed for Panel '" + galaxyPanel.Name + "' and Status set to Online");
                                        Task.Factory.StartNew(() => { lock (commandStatusLock) SetCommandPortlOnlineStatus(ChannelStatusEnum.Online); }, CancellationToken.None, TaskCreationOptions.None, ServerComponentKnownObjects.Instance.TaskSchedulerMediumPriority);
                                        isValidMessage = true;
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;
                                // On an 85 reply with data, a parsed SystemStatusCommand queues a
                                // SystemControlCommand refresh. Otherwise, the first reply since
                                // connect puts a single SystemStatusCommand at the front and sets
                                // SystemStatusRequested, so later replies do not queue it again.
                                // Payloads of 8 or more characters are parsed.
                                case GalaxyProtocolLibrary.Common.CommandType.SystemControlCommand:
                                case GalaxyProtocolLibrary.Common.CommandType.SystemStatusCommand:
                                    if (response == "84" && data == string.Empty)
                                    {
                                        isValidMessage = false;
                                    }
                                    else if (response == "85" && !data.Equals(string.Empty))
                                    {
                                        FetchSyncByte(data, protocolLayerContext);

                                        if (command == GalaxyProtocolLibrary.Common.CommandType.SystemStatusCommand)
                                        {
                                            SendStatusCommandNew();
                                        }
                                        else if (galaxyPanel != null && (!galaxyPanel.SystemStatusRequested))
                                        {
                                            Dictionary<string, object> parameters = new Dictionary<string, object>()
                                            {
                                                {"AccountNumber", galaxyPanel.AccountNumber}
                                            };

                                            if (_protocolLayer == null)
                                            {
                                                _protocolLayer = new GalaxyProtocolLibrary.ProtocolLayer();
                                            }
                                            IProtocolCommand statusCommand = _protocolLayer.GetCommandFactory()
                                                .GetCommand(GalaxyProtocolLibrary.Common.CommandType.SystemStatusCommand.ToString());
                                            if (statusCommand != null)
                                            {
                                                foreach (IProtocolMessage protocolMessage in statusCommand.GetMessageSequence())
                                                {
                                                    InsertIntoTransactionQueue(new FunctionInfo(protocolMessage, parameters,
                                                        GalaxyProtocolLibrary.Common.CommandType.SystemStatusCommand),0);
                                                }
                                            }
                                            galaxyPanel.SystemStatusRequested = true;
                                        }

                                        if (data.Length >= 8)
                                        {
                                            ProcessDataWithQueue(newByte, command, byteToRead, protocolLayerContext);
                                        }

                                        SendStatusCommandNew();
                                        isValidMessage = true;
                                    }
                                    else
                                    {
                                        isValidMessage = false;
                                    }
                                    break;
                            }
                        }
                    }

                    // Decides the next step. With RetryCount 2, an invalid reply leads to
                    // ResendLast. With RetryCount 0, _missedMessages rises by one. A valid reply
                    // at RetryCount 0 is first reset and then incremented, leaving _missedMessages
                    // at 1.
                    if (isValidMessage || CurrentGalaxyMessage.RetryCount == 0)
                    {
                        if (isValidMessage)
                        {
                            _missedMessages = 0;
                        }
                        if (CurrentGalaxyMessage.RetryCount == 0)
                        {
                            _missedMessages++;
                        }
                        if (CurrentGalaxyMessage.RetryCount == 0)
                        {
                            if (!_intialHandshakeCompleted || _missedMessages >= MAX_MISSED_MESSAGE)
                            {
                                GalaxyServerHelper.WriteCommunicationTraceLog(
                                    "ReConnect exhausted all the retries '" + galaxyPanel.Name + "'");
                                // ReConnect replaces this controller, so the method returns before
                                // ProcessNextJob and no job is raised from the old instance.
                                ReConnect();
                                return;
                            }
                        }
                        ProcessNextJob();
                    }
                    else
                    {
                        RetryWatcher.ResendLast(this);
                    }
                }
            }
            catch (Exception ex)
            {

                if (ex.InnerException != null)
                {
                    GalaxyServerHelper.WriteErrorLog(ex.InnerException.ToString());
                }
                GalaxyServerHelper.WriteErrorLog(ex.StackTrace);
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                      "Exception: GalaxyPanelController.ProcessReceivedPacket().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Runs on the parser thread. It waits for either event. On work it resets the event and
        /// then drains the queue, so an item enqueued during the drain is either picked up by the
        /// loop or sets the event again for the next wait. A completion marker finishes
        /// synchronization. A data item is parsed and routed to the business layer. Each failing
        /// item is logged and skipped.
        /// </summary>
        private void SyncObjectCreation()
        {
            try
            {
                object protocolLayerContext;
                Dictionary<string, object> routeData;
                while (true)
                {

                    int signaledIndex = WaitHandle.WaitAny(_ObjectCreationEvent);
                    if (signaledIndex == 0)
                    {
                        _ObjectCreationEvent[0].Reset();
                        while (_QSyncObjectCreation != null && _QSyncObjectCreation.Count > 0)
                        {
                            var eventArgs = (GalaxyEventArgs)_QSyncObjectCreation.Dequeue();
                            try
                            {
                                if (eventArgs.id == GalaxyProtocolLibrary.Common.CommandType.SynchronizationCompleteCommand)
                                {
                                    // Zones are paired with areas before the panel is marked
                                    // Synchronized, so the stored pairing is complete when the
                                    // status changes.
                                    CreateZoneAreaPair(eventArgs.controller);
                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetSynchronizationStatus(eventArgs.panel.ObjectKey, PanelSynchronizeStatus.Synchronized);
                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetLastSynchronizeTime(eventArgs.panel.ObjectKey);
                                    GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(eventArgs.panel, PanelSynchronizeStatus.Synchronized);
                                    // Setting OperationComplete raises OperationCompleted and
                                    // resets CurrentOperation on the controller that queued the
                                    // marker.
                                    eventArgs.controller.OperationComplete = true;
                                    eventArgs.controller.CurrentOperation = OperationEnums.Unknown;
                                }
                                else
                                {
                                    protocolLayerContext = eventArgs.context;
                                    byte[] bytes = eventArgs.dataPacket;
                                    if (bytes != null && bytes.Length != 0)
                                    {

                                        if (eventArgs.byteToRead > 0)
                                        {
                                            // Array.Resize shortens the buffer to the received
                                            // length when byteToRead is given. With byteToRead 0
                                            // the buffer keeps its full length.
                                            Array.Resize(ref bytes, eventArgs.byteToRead);
                                        }
                                        IList<IProtocolMessage> protocolMessages;
                                        byte[] extractedBytes;

                                        // Parsing with the item's cloned context yields the
                                        // protocol messages in the frame. Each message then parses
                                        // the full byte array into a route-data dictionary.
                                        _protocolLayer.ParseData(bytes, ref protocolLayerContext, out protocolMessages, out extractedBytes);

                                        routeData = null;
                                        foreach (var protocolMessage in protocolMessages)
                                        {
                                            GalaxyServerHelper.WriteTraceLog(
                                                string.Format("Processing receive queue message: {0} and cmd: {1} for Panel: {2}", protocolMessage, eventArgs.id, eventArgs.localPanel.Name));
                                            routeData = protocolMessage.ParseData(bytes, ref protocolLayerContext);
                                            GalaxyServerHelper.WriteTraceLog(
                                               string.Format("Processing database queue message Added: {0} for Panel: {1}", eventArgs.id, eventArgs.localPanel.Name));

                                            if (routeData != null)
                                            {
                                                // Non-null route data goes to the business layer
                                                // with the command id and panel snapshot taken when
                                                // the item was queued.
                                                ServerComponentKnownObjects.Instance.GalaxyBusinesslayerProvider.ProcessData(eventArgs.id, eventArgs.localPanel, routeData);
                                            }
                                            else
                                            {
                                                GalaxyServerHelper.WriteTraceLog("Invalid message received from Panel: " + eventArgs.localPanel.Name);
                                            }
                                        }
                                    }
                                }
                            }

                            catch (Exception ex)
                            {
                                GalaxyServerHelper.WriteTraceLog("Exception in SyncObjectCreation 1: " + ex.Message);
                            }
                            // A 10 ms pause between items, taken after successful and failed items
                            // alike.
                            Thread.Sleep(MAX_NOTVALID_ACK);
                        }
                    }
                    else if (signaledIndex == 1) { break; }
                }
                return;
            }

            catch (Exception ex)
            {
                GalaxyServerHelper.WriteTraceLog("Exception in SyncObjectCreation 2: " + ex.Message);
                return;
            }
            finally
            {
                GalaxyServerHelper.WriteTraceLog("Exit SyncObjectCreation Thread");
            }
        }

        /// <summary>
        /// Each mapping string is split by position: the first 4 characters are the input mapping,
        /// character 4 is skipped, and the rest is trimmed and parsed as the partition number. For
        /// example, "ABCD 12" gives input "ABCD" and partition 12. A non-numeric remainder throws,
        /// which stops the pairing of all remaining zones.
        /// </summary>
        public void CreateZoneAreaPair(GalaxyPanelController controller)
        {
            try
            {
                foreach (var itr in controller.zoneStatus.ZoneAreaPair)
                {
                    var zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(itr.Key, controller.PanelGuid);
                    if (zone != null)
                    {
                        foreach (var mapping in itr.Value)
                        {
                            var inputMapping = mapping.Substring(0, 4);
                            var partitionNumber = mapping.Substring(5);
                            var partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(int.Parse(partitionNumber.Trim()), controller.PanelGuid);
                            if (partition != null)
                            {
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.PartitionToZoneAssignment(controller.PanelObjectId, inputMapping, partition, zone);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyPanelController.CreateZoneAreaPair().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Re-reads the panel to report its current persisted command channel status with the LCD
        /// text. Clients are notified through the IClientInterfaceEngine "Notify" service request.
        /// An empty string is how callers blank the display.
        /// </summary>
        public void RaiseLcdUpadateEvent(string data, bool isManualAction)
        {
            try
            {
                BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(galaxyPanel.ObjectId);
                if (panel != null)
                {
                    LcdEventArgs LcdEventArgs = new LcdEventArgs(data, panel.CommandChannelStatus == ChannelStatusEnum.Online, isManualAction, panel.ObjectID);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", panel, LcdEventArgs, true);
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    GalaxyServerHelper.WriteErrorLog(ex.InnerException.ToString());
                }
                GalaxyServerHelper.WriteErrorLog(ex.StackTrace);
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: RaiseLcdUpadateEvent(). Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Extracts the sync byte from the reply data and stores it on the given context. A null
        /// context is skipped.
        /// </summary>
        private void FetchSyncByte(string message, GalaxyProtocolLibrary.ProtocolLayerContext protocolLayerContext)
        {
            string bSyncByte = GalaxyProtocolLibrary.Helper.FetchSyncByte(message);
            if (protocolLayerContext != null)
            {
                protocolLayerContext.Syncbyte = bSyncByte;
            }
        }

        /// <summary>
        /// Starts the parser thread when there is none or it has stopped or aborted, then queues
        /// the reply and signals event 0.
        /// </summary>
        private void ProcessDataWithQueue(byte[] bytes, GalaxyProtocolLibrary.Common.CommandType id, int byteToRead, GalaxyProtocolLibrary.ProtocolLayerContext context)
        {
            try
            {
                // A thread in any other state, including one not yet started, is left as it is.
                if (_objectCreationThread == null || _objectCreationThread.ThreadState == ThreadState.Stopped || _objectCreationThread.ThreadState == ThreadState.Aborted)
                {
                    _objectCreationThread = new Thread(SyncObjectCreation);
                    _objectCreationThread.Start();
                }

                var eventArgs = new GalaxyEventArgs()
                {
                    dataPacket = bytes,
                    id = id,
                    protocolLayer = _protocolLayer,
                    controller = this,
                    localPanel = galaxyPanel,
                    // A copy, so the next send cannot change what the parser thread reads.
                    context = context != null ? (GalaxyProtocolLibrary.ProtocolLayerContext)context.Clone() : null,
                    byteToRead = byteToRead
                };
                _QSyncObjectCreation.Enqueue(eventArgs);
                _ObjectCreationEvent[0].Set();
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.ProcessDataWithQueue().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Sets the local online flag, then writes the persisted command channel status only when
        /// it differs. Repeated calls, such as every heartbeat after the threshold, therefore do
        /// not issue repeated CommandChannelStatus updates.
        /// </summary>
        private void SetCommandPortlOnlineStatus(ChannelStatusEnum status)
        {
            try
            {
                if (status == ChannelStatusEnum.Online)
                {
                    galaxyPanel.IsOnline = true;
                }
                else
                {
                    galaxyPanel.IsOnline = false;
                }
                BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(galaxyPanel.ObjectId);
                if (panel != null && panel.CommandChannelStatus != status)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetCommandChannelStatus(galaxyPanel.ObjectKey, status);
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.SetCommandPortlOnlineStatus().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Queues a SystemControlCommand refresh at the back unless one is already the last entry,
        /// so back-to-back replies add only one refresh. The worker is signaled in both cases.
        /// </summary>
        public void SendStatusCommandNew()
        {
            var functionInfo = TransactionQueue.LastOrDefault();
            if (functionInfo == null || functionInfo.Command != GalaxyProtocolLibrary.Common.CommandType.SystemControlCommand)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                if (galaxyPanel != null)
                {
                    parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                }

                if (_protocolLayer == null)
                {
                    _protocolLayer = new GalaxyProtocolLibrary.ProtocolLayer();
                }
                IProtocolCommand command = _protocolLayer.GetCommandFactory().GetCommand(GalaxyProtocolLibrary.Common.CommandType.SystemControlCommand.ToString());
                if (command != null)
                {
                    foreach (IProtocolMessage protocolMessage in command.GetMessageSequence())
                    {
                        EnqueueTransaction(new FunctionInfo(protocolMessage, parameters, GalaxyProtocolLibrary.Common.CommandType.SystemControlCommand));
                    }
                }
            }
            SignalEnque();
        }

        /// <summary>
        /// Status polling starts only after the handshake has completed. Before that, the call does
        /// nothing.
        /// </summary>
        public void SendStatusCommand()
        {
            try
            {
                if (_intialHandshakeCompleted)
                {
                    SendSystemStatusCommand();
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                     "Exception: SendStatusCommand().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Marks the panel Offline when it is not online and the whole minutes since
        /// LastStatusCheckTime reach OfflineThreshold. Minutes are truncated, so 4m59s counts as 4.
        /// During synchronization the timer restarts on every call, so a panel being synchronized
        /// is not marked Offline here.
        /// </summary>
        public void CheckHeartBeat()
        {
            if (CurrentOperation == OperationEnums.Synchronization)
            {
                LastStatusCheckTime = DateTime.UtcNow;
            }
            var diff = (int)(DateTime.UtcNow - LastStatusCheckTime).TotalMinutes;
            lock (commandStatusLock)
            if (isOnline == false && diff >= AppConfigReader.OfflineThreshold)
            {
                GalaxyServerHelper.WriteCommunicationTraceLog(
                        "Reached offline Threshold Marking Panel '" + galaxyPanel.Name + "' to Offline");
                if (virtualKeypadMode)
                    RaiseLcdUpadateEvent(string.Empty, false);
                SetCommandPortlOnlineStatus(ChannelStatusEnum.Offline);
            }
        }

        /// <summary>
        /// Adds a SystemStatusCommand at the back unless one is already last, using the same
        /// duplicate check as SendStatusCommandNew.
        /// </summary>
        public void SendSystemStatusCommand()
        {
            try
            {
                var functionInfo = TransactionQueue.LastOrDefault();
                if (functionInfo == null || functionInfo.Command != GalaxyProtocolLibrary.Common.CommandType.SystemStatusCommand)
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>();

                    if (galaxyPanel != null)
                    {
                        parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                    }

                    if (_protocolLayer == null)
                    {
                        _protocolLayer = new GalaxyProtocolLibrary.ProtocolLayer();
                    }

                    IProtocolCommand command = _protocolLayer.GetCommandFactory().GetCommand(GalaxyProtocolLibrary.Common.CommandType.SystemStatusCommand.ToString());
                    if (command != null)
                    {
                        foreach (IProtocolMessage protocolMessage in command.GetMessageSequence())
                        {
                            EnqueueTransaction(new FunctionInfo(protocolMessage, parameters, GalaxyProtocolLibrary.Common.CommandType.SystemStatusCommand));
                        }
                    }
                }
                SignalEnque();
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                     "Exception:  SendSystemStatusCommand()\r\n().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Drives the alarm-port exchange from each reply and the command it answers, taken from
        /// the alarm tracking queue (None when empty, in which case the reply is only logged). A
        /// DummyCommand answered with anything other than 81 sends another DummyCommand. A reply of
        /// 81 to it moves on to OEMIdentifierCommand. An OEMIdentifier or NewEvents command
        /// answered with a code other than 90 is sent again. A reply of 90 queues NewEventsCommand
        /// and hands the frame to the alarm receive queue.
        /// </summary>
        private void ProcessReceivedAlarmPacket(byte[] bytes, int byteToRead)
        {
            try
            {
                if (bytes != null && byteToRead > 0)
                {
                    string message = GalaxyProtocolLibrary.Helper.Bytes2HexString(bytes, byteToRead);
                    string response = message.Substring(2, 2);
                    var command = GalaxyProtocolLibrary.Common.CommandType.None;
                    if (_alarmSendTrack != null && _alarmSendTrack.Count > 0)
                    {
                        // Each reply consumes one tracked command, so replies stay paired with
                        // commands in send order.
                        _alarmSendTrack.TryDequeue(out command);
                    }
                    GalaxyServerHelper.WriteTraceLog(string.Format(
                      "Message received from galaxy panel: {0} alarm channel - Response: {1}, ID : {2}",
                      galaxyPanel.Name, response, command));
                    if (response != "81" && command == GalaxyProtocolLibrary.Common.CommandType.DummyCommand)
                    {
                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        if (galaxyPanel != null)
                        {
                            parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                        }

                        SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.DummyCommand, parameters, true, 90000, 3);
                        // Resumes the alarm send queue after queuing the follow-up command, so the
                        // next queued command can go out.
                        _queueProcessor.ResumeNextInQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                    }
                    else if (response == "81" && command == GalaxyProtocolLibrary.Common.CommandType.DummyCommand)
                    {

                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        if (galaxyPanel != null)
                        {
                            parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                        }

                        SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.OEMIdentifierCommand, parameters, true, 90000, 3);
                        _queueProcessor.ResumeNextInQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                    }
                    else if (response != "90")
                    {
                        // This branch sends the same command again and resumes the queue. Any
                        // other command answered with a code other than 81 or 90 gets no action
                        // here.
                        if (command == GalaxyProtocolLibrary.Common.CommandType.NewEventsCommand || command == GalaxyProtocolLibrary.Common.CommandType.OEMIdentifierCommand)
                        {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            if (galaxyPanel != null)
                            {
                                parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                            }

                            switch (command)
                            {
                                case GalaxyProtocolLibrary.Common.CommandType.OEMIdentifierCommand:
                                    SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.OEMIdentifierCommand, parameters, true, 90000, 3);
                                    break;
                                case GalaxyProtocolLibrary.Common.CommandType.NewEventsCommand:
                                    SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.NewEventsCommand, parameters, true, 90000, 3);
                                    break;
                            }
                            _queueProcessor.ResumeNextInQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                        }

                    }

                    else if (response == "90" && command == GalaxyProtocolLibrary.Common.CommandType.DummyCommand)
                    {
                        Dictionary<string, object> parameters = new Dictionary<string, object>();
                        if (galaxyPanel != null)
                        {
                            parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                        }

                        SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.NewEventsCommand, parameters, true, 90000, 3);
                        _queueProcessor.ResumeNextInQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                    }
                    else if (response == "90")
                    {
                        // A reply of 90 to OEMIdentifier or NewEvents queues NewEventsCommand and
                        // passes the trimmed frame to the receive queue for parsing. Together
                        // these make a 90 reply to NewEventsCommand request more events. This
                        // branch does not call ResumeNextInQueue.
                        if (command == GalaxyProtocolLibrary.Common.CommandType.OEMIdentifierCommand || command == GalaxyProtocolLibrary.Common.CommandType.NewEventsCommand)
                        {
                            Dictionary<string, object> parameters = new Dictionary<string, object>();
                            if (galaxyPanel != null)
                            {
                                parameters.Add("AccountNumber", galaxyPanel.AccountNumber);
                            }

                            if (command == GalaxyProtocolLibrary.Common.CommandType.DummyCommand)
                            {
                                SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.OEMIdentifierCommand, parameters, true, 90000, 3);
                            }
                            else if (command == GalaxyProtocolLibrary.Common.CommandType.OEMIdentifierCommand || command == GalaxyProtocolLibrary.Common.CommandType.NewEventsCommand)
                            {
                                SendGalaxyCommandToAlarmPort(GalaxyProtocolLibrary.Common.CommandType.NewEventsCommand, parameters, true, 90000, 3);
                            }
                            int queueIdentifier = Convert.ToInt32(QueueIdentifierEnum.AlarmReceiveQueue);

                            if (_protocolLayer != null)
                            {
                                // Resize leaves exactly byteToRead bytes, so the receive command
                                // parses only what was read.
                                Array.Resize(ref bytes, byteToRead);
                                var receiveQueueCommand = new AlarmReceiveQueueCommand(galaxyPanel, _protocolLayer, command, bytes, this)
                                {
                                    QueueIdentifier = queueIdentifier
                                };
                                _queueProcessor.Enqueue(queueIdentifier, receiveQueueCommand);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    GalaxyServerHelper.WriteErrorLog(ex.InnerException.ToString());
                }
                GalaxyServerHelper.WriteErrorLog(ex.StackTrace);
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.ProcessReceivedAlarmPacket().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        private void QueueProcessorOnOperationFailed(object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Stops the worker and parser thread, closes the command port, discards the send and alarm
        /// queues, blanks the LCD and unregisters the keypad callback. The alarm server is left
        /// running, so teardown paths call DisposeAlarmChannel alongside this.
        /// </summary>
        public void Dispose()
        {
            try
            {
                MyThreadPool.Instance.RemoveWorker(this);
                // With event 1 set, the parser thread exits after it has drained any queued work,
                // because WaitAny favours index 0.
                _ObjectCreationEvent[1].Set();
                if (_transportLayer != null)
                {
                    _transportLayer.Disconnect();
                    _transportLayer = null;
                }

                if (_queueProcessor != null)
                {
                    _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.SendQueue));
                    _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                    _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmReceiveQueue));
                }
                if (virtualKeypadMode)
                    RaiseLcdUpadateEvent(string.Empty, false);
                if (_virtualKeyPadController != null)
                {
                    _virtualKeyPadController.UnRegisterObjectKeyClientCallback();
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.Dispose().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Closes the accepted alarm client, stops the alarm server and discards both alarm queues.
        /// The command port is untouched.
        /// </summary>
        public void DisposeAlarmChannel()
        {
            try
            {
                if (_alarmConnection != null)
                {
                    _alarmConnection.Disconnect();
                    _alarmConnection = null;
                }

                if (_alarmTransportLayer != null)
                {
                    _alarmTransportLayer.Stop();
                }

                if (_queueProcessor != null)
                {
                    _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                    _queueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmReceiveQueue));
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.Dispose().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Loads every panel whose Template is false into the cache in a single page of
        /// int.MaxValue items, with KeepLive set. The three static handlers are registered for
        /// creation, change and deletion.
        /// </summary>
        public static void LoadCache()
        {
            try
            {
                BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter filter = new BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter
                {
                    TypeFullName = typeof (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel).FullName,
                    WhereClause = "Template=?",
                    Arguments = new object[] {false},
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = GalaxyPanelObjectCreatedHandler,
                    customChangedCallback = GalaxyPanelObjectChangedHandler,
                    customDeletedCallback = GalaxyPanelObjectDeletedHandler
                };
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(filter);
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,"Type: '{0}' objects are loaded", typeof (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel).FullName));
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture,"Exception: GalaxyPanelManager.LoadCacheAndRegisterCallbacks().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Builds a controller only for enabled panels. Its constructor connects both ports, so it
        /// is live before TryAdd decides whether to keep it.
        /// </summary>
        internal static void GalaxyPanelObjectCreated(object sender, EventArgs eventArgs)
        {
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                var panel = ((CoreDSO)sender).ToDataServiceObject() as BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel;
                if (panel != null && panel.Enabled)
                {
                    var controller = new GalaxyPanelController(panel);
                    // TryAdd stores the controller only when the key is absent; a controller that is not stored is released.
                    if (!GalaxyServerComponent.PanelControllersCollection.TryAdd(panel.ObjectKey, controller))
                    {
                        controller.DisposeAlarmChannel();
                        controller.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = string.Format(CultureInfo.InvariantCulture,
            "Exception: GalaxyPanelController.GalaxyPanelObjectCreated().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Unloads the Panel type from the cache that LoadCache filled.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.UnLoadCache(typeof (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel));
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.UnInitialize().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Applies each changed panel property. Address or account changes tear down the controller
        /// once and mark the command channel Offline. Alarm address changes restart only the alarm
        /// server. Disabling clears both statuses and removes the controller. Status changes run
        /// schedules or journal entries. If a command-side rebuild is flagged, a controller is
        /// reconnected or built after the loop.
        /// </summary>
        internal static void GalaxyPanelObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // Flags a command-side rebuild after the loop. For example, IPAddress and
                // CommandPort changed together terminate the controller once, skip the second
                // case, and then build a new controller because none remains under the key.
                bool isComProtocolChanged = false;
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                var intrusionPanel = ((CoreDSO)sender).ToDataServiceObject() as BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel;
                if (intrusionPanel != null)
                {
                    var objectChangedEventArgs = eventArgs as ObjectChangedEventArgs;
                    if (objectChangedEventArgs == null)
                    {
                        return;
                    }

                    foreach (var propertyArgs in objectChangedEventArgs.ChangedProperties)
                    {

                        switch (propertyArgs.Property)
                        {
                            case "PanelAccountNumber":
                            case "IPAddress":
                            case "CommandPort":
                                if (!isComProtocolChanged)
                                {
                                    // TerminateConnection removes and disposes the controller,
                                    // which is why the rebuild after the loop usually finds no
                                    // controller and creates one.
                                    TerminateConnection(intrusionPanel);
                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetCommandChannelStatus(intrusionPanel.ObjectKey, ChannelStatusEnum.Offline);
                                    isComProtocolChanged = true;
                                }
                                break;
                            case "AlarmPort":
                            case "HostIPAddress":
                                TerminateAlarmConnection(intrusionPanel);
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetAlarmChannelStatus(intrusionPanel.ObjectKey, ChannelStatusEnum.Offline);

                                GalaxyPanelController controller;
                                GalaxyServerComponent.PanelControllersCollection.TryGetValue(intrusionPanel.ObjectKey,
                                    out controller);
                                if (controller != null)
                                {
                                    // The alarm server is reopened on the existing controller with
                                    // the changed address and port. The command connection is left
                                    // as it is.
                                    controller.ConnectToHardwareAlarmPort(intrusionPanel);
                                }
                                break;
                            case "Enabled":
                                // An enable flags a rebuild. A disable sets both channels to
                                // Unknown, terminates the controller and clears the flag, so an
                                // address change seen earlier in the same event does not rebuild a
                                // disabled panel.
                                if (propertyArgs.NewValue != null && (bool)propertyArgs.NewValue)
                                {
                                    isComProtocolChanged = true;
                                }
                                else
                                {
                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetAlarmChannelStatus(intrusionPanel.ObjectKey, ChannelStatusEnum.Unknown);

                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetCommandChannelStatus(intrusionPanel.ObjectKey, ChannelStatusEnum.Unknown);

                                    TerminateConnection(intrusionPanel);
                                    isComProtocolChanged = false;
                                }
                                // A panel that was not yet synchronized, or was
                                // mid-synchronization, when toggled is recorded and journaled as
                                // partially synchronized.
                                if (intrusionPanel.SynchronizationStatus == PanelSynchronizeStatus.NotSynchronized || intrusionPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)
                                {
                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetSynchronizationStatus(intrusionPanel.ObjectKey, PanelSynchronizeStatus.PartitialSynchronized);

                                    GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(intrusionPanel, PanelSynchronizeStatus.PartitialSynchronized);

                                }
                                break;
                            case "CommandChannelStatus":

                                BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panelComm = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(intrusionPanel.ObjectID);
                                if (panelComm != null)
                                {
                                    GalaxyServerHelper.WriteCommunicationTraceLog(string.Format(CultureInfo.InvariantCulture, "GalaxyPanelObject.GalaxyPanelObjectChanged(). Panel: {0} :: Status: {1}", panelComm.Name, (ChannelStatusEnum)propertyArgs.NewValue));
                                }

                                switch ((ChannelStatusEnum)propertyArgs.NewValue)
                                {
                                    case ChannelStatusEnum.Offline:
                                        break;
                                    // When the command channel comes Online, active event
                                    // schedules and manual actions for the panel are processed,
                                    // and scheduled actions run on the panel and on any of its
                                    // partitions, zones and outputs that exist.
                                    case ChannelStatusEnum.Online:

                                        GalaxyServerComponent.ManualActionController.ProcessActiveEventSchedules(intrusionPanel.ObjectID);

                                        GalaxyServerComponent.ManualActionController.ProcessActiveManualAction(intrusionPanel.ObjectID);
                                        GalaxyActionObject.DoAction4ScheduleOnPanel(intrusionPanel.GUID, intrusionPanel.ObjectID);
                                        CoreDSO[] primaryObjects = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionsByPanelGuid(intrusionPanel.GUID);
                                        if (primaryObjects != null && primaryObjects.Any())
                                        {
                                            GalaxyActionObject.DoAction4ScheduleOnPartitions(primaryObjects);
                                        }
                                        CoreDSO[] primaryObjects_Zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneColBasedOnGUID(intrusionPanel.GUID);
                                        if (primaryObjects_Zone != null && primaryObjects_Zone.Any())
                                        {
                                            GalaxyActionObject.DoAction4ScheduleOnZones(primaryObjects_Zone);
                                        }
                                        CoreDSO[] primaryObjects_Output = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.FindOutputsByPanelGuid(intrusionPanel.GUID);
                                        if (primaryObjects_Output != null && primaryObjects_Output.Any())
                                        {
                                            GalaxyActionObject.DoAction4ScheduleOnOutputs(primaryObjects_Output);
                                        }
                                        break;

                                }

                                // A journal entry is written only when the status value actually
                                // changed, which filters out same-value updates.
                                if (((ChannelStatusEnum)propertyArgs.NewValue) != ((ChannelStatusEnum)propertyArgs.OldValue))
                                {
                                    BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(intrusionPanel.ObjectID);
                                    GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelCommunicationStatusActivity(panel, (ChannelStatusEnum)(propertyArgs.NewValue));
                                }
                                break;
                            case "AlarmChannelStatus":
                                BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panelvar = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(intrusionPanel.ObjectID);
                                // An Offline alarm channel tears down the alarm side and opens a
                                // new alarm server on the registered controller.
                                if (panelvar != null && (ChannelStatusEnum)propertyArgs.NewValue == ChannelStatusEnum.Offline)
                                {
                                    TerminateAlarmConnection(panelvar);

                                    GalaxyPanelController alarmController;
                                    GalaxyServerComponent.PanelControllersCollection.TryGetValue(intrusionPanel.ObjectKey,
                                        out alarmController);
                                    if (alarmController != null)
                                    {
                                        alarmController.ConnectToHardwareAlarmPort(intrusionPanel);
                                    }
                                }
                                break;
                        }
                    }
                    // A registered controller reconnects both ports in place. Otherwise an enabled
                    // panel gets a new controller, whose constructor connects, and it is added
                    // only if the key is still free.
                    if (isComProtocolChanged)
                    {
                        GalaxyPanelController controller;
                        GalaxyServerComponent.PanelControllersCollection.TryGetValue(intrusionPanel.ObjectKey, out controller);
                        if (controller != null)
                        {
                            controller.ConnectToHardware(intrusionPanel);
                            controller.ConnectToHardwareAlarmPort(intrusionPanel);
                            if (!GalaxyServerComponent.PanelControllersCollection.ContainsKey(intrusionPanel.ObjectKey))
                            {
                                GalaxyServerComponent.PanelControllersCollection.TryAdd(intrusionPanel.ObjectKey, controller);
                            }
                        }
                        else
                        {
                            if (intrusionPanel != null && intrusionPanel.Enabled)
                            {
                                var controllerNew = new GalaxyPanelController(intrusionPanel);
                                if (!GalaxyServerComponent.PanelControllersCollection.ContainsKey(intrusionPanel.ObjectKey))
                                {
                                    GalaxyServerComponent.PanelControllersCollection.TryAdd(intrusionPanel.ObjectKey, controllerNew);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: GalaxyPanelObject.GalaxyPanelObjectChanged().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Removes the controller from the collection, clears its tracking and send queue, and
        /// closes both channels. No replacement is built. A panel with no registered controller is
        /// left as it is.
        /// </summary>
        private static void TerminateConnection(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel intrusionPanel)
        {
            try
            {
                if (GalaxyServerComponent.PanelControllersCollection.ContainsKey(intrusionPanel.ObjectKey))
                {
                    GalaxyPanelController controller;
                    GalaxyServerComponent.PanelControllersCollection.TryRemove(intrusionPanel.ObjectKey, out controller);
                    if (controller != null)
                    {
                        controller.ResetSendTrack();
                        if (controller.QueueProcessor != null)
                        {
                            controller.QueueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.SendQueue));
                        }
                        controller.DisposeAlarmChannel();
                        controller.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.TerminateConnection().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Removes and disposes the controller registered under the key, then builds a new one from
        /// the given panel and registers it if the key is still free. When the key is absent,
        /// nothing is torn down and nothing is rebuilt.
        /// </summary>
        internal void TerminateAndConnect(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel intrusionPanel)
        {
            try
            {
                if (GalaxyServerComponent.PanelControllersCollection.ContainsKey(intrusionPanel.ObjectKey))
                {
                    GalaxyPanelController controller;
                    GalaxyServerComponent.PanelControllersCollection.TryRemove(intrusionPanel.ObjectKey, out controller);
                    if (controller != null)
                    {
                        controller.ResetSendTrack();
                        if (controller.QueueProcessor != null)
                        {
                            controller.QueueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.SendQueue));
                        }
                        controller.DisposeAlarmChannel();
                        controller.Dispose();

                        GalaxyPanelController newController = new GalaxyPanelController(intrusionPanel);
                        if (!GalaxyServerComponent.PanelControllersCollection.ContainsKey(intrusionPanel.ObjectKey))
                        {
                            GalaxyServerComponent.PanelControllersCollection.TryAdd(intrusionPanel.ObjectKey, newController);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.TerminateAndConnect().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Closes only the alarm side of the registered controller. The command connection and the
        /// controller's registration stay in place.
        /// </summary>
        private static void TerminateAlarmConnection(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel intrusionPanel)
        {
            try
            {
                GalaxyPanelController controller;
                GalaxyServerComponent.PanelControllersCollection.TryGetValue(intrusionPanel.ObjectKey, out controller);
                if (controller != null)
                {
                    controller.ResetAlarmSendTrack();
                    controller.DisposeAlarmChannel();
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: GalaxyPanelController.TerminateAlarmConnection().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Removes the deleted panel's controller, discards all five of its queues, unregisters its
        /// worker and closes both channels. A sender that does not convert to a Panel throws
        /// ArgumentNullException, which is caught and logged.
        /// </summary>
        internal static void GalaxyPanelObjectDeleted(object sender, EventArgs eventArgs)
        {
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                var panel = ((CoreDSO)sender).ToDataServiceObject() as BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel;
                if (panel == null)
                {
                    throw new ArgumentNullException();
                }

                GalaxyPanelController controller;
                GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out controller);
                if (controller != null)
                {
                    controller.ResetSendTrack();
                    GalaxyServerComponent.PanelControllersCollection.TryRemove(panel.ObjectKey, out controller);
                    if (controller.QueueProcessor != null)
                    {
                        controller.QueueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.SendQueue));
                        controller.QueueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.RecceiveQueue));
                        controller.QueueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.DatabaseQueue));
                        controller.QueueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue));
                        controller.QueueProcessor.DiscardQueue(Convert.ToInt32(QueueIdentifierEnum.AlarmReceiveQueue));
                    }
                    MyThreadPool.Instance.RemoveWorker(controller);
                    controller.DisposeAlarmChannel();
                    controller.Dispose();
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                     "Exception: GalaxyPanelObject.GalaxyPanelObjectDeleted().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// None of these events is subscribed inside this class. Each one carries this controller
        /// in JobEventArgs to whatever listens.
        /// </summary>
        public event EventHandler<JobEventArgs> JobAdded;

        public event EventHandler<JobEventArgs> ResetJob;
        public event EventHandler<JobEventArgs> SetJob;
        /// <summary>
        /// Raises JobAdded with plain arguments. The constructor wires this method to EnqueSignal.
        /// </summary>
        public void _workerQueue_EnqueSignal()
        {
            if (JobAdded != null)
            {
                JobAdded(this, new JobEventArgs(this));
            }
        }
        /// <summary>
        /// Raises ResetJob. It is called after a reply is settled, on connect, and after a
        /// synchronization-complete marker is queued.
        /// </summary>
        public void ProcessNextJob()
        {
            if (ResetJob != null)
            {
                ResetJob(this, new JobEventArgs(this));
            }
        }
        /// <summary>
        /// Raises SetJob. It is called when the command connection drops.
        /// </summary>
        public void StopJob()
        {
            if (SetJob != null)
            {
                SetJob(this, new JobEventArgs(this));
            }
        }
        /// <summary>
        /// Raises JobAdded with its second argument set to true. The constructor wires this method
        /// to WaitProcess.
        /// </summary>
        public void _workerQueue_WaitProcess()
        {
            if (JobAdded != null)
            {
                JobAdded(this, new JobEventArgs(this, true));
            }
        }
        #region Thread create whenever message will be added
        /// <summary>
        /// Create Thread for Enqueue and dequeue. In Keypad concept
        /// </summary>
        private event Signal EnqueSignal;
        private event Signal WaitProcess;
        /// <summary>
        /// Takes the same lock as the insert methods, so the count is not read halfway through a
        /// front-insert rebuild.
        /// </summary>
        public int TransactionQueueCount { get { lock (TransactionQueue) { return TransactionQueue.Count; } } }
        public void SignalEnque()
        {
            if (EnqueSignal != null)
                EnqueSignal();
        }
        public void WaitDequeue()
        {
            if (WaitProcess != null)
                WaitProcess();
        }
        /// <summary>
        /// The message awaiting a reply. SendMessage sets it, and ProcessReceivedPacket reads its
        /// type name and RetryCount.
        /// </summary>
        public GalaxyMessage CurrentGalaxyMessage { get; set; }
        /// <summary>
        /// Appends at the back, because position -1 selects the append path.
        /// </summary>
        public bool EnqueueTransaction(FunctionInfo functionInfo)
        {
            FunctionInfo[] functionInfos = { functionInfo };
            return InsertIntoTransactionQueue(functionInfos, -1);
        }
        /// <summary>
        /// Blocks until the panel is online or the wait runs out. With nothing queued and the panel
        /// offline, the command link is dropped and reopened to force a new handshake. isOnline is
        /// then polled once a second for up to 60 × ConnectionTimeOut seconds (ConnectionTimeOut 2
        /// gives 120 polls). If the panel is still offline, it is marked Offline.
        /// </summary>
        internal void InitiatePanelComm()
        {
            if (TransactionQueue.LastOrDefault() == null && isOnline == false)
            {
                if (_transportLayer != null)
                {
                    _transportLayer.Disconnect();
                    _transportLayer.Connect();
                }
            }
            int i = 0;
            if (isOnline == false)
            {
                do
                {
                    if (i < 60 * AppConfigReader.ConnectionTimeOut)
                    {
                        Task.Delay(1000).Wait();
                        i++;
                    }
                    else
                    {
                        break;
                    }
                } while (isOnline == false);
            }

            if (isOnline == false)
            {
                SetCommandPortlOnlineStatus(ChannelStatusEnum.Offline);
            }
        }

        /// <summary>
        /// A position of -1 appends. Any other value puts the item at the front rather than at that
        /// index. For example, a queue [A, B] becomes [C, A, B] with C inserted at 0, and also with
        /// C inserted at 5.
        /// </summary>
        public bool InsertIntoTransactionQueue(FunctionInfo functionInfo, int position = 0)
        {
            lock (TransactionQueue)
            {
                if (position == -1)
                {
                    TransactionQueue.Enqueue(functionInfo);
                }
                else
                {
                    var messages = TransactionQueue.ToList();
                    ClearTransactionQueue();
                    TransactionQueue.Enqueue(functionInfo);
                    foreach (var message in messages)
                        TransactionQueue.Enqueue(message);
                }
                SignalEnque();
            }
            return true;
        }

        /// <summary>
        /// Drains the queue with TryDequeue and takes no lock of its own. The insert methods call
        /// it while holding the TransactionQueue lock.
        /// </summary>
        public void ClearTransactionQueue()
        {
            FunctionInfo functionInfo;
            while (TransactionQueue.TryDequeue(out functionInfo))
            { }
        }

        /// <summary>
        /// The batch keeps its own order ahead of the existing entries. For example, [A, B] plus
        /// {X, Y} at position 0 becomes [X, Y, A, B]. With -1, they are appended in order instead.
        /// </summary>
        public bool InsertIntoTransactionQueue(FunctionInfo[] functionInfos, int position)
        {
            lock (TransactionQueue)
            {
                if (position == -1)
                {
                    foreach (var functionInfo in functionInfos)
                    {
                        TransactionQueue.Enqueue(functionInfo);
                    }
                }
                else
                {
                    var messages = TransactionQueue.ToList();
                    ClearTransactionQueue();
                    foreach (var functionInfo in functionInfos)
                    {
                        TransactionQueue.Enqueue(functionInfo);
                    }
                    foreach (var message in messages)
                        TransactionQueue.Enqueue(message);
                }
                SignalEnque();
            }
            return true;
        }
        #endregion

        #endregion
        #region Synchronization

        // The event where database function completed.
        internal event EventHandler OperationCompleted;
        /// <summary>
        /// Every set, true or false, resets CurrentOperation to Unknown. OperationCompleted is
        /// raised only when the value set is true.
        /// </summary>
        internal bool OperationComplete
        {
            get { return _operationComplete; }
            set
            {
                _operationComplete = value;
                CurrentOperation = OperationEnums.Unknown;
                if (_operationComplete && OperationCompleted != null)
                {
                    OperationCompleted(this, EventArgs.Empty);
                }
            }
        }

        internal event EventHandler ComOperationCompleted;
        /// <summary>
        /// Works like OperationComplete, but for ComCurrentOperation and ComOperationCompleted.
        /// </summary>
        internal bool ComOperationComplete
        {
            get { return _comoperationComplete; }
            set
            {
                _comoperationComplete = value;
                ComCurrentOperation = ComOperationEnums.Unknown;
                if (_comoperationComplete && ComOperationCompleted != null)
                {
                    ComOperationCompleted(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Marks the panel Synchronizing and journals it, then blocks in InitiatePanelComm. When
        /// online, it sets CurrentOperation, resets send tracking, runs a full Synchronization for
        /// the All type, and returns true for any type. When offline, it records and journals the
        /// failure, completes the operation, and returns false. An exception is logged and also
        /// returns false.
        /// </summary>
        internal bool SynchronizePanel(SynchronizationTypeEnum type, IntrusionJournalHelper journalHelper)
        {
            try
            {
                BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel panel =
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(
                        PanelObjectId);

                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetSynchronizationStatus(panel.ObjectKey, PanelSynchronizeStatus.Synchronizing);

                journalHelper.JournalPanelSynchronizationStatusActivity(panel, PanelSynchronizeStatus.Synchronizing);

                if (panel != null)
                {
                    // Check the command port status is online.
                    InitiatePanelComm();
                    if (isOnline)
                    {
                        CurrentOperation = OperationEnums.Synchronization;
                        // Send tracking is reset before the synchronization requests start, so
                        // their entries are not mixed with earlier commands.
                        _sendTrack = new ConcurrentQueue<GalaxyProtocolLibrary.Common.CommandType>();
                        if (type == SynchronizationTypeEnum.All)
                        {
                            var synchronization = new Synchronization(this);
                            synchronization.Send(panel);
                        }
                        return true;
                    }
                    else
                    {
                        SetCommandPortlOnlineStatus(ChannelStatusEnum.Offline);
                        ClientServerConnection.Instance.UpdateObject(galaxyPanel.ObjectKey, new string[] { "SynchronizationStatus" },
                                new object[] { PanelSynchronizeStatus.SynchronizationFailed });
                        GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(panel, PanelSynchronizeStatus.SynchronizationFailed);
                        GalaxyPanelController controller;
                        GalaxyServerComponent.PanelControllersCollection.TryGetValue(galaxyPanel.ObjectKey, out controller);
                        if (controller != null)
                        {
                            controller.OperationComplete = true;
                            controller.CurrentOperation = OperationEnums.Unknown;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture,
                   "Exception: SynchronizePanel(). Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(exceptionMessage);
                GalaxyServerHelper.WriteTraceLog(exceptionMessage);
            }
            return false;
        }
        #endregion //Synchronization
    }
}
