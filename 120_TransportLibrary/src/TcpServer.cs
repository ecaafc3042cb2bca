/*
 * Accepts TCP connections on a local address and port on a background thread and announces each
 * one. Every accepted socket is wrapped in a client transport object from TransportFactory and
 * announced through the server's new-connection event. It is also recorded in a dictionary keyed
 * by the client's remote endpoint. Start only launches the accept thread. Stop sets the exit
 * state, closes the listening socket so the pending Accept fails, joins the thread and disposes. A
 * client object's deleted event routes back to DiscardConnectionObject, which removes that
 * client's dictionary entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Globalization;

namespace TransportLibrary
{
    public class TcpServer : TransportLayerServerBase
    {
        // Keep track of clients infos and their sockets, indexed on the clients endpoints
        internal class ClientConnectionObject
        {
            /// <summary>
            /// IpAddress and PortNumber hold text forms of the client's address and port, the port
            /// formatted with the invariant culture.
            /// </summary>
            public string IpAddress { set; get; }
            public string PortNumber { set; get; }
            public Socket Socket { set; get; }
            /// <summary>
            /// The accept loop always sets ClientThread to null; the accepted socket is handed to
            /// the object in ConnectionObject instead.
            /// </summary>
            public Thread ClientThread { set; get; }
            public TransportLayerClientBase ConnectionObject { set; get; }
        }

        #region Global Variables

        /// <summary>
        /// Created on the accept thread rather than in the constructor, so it stays null until that
        /// thread has run; Stop checks for null before closing it.
        /// </summary>
        private Socket _listeningSocket;
        private readonly int _localPort;
        private Thread _tcpLocalConnectionThread;
        private IPEndPoint _localIpEndPoint;
        /// <summary>
        /// Passed to Socket.Listen as the backlog, which is the queue of pending connections not
        /// yet accepted; it does not limit how many clients are accepted over time.
        /// </summary>
        private const int MaxClientConnections = 10;
        private readonly string _localIpAddress = string.Empty;
        /// <summary>
        /// Starts as ConnectedState so the accept loop runs as soon as its thread starts; Stop sets
        /// ExitState under _lockObject to end the loop.
        /// </summary>
        private ConnectionState _serverConnectionState = ConnectionState.ConnectedState;
        private readonly object _lockObject = new object();
        private DeviceStatus _deviceStatus = DeviceStatus.IsNotConnected;
        /// <summary>
        /// Keys are the RemoteEndPoint objects of accepted sockets; IPEndPoint equality compares
        /// address and port, so a different instance with the same values finds the same entry.
        /// </summary>
        private Dictionary<EndPoint, ClientConnectionObject> _clientObjectsDictionary = new Dictionary<EndPoint, ClientConnectionObject>();

        #endregion

        #region Constructor
        
        /// <summary>
        /// Only stores the values. The address is parsed on the accept thread, so a malformed
        /// address is reported through OnError rather than thrown from here or from Start.
        /// </summary>
        public TcpServer(string localIpAddress, int localPort)
        {
            _localIpAddress = localIpAddress;
            _localPort = localPort;
        }
        
        #endregion

        #region Overridable Methods

        /// <summary>
        /// Returns as soon as the accept thread is started; bind and listen failures happen later
        /// on that thread and reach callers only through OnError.
        /// </summary>
        public override void Start(bool aStartThread = true)
        {
            try
            {
                _tcpLocalConnectionThread = new Thread(ListenForClients) { Name = "TCP Server Thread" };
                _tcpLocalConnectionThread.Start();
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException(exception.Message, exception);
            }
        }

        /// <summary>
        /// A failure inside Start(true) is already a TransportLibraryException, so here it is
        /// wrapped a second time under a fixed message.
        /// </summary>
        public override void Start()
        {
            try
            {
                Start(true);
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException("Unable to start the TCP client", exception);
            }
        }

        public override void Stop()
        {
            try
            {
                lock (_lockObject)
                {
                    _serverConnectionState = ConnectionState.ExitState;
                }
                // then close sockets
                if (_listeningSocket != null)
                {
                    // Done after setting ExitState so a blocked Accept is pushed to fail; the
                    // loop then rechecks the state and ends.
                    _listeningSocket.Close();
                }

                if (_tcpLocalConnectionThread != null)
                {
                    // Join can only return once Accept fails or returns, so the close above
                    // must come first.
                    _tcpLocalConnectionThread.Join();
                    _tcpLocalConnectionThread = null;
                }

                if (_listeningSocket != null)
                { _listeningSocket.Close(); }

                // Dispose clears and nulls the client dictionary and removes new-connection
                // subscribers. A client object that raises its deleted event after this reaches
                // DiscardConnectionObject with a null dictionary, and that exception is reported
                // through OnError.
                Dispose();
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException("Unknown exception when trying to shutdown the TCP server", exception);
            }
        }

        /// <summary>
        /// Only drops the server's references to clients; nothing in this method stops the client
        /// objects or closes their sockets.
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
        /// Looks the client up by the RemoteEndPoint set on it at accept time; an unknown endpoint
        /// is a no-op, and a null argument raises an exception that goes to OnError.
        /// </summary>
        public override void DiscardConnectionObject(TransportLayerClientBase connectionObject)
        {
            try
            {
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

        #endregion

        #region Private Methods

        private void ListenForClients()
        {
            try
            {
                // Establish the local endpoint for the socket
                _localIpEndPoint = new IPEndPoint(IPAddress.Parse(_localIpAddress), _localPort);
                // Setup the Listening Socket based on the socket type and protocol
                _listeningSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // Bind the Server to the Client's socket
                _listeningSocket.Bind(_localIpEndPoint);
                // Debug.Print calls are compiled only into builds that define DEBUG.
                Debug.Print("Tcp Server Bind Complete");
                // Listen for a connection
                _listeningSocket.Listen(MaxClientConnections);
                Debug.Print("Tcp Server Listen Complete");

                // Each pass accepts one client. After Stop closes the socket, Accept throws, the
                // inner catch reports it through OnError once, and the loop then sees ExitState
                // and ends.
                while (_serverConnectionState != ConnectionState.ExitState)
                {
                    try
                    {
                        // Accept the connection
                        Socket socket = _listeningSocket.Accept();

                        // Get the IP Address and Port Number of the connected client
                        IPAddress ipAddress = ((IPEndPoint)socket.RemoteEndPoint).Address;
                        // The casts hold because the listening socket is an InterNetwork stream
                        // socket, so every accepted socket has an IPEndPoint as its remote end.
                        int portNumber = ((IPEndPoint)socket.RemoteEndPoint).Port;

                        // Create a new client connection object using the transport factory
                        // To remain consistent we will always have the same type of client connection
                        // object for tcp-server connections - TcpConnection
                        TransportLayerClientBase transportLayerClientBase = TransportFactory.GetTcpClientTransportObject(socket);
                        // The client object's deleted event is wired to this server so that
                        // stopping that client removes its dictionary entry.
                        transportLayerClientBase.ConnectionObjectDeletedCallbackEvent += ConnectionObjectDeletedCallbackEvent;
                        // Stored on the client object because DiscardConnectionObject later uses
                        // this value as the dictionary key.
                        transportLayerClientBase.RemoteEndPoint = socket.RemoteEndPoint;
                        // Handlers run on the accept thread, and no further client is accepted
                        // until they return; no data has been read yet, so null and 0 are passed.
                        OnNewConnectionCreated(transportLayerClientBase, socket.RemoteEndPoint, null, 0);

                        string connectionKey = ipAddress + ":" + portNumber.ToString(CultureInfo.InvariantCulture);

                        ClientConnectionObject clientConnectionObject = new ClientConnectionObject
                        {
                            IpAddress = ipAddress.ToString(),
                            PortNumber = portNumber.ToString(CultureInfo.InvariantCulture),
                            Socket = socket,
                            ClientThread = null,
                            ConnectionObject = transportLayerClientBase
                        };

                        // If the endpoint is already present, the older entry is kept and the new
                        // object is not recorded, although it has already been announced above.
                        if (!_clientObjectsDictionary.ContainsKey(socket.RemoteEndPoint))
                        {
                            // Add to our data structure
                            _clientObjectsDictionary.Add(socket.RemoteEndPoint, clientConnectionObject);
                        }
                    }
                    catch (Exception exception)
                    {
                        // A failure for one connection is reported and the loop goes on accepting.
                        Debug.Print("ListenForClients Connection Exception: " + exception.Message);
                        OnError(exception);
                    }
                }
            }
            catch (Exception exception)
            {
                // Reached when parsing, binding or listening fails; the thread then ends without
                // accepting anything, while Start has long since returned.
                Debug.Print("ListenForClients Exception: " + exception.Message);
                OnError(exception);
            }
        }
        
        #endregion

        /// <summary>
        /// The sender is cast with as, so a sender of another type arrives at
        /// DiscardConnectionObject as null.
        /// </summary>
        private void ConnectionObjectDeletedCallbackEvent(object sender)
        {
            DiscardConnectionObject(sender as TransportLayerClientBase);
        }
    }

}
