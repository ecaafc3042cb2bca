using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;

namespace TransportLibrary.v2
{
    /// <summary>
    /// TCP server. Each accepted connection becomes a TCPClient that starts receiving at once and
    /// is then handed out through ClientCreated; its data arrives through the server's
    /// DataReceived unless the client's own DataReceived is set.
    /// </summary>
    internal sealed class TCPServer : Server
    {
        /// <summary>
        /// Backlog of pending connections passed to Listen; it does not limit how many clients are
        /// accepted overall.
        /// </summary>
        private const int MaxPendingConnections = 10;
        private readonly IPAddress _localIPaddress;
        private readonly int _localPort;
        private readonly int _receiveBufferCapacity;
        private Socket _listeningSocket;
        /// <summary>
        /// The open accepted connections, closed by Stop. A connection leaves the table when it
        /// closes.
        /// </summary>
        private readonly ConcurrentDictionary<TCPClient, byte> _clients = new ConcurrentDictionary<TCPClient, byte>();

        /// <summary>
        /// TCPServer to act as host
        /// </summary>
        /// <param name="localIpAddress">Local IP Address where the server should listen</param>
        /// <param name="localPort">Local Port where the server should listen</param>
        /// <param name="receiveBufferCapacity">Receive buffer size of each accepted connection</param>
        public TCPServer(string localIpAddress, int localPort, int receiveBufferCapacity = 1024)
        {
            try
            {
                _localIPaddress = IPAddress.Parse(localIpAddress);
                _localPort = localPort;
                _receiveBufferCapacity = receiveBufferCapacity;
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception caught in TCPServer.TCPServer()", e);
            }
        }

        /// <summary>
        /// Binds, listens and starts accepting connections
        /// </summary>
        public override bool Start()
        {
            bool success = false;
            try
            {
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Bind(new IPEndPoint(_localIPaddress, _localPort));
                socket.Listen(MaxPendingConnections);
                _listeningSocket = socket;
                socket.BeginAccept(OnClientAccepted, socket);
                success = true;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in TCPServer.Start()", e));
                }
            }
            return success;
        }

        /// <summary>
        /// Stops listening and closes every accepted connection still open
        /// </summary>
        public override bool Stop()
        {
            bool success = false;
            try
            {
                if (_listeningSocket != null)
                {
                    _listeningSocket.Close();
                    _listeningSocket = null;
                }
                foreach (var client in _clients.Keys)
                {
                    client.Disconnect();
                }
                _clients.Clear();
                success = true;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in TCPServer.Stop()", e));
                }
            }
            return success;
        }

        internal void ClientClosed(TCPClient client)
        {
            byte unused;
            _clients.TryRemove(client, out unused);
        }

        /// <summary>
        /// Accepts one connection and arms the next accept before ClientCreated runs, so a slow
        /// handler does not hold up other connections.
        /// </summary>
        private void OnClientAccepted(IAsyncResult ar)
        {
            var listeningSocket = (Socket)ar.AsyncState;
            Socket socket = null;
            try
            {
                socket = listeningSocket.EndAccept(ar);
            }
            catch (ObjectDisposedException)
            {
                // Stop closed the listening socket.
                return;
            }
            catch (Exception e)
            {
                // A failed accept (e.g. a connection reset before it was accepted) only loses
                // that connection; accepting goes on below.
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in TCPServer.OnClientAccepted()", e));
                }
            }
            try
            {
                listeningSocket.BeginAccept(OnClientAccepted, listeningSocket);
            }
            catch (ObjectDisposedException)
            {
                // Stop closed the listening socket in the meantime.
            }
            if (socket == null)
            {
                return;
            }
            try
            {
                var client = new TCPClient(this, socket, _receiveBufferCapacity);
                _clients[client] = 0;
                // Receiving starts before ClientCreated, so a handler may wait there for the
                // first bytes (ReceivedData).
                client.StartReceiving();
                if (ClientCreated != null)
                {
                    ClientCreated(client);
                }
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in TCPServer.OnClientAccepted()", e));
                }
            }
        }
    }
}
