/*
 * Runs one serial port on a background thread that opens it, reads from it in a loop and reports
 * what it gets. The constructor stores the settings and builds the port; Start launches the thread
 * and Stop ends it. The thread moves through a small state machine: UnknownState opens or reopens
 * the port, ConnectedState reads and raises events, and ExitState closes and returns.
 * _connectionState and _deviceStatus are shared with Stop and SendData under _lockObject. Sent and
 * received data are logged through the shared Diagnostics instance.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Text;
namespace TransportLibrary
{
    public class SerialPortCommunication : TransportLayerClientBase
    {
        readonly private object _lockObject = new object();
        private ConnectionState _connectionState = ConnectionState.UnknownState;
        
        private SerialPort _serialPort;
        private Thread _serialCommunicationThread;
        private DeviceStatus _deviceStatus = DeviceStatus.IsNotConnected;
        private SerialHelper _serialHelper;
        private int _maxRetries;

        public SerialPortCommunication(SerialHelper.BaudRateEnum baudRate, Parity parityBits, StopBits stopBits, 
                                       SerialHelper.DataBitsEnum dataBits, string portName, SerialHelper.FlowControlEnum flowControl, 
                                       Handshake handShake, int maxRetries)
        {
            _serialHelper = new SerialHelper();
            // The GetName/Parse round trip turns an enum member into its number; for example B9600
            // gives "B9600" and then 9600. A value with no named member makes GetName return null,
            // and Parse then throws.
            _serialHelper.BaudRate = (int)Enum.Parse(typeof(SerialHelper.BaudRateEnum), 
                                        Enum.GetName(typeof(SerialHelper.BaudRateEnum), baudRate));
            _serialHelper.ParityBit = parityBits;
            _serialHelper.StopBit = stopBits;
            _serialHelper.DataBit = (int)Enum.Parse(typeof(SerialHelper.DataBitsEnum), 
                                        Enum.GetName(typeof(SerialHelper.DataBitsEnum), dataBits));
            _serialHelper.PortName = portName;
            _serialHelper.FlowControl = flowControl.ToString();
            _serialHelper.HandShake = handShake;

            _maxRetries = maxRetries;

            //Create the serial port with these settings
            _serialPort = new SerialPort(portName, _serialHelper.BaudRate, parityBits, _serialHelper.DataBit, stopBits);
            // The SerialPort constructor used above takes no handshake, so it is set here. The
            // port's flow control comes from handShake; the flowControl argument is only stored as
            // text.
            _serialPort.Handshake = handShake;
        }

        #region Methods

        /// <summary>
        /// The aStartThread argument is ignored: a new connection thread is always started. The
        /// state is reset first so the thread begins by opening the port.
        /// </summary>
        public override void Start(bool aStartThread = true)
        {
            try
            {
                lock (_lockObject)
                {
                    // Also clears an ExitState left by an earlier Stop, so a restarted thread does
                    // not return at once.
                    _connectionState = ConnectionState.UnknownState;
                }
                _serialCommunicationThread = new Thread(ConnectionThread);
                _serialCommunicationThread.Name = "Serial Port Connection Thread";
                _serialCommunicationThread.Start();
            }
            catch (Exception e)
            {
                throw new TransportLibraryException(e.Message, e);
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

        /// <summary>
        /// Stop marks ExitState first, so the thread takes its exit case on its next pass, waits up
        /// to one second for it, and then closes the port.
        /// </summary>
        public override void Stop()
        {
            try
            {
                lock (_lockObject)
                {
                    _connectionState = ConnectionState.ExitState;
                }

                if (_serialCommunicationThread != null)
                {
                    _serialCommunicationThread.Join(1000);
                    _serialCommunicationThread = null;
                }

                if (_serialPort != null)
                {
                    // Closing the port also ends a Read the thread may still be blocked in. Its
                    // catch keeps ExitState, so the thread then leaves through the exit case.
                    _serialPort.Close();
                }

                // This closes the shared log writers. A later log write finds both writers null
                // and reopens the same file in append mode.
                Diagnostics.Instance.DestroyWriters();

                base.Dispose();
            }
            catch (Exception exception)
            {
                throw new TransportLibraryException("Unable to stop serial port", exception);
            }
        }

        /// <summary>
        /// Returns 0 after a write and -1 when the port is not open. An empty array throws inside
        /// the try, so the caller receives it wrapped in a second TransportLibraryException.
        /// </summary>
        public override int SendData(byte[] dataToWrite)
        {
            try
            {
                lock (_lockObject)
                {
                    if (_serialPort.IsOpen)
                    {
                        if (dataToWrite.Length == 0)
                            throw new TransportLibraryException("Data to write cannot be empty.");
                        // ASCII decoding shows each byte above 0x7F as '?', so the log text can
                        // differ from the bytes actually written.
                        Diagnostics.Instance.WriteStringToLogFile(_serialCommunicationThread.Name, "Sent Data: " + 
                                                        Encoding.ASCII.GetString(dataToWrite, 0, dataToWrite.Length));
                        _serialPort.Write(dataToWrite, 0, dataToWrite.Length);
                        return 0;
                    }
                    else
                        return -1;
                }
            }
            catch (Exception ex)
            {
                throw new TransportLibraryException(string.Format("Unable to send data in serial port"), ex);
            }
        }

        /// <summary>
        /// Incoming data reaches callers only through FireProcessDataEvent raised by the thread.
        /// There is no pull-style receive here.
        /// </summary>
        public override byte[] RecvData(int aLength)
        {
            throw new NotSupportedException();
        }

        public override byte[] RecvData(int aLength, string remoteIpAddress, int remotePortNumber)
        {
            throw new NotSupportedException();
        }

        public override int SendData(byte[] dataToWrite, string remoteIpAddress, int remotePortNumber)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Thread
        //This is the thread to send and recieve bytes
        private void ConnectionThread()
        {
            // The same 1024-byte array is reused for every read, so its contents are overwritten
            // by the next read.
            byte[] buffer = new byte[1024];
            int recieveBytesCount = 0;
            // Counts failed opens over the whole life of the thread; a successful open does not
            // reset it.
            int numRetryCounter = 0;
            try
            {
                do
                {
                    switch (_connectionState)
                    {
                        case ConnectionState.UnknownState:
                            try
                            {
                                // Closing an open port before Open gives each attempt a fresh
                                // open.
                                if ((_serialPort != null) && (_serialPort.IsOpen))
                                    _serialPort.Close();
                                if (_serialPort != null)
                                    _serialPort.Open();
                                lock (_lockObject)
                                {
                                    _connectionState = ConnectionState.ConnectedState;
                                }
                            }
                            catch (Exception exception)
                            {
                                OnError(exception);
                                // Waits five seconds between open attempts.
                                Thread.Sleep(5000);
                                lock (_lockObject)
                                {
                                    ++numRetryCounter;
                                }
                                // When _maxRetries is zero or less, the counter, which starts at
                                // 1, never equals it, so attempts go on forever with an extra
                                // second of delay. With 3, the third failure, after about 15
                                // seconds, sets ExitState and raises a final error.
                                if (_maxRetries <= 0)
                                    Thread.Sleep(1000);
                                if (numRetryCounter == _maxRetries)
                                {
                                    lock (_lockObject)
                                    {
                                        _connectionState = ConnectionState.ExitState;
                                    }
                                    OnError(new TransportLibraryException("Maximum number of retries was attempted. " +
                                                                            "Hence no more re-attempts will be tried.", exception));
                                }
                                break;
                            }
                            break;
                        // The state goes back to UnknownState, so this thread exits now while a
                        // later Start still begins with an open.
                        case ConnectionState.ExitState:
                            lock (_lockObject)
                            {
                                _connectionState = ConnectionState.UnknownState;
                                _deviceStatus = DeviceStatus.IsNotConnected;
                            }
                            CloseConnection();
                            return;
                        case ConnectionState.ConnectedState: //This is the step where you recieve the data continuosly from the device
                            try
                            {
                                if (_serialPort != null)
                                {
                                    // Returns at least one byte and at most 1024 per call. A
                                    // closed or failing port throws into the catch below.
                                    recieveBytesCount = _serialPort.Read(buffer, 0, buffer.Length);
                                    if (recieveBytesCount > 0)
                                    {
                                        // The device counts as connected only when data first
                                        // arrives, not when the port opens.
                                        if (_deviceStatus == DeviceStatus.IsNotConnected)
                                        {
                                            _deviceStatus = DeviceStatus.IsConnected;
                                            FireConnectionStatusChangedEvent(DeviceStatus.IsConnected);
                                        }
                                        Diagnostics.Instance.WriteStringToLogFile(_serialCommunicationThread.Name, "Received Data: " 
                                                                                + Encoding.ASCII.GetString(buffer, 0, recieveBytesCount));
                                        FireProcessDataEvent(buffer, recieveBytesCount, null);
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                // A failure drops back to UnknownState to reopen, unless Stop
                                // has already requested exit.
                                lock (_lockObject)
                                {
                                    if (_connectionState != ConnectionState.ExitState)
                                        _connectionState = ConnectionState.UnknownState;
                                }
                                // IsNotConnected is raised only after a prior IsConnected, so
                                // repeated read failures do not repeat it.
                                if (_deviceStatus == DeviceStatus.IsConnected)
                                {
                                    lock (_lockObject)
                                    {
                                        _deviceStatus = DeviceStatus.IsNotConnected;
                                    }
                                    FireConnectionStatusChangedEvent(DeviceStatus.IsNotConnected);
                                }
                                OnError(exception);
                                // After closing, the next pass of the loop reopens the port at
                                // once; the five-second wait applies only to failed opens.
                                if (_serialPort != null)
                                    _serialPort.Close();
                            }
                            break;
                    }
                }
                while (true);
            }
            catch (Exception exception)
            {
                // An exception that escapes the loop ends the thread without going through
                // CloseConnection.
                OnError(exception);
            }
        }

        /// <summary>
        /// Called only from the exit case. It closes the port and the shared log writers, then
        /// disposes the base. Exceptions are caught so the thread can still return.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                if (_serialPort != null)
                {
                    _serialPort.Close();
                }

                Diagnostics.Instance.DestroyWriters();

                base.Dispose();
            }
            catch (Exception exception)
            {
                string message = exception.Message;
            }
        }

        #endregion
    }
}
