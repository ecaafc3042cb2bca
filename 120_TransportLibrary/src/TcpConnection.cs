using System;
using System.IO;
using System.Threading;
using System.Net.Sockets;
using System.Net;

namespace TransportLibrary
{
    /// <summary>
    /// Tcp Communication object which will manage the communication with the remote endpoint using a TCP connection.
    /// </summary>
    public class TcpConnection : TransportLayerClientBase
    {
        #region Members

        /// <summary>
        /// Guards _connectionState and _deviceStatus, which are written by the caller and by the
        /// connection thread.
        /// </summary>
        readonly private object _lockObject = new object();

        //Object which helps in cancelling the wait of the connection thread between connection attempts
        readonly private AutoResetEvent _connectionTimeoutEvent = new AutoResetEvent(false);

        //Thread object for managing the connection
        private Thread _tcpConnectionThread;

        //Socket object which communicates with the matching TCP client/server on the remote end point
        private Socket _socket;

        //The connection state of the connection
        private ConnectionState _connectionState = ConnectionState.UnknownState;

        //IP address of the remote server to which the connection is established
        private string _serverIpAddress = string.Empty;

        //Port number of the remote server to which this connection object is to be established
        private int _serverPort;

        //IP End point object of the remote server
        private IPEndPoint _serverIpEndPoint;

        //Receive timeout in milliseconds for data from the remote end point
        readonly private int _receiveTimedOut;

        //Time interval in milliseconds between connection attempts 
        readonly private int _connectionTimeout;

        //Maximum number of connection retries for connecting to remote end point
        readonly private int _maxRetries;

        //Size of the data buffer to receive incoming data
        readonly private int _sizeOfReceiveBuffer;

        //Enable/Disable the receiving of data from the remote end point
        private bool _isReceiveEnabled;

        //Internal instance for managing the stop/start of the Receiving of the data from the remote end point
        private ManualResetEvent _isReceiveEnabledThreadEvent = new ManualResetEvent(false);
        
        //Device connection status
        private DeviceStatus _deviceStatus = DeviceStatus.IsNotConnected;

        #endregion

        #region Properties

        /// <summary>
        /// Socket object which communicates with the matching TCP client/server on the remote end point
        /// </summary>
        private Socket Socket
        {
            get { return _socket; }
        }


        public string ServerIpAddress
        {
            get { return _serverIpAddress; }
            set   { _serverIpAddress = value; }
        }


        public int ServerPort
        {
            get { return _serverPort; }
            set   { _serverPort = value; }
        }

        /// <summary>
        /// Setting false resets the event so the connected loop blocks before its next Receive;
        /// setting true releases it.
        /// </summary>
        public override bool  IsReceiveEnabled
        {
            get { return _isReceiveEnabled; }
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
        }

        #endregion

        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serverIpAddress">IP address of the remote server</param>
        /// <param name="serverPort">Port number of the remote server</param>
        /// <param name="receiveTimedOut">Receive timeout in milliseconds for data from the remote end point</param>
        /// <param name="maxRetry">Maximum number of connection retries for connecting this tcp connection to remote end point</param>
        /// <param name="sizeOfReceiveBuffer">Size of the data buffer to receive incoming data</param>
        /// <param name="connectionTimeout">Time interval in milliseconds between connection attempts</param>
        /// <param name="isReceiveEnabled">Enable the receive of incoming data from the remote end point</param>
        public TcpConnection(string serverIpAddress, int serverPort, int receiveTimedOut, int maxRetry, 
            int sizeOfReceiveBuffer,int connectionTimeout, bool isReceiveEnabled)
        {
            _serverIpAddress = serverIpAddress;
            _serverPort = serverPort;
            _receiveTimedOut = receiveTimedOut;
            _connectionTimeout = connectionTimeout;
            _maxRetries = maxRetry;

            // A size of zero or less falls back to an 8192-byte receive buffer.
            if (sizeOfReceiveBuffer <= 0)
                _sizeOfReceiveBuffer = 8192;
            else
                _sizeOfReceiveBuffer = sizeOfReceiveBuffer;

            IsReceiveEnabled = isReceiveEnabled;
        }

        /// <summary>
        /// Wraps an already connected socket, for example one returned by Accept, so the state
        /// starts as Connected; _serverIpEndPoint stays null, so a later reconnect from
        /// UnknownState fails.
        /// </summary>
        public TcpConnection(Socket socket, int receiveTimedOut, int maxRetry, int sizeOfReceiveBuffer, 
            int connectionTimeout, bool isReceiveEnabled)
        {
            _socket = socket;
            _tcpConnectionThread = null;
            _receiveTimedOut = receiveTimedOut;
            _connectionTimeout = connectionTimeout;
            _maxRetries = maxRetry;

            if (sizeOfReceiveBuffer <= 0)
                _sizeOfReceiveBuffer = 8192;
            else
                _sizeOfReceiveBuffer = sizeOfReceiveBuffer;

            IsReceiveEnabled = isReceiveEnabled;

            lock (_lockObject)
            {
                if (_connectionState != ConnectionState.ExitState)
                {
                    _connectionState = ConnectionState.ConnectedState;
                }
                _deviceStatus = DeviceStatus.IsConnected;
            }
        }

        public override void Start(bool aStartThread = true)
        {
            try
            {
                lock (_lockObject)
                {
                    // Turns a stopped instance back to UnknownState so Start can reconnect after
                    // Stop.
                    if (ConnectionState.ExitState == _connectionState)
                        _connectionState = ConnectionState.UnknownState;
                }

                if (ConnectionState.UnknownState == _connectionState)
                {
                    //Parse the Ip address in to an actual Ip address type
                    _serverIpEndPoint = new IPEndPoint(IPAddress.Parse(_serverIpAddress), _serverPort);
                }

                // False connects synchronously on the caller's thread and runs no receive loop;
                // the caller then reads with RecvData.
                if (aStartThread)
                {
                    //Start the connection thread
                    _tcpConnectionThread = new Thread(ConnectionThread);
                    _tcpConnectionThread.Name = "TCP Connection Thread";
                    _tcpConnectionThread.Start();
                }
                else
                {
                    _tcpConnectionThread = null;

                    // With aStartThread false, a connect failure throws to the caller wrapped in
                    // TransportLibraryException instead of being retried.
                    if (_socket == null || ConnectionState.UnknownState == _connectionState)
                    {
                        _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        
                        _socket.NoDelay = true;
                        _socket.ReceiveTimeout = _receiveTimedOut;
                        _socket.Blocking = true;

                        _socket.Connect(_serverIpEndPoint);

                        lock (_lockObject)
                        {
                            if (_connectionState != ConnectionState.ExitState)
                            {
                                _connectionState = ConnectionState.ConnectedState;
                            }
                        }

                        if (_deviceStatus == DeviceStatus.IsNotConnected)
                        {
                            lock (_lockObject)
                            {
                                _deviceStatus = DeviceStatus.IsConnected;
                            }
                            FireConnectionStatusChangedEvent(DeviceStatus.IsConnected);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException("Unable to start the TCP client", exception);
            }
        }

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

        public override int SendData(byte[] dataToWrite)
        {
            if (dataToWrite == null || dataToWrite.Length == 0)
            {
                throw new TransportLibraryException("Data to send is empty");
            }

            try
            {
                // Returns the count the socket accepted, which on a blocking socket is normally
                // the whole array.
                int bytesSent = _socket.Send(dataToWrite);

                return bytesSent;
            }
            catch (SocketException)
            {
                throw new TransportLibraryException("Unable to send data from this tcp client to the remote endpoint");
            }
        }

        public override byte[] RecvData(int aLength)
        {
            try
            {
                byte[] buffer = new byte[aLength];
                // The returned array is trimmed to the received count; an empty array means the
                // remote end closed.
                int bytesReceived = _socket.Receive(buffer);
                Array.Resize(ref buffer, bytesReceived);
                return buffer;
            }
            catch (SocketException)
            {
                throw new TransportLibraryException("Unable to recieve data to this tcp client from the remote endpoint");
            }

        }

        public override byte[] RecvData(int aLength, string remoteIpAddress, int remotePortNumber)
        {
            throw new NotSupportedException();
        }

        public override int SendData(byte[] dataToWrite, string remoteIpAddress, int remotePortNumber)
        {
            throw new NotSupportedException();
        }

        public override void Stop()
        {
            try
            {
                lock (_lockObject)
                {
                    _connectionState = ConnectionState.ExitState;
                }

                //Notify the connection thread to exit
                _isReceiveEnabledThreadEvent.Set();

                // Cuts short the wait between connection attempts.
                _connectionTimeoutEvent.Set();

                // Ends a Receive blocked past its timeout (Mono starts the timeout over each time
                // the GC stops the thread), so the thread sees ExitState.
                _socket?.Close();

                //Wait for the connection thread to exit
                if (_tcpConnectionThread != null)
                {
                    // Waits one retry interval plus one second, long enough for a thread in its
                    // retry wait to wake and exit.
                    _tcpConnectionThread.Join(_connectionTimeout + 1000);
                    _tcpConnectionThread = null;
                }

                CloseCommunication();
                
                OnClientConnectionDeleted();

                base.Dispose();
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException("Unable to stop TCP connection instance", exception);
            }
        }

        /// <summary>
        /// Stop already calls base.Dispose, so the handlers are cleared twice; this is harmless.
        /// </summary>
        public override void Dispose()
        {
            Stop();
            base.Dispose();
        }

        #endregion

        #region Thred
        //This is the thread which processes the incomming and outgoing data for the TCP connection
        private void ConnectionThread()
        {
            //The recieve buffer for the TCP/IP connection
            byte[] buffer = new byte[_sizeOfReceiveBuffer];

            //Number of attempts to try to connect to the remote end point
            int maxConnectionRetriesCounter = 0;

            try
            {
                do
                {
                    // State is read without the lock; ExitState set by Stop is seen on the next
                    // pass.
                    switch (_connectionState)
                    {
                        case ConnectionState.UnknownState:
                            try
                            {
                                //Create a new socket 
                                _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                                _socket.NoDelay = true;
                                _socket.ReceiveTimeout = _receiveTimedOut;
                                _socket.Blocking = true;

                                _socket.Connect(_serverIpEndPoint);

                                lock (_lockObject)
                                {
                                    if (_connectionState != ConnectionState.ExitState)
                                    {
                                        _connectionState = ConnectionState.ConnectedState;
                                    }
                                    // A successful connect resets the count, so the limit applies
                                    // to consecutive failures only.
                                    maxConnectionRetriesCounter = 0;
                                }

                                if (_deviceStatus == DeviceStatus.IsNotConnected)
                                {
                                    lock (_lockObject)
                                    {
                                        _deviceStatus = DeviceStatus.IsConnected;
                                    }
                                    FireConnectionStatusChangedEvent(DeviceStatus.IsConnected);
                                }
                            }
                            catch (SocketException sEx)
                            {
                                ++maxConnectionRetriesCounter;

                                // A negative limit reports MaxRetriesAttempted on every failure
                                // but keeps retrying with no wait; zero retries forever, waiting
                                // _connectionTimeout each time.
                                if (_maxRetries < 0)
                                {
                                    FireConnectionStatusChangedEvent(DeviceStatus.MaxRetriesAttempted);
                                }
                                else if (_maxRetries == 0)
                                {
                                    OnError(sEx);
                                    _connectionTimeoutEvent.WaitOne(_connectionTimeout);
                                }
                                else
                                {
                                    OnError(sEx);
                                    _connectionTimeoutEvent.WaitOne(_connectionTimeout);
                                }

                                // Reached only for a positive limit, for example 3 means exit
                                // after the third consecutive failed connect.
                                if (maxConnectionRetriesCounter == _maxRetries)
                                {
                                    lock (_lockObject)
                                    {
                                        _connectionState = ConnectionState.ExitState;
                                    }

                                    if (_socket != null)
                                    {
                                        _socket.Close();
                                        _socket = null;
                                    }

                                    FireConnectionStatusChangedEvent(DeviceStatus.MaxRetriesAttempted);
                                }
                            }
                            catch (Exception exception)
                            {
                                ++maxConnectionRetriesCounter;
                                if (_maxRetries < 0)
                                {
                                    FireConnectionStatusChangedEvent(DeviceStatus.MaxRetriesAttempted);
                                }
                                else if (_maxRetries == 0)
                                {
                                    OnError(exception);
                                    _connectionTimeoutEvent.WaitOne(_connectionTimeout);
                                }
                                else
                                {
                                    OnError(exception);
                                    _connectionTimeoutEvent.WaitOne(_connectionTimeout);
                                }

                                if (maxConnectionRetriesCounter == _maxRetries)
                                {
                                    lock (_lockObject)
                                    {
                                        _connectionState = ConnectionState.ExitState;
                                    }

                                    if (_socket != null)
                                    {
                                        _socket.Close();
                                        _socket = null;
                                    }
                                    
                                    // Unlike the socket branch, a non-socket failure that hits the
                                    // limit reports IsNotConnected instead of MaxRetriesAttempted.
                                    FireConnectionStatusChangedEvent(DeviceStatus.IsNotConnected);
                                }
                            }
                            break;
                        case ConnectionState.ExitState:
                            lock (_lockObject)
                            {
                                _deviceStatus = DeviceStatus.IsNotConnected;
                            }
                            return;
                        case ConnectionState.ConnectedState: //This is the step where you recieve the data continuosly from the remote end point
                                try
                                {
                                    //The ManualResetEvent object _isReceiveEnabledThreadEvent ie used to enable or stop the incoming data stream
                                    if (_isReceiveEnabledThreadEvent.WaitOne())
                                    {
                                        int bytesRead = _socket.Receive(buffer);
                                        
                                        // Zero bytes means the remote end closed;
                                        // CloseCommunication moves the state back to UnknownState
                                        // so the loop reconnects.
                                        if (bytesRead <= 0)
                                        {
                                            //Stop the host interface communication
                                            CloseCommunication();
                                        }
                                        else
                                        {
                                            // The buffer is reused on the next Receive, so
                                            // handlers must copy the bytes they keep.
                                            FireProcessDataEvent(buffer, bytesRead, null);
                                        }
                                    }
                                }
                                catch (SocketException sEx)
                                {
                                    // A receive timeout (WouldBlock under Mono) only means nothing arrived within
                                    // _receiveTimedOut; the connection stays up and the loop reads
                                    // again.
                                    if (sEx.SocketErrorCode == SocketError.TimedOut || sEx.SocketErrorCode == SocketError.WouldBlock)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        OnError(sEx);
                                        //Stop the host interface communication
                                        CloseCommunication();
                                    }
                                }
                                catch (Exception exception)
                                {
                                    OnError(exception);
                                    //Stop the host interface communication
                                    CloseCommunication();
                                }
                            break;
                    }
                }
                while (true);
            }
            catch (Exception exception)
            {
                OnError(exception);
            }
        }

        /// <summary>
        /// Handles the case where the connection has to be stopped
        /// </summary>
        private void CloseCommunication()
        {
            try
            {
                // The event fires only on a real connected-to-disconnected change; ExitState is
                // kept so a stop request is not undone by a reconnect.
                if (_deviceStatus == DeviceStatus.IsConnected)
                {
                    lock (_lockObject)
                    {
                        _deviceStatus = DeviceStatus.IsNotConnected;
                        if (_connectionState != ConnectionState.ExitState)
                        {
                            _connectionState = ConnectionState.UnknownState;
                        }
                    }
                    FireConnectionStatusChangedEvent(DeviceStatus.IsNotConnected);
                }

                if (_socket != null)
                {
                    _socket.Close();
                    _socket = null;
                }
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException(string.Format("Unable to cleanly stop this tcp connnection"), exception);
            }
        }

        #endregion
    }
}
