using System;
using System.Net;
using System.Net.Sockets;

namespace TransportLibrary.v2
{
    /// <summary>
    /// UDP connection. It is either created by the user, owns its socket and may bind or connect
    /// it, or created by UDPServer for one sender on the server's shared socket.
    /// </summary>
    internal sealed class UDPClient : ClientConnectionUdp
    {
        private readonly string _remoteIpAddress = string.Empty;
        private readonly int _remotePort;
        private Socket _socket;
        private EndPoint _remoteEndPoint;
        private readonly int _receiveBufferCapacity;
        private byte[] _receiveBuffer;
        /// <summary>
        /// False only for instances created on a server's shared socket. Connect and Disconnect
        /// then leave that socket alone.
        /// </summary>
        private readonly bool _userCreatedInstance;
        private bool _multicastClientSend;
        int _localPortNumber2Bind;
        IPAddress _localIpAddress;

        /// <summary>
        /// UDP Client Connection used when user wants connect to a UDP Server
        /// </summary>
        /// <param name="serverIpAddress">IP Address of the UDP Server</param>
        /// <param name="serverPort">Port on which UDP Server is listening</param>
        /// <param name="receiveBufferCapacity">Capacity of the Receive Buffer</param>
        public UDPClient(string serverIpAddress, int serverPort, int receiveBufferCapacity = 1024)
        {
            try
            {
                _userCreatedInstance = true;
                _remoteIpAddress = serverIpAddress;
                _remotePort = serverPort;
                _receiveBufferCapacity = receiveBufferCapacity;
                _receiveBuffer = new byte[_receiveBufferCapacity];
                _remoteEndPoint = new IPEndPoint(IPAddress.Parse(serverIpAddress), serverPort);
                RemoteEndPoint = _remoteEndPoint;
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception caught in UDPClient.UDPClient()", e);
            }
        }
        /// <summary>
        ///  UDP Client Connection used when user wants to start a UDP Client
        /// </summary>
        /// <param name="localbindPort">Local port to bind to</param>
        /// <param name="localIP">Local IP address</param>
        /// <param name="receiveBufferCapacity">Capacity of the Receive Buffer</param>

        public UDPClient(int localbindPort, string localIP, int receiveBufferCapacity = 1024)
        {
            try
            {
                _userCreatedInstance = true;
                _localPortNumber2Bind = localbindPort;
                // An empty string binds to every local interface; null would make Parse throw, and
                // that is wrapped below.
                _localIpAddress = localIP != string.Empty ? System.Net.IPAddress.Parse(localIP) : IPAddress.Any;
                _receiveBufferCapacity = receiveBufferCapacity;
                _remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                _receiveBuffer = new byte[_receiveBufferCapacity];
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Lets more than one socket bind the same local port.
                _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                // Port 0 binds a port the OS chooses; the port bound is kept, as Connect tells this
                // bound form from the remote-server form by a port other than 0.
                System.Net.EndPoint localEp = new IPEndPoint(_localIpAddress, _localPortNumber2Bind);

                if (!_socket.Connected)
                {
                    _socket.Bind(localEp);
                    _localPortNumber2Bind = ((IPEndPoint)_socket.LocalEndPoint).Port;
                }
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception caught in UDPClient.UDPClient()", e);
            }
        }
        /// <summary>
        /// UDP Client Connection created for a remote end point on an existing socket
        /// </summary>
        /// <param name="socket">Socket Instance</param>
        /// <param name="remoteEndPoint">Remote End Point</param>
        public UDPClient(Socket socket, IPEndPoint remoteEndPoint)
        {
            try
            {
                if (socket == null)
                {
                    if (ErrorOccured != null)
                        ErrorOccured(this, new TransportLibraryException("Socket cannot be null in constructor."));
                }
                _socket = socket;
                _remoteEndPoint = remoteEndPoint;
                // A null socket is only reported, but a null remoteEndPoint throws here and is
                // also only reported, leaving the instance half-built.
                _remoteIpAddress = remoteEndPoint.Address.ToString();
                _remotePort = remoteEndPoint.Port;
                RemoteEndPoint = _remoteEndPoint;

            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPClient.UDPClient()", e));
                }

            }
        }


        /// <summary>
        /// UDP Client Connection used to send data to a multicast group
        /// </summary>
        /// <param name="multicastIpAddress"></param>
        /// <param name="multicastPortNumber"></param>
        /// <param name="localIpAddress"></param>
        /// <param name="receiveBufferCapacity"></param>
        /// <param name="ttl"></param>
        public UDPClient(string multicastIpAddress, int multicastPortNumber, string localIpAddress, int receiveBufferCapacity = 1024, int ttl = 64)
        {
            Socket newsock = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            // Set up the endpoint of the multicast group.

            IPAddress multicastIP = IPAddress.Parse(multicastIpAddress);
            // Port 0 lets the OS choose the local sending port on the given interface.
            IPEndPoint localEP = new IPEndPoint(IPAddress.Parse(localIpAddress), 0);
            // Binds before joining the group, and the TTL limits how many routers the sent
            // datagrams may cross.
            newsock.Bind(localEP);
            newsock.SetSocketOption(SocketOptionLevel.IP,
                            SocketOptionName.AddMembership,
                        new MulticastOption(multicastIP));
            newsock.SetSocketOption(SocketOptionLevel.IP,
                        SocketOptionName.MulticastTimeToLive, ttl);

            IPEndPoint REPE = new IPEndPoint(multicastIP, multicastPortNumber);
            _remoteEndPoint = REPE;
            _remoteIpAddress = multicastIpAddress;
            _remotePort = multicastPortNumber;
            _multicastClientSend = true;
            _userCreatedInstance = true;
            _receiveBuffer = new byte[receiveBufferCapacity];
            _receiveBufferCapacity = receiveBufferCapacity;
            _socket = newsock;
        }


        /// <summary>
        /// Opens a UDP Connection
        /// </summary>
        /// <returns></returns>
        public override bool Connect()
        {
            var retVal = false;
            try
            {
                if (_userCreatedInstance)
                {
                    // Makes a fresh socket for the remote-server form only. The bound and
                    // multicast forms keep the socket their constructor made.
                    if ((_localPortNumber2Bind == 0) && (!_multicastClientSend))
                    {
                        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    }
                    // Switch SIO_UDP_CONNRESET off for this UDP socket so that an ICMP port
                    //   unreachable message does not make later receive operations fail
                    //   with ConnectionReset.
                    UInt32 IOC_IN = 0x80000000;
                    UInt32 IOC_VENDOR = 0x18000000;
                    UInt32 SIO_UDP_CONNRESET = IOC_IN | IOC_VENDOR | 12;

                    if (_socket != null)
                    {
                        // This IOControl code is Windows-only (elsewhere IOControl throws), so
                        // it is set on Windows alone.
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                            _socket.IOControl((int)SIO_UDP_CONNRESET, new Byte[] { Convert.ToByte(false) }, null);
                        // Connecting filters incoming datagrams to the one remote end point. A
                        // bound socket stays unconnected so it can receive from any sender.
                        if (_localPortNumber2Bind == 0)
                            _socket.Connect(_remoteIpAddress, _remotePort);
                        _socket.BeginReceiveFrom(_receiveBuffer, 0, _receiveBufferCapacity, SocketFlags.None, ref _remoteEndPoint, new AsyncCallback(OnReceiveCompleted), null);
                    }
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPClient.Connect()", e));
                }

            }
            return retVal;
        }


        /// <summary>
        /// Sends a UDP Datagram asynchronously
        /// </summary>
        /// <param name="dataToWrite">Data to be sent out</param>
        /// <returns>Length of the datagram</returns>
        public override int SendData(byte[] dataToWrite)
        {
            int retVal = 0;
            try
            {
                if (_socket != null)
                {
                    // Returns the full length as soon as the send is queued. Send failures come
                    // later through OnSendCompleted.
                    _socket.BeginSendTo(dataToWrite, 0, dataToWrite.Length, SocketFlags.None, _remoteEndPoint, new AsyncCallback(OnSendCompleted), null);
                }
                retVal = dataToWrite.Length;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPClient.SendData()", e));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Sends a UDP Datagram asynchronously to the given remote end point
        /// </summary>
        /// <param name="dataToWrite">Data to be sent out</param>
        /// <param name="remoteendpoint">Destination of the datagram</param>
        /// <returns>Length of the datagram</returns>
        public override int SendData(byte[] dataToWrite, EndPoint remoteendpoint)
        {
            // The copy lets the caller reuse its array while the asynchronous send is still
            // running.
            byte[] dataToWriteCopy = new byte[dataToWrite.Length];
            Array.Copy(dataToWrite, dataToWriteCopy, dataToWrite.Length);
            int retVal = 0;
            try
            {
                _remoteEndPoint = remoteendpoint;
                if (_socket != null)
                {
                    // Connecting on every call changes the peer of the socket, which also affects
                    // what that socket receives. On a server's shared socket this applies to every
                    // client.
                    _socket.Connect(remoteendpoint);
                    _socket.BeginSendTo((dataToWriteCopy), 0, dataToWriteCopy.Length, SocketFlags.None, remoteendpoint, new AsyncCallback(OnSendCompleted), null);
                }
                retVal = dataToWrite.Length;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPClient.SendData()", e));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Closes the Socket
        /// </summary>
        /// <returns></returns>
        public override bool Disconnect()
        {
            var retVal = false;
            try
            {
                // Instances created on a server's shared socket never close it, and still return
                // true.
                if (_userCreatedInstance && _socket!=null)
                {
                    // Shutdown on an unconnected UDP socket can throw; the socket is still closed
                    // and the error reported.
                    try
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                        if (_socket.Connected)
                        {
                            _socket.Disconnect(false);
                        }
                    }
                    finally
                    {
                        _socket.Close();
                    }
                }
                retVal = true;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPClient.Disconnect()", e));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Datagram sent callback
        /// </summary>
        /// <param name="ar">Result of the Asynchronous operation</param>
        private void OnSendCompleted(IAsyncResult ar)
        {
            try
            {
                _socket.EndSendTo(ar);
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPClient.OnSendCompleted()", e));
                }
            }
        }

        /// <summary>
        /// Datagram received callback
        /// </summary>
        /// <param name="ar">Result of the Asynchronous operation</param>
        private void OnReceiveCompleted(IAsyncResult ar)
        {
            try
            {
                if (_socket != null)
                {
                    int numBytes = _socket.EndReceiveFrom(ar, ref _remoteEndPoint);
                    RemoteEndPoint = _remoteEndPoint;

                    // The resized array is handed to the handler, and a new buffer is made for the
                    // next receive so the handler's copy is never overwritten.
                    Array.Resize(ref _receiveBuffer, numBytes);
                    if (DataReceived != null)
                    {
                        DataReceived(this, _receiveBuffer, numBytes);
                    }
                    _receiveBuffer = new byte[_receiveBufferCapacity];
                    // Receiving stays armed only by re-issuing here; any exception above stops
                    // further receives on this client.
                    if (_socket != null && _receiveBuffer != null && _remoteEndPoint!=null)
                    {
                        _socket.BeginReceiveFrom(_receiveBuffer, 0, _receiveBufferCapacity, SocketFlags.None, ref _remoteEndPoint, new AsyncCallback(OnReceiveCompleted), null);
                    }
                }
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPClient.OnReceiveCompleted()", e));
                }
            }
        }
    }
}
