/*
 * Runs the UDP links between this server and the elevator-side DES and DEC peers: it sends
 * periodic heartbeats, listens for heartbeats, receives DES and DEC unicast messages, and sends
 * packets and acknowledgements back. The constructor loads ports and addresses from the config
 * reader plus the heartbeat settings, and InitializeCommunication then builds the heartbeat
 * sender, the DEC server and send client, the heartbeat listener and the DES unicast server, in
 * that order. Each receive path copies the datagram and raises DataReceivedFromElevatorController
 * with the sender endpoint and a message type. The Encryption flag is shared state: SendPacket
 * overwrites it, and the receive handlers and ReplyAck read it to choose between plain addressing
 * and a header-prefixed form sent through a local endpoint. UnInitializeCommunication tears the
 * links down.
 */
using MonotonicClockLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using TransportLibrary.v2;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using OTISElevatorProtocolMessages.Messages;


namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager
{
    /// <summary>
    /// The public IcdVersion, HeartbeatType and Encryption fields decide which sockets are built
    /// and which message formats go out. Sockets are created only during initialization, while
    /// SendHeartBeat and the handlers read these fields on every call. Changing them after
    /// InitializeCommunication therefore changes what is sent, but not which sockets exist.
    /// </summary>
    public class CommunicationManager
    {
        /// <summary>
        /// Ports and addresses copied in by LoadConfigEntries. Connections read them only when they
        /// are created, so reloading them later affects only connections created after that.
        /// </summary>
        private string _mcGroupAddress;
        private int _mcGroupPortV2;
        private int _mcGroupPortV1;
        private int _ssReceiveMulticastPortNumber4MDes;
        private int _ssReceiveMulticastPortNumber4MDesV1;
        private int _ssReceiveUnicastPortNumber4MDes;
        private int _ssReceiveUnicastPortNumber4mDEC;
        private int _ssSendUnicastPortNumber2DEC;
        private int _ssSendUnicastPortNumber2Des;
        private int _ssReceiveUnicastHeartbeatPortNumber4mDES;
        private int _ssSendsDESUnicastHeartbeatPortNumber;

        /// <summary>
        /// IcdVersion 1 selects the V1 multicast paths. Versions 2 and 3 share the V2 socket setup
        /// and differ only in the heartbeat message SendHeartBeat builds. HeartbeatType 1 selects
        /// multicast and 2 selects unicast, as noted in InitializeV2Hb.
        /// </summary>
        public int IcdVersion;
        public byte MinorVersion;
        public int HeartbeatType;
        public string PrimaryAddress;
        public string SecondaryAddress;
        /// <summary>
        /// Also overwritten by every SendPacket call, so the receive handlers and ReplyAck follow
        /// the last value passed there, not only the configured one.
        /// </summary>
        public bool Encryption;
        /// <summary>
        /// Together with _ssIpAddress, this names the local endpoint that header-prefixed
        /// (encrypted) packets and acks are sent to.
        /// </summary>
        int _udp_rxPortNumber;
        string _ssIpAddress;

        /// <summary>
        /// Byte length of the int packet id at the start of a plain acknowledgement; it is also the
        /// offset where the message id begins.
        /// </summary>
        private const int PacketIdLength = 4;
        /// <summary>
        /// Multicast heartbeat sender. It is built for IcdVersion 1, and for later versions only
        /// when HeartbeatType is 1.
        /// </summary>
        private ClientConnection _clientHbSend;
        /// <summary>
        /// Unicast heartbeat clients keyed by server address text. A system's primary and secondary
        /// addresses each get an entry, and systems sharing an address share one entry.
        /// </summary>
        private Dictionary<string, ClientConnection> _clientHbUnicastServerCol;
        /// <summary>
        /// UDP client bound to the DEC receive port; SendPacket and ReplyAck send plain DEC traffic
        /// through it.
        /// </summary>
        private ClientConnectionUdp _clientDECSendData;
        /// <summary>
        /// Heartbeat listener: multicast or a plain UDP server, depending on IcdVersion and
        /// HeartbeatType.
        /// </summary>
        private TransportLibrary.v2.Server _srvInstance;
        private TransportLibrary.v2.Server _srvrDesUnicast;
        private TransportLibrary.v2.Server _srvrDecUnicast;
        /// <summary>
        /// Raised for each received heartbeat, DES datagram and DEC datagram. It passes the sender
        /// endpoint, a copied buffer, its length, the message type and the encryption flag.
        /// </summary>
        public event HandlerDataReceived DataReceivedFromElevatorController;
        /// <summary>
        /// The 64 only holds until the constructor's LoadConfigEntries call replaces it with the
        /// configured value.
        /// </summary>
        private int _ttlvalue = 64;

        /// <summary>
        /// Loads the config first so the ports are set, then reads the heartbeat settings. If
        /// FindICDHeartBeatConfigValues returns null, it falls back to ICD 2, minor version 0,
        /// multicast heartbeat (type 1) and no encryption. No sockets are created here; that
        /// happens in InitializeCommunication.
        /// </summary>
        public CommunicationManager(OtisAppconfigReader configReader)
        {
            //  Load config entries from the helper class to local variables
            this.LoadConfigEntries(configReader);
            var heartbeatConfig = OTISICDheartbeatConfigObject.FindICDHeartBeatConfigValues();
            if (heartbeatConfig != null)
            {
                IcdVersion = heartbeatConfig.MajorICDVersion;
                MinorVersion = (byte)heartbeatConfig.MinorICDVersion;
                HeartbeatType = heartbeatConfig.HeartBeatType;
                Encryption = heartbeatConfig.Encryption;
            }
            else
            {
                IcdVersion = 2;
                MinorVersion = 0x00;
                HeartbeatType = 1;
                Encryption = false;
            }
        }

        /// <summary>
        /// Copies each setting into a field. Calling this again after InitializeCommunication does
        /// not rebuild connections that already exist.
        /// </summary>
        public void LoadConfigEntries(OtisAppconfigReader configReader)
        {
            this._mcGroupAddress = configReader.MulticastIpAddress;
            this._mcGroupPortV2 = configReader.DesMulticastPortNumber;
            this._mcGroupPortV1 = configReader.DesMulticastPortNumberV1;
            this._ssReceiveMulticastPortNumber4MDes = configReader.SsReceiveMulticastPortNumber4MDes;
            this._ssReceiveMulticastPortNumber4MDesV1 = configReader.SsReceiveMulticastPortNumber4MDesv1;
            this._ssReceiveUnicastPortNumber4MDes = configReader.SsReceiveUnicastPortNumber4MDes;
            this._ssSendUnicastPortNumber2Des = configReader.SsSendUnicastPortNumber2Des;
            this._ssSendUnicastPortNumber2DEC = configReader.SsSendUnicastPortNumber2DEC;
            this._ssReceiveUnicastPortNumber4mDEC = configReader.SsReceiveUnicastPortNumber4mDEC;
            this._ssReceiveUnicastHeartbeatPortNumber4mDES = configReader.SSReceiveUnicastHeartbeatPortNumber4mDES;
            this._ssSendsDESUnicastHeartbeatPortNumber = configReader.DESUnicastHeartbeatPortNumber;
            this._ttlvalue = configReader.ttlval;
            this._ssIpAddress = configReader.SsIpAddress;
            this._udp_rxPortNumber = configReader.SSUdp_rxPortNumber;
        }

        /// <summary>
        /// Builds the heartbeat sender first, then the DEC server and client, then the heartbeat
        /// listener, then the DES unicast server. Any IcdVersion other than 1, including 3, takes
        /// the V2 sender setup. Each initializer it calls catches its own exceptions, so a failure
        /// in one link does not stop the later ones from being built.
        /// </summary>
        public void InitializeCommunication()
        {
            try
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, "ENTRY:CommunicationManager.InitializeCommunication()");
                if (IcdVersion == 1)
                {
                    InitializeV1Hb();
                }
                else
                {
                    InitializeV2Hb();
                }

                this.InitializeDECClientConnection();
                this.RecieveHeartBeat();
                Trace.WriteLineIf(Diagnostics.Traceverbose, "RecieveHeartBeat Initialized");
                this.ReceiveDesUnicastData();
                Trace.WriteLineIf(Diagnostics.Traceverbose, "ReceiveDesUnicastData Initialized");
                Trace.WriteLineIf(Diagnostics.Traceverbose, "EXIT:CommunicationManager.InitializeCommunication()");
            }
            catch (Exception exception)
            {
                ElevatorDriver.ErrorHandler.WriteLogEntry(exception.InnerException, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, exception.InnerException);
            }
        }

        /// <summary>
        /// Builds a UDP client that sends to the multicast group on the V1 port, bound to the local
        /// SS address with the configured TTL. SendHeartBeat uses it for V1 heartbeats.
        /// </summary>
        private void InitializeV1Hb()
        {
            try
            {
                var param = new Dictionary<string, object>()
                {
                {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpClient},
                {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_IP_ADDRESS,_mcGroupAddress},
                {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_PORT,_mcGroupPortV1},
                {TransportLibrary.v2.ConnectionParamsNames.LOCALUDP_IPAddress,_ssIpAddress},
                {TransportLibrary.v2.ConnectionParamsNames.LOCALUDP_TTL,_ttlvalue},
                 };

                this._clientHbSend = TransportLibrary.v2.ClientConnectionUdp.GetClientConnection(param);
                this._clientHbSend.Connect();
                this._clientHbSend.ErrorOccured = this.ErrorOccured;
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.InnerException);
            }
        }


        /// <summary>
        /// With HeartbeatType 1 it builds the same multicast sender as V1, but on the V2 group
        /// port. Any other type builds one unicast client per server address of each elevator
        /// system in _dictElevatorSystem, each aimed at the DES unicast heartbeat port.
        /// </summary>
        private void InitializeV2Hb()
        {
            try
            {
                //HeartBeatTypeMulticast = 1, HeartbeatTypeUnicast = 2,
                if (HeartbeatType == 1)
                {
                    var param = new Dictionary<string, object>()
                    {
                       {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpClient},
                       {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_IP_ADDRESS,_mcGroupAddress},
                       {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_PORT,_mcGroupPortV2},
                       {TransportLibrary.v2.ConnectionParamsNames.LOCALUDP_IPAddress,_ssIpAddress},
                       {TransportLibrary.v2.ConnectionParamsNames.LOCALUDP_TTL,_ttlvalue},
                    };

                    this._clientHbSend = TransportLibrary.v2.ClientConnectionUdp.GetClientConnection(param);
                    this._clientHbSend.Connect();
                    this._clientHbSend.ErrorOccured = this.ErrorOccured;
                }
                else
                {
                    // Recreated on every call, so entries from an earlier call are discarded.
                    _clientHbUnicastServerCol = new Dictionary<string, ClientConnection> { };
                    foreach (var kv in ElevatorDriver.ElevatorInterface._dictElevatorSystem)
                    {
                        var paramPrimary = new Dictionary<string, object>()
                        {
                           {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpClient},
                           {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,kv.Value.PrimaryServer},
                           {TransportLibrary.v2.ConnectionParamsNames.PORT,_ssSendsDESUnicastHeartbeatPortNumber},
                        };
                        var primaryDesclient = TransportLibrary.v2.ClientConnectionUdp.GetClientConnection(paramPrimary);
                        primaryDesclient.Connect();
                        primaryDesclient.ErrorOccured = this.ErrorOccured;

                        // Uses indexer assignment rather than Add, so a repeated address replaces
                        // the previous client instead of throwing. For example, two systems
                        // sharing one primary address leave a single entry.
                        if (_clientHbUnicastServerCol != null)
                            _clientHbUnicastServerCol[kv.Value.PrimaryServer] = primaryDesclient;

                        if (!string.Equals(kv.Value.SecondaryServer, "0.0.0.0"))
                        {
                            var paramSecondary = new Dictionary<string, object>()
                            {
                                {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpClient},
                                {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,kv.Value.SecondaryServer},
                                {TransportLibrary.v2.ConnectionParamsNames.PORT,_ssSendsDESUnicastHeartbeatPortNumber},
                            };
                            var secondaryDesclient = TransportLibrary.v2.ClientConnectionUdp.GetClientConnection(paramSecondary);
                            secondaryDesclient.Connect();
                            secondaryDesclient.ErrorOccured = this.ErrorOccured;

                            if (_clientHbUnicastServerCol != null)
                                _clientHbUnicastServerCol[kv.Value.SecondaryServer] = secondaryDesclient;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.InnerException);
            }
        }


        /// <summary>
        /// Sets up the DEC pair: a UDP server on the DEC receive port that delivers to
        /// ProcessDecUnicastData, and a UDP client bound to that same local port. Because of the
        /// shared port, DEC packets sent by SendPacket and ReplyAck leave from the port the server
        /// listens on.
        /// </summary>
        private void InitializeDECClientConnection()
        {
            try
            {
                //To receive DEC unicast message
                var serverParam = new Dictionary<string, object>(){
                                                                   {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpServer},
                                                                   {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,_ssIpAddress },
                                                                   {TransportLibrary.v2.ConnectionParamsNames.PORT,_ssReceiveUnicastPortNumber4mDEC}
                };
                _srvrDecUnicast = TransportLibrary.v2.Server.GetServer(serverParam);

                if (_srvrDecUnicast != null)
                {
                    this._srvrDecUnicast.ClientCreated = this.HbClientCreated;
                    this._srvrDecUnicast.DataReceived = this.ProcessDecUnicastData;
                    this._srvrDecUnicast.ErrorOccured = this.ErrorOccured;

                    // Start's result only controls the trace line; a false return is not reported
                    // any other way.
                    if (_srvrDecUnicast.Start())
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "DEC Unicast Server Started and waiting for DEC unicast message ");
                    }
                }

                //To send DEC unicast message using the same connection with which server is waiting
                var clientParam = new Dictionary<string, object>(){
                                                                      {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpClient},
                                                                      {TransportLibrary.v2.ConnectionParamsNames.LOCALUDP_IPAddress,_ssIpAddress },
                                                                      {TransportLibrary.v2.ConnectionParamsNames.LOCALUDP_PORT_SEND_LISTEN,_ssReceiveUnicastPortNumber4mDEC}
                };

                _clientDECSendData = TransportLibrary.v2.ClientConnectionUdp.GetClientConnection(clientParam);
                this._clientDECSendData.ErrorOccured = this.ErrorOccured;
                // Bound to the server's port, it can be the socket the system hands the DECs' answers to (Linux does).
                this._clientDECSendData.DataReceived = this.ProcessDecUnicastData;
                this._clientDECSendData.Connect();

                Trace.WriteLineIf(Diagnostics.Traceverbose, "_clientDECSendData Initialized");
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.InnerException);
            }
        }

        /// <summary>
        /// Shared error callback for every client and server created here. It logs the inner
        /// exception when there is one, otherwise the exception message, and never rethrows.
        /// </summary>
        private void ErrorOccured(Communication sender, TransportLibraryException exception)
        {
            try
            {
                if (exception.InnerException != null)
                {
                    string msg = string.Format(CultureInfo.InvariantCulture, "Exception:  CommunicationManager.ErrorOccured()  Exception Details: {0}", exception.InnerException);
                    Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
                }
                else
                {
                    string msg = string.Format(CultureInfo.InvariantCulture, "Exception:  CommunicationManager.ErrorOccured()  Exception Details: {0}", exception.Message);
                    Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex);
            }
        }

        /// <summary>
        /// ICD 1 joins the multicast group on the V1 receive port. Otherwise, HeartbeatType 1 joins
        /// the group on the V2 receive port, and type 2 opens a plain UDP server on the unicast
        /// heartbeat port. Any other type creates no server and leaves _srvInstance as it was.
        /// </summary>
        public void RecieveHeartBeat()
        {
            try
            {
                ConnectionType mdecommtype;
                if (IcdVersion == 1)
                {
                    mdecommtype = ConnectionType.UdpMulticast;
                    var param = new Dictionary<string, object>(){
                                                                  {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,mdecommtype},
                                                                  {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,_ssIpAddress },
                                                                  {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_IP_ADDRESS,_mcGroupAddress},
                                                                  {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_PORT,_ssReceiveMulticastPortNumber4MDesV1}
                    };
                    _srvInstance = TransportLibrary.v2.Server.GetServer(param);
                }
                else if (HeartbeatType == 1)
                {
                    mdecommtype = ConnectionType.UdpMulticast;
                    var param = new Dictionary<string, object>(){
                                                                  {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,mdecommtype},
                                                                  {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,_ssIpAddress },
                                                                  {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_IP_ADDRESS,_mcGroupAddress},
                                                                  {TransportLibrary.v2.ConnectionParamsNames.MULTICAST_PORT,_ssReceiveMulticastPortNumber4MDes}
                    };
                    _srvInstance = TransportLibrary.v2.Server.GetServer(param);
                }
                else if (HeartbeatType == 2)//hb unicast
                {
                    // In unicast mode, heartbeats arrive addressed to the SS address itself rather
                    // than through the group.
                    mdecommtype = ConnectionType.UdpServer;
                    var param = new Dictionary<string, object>(){
                        {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,mdecommtype},
                        {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,_ssIpAddress },
                        {TransportLibrary.v2.ConnectionParamsNames.PORT,_ssReceiveUnicastHeartbeatPortNumber4mDES}
                    };
                    _srvInstance = TransportLibrary.v2.Server.GetServer(param);
                }

                if (_srvInstance != null)
                {
                    this._srvInstance.ClientCreated = this.HbClientCreated;
                    this._srvInstance.DataReceived = this.ProcessHbData;
                    this._srvInstance.ErrorOccured = this.ErrorOccured;

                    if (_srvInstance.Start())
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Server Started and waiting for HeartBeats ");
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.InnerException);
            }
        }

        /// <summary>
        /// Empty ClientCreated callback shared by the heartbeat and DEC servers; no per-client
        /// state is kept.
        /// </summary>
        private void HbClientCreated(ClientConnection client)
        {
        }

        /// <summary>
        /// Takes the sender from the client's RemoteEndPoint, which is null when it is not an
        /// IPEndPoint. It forwards a copy as a Heartbeat with encryption false, whatever the
        /// Encryption field holds.
        /// </summary>
        private void ProcessHbData(ClientConnection client, byte[] data, int byteCount)
        {
            try
            {
                IPEndPoint ipEndPoint = client.RemoteEndPoint as IPEndPoint;
                // Copies data.Length bytes, not byteCount, into a fresh array, so subscribers hold
                // a buffer the transport cannot change afterwards.
                byte[] tarray = new byte[data.Length];
                Array.Copy(data, tarray, data.Length);
                string msg = "Heartbeat received @@: " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + " from IP Address:" + ipEndPoint?.ToString();
                Trace.WriteLineIf(Diagnostics.TraceHeartBeat, msg);
                this.DataReceivedFromElevatorController(ipEndPoint, tarray, tarray.Length, MessageObjectType.Heartbeat, false);

            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.TraceHeartBeat, ex.InnerException);
            }
        }

        /// <summary>
        /// Picks the message and path from IcdVersion and HeartbeatType. V1 always goes multicast
        /// through _clientHbSend. V2 and V3 go multicast for type 1, and otherwise send once per
        /// entry in _clientHbUnicastServerCol. A version outside 1 to 3, a null sender or an empty
        /// client set sends nothing, silently.
        /// </summary>
        public void SendHeartBeat()
        {
            string msg;
            try
            {
                msg = "";
                if (IcdVersion == 1)
                {
                    if (_clientHbSend != null)
                    {
                        _clientHbSend.SendData(OTISElevatorProtocolMessages.Messages.HeartBeatV1.CreateV1Heartbeat());

                        msg = "V1 Heartbeat send @@: " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + " to IP Address:"
                            + _mcGroupAddress + " and Port Number:" + _mcGroupPortV1;
                        Trace.WriteLineIf(Diagnostics.TraceHeartBeat, msg);
                    }
                }
                else if (IcdVersion == 2)
                {
                    if (HeartbeatType == 1)
                    {
                        if (_clientHbSend != null)
                        {
                            _clientHbSend.SendData(OTISElevatorProtocolMessages.Messages.HeartBeatV2.CreateV2Heartbeat(MinorVersion));

                            msg = "V2 Heartbeat send @@: " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + " to IP Address:"
                                + _mcGroupAddress + " and Port Number:" + _mcGroupPortV2;
                            Trace.WriteLineIf(Diagnostics.TraceHeartBeat, msg);
                        }
                    }
                    else//Unicast HB
                    {
                        if (_clientHbUnicastServerCol != null && _clientHbUnicastServerCol.Count > 0)
                        {
                            // Sends to every unicast server concurrently. Each iteration builds
                            // its own V2 heartbeat carrying MinorVersion.
                            Parallel.ForEach(_clientHbUnicastServerCol, (clientInstance) =>
                            {
                                if (clientInstance.Value != null)
                                {
                                    clientInstance.Value.SendData(OTISElevatorProtocolMessages.Messages.HeartBeatV2.CreateV2Heartbeat(MinorVersion));

                                    msg = "V3  sending unicast Heartbeat @@: " + clientInstance.Value.RemoteEndPoint.ToString() + " to  " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt");

                                    Trace.WriteLineIf(Diagnostics.TraceHeartBeat, msg);
                                }
                            });
                        }
                    }
                }
                else if (IcdVersion == 3)
                {
                    if (HeartbeatType == 1)
                    {
                        if (_clientHbSend != null)
                        {
                            _clientHbSend.SendData(OTISElevatorProtocolMessages.Messages.HeartBeatV3.CreateV3Heartbeat(MinorVersion));

                            msg = "V3 Heartbeat send @@: " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + " to IP Address:"
                                + _mcGroupAddress + " and Port Number:" + _mcGroupPortV2;
                            Trace.WriteLineIf(Diagnostics.TraceHeartBeat, msg);
                        }
                    }
                    else//Unicast HB
                    {
                        if (_clientHbUnicastServerCol != null && _clientHbUnicastServerCol.Count > 0)
                        {
                            // V3 counterpart of the unicast branch above; only the heartbeat
                            // builder differs.
                            Parallel.ForEach(_clientHbUnicastServerCol, (clientInstance) =>
                            {
                                if (clientInstance.Value != null)
                                {
                                    clientInstance.Value.SendData(OTISElevatorProtocolMessages.Messages.HeartBeatV3.CreateV3Heartbeat(MinorVersion));

                                    msg = "V3  sending unicast Heartbeat @@: " + clientInstance.Value.RemoteEndPoint.ToString() + " to  " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt");

                                    Trace.WriteLineIf(Diagnostics.TraceHeartBeat, msg);
                                }
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                String msg1 = string.Format(CultureInfo.InvariantCulture, "Exception:  CommunicationManager.SendHeartBeat()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg1);
            }
        }

        //Receiver works with in only Unicast mode
        public void ReceiveDesUnicastData()
        {
            try
            {
                // Opens a UDP server on the SS address and the DES unicast receive port. Its
                // datagrams go to ProcessDesUnicastData.
                var serverParam = new Dictionary<string, object>(){
                                                                   {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpServer },
                                                                   {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS, _ssIpAddress},
                                                                   {TransportLibrary.v2.ConnectionParamsNames.PORT,_ssReceiveUnicastPortNumber4MDes}
                };

                _srvrDesUnicast = TransportLibrary.v2.Server.GetServer(serverParam);

                _srvrDesUnicast.ClientCreated = this.DesUnicastClientCreated;
                _srvrDesUnicast.DataReceived = this.ProcessDesUnicastData;
                _srvrDesUnicast.ErrorOccured = this.ErrorOccured;

                if (_srvrDesUnicast.Start())
                {
                    Trace.WriteLineIf(Diagnostics.Traceverbose, "DES Server Started and waiting DES Unicast message ");
                }
            }
            catch (Exception ex)
            {
                String msg = string.Format(CultureInfo.InvariantCulture, "Exception:  CommunicationManager.ReceiveDesUnicastData()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
            }
        }

        /// <summary>
        /// Builds the sender endpoint and forwards a copy tagged DesUnicast with the current
        /// Encryption value. In plain mode the endpoint comes from the transport. In encrypted mode
        /// the sender address is instead read from the first four payload bytes: bytes a, b, c and
        /// d become the text "a.b.c.d", which is then parsed.
        /// </summary>
        private void ProcessDesUnicastData(ClientConnection client, byte[] data, int byteCount)
        {
            try
            {

                // Starts as the any-address endpoint with port 0. Plain mode replaces it with the
                // transport's endpoint, or with null if that is not an IPEndPoint.
                IPEndPoint ipEndPoint = new IPEndPoint(0, 0);
                byte[] tarray;
                if (!Encryption)
                {
                    ipEndPoint = client.RemoteEndPoint as IPEndPoint;
                }
                else
                {
                    string ipaddress = string.Empty;
                    // The payload must hold more than four bytes. With four or fewer, the address
                    // text stays empty, TryParse fails, and the thrown FormatException drops the
                    // datagram in the catch.
                    if (data.Length != 0 && data.Length > 4)
                    {
                        ipaddress = data[0].ToString() + "." + data[1].ToString() + "." + data[2].ToString() + "." + data[3].ToString();
                    }
                    if (!IPAddress.TryParse(ipaddress, out IPAddress addr))
                        throw new FormatException("Invalid ip-adress");
                    if (!int.TryParse(ipEndPoint.Port.ToString(), NumberStyles.None, NumberFormatInfo.CurrentInfo, out int port))
                        throw new FormatException("Invalid port");

                    else
                        ipEndPoint = new IPEndPoint(addr, port);
                }

                // In encrypted mode the forwarded copy still starts with the four address bytes;
                // nothing is stripped here.
                tarray = new byte[data.Length];
                Array.Copy(data, tarray, data.Length);
                this.DataReceivedFromElevatorController(ipEndPoint, tarray, tarray.Length, MessageObjectType.DesUnicast, Encryption);

            }
            catch (Exception ex)
            {
                String msg = string.Format(CultureInfo.InvariantCulture, "Exception:  CommunicationManager.ProcessDesUnicastData()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
            }
        }

        private void DesUnicastClientCreated(ClientConnection client)
        {
        }

        /// <summary>
        /// DEC counterpart of ProcessDesUnicastData, with the same endpoint rules, tagging messages
        /// DECUnicast. It is reached from both the DEC server and the DEC send client, since both
        /// are given this handler.
        /// </summary>
        private void ProcessDecUnicastData(ClientConnection client, byte[] data, int byteCount)
        {
            try
            {
                IPEndPoint ipEndPoint = new IPEndPoint(0, 0);
                byte[] tarray;
                if (!Encryption)
                {
                    ipEndPoint = client.RemoteEndPoint as IPEndPoint;
                }
                else
                {
                    string ipaddress = string.Empty;
                    if (data.Length != 0 && data.Length > 4)
                    {
                        ipaddress = data[0].ToString() + "." + data[1].ToString() + "." + data[2].ToString() + "." + data[3].ToString();
                    }
                    if (!IPAddress.TryParse(ipaddress, out IPAddress addr))
                        throw new FormatException("Invalid ip-adress");
                    if (!int.TryParse(ipEndPoint.Port.ToString(), NumberStyles.None, NumberFormatInfo.CurrentInfo, out int port))
                        throw new FormatException("Invalid port");
                    else
                        ipEndPoint = new IPEndPoint(addr, port);
                }
                tarray = new byte[data.Length];
                Array.Copy(data, tarray, data.Length);
                this.DataReceivedFromElevatorController(ipEndPoint, tarray, tarray.Length, MessageObjectType.DECUnicast, Encryption);

            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.InnerException);
            }
        }

        /// <summary>
        /// Sends an application packet to a DEC. It first stores the encryption argument in the
        /// shared Encryption field, which changes how later receives and acks behave. Plain mode
        /// sends straight to ipaddress at the DEC send port through the bound DEC client. Encrypted
        /// mode prefixes a header built from the DEC send port, the SS address and the target, and
        /// hands the combined buffer to the local client for _ssIpAddress and _udp_rxPortNumber.
        /// </summary>
        public void SendPacket(byte[] packet, string ipaddress, bool encryption)
        {
            try
            {
                Encryption = encryption;
                if (!encryption)
                {
                    byte[] tpacket = new byte[packet.Length];
                    Array.Copy(packet, tpacket, packet.Length);
                    // IPAddress.Parse throws FormatException for text that is not an address,
                    // which lands in the catch with nothing sent.
                    EndPoint destinationIpEndPoint = new IPEndPoint(IPAddress.Parse(ipaddress), this._ssSendUnicastPortNumber2DEC);

                    if (_clientDECSendData != null)
                    {
                        _clientDECSendData.SendData(packet, destinationIpEndPoint);
                    }
                }
                else
                {
                    byte[] header = OtisHelper.FormHeader(_ssSendUnicastPortNumber2DEC, _ssIpAddress, ipaddress);
                    // For example, a 20-byte packet behind an H-byte header gives a 20 + H byte
                    // buffer, with the header first and the packet right after it.
                    byte[] encryptedPacket = new byte[packet.Length + header.Length];
                    Array.Copy(header, encryptedPacket, header.Length);
                    Array.Copy(packet, 0, encryptedPacket, header.Length, (packet.Length));
                    // Same local client lookup that ReplyAck uses for encrypted DES acks, so
                    // encrypted DEC packets and encrypted DES acks leave through one local
                    // endpoint.
                    var unicast = ElevatorDriver.ElevatorInterface.GetUdpClient(_ssIpAddress, _udp_rxPortNumber);
                    if (unicast != null)
                    {
                        unicast.SendData(encryptedPacket);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, string.Format("Error Occured while sending packet to ipaddress:{0}Exception-->: {1}", ipaddress, ex.InnerException));
            }
        }
        /// <summary>
        /// Builds and sends an ACK for packetId. The plain form is 10 bytes: packet id in bytes 0
        /// to 3, the ACK message id as a 2-byte short in bytes 4 and 5, ackType in byte 6, and
        /// bytes 7 to 9 left zero. BitConverter uses machine byte order, so on a little-endian host
        /// packet id 1 becomes 01 00 00 00.
        /// </summary>
        internal void ReplyAck(string ipAddress, int packetId, byte ackType, MessageObjectType msgtype)
        {
            try
            {
                byte[] bresponse = null;
                if (!Encryption)
                {
                    bresponse = new byte[10];
                    Array.Copy(BitConverter.GetBytes(packetId), bresponse, PacketIdLength);

                    byte[] bmessageId = BitConverter.GetBytes((short)MessageID.ACK);
                    Array.Copy(bmessageId, 0, bresponse, PacketIdLength, bmessageId.Length);

                    bresponse[6] = ackType;
                }

                // The encrypted form is 24 bytes: the header, then the 4-byte packet id, the
                // 2-byte ACK id, and ackType at the fixed last index 23. The header port follows
                // msgtype: the DES send port for DesUnicast, the DEC send port for DECUnicast.
                // With a 17-byte header the fields sit contiguously at 17 to 20, 21 to 22 and 23.
                if (Encryption)
                {
                    bresponse = new byte[24];
                    byte[] header = null;
                    if (msgtype == MessageObjectType.DesUnicast)
                    {
                        header = OtisHelper.FormHeader(_ssSendUnicastPortNumber2Des, _ssIpAddress, ipAddress);
                    }
                    else if (msgtype == MessageObjectType.DECUnicast)
                    {
                        header = OtisHelper.FormHeader(_ssSendUnicastPortNumber2DEC, _ssIpAddress, ipAddress);
                    }
                    Array.Copy(header, bresponse, header.Length);

                    byte[] bpacketId = BitConverter.GetBytes(packetId);
                    Array.Copy(bpacketId, 0, bresponse, header.Length, bpacketId.Length);


                    byte[] bmessageId = BitConverter.GetBytes((short)MessageID.ACK);
                    Array.Copy(bmessageId, 0, bresponse, header.Length + bpacketId.Length, bmessageId.Length);

                    bresponse[23] = ackType;
                }
                // DES acks use a client from GetUdpClient: the DES address at the DES send port in
                // plain mode, or the local _ssIpAddress and _udp_rxPortNumber endpoint when
                // encrypted. A null ipAddress, or a msgtype that is neither case, builds the reply
                // but sends nothing.
                switch (msgtype)
                {
                    case MessageObjectType.DesUnicast:
                        {
                            if (ipAddress != null)
                            {
                                ClientConnection udpclient;
                                if (!Encryption)
                                    udpclient = ElevatorDriver.ElevatorInterface.GetUdpClient(ipAddress, _ssSendUnicastPortNumber2Des);
                                else
                                    udpclient = ElevatorDriver.ElevatorInterface.GetUdpClient(_ssIpAddress, _udp_rxPortNumber);
                                if (udpclient != null)
                                {
                                    udpclient.SendData(bresponse);
                                }
                            }
                            break;
                        }
                    case MessageObjectType.DECUnicast:
                        {
                            if (ipAddress != null)
                            {
                                if (!Encryption)
                                {
                                    // DEC acks always go through the DEC send client. With
                                    // encryption on they are sent to the local tunnel endpoint
                                    // (SS address, rx port) instead of the DEC send port.
                                    EndPoint destinationIpEndPoint = new IPEndPoint(IPAddress.Parse(ipAddress), this._ssSendUnicastPortNumber2DEC);
                                    if (_clientDECSendData != null)
                                        _clientDECSendData.SendData(bresponse, destinationIpEndPoint);
                                }
                                else
                                {
                                    EndPoint destinationIpEndPoint = new IPEndPoint(IPAddress.Parse(_ssIpAddress), _udp_rxPortNumber);
                                    if (_clientDECSendData != null)
                                        _clientDECSendData.SendData(bresponse, destinationIpEndPoint);
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                String msg = string.Format(CultureInfo.InvariantCulture, "Exception:  CommunicationManager.ReplyAck()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
            }
        }

        /// <summary>
        /// Disconnects the clients and stops the servers made by the initializers, nulling each
        /// field so a second call skips them. The unicast heartbeat clients are disconnected but
        /// left in _clientHbUnicastServerCol. All steps share one try, so an exception partway ends
        /// the remaining teardown.
        /// </summary>
        public void UnInitializeCommunication()
        {
            try
            {
                if (_clientDECSendData != null)
                {
                    _clientDECSendData.Disconnect();
                    _clientDECSendData = null;
                }
                if (_clientHbSend != null)
                {
                    _clientHbSend.Disconnect();
                    _clientHbSend = null;
                }

                if (_srvInstance != null)
                {
                    _srvInstance.Stop();
                    _srvInstance = null;
                }
                if (_srvrDesUnicast != null)
                {
                    _srvrDesUnicast.Stop();
                    _srvrDesUnicast = null;
                }
                if (_srvrDecUnicast != null)
                {
                    _srvrDecUnicast.Stop();
                    _srvrDecUnicast = null;
                }
                if (_clientHbUnicastServerCol != null && _clientHbUnicastServerCol.Count > 0)
                {
                    foreach (var desclient in _clientHbUnicastServerCol)
                    {
                        desclient.Value.Disconnect();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.InnerException);
            }
        }

        /// <summary>
        /// Drops the client keyed by this server address, so SendHeartBeat stops sending to it. The
        /// client is not disconnected here, and an address with no entry changes nothing.
        /// </summary>
        public void DeleteUnicastConnection(string server)
        {
            if (_clientHbUnicastServerCol != null && _clientHbUnicastServerCol.Count > 0)
            {
                try
                {
                    if (_clientHbUnicastServerCol.ContainsKey(server))
                        _clientHbUnicastServerCol.Remove(server);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Removes the heartbeat clients for both server addresses of the elevator system with this
        /// ObjectID. An unknown ObjectID makes the dictionary indexer throw; the empty catch
        /// absorbs it and the collection stays unchanged.
        /// </summary>
        public void DisconnectUnicastConnection(int ObjectID)
        {
            if (_clientHbUnicastServerCol != null && _clientHbUnicastServerCol.Count > 0)
            {
                try
                {
                    var elevatorobj = ElevatorDriver.ElevatorInterface._dictElevatorSystem[ObjectID];
                    if (elevatorobj != null)
                    {
                        if (_clientHbUnicastServerCol.ContainsKey(elevatorobj.PrimaryServer))
                            _clientHbUnicastServerCol.Remove(elevatorobj.PrimaryServer);

                        if (_clientHbUnicastServerCol.ContainsKey(elevatorobj.SecondaryServer))
                            _clientHbUnicastServerCol.Remove(elevatorobj.SecondaryServer);
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Adds unicast heartbeat clients for one elevator system, as InitializeV2Hb does for all
        /// of them. The system must already be in _dictElevatorSystem, otherwise nothing is added.
        /// It returns at once when HeartbeatType is 1, and clients already stored under the same
        /// addresses are replaced.
        /// </summary>
        public void InitializeUnicastcommunication(int ObjectID)
        {
            //if Multicast
            if (HeartbeatType == 1)
                return;

            //if unicast
            if (ElevatorDriver.ElevatorInterface._dictElevatorSystem.ContainsKey(ObjectID))
            {
                var elevatorSystem = ElevatorDriver.ElevatorInterface._dictElevatorSystem[ObjectID];

                if (_clientHbUnicastServerCol == null)
                    _clientHbUnicastServerCol = new Dictionary<string, ClientConnection> { };

                var paramPrimary = new Dictionary<string, object>()
                    {
                       {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpClient},
                       {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,elevatorSystem.PrimaryServer},
                       {TransportLibrary.v2.ConnectionParamsNames.PORT,_ssSendsDESUnicastHeartbeatPortNumber},
                    };
                var primaryDesclient = TransportLibrary.v2.ClientConnectionUdp.GetClientConnection(paramPrimary);
                primaryDesclient.Connect();
                primaryDesclient.ErrorOccured = this.ErrorOccured;

                if (_clientHbUnicastServerCol != null)
                    _clientHbUnicastServerCol[elevatorSystem.PrimaryServer] = primaryDesclient;

                if (!string.Equals(elevatorSystem.SecondaryServer, "0.0.0.0"))
                {
                    var paramSecondary = new Dictionary<string, object>()
                        {
                            {TransportLibrary.v2.ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.UdpClient},
                            {TransportLibrary.v2.ConnectionParamsNames.IP_ADDRESS,elevatorSystem.SecondaryServer},
                            {TransportLibrary.v2.ConnectionParamsNames.PORT,_ssSendsDESUnicastHeartbeatPortNumber},
                        };
                    var secondaryDesclient = TransportLibrary.v2.ClientConnectionUdp.GetClientConnection(paramSecondary);
                    secondaryDesclient.Connect();
                    secondaryDesclient.ErrorOccured = this.ErrorOccured;

                    if (_clientHbUnicastServerCol != null)
                        _clientHbUnicastServerCol[elevatorSystem.SecondaryServer] = secondaryDesclient;
                }
            }

        }
    }
}
