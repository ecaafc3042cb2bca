/*
 * Runs the server side of one ITv2 panel link: it accepts the panel's TCP client or opens a serial
 * port, splits incoming bytes into frames, decrypts and checks them, and passes them to the
 * receive command, while outgoing commands wait in a per-panel queue processor. Each awaited
 * command pushes the response ids it accepts onto sendTrack, and OnUnpackDataCompleted pops that
 * entry and resumes the send queue when a match arrives. Static handlers route cache changes and
 * arm, disarm and open/close requests to the registered controller. CurrentOperation tells the
 * failure and disconnect paths which operation to mark failed before disposal.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;

using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using ProtocolInterface;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PostProcessors;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands.ScheduledActionCommands;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using ITV2ProtocolLibrary;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer;
using ITV2ProtocolLibrary.Helper;
using TransportLibrary.v2;
using MonotonicClockLibrary;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport;
using BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects;
using ProtoType = BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers.ProgrammingTypeEnum;
using Access = BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers.ReadWriteAccessEnum;
using System.IO.Ports;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers
{
    /// <summary>
    /// One instance serves one panel object and is registered with Itv2ServerComponent under the
    /// panel's object id, either when a TCP client is accepted or when a change handler creates it.
    /// Static members serve all panels and find the right instance through that registry.
    /// </summary>
    internal class Itv2PanelController : IDisposable
    {
        /// <summary>
        /// Listener for Ethernet panels. Only StartListening sets it and StopPanelTcpServer stops
        /// it; it stays null for serial panels.
        /// </summary>
        private TransportLibrary.v2.Server tcpServer = null;
        /// <summary>
        /// True from the moment ClientCreated accepts a client until DisconnectTransportLayer runs.
        /// While it is true, further clients are refused and only data from RemoteIp is forwarded.
        /// </summary>
        private bool validConnectionExists = false;
        /// <summary>
        /// The one live link to the panel, either the accepted TCP client or the serial connection.
        /// SendDataToHardware drops outgoing bytes while it is null.
        /// </summary>
        public TransportLibrary.v2.ClientConnection TransportLayer;
        /// <summary>
        /// Per-panel processor with separate send, receive, database and misc queues. Its
        /// OperationFailed handler disconnects and disposes this controller.
        /// </summary>
        private BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor.IQueueProcessor queueProcessor;
        private Itv2LocalPanel itv2Panel;
        /// <summary>
        /// Partition, zone and output controllers are built by the constructor around this
        /// controller and are disposed by Dispose.
        /// </summary>
        private Itv2ZoneController zoneController;
        private Itv2PartitionController partitionController;
        private Itv2OutputController outputController;
        /// <summary>
        /// Holds the Itv2ProtocolLayerContext with the encryption keys and sequence numbers.
        /// DoCleanUp swaps in a fresh one, so the keys have to be loaded again after a reset.
        /// </summary>
        public object ProtocolLayerContext;
        /// <summary>
        /// The two locks serialize ClientCreated and DataReceived separately, so two clients cannot
        /// both be accepted and received chunks are handed on one at a time.
        /// </summary>
        private object clientConnectedLock = new object();
        private object clientDataReceviedLock = new object();
        /// <summary>
        /// Shared by SendItv2Command and the receive path. ProcessItv2SendCommand replaces it with
        /// a new instance.
        /// </summary>
        private ITV2ProtocolLibrary.Itv2ProtocolLayer protocolLayer = new ITV2ProtocolLibrary.Itv2ProtocolLayer(ITV2ProtocolLibrary.Itv2ProtocolVersion.ITv2VersionOne);
        /// <summary>
        /// Keeps the append, split and keep-the-tail sequence in ControllerDataReceived together.
        /// The LastPendingData property also takes sendTrackLock for each single read or write.
        /// </summary>
        private readonly object dataReceivedLock = new object();
        /// <summary>
        /// Bytes received after the last processed 0x7F, kept until the next chunk arrives; null
        /// when nothing is pending.
        /// </summary>
        private byte[] lastPendingData;
        /// <summary>
        /// FIFO of awaited answers. Each entry is the set of command ids that may answer one sent
        /// command, each with an optional post-processor that runs when that answer arrives. Only
        /// the head entry is ever compared with incoming messages.
        /// </summary>
        private ConcurrentQueue<Dictionary<ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition, IPostProcessor>> sendTrack;
        /// <summary>
        /// Despite its name, in this class it only guards the LastPendingData property.
        /// </summary>
        private readonly ReaderWriterLockSlim sendTrackLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Zone status is requested in blocks of this many zones; see FetchZoneStatusRequests.
        /// </summary>
        private const int ZonesToHandle = 100;
        /// <summary>
        /// Names the long-running operation in progress. FailCurrentOperation uses it to pick which
        /// status to mark failed. Unknown means idle, and only then does a RequestTrouble result
        /// trigger a trouble fetch.
        /// </summary>
        public OperationEnums CurrentOperation;
        /// <summary>
        /// Kept in static readonly fields so that LoadCache passes the same delegate instances
        /// every time it builds the cache filter.
        /// </summary>
        private static readonly EventHandler Itv2PanelObjectCreatedHandler = Itv2PanelObjectCreated;
        private static readonly EventHandler Itv2PanelObjectDeletedHandler = Itv2PanelObjectDeleted;
        private static readonly EventHandler Itv2PanelObjectChangedHandler = Itv2PanelObjectChanged;
        /// <summary>
        /// SynchronizePanel sets this when it writes configuration to the panel. The next
        /// Synchronized status change then skips the time write once and clears the flag.
        /// </summary>
        public bool WasConfigurationWriteDone = false;
        /// <summary>
        /// Keeps the running firmware download object referenced by this controller while it works.
        /// </summary>
        FirmwareDownload _firmwareDownload;

        /// <summary>
        /// Creates and starts the TCP listener for the panel's host address and alarm port. The
        /// handlers are attached before Start, so no client or data event can arrive unhandled.
        /// Failures are logged with the panel name and not rethrown, which leaves the controller
        /// without a listener.
        /// </summary>
        public void StartListening(string hostIpParam, int hostPortParam)
        {
            try
            {
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "ITV2 server started running, Below are the server details:\nHost Network Address: {0}, \nAlarm Port: {1}",
                       hostIpParam, hostPortParam));



                this.tcpServer = TransportLibrary.v2.Server.GetServer(new Dictionary<string, object>
                    {
                        {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpServer},
                        {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS, hostIpParam},
                        {TransportLibrary.v2.ConnectionParamsNames.PORT, hostPortParam}
                    });

                this.tcpServer.ClientCreated += this.ClientCreated;
                this.tcpServer.ErrorOccured += this.ErrorOccurred;
                this.tcpServer.DataReceived += this.DataReceived;
                this.tcpServer.Start();
                ITV2ServerHelper.WriteTraceLog(String.Format(CultureInfo.InvariantCulture, "Server Started Listening for IP Address{0}-{1}", hostIpParam, this.LocalPanel.Name));
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    String.Format(CultureInfo.InvariantCulture, "Exception: Itv2PanelController.StartListening() for IP Address{0}", hostIpParam),
                    this.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Transport errors are only written to the error and trace logs. The connection state
        /// itself is handled by ConnectionStatusChanged.
        /// </summary>
        private void ErrorOccurred(TransportLibrary.v2.Communication communication, TransportLibrary.v2.TransportLibraryException exception)
        {
            var message = string.Format("Communication Error: {0}", exception.Message);
            ITV2ServerHelper.WriteErrorLog(message);
            ITV2ServerHelper.WriteTraceLog(message);
        }

        /// <summary>
        /// The method that handles the data received event from the TCP server
        /// </summary>
        /// <param name="connectedClientParam"></param>
        /// <param name="bytes"></param>
        /// <param name="byteToRead"></param>
        private void DataReceived(TransportLibrary.v2.ClientConnection connectedClientParam, byte[] bytes, int byteToRead)
        {
            // Forwards a chunk to ControllerDataReceived only when a client has been accepted and
            // the chunk comes from that client's address. Bytes from any other address, or bytes
            // arriving before acceptance, are dropped without a log line.
            try
            {
                lock (this.clientDataReceviedLock)
                {
                    IPAddress remoteIp = ((IPEndPoint)connectedClientParam.RemoteEndPoint).Address;

                    if (this.validConnectionExists && !string.IsNullOrEmpty(this.RemoteIp) && this.RemoteIp.CompareTo(remoteIp.ToString()) == 0)
                    {
                        this.ControllerDataReceived(connectedClientParam, bytes, byteToRead);
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "TcpServerPanelController.DataReceived().",
                    this.LocalPanel.Name);
            }
        }

        /// <summary>
        /// method to handle client created event. This method creates a new client connection and handles the data received on the transport layer
        /// </summary>
        /// <param name="clientConnection"></param>
        private void ClientCreated(ClientConnection clientConnection)
        {
            // Decides whether a new TCP client becomes the panel link. If a client is already
            // accepted, the new one is disconnected. Otherwise the method polls the client's
            // ReceivedData until it holds a byte other than zero or packetTimeoutInterval seconds
            // pass. It then checks that the first 0x7E comes before the last 0x7F, that more than
            // six bytes start at that 0x7E, and that offsets 4 and 5 from it hold 0x06 and 0x0A.
            // Only a client that passes all of this is kept; every other path ends in Disconnect.
            try
            {
                ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController [CLIENT CONNECTION] ClientCreated Enter"));
                lock (this.clientConnectedLock)
                {
                    ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController [CLIENT CONNECTION] Connectionlock = True"));
                    if (clientConnection != null)
                        ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController [CLIENT CONNECTION] clientConnection valid"));

                    bool isValidData = false;
                    IPAddress remoteIp = ((IPEndPoint)clientConnection.RemoteEndPoint).Address;
                    if (this.validConnectionExists)
                    {
                        clientConnection.Disconnect();
                        ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController [CLIENT CONNECTION] Panel Connection already exists"));
                    }
                    else
                    {
                        ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController [CLIENT CONNECTION] creating new connection"));
                        var timeout = (Itv2ServerComponent.packetTimeoutInterval);
                        var now = MonotonicClockTimeSpan.Now();
                        // With packetTimeoutInterval 5, the loop spins for up to five seconds
                        // measured on the monotonic clock, so changes to the wall clock do not
                        // alter the wait. A buffer of only zero bytes counts as nothing received.
                        while (MonotonicClockTimeSpan.Now() - now < TimeSpan.FromSeconds(timeout) || isValidData)
                        {
                            byte[] received = ((TCPClient)clientConnection).ReceivedData;
                            if (received != null)
                            {
                                // To Check null byte in buffer
                                if (!received.All(singleByte => singleByte == 0))
                                {
                                    isValidData = true;
                                    break;
                                }
                            }
                        }
                        if (isValidData)
                        {
                            var receivedData = ((TCPClient)clientConnection).ReceivedData;
                            isValidData = false;
                            ITV2ServerHelper.WriteTraceLog(String.Format("Received data from: IP {0} - Data {1}", remoteIp,
                                receivedData.PrintByteArrayAsString(0, receivedData.Length)));

                            if (receivedData != null)
                            {
                                int lastIndexOfEtx = Array.LastIndexOf<byte>(receivedData, 0x7F);
                                var firstindofStx = Array.IndexOf<byte>(receivedData, 0x7E, 0);
                                // Example: 7E a b c 06 0A d ... 7F with the 0x7E at index 0
                                // passes, because index 4 holds 0x06, index 5 holds 0x0A and the
                                // length is over 6. A buffer whose only 0x7F comes before its
                                // first 0x7E fails.
                                if (firstindofStx != -1 && lastIndexOfEtx != -1 && lastIndexOfEtx > firstindofStx && receivedData.Length > firstindofStx + 6 && receivedData[firstindofStx + 4] == 0x06 && receivedData[firstindofStx + 5] == 0x0A )
                                {
                                    // The order matters. The connection becomes TransportLayer and
                                    // gets its status handler, the controller is registered, and
                                    // RemoteIp is stored, all before validConnectionExists turns
                                    // true. DataReceived therefore never sees the flag set while
                                    // RemoteIp is still empty.
                                    this.TransportLayer = clientConnection;
                                    this.TransportLayer.ConnectionStatusChanged += this.ConnectionStatusChanged;
                                    Itv2ServerComponent.AddController(this.LocalPanel.ObjectId, this);
                                    this.RemoteIp = remoteIp.ToString();
                                    ITV2ServerHelper.WriteTraceLog(string.Format("Client '{0}' connection initiated with server at '{1}'", remoteIp, DateTime.Now));
                                    isValidData = true;
                                    this.validConnectionExists = true;
                                }
                            }
                        }
                        else
                        {
                            ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController  [CLIENT CONNECTION] isValidData = false "));
                        }
                    }
                    // Runs for the timeout and bad-format cases. For a client refused as a
                    // duplicate the flag is already true, so this block is skipped; that client
                    // was disconnected above.
                    if (!this.validConnectionExists)
                    {
                        ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController  [CLIENT CONNECTION] DisConnection Initialized"));
                        clientConnection.Disconnect();
                        ITV2ServerHelper.WriteTraceLog(string.Format(" [CLIENT CONNECTION] Received packet doesn't match the ITv2 Packet format"));
                        ITV2ServerHelper.WriteTraceLog(string.Format(" [CLIENT CONNECTION] Disconnecting Client '{0}' connection with server at '{1}'", remoteIp, DateTime.Now));
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "TcpServerPanelController.ClientCreated().",
                    this.LocalPanel.Name);
            }
            ITV2ServerHelper.WriteTraceLog(string.Format("TcpServerPanelController:TcpServerPanelController Client Connection ClientCreated Exit"));
        }

        /// <summary>
        /// Object id of the persisted panel, used for every FindPanelByObjectId lookup in this
        /// class. CreateLocalPanel sets it.
        /// </summary>
        public int PanelObjectId { get; set; }

        public Itv2LocalPanel LocalPanel
        {
            get { return this.itv2Panel; }
        }

        /// <summary>
        /// Address string of the accepted client. DisconnectTransportLayer resets it to an empty
        /// string, which DataReceived treats as having no client.
        /// </summary>
        public string RemoteIp { get; set; }
        public IQueueProcessor QueueProcessor
        {
            get { return this.queueProcessor; }
        }

        /// <summary>
        /// Returns true while no local panel has been created, and false once CreateLocalPanel has
        /// run.
        /// </summary>
        public bool LocalPanelExistence()
        {
            if (this.itv2Panel == null)
                return true;
            else return false;
        }

        /// <summary>
        /// Copies the identifying fields of the persisted panel into the in-memory Itv2LocalPanel.
        /// Later changes reach it only through Itv2PanelObjectChanged, which updates the name and
        /// the account number.
        /// </summary>
        public void CreateLocalPanel(Itv2IntrusionPanel panel)
        {
            this.itv2Panel = new Itv2LocalPanel
            {
                ObjectKey = panel.ObjectKey,
                ObjectId = panel.ObjectID,
                Guid = panel.GUID,
                PanelAccountNumber = panel.PanelAccountNumber,
                Name = panel.Name
            };
            //Set PanelObjectId;
            this.PanelObjectId = panel.ObjectID;
        }

        /// <summary>
        /// Builds the queue processor with its failure handler, an empty protocol context and the
        /// local panel before any connection starts, because the listener and serial handlers use
        /// all three. An enabled Ethernet panel starts listening and an enabled serial panel opens
        /// its port. The partition, zone and output controllers are created last. Exceptions are
        /// logged and not rethrown, so the caller still gets an object whose later fields may be
        /// null.
        /// </summary>
        public Itv2PanelController(Itv2IntrusionPanel panel)
        {
            try
            {
                this.queueProcessor = new QueueProcessor();
                this.queueProcessor.OperationFailed += this.QueueProcessorOnOperationFailed;
                this.ProtocolLayerContext = new Itv2ProtocolLayerContext();
                this.CreateLocalPanel(panel);

                if (panel.Enabled)
                {
                    if (panel.Itv2ConnectionType == ConnectionTypeEnum.Ethernet) // For ITV2_PANELS 
                    {
                        ITV2ServerHelper.WriteTraceLog(String.Format(" Itv2PanelController Itv2PanelController panel '{0}': Enabled ", panel.Name));
                        this.StartListening(panel.HostIPAddress, panel.AlarmPort);
                    }
                    else if (panel.Itv2ConnectionType == ConnectionTypeEnum.SerialPort)  // For ITV2SIM use case
                    {
                        this.queueProcessor = new QueueProcessor();
                        this.queueProcessor.OperationFailed += this.QueueProcessorOnOperationFailed;
                        this.ConnectToHardware(panel);
                    }
                }
                if (!panel.Enabled)
                {
                    ITV2ServerHelper.WriteTraceLog(String.Format(" Itv2PanelController Itv2PanelController panel '{0}': Disabled ", panel.Name));
                }

                this.partitionController = new Itv2PartitionController(this);
                this.zoneController = new Itv2ZoneController(this);
                this.outputController = new Itv2OutputController(this);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.Itv2PanelController(Constructor).",
                    panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Subscribes the static arm, disarm and open/close handlers to event args about
        /// Itv2IntrusionPanel objects. These handlers serve every panel and route each request by
        /// object id.
        /// </summary>
        public static void RegisterCallbacks()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(PartitionArmEventArgs), new[] { typeof(Itv2IntrusionPanel).FullName }, PartitionArmActionOccured,
                NotificationReturn.NotifyServerna);
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(PartitionDisarmEventArgs), new[] { typeof(Itv2IntrusionPanel).FullName },
                PartitionDisarmActionOccured, NotificationReturn.NotifyServerna);
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(PanelEnableOpenCloseEventArgs), new[] { typeof(Itv2IntrusionPanel).FullName }, EnableDisableOpenCloseActionOccured,
                NotificationReturn.NotifyServerna);
        }

        /// <summary>
        /// Opens the serial link: it creates the transport, attaches the status, error and data
        /// handlers, then connects. Data goes straight to ControllerDataReceived without the
        /// address filter used for TCP. The handshake starts in SerialPortConnectionStatusChanged
        /// once the port reports Connected.
        /// </summary>
        private void ConnectToHardware(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPanel panel)     // For ITV2SIM usecase
        {
            ITV2ServerHelper.WriteTraceLog(String.Format(" Itv2PanelController ConnectToHardware panel '{0}': Enabled ", panel.Name));
            this.CreateTransportLayer(panel);
            this.TransportLayer.ConnectionStatusChanged += this.SerialPortConnectionStatusChanged;
            this.TransportLayer.ErrorOccured += this.SerialPortErrorOccured;
            this.TransportLayer.DataReceived += this.ControllerDataReceived;


            string message = string.Empty;

            if (panel.Itv2ConnectionType == ConnectionTypeEnum.SerialPort)
            {
                string panelPort = "COM" + panel.SerialPort;
                message = string.Format(CultureInfo.InvariantCulture, "ITV2 Panel started running, Below are the details:\n\nPanel Name: {0},\nPanel Type: {1}, \nConnection Type: {2}, \nSerial Port : {3}",
                    panel.Name,
                    panel.ProtocolType,
                    panel.Itv2ConnectionType, panelPort);
            }
            ITV2ServerHelper.WriteTraceLog(message);

            // Connect with the port
            this.TransportLayer.Connect();
        }

        /// <summary>
        /// On Connected, makes sure a queue processor with the failure handler exists and then
        /// starts the handshake. All other states are ignored here.
        /// </summary>
        private void SerialPortConnectionStatusChanged(TransportLibrary.v2.Communication communication, TransportLibrary.v2.ConnectionState connectionState)
        {
            if (connectionState == TransportLibrary.v2.ConnectionState.Connected)
            {
                if (this.queueProcessor == null)
                {
                    this.queueProcessor = new QueueProcessor();
                    this.queueProcessor.OperationFailed += this.QueueProcessorOnOperationFailed;
                }

                this.SendHandshakeCommands();
            }
        }

        private void SerialPortErrorOccured(TransportLibrary.v2.Communication communication, TransportLibrary.v2.TransportLibraryException transportLibraryException)
        {

        }

        /// <summary>
        /// Builds a serial client for the port named COM followed by the panel's SerialPort value,
        /// so 3 gives COM3. The settings are 115200 baud, 8 data bits, no parity, one stop bit, and
        /// no flow control or handshake. For any other connection type TransportLayer is left
        /// unchanged.
        /// </summary>
        private void CreateTransportLayer(BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPanel panel)        // For ITV2SIM usecase
        {
            if (panel.Itv2ConnectionType == ConnectionTypeEnum.SerialPort)
            {
                this.TransportLayer = TransportLibrary.v2.ClientConnection.GetClientConnection(
                         new Dictionary<string, object>
                            {
                                {ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.SerialPort},
                                {ConnectionParamsNames.COM_PORT_NAME, "COM" + panel.SerialPort},
                                {ConnectionParamsNames.BAUD_RATE, SerialCommParams.BaudRateEnum.BAUD_RATE_115200},
                                {ConnectionParamsNames.DATA_BIT, SerialCommParams.DataBitsEnum.DATA_BITS_8},
                                {ConnectionParamsNames.PARITY_BIT, Parity.None},
                                {ConnectionParamsNames.STOP_BIT, System.IO.Ports.StopBits.One},
                                {ConnectionParamsNames.FLOW_CONTROL, SerialCommParams.FlowControlEnum.FLOW_CONTROL_NONE},
                                {ConnectionParamsNames.HAND_SHAKE, System.IO.Ports.Handshake.None}
                            });
            }
        }

        /// <summary>
        /// Handles a disarm request. It looks up the controller for the event's object id and
        /// queues a DISARM with the partition and access code, without waiting for a reply.
        /// Requests for panels that have no live controller are dropped silently.
        /// </summary>
        private static void PartitionDisarmActionOccured(object sender, EventArgs e)
        {
            Itv2PanelController controller = null;
            try
            {
                var eventArgs = e as PartitionDisarmEventArgs;
                if (eventArgs == null)
                    return;

                controller = Itv2ServerComponent.GetController(eventArgs.ObjectId);
                if (controller == null)
                {
                    return;
                }

                Dictionary<string, object> parameter = new Dictionary<string, object>()
                {
                    {"Partition",eventArgs.PartitionNumber},
                    {"AccessCode",eventArgs.AccessCode}
                };

                var disarmCommand = Itv2Commands.Itv2Commands.DISARM.ToString();
                controller.SendItv2Command(disarmCommand, parameter, false);
                ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController PartitionDisarmActionOccured for panel '{0}':  ", controller.LocalPanel.Name));
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.PartitionDisarmActionOccured().",
                    controller != null ? controller.LocalPanel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Follows the same route as the disarm handler but adds ArmMode, cast to a byte, so only
        /// the low eight bits of the enum value are sent.
        /// </summary>
        private static void PartitionArmActionOccured(object sender, EventArgs e)
        {
            Itv2PanelController controller = null;
            try
            {
                var eventArgs = e as PartitionArmEventArgs;
                if (eventArgs == null)
                    return;

                controller = Itv2ServerComponent.GetController(eventArgs.ObjectId);
                if (controller == null)
                {
                    return;
                }

                Dictionary<string, object> parameter = new Dictionary<string, object>()
                {
                    {"Partition",eventArgs.PartitionNumber},
                    {"ArmMode",(byte)eventArgs.ArmMode},
                    {"AccessCode",eventArgs.AccessCode}
                };
                var armcommand = Itv2Commands.Itv2Commands.ARM.ToString();
                controller.SendItv2Command(armcommand, parameter, false);
                ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController PartitionArmActionOccured for panel '{0}':  ", controller.LocalPanel.Name));
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.PartitionArmActionOccured().",
                    controller != null ? controller.LocalPanel.Name : string.Empty);
            }
        }

        /// <summary>
        /// For each listed panel id that has both a persisted panel and a live controller, this
        /// computes the per-zone open/close reporting flags for the requested state, writes them,
        /// then asks the panel for its reporting status. Ids missing either one are skipped. The
        /// panel variable sits outside the loop so an exception log names the panel being handled.
        /// </summary>
        private static void EnableDisableOpenCloseActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel panel = null;
            try
            {
                var eventArgs = e as PanelEnableOpenCloseEventArgs;
                if (eventArgs == null || eventArgs.Panels == null || eventArgs.Panels.Count <= 0)
                    return;

                for (int panelIndex = 0; panelIndex < eventArgs.Panels.Count; panelIndex++)
                {
                    int panelObjectId = eventArgs.Panels[panelIndex];

                    panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelObjectId);

                    if (panel == null)
                    {
                        continue;
                    }
                    Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);

                    if (controller == null)
                    {
                        continue;
                    }

                    ConfigurationWrite configurationWriteObj = new ConfigurationWrite(controller);

                    Dictionary<int, bool> panelZoneOpenCloseReporting = configurationWriteObj.GetZoneOpenCloseReportingForThisZone(panel, null, eventArgs.IsEnable);
                    configurationWriteObj.PrepareAndSendOpenCloseReportingConfiguration(panel, panelZoneOpenCloseReporting);

                    controller.FetchPanelOpenCloseReportingStatus();

                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.EnableDisableOpenCloseActionOccured().",
                    panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Only going offline has an effect; a value of true is ignored.
        /// </summary>
        internal void SetLocalOnlineStatus(bool isOnline)
        {
            if (!isOnline)
            {
                this.StopInProgressOperation();
            }
        }

        /// <summary>
        /// Acts only while the persisted panel is still Online. It fails the current operation,
        /// drops the link, journals Offline and disposes this controller. Dispose clears the queues
        /// but does not remove the controller from Itv2ServerComponent.
        /// </summary>
        private void StopInProgressOperation()
        {
            var intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(itv2Panel.ObjectId);
            if (intrusionPanel != null && intrusionPanel.OnlineStatus == OnlineStatusEnum.Online)
            {
                this.FailCurrentOperation(intrusionPanel);
                this.DisconnectTransportLayer();
                Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelOnlineStatusActivity(intrusionPanel, OnlineStatusEnum.Offline);
                this.Dispose();
            }
        }

        /// <summary>
        /// Chunks the received packet on msg start and end. If the socket received 512 bytes
        /// single chunk of data, before processing the data should be validated
        /// For valid packet the data should found on start and on msg end
        /// </summary>
        /// <param name="arg1"></param>
        /// <param name="bytes"></param>
        /// <param name="byteToRead"></param>
        public void ControllerDataReceived(ClientConnection arg1, byte[] bytes, int byteToRead)
        {
            // Appends the chunk to LastPendingData, processes everything up to and including the
            // last 0x7F, and keeps the rest for the next call. Example: pending 7E 01 02 7F 7E 03
            // has its last 0x7F at index 3, so bytes 0 to 3 are split and processed and 7E 03 is
            // kept. With no 0x7F, lastIndexOfEtx is -1, the copied range is empty and the whole
            // buffer is kept. Only the first byteToRead bytes of the incoming array are used.
            try
            {
                lock (this.dataReceivedLock)
                {
                    if (this.LastPendingData == null)
                    {
                        var newBytes = new byte[byteToRead];
                        System.Array.Copy(bytes, newBytes, byteToRead);
                        this.LastPendingData = newBytes;
                    }
                    else
                    {
                        // concantenate lastPendingData and new bytes received
                        var existingData = new byte[this.LastPendingData.Length];
                        Array.Copy(this.LastPendingData, existingData, this.LastPendingData.Length);
                        var concatBytes = new byte[existingData.Length + byteToRead];
                        System.Array.Copy(existingData, 0, concatBytes, 0, existingData.Length);

                        System.Array.Copy(bytes, 0, concatBytes, existingData.Length, byteToRead);
                        this.LastPendingData = concatBytes;
                    }

                    if (this.LastPendingData != null && this.LastPendingData.Length != 0)
                    {
                        // The processed range always starts at index 0, so any bytes before a 0x7E
                        // travel with it. ProcessPackets skips every piece that does not start
                        // with 0x7E and end with 0x7F.
                        var firstIndexStx = 0;

                        // the updated bytes may contain stx and etx
                        var lastIndexOfEtx = Array.LastIndexOf<byte>(this.LastPendingData, 0x7F);

                        int len = lastIndexOfEtx - firstIndexStx;

                        var ret = new byte[len + 1];

                        Array.Copy(this.LastPendingData, firstIndexStx, ret, 0, len + 1);
                        var returnList = ServerComponentHelpers.Utility.SeparateAsListOfByteArray(ret.ToArray<byte>(), this.LocalPanel);
                        this.ProcessPackets(returnList);

                        // Checked again because DoCleanUp sets the buffer to null.
                        if (this.LastPendingData != null)
                        {
                            // check if  last index of etx is the last index of this.lastPendingData, 
                            // then full packet has been processed
                            if (lastIndexOfEtx + 1 == this.LastPendingData.Length)
                            {
                                this.LastPendingData = null;
                            }
                            else
                            {
                                // count is the number of bytes after the last 0x7F. For example, a
                                // length of 6 with the 0x7F at index 3 gives 2.
                                int count = this.LastPendingData.Length - (lastIndexOfEtx + 1);
                                var remainingBytes = new byte[count];
                                // copy the unprocessed bytes
                                if (remainingBytes.Length != 0)
                                {
                                    Array.Copy(this.LastPendingData, lastIndexOfEtx + 1, remainingBytes, 0, count);
                                    ITV2ServerHelper.WriteTraceLog("Remaining data length :" + count.ToString());
                                    this.LastPendingData = remainingBytes;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.ControllerDataReceived().",
                    this.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Process data
        /// </summary>
        /// <param name="returnList"></param>
        private void ProcessPackets(List<byte[]> returnList)
        {
            // Handles each framed piece in order. For panels with encryption enabled it undoes the
            // escapes, lets two plain frame shapes through, decrypts the rest and rebuilds the
            // frame, then checks length, CRC and transport format. For other panels it only undoes
            // the escapes. Each accepted frame goes to a new Itv2ReceiveQueueCommand whose Process
            // is called directly here instead of through the queue processor. Rejected frames are
            // logged and skipped; an exception abandons the rest of the list.
            try
            {
                if (returnList != null && returnList.Count > 0)
                {
                    for (int j = 0; j < returnList.Count; j++)
                    {
                        byte[] receivedPackets = returnList[j];
                        if (receivedPackets[0] == 0x7E && receivedPackets[receivedPackets.Length - 1] == 0x7F)
                        {
                            // The persisted panel is looked up for every frame, so a change to
                            // EncryptionEnabled takes effect from the next frame.
                            var panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(this.PanelObjectId);
                            if (panel != null && panel.EncryptionEnabled)
                            {
                                var context = this.ProtocolLayerContext as Itv2ProtocolLayerContext;
                                var receivedPacketsArray = MessageHelper.DecodeBytes(receivedPackets);
                                // A frame with 0x15 at index 1 and 0x06 0x0A at indexes 4 and 5,
                                // or with 0x06 0x0E at indexes 4 and 5, is treated as plain even
                                // on an encrypted link and kept in its decoded form.
                                if (receivedPacketsArray.Length > 5 && receivedPacketsArray[1] == 0x15 && receivedPacketsArray[4] == 0x06 && receivedPacketsArray[5] == 0x0A)
                                {
                                    receivedPackets = new byte[receivedPacketsArray.Length];
                                    Buffer.BlockCopy(receivedPacketsArray, 0, receivedPackets, 0, receivedPacketsArray.Length);
                                }
                                else if (receivedPacketsArray.Length > 5 && receivedPacketsArray[4] == 0x06 && receivedPacketsArray[5] == 0x0E)
                                {
                                    receivedPackets = new byte[receivedPacketsArray.Length];
                                    Buffer.BlockCopy(receivedPacketsArray, 0, receivedPackets, 0, receivedPacketsArray.Length);
                                }
                                else if (context != null && context.LocalInitEncryptionKey != null && receivedPacketsArray.Length > 17)
                                {
                                    // Drops the first and last byte, the frame markers, so only
                                    // the bytes between them are decrypted; a 34-byte frame gives
                                    // 32.
                                    var tempBytes = new byte[receivedPacketsArray.Length - 2];
                                    Buffer.BlockCopy(receivedPacketsArray, 1, tempBytes, 0, tempBytes.Length);

                                    byte[] decryptedBuffer = null;
                                    // Type2 uses the separate Type2EncryptionKey. Every other type
                                    // uses the local init key loaded by
                                    // UpdateContextWithEncryptionDetails.
                                    if (context.EncyrptionType == (int)EncryptionType.Type2)
                                    {
                                        decryptedBuffer = EncryptionUtil.Decrypt(tempBytes, context.Type2EncryptionKey);
                                    }
                                    else
                                    {
                                        decryptedBuffer = EncryptionUtil.Decrypt(tempBytes, context.LocalInitEncryptionKey);
                                    }

                                    // Rejects a decrypted buffer that is too short for the length
                                    // it declares. If the top bit of byte 0 is clear, byte 0 is
                                    // the length and the buffer needs at least byte 0 plus 1
                                    // bytes. If it is set, byte 1 is the length and the buffer
                                    // needs byte 1 plus 2. Example: byte 0 = 0x0C requires at
                                    // least 13 bytes.
                                    if (decryptedBuffer == null || decryptedBuffer.Length == 0
                                        || ((decryptedBuffer[0] & 0x80) == 0
                                            ? decryptedBuffer.Length < decryptedBuffer[0] + 1
                                            : decryptedBuffer.Length < 2 || decryptedBuffer.Length < decryptedBuffer[1] + 2))
                                    {
                                        ITV2ServerHelper.WriteTraceLog(String.Format("Invalid frame length detected. The decrypted data packet length is incorrect, So ITV2 Driver not processing this packet for the panel: {0}",
                                            this.LocalPanel.Name));
                                        continue;
                                    }

                                    // Rebuilds a framed packet with room for the two markers. For
                                    // byte 0 = 0x0C the new array is 15 bytes, the 13 covered
                                    // bytes fill indexes 1 to 13, and 0x7E and 0x7F fill the ends.
                                    // In the other form, byte 1 = 0x20 gives a 36-byte array with
                                    // 34 bytes copied. Decrypted bytes beyond the declared length
                                    // are dropped.
                                    if ((decryptedBuffer[0] & 0x80) == 0)
                                    {
                                        receivedPacketsArray = new byte[decryptedBuffer[0] + 3];
                                        Buffer.BlockCopy(decryptedBuffer, 0, receivedPacketsArray, 1, decryptedBuffer[0] + 1);
                                    }
                                    else
                                    {
                                        receivedPacketsArray = new byte[decryptedBuffer[1] + 4];
                                        Buffer.BlockCopy(decryptedBuffer, 0, receivedPacketsArray, 1, decryptedBuffer[1] + 2);
                                    }

                                    receivedPacketsArray[0] = 0x7E;
                                    receivedPacketsArray[receivedPacketsArray.Length - 1] = 0x7F;
                                    receivedPackets = new byte[receivedPacketsArray.Length];
                                    Buffer.BlockCopy(receivedPacketsArray, 0, receivedPackets, 0, receivedPacketsArray.Length);
                                }
                                else
                                {
                                    receivedPackets = new byte[receivedPacketsArray.Length];
                                    Buffer.BlockCopy(receivedPacketsArray, 0, receivedPackets, 0, receivedPacketsArray.Length);
                                }
                                if (Itv2ServerComponent.enableRawDataLogsKeyValue)
                                {
                                    ITV2ServerHelper.WriteTraceLog(String.Format("RAW data received from hardware: {0} - {1}", this.LocalPanel.Name, receivedPackets.PrintByteArrayAsString(0, receivedPackets.Length)));
                                }

                                // Guards the marker stripping below, which needs at least the two
                                // marker bytes.
                                if (receivedPackets.Length < 2)
                                {
                                    ITV2ServerHelper.WriteTraceLog(String.Format("Invalid frame length detected. The data packet length is incorrect, So ITV2 Driver not processing this packet for the panel: {0}",
                                        this.LocalPanel.Name));
                                    continue;
                                }

                                // The CRC is checked over the bytes between 0x7E and 0x7F, so a
                                // 15-byte frame gives 13 bytes to check.
                                var noStxEtx = new byte[receivedPackets.Length - (2)];
                                Array.Copy(receivedPackets, 1, noStxEtx, 0, receivedPackets.Length - 2);
                                if (!CrcHelper.IsValidCrc1(noStxEtx))
                                {
                                    ITV2ServerHelper.WriteTraceLog(String.Format("Invalid CRC detected. The data packet is corrupted,So ITV2 Driver will not be processed for this panel {0}",
                                        this.LocalPanel.Name));
                                    if (Itv2ServerComponent.enableRawDataLogsKeyValue)
                                    {
                                        ITV2ServerHelper.WriteTraceLog(String.Format("Invalid CRC detected from hardware: {0} - {1}", this.LocalPanel.Name, receivedPackets.PrintByteArrayAsString(0, receivedPackets.Length)));
                                    }
                                    continue;
                                }

                                if (!MessageHelper.ValidateTransportData(receivedPackets))
                                {
                                    ITV2ServerHelper.WriteTraceLog(String.Format("Invalid frame length detected. The data packet length is incorrect, So ITV2 Driver not processing this packet for the panel: {0}",
                                        this.LocalPanel.Name));
                                    if (Itv2ServerComponent.enableRawDataLogsKeyValue)
                                    {
                                        ITV2ServerHelper.WriteTraceLog(String.Format("Invalid frame length detected from hardware: {0} - {1}", this.LocalPanel.Name, receivedPackets.PrintByteArrayAsString(0, receivedPackets.Length)));
                                    }
                                    continue;
                                }
                            }
                            else
                            {
                                // As an encrypted frame above, the frame is passed on with its escapes undone (a sequence number
                                // of 0x7E arrives as 7D 01).
                                receivedPackets = MessageHelper.DecodeBytes(receivedPackets);
                            }

                            var queueId = Convert.ToInt32(QueueIdentifierEnum.RecceiveQueue);
                            new Itv2ReceiveQueueCommand(this.protocolLayer, receivedPackets, this) { QueueIdentifier = queueId }.Process();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                       "Itv2PanelController.ProcessPackets().",
                       this.LocalPanel.Name);
            }
        }
        /// <summary>
        /// Reacts to state changes of the accepted TCP client. Connected marks the persisted panel
        /// Online. On Disconnected during a firmware download, it stops the listener and clears the
        /// buffers, queues and context. Otherwise only the link is dropped and the listener keeps
        /// accepting. Both paths then call TerminateConnection, which updates the stored status and
        /// disposes the controller. Nothing happens if the persisted panel cannot be found.
        /// </summary>
        private void ConnectionStatusChanged(Communication communication, ConnectionState connectionState)
        {
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: ConnectionStatusChanged Enter: ");
            if (this.itv2Panel != null)
            {
                var intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(this.itv2Panel.ObjectId);
                if (intrusionPanel == null)
                    return;
                if (connectionState == ConnectionState.Connected)
                {
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetOnlineStatus(intrusionPanel, OnlineStatusEnum.Online);
                    ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController: ConnectionState. state=Connected updated for '{0}' panel", this.itv2Panel.Name));
                }
                if (connectionState == ConnectionState.Disconnected)
                {
                    ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController: ConnectionState. state=Disconnected recieved for '{0}' panel", this.itv2Panel.Name));
                    if (CurrentOperation == OperationEnums.FirmwareDownload)
                    {
                        ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController: FirmwareDownload is in progress for '{0}' panel", this.itv2Panel.Name));
                        this.StopPanelTcpServer();
                        this.DoCleanUp();
                    }
                    else
                    {
                        this.DisconnectTransportLayer();
                    }
                    TerminateConnection(intrusionPanel);
                    ITV2ServerHelper.WriteTraceLog(string.Format("Client '{0}' disconnected from server at '{1}'", intrusionPanel.Name, DateTime.Now));
                }
            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: ConnectionStatusChanged Exit: ");
        }

        /// <summary>
        /// Each single get or set takes sendTrackLock. A read followed by a write, as in
        /// ControllerDataReceived, is kept together only by dataReceivedLock.
        /// </summary>
        private byte[] LastPendingData
        {
            get
            {
                this.sendTrackLock.EnterReadLock();
                try
                {
                    return this.lastPendingData;
                }
                finally
                {
                    this.sendTrackLock.ExitReadLock();
                }
            }

            set
            {
                this.sendTrackLock.EnterWriteLock();
                try
                {
                    this.lastPendingData = value;
                }
                finally
                {
                    this.sendTrackLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Pushes one entry that lists all the given ids, none with a post-processor, so the answer
        /// to the next awaited command may be any of them. A list containing the same id twice
        /// makes Dictionary.Add throw, and nothing is pushed. The queue is created on first use.
        /// </summary>
        public void EnqueueReceiveResponse(List<Itv2ProtocolCommonDefinition> message)
        {
            if (this.sendTrack == null)
                this.sendTrack = new ConcurrentQueue<Dictionary<Itv2ProtocolCommonDefinition, IPostProcessor>>();

            var sendTrackQueue = new Dictionary<Itv2ProtocolCommonDefinition, IPostProcessor>();

            for (int i = 0; i < message.Count; i++)
            {
                sendTrackQueue.Add(message[i], null);
            }
            this.sendTrack.Enqueue(sendTrackQueue);
        }

        /// <summary>
        /// Single-id form, for a command with exactly one accepted answer.
        /// </summary>
        public void EnqueueReceiveResponse(Itv2ProtocolCommonDefinition message)
        {
            if (this.sendTrack == null)
                this.sendTrack = new ConcurrentQueue<Dictionary<Itv2ProtocolCommonDefinition, IPostProcessor>>();

            var sendTrackQueue = new Dictionary<Itv2ProtocolCommonDefinition, IPostProcessor>() { { message, null } };

            this.sendTrack.Enqueue(sendTrackQueue);
        }

        /// <summary>
        /// Pushes an entry built by the caller, keeping any post-processors. OnUnpackDataCompleted
        /// runs the matching post-processor when that message arrives.
        /// </summary>
        public void EnqueueReceiveResponse(Dictionary<Itv2ProtocolCommonDefinition, IPostProcessor> message)
        {
            if (this.sendTrack == null)
                this.sendTrack = new ConcurrentQueue<Dictionary<Itv2ProtocolCommonDefinition, IPostProcessor>>();

            this.sendTrack.Enqueue(message);
        }

        /// <summary>
        /// Section reads accept either their response or StaleData as the answer.
        /// </summary>
        public void EnqueueReceiveResponseForSectionRead()
        {
            this.EnqueueReceiveResponse(new List<ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition>
                {
                    Itv2ProtocolCommonDefinition.ReadAllSectionsResponse, 
                    Itv2ProtocolCommonDefinition.StaleData
                });
        }


        /// <summary>
        /// Drops all pending entries at once by swapping in a new queue. The handshake, status
        /// fetch, synchronization and import call this first, so stale entries cannot take their
        /// first answers.
        /// </summary>
        public void ResetSendTrack()
        {
            this.sendTrack = new ConcurrentQueue<Dictionary<Itv2ProtocolCommonDefinition, IPostProcessor>>();
        }

        #region Extract Context Details
        /// <summary>
        /// Turns a hex string into a 16-byte array, two characters per byte. For example, "0A1B"
        /// gives 0x0A and 0x1B followed by 14 bytes left at their default. Convert.ToByte with base
        /// 16 throws on characters that are not hex digits.
        /// </summary>
        private byte[] GetByteArrayFromString(string paramter)
        {
            List<String> splitKeys = new List<string>();

            for (int count = 0; count < paramter.Length; count++, count++)
            {
                splitKeys.Add(paramter.Substring(count, 2));
            }

            Byte[] returnBytes = new Byte[16];
            int counter = 0;
            foreach (String key in splitKeys)
            {
                returnBytes[counter] = Convert.ToByte(key, 16);
                counter++;
            }
            return returnBytes;
        }
        #endregion

        /// <summary>
        /// Runs for every decoded message. The message always becomes a business-logic command on
        /// DatabaseQueue. If the head of sendTrack lists its command id, that entry is answered:
        /// its post-processor runs, the head is removed and SendQueue resumes. A message not in the
        /// head, such as an unsolicited one, leaves the head and the send queue as they are. A
        /// CommandIdentifier naming no enum member makes Enum.Parse throw; this is logged and
        /// nothing is enqueued.
        /// </summary>
        public void OnUnpackDataCompleted(Dictionary<string, object> values)
        {
            try
            {
                // Get the command id from the values.
                ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition commandId = (Itv2ProtocolCommonDefinition)Enum.Parse(typeof(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition), values["CommandIdentifier"].ToString());

                // Compose and enqueue the business logic command.
                var queueId = Convert.ToInt32(QueueIdentifierEnum.DatabaseQueue);
                var businessLogicCommand = new Itv2BusinessLogicQueueCommand(commandId, this.itv2Panel, values, this) { QueueIdentifier = queueId };
                this.queueProcessor.Enqueue(queueId, businessLogicCommand);

                Dictionary<ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition, IPostProcessor> sendTrackMessage;
                // TryPeek looks only at the head, so an answer matching a later entry is never
                // paired out of order.
                if (this.sendTrack != null && this.sendTrack.Count > 0 && this.sendTrack.TryPeek(out sendTrackMessage) && sendTrackMessage.ContainsKey(commandId))
                {
                    string socketStatus = string.Empty;
                    // For command 0x4721, the nested Data Type value is appended to the trace
                    // line, so a Type of 2 adds "-2".
                    if ((int)commandId == 0x4721 && values.ContainsKey("Data"))
                    {
                        var socketDetails = values["Data"] as Dictionary<string, object>;
                        if (socketDetails != null && socketDetails.ContainsKey("Type"))
                        {
                            socketStatus = "-" + socketDetails["Type"].ToString();
                        }
                    }
                    if (values.ContainsKey("Type"))
                    {
                        // Only the last dotted part of the Type name is logged; for example
                        // "A.B.ZoneStatus" logs "ZoneStatus".
                        var btype = values["Type"].ToString().Split('.');
                        var message = btype[btype.Length - 1];
                        ITV2ServerHelper.WriteTraceLog(string.Format("Message Received from hardware: {0}{1} , PanelName : {2}", message, socketStatus, this.itv2Panel.Name));
                    }

                    var postProcessor = sendTrackMessage[commandId];

                    if (postProcessor != null)
                    {
                        postProcessor.Process(this.itv2Panel, values, this);
                    }

                    // Removes exactly one entry: the loop ends at the first successful TryDequeue,
                    // or when the queue is empty.
                    while (!this.sendTrack.IsEmpty)
                    {
                        if (this.sendTrack.TryDequeue(out sendTrackMessage))
                        {
                            break;
                        }
                    }

                    // Entries are pushed when commands are queued and in the same order. After the
                    // head is removed, the next awaited command's entry is at the head by the time
                    // the send queue resumes.
                    this.queueProcessor.ResumeNextInQueue(Convert.ToInt32(QueueIdentifierEnum.SendQueue));
                    ITV2ServerHelper.WriteTraceLog(String.Format("Resume next in queue after received message: {0}, PanelName : {1}", commandId.ToString(), this.itv2Panel.Name));
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                                       "Itv2PanelController.OnUnpackDataCompleted().",
                                       this.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Called when business logic has finished with a message. A RequestTrouble result fetches
        /// trouble status only while no operation runs, so no extra requests land in a fetch or
        /// synchronization. A HandleError on an EventTypeBasedRecord ends the operation and drops
        /// the link through StopInProgressOperation.
        /// </summary>
        public void OnBusinessLogicCompleted(MessageHandlingReturnType returnValue, Itv2ProtocolCommonDefinition commandId)
        {
            try
            {
                if (returnValue == MessageHandlingReturnType.RequestTrouble && this.CurrentOperation == OperationEnums.Unknown)
                {
                    this.FetchPanelTroubleStatus();
                }

                if ((int)commandId == (int)Itv2ProtocolCommonDefinition.EventTypeBasedRecord && returnValue == MessageHandlingReturnType.HandleError)
                {
                    this.StopInProgressOperation();
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.OnBusinessLogicCompleted().",
                    this.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Asks the shared operation processor to run FetchStatus for this one panel, and only when
        /// a controller is registered for it. Nothing is awaited, so the method completes
        /// synchronously.
        /// </summary>
        public static async void FetchStatuses(Itv2IntrusionPanel intrusionPanel)
        {
            if (intrusionPanel != null && Itv2ServerComponent.GetController(intrusionPanel.ObjectID) != null)
            {
                ServerComponentKnownObjects.Instance.Processor.EnqueueOperation(new List<int> { intrusionPanel.ObjectID }, OperationEnums.FetchStatus, null);
            }
        }

        /// <summary>
        /// Converts the server's local time into the panel's time zone and writes it to the panel
        /// using the panel's access code.
        /// </summary>
        private static void UpdatePanelTime(Itv2IntrusionPanel intrusionPanel, Itv2PanelController controller)
        {
            DateTime panelTime = Itv2ServerComponent.GetTime(DateTime.Now, Itv2ServerComponent.GetTimeZoneForPanel(intrusionPanel.ObjectID));
            var configurationWriteObj = new ConfigurationWrite(controller);
            configurationWriteObj.WriteTimeAndDate(intrusionPanel.AccessCode, panelTime);
        }

        /// <summary>
        /// After continuous packet timeout driver has to handshake
        /// New context required
        /// </summary>

        public void SendHandshakeCommands()
        {
            // Starts a fresh session. Clearing entries and discarding queued commands first means
            // nothing from the old link can answer or run ahead. The handshake and REQUESTACCESS
            // are each queued right after their entry is pushed, and each is followed by an
            // unawaited COMMANDRESPONSE. sendTrack then holds two entries,
            // HandshakeReuquestResponse and then RequestAccess, in the order of the two awaited
            // sends.
            this.ResetSendTrack();
            this.DiscardQueues();
            // Send the handshake command.
            var commandName = Itv2Commands.Itv2Commands.HANDSHAKE.ToString();
            var itv2IntrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(this.PanelObjectId);
            // These handshake fields are fixed values sent the same way for every panel. Only
            // EncryptionType, added below, depends on the panel.
            Dictionary<string, object> parameters = new Dictionary<string, object>
                    {
                        { "DeviceType", Itv2PanelDeviceTypeEnum.CrossFire },
                        { "DeviceID", new byte[2] },
                        { "SWVersion", new byte[] { 1, 0 } },
                        { "ProtocolVersion", new byte[]{1,0xE} },
                        { "TxBuffer", new byte[] { 0x08, 0x00 } },
                        { "RxBuffer", new byte[]{0x04, 0x00} },
                        { "IdentifierLength", 0x10  },
                        { "Identifier",new byte[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 } }
                    };
            // ITV2 panels ask for encryption type 1 and ITV2SIM panels for type 2. ITV2SIM also
            // clears IsRequestAccessSent so that access is requested again. Other protocol types
            // send no EncryptionType.
            if (itv2IntrusionPanel.ProtocolType == ProtocolTypeEnum.ITV2)
            {
                parameters.Add("EncryptionType", 1);
            }
            else if (itv2IntrusionPanel.ProtocolType == ProtocolTypeEnum.ITV2SIM)
            {
                parameters.Add("EncryptionType", 2);
                (this.ProtocolLayerContext as Itv2ProtocolLayerContext).IsRequestAccessSent = false;
            }

            this.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.HandshakeReuquestResponse);
            this.SendItv2Command(commandName, parameters, true);
            commandName = Itv2Commands.Itv2Commands.COMMANDRESPONSE.ToString();
            this.SendItv2Command(commandName, null, false);

            commandName = Itv2Commands.Itv2Commands.REQUESTACCESS.ToString();
            var commandReqName = commandName;

            this.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.RequestAccess);
            this.SendItv2Command(commandReqName, null, true);
            commandReqName = Itv2Commands.Itv2Commands.COMMANDRESPONSE.ToString();
            this.SendItv2Command(commandReqName, null, false);
        }

        /// <summary>
        /// When encryption is enabled, turns the panel's stored hex keys into Rijndael keys in the
        /// protocol context. Otherwise it only clears IsEncryptionEnabled and leaves any keys
        /// already in the context in place.
        /// </summary>
        public void UpdateContextWithEncryptionDetails()
        {
            var context = this.ProtocolLayerContext as Itv2ProtocolLayerContext;
            if (context != null)
            {
                BRAVEBEX.Intrusion.Common.ITV2Objects.Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(PanelObjectId);
                if (panel.EncryptionEnabled)
                {
                    context.IsEncryptionEnabled = true;
                    var localKeyStringArray = GetByteArrayFromString(panel.LocalEncryptionKey);
                    var remoteKeyStringArray = GetByteArrayFromString(panel.RemoteEncryptionKey);
                    context.LocalInitEncryptionKey = EncryptionUtil.GetRijndaelKey(localKeyStringArray);
                    context.RemoteInitEncryptionKey = EncryptionUtil.GetRijndaelKey(remoteKeyStringArray);
                    this.UpdateProtocolLayerContext(context, string.Empty);
                }
                else
                {
                    context.IsEncryptionEnabled = false;
                    this.UpdateProtocolLayerContext(context, string.Empty);
                }
            }
        }

        /// <summary>
        /// Marks request access as done on the shared context object.
        /// </summary>
        public void UpdateContextForHandShakeCompletion()
        {
            var context = this.ProtocolLayerContext as Itv2ProtocolLayerContext;
            if (context != null)
            {
                context.IsRequestAccessSent = true;
                this.UpdateProtocolLayerContext(context, string.Empty);
            }
        }

        #region PollCommand
        /// <summary>
        /// Sends a poll without waiting for an answer, and only while the persisted panel is
        /// Online.
        /// </summary>
        public void PrepareAndSendPoll()
        {
            //get panel
            var intrusionPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(this.PanelObjectId);
            if (intrusionPanel != null && intrusionPanel.OnlineStatus == OnlineStatusEnum.Online)
            {
                var commandName = Itv2Commands.Itv2Commands.POLLMESSAGE.ToString();
                this.SendItv2Command(commandName, null, false);
            }
        }
        #endregion

        /// <summary>
        /// Writes raw bytes to the current link, or drops them when there is no link. Only
        /// SocketException is caught here, so other transport errors reach the caller.
        /// </summary>
        public void SendDataToHardware(byte[] bytes)
        {
            try
            {
                if (this.TransportLayer != null)
                {
                    this.TransportLayer.SendData(bytes);
                }
            }
            catch (System.Net.Sockets.SocketException exception)
            {
                Utility.LogException(exception,
                                       "Itv2PanelController.SendDataToHardware().",
                                       this.LocalPanel.Name);
            }
        }

        #region itv2 command

        /// <summary>
        /// Send command to hardware
        /// </summary>
        /// <param name="commandName"></param>
        ///  <param name="parameters"></param>
        ///  <param name="isWaitForResponse"></param>
        ///  <param name="timeout"></param>
        public void SendItv2Command(string commandName, Dictionary<string, object> parameters, bool isWaitForResponse = true, int timeout = 10000)
        {
            // Builds a send command for the named protocol command and enqueues it on SendQueue;
            // nothing is sent directly. A positive Itv2ServerComponent.commandTimeout overrides
            // the argument, so 10000 becomes 5000 when that setting is 5000. The retry count
            // always comes from the component. When isWaitForResponse is true, the caller pushes
            // the matching entry with EnqueueReceiveResponse first, as the fetch and handshake
            // methods do. Errors are logged and the command is dropped.
            bool isResponseNeeded = isWaitForResponse;
            try
            {
                if (Itv2ServerComponent.commandTimeout > 0)
                {
                    timeout = Itv2ServerComponent.commandTimeout;
                }
                if (this.protocolLayer == null)
                {
                    this.protocolLayer = new Itv2ProtocolLayer(Itv2ProtocolVersion.ITv2VersionOne);
                }
                if (this.protocolLayer == null)
                    return;
                IProtocolCommand protocolCommand = this.protocolLayer.GetCommandFactory().GetCommand(commandName);

                // Compose and enqueue the send command.
                var queueId = Convert.ToInt32(QueueIdentifierEnum.SendQueue);
                var sendCommand = new Itv2SendQueueCommand(this, parameters)
                {
                    IsResponseNeeded = isResponseNeeded,
                    ProtocolCommand = protocolCommand,
                    QueueIdentifier = queueId,
                    Timeout = timeout,
                    RetryCount = Itv2ServerComponent.retryCount,
                    PanelName = this.itv2Panel.Name,
                    RemoteIp = RemoteIp
                };
                if (this.queueProcessor == null)
                    this.queueProcessor = new QueueProcessor();

                this.queueProcessor.Enqueue(queueId, sendCommand);
                ITV2ServerHelper.WriteTraceLog("Enqueuing Command:" + commandName + " Panel: " + this.LocalPanel.Name);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                   "Itv2PanelController.SendItv2Command().",
                   this.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Runs a command at once, outside the queue. A new protocol layer replaces the shared one,
        /// and this method sets no timeout, retry count or response wait.
        /// </summary>
        public void ProcessItv2SendCommand(string commandName, Dictionary<string, object> parameters)
        {
            this.protocolLayer = new Itv2ProtocolLayer(Itv2ProtocolVersion.ITv2VersionOne);
            if (this.protocolLayer == null)
                return;
            IProtocolCommand protocolCommand = this.protocolLayer.GetCommandFactory().GetCommand(commandName);

            var sendCommand = new Itv2SendQueueCommand(this, parameters)
            {
                ProtocolCommand = protocolCommand,
                RemoteIp = RemoteIp
            };

            sendCommand.Process();
        }
        #endregion

        /// <summary>
        /// The status update is a database command, but it is wrapped in an Itv2EnQueueCommand on
        /// SendQueue, so it waits behind the sends already queued. This is how
        /// FetchPartitionAndZoneStatus sets Synchronized only after queuing its requests.
        /// </summary>
        public void SendStatusCommand(Itv2IntrusionPanel panel, string[] properties, object[] values)
        {
            // Compose and enqueue the status command.
            var queueId = Convert.ToInt32(QueueIdentifierEnum.DatabaseQueue);
            var statusCommand = new Itv2StatusUpdateCommand(panel, properties, values, this) { QueueIdentifier = queueId };

            // Send the status command after done.
            queueId = Convert.ToInt32(QueueIdentifierEnum.SendQueue);
            var command = new Itv2EnQueueCommand(this, statusCommand) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, command);
        }

        /// <summary>
        /// Same ordering applies to the sync-completed journal entry.
        /// </summary>
        public void SendJournalCommand(Itv2IntrusionPanel panel)
        {
            // Compose and enqueue the journal command.
            var queueId = Convert.ToInt32(QueueIdentifierEnum.DatabaseQueue);
            var syncCompleteJournal = new Itv2SyncCompletedJournal(panel) { QueueIdentifier = queueId };

            queueId = Convert.ToInt32(QueueIdentifierEnum.SendQueue);
            var command = new Itv2EnQueueCommand(this, syncCompleteJournal) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, command);
        }

        /// <summary>
        /// Same ordering applies to the import-completed journal entry.
        /// </summary>
        public void SendImportJournalCommand(Itv2IntrusionPanel panel)
        {
            // Compose and enqueue the journal command.
            var queueId = Convert.ToInt32(QueueIdentifierEnum.DatabaseQueue);
            var importCompleteJournal = new Itv2ImportCompletedJournal(panel) { QueueIdentifier = queueId };

            queueId = Convert.ToInt32(QueueIdentifierEnum.SendQueue);
            var command = new Itv2EnQueueCommand(this, importCompleteJournal) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, command);
        }

        /// <summary>
        /// Writes the host, remote and application sequence numbers to the trace, and only when
        /// context logging is on. It reads this.ProtocolLayerContext rather than the
        /// protocolContext argument, so callers must have changed that same object. msg labels the
        /// trace line.
        /// </summary>
        public void UpdateProtocolLayerContext(object protocolContext, string msg)
        {
            try
            {
                if (Itv2ServerComponent.isContextLogEnabled)
                {
                    var context = this.ProtocolLayerContext as Itv2ProtocolLayerContext;
                    if (context == null)
                        return;
                    ITV2ServerHelper.WriteTraceLog(String.Format("ProtocolLayerContext(Sequence Numbers) - {0} \nHost Sequence: {1} \nRemote Sequence: {2} \nApplication Sequence: {3}", msg, context.HostSequenceNumber, context.RemoteSequenceNumber, context.AppSequenceNumber));
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.UpdateProtocolLayerContext().",
                    this.LocalPanel.Name);
            }
        }

        /// <summary>
        /// Loads every non-template Itv2IntrusionPanel into a live cache, one page of up to
        /// Int32.MaxValue objects, with the static create, change and delete handlers attached. All
        /// CoreTimeZone objects are cached the same way. Errors are logged, not rethrown.
        /// </summary>
        public static void LoadCache()
        {
            try
            {
                ////load object cache
                var cacheFilter = new CacheFilter
                {
                    TypeFullName = typeof(Itv2IntrusionPanel).FullName,
                    WhereClause = @"Template=?",
                    Arguments = new object[] { false },
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = Itv2PanelObjectCreatedHandler,
                    customChangedCallback = Itv2PanelObjectChangedHandler,
                    customDeletedCallback = Itv2PanelObjectDeletedHandler
                };

                BaseServerComponent.LoadCache(cacheFilter);
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(CoreTimeZone).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true
                });
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Type: '{0}' objects are loaded", typeof(Itv2IntrusionPanel).FullName));
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.LoadCacheAndRegisterCallbacks().",
                    string.Empty);
            }
        }

        /// <summary>
        /// Unloads both caches that LoadCache loaded.
        /// </summary>
        public static void UnInitialize()
        {
            BaseServerComponent.UnLoadCache(typeof(Itv2IntrusionPanel));
            BaseServerComponent.UnLoadCache(typeof(CoreTimeZone));
        }

        #region Callback Methods
        /// <summary>
        /// Handles changes to a cached panel object one property at a time. Name and
        /// PanelAccountNumber update the local panel, OnlineStatus becoming Online fetches
        /// statuses, and reaching Synchronized writes the time and sets the event buffer flag.
        /// Connection settings and Enabled tear the link down and mark a restart. Late-to-open,
        /// time-zone and event-buffer changes are written unless a synchronization or import is
        /// running. Late-to-open values are collected across all changed properties and written
        /// once after the loop, and the restart also happens once at the end.
        /// </summary>
        internal static void Itv2PanelObjectChanged(object sender, EventArgs eventArgs)
        {
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Itv2PanelObjectChanged [PANELOBJECTCHANGED]: Enter");
            Itv2IntrusionPanel panel = null;
            try
            {
                bool binitialize = false;
                if (sender == null || eventArgs == null)
                    return;
                panel = (sender as CoreDSO).ToDataServiceObject() as Itv2IntrusionPanel;
                if (panel != null)
                {
                    var targs = eventArgs as ObjectChangedEventArgs;
                    if (targs == null)
                        return;

                    Dictionary<string, object> parameter = new Dictionary<string, object>();
                    Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);

                    foreach (PropertyChangedEventArgs eventArg in targs.ChangedProperties)
                    {

                        ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController: Itv2PanelObjectChanged [PANELOBJECTCHANGED]: Changed Property = {0} ", eventArg.Property));
                        switch (eventArg.Property)
                        {
                            case "Name":
                                if (controller != null)
                                {
                                    controller.LocalPanel.UpdateLocalPanelName(eventArg.NewValue.ToString());
                                }
                                break;
                            case "OnlineStatus":
                                // Fetching statuses goes through the operation processor and
                                // happens only when a controller is registered; these log lines
                                // only record whether one exists.
                                if ((OnlineStatusEnum)eventArg.NewValue == OnlineStatusEnum.Online)
                                {
                                    FetchStatuses(panel);
                                    if (controller != null)
                                    {
                                        ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController: Itv2PanelObjectChanged: [PANELOBJECTCHNAGED OnlineStatus] : Controller is not null for panel '{0}' ", panel.Name));
                                    }
                                    else
                                    {
                                        ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController: Itv2PanelObjectChanged: [PANELOBJECTCHNAGED OnlineStatus] : Controller is null for panel '{0}' ", panel.Name));
                                    }
                                }
                                break;

                            case "SynchronizationStatus":
                                if ((PanelSynchronizeStatus)eventArg.NewValue == PanelSynchronizeStatus.Synchronized && controller != null)
                                {
                                    ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController: Itv2PanelObjectChanged [PANELOBJECTCHANGED]: New Changed Property  = {0} ", (PanelSynchronizeStatus)eventArg.NewValue));
                                    // After a configuration write to the panel, the first
                                    // Synchronized change only clears the flag and skips the time
                                    // write. Otherwise the panel clock is set from the panel's
                                    // time zone.
                                    if (!controller.WasConfigurationWriteDone)
                                    {
                                        UpdatePanelTime(panel, controller);
                                    }
                                    else
                                    {
                                        controller.WasConfigurationWriteDone = false;
                                    }
                                    // Runs on every Synchronized change that has a controller, and
                                    // sets the stored event buffer flag when it is not set yet.
                                    EnablePanelEventBuffer(panel, controller);
                                }
                                break;

                            case "PanelAccountNumber":
                            case "LocalEncryptionKey":
                            case "HostIPAddress":
                            case "AlarmPort":
                            case "EncryptionEnabled":
                            case "RemoteEncryptionKey":
                                ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Edit Config] recieved  for panel '{0}'  for changed property {1}", panel.Name, eventArg.Property));
                                // On an enabled panel, a change to any of these settings drops the
                                // listener and link, fails any running synchronization or import,
                                // marks the panel Offline and flags a restart with the new
                                // settings. A disabled panel is only logged, since it has no
                                // listener to restart.
                                if (panel.Enabled)
                                {
                                    ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Edit Config] Panel '{0}' is Enabled", panel.Name));
                                    if (controller != null)
                                    {
                                        controller.StopPanelTcpServer();
                                    }
                                    else
                                    {
                                        ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Edit Config] Panel '{0}' controller is null", panel.Name));
                                    }
                                    TerminateConnection(panel);
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelOnlineStatusActivity(panel, OnlineStatusEnum.Offline);

                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetOnlineStatus(panel,OnlineStatusEnum.Offline); //Change onlinestatus to offline if any configuration change done

                                    binitialize = true;
                                    ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Edit Config]Enabled recieved  for panel '{0}': rConnect is set to True : Journal update : OnlineStatusEnum.Offline", panel.Name));

                                }
                                else
                                {
                                    ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Edit Config]  is disabled for Panel '{0}'", panel.Name));
                                }
                                // The account number reaches the local panel even when the panel
                                // is disabled.
                                if (eventArg.Property == "PanelAccountNumber")
                                {
                                    if (controller != null && controller.LocalPanel != null)
                                    {
                                        controller.LocalPanel.PanelAccountNumber = eventArg.NewValue.ToString();
                                    }
                                }
                                break;

                            case "Enabled":
                                ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Enabled] recieved  for panel '{0}' for changed property {1} and NewValue = {2}", panel.Name, eventArg.Property, (bool)eventArg.NewValue));
                                // Enabling journals Offline and restarts below. Disabling journals
                                // Disabled, stops the listener and link, updates the status
                                // through TerminateConnection and removes the controller from the
                                // registry.
                                if ((bool)eventArg.NewValue)
                                {
                                    // tower online journal signature
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelOnlineStatusActivity(panel, OnlineStatusEnum.Offline);
                                    binitialize = true;
                                    ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Enabled] Enabled recieved  for panel '{0}': rConnect is set to True : Journal log added : OnlineStatusEnum.Offline", panel.Name));
                                }
                                else
                                {
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelOnlineStatusActivity(panel, OnlineStatusEnum.Disabled);
                                    binitialize = false;
                                    controller?.StopPanelTcpServer();
                                    TerminateConnection(panel);
                                    Itv2ServerComponent.RemoveController(panel.ObjectID);
                                    ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED Enabled]  Disable recieved  for panel '{0}': rConnect is default false : Journal log added : OnlineStatusEnum.Disabled : Controller removed for panel ", panel.Name));
                                }
                                break;

                            case "LateToOpenControl":
                                // Late-to-open changes made while a synchronization or import runs
                                // are not written to the panel.
                                if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing
                                     || panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization
                                     || panel.ImportStatus == ImportStatusEnum.ImportInProgress)
                                {
                                    break;
                                }
                                if (!parameter.ContainsKey(KeyConstants.LateToOpenControl))
                                {
                                    parameter.Add(KeyConstants.LateToOpenControl, panel.LateToOpenControl);
                                }
                                break;
                            case "LateToOpenSundayHour":
                            case "LateToOpenSundayMinute":
                            case "LateToOpenMondayHour":
                            case "LateToOpenMondayMinute":
                            case "LateToOpenTuesdayHour":
                            case "LateToOpenTuesdayMinute":
                            case "LateToOpenWednesdayHour":
                            case "LateToOpenWednesdayMinute":
                            case "LateToOpenThrusdayHour":
                            case "LateToOpenThrusdayMinute":
                            case "LateToOpenFridayHour":
                            case "LateToOpenFridayMinute":
                            case "LateToOpenSaturdayHour":
                            case "LateToOpenSaturdayMinute":
                                if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing
                                     || panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization
                                     || panel.ImportStatus == ImportStatusEnum.ImportInProgress)
                                {
                                    break;
                                }
                                // The day values are read from the panel object, not from the
                                // event, and each key is added only once. Several changed day
                                // fields in one event therefore produce a single set of fourteen
                                // values. For example, changing MondayHour and FridayMinute
                                // together still writes every day.
                                if (!parameter.ContainsKey("LateToOpenTime"))
                                {
                                    parameter.Add("LateToOpenTime", true);
                                }
                                if (!parameter.ContainsKey("SundayHour"))
                                {
                                    parameter.Add("SundayHour", panel.LateToOpenSundayHour);
                                }
                                if (!parameter.ContainsKey("SundayMinute"))
                                {
                                    parameter.Add("SundayMinute", panel.LateToOpenSundayMinute);
                                }
                                if (!parameter.ContainsKey("MondayHour"))
                                {
                                    parameter.Add("MondayHour", panel.LateToOpenMondayHour);
                                }
                                if (!parameter.ContainsKey("MondayMinute"))
                                {
                                    parameter.Add("MondayMinute", panel.LateToOpenMondayMinute);
                                }
                                if (!parameter.ContainsKey("TuesdayHour"))
                                {
                                    parameter.Add("TuesdayHour", panel.LateToOpenTuesdayHour);
                                }
                                if (!parameter.ContainsKey("TuesdayMinute"))
                                {
                                    parameter.Add("TuesdayMinute", panel.LateToOpenTuesdayMinute);
                                }
                                if (!parameter.ContainsKey("WednesdayHour"))
                                {
                                    parameter.Add("WednesdayHour", panel.LateToOpenWednesdayHour);
                                }
                                if (!parameter.ContainsKey("WednesdayMinute"))
                                {
                                    parameter.Add("WednesdayMinute", panel.LateToOpenWednesdayMinute);
                                }
                                if (!parameter.ContainsKey("ThursdayHour"))
                                {
                                    parameter.Add("ThursdayHour", panel.LateToOpenThursdayHour);
                                }
                                if (!parameter.ContainsKey("ThursdayMinute"))
                                {
                                    parameter.Add("ThursdayMinute", panel.LateToOpenThursdayMinute);
                                }
                                if (!parameter.ContainsKey("FridayHour"))
                                {
                                    parameter.Add("FridayHour", panel.LateToOpenFridayHour);
                                }
                                if (!parameter.ContainsKey("FridayMinute"))
                                {
                                    parameter.Add("FridayMinute", panel.LateToOpenFridayMinute);
                                }
                                if (!parameter.ContainsKey("SaturdayHour"))
                                {
                                    parameter.Add("SaturdayHour", panel.LateToOpenSaturdayHour);
                                }
                                if (!parameter.ContainsKey("SaturdayMinute"))
                                {
                                    parameter.Add("SaturdayMinute", panel.LateToOpenSaturdayMinute);
                                }
                                break;
                            // Rewrites the panel clock in the new zone, except during a
                            // synchronization or import or when there is no controller.
                            case "TimeZone":
                                if (panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing
                                     && panel.SynchronizationStatus != PanelSynchronizeStatus.StartSynchronization
                                     && panel.ImportStatus != ImportStatusEnum.ImportInProgress && controller != null)
                                {
                                    UpdatePanelTime(panel, controller);
                                }
                                break;
                            case "EnablePanelEventBuffer":
                                if (panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing
                                    && panel.SynchronizationStatus != PanelSynchronizeStatus.StartSynchronization
                                    && panel.ImportStatus != ImportStatusEnum.ImportInProgress && controller != null)
                                {
                                    var configurationWriteObj = new ConfigurationWrite(controller);
                                    configurationWriteObj.PrepareAndSendPanelEventBufferReportingConfiguration(panel,(bool)eventArg.NewValue);
                                }
                                break;
                        }



                    }
                    // One write carries all collected late-to-open values for partition 1.
                    // InvokeConfigurationWriteCommand drops it unless the panel is Online and has
                    // a controller.
                    if (parameter.Count > 0 && panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing
                        && panel.SynchronizationStatus != PanelSynchronizeStatus.StartSynchronization
                        && panel.ImportStatus != ImportStatusEnum.ImportInProgress)
                    {
                        parameter.Add("Partition", 1);
                        InvokeConfigurationWriteCommand(panel, new ConfigurationWriteEventArgs(ConfigurationWriteType.LateToOpen,parameter));
                    }

                    // With no controller, one is created and registered, and its constructor
                    // starts the listener or serial port when the panel is enabled. An existing
                    // controller gets a new listener on the panel's current address and port.
                    if (binitialize)
                    {
                        ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED RECONNECT] state update for panel '{0}': rConnect is true ", panel.Name));
                        if (controller == null)
                        {
                            controller = new Itv2PanelController(panel);
                            Itv2ServerComponent.AddController(panel.ObjectID, controller);
                            ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED RECONNECT] state update for panel '{0}': Add Controller is successful ", panel.Name));
                        }
                        else
                        {
                            ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged [PANELOBJECTCHANGED RECONNECT] state update for panel '{0}': StartListening  ", panel.Name));
                            controller.StartListening(panel.HostIPAddress, panel.AlarmPort);
                        }
                    }
                    else
                    {
                        ITV2ServerHelper.WriteTraceLog(string.Format(" Itv2PanelController Itv2PanelObjectChanged  [PANELOBJECTCHANGED RECONNECT] state update for panel '{0}': rConnect is false ", panel.Name));
                    }
                }
                else
                {
                    ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Itv2PanelObjectChanged [PANELOBJECTCHANGED RECONNECT] Panel is null");
                }

            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.Itv2PanelObjectChanged().",
                    panel != null ? panel.Name : string.Empty);
            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Itv2PanelObjectChanged [PANELOBJECTCHANGED]: Exit");
        }

        /// <summary>
        /// Sets the stored EnablePanelEventBuffer flag to true through a DatabaseQueue status
        /// update when it is false. A flag that is already true is left alone.
        /// </summary>
        private static void EnablePanelEventBuffer(Itv2IntrusionPanel intrusionPanel, Itv2PanelController controller)
        {
            if (controller == null || intrusionPanel == null)
            {
                return;
            }

            if (!intrusionPanel.EnablePanelEventBuffer)
            {
                var parameters = new[] { "EnablePanelEventBuffer" };
                var values = new object[] { true };
                var queueId = Convert.ToInt32(QueueIdentifierEnum.DatabaseQueue);
                var statusCommand = new Itv2StatusUpdateCommand(intrusionPanel, parameters, values, controller) { QueueIdentifier = queueId };
                controller.queueProcessor.Enqueue(queueId, statusCommand);
            }

        }


        /// <summary>
        /// Fetch Partition and zone statuses and reporting configuration
        /// </summary>
        public void FetchPartitionAndZoneStatus(Itv2IntrusionPanel intrusionPanel)
        {
            // Queues a full status fetch. It marks the operation and the persisted panel as
            // synchronizing and clears entries. It then queues, in order: trouble status,
            // partition status and zone requests when the panel has partitions, the event
            // reporting read, the Synchronized status update and its journal entry, and finally
            // the schedule and manual-action commands on MiscQueue. Each awaited request pushes
            // its entry just before it is queued.
            this.CurrentOperation = OperationEnums.FetchStatus;
            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(intrusionPanel.ObjectKey, PanelSynchronizeStatus.Synchronizing);
            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(intrusionPanel, PanelSynchronizeStatus.Synchronizing);
            this.ResetSendTrack();
            this.FetchPanelTroubleStatus();
            int count = 0;
            if (ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionsByPanelGuid(intrusionPanel.GUID).Length != 0)
            {
                var commandReqName = Itv2Commands.Itv2Commands.COMANDREQUEST.ToString();
                // Builds a mask with the low MaxPartitions bits set, so 8 partitions give 0xFF and
                // 4 give 0x0F.
                count = intrusionPanel.MaxPartitions;
                long partitions = 0;
                for (int i = 0; i < count; i++)
                {
                    uint bit = 1u << i;
                    partitions |= bit;
                }
                this.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.PartitionStatusRequest);
                var parameters = new Dictionary<string, object>
                {
                    {"MessageType", Itv2ProtocolCommonDefinition.PartitionStatusRequest},
                    {"PartitionLength", 1},
                    {"Partition", partitions}
                };

                this.SendItv2Command(commandReqName, parameters, true);
                // Zone requests are sent only when the panel has partitions stored.
                this.FetchZoneStatusRequests(intrusionPanel);
            }
            FetchPanelEventReportingStatus();
            string[] properties = { "SynchronizationStatus", "LastSynchronizeTime" };
            object[] values = { PanelSynchronizeStatus.Synchronized, DateTime.Now };
            this.SendStatusCommand(intrusionPanel, properties, values);
            this.SendJournalCommand(intrusionPanel);
            // The active events and schedules are re-applied once the status fetch has queued its requests, so their commands' awaited answers follow the fetch's.
            var queueId = Convert.ToInt32(QueueIdentifierEnum.MiscQueue);
            var eventSchedulesCommand = new ActiveEventSchedulesCommand(this) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, eventSchedulesCommand);

            var manualActionComamnd = new ActiveManualActionCommand(this) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, manualActionComamnd);

            var panelScheduledActionCommand =
                new PanelScheduledActionCommand(this) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, panelScheduledActionCommand);

            var partitionScheduledActionCommand =
                new PartitionScheduledActionCommand(this, intrusionPanel.GUID) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, partitionScheduledActionCommand);

            var activeZoneScheduleCommand =
                new ZoneScheduledActionCommand(this, intrusionPanel.ObjectID) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, activeZoneScheduleCommand);

            var activeOutScheduleCommand =
                new OutputScheduledActionCommand(this, intrusionPanel.GUID) { QueueIdentifier = queueId };
            this.queueProcessor.Enqueue(queueId, activeOutScheduleCommand);
        }

        /// <summary>
        /// Requests zone status in blocks of up to ZonesToHandle zones, and each block accepts a
        /// ZoneStatusRequest answer or StaleData. With MaxZones 128 there are 128/100+1 = 2
        /// requests: zones 1 to 100, then 28 zones starting at zone 101. The read-only bypass
        /// status read for partition 1 is queued after all the blocks.
        /// </summary>
        public void FetchZoneStatusRequests(Itv2IntrusionPanel panel)
        {
            int zonesToHandle = ZonesToHandle;

            int totalZones = panel.MaxZones;
            int intervals = (totalZones / zonesToHandle) + 1;

            var commandReqName = Itv2Commands.Itv2Commands.COMANDREQUEST.ToString();

            for (int index = 0; index < intervals; index++)
            {
                int zoneNumber = index * zonesToHandle + 1;
                int noOfZones = ((index * zonesToHandle + zonesToHandle) < totalZones) ? zonesToHandle : (totalZones - index * zonesToHandle);
                var parameters = new Dictionary<string, object>
                {
                    {"MessageType", Itv2ProtocolCommonDefinition.ZoneStatusRequest}
                };

                this.EnqueueReceiveResponse(new List<ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition>{Itv2ProtocolCommonDefinition.ZoneStatusRequest, Itv2ProtocolCommonDefinition.StaleData});
                parameters.Add("ZoneNumber", zoneNumber);
                parameters.Add("NoOfZones", noOfZones);
                this.SendItv2Command(commandReqName, parameters, true);
            }

            // Get Zone Bypass Status
            this.EnqueueReceiveResponse(Itv2ProtocolCommonDefinition.ZoneBypassProgrammingMode1Request);

            var bypassZoneParameters = new Dictionary<string, object>
                {
                    {"Partition", 1},
                    {"ProgrammingType", ProtoType.UserBypassProgramming},
                    {"ProgrammingAccessCode", panel.AccessCode},
                    {"ReadWriteAccess", Access.ReadOnlyMode}
                };

            commandReqName = Itv2Commands.Itv2Commands.BYPASSZONESREAD.ToString();
            this.SendItv2Command(commandReqName, bypassZoneParameters, true);
        }

        /// <summary>
        /// Runs only when configVal is set. It asks the panel for its reported trouble status and
        /// accepts that answer or StaleData. The five ExtraData bytes are fixed values sent on
        /// every request.
        /// </summary>
        public void FetchPanelTroubleStatus()
        {
            if (Itv2ServerComponent.configVal)
            {
                var commandReqName = Itv2Commands.Itv2Commands.COMANDREQUEST.ToString();

                this.EnqueueReceiveResponse(new List<ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.ConfigPanelReportedTroubleStatus, Itv2ProtocolCommonDefinition.StaleData });

                byte panelModuleData = 0x01;
                byte systemTroubleData = 0x00;
                byte renbelixTroubleData = 0x01;
                byte userTroubleData = 0x01;
                byte chkSumData = 0x00;
                var extradata = new byte[5] { panelModuleData, systemTroubleData, renbelixTroubleData, userTroubleData, chkSumData };

                var parameters = new Dictionary<string, object>
                {
                    {"MessageType", Itv2ProtocolCommonDefinition.ConfigPanelReportedTroubleStatus},
                    {"ExtraData", extradata}
                };

                this.SendItv2Command(commandReqName, parameters, true);
            }
        }

        /// <summary>
        /// Runs only when configVal is set, and requests event reporting for event type 0x02.
        /// </summary>
        public void FetchPanelEventReportingStatus()
        {
            if (Itv2ServerComponent.configVal)
            {
                var commandReqName = Itv2Commands.Itv2Commands.VIRTUALZONEWRITECOMMAND.ToString();

                // Waits for the read's answer (0x4761), not its Command Response, so the panel's event configuration is
                // stored before the Synchronized status that follows sends the event buffer write, which carries it.
                this.EnqueueReceiveResponse(new List<ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.EventConfigurationResponseCommand});
                Dictionary<string, bool> eventTypeResponse = new Dictionary<string, bool>
                {
                    {"ReportingTypeNotification", true },
                };
                const byte eventType = 0x02;
                var parameters = new Dictionary<string, object>
                {
                    {"EventReportingType", eventTypeResponse  },
                    {"EventType", eventType }
                };
                this.SendItv2Command(commandReqName, parameters, true);
            }
        }

        /// <summary>
        /// Open/close counterpart of the event reporting request. It uses event type 0x01, waits
        /// for VirtualZoneWriteResponse, and is called after every open/close reporting write.
        /// </summary>
        public void FetchPanelOpenCloseReportingStatus()
        {
            if (Itv2ServerComponent.configVal)
            {
                var commandReqName = Itv2Commands.Itv2Commands.VIRTUALZONEWRITECOMMAND.ToString();

                Dictionary<string, bool> eventTypeResponse = new Dictionary<string, bool>
                {
                    {"ReportingTypeNotification", true },
                };
                this.EnqueueReceiveResponse(new List<ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition> { Itv2ProtocolCommonDefinition.VirtualZoneWriteResponse });
                const byte eventType = 0x01;
                var parameters = new Dictionary<string, object>
                {
                    {"EventReportingType",eventTypeResponse },
                    {"EventType",eventType }
                };
                this.SendItv2Command(commandReqName, parameters, true);
            }
        }

        /// <summary>
        /// Writes late-to-open settings only when the panel is Online and has a registered
        /// controller. Other write types are ignored.
        /// </summary>
        private static void InvokeConfigurationWriteCommand(Itv2IntrusionPanel panel, ConfigurationWriteEventArgs e)
        {
            if (panel == null || panel.OnlineStatus != OnlineStatusEnum.Online)
            {
                return;
            }

            Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
            if (controller == null)
            {
                return;
            }

            if (e.WriteType == ConfigurationWriteType.LateToOpen)
            {
                var writeLateToOpenObj = new ConfigurationWrite(controller);
                writeLateToOpenObj.WriteLateToOpen(panel, e.Parameters);
            }
        }
        #endregion

        /// <summary>
        /// Acts only on panels that are Online or Disabled. A running synchronization or import is
        /// marked failed in the same object update that sets the new status. The method then
        /// journals Offline. If a controller is registered, it resets the controller's operation,
        /// reports completion to the operation processor and disposes it, but leaves it in the
        /// registry.
        /// </summary>
        private static void TerminateConnection(Itv2IntrusionPanel intrusionPanel)
        {
            ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController: TerminateConnection: Enter  for panel '{0}' ", intrusionPanel.Name));
            if (intrusionPanel != null)
            {
                if (intrusionPanel.OnlineStatus == OnlineStatusEnum.Online
                    || intrusionPanel.OnlineStatus == OnlineStatusEnum.Disabled)
                {
                    // A panel the user has just disabled but that is still Online becomes
                    // Disabled, while a dropped link on an enabled panel becomes Offline.
                    OnlineStatusEnum onlineStatus = intrusionPanel.Enabled ? OnlineStatusEnum.Offline : OnlineStatusEnum.Disabled;
                    ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController TerminateConnection [TERMINATECONNECTION] onlineStatus for panel '{0}' | ONLINESTATUS = {1}", intrusionPanel.Name, onlineStatus));
                    if (intrusionPanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing
                        || intrusionPanel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization)
                    {
                        string message = string.Format(CultureInfo.InvariantCulture, "Panel '{0}' synchronization was in progress, hence failing it.", intrusionPanel.Name);
                        ITV2ServerHelper.WriteTraceLog(message);
                        ITV2ServerHelper.WriteErrorLog(message);
                        if (ClientServerConnection.Instance.UpdateObject(intrusionPanel.ObjectKey, new string[] { "SynchronizationStatus", "OnlineStatus" },
                            new object[] { PanelSynchronizeStatus.SynchronizationFailed, onlineStatus }) != null)
                        {
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelController:TerminateConnection [TERMINATECONNECTION] synchronization failed update to panel object success");
                        }
                        else
                        {
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelController:TerminateConnection [TERMINATECONNECTION] synchronization failed update to panel object Failed");
                        }
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(intrusionPanel, PanelSynchronizeStatus.SynchronizationFailed);
                    }
                    else if (intrusionPanel.ImportStatus == ImportStatusEnum.ImportInProgress
                        || intrusionPanel.ImportStatus == ImportStatusEnum.ImportPending)
                    {
                        string message = string.Format(CultureInfo.InvariantCulture, "Panel '{0}' import was in progress, hence failing it.", intrusionPanel.Name);
                        ITV2ServerHelper.WriteTraceLog(message);
                        ITV2ServerHelper.WriteErrorLog(message);
                        if (ClientServerConnection.Instance.UpdateObject(intrusionPanel.ObjectKey, new string[] { "ImportStatus", "OnlineStatus" },
                            new object[] { ImportStatusEnum.ImportFailed, onlineStatus }) != null)
                        {
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelController:TerminateConnection [TERMINATECONNECTION] import failed update to panel object success");
                        }
                        else
                        {
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelController:TerminateConnection [TERMINATECONNECTION] import failed update to panel object Failed");
                        }
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelImportStatusActivity(intrusionPanel, ImportStatusEnum.ImportFailed);
                    }
                    else
                    {
                        ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController:TerminateConnection [TERMINATECONNECTION] onlineStatus updated for panel '{0}' | ONLINESTATUS = {1}", intrusionPanel.Name, onlineStatus));
                        if (ClientServerConnection.Instance.UpdateObject(intrusionPanel.ObjectKey, new[] { "OnlineStatus" },
                           new object[] { onlineStatus }) != null)
                        {
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelController:TerminateConnection [TERMINATECONNECTION] update to panel object success");
                        }
                        else
                        {
                            ITV2ServerHelper.WriteTraceLog("Itv2PanelController:TerminateConnection [TERMINATECONNECTION] update to panel object Failed");
                        }
                    }
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelOnlineStatusActivity(intrusionPanel, OnlineStatusEnum.Offline);
                    Itv2PanelController controller = Itv2ServerComponent.GetController(intrusionPanel.ObjectID);
                    if (controller != null)
                    {
                        ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:TerminateConnection: [TERMINATECONNECTION] controller Exists  for panel '{0}' ",intrusionPanel.Name));
                        controller.CurrentOperation = OperationEnums.Unknown;
                        controller.OperationComplete();
                        controller.SetLocalOnlineStatus(false);

                        controller.Dispose();
                        ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController: TerminateConnection: [TERMINATECONNECTION] controller Dispose Completed  for panel '{0}' ", intrusionPanel.Name));
                    }
                    else
                    {
                        ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController: TerminateConnection:controller is null "));
                    }
                }
            }
            ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController: TerminateConnection: Exit  for panel '{0}' ", intrusionPanel.Name));
        }

        /// <summary>
        /// Stops and terminates the controller of a deleted panel, then removes the registry entry
        /// even when there is no controller. If the sender is not an Itv2IntrusionPanel, the
        /// ArgumentNullException is logged and nothing is removed.
        /// </summary>
        internal static void Itv2PanelObjectDeleted(object sender, EventArgs eventArgs)
        {
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Itv2PanelObjectDeleted Enter: ");
            Itv2IntrusionPanel panel = null;
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                panel = (sender as CoreDSO).ToDataServiceObject() as Itv2IntrusionPanel;

                if (panel == null)
                    throw new ArgumentNullException();
                var controller = Itv2ServerComponent.GetController(panel.ObjectID);

                if (controller != null)
                {
                    controller.StopPanelTcpServer();
                    TerminateConnection(panel);
                }
                Itv2ServerComponent.RemoveController(panel.ObjectID);
                ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:Itv2PanelObjectDeleted  [REMOVE PANEL CONTROLLER] for Panel '{0}' success", panel.Name));
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "Itv2PanelController.Itv2PanelObjectDeleted().",
                    panel != null ? panel.Name : string.Empty);
            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Itv2PanelObjectDeleted Exit: ");
        }

        /// <summary>
        /// Creates, registers and starts a controller for a new panel only when it is enabled and
        /// uses Ethernet. Serial panels get no controller here.
        /// </summary>
        internal static void Itv2PanelObjectCreated(object sender, EventArgs eventArgs)
        {
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Itv2PanelObjectCreated: Enter");
            Itv2IntrusionPanel panel = null;
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                panel = (sender as CoreDSO).ToDataServiceObject() as Itv2IntrusionPanel;
                if (panel != null && panel.Enabled)
                {
                    if (panel.Itv2ConnectionType == ConnectionTypeEnum.Ethernet)
                    {
                        Itv2PanelController panelController = new Itv2PanelController(panel);
                        Itv2ServerComponent.AddController(panel.ObjectID, panelController);
                        ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:Itv2PanelObjectCreated  [CREATE PANEL CONTROLLER] for Panel '{0}' success", panel.Name));
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                                "Itv2PanelController.Itv2PanelObjectCreated().",
                                panel != null ? panel.Name : string.Empty);
            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Itv2PanelObjectCreated: Exit");
        }

        /// <summary>
        /// Clears the buffer, context, queues and entries, then disposes the partition, zone and
        /// output controllers. It neither stops the listener nor drops the link; callers such as
        /// QueueProcessorOnOperationFailed disconnect before calling it.
        /// </summary>
        public void Dispose()
        {
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Dispose: Enter");
            this.DoCleanUp();
            this.partitionController.Dispose();
            this.zoneController.Dispose();
            this.outputController.Dispose();
            ITV2ServerHelper.WriteTraceLog(String.Format("Disposed '{0}' controller", this.itv2Panel.Name));
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController: Dispose: Exit");
        }

        /// <summary>
        /// Returns the controller to its state before any handshake. Pending bytes are dropped, a
        /// new empty protocol context replaces the keys and sequence numbers, the misc, database
        /// and send queues are discarded, and all entries are cleared. The receive queue is not
        /// discarded.
        /// </summary>
        private void DoCleanUp()
        {
            this.LastPendingData = null;
            this.ProtocolLayerContext = new Itv2ProtocolLayerContext();
            this.DiscardQueues();
            this.ResetSendTrack();
        }

        private void DiscardQueues()
        {
            if (this.queueProcessor != null)
            {
                this.queueProcessor.DiscardQueue((int)QueueIdentifierEnum.MiscQueue);
                this.queueProcessor.DiscardQueue((int)QueueIdentifierEnum.DatabaseQueue);
                this.queueProcessor.DiscardQueue((int)QueueIdentifierEnum.SendQueue);
            }
            else
            {
                ITV2ServerHelper.WriteTraceLog("Itv2PanelController: DiscardQueues queueProcessor null: ");
            }
        }

        /// <summary>
        /// Stops the listener first so no new client is accepted, then drops the current link.
        /// </summary>
        public void StopPanelTcpServer()
        {
            ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:StopPanelTcpServer Enter for Panel '{0}' controller",this.itv2Panel.Name));
            if (this.tcpServer != null)
            {
                if (!this.tcpServer.Stop())
                {

                    ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:StopPanelTcpServer [TCPSERVER] for  Panel '{0}' stop failed",itv2Panel.Name));
                }
                else
                {
                    ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:StopPanelTcpServer [TCPSERVER] for  Panel '{0}' stop success",itv2Panel.Name));
                }
            }
            else
            {
                ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:StopPanelTcpServer [TCPSERVER] for  Panel '{0}' is null",itv2Panel.Name));
            }
            this.DisconnectTransportLayer();
            ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController: StopPanelTcpServer Exit for  Panel '{0}' controller",this.itv2Panel.Name));
        }

        /// <summary>
        /// Clears validConnectionExists and RemoteIp before disconnecting, so DataReceived stops
        /// forwarding and ClientCreated can accept the next client. TransportLayer is set to null
        /// whether or not Disconnect reports success.
        /// </summary>
        public void DisconnectTransportLayer()
        {
            ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:DisconnectTransportLayer Enter for Panel '{0}' controller",this.itv2Panel.Name));
            // Read once: the disconnect handler and a shutdown can run this at the same time, and the other may null it.
            var transportLayer = this.TransportLayer;
            if (transportLayer != null)
            {
                this.validConnectionExists = false;
                RemoteIp = "";
                ITV2ServerHelper.WriteTraceLog(string.Format("Itv2PanelController:DisconnectTransportLayer ClientConnection[TRANSPORTLAYER]- Exists for Panel '{0}' controller",this.itv2Panel.Name));
                if (!transportLayer.Disconnect())
                {
                    ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:DisconnectTransportLayer ClientConnection[TRANSPORTLAYER]- Exists : DISCONNECT FAILED  for Panel '{0}' controller",this.itv2Panel.Name));
                }
                else
                {
                    ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:DisconnectTransportLayer ClientConnection[TRANSPORTLAYER]- Exists : DISCONNECT SUCCESS  for Panel '{0}' controller",this.itv2Panel.Name));

                }
                this.TransportLayer = null;
            }
            else
            {
                ITV2ServerHelper.WriteTraceLog(String.Format("Itv2PanelController:DisconnectTransportLayer ClientConnection[TRANSPORTLAYER]- NULL for Panel '{0}' controller",this.itv2Panel.Name));
            }
            ITV2ServerHelper.WriteTraceLog("Itv2PanelController:DisconnectTransportLayer Exit");
        }

        /// <summary>
        /// Marks this controller idle and reports to the shared operation processor that this
        /// panel's operation has finished.
        /// </summary>
        internal void OperationComplete()
        {
            this.CurrentOperation = OperationEnums.Unknown;
            ServerComponentKnownObjects.Instance.Processor.ControllerOperationCompleted(this.PanelObjectId);
        }

        #region Error Handling

        /// <summary>
        /// Raised by the queue processor when a command fails, with that command as sender. Sends
        /// EXITCONFIG when the command was a read or write, fails the current operation, drops the
        /// link, journals Offline and disposes the controller. Panels that can no longer be found
        /// are ignored.
        /// </summary>
        private void QueueProcessorOnOperationFailed(object sender, EventArgs eventArgs)
        {
            Itv2IntrusionPanel panel = null;
            try
            {
                panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(this.PanelObjectId);

                if (panel == null)
                {
                    return;
                }
                var command = sender as ICommand;
                this.SendExitConfigForSectionRead(panel, command);
                this.FailCurrentOperation(panel);
                this.DisconnectTransportLayer();
                Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelOnlineStatusActivity(panel, OnlineStatusEnum.Offline);
                ITV2ServerHelper.WriteErrorLog(string.Format("Driver disconnected panel: {0}", panel.Name));
                this.Dispose();
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "PanelManulalActionController.QueueProcessorOnOperationFailed().",
                    panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Synchronization and status fetch are both failed as a synchronization. Firmware download
        /// sets the download status to Failure and the panel to Offline, and import is failed
        /// through FailImportConfiguration. Any other operation changes nothing in storage. In
        /// every case the controller becomes idle and the operation processor is told.
        /// </summary>
        private void FailCurrentOperation(Itv2IntrusionPanel panel)
        {
            switch (this.CurrentOperation)
            {
                case OperationEnums.Synchronization:
                case OperationEnums.FetchStatus:
                    this.FailSynchronization(panel);
                    break;
                case OperationEnums.FirmwareDownload:
                    string[] parameter = { "FirmwareDownloadStatus", "OnlineStatus" };
                    object[] value = { PanelFirmwareDownloadStatus.Failure, OnlineStatusEnum.Offline };
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(panel,parameter,value);
                    break;

                case OperationEnums.ImportConfiguration:
                    this.FailImportConfiguration(panel);
                    break;
            }
            this.CurrentOperation = OperationEnums.Unknown;
            this.OperationComplete();
        }
        private void FailImportConfiguration(Itv2IntrusionPanel panel)
        {
            string[] parameter = { "ImportStatus", "OnlineStatus" };
            object[] value = { ImportStatusEnum.ImportFailed, OnlineStatusEnum.Offline };
            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(panel, parameter, value);
            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelImportStatusActivity(panel, ImportStatusEnum.ImportFailed);
        }

        /// <summary>
        /// Marks the synchronization failed and the panel Offline in one update, then journals it.
        /// An exception in the returned result is only logged.
        /// </summary>
        private void FailSynchronization(Itv2IntrusionPanel panel)
        {
            ServerResult status = ClientServerConnection.Instance.UpdateObject(panel.ObjectKey,
                new string[] { "SynchronizationStatus", "OnlineStatus" },
                new object[] { PanelSynchronizeStatus.SynchronizationFailed, OnlineStatusEnum.Offline });
            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(panel, PanelSynchronizeStatus.SynchronizationFailed);
            if (status?.Exception != null)
            {
                ITV2ServerHelper.WriteErrorLog("FailSynchronization Exception: " + status.Exception.Message);
            }
        }

        /// <summary>
        /// Takes the last dotted part of the command's type name, so "A.B.SectionReadCommand" gives
        /// "SectionReadCommand", and journals the failure with it. It sends an unawaited EXITCONFIG
        /// for partition 1 when the full name contains "Read" or "Write", a case-sensitive test.
        /// Commands that are not Itv2SendQueueCommand, or that have no protocol command, are
        /// ignored.
        /// </summary>
        private void SendExitConfigForSectionRead(Itv2IntrusionPanel panel, ICommand command)
        {
            try
            {
                Itv2SendQueueCommand sendCommand = null;
                if (command != null)
                {
                    sendCommand = command as Itv2SendQueueCommand;
                    if (sendCommand != null && sendCommand.ProtocolCommand != null)
                    {
                        string commandString = sendCommand.ProtocolCommand.ToString();
                        int index = commandString.LastIndexOf('.');
                        string commandName = commandString.Substring(index + 1);
                        ITV2ServerHelper.WriteTraceLog(string.Format("System did not receive response for command : {0} on Panel: {1}", commandName, panel.Name));
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalQueueProcessorOperationFailed(panel, commandName);
                        if (commandString.Contains("Read") || commandString.Contains("Write"))
                        {
                            var parameters = new Dictionary<string, object>
                        {
                            {"Partition", 1}
                        };

                            this.SendItv2Command("EXITCONFIG", parameters, false);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                                       "PanelManulalActionController.SendExitConfigForSectionRead().",
                                       panel != null ? panel.Name : string.Empty);
            }
        }
        #endregion

        #region Handle operations
        /// <summary>
        /// Starts a synchronization only while the persisted panel is Online. It returns true in
        /// that case, even for a type that matches neither branch, and false when the panel is
        /// offline or on any exception, including a missing panel. From-panel reads through
        /// Synchronization. To-panel sets WasConfigurationWriteDone, serializes the stored
        /// configuration with its late-to-open settings, and sends it through ImportConfiguration.
        /// </summary>
        internal bool SynchronizePanel(SynchronizationTypeEnum type)
        {
            Itv2IntrusionPanel panelObj = null;
            try
            {
                panelObj = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(this.PanelObjectId);
                if (panelObj.OnlineStatus == OnlineStatusEnum.Online)
                {
                    CurrentOperation = OperationEnums.Synchronization;
                    this.ResetSendTrack();
                    if (type == SynchronizationTypeEnum.SynchronizeFromPanel)
                    {
                        var syncController = new Synchronization(this, false);
                        syncController.Send();
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(panelObj.ObjectKey, PanelSynchronizeStatus.Synchronizing);
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(panelObj, PanelSynchronizeStatus.Synchronizing);
                    }
                    if (type == SynchronizationTypeEnum.SynchronizeToPanel)
                    {
                        this.WasConfigurationWriteDone = true;
                        var panel = new ImportExportController().GetSerializedObject(panelObj.ObjectID,GetLateToOpenControl(panelObj));
                        var syncController = new ImportConfiguration(this, panel, false);
                        syncController.Send();
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(panelObj.ObjectKey, PanelSynchronizeStatus.Synchronizing);
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalSynchronizationToPanelStatusActivity(panelObj);
                    }
                    return true;
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "PanelManualActionController.SynchronizePanel().",
                    panelObj != null ? panelObj.Name : string.Empty);
            }
            return false;
        }

        /// <summary>
        /// Sets firmware download as the current operation before sending, so a disconnect during
        /// it stops the listener and a queue failure marks the download failed. The credentials and
        /// the panel reach FirmwareDownload as parameters.
        /// </summary>
        internal void StartFirmwareDownload(Itv2IntrusionPanel intrusionPanel, string userName, string password)
        {
            this.CurrentOperation = OperationEnums.FirmwareDownload;
            Dictionary<string, object> parameters = new Dictionary<string,object>()
                {
                    {"Username", userName},
                    {"Password", password},
                    {"Panel", intrusionPanel}
                };
            this._firmwareDownload = new FirmwareDownload(this) { Parameters = parameters };
            this._firmwareDownload.Send();
        }

        /// <summary>
        /// Clears entries and sets ImportConfiguration as the current operation before sending the
        /// given configuration, so a failure marks the import failed.
        /// </summary>
        internal void ImportPanelData(Panel importData)
        {
            try
            {
                this.CurrentOperation = OperationEnums.ImportConfiguration;
                this.ResetSendTrack();
                var importController = new ImportConfiguration(this, importData, true);
                importController.Send();
            }
            catch (Exception exception)
            {
                Utility.LogException(exception,
                    "PanelManualActionController.ImportPanelData().",
                    this.LocalPanel.Name);
            }
        }
        /// <summary>
        /// Packs the panel's late-to-open flag as 1 or 0, followed by the hour and minute for each
        /// day from Sunday to Saturday: fourteen values in that order.
        /// </summary>
        private PartitionLateToOpenControl GetLateToOpenControl(Itv2IntrusionPanel panel)
        {
            PartitionLateToOpenControl obj = new PartitionLateToOpenControl((panel.LateToOpenControl ? 1 : 0),
                                                                          panel.LateToOpenSundayHour,
                                                                          panel.LateToOpenSundayMinute,
                                                                          panel.LateToOpenMondayHour,
                                                                          panel.LateToOpenMondayMinute,
                                                                          panel.LateToOpenTuesdayHour,
                                                                          panel.LateToOpenTuesdayMinute,
                                                                          panel.LateToOpenWednesdayHour,
                                                                          panel.LateToOpenWednesdayMinute,
                                                                          panel.LateToOpenThursdayHour,
                                                                          panel.LateToOpenThursdayMinute,
                                                                          panel.LateToOpenFridayHour,
                                                                          panel.LateToOpenFridayMinute,
                                                                          panel.LateToOpenSaturdayHour,
                                                                          panel.LateToOpenSaturdayMinute);
            return obj;
        }
        #endregion

    }
}
