/*
 * Sends and receives UDP datagrams for one remote peer, using a background thread to receive.
 * Datagrams go to RemoteEndPoint or to an explicit address. The thread passes on only datagrams
 * whose sender equals RemoteEndPoint. A ManualResetEvent driven by IsReceiveEnabled pauses and
 * resumes that thread. Start creates and binds the socket, marks the object connected and starts
 * the thread. Stop sets ExitState, wakes the thread, joins it, closes a socket this object created
 * and raises the deleted event. The caller and the receive thread share the connection state, the
 * socket and the device status.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TransportLibrary
{
    /// <summary>
    /// This class encapsulates the functionality of a udp connection
    /// </summary>
    public class UdpConnection : TransportLayerClientBase
    {
        #region Properties

        /// <summary>
        /// Set by the constructor and compared with each datagram's sender in the receive loop; it
        /// is also the default destination for SendData.
        /// </summary>
        public sealed override EndPoint RemoteEndPoint {
            set;
            get;
        }

        /// <summary>
        /// Pausing takes effect at the thread's next WaitOne; a ReceiveFrom already in progress
        /// still finishes, by data or by timeout, before the thread waits.
        /// </summary>
        public override bool IsReceiveEnabled
        {
            set
            {
                _isReceiveEnabled = value;

                if (_isReceiveEnabled)
                {
                    _isReceiveEnabledThreadEvent.Set();
                }
                else
                {
                    _isReceiveEnabledThreadEvent.Reset();
                }
            }
            get { return _isReceiveEnabled; }
        }

        #endregion

        #region Global variables

        private readonly IPEndPoint _hostIpEndPoint;
        private ConnectionState _connectionState = ConnectionState.UnknownState;
        private DeviceStatus _deviceStatus = DeviceStatus.IsNotConnected;
        private Thread _udpClientConnectionThread;
        private readonly object _lockObject = new object();
        private Socket _socket;
        /// <summary>
        /// True only when Start created the socket; Stop shuts down and closes the socket only in
        /// that case, so a socket passed to the ref constructor stays open.
        /// </summary>
        private bool _creator;
        private readonly int _receiveTimeOut;
        private bool _isReceiveEnabled;
        /// <summary>
        /// Starts unsignalled; the constructor's IsReceiveEnabled assignment signals it when
        /// receiving is enabled. Field initializers run before the constructor body, so the setter
        /// can rely on it.
        /// </summary>
        private ManualResetEvent _isReceiveEnabledThreadEvent = new ManualResetEvent(false);

        #endregion
 
        #region Constructors

        /// <summary>
        /// Ports must lie in 1 to 65534 to be used; otherwise IPAddress.Any with port 0 is
        /// substituted. Binding the host end to port 0 lets the system choose a free port.
        /// IPAddress.Parse throws FormatException for a non-empty but malformed address.
        /// </summary>
        public UdpConnection(string hostIpAddress, int hostPortNumber, string remoteIpAddress, int remotePortNumber, bool isReceiveEnabled, int receiveTimeOut)
		{
		    if (!string.IsNullOrEmpty(hostIpAddress) && (hostPortNumber > 0) && (hostPortNumber < 65535))
		    {
		        _hostIpEndPoint = new IPEndPoint(IPAddress.Parse(hostIpAddress), hostPortNumber);
		    }
		    else
		    {
                _hostIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            }

            if (!string.IsNullOrEmpty(remoteIpAddress) && (remotePortNumber > 0) && (remotePortNumber < 65535))
            {
                RemoteEndPoint = new IPEndPoint(IPAddress.Parse(remoteIpAddress), remotePortNumber);
            }
            else
            {
                RemoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
            }

            _receiveTimeOut = receiveTimeOut;
            IsReceiveEnabled = isReceiveEnabled;
        }

        /// <summary>
        /// Start throws for an object built this way because _socket is already set, so no receive
        /// thread runs. SendData uses the given socket, and RemoteEndPoint stays null unless a
        /// caller assigns it.
        /// </summary>
        public UdpConnection(ref Socket socket)
        {
            _socket = socket;
            _udpClientConnectionThread = null;
            _creator = false;
        }

        #endregion

        #region Public Methods

        public override void Start(bool aStartThread = true)
        {
            // Prevents a second Start from replacing a socket that is already bound and read by a
            // running thread.
            if (_socket != null || _creator)
            {
                throw new TransportLibraryException("Socket is already in use");
            }

            try
            {
                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _socket.Bind(_hostIpEndPoint);
                // Socket.ReceiveTimeout is in milliseconds: with 1000, ReceiveFrom throws a
                // TimedOut SocketException after a second without data, which the loop skips
                // silently. A value of 0 waits with no limit.
                _socket.ReceiveTimeout = _receiveTimeOut;
                // Lets SendData target a broadcast address without SocketException.
                _socket.EnableBroadcast = true;
                _creator = true;

                lock (_lockObject)
                {
                    // Set before the thread starts so that its loop condition already holds on the
                    // first check.
                    _connectionState = ConnectionState.ConnectedState;
                }

                // Start the socket connection thread - that will process
                // each message and fire event
                _udpClientConnectionThread = new Thread(ConnectionThread) { Name = "UDP Connection Thread" };
                _udpClientConnectionThread.Start();

            }
            catch (Exception exception)
            {
                // Closing the socket and clearing _creator returns the object to its unstarted
                // state, so Start can be called again.
                if (_socket != null)
                {
                    _socket.Close();
                    _socket = null;
                }
                _creator = false;
                throw new TransportLibraryException("Unable to bind start the UDP connection", exception);
            }
        }

        /// <summary>
        /// A failure in Start(true) is wrapped a second time under a fixed message.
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
                if (_creator && _socket != null)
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
                lock (_lockObject)
                {
                    // With ExitState set, the receive loop ends after its current ReceiveFrom
                    // returns or times out.
                    _connectionState = ConnectionState.ExitState;
                }

                // unblock read or write if blocked
                _isReceiveEnabledThreadEvent.Set();

                // block until data is sent
                if (_udpClientConnectionThread != null)
                {
                    // Waits for that ReceiveFrom to end, by data or after the receive timeout, so
                    // with the default 1000 this can take about a second. The socket is closed
                    // only after the join, so the thread never reads a closed socket.
                    _udpClientConnectionThread.Join();
                    _udpClientConnectionThread = null;
                }
                if (_creator && _socket != null)
                {
                    // close the socket
                    _socket.Close();
                    _socket = null;
                    _creator = false;
                }

                // The deleted event fires on every Stop, including on an object that was never
                // started; a TcpServer-style owner uses it to drop its reference.
                OnClientConnectionDeleted();
            }
            catch (Exception exception)
            {
                // Any failure here, including from Join or Close, reaches the caller wrapped in
                // TransportLibraryException.
                throw new TransportLibraryException(string.Format("Unable to cleanly stop this udp connnection"), exception);
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Received data is only delivered through the data events raised by the receive thread.
        /// </summary>
        public override byte[] RecvData(int aLength)
        {
            throw new NotSupportedException();
        }

        public override byte[] RecvData(int aLength, string remoteIpAddress, int remotePortNumber)
        {
            throw new NotSupportedException();
        }

        public override int SendData(byte[] dataToWrite)
        {
            // If RemoteEndPoint is not an IPEndPoint the as cast yields null, and SendTo then
            // fails.
            IPEndPoint remoteEndPoint = RemoteEndPoint as IPEndPoint;
            return SendData(dataToWrite, remoteEndPoint);
        }

        /// <summary>
        /// Before Start, or after Stop, _socket is null; that failure is not a SocketException, so
        /// it escapes this method unwrapped.
        /// </summary>
        private int SendData(byte[] dataToWrite, IPEndPoint remoteEndPoint)
        {
            if (dataToWrite == null || dataToWrite.Length == 0)
            { throw new TransportLibraryException("Data to send is empty"); }

            try
            {
                // SendTo sends the array as one datagram and returns the byte count, so a
                // successful call returns dataToWrite.Length.
                int datalen = _socket.SendTo(dataToWrite, remoteEndPoint);
                
                return datalen;
            }
            // Remote host forcibly no connection to endpoint
            // This is more specific to tcp connections than udp
            // so consumers of this transport library will need to
            // catch and handle this exception
            catch (SocketException)
            {
                throw new TransportLibraryException("Unable to send data from this udp client to the remote endpoint");
            }
        }

        public override int SendData(byte[] dataToWrite, string remoteIpAddress, int remotePortNumber)
        {
            // Here ports 1 to 65535 are accepted, so 65535 passes, unlike the constructor's check.
            if (string.IsNullOrEmpty(remoteIpAddress) || remotePortNumber <= 0 || remotePortNumber > 65535)
            {
                throw new ArgumentException("Invalid remoteIpAddress or invalid remote port number specified");
            }

            IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Parse(remoteIpAddress), remotePortNumber);
            return SendData(dataToWrite, remoteEndPoint);
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Stop runs first and raises the deleted event while its handlers are still attached;
        /// base.Dispose then removes them.
        /// </summary>
        public override void Dispose()
        {
            Stop();
            base.Dispose();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Separate thread for receiving data on a udp socket
        /// </summary>
        private void ConnectionThread()
        {
            // One 8 * 1024 = 8192 byte buffer is reused for every datagram. Handlers get that same
            // array with only the first numberOfBytes valid, and the next receive overwrites it,
            // so handlers must copy what they keep.
            byte[] receiveBytes = new byte[8 * 1024];
            // Passed by ref, so ReceiveFrom replaces it with each datagram's sender.
            EndPoint unknownEndPoint = new IPEndPoint(IPAddress.Any, 0);
            try
            {
                while (_connectionState != ConnectionState.ExitState)
                {
                    try
                    {
                        // if the receive flag is set
                        if (_isReceiveEnabledThreadEvent.WaitOne())
                        {
                            if (_socket != null)
                            {
                                // Blocks until a datagram arrives or ReceiveTimeout passes.
                                int dataRecv = _socket.ReceiveFrom(receiveBytes, ref unknownEndPoint);

                                if (unknownEndPoint.Equals(RemoteEndPoint) && (dataRecv > 0))
                                {
                                    // Only the first matching datagram raises the IsConnected
                                    // status event; the status is not set back while the socket
                                    // exists.
                                    if (_deviceStatus == DeviceStatus.IsNotConnected)
                                    {
                                        _deviceStatus = DeviceStatus.IsConnected;
                                        FireConnectionStatusChangedEvent(DeviceStatus.IsConnected);
                                    }
                                    FireProcessDataEvent(receiveBytes, dataRecv, unknownEndPoint);
                                }
                            }
                            else
                            {
                                lock (_lockObject)
                                {
                                    _deviceStatus = DeviceStatus.IsNotConnected;
                                }

                                FireConnectionStatusChangedEvent(DeviceStatus.IsNotConnected);                                
                            }
                        }

                    }
                    catch (SocketException se)
                    {
                        Debug.Print(string.Format("Socket Exception with message {0}", se.Message));

                        // Timeouts come roughly once per receive timeout when no data arrives, so
                        // they are skipped without raising OnError; other socket errors are
                        // reported and the loop continues.
                        if (se.SocketErrorCode == SocketError.TimedOut)
                        {
                            continue;
                        }
                        OnError(se);
                    }
                    catch (Exception exception)
                    {
                        Debug.Print(string.Format("General exception with message {0}", exception.Message));
                        OnError(exception);
                    }                                                            
                }
            }
            catch (Exception exception)
            {
                // Reached only if something escapes the inner handlers; the thread then ends.
                Debug.Print(string.Format("OUTER general exception with message {0}", exception.Message));
                OnError(exception);
            }
        }
        #endregion
    }
}
