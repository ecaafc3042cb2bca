/*
 * Wraps a SerialPort as a ClientConnection: the constructor builds and configures the port,
 * Connect schedules a delayed open, and ConnectAsync keeps retrying at _connectionTimeout
 * intervals until the port opens or Disconnect cancels the retry token and sets
 * _shutdownInitiated. Incoming bytes arrive through the port's DataReceived event and reach
 * subscribers in arrays sized to the bytes read. After construction, hardware errors and caught
 * exceptions are reported through ErrorOccured instead of being thrown. _serialLock serializes
 * opening, closing, writing and reading of the shared port, and each open or close is announced
 * through ConnectionStatusChanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.IO.Ports;

namespace TransportLibrary.v2
{
    internal sealed class SerialConnection : ClientConnection
    {
        /// <summary>
        /// Created in the constructor and kept across Connect and Disconnect; its Open, Close,
        /// Write and Read calls all run under _serialLock.
        /// </summary>
        private SerialPort _serialPort;
        /// <summary>
        /// Holds the settings the port was built from, so Connect can build an equal port again
        /// from them.
        /// </summary>
        private SerialCommParams _serialCommParams;
        /// <summary>
        /// Delay in milliseconds between failed open attempts in ConnectAsync; the constructor
        /// always overwrites this default.
        /// </summary>
        private int _connectionTimeout = 2000;
        /// <summary>
        /// Shared by Connect's background attempts, Disconnect, SendData and the receive handler,
        /// so an Open can't interleave with a Close, Write or Read.
        /// </summary>
        private object _serialLock = new Object();
        /// <summary>
        /// Replaced after every non-empty read, so an array already handed to DataReceived is never
        /// filled again.
        /// </summary>
        private byte[] _receiveBuffer;
        private readonly int _receiveBufferCapacity = 1024;
        /// <summary>
        /// Set by Disconnect and cleared by Connect; while set, ConnectAsync neither opens the port
        /// nor schedules another attempt.
        /// </summary>
        private bool _shutdownInitiated;

        /// <summary>
        /// Cancelling this token drops any delayed open attempt that has not started yet.
        /// </summary>
        private CancellationTokenSource retryTokenSource;

        /// <summary>
        /// Serial Port Client Connection
        /// </summary>
        /// <param name="comPortName">Serial Port Name</param>
        /// <param name="baudRate">Baud Rate</param>
        /// <param name="dataBits">Number of data bits</param>
        /// <param name="parityBits">Parity bit</param>
        /// <param name="stopBits">Stop bit</param>
        /// <param name="flowControl">Flow Control</param>
        /// <param name="handShake">Handshake option</param>
        public SerialConnection(string comPortName, SerialCommParams.BaudRateEnum baudRate, SerialCommParams.DataBitsEnum dataBits, Parity parityBits, StopBits stopBits, SerialCommParams.FlowControlEnum flowControl, Handshake handShake, int connectionTimeout, int receiveBufferCapacity = 1024)
        {
            // GetName followed by Parse yields the same enum member, and the int cast then takes
            // its numeric value as the baud rate or data bits; an undefined member gives a null
            // name and Parse throws out of the constructor.
            _serialCommParams = new SerialCommParams()
            {
                COMPortName = comPortName,
                BaudRate = (int)Enum.Parse(typeof(SerialCommParams.BaudRateEnum), Enum.GetName(typeof(SerialCommParams.BaudRateEnum), baudRate)),
                DataBit = (int)Enum.Parse(typeof(SerialCommParams.DataBitsEnum), Enum.GetName(typeof(SerialCommParams.DataBitsEnum), dataBits)),
                ParityBit = parityBits,
                StopBit = stopBits,
                FlowControl = flowControl.ToString(),
                HandShake = handShake
            };
            // Only the retry interval comes from connectionTimeout; read and write timeouts are
            // set separately below.
            _connectionTimeout = connectionTimeout;
            _receiveBufferCapacity = receiveBufferCapacity;
            // The port is only configured here, not opened; opening happens later on a background
            // task started by Connect.
            _serialPort = new SerialPort(comPortName, _serialCommParams.BaudRate, _serialCommParams.ParityBit, _serialCommParams.DataBit, _serialCommParams.StopBit);
            _serialPort.Handshake = _serialCommParams.HandShake;
            // A Read or Write blocked for 2000 ms throws a TimeoutException, which SendData or the
            // receive handler reports through ErrorOccured.
            _serialPort.ReadTimeout = 2000;
            _serialPort.WriteTimeout = 2000;
            // SerialPort raises these events on a secondary thread, which is why the receive
            // handler takes _serialLock around its Read.
            _serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
            _serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(SerialPort_ErrorReceived);
            // Bytes beyond this capacity are read by further passes within the same DataReceived
            // event.
            _receiveBuffer = new byte[_receiveBufferCapacity];
        }

        /// <summary>
        /// Opens Serial Port Connection
        /// </summary>
        /// <returns></returns>
        public override bool Connect()
        {
            // Returns true as soon as the open attempt is scheduled, not when the port is open;
            // the real outcome arrives later through ConnectionStatusChanged or ErrorOccured.
            var retVal = false;
            try
            {
                // When no port exists, a new one is built from the stored settings together with a
                // fresh retry token.
                if (_serialPort == null)
                {
                    retryTokenSource = new CancellationTokenSource();
                    _serialPort = new SerialPort(_serialCommParams.COMPortName, _serialCommParams.BaudRate, _serialCommParams.ParityBit, _serialCommParams.DataBit, _serialCommParams.StopBit);
                }
                // Cleared before scheduling so that an attempt queued after an earlier Disconnect
                // is allowed to open the port.
                _shutdownInitiated = false;

                if (_serialPort != null && !_serialPort.IsOpen)
                {
                    // A token cancelled by Disconnect stays cancelled, so a new source is needed
                    // for the next retry chain.
                    if (retryTokenSource == null || retryTokenSource.IsCancellationRequested)
                    {
                        retryTokenSource = new CancellationTokenSource();
                    }
                    // The first open attempt runs about 1000 ms later; because the continuation
                    // carries the same token, a Cancel before then skips ConnectAsync entirely.
                    Task.Delay(1000, retryTokenSource.Token).ContinueWith(ConnectAsync, null, retryTokenSource.Token);
                }
                retVal = true;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibrary.v2.TransportLibraryException("Exception caught in SerialConnection.Connect()", e));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Writes data to Serial Port
        /// </summary>
        /// <param name="dataToWrite">Data to be sent out</param>
        /// <returns>Number of bytes sent out</returns>
        public override int SendData(byte[] dataToWrite)
        {
            // Results: the data length once written, -1 for an empty array, and 0 when the port is
            // closed or an exception was reported.
            int retVal = 0;
            try
            {
                lock (_serialLock)
                {
                    if (_serialPort.IsOpen)
                    {
                        if (dataToWrite.Length != 0)
                        {
                            _serialPort.Write(dataToWrite, 0, dataToWrite.Length);
                            retVal = dataToWrite.Length;
                        }
                        else
                        {
                            retVal = -1;
                            ErrorOccured(this, new TransportLibraryException("Number of bytes of data to write to serial port is 0."));
                        }
                    }
                    else
                    {
                        if (ErrorOccured != null)
                        {
                            ErrorOccured(this, new TransportLibraryException("Failed to send data as Serial Port is closed."));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in SerialConnection.SendData()", e));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Closes Serial Port Connection
        /// </summary>
        /// <returns></returns>
        public override bool Disconnect()
        {
            // Returns true only when an open port was actually closed; calling it on a closed port
            // returns false.
            var retVal = false;
            try
            {
                lock (_serialLock)
                {
                    // Cancelling first stops delayed attempts from starting; an attempt already
                    // waiting on the lock finds _shutdownInitiated set and skips Open.
                    if (retryTokenSource != null)
                    {
                        retryTokenSource.Cancel();
                    }
                    _shutdownInitiated = true;
                    if (_serialPort != null && _serialPort.IsOpen)
                    {
                        _serialPort.Close();
                        ConnectionStatus = ConnectionState.Disconnected;
                        if (ConnectionStatusChanged != null)
                        {
                            ConnectionStatusChanged(this, ConnectionStatus);
                        }
                        retVal = true;
                    }
                }
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in SerialConnection.Disconnect()", e));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Asynchronously opens Serial port connection by trying at specified intervals
        /// </summary>
        /// <param name="obj"></param>
        public void ConnectAsync(Task t, object obj)
        {
            try
            {
                lock (_serialLock)
                {
                    // The open check and the shutdown check are both made under the lock, so a
                    // concurrent Disconnect is applied either before or after the whole attempt.
                    if (_serialPort != null && !_serialPort.IsOpen)
                    {
                        if (!_shutdownInitiated)
                        {
                            _serialPort.Open();
                            ConnectionStatus = ConnectionState.Connected;
                            if (ConnectionStatusChanged != null)
                            {
                                ConnectionStatusChanged(this, ConnectionStatus);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in SerialConnection.ConnectAsync()", e));
                }
                // Retries only while the port is still closed and no shutdown was requested; with
                // a 2000 ms timeout, attempts run about 1 s, 3 s and 5 s after Connect, until one
                // succeeds or Disconnect cancels the token.
                if (_serialPort != null && !_serialPort.IsOpen && !_shutdownInitiated)
                {
                    // try again if error occurred opening the port
                    Task.Delay(_connectionTimeout, retryTokenSource.Token).ContinueWith(ConnectAsync, null, retryTokenSource.Token);
                }
            }
        }

        /// <summary>
        /// Event Handler invoked when data is received on the Serial Port
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // moreBytes is set inside the lock and tested outside it, so the loop holds the
                // lock only while reading, never while subscribers run.
                int numBytes;
                bool moreBytes;
                do
                {
                    lock (_serialLock)
                    {
                        // The count is capped at the buffer capacity, so a burst larger than the
                        // buffer is read in more than one pass.
                        numBytes = _serialPort.Read(_receiveBuffer, 0, _receiveBufferCapacity);
                        // The loop continues only after a non-empty read on a still-open port with
                        // bytes still waiting; for example, 1500 pending bytes and capacity 1024
                        // give a pass of up to 1024 bytes, then another for the rest.
                        moreBytes = numBytes > 0 && _serialPort.IsOpen && _serialPort.BytesToRead > 0;
                    }
                    // An empty read raises nothing and leaves the current buffer in place.
                    if (numBytes > 0)
                    {
                        if (DataReceived != null)
                        {
                            // Shrinks the array to the bytes read, so a 300-byte read reaches
                            // subscribers as a 300-element array; without subscribers the resize
                            // is skipped, but the buffer is still replaced.
                            Array.Resize(ref _receiveBuffer, numBytes);
                            DataReceived(this, _receiveBuffer, numBytes);
                        }
                        // Allocate new receive buffer to avoid overwritting the existing buffer
                        _receiveBuffer = new byte[_receiveBufferCapacity];
                    }
                } while (moreBytes);
            }
            catch (Exception ex)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in SerialConnection.SerialPort_DataReceived()", ex));
                }
            }
        }

        /// <summary>
        /// Event Handler invoked when Hardware Error is sent from the Serial Port
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // The message includes the SerialError value from EventType, so subscribers can tell
            // overruns, framing and parity errors apart.
            try
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Hardware error occured on the Serial Port : " + e.EventType.ToString()));
                }
            }
            catch (Exception exp)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in SerialConnection.SerialPortErrorReceived()", exp));
                }
            }
        }
    }
}
