/*
 * Runs a UDP server. Start binds a datagram socket and launches a background thread that receives
 * datagrams and routes each one to a client object for its sender, kept in a dictionary keyed by
 * the sender's endpoint. The first datagram from a new sender creates that client through
 * TransportFactory and announces it with OnNewConnectionCreated. It also hooks a deletion callback
 * that later removes the client from the dictionary. Stop sets the exit flag, waits for the
 * thread, closes the socket and clears the dictionary.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;


namespace TransportLibrary
{
    /// <summary>
    /// A generic UDP server which can accept incoming requests from UDP clients and returns a response back to them.
    /// </summary>
    public class UdpServer : TransportLayerServerBase
    {
        // -------------------------------- Private Members ---------------------------------------

        private Socket _socket;                         // This is the listening Socket
        private Thread _udpServerConnectionThread;      // The listening Thread
        private IPEndPoint _hostEndPoint;
        /// <summary>
        /// Milliseconds that ReceiveFrom waits before throwing a TimedOut SocketException, which
        /// sets how often the loop rechecks the exit flag; 0 or -1 means wait indefinitely.
        /// </summary>
        private readonly int _receiveTimeOut;
        private readonly int _hostPortNumber;
        private readonly string _hostIpAddress = string.Empty;
        /// <summary>
        /// Starts as ConnectedState so the receive loop runs once the thread starts; only Stop
        /// changes it, to ExitState.
        /// </summary>
        private ConnectionState _serverConnectionState = ConnectionState.ConnectedState;
        private readonly object _lockObject = new object();
        /// <summary>
        /// One client object per sender address and port, since IPEndPoint equality compares both;
        /// the same host sending from two ports gets two entries.
        /// </summary>
        private Dictionary<EndPoint, TransportLayerClientBase> _clientObjectsDictionary = new Dictionary<EndPoint, TransportLayerClientBase>();
        // ----------------------------------- Constructor ----------------------------------------

        public UdpServer(string hostIpAddress, int hostPortNumber, int receiveTimeOut)
        {
            _hostIpAddress = hostIpAddress;
            _hostPortNumber = hostPortNumber;
            _receiveTimeOut = receiveTimeOut;
        }

        // ------------------------------------ Public Methods -------------------------------------

        /// <summary>
        /// Starts a thread which is listen for incoming client requests.
        /// </summary>
        public override void Start(bool aStartThread = true)
        {
            try
            {
                // IPAddress.Parse throws on a malformed address and Bind throws if the port is
                // already bound; both land in the catch below and are rethrown wrapped.
                _hostEndPoint = new IPEndPoint(IPAddress.Parse(_hostIpAddress), _hostPortNumber);
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _socket.Bind(_hostEndPoint);
                // Set before the thread starts, so even the first ReceiveFrom is time-limited.
                _socket.ReceiveTimeout = _receiveTimeOut;

                _udpServerConnectionThread = new Thread(HandleClientConnection)
                {
                    Name = "UDP Server Thread"
                };
                _udpServerConnectionThread.Start();
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException(string.Format("Unknown exception when trying to start UDP server"), exception);
            }
        }

        /// <summary>
        /// Starts the UDP server
        /// </summary>
        public override void Start()
        {
            try
            {
                bool startThread = true;
                // A failure here is already a TransportLibraryException from the overload, and it
                // gets wrapped a second time.
                Start(startThread);
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException("Unable to start the TCP client", exception);
            }
        }

        /// <summary>
        /// Stops the server and closes the listening socket.
        /// </summary>
        public override void Stop()
        {
            try
            {
                if (_socket != null)
                {
                    try
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                    }
                    catch (SocketException)
                    {
                        // An unconnected datagram socket cannot be shut down; Close still follows.
                    }
                }

                // The receive loop reads this flag without the lock at the top of each iteration.
                lock (_lockObject)
                {
                    _serverConnectionState = ConnectionState.ExitState;
                }

                if (_udpServerConnectionThread != null)
                {
                    // Blocks until the loop sees ExitState, which can only happen after the
                    // pending ReceiveFrom returns, usually by timing out; with receiveTimeOut 500,
                    // Stop can wait about half a second.
                    _udpServerConnectionThread.Join();
                    _udpServerConnectionThread = null;
                }

                if (_socket != null)
                {
                    // Closed only after the thread has finished, so a normal stop never leaves the
                    // loop calling ReceiveFrom on a closed socket.
                    _socket.Close();
                    _socket = null;
                }

                Dispose();
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException(string.Format("Unknown exception when trying to shutdown the UDP server"), exception);
            }
        }

        /// <summary>
        /// Only drops references to the client objects; it does not dispose the clients themselves.
        /// </summary>
        public override void Dispose()
        {
            if (_clientObjectsDictionary != null && _clientObjectsDictionary.Count > 0)
            {
                _clientObjectsDictionary.Clear();
            }

            _clientObjectsDictionary = null;
            base.Dispose();
        }

        /// <summary>
        /// Handles discarding a connection object created for UDP client
        /// </summary>
        /// <param name="connectionObject"></param>
        public override void DiscardConnectionObject(TransportLayerClientBase connectionObject)
        {
            try
            {
                // A client that is not in the dictionary is ignored; a null argument throws inside
                // the try and is reported through OnError instead of propagating.
                if (_clientObjectsDictionary.ContainsKey(connectionObject.RemoteEndPoint))
                {
                    _clientObjectsDictionary.Remove(connectionObject.RemoteEndPoint);
                }
            }
            catch (Exception exception)
            {
                OnError(exception);
            }
        }

        /// <summary>
        /// This is the receiving thread where the udp server waits for the udp client connection
        /// </summary>
        private void HandleClientConnection()
        {
            // One buffer is reused for every datagram, and indicationSize tells consumers how many
            // bytes are valid. The next receive overwrites it, so anything kept longer needs its
            // own copy.
            var receiveBufferSize = 8192;
            byte[] receiveBuffer = new byte[receiveBufferSize];
            // ReceiveFrom fills this with each datagram's sender; the IPAddress.Any value only
            // fixes the address family.
            EndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);

            try
            {
                while (_serverConnectionState != ConnectionState.ExitState)
                {
                    try
                    {
                        var indicationSize = _socket.ReceiveFrom(receiveBuffer, ref remoteEndPoint);

                        // Zero-length datagrams are skipped and never create a client.
                        if (indicationSize > 0)
                        {
                            if (_clientObjectsDictionary.ContainsKey(remoteEndPoint) == false)
                            {
                                IPEndPoint ipeSender = (IPEndPoint)remoteEndPoint;
                                IPAddress receivedIpAddress = ipeSender.Address;
                                int receivedPortNumber = ipeSender.Port;

                                // The new client is built from the server's own endpoint plus the
                                // sender's address and port.
                                TransportLayerClientBase _udpClient = TransportFactory.GetUdpClientTransportObject(_hostIpAddress, _hostPortNumber, receivedIpAddress.ToString(), receivedPortNumber, true, 1000, ConnectionType.UdpClient);
                                // Lets the client remove itself from the dictionary through
                                // DiscardConnectionObject when it is deleted.
                                _udpClient.ConnectionObjectDeletedCallbackEvent += new TransportLayerClientBase.ConnectionObjectDeleted(ClientDeletedCallbackEvent);
                                _udpClient.RemoteEndPoint = remoteEndPoint;
                                _clientObjectsDictionary.Add(remoteEndPoint, _udpClient);
                                // This first datagram is announced here and then also handed to
                                // ProcessClientData below, so a new client receives it through
                                // both paths.
                                OnNewConnectionCreated(_udpClient, remoteEndPoint, receiveBuffer, indicationSize);
                            }

                            TransportLayerClientBase _udpClientLocalObject = null;
                            if (_clientObjectsDictionary.TryGetValue(remoteEndPoint, out _udpClientLocalObject))
                            {
                                _udpClientLocalObject.ProcessClientData(receiveBuffer, indicationSize, remoteEndPoint);
                            }
                        }
                    }
                    catch (SocketException exception)
                    {
                        // A timeout only means nothing arrived; continuing returns to the loop
                        // condition, so a pending Stop is noticed.
                        if (exception.SocketErrorCode == SocketError.TimedOut)
                        {
                            continue;
                        }

                        // Other socket errors are reported, and the loop keeps receiving.
                        OnError(exception);
                    }
                    catch (Exception exception)
                    {
                        OnError(exception);
                    }
                }
            }
            catch (Exception exception)
            {
                // Reached only for failures outside the per-receive try; after reporting, the
                // thread ends.
                OnError(exception);
            }
        }

        private void ClientDeletedCallbackEvent(object sender)
        {
            // A sender that is not a TransportLayerClientBase becomes null here, and
            // DiscardConnectionObject reports that through OnError.
            DiscardConnectionObject(sender as TransportLayerClientBase);
        }

    }
}
