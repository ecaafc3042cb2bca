/*
 * Sends to and receives from one IPv4 multicast group on two sockets. The thread that Start
 * launches builds a send socket, joins it to the group and connects it to group:port. Once that
 * works, it starts a receive thread. The receive thread binds a second socket to the port on any
 * address, joins the group and raises the data event for each datagram. Both loops run until Stop
 * sets ExitState. Stop shuts down the send socket, closes the receive socket to unblock Receive,
 * joins both threads and closes the sockets. SendData returns -1 until the send socket exists.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TransportLibrary
{
    public class UdpMulticast : TransportLayerClientBase
    {
        #region Global variables

        /// <summary>
        /// Written on the setup thread and read by SendData on the caller's thread; it stays null
        /// until every socket option and the Connect have succeeded.
        /// </summary>
        private Socket _sendSocket;
        private Socket _receiveSocket;
        private Thread _sendThread;
        private Thread _receiveThread;
        /// <summary>
        /// The group address and port the send socket is connected to.
        /// </summary>
        private IPEndPoint _endPoint;
        private readonly int _port;
        private readonly object _lockObject = new object();
        private readonly string _ipAddress = string.Empty;
        /// <summary>
        /// Starts as ConnectedState so both loops run as soon as their threads start; Stop is the
        /// only place that sets ExitState.
        /// </summary>
        private ConnectionState _connectionState = ConnectionState.ConnectedState;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the values. A malformed address throws on the setup thread, goes to OnError,
        /// and is tried again on the next pass, so it is reported repeatedly until Stop.
        /// </summary>
        public UdpMulticast(string ipAddress, int port)
        {
            _ipAddress = ipAddress;
            _port = port;
        }

        #endregion

        #region Overridable Methods

        /// <summary>
        /// Starts only the setup thread; the receive thread is started later by that thread once
        /// the send socket is ready.
        /// </summary>
        public override void Start(bool aStartThread = true)
        {
            // Start the Sending Thread
            try
            {
                // Start listening thread
                // this thread handles all the communication over the Ethernet connection
                _sendThread = new Thread(ConnectionThread) { Name = "UDP Multicast Sending Thread" };
                _sendThread.Start();
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Errors from Start(true) are wrapped a second time under a fixed message.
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
                if (_sendSocket != null)
                {
                    // The send socket is connected, so Shutdown is valid on it.
                    _sendSocket.Shutdown(SocketShutdown.Both);
                }

                if (_receiveSocket != null)
                {
                    // The receive socket is not connected, so closing it is what unblocks Receive.
                    _receiveSocket.Close();
                }

                lock (_lockObject)
                {
                    // Set after the receive socket is closed; until then the receive loop may run
                    // again on the closed socket and report the resulting exception through
                    // OnError.
                    _connectionState = ConnectionState.ExitState;
                }

                // block until data is sent
                if (_receiveThread != null)
                {
                    // The receive thread is joined before the setup thread because the setup
                    // thread created it.
                    _receiveThread.Join();
                    _receiveThread = null;
                }

                if (_sendThread != null)
                {
                    _sendThread.Join();
                    _sendThread = null;
                }

                if (_sendSocket != null)
                { _sendSocket.Close(); }

                if (_receiveSocket != null)
                { _receiveSocket.Close(); }
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Sends through the connected send socket, so every datagram goes to the group address and
        /// port.
        /// </summary>
        public override int SendData(byte[] dataToWrite)
        {
            if (dataToWrite == null || dataToWrite.Length == 0)
            { throw new ArgumentException("Data to send is empty"); }

            try
            {
                if (_sendSocket != null)
                {
                    if (dataToWrite.Length != 0)
                    {
                        return _sendSocket.Send(dataToWrite, dataToWrite.Length, SocketFlags.None);
                    }
                    throw new TransportLibraryException("Data to write cannot be empty.");
                }
                
                // Returned when setup has not finished; a SendData call right after Start usually
                // sends nothing and returns -1.
                return -1;
            }
            catch (Exception exception)
            {
                // Any exception is wrapped here, including the one raised when sending after Stop
                // has closed the socket.
                throw new TransportLibraryException("Unable to send data from this udp multicast client", exception);
            }
        }

        public override byte[] RecvData(int aLength)
        {
            throw new NotSupportedException();
        }

        public override byte[] RecvData(int aLength, string remoteIpAddress, int remotePortNumber)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The destination is fixed by Connect to the group, so an explicit address is not
        /// supported.
        /// </summary>
        public override int SendData(byte[] dataToWrite, string remoteIpAddress, int remotePortNumber)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Repeats setup until the send socket exists, then keeps looping until ExitState. A failed
        /// attempt closes its socket, reports through OnError and is retried on the next pass.
        /// </summary>
        private void ConnectionThread()
        {
            try
            {
                while (_connectionState != ConnectionState.ExitState)
                {
                    try
                    {

                        // Setup the Sending Socket based on the socket type and protocol
                        if (_sendSocket == null)
                        {
                            // Assigned only after every option is applied; if an option throws, the
                            // socket stays null, so setup is retried.
                            Socket sendSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                            try
                            {
                                IPAddress multicastAddress = IPAddress.Parse(_ipAddress);
                                // Bound to any local address and a free port before joining the group.
                                sendSocket.Bind(new IPEndPoint(IPAddress.Any, 0));
                                // The send socket also joins the group, using the default
                                // interface.
                                sendSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(multicastAddress));
                                // The TTL of 2 limits how many routers the multicast datagrams can
                                // cross.
                                sendSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 2);
                                _endPoint = new IPEndPoint(multicastAddress, _port);
                                // Connect fixes the default destination, so SendData can use Send
                                // without an address.
                                sendSocket.Connect(_endPoint);
                            }
                            catch
                            {
                                sendSocket.Close();
                                throw;
                            }
                            _sendSocket = sendSocket;
                            // now we start the receive thread, which will run until the class is destroyed
                            _receiveThread = new Thread(ReceiveThread) { Name = "UDP Multicast Receive Thread" };
                            // This block runs only while _sendSocket is null, so the receive
                            // thread is started once per successful setup.
                            _receiveThread.Start();
                        }
                    }
                    catch(Exception ex)
                    {
                        OnError(ex);
                    }
                }              
            }
            catch (Exception exception)
            {
                OnError(exception);
            }
        }

        private void ReceiveThread()
        {
            // The 8 * 1024 = 8192 byte buffer is reused for every datagram, so handlers must copy
            // the bytes they keep.
            byte[] receiveBytes = new byte[8 * 1024];
            try
            {
                while (_connectionState != ConnectionState.ExitState)
                {
                    try
                    {
                        // Setup the Listening Socket based on the socket type and protocol
                        if (_receiveSocket == null)
                        {
                            Socket receiveSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                            try
                            {
                                // Binds the group port on every local address; Convert.ToInt32
                                // returns the int port unchanged.
                                IPEndPoint ipEndPoint = new IPEndPoint(IPAddress.Any, Convert.ToInt32(_port));
                                receiveSocket.Bind(ipEndPoint);
                                IPAddress multicastAddress = IPAddress.Parse(_ipAddress);
                                // Joining with IPAddress.Any lets the system choose the interface
                                // the membership applies to.
                                receiveSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, new MulticastOption(multicastAddress, IPAddress.Any));
                            }
                            catch
                            {
                                receiveSocket.Close();
                                throw;
                            }
                            // Assigned only after bind and join succeed; a failed attempt leaves
                            // it null, so setup is retried on the next pass.
                            _receiveSocket = receiveSocket;
                        }
                        // No receive timeout is set, so Receive blocks until a datagram arrives or
                        // Stop closes the socket.
                        int intRx = _receiveSocket.Receive(receiveBytes);
                        if (intRx > 0)
                        {
                            // The sender is not recorded, so UDP data handlers receive a null
                            // remote endpoint.
                            FireProcessDataEvent(receiveBytes, intRx, null);
                        }
                    }
                    catch (SocketException timedOut)
                    {
                        // Socket errors, including those caused by the close in Stop, are
                        // reported, and the loop then checks the state again.
                        OnError(timedOut);
                    }
                    catch (Exception exception)
                    {
                        OnError(exception);
                    }
                }
            }
            catch (Exception exception)
            {
                OnError(exception);
            }
        }
        #endregion
    }
}
