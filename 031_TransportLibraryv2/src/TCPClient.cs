using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace TransportLibrary.v2
{
    /// <summary>
    /// TCP connection. Created by the user for a server address, it connects in the background
    /// and, until Disconnect is called, tries again every connectionTimeout ms after a failed
    /// attempt or a lost connection. Created by TCPServer for an accepted socket, it is connected
    /// from the start and never reconnects; its data and errors go to its own DataReceived and
    /// ErrorOccured when set, otherwise to the server's.
    /// </summary>
    public sealed class TCPClient : ClientConnection
    {
        private readonly IPEndPoint _serverEndPoint;
        private readonly int _connectionTimeout = 2000;
        private readonly int _receiveBufferCapacity = 1024;
        /// <summary>
        /// The server that accepted this connection; null for instances created by the user.
        /// </summary>
        private readonly TCPServer _server;
        /// <summary>
        /// Guards the socket, the flags and the generation, which are changed by the caller and
        /// by the socket callbacks.
        /// </summary>
        private readonly object _lock = new object();
        private readonly object _sendLock = new object();
        private Socket _socket;
        private bool _connecting;
        private bool _shutdownInitiated;
        /// <summary>
        /// Bumped by every Connect and Disconnect; callbacks of an attempt started under an older
        /// value are dropped, so a Disconnect followed by Connect cannot be undone by a late one.
        /// </summary>
        private int _generation;
        private CancellationTokenSource _retryTokenSource;

        /// <summary>
        /// The bytes of the last receive, exactly as many as arrived; null until data arrives.
        /// </summary>
        public byte[] ReceivedData { get; private set; }

        /// <summary>
        /// TCP client connection to a server
        /// </summary>
        /// <param name="serverIpAddress">IP address of the server</param>
        /// <param name="serverPort">Port on which the server listens</param>
        /// <param name="connectionTimeout">Milliseconds between connection attempts</param>
        /// <param name="receiveBufferCapacity">Most bytes handed over by one DataReceived</param>
        public TCPClient(string serverIpAddress, int serverPort, int connectionTimeout = 2000, int receiveBufferCapacity = 1024)
        {
            try
            {
                _serverEndPoint = new IPEndPoint(IPAddress.Parse(serverIpAddress), serverPort);
                _connectionTimeout = connectionTimeout;
                _receiveBufferCapacity = receiveBufferCapacity;
                RemoteEndPoint = _serverEndPoint;
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception caught in TCPClient.TCPClient()", e);
            }
        }

        /// <summary>
        /// Connection accepted by a TCPServer on the given socket
        /// </summary>
        internal TCPClient(TCPServer server, Socket socket, int receiveBufferCapacity)
        {
            _server = server;
            _socket = socket;
            _receiveBufferCapacity = receiveBufferCapacity;
            RemoteEndPoint = socket.RemoteEndPoint;
            ConnectionStatus = ConnectionState.Connected;
        }

        /// <summary>
        /// Starts connecting in the background and returns true; ConnectionStatusChanged reports
        /// Connected once the connection is up. A call while connected or connecting does
        /// nothing. Accepted connections are already connected and return false.
        /// </summary>
        public override bool Connect()
        {
            var retVal = false;
            try
            {
                if (_server == null)
                {
                    int generation;
                    lock (_lock)
                    {
                        if (_connecting || _socket != null)
                        {
                            return true;
                        }
                        _shutdownInitiated = false;
                        _connecting = true;
                        generation = ++_generation;
                        _retryTokenSource = new CancellationTokenSource();
                    }
                    TryConnect(generation);
                    retVal = true;
                }
            }
            catch (Exception e)
            {
                ReportError(new TransportLibraryException("Exception caught in TCPClient.Connect()", e));
            }
            return retVal;
        }

        /// <summary>
        /// Sends the bytes on the open connection and returns how many were sent; 0 when the
        /// connection is closed or the send fails, which is reported through ErrorOccured.
        /// </summary>
        public override int SendData(byte[] dataToWrite)
        {
            int retVal = 0;
            try
            {
                Socket socket;
                lock (_lock)
                {
                    socket = _socket;
                }
                if (socket != null)
                {
                    lock (_sendLock)
                    {
                        retVal = socket.Send(dataToWrite);
                    }
                }
                else
                {
                    ReportError(new TransportLibraryException("Failed to send data as TCP connection is closed."));
                }
            }
            catch (Exception e)
            {
                ReportError(new TransportLibraryException("Exception caught in TCPClient.SendData()", e));
            }
            return retVal;
        }

        /// <summary>
        /// Closes the connection and stops any further connection attempts. ConnectionStatusChanged
        /// reports Disconnected when a connection was open.
        /// </summary>
        public override bool Disconnect()
        {
            var retVal = false;
            try
            {
                Socket socket;
                lock (_lock)
                {
                    _shutdownInitiated = true;
                    _connecting = false;
                    _generation++;
                    if (_retryTokenSource != null)
                    {
                        _retryTokenSource.Cancel();
                    }
                    socket = _socket;
                    _socket = null;
                    if (socket != null)
                    {
                        ConnectionStatus = ConnectionState.Disconnected;
                    }
                }
                if (socket != null)
                {
                    CloseSocket(socket);
                    if (_server != null)
                    {
                        _server.ClientClosed(this);
                    }
                    RaiseConnectionStatusChanged(ConnectionState.Disconnected);
                }
                retVal = true;
            }
            catch (Exception e)
            {
                ReportError(new TransportLibraryException("Exception caught in TCPClient.Disconnect()", e));
            }
            return retVal;
        }

        /// <summary>
        /// Starts receiving on an accepted connection; called by TCPServer before ClientCreated.
        /// </summary>
        internal void StartReceiving()
        {
            Socket socket;
            lock (_lock)
            {
                socket = _socket;
            }
            if (socket != null)
            {
                BeginReceive(socket);
            }
        }

        private void TryConnect(int generation)
        {
            Socket socket = null;
            try
            {
                lock (_lock)
                {
                    if (generation != _generation || _shutdownInitiated)
                    {
                        return;
                    }
                }
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.NoDelay = true;
                socket.BeginConnect(_serverEndPoint, OnConnectCompleted, Tuple.Create(socket, generation));
            }
            catch (Exception e)
            {
                if (socket != null)
                {
                    socket.Close();
                }
                ReportError(new TransportLibraryException("Exception caught in TCPClient.TryConnect()", e));
                ScheduleReconnect(generation);
            }
        }

        private void OnConnectCompleted(IAsyncResult ar)
        {
            var attempt = (Tuple<Socket, int>)ar.AsyncState;
            Socket socket = attempt.Item1;
            try
            {
                socket.EndConnect(ar);
            }
            catch (Exception e)
            {
                socket.Close();
                if (IsCurrent(attempt.Item2))
                {
                    ReportError(new TransportLibraryException("Exception caught in TCPClient.OnConnectCompleted()", e));
                    ScheduleReconnect(attempt.Item2);
                }
                return;
            }

            bool current;
            lock (_lock)
            {
                current = attempt.Item2 == _generation && !_shutdownInitiated;
                if (current)
                {
                    _socket = socket;
                    _connecting = false;
                    ConnectionStatus = ConnectionState.Connected;
                }
            }
            if (!current)
            {
                // Disconnect was called while this attempt was under way.
                socket.Close();
                return;
            }
            RaiseConnectionStatusChanged(ConnectionState.Connected);
            BeginReceive(socket);
        }

        private void BeginReceive(Socket socket)
        {
            var buffer = new byte[_receiveBufferCapacity];
            try
            {
                socket.BeginReceive(buffer, 0, buffer.Length, SocketFlags.None, OnReceiveCompleted, Tuple.Create(socket, buffer));
            }
            catch (Exception e)
            {
                ConnectionLost(socket, e);
            }
        }

        /// <summary>
        /// Hands the received bytes to the handler and only then receives again, so the handler
        /// sees the stream in order and is never run twice at once.
        /// </summary>
        private void OnReceiveCompleted(IAsyncResult ar)
        {
            var state = (Tuple<Socket, byte[]>)ar.AsyncState;
            int numBytes;
            try
            {
                numBytes = state.Item1.EndReceive(ar);
            }
            catch (Exception e)
            {
                ConnectionLost(state.Item1, e);
                return;
            }
            // Zero bytes means the remote end closed the connection.
            if (numBytes <= 0)
            {
                ConnectionLost(state.Item1, null);
                return;
            }

            // Each receive has its own buffer, so the resized array belongs to the handler.
            byte[] data = state.Item2;
            Array.Resize(ref data, numBytes);
            ReceivedData = data;
            try
            {
                var handler = DataReceived ?? (_server != null ? _server.DataReceived : null);
                if (handler != null)
                {
                    handler(this, data, numBytes);
                }
            }
            catch (Exception e)
            {
                ReportError(new TransportLibraryException("Exception caught in TCPClient.OnReceiveCompleted()", e));
            }
            BeginReceive(state.Item1);
        }

        /// <summary>
        /// Closes a socket whose connection ended. Unless Disconnect already closed it, this
        /// reports the error if any and Disconnected, then a user-created instance reconnects.
        /// </summary>
        private void ConnectionLost(Socket socket, Exception exception)
        {
            bool wasCurrent;
            int generation;
            lock (_lock)
            {
                wasCurrent = ReferenceEquals(socket, _socket);
                generation = _generation;
                if (wasCurrent)
                {
                    _socket = null;
                    _connecting = _server == null;
                    ConnectionStatus = ConnectionState.Disconnected;
                }
            }
            CloseSocket(socket);
            if (!wasCurrent)
            {
                return;
            }
            if (exception != null)
            {
                ReportError(new TransportLibraryException("Exception caught in TCPClient.OnReceiveCompleted()", exception));
            }
            if (_server != null)
            {
                _server.ClientClosed(this);
            }
            RaiseConnectionStatusChanged(ConnectionState.Disconnected);
            if (_server == null)
            {
                ScheduleReconnect(generation);
            }
        }

        private void ScheduleReconnect(int generation)
        {
            CancellationToken token;
            lock (_lock)
            {
                if (generation != _generation || _shutdownInitiated)
                {
                    return;
                }
                token = _retryTokenSource.Token;
            }
            Task.Delay(_connectionTimeout, token).ContinueWith(t => TryConnect(generation), token);
        }

        private bool IsCurrent(int generation)
        {
            lock (_lock)
            {
                return generation == _generation && !_shutdownInitiated;
            }
        }

        private static void CloseSocket(Socket socket)
        {
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
                // The connection may already be gone; the socket is closed below either way.
            }
            socket.Close();
        }

        private void RaiseConnectionStatusChanged(ConnectionState state)
        {
            try
            {
                var handler = ConnectionStatusChanged;
                if (handler != null)
                {
                    handler(this, state);
                }
            }
            catch (Exception e)
            {
                ReportError(new TransportLibraryException("Exception caught in TCPClient.RaiseConnectionStatusChanged()", e));
            }
        }

        private void ReportError(TransportLibraryException exception)
        {
            var handler = ErrorOccured ?? (_server != null ? _server.ErrorOccured : null);
            if (handler != null)
            {
                handler(this, exception);
            }
        }
    }
}
