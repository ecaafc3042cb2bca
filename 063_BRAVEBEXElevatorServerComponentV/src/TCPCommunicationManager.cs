/*
 * Keeps two TCP links to one controller address: ELI on AppConfigReader.ServerPortNo and EDA on
 * AppConfigReader.RCGIFServerPortNo. Each link has its own client, buffer, lock, connected flag
 * and last-receipt time. Received bytes are cut into frames that start with a marker byte and
 * carry their length in byte 1; heartbeats mark a link connected and status responses clear
 * pending entries in ESObject._senderMsgIdCollection. Commands built by ProtocolLib are wrapped in
 * a CommandStructure whose TimeoutCallback resends while the id stays pending. Silence beyond
 * AppConfigReader.HeartBeatTimeOut, as seen by the online checks, terminates a link and rebuilds
 * its client; Initialize must follow construction and sets tcpCommManager, which steers the shared
 * send paths.
 */
using MonotonicClockLibrary;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using TransportLibrary;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using static BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;


namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// One instance serves one ElevatorSystem at one IP address; the ELI and EDA clients share that
    /// address and differ only in the configured port.
    /// </summary>
    public class TCPCommunicationManager
    {
        /// <summary>
        /// Supplies Enabled, which gates initialization, frame parsing, heartbeats and the online
        /// checks, plus the sender ids and the _senderMsgIdCollection dictionary that both
        /// acknowledgements and resends consult.
        /// </summary>
        private ElevatorSystem ESObject { get; set; }

        #region Fields

        /// <summary>
        /// A frame counts as a heartbeat only if it is exactly this many bytes long and also
        /// carries _heartBeatVersion in the 16-bit field at offset 7; both tests must hold, on
        /// either link.
        /// </summary>
        private const ushort _heartBeatLength = 17;
        /// <summary>
        /// Serves twice: as the smallest length byte a frame may declare, so shorter values are
        /// treated as noise by the extractors, and as the offset of the 16-bit application type
        /// that follows the header.
        /// </summary>
        private const ushort _headerLength = 9;
        private const ushort _heartBeatVersion = 32770;
        /// <summary>
        /// Every frame must begin with this byte; the extractors discard bytes until the buffer
        /// starts with it.
        /// </summary>
        private const byte _referenceFieldValue = 129;

        /// <summary>
        /// To identify the response is been sent for which message type. 
        /// </summary>
        internal Guid HeartBeatRequestGUID { get; set; }

        /// <summary>
        /// Last recieved heartbeat / KGC response received time
        /// </summary>
        private MonotonicClockTimeSpan _lastKgcResponseRecievedReceviedTime;
        /// <summary>
        /// Replaced by a new instance on each ELI reinitialization and set to null at the end of
        /// TerminateELICommunication; the ELI send paths and SendEliHeartBeat return early while it
        /// is null.
        /// </summary>
        private TransportLibrary.TransportLayerClientBase _tcpClient;
        /// <summary>
        /// EDA counterpart, rebuilt in ReinitializeEdaCommunication and nulled at the end of
        /// TerminateEDACommunication; SendEdaDataToKgc, SendRcgifHeartBeat and the EDA resend
        /// callback skip sending while it is null.
        /// </summary>
        private TransportLibrary.TransportLayerClientBase _tcpEdaClient;

        /// <summary>
        /// Last recieved Rcgif heartbeat / KGC response received time
        /// </summary>
        private MonotonicClockTimeSpan _lastKgcEdaResponseRecievedReceviedTime;
        /// <summary>
        /// Holds whichever link type InitializeCommunication or InitializeEDACommunication set most
        /// recently; SendDataToKGC, SendDisconnectDataToKGC and SendDisConnectMessageToKGC branch
        /// on it to pick the connected flag, the resend callback and the disconnect layout.
        /// </summary>
        private TCPCommunicationManagerType tcpCommManager;
        #endregion

        /// <summary>
        /// Used both to create the TCP clients and to tag CommandStructure entries and
        /// online-status updates for this controller.
        /// </summary>
        internal string IPAddress { get; set; }
        /// <summary>
        /// Becomes true only when an ELI heartbeat frame arrives, and false on termination or on
        /// any non-connected status from the transport; every ELI command send except the
        /// disconnect requires it.
        /// </summary>
        public bool isConnected { get; set; }
        /// <summary>
        /// EDA equivalent of isConnected, raised by EDA heartbeats and required by
        /// SendEdaDataToKgc, the EDA resend callback and the EDA branch of SendDataToKGC.
        /// </summary>
        public bool isEdaConnected { get; set; }
        private Guid CommandGUID { get; set; }

        /// <summary>
        /// Accumulates ELI bytes across receive callbacks, since one callback may hold part of a
        /// frame or several frames; all access is under _bufferLock.
        /// </summary>
        private List<Byte> _buffer = new List<byte>();
        private readonly Object _bufferLock = new Object();
        ProtocolLib _protocolLibrary = ProtocolLib.Instance();
        /// <summary>
        /// Two events per link, both created non-signaled; index 1 is set when the link is
        /// terminated, and each reinitialization replaces both instances with new ones.
        /// </summary>
        AutoResetEvent[] _autoEventDataProcessing = new AutoResetEvent[2];

        /// <summary>
        /// EDA receive buffer, framed by the same rules as _buffer and guarded by its own lock,
        /// _bufferEdaLock.
        /// </summary>
        private List<Byte> _bufferEda = new List<byte>();
        private readonly Object _bufferEdaLock = new Object();
        AutoResetEvent[] _autoEventEdaDataProcessing = new AutoResetEvent[2];   

        private Object Isconnectedlock = new Object();
        private readonly Object tcpConnectionLock = new Object();
        private readonly Object tcpEDAConnectionLock = new Object();
        private object _commandStructLock = new Object();
        

        #region Constructors

        /// <summary>
        /// Creates both clients but starts neither; InitializeCommunication and
        /// InitializeEDACommunication must be called to attach handlers and connect. A failure here
        /// is only logged, so later members can find a client field still null.
        /// </summary>
        public TCPCommunicationManager(ElevatorSystem ESObject, string ipAddress)
        {
            try
            {
                this.ESObject = ESObject;              
                IPAddress = ipAddress;

                // Both clients are built with identical settings except the port; the same
                // argument list is repeated in the two reinitialize methods, so a change here must
                // be mirrored there to keep rebuilt links alike.
                _tcpClient = TransportLibrary.TransportFactory.GetTcpClientTransportObject(IPAddress, AppConfigReader.ServerPortNo, 1000, 0, 1024, 120 * 1000, true, TransportLibrary.ConnectionType.TcpClient);
                _autoEventDataProcessing[0] = new AutoResetEvent(false);
                _autoEventDataProcessing[1] = new AutoResetEvent(false);
                
                // The EDA client differs from the ELI one only in using
                // AppConfigReader.RCGIFServerPortNo.
                _tcpEdaClient = TransportLibrary.TransportFactory.GetTcpClientTransportObject(IPAddress, AppConfigReader.RCGIFServerPortNo, 1000, 0, 1024, 120 * 1000, true, TransportLibrary.ConnectionType.TcpClient);
                _autoEventEdaDataProcessing[0] = new AutoResetEvent(false);
                _autoEventEdaDataProcessing[1] = new AutoResetEvent(false);
                
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.TCPCommunicationManager().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

        }

        /// <summary>
        /// Reinitialize the  KGC communication during network failure
        /// </summary>
        public void ReinitializeEliCommunication()
        {
            try
            {
                /// Create New Tcp client 
                if (_tcpClient != null) { _tcpClient = null; }
                // A fresh client is created rather than restarting the stopped one; the old
                // instance had its handlers detached in TerminateELICommunication, and
                // InitializeCommunication below attaches them to this new one and starts it,
                // provided ESObject.Enabled is true.
                _tcpClient = TransportLibrary.TransportFactory.GetTcpClientTransportObject(IPAddress, AppConfigReader.ServerPortNo, 1000, 0, 1024, 120 * 1000, true, TransportLibrary.ConnectionType.TcpClient);
                _autoEventDataProcessing[0] = new AutoResetEvent(false);
                _autoEventDataProcessing[1] = new AutoResetEvent(false);


                /// Initialize the Tcp Communication Establish again ///
                InitializeCommunication();
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ReinitializeEliCommunication().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Reinitialize the  KGC communication during network failure
        /// </summary>
        public void ReinitializeEdaCommunication()
        {
            try
            {
                /// Create New Tcp client 
                if (_tcpEdaClient != null) { _tcpEdaClient = null; }
                // EDA counterpart of the ELI rebuild: a new client on
                // AppConfigReader.RCGIFServerPortNo, new events, then InitializeEDACommunication
                // to attach handlers and start it.
                _tcpEdaClient = TransportLibrary.TransportFactory.GetTcpClientTransportObject(IPAddress, AppConfigReader.RCGIFServerPortNo, 1000, 0, 1024, 120 * 1000, true, TransportLibrary.ConnectionType.TcpClient);
                _autoEventEdaDataProcessing[0] = new AutoResetEvent(false);
                _autoEventEdaDataProcessing[1] = new AutoResetEvent(false);


                /// Initialize the Tcp Communication Establish again ///
                InitializeEDACommunication();
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ReinitializeEliCommunication().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Creaet and initialize connection for full duplex TCP communication
        /// </summary>
        /// <returns></returns>
        public void InitializeCommunication()
        {
            try
            {

                // When the elevator system is disabled nothing is attached or started, so the link
                // stays idle until a later call finds Enabled true.
                if (ESObject.Enabled)
                {
                    // Recorded before starting so that the shared send paths treat ELI as the
                    // active link type; a later InitializeEDACommunication overwrites it.
                    tcpCommManager = TCPCommunicationManagerType.ELI;
                // Handlers go onto the client currently in _tcpClient; TerminateELICommunication
                // detaches the same three handlers from that object before dropping it.
                _tcpClient.ProcessDataCallBackEvent += tcpClient_ProcessDataCallBackEvent;
                _tcpClient.ConnectionStatusCallBackEvent += tcpClient_ConnectionStatusCallBackEvent;
                _tcpClient.ErrorHandlerCallBackEvent += tcpClient_ErrorHandlerCallBackEvent;
                _tcpClient.Start();
                  }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.InitializeCommunication().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Creaet and initialize connection for full duplex TCP communication
        /// </summary>
        /// <returns></returns>
        public void InitializeEDACommunication()
        {
            try
            {
                if (ESObject.Enabled)
                {
                    // Overwrites any ELI value set earlier, so the shared send paths and the
                    // disconnect layout follow whichever Initialize method ran last.
                    tcpCommManager = TCPCommunicationManagerType.EDA;
                _tcpEdaClient.ProcessDataCallBackEvent += tcpEdaClient_ProcessDataCallBackEvent;
                _tcpEdaClient.ConnectionStatusCallBackEvent += tcpEdaClient_ConnectionStatusCallBackEvent;
                _tcpEdaClient.ErrorHandlerCallBackEvent += tcpEdaClient_ErrorHandlerCallBackEvent;
                _tcpEdaClient.Start();
                  }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.InitializeEDACommunication().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Terminate all clean communication and remove event trigger
        /// </summary>
        public void TerminateELICommunication(ReasonOfDisconnect reasonOfDisconnect, string ipAddress)
        {
            try
            {
                // The disconnect goes out first, while the client is still running; its layout is
                // chosen by tcpCommManager inside SendDisConnectMessageToKGC, and it is sent once
                // without registration.
                SendDisConnectMessageToKGC(this.ESObject.GetSenderMessageID, reasonOfDisconnect);
                if (_tcpClient != null) { _tcpClient.Stop(); }

                // Detaching the handlers keeps any callbacks from the stopped client from reaching
                // this object's buffer and flags.
                _tcpClient.ProcessDataCallBackEvent -= tcpClient_ProcessDataCallBackEvent;
                _tcpClient.ConnectionStatusCallBackEvent -= tcpClient_ConnectionStatusCallBackEvent;
                _tcpClient.ErrorHandlerCallBackEvent -= tcpClient_ErrorHandlerCallBackEvent;

                // Discarding buffered bytes ensures a frame fragment from the old connection
                // cannot be joined to bytes from the next one.
                lock (_bufferLock)
                {
                    _buffer.Clear();
                }

                // Cleared so that CheckEliOnlineStatus will not report the link Online again until
                // a new heartbeat raises the flag.
                lock (Isconnectedlock)
                {
                    isConnected = false;
                }

                // ELI always goes Offline here whatever the reason; only the EDA termination
                // distinguishes an Inactive state.
                ElevatorSystem.SetOnlineStatusForELICommunication(ESObject, IPAddress, CommunicationStateEnum.Offline);

                // Sets the second ELI event; the first event is not touched by termination.
                _autoEventDataProcessing[1].Set();
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.TerminateELICommunication().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
            finally
            {
                // Runs even when the steps above throw, so the client reference is cleared before
                // any rebuild begins.
                _tcpClient = null;


                // Only CommunicationFailure triggers an automatic rebuild; any other reason leaves
                // _tcpClient null, so ELI sends stop until something calls
                // ReinitializeEliCommunication.
                if (reasonOfDisconnect == ReasonOfDisconnect.CommunicationFailure)
                {
                    //Re-Initialize the ELI communication socket connection
                    ReinitializeEliCommunication();
                }
            }
        }

        /// <summary>
        /// Terminate all clean communication and remove event trigger
        /// </summary>
        public void TerminateEDACommunication(ReasonOfDisconnect reasonOfDisconnect, string ipAddress)
        {
            try
            {
                // Uses the same message path as the ELI termination, so the disconnect layout
                // depends on tcpCommManager, not on which termination method is running.
                SendDisConnectMessageToKGC(this.ESObject.GetSenderMessageID, reasonOfDisconnect);
                if (_tcpEdaClient != null) { _tcpEdaClient.Stop(); }

                _tcpEdaClient.ProcessDataCallBackEvent -= tcpEdaClient_ProcessDataCallBackEvent;
                _tcpEdaClient.ConnectionStatusCallBackEvent -= tcpEdaClient_ConnectionStatusCallBackEvent;
                _tcpEdaClient.ErrorHandlerCallBackEvent -= tcpEdaClient_ErrorHandlerCallBackEvent;

                // Same fragment discard as on the ELI link, under the EDA lock.
                lock (_bufferEdaLock)
                {
                    _bufferEda.Clear();
                }

                lock (Isconnectedlock)
                {
                    isEdaConnected = false;
                }

                // An inactivity disconnect is reported as Inactive; every other reason, failures
                // included, is reported as Offline.
                if (reasonOfDisconnect == ReasonOfDisconnect.CommunicationInactive)
                {
                    ElevatorSystem.SetOnlineStatusForEDACommunication(ESObject, IPAddress, CommunicationStateEnum.Inactive);
                }
                else
                {
                    ElevatorSystem.SetOnlineStatusForEDACommunication(ESObject, IPAddress, CommunicationStateEnum.Offline);
                }

                _autoEventEdaDataProcessing[1].Set();
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.TerminateEDACommunication().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
            finally
            {
                // As in TerminateELICommunication, the EDA client is always dropped and is rebuilt
                // only for CommunicationFailure.
                _tcpEdaClient = null;


                if (reasonOfDisconnect == ReasonOfDisconnect.CommunicationFailure)
                {
                    //Re-Initialize the Rcgif communication connection
                    ReinitializeEdaCommunication();
                }
            }
        }

        #endregion Constructors

        #region Private Methods


        /// <summary>
        /// tcp client error handler call back event
        /// </summary>
        /// <param name="source"></param>
        /// <param name="exception"></param>
        private void tcpClient_ErrorHandlerCallBackEvent(object source, Exception exception)
        {
            string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.tcpClient_ErrorHandlerCallBackEvent().Exception Details: {0} and IPAddress {1}", exception.Message, IPAddress);
        }

        /// <summary>
        /// tcp EDA client error handler call back event
        /// </summary>
        /// <param name="source"></param>
        /// <param name="exception"></param>
        private void tcpEdaClient_ErrorHandlerCallBackEvent(object source, Exception exception)
        {
            string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.tcpEdaClient_ErrorHandlerCallBackEvent().Exception Details: {0} and IPAddress {1}", exception.Message, IPAddress);
        }



        /// <summary>
        /// tcp client connection status call back event
        /// </summary>
        /// <param name="source"></param>
        /// <param name="connectionStatus"></param>
        private void tcpClient_ConnectionStatusCallBackEvent(object source, DeviceStatus connectionStatus)
        {
            try
            {
                // A transport-level connect changes nothing: isConnected is raised only once a
                // heartbeat frame arrives in ProcessCommandPacket.
                if (connectionStatus == DeviceStatus.IsConnected)
                {
                    lock (tcpConnectionLock)
                    {
                    }
                }
                else if (connectionStatus == DeviceStatus.IsNotConnected)
                {
                    lock (tcpConnectionLock)
                    {
                        isConnected = false;
                    }
                    // Only an explicit IsNotConnected also pushes an Offline status; any other
                    // non-connected status just clears the flag.
                    ElevatorSystem.SetOnlineStatusForELICommunication(ESObject, IPAddress, CommunicationStateEnum.Offline);
                }
                else
                {
                    lock (tcpConnectionLock)
                    {
                        isConnected = false;
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.tcpClient_ConnectionStatusCallBackEvent().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// tcp EDA client connection status call back event
        /// </summary>
        /// <param name="source"></param>
        /// <param name="connectionStatus"></param>
        private void tcpEdaClient_ConnectionStatusCallBackEvent(object source, DeviceStatus connectionStatus)
        {
            try
            {
                // Same rule as the ELI handler: the EDA link is marked connected only by an EDA
                // heartbeat.
                if (connectionStatus == DeviceStatus.IsConnected)
                {
                    lock (tcpEDAConnectionLock)
                    {
                    }
                }
                else if (connectionStatus == DeviceStatus.IsNotConnected)
                {
                    lock (tcpEDAConnectionLock)
                    {
                        isEdaConnected = false;
                    }

                    ElevatorSystem.SetOnlineStatusForEDACommunication(ESObject, IPAddress, CommunicationStateEnum.Offline);
                }
                else
                {

                    lock (tcpEDAConnectionLock)
                    {
                        isEdaConnected = false;
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.tcpEdaClient_ConnectionStatusCallBackEvent().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Call back method for receive the data from KGC
        /// </summary>
        /// <param name="source"></param>
        /// <param name="readBytes"></param>
        /// <param name="numberOfBytes"></param>
        /// <returns></returns>
        private void tcpClient_ProcessDataCallBackEvent(object source, byte[] readBytes, int numberOfBytes)
        {
            try
            {
                // Array.Resize leaves the transport's array untouched and gives this local an
                // array of exactly numberOfBytes, so only bytes actually read get buffered.
                Array.Resize(ref readBytes, numberOfBytes);
                lock (_bufferLock)
                {
                    // Appending at _buffer.Count keeps arrival order; parsing below runs outside
                    // this lock and takes it again for each frame it extracts.
                    _buffer.InsertRange(_buffer.Count, readBytes);
                }
                if (VeldadexServerComponent.VeldadexDataSwitch)
                {
                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Data received from VELDADEX = {0}.", DateTime.Now));
                }
                // Drains every complete frame now buffered, so one callback can dispatch several
                // messages or none.
                ParseReceivedDataFromKGC();
                if (VeldadexServerComponent.VeldadexDataSwitch)
                {
                    Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Data Parse completed = {0}.", DateTime.Now));
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.tcpClient_ProcessDataCallBackEvent().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Call back method for receive the data from KGC from EDA
        /// </summary>
        /// <param name="source"></param>
        /// <param name="readBytes"></param>
        /// <param name="numberOfBytes"></param>
        /// <returns></returns>
        private void tcpEdaClient_ProcessDataCallBackEvent(object source, byte[] readBytes, int numberOfBytes)
        {
            try
            {
                // Same trimming and append as the ELI callback, applied to the EDA buffer under
                // its own lock.
                Array.Resize(ref readBytes, numberOfBytes);
                lock (_bufferEdaLock)
                {
                    _bufferEda.InsertRange(_bufferEda.Count, readBytes);
                }
                // Drains complete EDA frames the same way as the ELI link, through
                // GetEdaCommandPacketFromBuffer and ProcessEdaCommandPacket.
                ParseReceivedDataFromEDA();
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.tcpEdaClient_ProcessDataCallBackEvent().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Send HeartBeat to KGC
        /// </summary>
        public void SendEliHeartBeat()
        {

            try
            {
                
                 // Sent straight to the client without a CommandStructure, so there is no resend
                 // and isConnected is not checked; only a missing client or a disabled system
                 // suppresses it.
                 if (_tcpClient != null && ESObject.Enabled)
                {
                    Byte[] heartBeatCommand = _protocolLibrary.CreateHeartBEATCommand();
                    _tcpClient.SendData(heartBeatCommand);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendHeartBeat().Exception Details: {0}", e.Message);
                // Failures here are only traced under Traceverbose, not written to the error log
                // as in the other members.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, logMessage);
            }
        }

        public void SendRcgifHeartBeat()
        {

            try
            {
                
                 // The EDA heartbeat follows the same direct path, using the RCGIF heartbeat bytes
                 // built by ProtocolLib.
                 if (_tcpEdaClient != null && ESObject.Enabled)
                {
                    Byte[] heartBeatCommand = _protocolLibrary.CreateRCGIFHeartBEATCommand();
                    _tcpEdaClient.SendData(heartBeatCommand);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendRcgifHeartBeat().Exception Details: {0}", e.Message);
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, logMessage);
            }
        }
        
        /// <summary>
        /// Parse data recived form KGC
        /// </summary>
        private void ParseReceivedDataFromKGC()
        {
            try
            {
                // Re-checking Enabled on each pass stops dispatching if the system is disabled
                // mid-stream; the remaining bytes stay in the buffer.
                while (ESObject.Enabled)
                {
                    // A null packet means no complete frame is buffered yet, which ends this drain
                    // until the next receive callback.
                    byte[] packet = GetCommandPacketFromBuffer();

                    if (packet == null)
                    {
                        break;
                    }

                    ProcessCommandPacket(packet);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ParseReceivedDataFromKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Parse data recived form KGC
        /// </summary>
        private void ParseReceivedDataFromEDA()
        {
            try
            {
                while (ESObject.Enabled)
                {
                    // Same drain loop as the ELI parser: one frame per call until none is complete
                    // or Enabled turns false.
                    byte[] packet = GetEdaCommandPacketFromBuffer();

                    if (packet == null)
                    {
                        break;
                    }

                    ProcessEdaCommandPacket(packet);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ParseReceivedDataFromEDA().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Extract a command from the stream buffer
        /// </summary>
        /// <returns></returns>
        private byte[] GetCommandPacketFromBuffer()
        {
            byte[] packet = null;

            try
            {
                // Position of the length byte; offset - 1 is therefore position 0, where the
                // marker byte belongs.
                int offset = 1;

                lock (_bufferLock)
                {
                    // At least three bytes are needed before a frame is considered, so a lone
                    // marker and length byte wait for more data.
                    while (_buffer.Count > 2)
                    {
                        // Resynchronize by dropping everything before the next marker byte.
                        // Example: a buffer starting 7, 3, 129, 20 gives IndexOf = 2, the first
                        // two bytes are removed and the loop retries with 129 at the front.
                        if (_buffer[0] != _referenceFieldValue)
                        {
                            int shiftPos = _buffer.IndexOf(_referenceFieldValue, offset - 1);
                            if (shiftPos < 0)
                            {
                                // With no marker anywhere, no buffered byte can start a frame, so
                                // the whole buffer is dropped.
                                _buffer.Clear();
                                break;
                            }
                            _buffer.RemoveRange(0, shiftPos);
                            continue;
                        }
                        // The length byte counts the whole frame, header included, so a frame is
                        // at most 255 bytes.
                        int bufferLength = _buffer[offset];

                        // A declared length below the header size cannot be a real frame; dropping
                        // only the leading marker lets the search resume at the next byte.
                        // Example: 129, 4 is rejected and scanning continues from the 4.
                        if (bufferLength < _headerLength)
                        {
                            _buffer.RemoveAt(0);
                            continue;
                        }

                        // Example: a frame declaring 20 bytes with 25 bytes buffered copies out 20
                        // and leaves 5 for the next call; with only 12 buffered nothing is removed
                        // and null is returned.
                        if (_buffer.Count >= bufferLength)
                        {
                            packet = new byte[bufferLength];
                            _buffer.CopyTo(0, packet, 0, bufferLength);
                            _buffer.RemoveRange(0, bufferLength);
                         }
                        // Exits after one frame or after finding an incomplete one, so each call
                        // returns at most one packet.
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and yield null, which ends the caller's drain loop for
                // this callback.
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.GetCommandPacketFromBuffer().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

            return packet;
        }

        /// <summary>
        /// Extract a command from the stream buffer
        /// </summary>
        /// <returns></returns>
        private byte[] GetEdaCommandPacketFromBuffer()
        {
            byte[] packet = null;

            try
            {
                int offset = 1;

                lock (_bufferEdaLock)
                {
                    // Identical framing to GetCommandPacketFromBuffer, applied to the EDA buffer
                    // under its own lock, so extraction on one link never waits on the other.
                    while (_bufferEda.Count > 2)
                    {
                        if (_bufferEda[0] != _referenceFieldValue)
                        {
                            int shiftPos = _bufferEda.IndexOf(_referenceFieldValue, offset - 1);
                            if (shiftPos < 0)
                            {
                                _bufferEda.Clear();
                                break;
                            }
                            _bufferEda.RemoveRange(0, shiftPos);
                            continue;
                        }
                        int bufferLength = _bufferEda[offset];

                        if (bufferLength < _headerLength)
                        {
                            _bufferEda.RemoveAt(0);
                            continue;
                        }

                        if (_bufferEda.Count >= bufferLength)
                        {
                            packet = new byte[bufferLength];
                            _bufferEda.CopyTo(0, packet, 0, bufferLength);
                            _bufferEda.RemoveRange(0, bufferLength);
                        }
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.GetEdaCommandPacketFromBuffer().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

            return packet;
        }

        /// <summary>
        /// Process the response command packet received from KGC
        /// </summary>
        /// <param name="packet"></param>
        private void ProcessCommandPacket(byte[] packet)
        {
            BinaryReader binReader = null;
            CommandStructure commandStuct = null;

            try
            {
                // BitConverter below reads the array directly, so the reader stays at position 0
                // and every parse call receives the whole frame, header included.
                binReader = new BinaryReader(new MemoryStream(packet));

                // Get the version number and decode message version
                ushort messageVersion = BitConverter.ToUInt16(packet, 7);

                // Example: a 17-byte frame whose bytes 7 and 8 decode, in BitConverter's machine
                // byte order, to _heartBeatVersion is a heartbeat; a 17-byte frame with any other
                // value there falls through to application-type dispatch.
                if (packet.Length == _heartBeatLength && messageVersion == _heartBeatVersion)
                {
                    // Only heartbeats raise the flag, and CheckEliOnlineStatus needs it before
                    // reporting Online.
                    if (isConnected == false)
                    {
                        lock (tcpConnectionLock)
                        {
                            isConnected = true;
                        }
                    }

                    // The receipt time is refreshed before parsing, so a heartbeat still counts
                    // toward the timeout even if its parse throws.
                    _lastKgcResponseRecievedReceviedTime = MonotonicClockTimeSpan.Now();
                    /// Parse The Neartbeat message request ///
                    _protocolLibrary.ParseHeartBEATCommand(binReader);
                }
                else
                {
                    // The application type is the 16-bit value right after the 9-byte header,
                    // widened to uint; values matching no case below are ignored and do not
                    // refresh the receipt time.
                    uint apptype = BitConverter.ToUInt16(packet, _headerLength);

                    Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, $"Data received for Application Type = {apptype} at Date time = {DateTime.Now}"));

                    switch (apptype)
                    {
                        // DOP closed and COP closed messages are handed to ElevatorSystem for
                        // dispatch and then refresh the last-receipt time; parse failures are
                        // caught inside the receive methods, so the refresh still happens.
                        case (int)ApplicationMsgType.DOP_CLOSED://DOP Closed response
                        {
                            ReceiveDOPClosedMessageFromKGC(binReader);
                            _lastKgcResponseRecievedReceviedTime = MonotonicClockTimeSpan.Now();
                            break;
                        }
                        case (int)ApplicationMsgType.COP_CLOSED://COP Closed response
                        {
                            ReceiveCOPClosedMessageFromKGC(binReader);
                            _lastKgcResponseRecievedReceviedTime = MonotonicClockTimeSpan.Now();
                            break;
                        }
                        // Only a CommunicationFailure reason tears the link down;
                        // TerminateELICommunication then rebuilds the client from within this
                        // receive callback. Other reasons are ignored and, unlike the other
                        // handled types, do not refresh the receipt time.
                        case (int)ApplicationMsgType.DISCONNECT:/// Process the Disconnect Response from KGC
                        {
                            var reasonOfDisconnect = ReceiveDisConnectedMessageFromKGC(binReader);
                            if (reasonOfDisconnect == ReasonOfDisconnect.CommunicationFailure)
                            {
                                TerminateELICommunication(ReasonOfDisconnect.CommunicationFailure, IPAddress);
                            }
                            break;
                        }
                        // The acknowledged sender message id sits at offset 17 of the response;
                        // removing it from _senderMsgIdCollection is what stops further resends,
                        // since the resend callback skips ids no longer present.
                        case (int)ApplicationMsgType.STATUS_RESPONSE: /// Process the Acknowldment Response from KGC
                        {
                            /// Get the packet id and check that with retry watcher and 
                            /// remove the entry if found in collection
                            uint senderMessageId = BitConverter.ToUInt32(packet, 17);
                            _lastKgcResponseRecievedReceviedTime = MonotonicClockTimeSpan.Now();

                            Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, $"Ack Response recieved for packet id = {senderMessageId} at Date time = {DateTime.Now}"));

                            // An id not found is a late or duplicate acknowledgement; it still
                            // refreshes the receipt time but nothing else happens.
                            if (ESObject._senderMsgIdCollection.ContainsKey(senderMessageId))
                            {
                                ESObject._senderMsgIdCollection.TryRemove(senderMessageId, out commandStuct);

                                Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, $"Retry entry removed for packet id = {senderMessageId} at Date time = {DateTime.Now}"));

                                // The response code is decoded only for matched ids; illegal DOP
                                // and illegal floor codes are journaled with the names the send
                                // path stored on the CommandStructure.
                                ResponseCodeExplanation responseCode = ReceiveResponseMessageFromKGC(binReader);


                                if (responseCode.Equals(ResponseCodeExplanation.Illegal_DOP_ID))
                                {
                                    if (commandStuct.DopName != null)
                                        JournalEvents.JornalElevatorIllegalDOP(ElevatorSystem.FindElevatorSystemByPrimaryIP(IPAddress.ToString()), commandStuct.DopName);
                                }

                                if (responseCode.Equals(ResponseCodeExplanation.Illegal_DOP_Floor))
                                {
                                    if (commandStuct.DopFloorName != null)
                                        JournalEvents.JornalElevatorIllegalFloor(ElevatorSystem.FindElevatorSystemByPrimaryIP(IPAddress.ToString()), commandStuct.DopFloorName);
                                }

                                // Turnaround for OPENDOP: the 100-nanosecond ticks between
                                // InitCallTime and now are added to the aggregate and the base
                                // counter rises by one. Example: an InitCallTime 15,000,000 ticks
                                // before now adds 15,000,000, that is 1.5 seconds.
                                if (commandStuct != null && commandStuct.MessageType == Enums.MessageType.OPENDOP && ESPerformanceCounters._TATPerformanceAggregate != null && ESPerformanceCounters._AverageDurationBaseForTAT != null)
                                {
                                    ESPerformanceCounters._TATPerformanceAggregate.IncrementBy(DateTime.UtcNow.Ticks - commandStuct.InitCallTime);
                                    ESPerformanceCounters._AverageDurationBaseForTAT.Increment();
                                    // while the respective wrapper classes do this part internally for you, we need to get the
                                    //   value so that its cached so that we do one int math for average of millisecond
                                    ESPerformanceCounters._TATPerformanceAggregate.NextValue();
                                }
                                // Same turnaround accounting for OPENCOP acknowledgements on the
                                // COP counter pair; other message types update no counters.
                                if (commandStuct != null && commandStuct.MessageType == Enums.MessageType.OPENCOP && ESPerformanceCounters._TATPerformanceAggregateCOP != null && ESPerformanceCounters._AverageDurationBaseForTATCOP != null)
                                {

                                    ESPerformanceCounters._TATPerformanceAggregateCOP.IncrementBy(DateTime.UtcNow.Ticks - commandStuct.InitCallTime);
                                    ESPerformanceCounters._AverageDurationBaseForTATCOP.Increment();
                                    // while the respective wrapper classes do this part internally for you, we need to get the
                                    //   value so that its cached so that we do one int math for average of millisecond
                                    ESPerformanceCounters._TATPerformanceAggregateCOP.NextValue();
                                }
                            }
                            break;
                        }
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ProcessCommandPacket().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
            finally
            {
                // Closing the reader also closes the MemoryStream it wraps.
                if (binReader != null)
                    binReader.Close();
            }


        }

        /// <summary>
        /// Process the response command packet received from KGC
        /// </summary>
        /// <param name="packet"></param>
        private void ProcessEdaCommandPacket(byte[] packet)
        {
            BinaryReader binReader = null;
            CommandStructure commandStuct = null;

            try
            {
                binReader = new BinaryReader(new MemoryStream(packet));

                // Get the version number and decode message version
                ushort messageVersion = BitConverter.ToUInt16(packet, 7);

                // EDA frames use the same heartbeat test as ELI frames: 17 bytes and
                // _heartBeatVersion at offset 7.
                if (packet.Length == _heartBeatLength && messageVersion == _heartBeatVersion)
                {
                    if (isEdaConnected == false)
                    {
                         lock (tcpEDAConnectionLock)
                        {
                            isEdaConnected = true;
                        }
                    }

                    // Stamps the EDA receipt time that CheckRcgifOnlineStatus compares against the
                    // timeout.
                    _lastKgcEdaResponseRecievedReceviedTime = MonotonicClockTimeSpan.Now();
                    /// Parse The Neartbeat message request ///
                    _protocolLibrary.ParseHeartBEATCommand(binReader);
                }
                else
                {
                    // Only the status response type is handled on this link; every other
                    // application type is dropped without refreshing the receipt time.
                    uint apptype = BitConverter.ToUInt16(packet, _headerLength);

                    if (apptype == (int)RCGIFApplicationMsgType.STATUS_RESPONSE)
                    {
                        /// Process the Acknowldment Response from KGC
                        //Request Id
                        uint senderMessageId = BitConverter.ToUInt32(packet, 17);
                        _lastKgcEdaResponseRecievedReceviedTime = MonotonicClockTimeSpan.Now();

                        // As on the ELI link, removing the entry stops resends; both links share
                        // ESObject._senderMsgIdCollection, so a matching id acknowledged on either
                        // link clears the entry.
                        if (ESObject._senderMsgIdCollection.ContainsKey(senderMessageId))
                        {
                            ESObject._senderMsgIdCollection.TryRemove(senderMessageId, out commandStuct);

                            // DestinationCall turnaround goes to the RCGIF counter pair, measured
                            // in ticks since InitCallTime as in the DOP case.
                            if (commandStuct != null && commandStuct.MessageType == Enums.MessageType.DestinationCall && ESPerformanceCounters._TATPerformanceAggregateForRCGIF != null && ESPerformanceCounters._AverageDurationBaseForTATForRCGIF != null)
                            {
                                //Performance counter Update
                                ESPerformanceCounters._TATPerformanceAggregateForRCGIF.IncrementBy(DateTime.UtcNow.Ticks - commandStuct.InitCallTime);
                                ESPerformanceCounters._AverageDurationBaseForTATForRCGIF.Increment();
                                ESPerformanceCounters._TATPerformanceAggregateForRCGIF.NextValue();
                            }
                            // The stored PersonCallType is compared with the two configured RCGIF
                            // values to label the call; anything else is labelled Normalcall, and
                            // the label is passed on to transportation dispatch.
                            string strPersonType = string.Empty;
                            if (commandStuct.PersonCallType == AppConfigReader.RCGIFHandicapCall)
                            {
                                strPersonType = "HandicapCall";
                            }
                            else if (commandStuct.PersonCallType == AppConfigReader.RCGIFEmptyCarCall)
                            {
                                strPersonType = "EmptyCarCall";
                            }
                            else
                            {
                                strPersonType = "Normalcall";
                            }

                            // The transportation body is parsed only for acknowledged ids that
                            // were still pending.
                            ReceiveTransprtationMessageFromKGC(binReader, strPersonType);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ProcessCommandPacket().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
            finally
            {
                if (binReader != null)
                    binReader.Close();
            }
        }

        /// <summary>
        /// Check KGC Online Status
        /// </summary>
        /// <returns></returns>
        public void CheckEliOnlineStatus()
        {
            try
            {
                if (ESObject.Enabled)
                {
                    // Both a missing receipt time and an expired one end in
                    // TerminateELICommunication with CommunicationFailure, which also rebuilds the
                    // client.
                    if (_lastKgcResponseRecievedReceviedTime != null)
                    {
                        // Elapsed time is converted to whole milliseconds by truncation. Example:
                        // 2.3456 s since the last receipt gives 2345, which counts as alive if
                        // HeartBeatTimeOut is 3000 and as timed out if it is 2000.
                        if ((uint)((MonotonicClockTimeSpan.Now() - _lastKgcResponseRecievedReceviedTime).TotalSeconds * 1000) <= AppConfigReader.HeartBeatTimeOut)
                        {

                            // Within the timeout, Online is pushed only if a heartbeat has raised
                            // isConnected; other messages refresh the time but not the flag.
                            if (isConnected == true)
                            {
                                ElevatorSystem.SetOnlineStatusForELICommunication(ESObject, IPAddress, CommunicationStateEnum.Online);
                            }
                        }
                        else
                        {
                            TerminateELICommunication(ReasonOfDisconnect.CommunicationFailure, IPAddress);

                        }
                    }
                    else
                    {

                        TerminateELICommunication(ReasonOfDisconnect.CommunicationFailure, IPAddress);
                    }
                }
                
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture,
                                                  "Exception: CommunicationManager.CheckEliOnlineStatus().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Check Rcgif Online status 
        /// </summary>
        /// <returns></returns>
        public void CheckRcgifOnlineStatus()
        {
            try
            {
                if (ESObject.Enabled)
                {
                    if (_lastKgcEdaResponseRecievedReceviedTime != null)
                    {
                        // Same timeout rule for the EDA link, ending in TerminateEDACommunication
                        // with CommunicationFailure on expiry or when no receipt time exists.
                        if ((uint)((MonotonicClockTimeSpan.Now() - _lastKgcEdaResponseRecievedReceviedTime).TotalSeconds * 1000) <= AppConfigReader.HeartBeatTimeOut)
                        {

                            if (isEdaConnected == true)
                            {
                                ElevatorSystem.SetOnlineStatusForEDACommunication(ESObject, IPAddress, CommunicationStateEnum.Online);
                            }
                        }
                        else
                        {
                            TerminateEDACommunication(ReasonOfDisconnect.CommunicationFailure, IPAddress);
                        }
                    }
                    else
                    {
                        TerminateEDACommunication(ReasonOfDisconnect.CommunicationFailure, IPAddress);
                    }
                }
                
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture,
                                                  "Exception: CommunicationManager.CheckRcgifOnlineStatus().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// To process response message from Veldadex Galaxy
        /// </summary>
        /// <param name="binReader"></param>
        private ResponseCodeExplanation  ReceiveResponseMessageFromKGC(BinaryReader binReader)
        {
            StatusResponseEntity statusResponseEntity = null;
            VeldadexSubHeader1Entity subHeader1Entity = null;

            try
            {
                // The parsed list holds the sub-header at index 1 and the status body at index 2,
                // as the casts show; index 0 is not used here.
                List<object> responseParam = _protocolLibrary.ParseResponseCommand(binReader);
                // Header
                subHeader1Entity = (VeldadexSubHeader1Entity)responseParam[1];
                statusResponseEntity = (StatusResponseEntity)responseParam[2];
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ReceiveResponseMessageFromKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

            // The numeric response code is cast to ResponseCodeExplanation without range checks; a
            // value outside the enum passes through and matches neither illegal-code test in
            // ProcessCommandPacket.
            return (ResponseCodeExplanation)statusResponseEntity.ResponseCode;
        }

        /// <summary>
        /// To process dop closed message from Veldadex Galaxy
        /// </summary>
        /// <param name="binReader"></param>
        private DOPClosedEntity ReceiveDOPClosedMessageFromKGC(BinaryReader binReader)
        {
            DOPClosedEntity dopClosedEntity = null;

            try
            {
                // The closed body is at index 2 of the parsed list; it is dispatched together with
                // ESObject.PrimaryIPAddress.
                List<object> dataparam = _protocolLibrary.ParseDOPClosedCommand(binReader);

                dopClosedEntity = (DOPClosedEntity)dataparam[2];

                ElevatorSystem.ProcessDispatchEvent(dopClosedEntity, this.ESObject.PrimaryIPAddress);
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ReceiveDOPClosedMessageFromKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

            return dopClosedEntity;

        }

        /// <summary>
        /// To process cop closed message from Veldadex Galaxy
        /// </summary>
        /// <param name="binReader"></param>
        private COPClosed ReceiveCOPClosedMessageFromKGC(BinaryReader binReader)
        {
            COPClosed copClosed = null;

            try
            {
                // COP counterpart: the body at index 2 is dispatched through
                // ElevatorSystem.ProcessCOPDispatchEvent with ESObject.PrimaryIPAddress.
                List<object> dataparam = _protocolLibrary.ParseCOPClosedCommand(binReader);

                 copClosed = (COPClosed)dataparam[2];

                ElevatorSystem.ProcessCOPDispatchEvent(copClosed, this.ESObject.PrimaryIPAddress);
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ReceiveDOPClosedMessageFromKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

            return copClosed;

        }

        /// <summary>
        /// To process RCGIF transportation message from Veldadex Galaxy
        /// </summary>
        /// <param name="binReader"></param>
        /// <param name="strPersonType"></param>
        private TransportationMessage ReceiveTransprtationMessageFromKGC(BinaryReader binReader, string strPersonType)
        {
            TransportationMessage transportationMessage = null;

            try
            {
                // The transportation body is at index 2; its ResponseCode is compared with
                // ElevatorDirectAccessResponseId values cast to int.
                List<object> dataparam = _protocolLibrary.ParseTransportationMessageCommand(binReader);

                transportationMessage = (TransportationMessage)dataparam[2];
                // The response code decides between dispatch and journaling; codes not listed are
                // dropped silently.
                switch (transportationMessage.ResponseCode)
                {
                    // Both Noerror and CallAlreadyGenerated dispatch the call with the person-type
                    // label chosen in ProcessEdaCommandPacket.
                    case (int)ElevatorDirectAccessResponseId.Noerror:
                        ElevatorSystem.ProcessTransportationDispatchEvent(transportationMessage,this.ESObject.PrimaryIPAddress, strPersonType);
                        break;

                    // Each rejection case journals the user id with the text Helper.GetStringValue
                    // gives for that enum member; the cases differ only in the member passed.
                    case (int)ElevatorDirectAccessResponseId.Thefloordoesnotexist:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Thefloordoesnotexist));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Enterisnotpressed:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Enterisnotpressed));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Thefloorislocked:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Thefloorislocked));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Thefloorisnotspecified:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Thefloorisnotspecified));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Thecallisgiventothesamefloor:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Thecallisgiventothesamefloor));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Communicationfailure:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Communicationfailure));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Pleasewait:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Pleasewait));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Cannotservenow:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Cannotservenow));
                        break;

                    case (int)ElevatorDirectAccessResponseId.CallAlreadyGenerated:
                        ElevatorSystem.ProcessTransportationDispatchEvent(transportationMessage, this.ESObject.PrimaryIPAddress, strPersonType);
                        break;

                    case (int)ElevatorDirectAccessResponseId.Theterminalisnotinuse:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Theterminalisnotinuse));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Invaliddevicetype:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Invaliddevicetype));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Invalidside:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Invalidside));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Invalidcallstate:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Invalidcallstate));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Toomanypassengers:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Toomanypassengers));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Noelevatorsavailable:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId, Helper.GetStringValue(ElevatorDirectAccessResponseId.Noelevatorsavailable));
                        break;

                    case (int)ElevatorDirectAccessResponseId.Accessdenied:
                        JournalEvents.JornalTransportationResponseMessage((uint)transportationMessage.UserId,Helper.GetStringValue(ElevatorDirectAccessResponseId.Accessdenied));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ReceiveTransprtationMessageFromKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

            return transportationMessage;

        }

        /// <summary>
        /// To process disconnected message from Veldadex Galaxy
        /// </summary>
        /// <param name="binReader"></param>
        private ReasonOfDisconnect ReceiveDisConnectedMessageFromKGC(BinaryReader binReader)
        {
            StatusResponseEntity statusResponseEntity = null;
            try
            {

                // The disconnect body reuses StatusResponseEntity at index 2; its response code
                // carries the disconnect reason.
                List<object> dataParam = _protocolLibrary.ParseDisConnectCommand(binReader);

                statusResponseEntity = (StatusResponseEntity)dataParam[2];

               
            }

            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ReceiveResponseMessageFromKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }

            // The code is cast to ReasonOfDisconnect without range checks, so only a value equal
            // to CommunicationFailure triggers termination in ProcessCommandPacket.
            return (ReasonOfDisconnect)statusResponseEntity.ResponseCode;
        }

        /// <summary>
        /// Send commmand to KGC 
        /// </summary>
        /// <param name="commandData"></param>
        private void SendDataToKGC(byte[] commandData, Enums.MessageType messageType)
        {
            try
            {
                // Nothing is sent or registered while _tcpClient is null.
                if (_tcpClient == null)
                    return ;

                if (_tcpClient != null)
                {
                    // The connected flag checked is the one for the link type in tcpCommManager;
                    // if that flag is false the command is dropped without being registered.
                    if ((tcpCommManager == TCPCommunicationManagerType.ELI && isConnected == true) || (tcpCommManager == TCPCommunicationManagerType.EDA && isEdaConnected == true))
                    {
                        // An empty command is dropped, which also keeps the id read below from
                        // indexing an empty array.
                        if (commandData.Length > 0)
                        {
                            /// Get the sender message id from command packet and create 
                            /// command structre with timeout details for retrying ///
                            var sendTime = DateTime.UtcNow;
                            // Outgoing frames carry their sender message id as a 32-bit value at
                            // offset 13; that id keys the pending entry that an acknowledgement,
                            // read at response offset 17, later removes.
                            var senderMsgiD = BitConverter.ToUInt32(commandData, 13);

                            // The retry count starts at 0; the first send below raises it to 1, so
                            // counts above 1 mean resends.
                            CommandStructure commandStuct = new CommandStructure(senderMsgiD, 0, sendTime, commandData, this.IPAddress, messageType);
                            if (tcpCommManager == TCPCommunicationManagerType.ELI)
                            {
                                commandStuct.TimeoutCallback = SendDataToKGC_CallbackFromTOW;

                                // Registration comes before the first send, because the send
                                // callback transmits only ids already present in
                                // _senderMsgIdCollection.
                                ESObject.AddToRetrytWatcher(commandStuct); 
                                
                                // The first transmission goes through the same callback used for
                                // resends, so counting and timestamping are identical for both.
                                SendDataToKGC_CallbackFromTOW(commandStuct);
                            }
                            else if (tcpCommManager == TCPCommunicationManagerType.EDA)
                            {
                                // EDA commands use the EDA callback, which writes to _tcpEdaClient
                                // and checks isEdaConnected.
                                commandStuct.TimeoutCallback = SendEdaDataToKGC_CallbackFromTOW;
                                ESObject.AddToRetrytWatcher(commandStuct);
                                SendEdaDataToKGC_CallbackFromTOW(commandStuct);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDataToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            } 
        }

        /// <summary>
        /// Send commmand to KGC 
        /// </summary>
        /// <param name="commandData"></param>
        private void SendDisconnectDataToKGC(byte[] commandData, Enums.MessageType messageType)
        {
            try
            {
                if (_tcpClient == null)
                    return;

                if (_tcpClient != null)
                {
                    // Unlike SendDataToKGC, no connected flag is required, since the resend
                    // callbacks let Disconnect messages through even while disconnected.
                    if ((tcpCommManager == TCPCommunicationManagerType.ELI) || (tcpCommManager == TCPCommunicationManagerType.EDA))
                    {
                        if (commandData.Length > 0)
                        {
                            /// Get the sender message id from command packet and create 
                            /// command structre with timeout details ///
                            var sendTime = DateTime.UtcNow;
                            var senderMsgiD = BitConverter.ToUInt32(commandData, 13);

                            // The disconnect is not registered, so it is transmitted once; the
                            // callback sends it only because of its Disconnect message type.
                            CommandStructure commandStuct = new CommandStructure(senderMsgiD, 0, sendTime, commandData, this.IPAddress, messageType);
                            if (tcpCommManager == TCPCommunicationManagerType.ELI)
                            {
                                commandStuct.TimeoutCallback = SendDataToKGC_CallbackFromTOW;

                                SendDataToKGC_CallbackFromTOW(commandStuct);
                            }
                            else if (tcpCommManager == TCPCommunicationManagerType.EDA)
                            {
                                commandStuct.TimeoutCallback = SendEdaDataToKGC_CallbackFromTOW;

                                SendEdaDataToKGC_CallbackFromTOW(commandStuct);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDataToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Send command to KGC along with the kiosk details
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="dopId"></param>
        /// <param name="floorId"></param>
        /// <param name="messageType"></param>
        /// <param name="initCallTime"></param>
        /// <param name="KioskFloorDetails"></param>
        /// <param name="kiosk"></param>
        private void SendDataToKGC(byte[] commandData, int dopId, int floorId, Enums.MessageType messageType, long initCallTime, VeldadexESFloor KioskFloorDetails, VeldadexESDOP kiosk)
        {
            try
            {
                // The kiosk id is set before the send checks, so it changes even when nothing is
                // sent. Example: dopId 3 and floorId 12 give "3:12".
                Helper.SetKioskID(dopId.ToString() + ":" + floorId.ToString());
                // This overload handles ELI only and does not consult tcpCommManager.
                if (_tcpClient != null && isConnected == true && commandData.Length > 0)
                {
                    var sendTime = DateTime.UtcNow;
                    var senderMsgiD = BitConverter.ToUInt32(commandData, 13);

                    // The kiosk and floor names are stored on the command so an Illegal DOP or
                    // Illegal floor response can journal them; InitCallTime feeds the turnaround
                    // counters on acknowledgement.
                    CommandStructure commandStuct = new CommandStructure(senderMsgiD, 0, sendTime, commandData, this.IPAddress, messageType,kiosk.Name,KioskFloorDetails.Name) { InitCallTime = initCallTime };

                    commandStuct.TimeoutCallback = SendDataToKGC_CallbackFromTOW;

                    // Registered before the first send, as in the other send paths, so the
                    // callback finds the id pending.
                    ESObject.AddToRetrytWatcher(commandStuct);

                    SendDataToKGC_CallbackFromTOW(commandStuct);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDataToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Send Data to Kgc.
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="messageType"></param>
        /// <param name="initCallTime"></param>
        /// <param name="cop"></param>
        /// <param name="esObject"></param>
        private void SendCOPDataToKGC(byte[] commandData, Enums.MessageType messageType, long initCallTime, VeldadexESCOP cop, VeldadexES esObject)
        {
            try
            {
                // COP commands follow the same ELI-only rules as the kiosk overload: client
                // present, isConnected true and a non-empty command.
                if (_tcpClient != null && isConnected == true && commandData.Length > 0)
                {
                    var sendTime = DateTime.UtcNow;
                    var senderMsgiD = BitConverter.ToUInt32(commandData, 13);

                    // The COP name and elevator-system name go into the positions where the DOP
                    // overload passes kiosk and floor names.
                    CommandStructure commandStuct = new CommandStructure(senderMsgiD, 0, sendTime, commandData, this.IPAddress, messageType, cop.Name, esObject.Name) { InitCallTime = initCallTime };

                    commandStuct.TimeoutCallback = SendDataToKGC_CallbackFromTOW;

                    ESObject.AddToRetrytWatcher(commandStuct);

                    SendDataToKGC_CallbackFromTOW(commandStuct);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDataToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        private void SendDataToKGC(byte[] commandData, int dopId, int floorId, Enums.MessageType messageType, long initCallTime)
        {
            try
            {
                // Same ELI send as the kiosk overload, including the kiosk id, but with no kiosk
                // or floor names stored on the command.
                Helper.SetKioskID(dopId.ToString() + ":" + floorId.ToString());
                if (_tcpClient != null && isConnected == true && commandData.Length > 0)
                {
                    var sendTime = DateTime.UtcNow;
                    var senderMsgiD = BitConverter.ToUInt32(commandData, 13);

                    CommandStructure commandStuct = new CommandStructure(senderMsgiD, 0, sendTime, commandData, this.IPAddress, messageType) { InitCallTime = initCallTime };

                    commandStuct.TimeoutCallback = SendDataToKGC_CallbackFromTOW;
   
                    ESObject.AddToRetrytWatcher(commandStuct);

                    SendDataToKGC_CallbackFromTOW(commandStuct);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDataToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Call back method as TOW event called if no response is recieved from KGC
        /// Retry sending the command to KGC 
        /// </summary>
        /// <param name="commadStruct"></param>
        private void SendDataToKGC_CallbackFromTOW(object commadStruct)
        {
            try
            {
                var commandStruct = commadStruct as CommandStructure;

                // A null system or a null client ends the call without sending or counting.
                if (ESObject == null)
                {
                    return;
                }

                if (_tcpClient == null)
                {
                    return;
                }

                // Sends only while the id is still pending, that is not yet acknowledged or
                // removed, or when the command is a Disconnect, which SendDisconnectDataToKGC does
                // not register.
                if (commandStruct != null && (ESObject._senderMsgIdCollection.ContainsKey(commandStruct.SenderMsgID) || commandStruct.MessageType == Enums.MessageType.Disconnect))
                {
                    // A pending command on a disconnected link is removed instead of sent, so no
                    // further resends follow for it.
                    if (isConnected == true || commandStruct.MessageType == Enums.MessageType.Disconnect)
                    {
                        if (_tcpClient != null)
                        {
                            _tcpClient.SendData(commandStruct.CommandData);
                        }
                        // Each transmission bumps the count and restamps Sendtime.
                        commandStruct.NoOfSendReTry++;
                        commandStruct.Sendtime = DateTime.UtcNow;
                        // Only OPENDOP resends, counts above 1, increment the retry counter; the
                        // first send never does.
                        Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, "Retry entry added for packet id = {0} for message Type = {1} Retry Count = {2}", commandStruct.SenderMsgID, commandStruct.MessageType.ToString(), commandStruct.NoOfSendReTry)); if (ESPerformanceCounters._RetryCounter != null && commandStruct.MessageType == Enums.MessageType.OPENDOP && commandStruct.NoOfSendReTry > 1)
                        {
                            //Performance counter Update
                            ESPerformanceCounters._RetryCounter.Increment();
                            ESPerformanceCounters._RetryCounter.NextValue();
                        }
                    }
                    else
                    {
                        // The out argument overwrites the local reference with the removed entry;
                        // nothing uses it afterwards.
                        ESObject._senderMsgIdCollection.TryRemove(commandStruct.SenderMsgID, out commandStruct);
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDataToKGC_CallbackFromRTL().Exception Details: {0}", e.Message);
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, logMessage);
            }
        }

        /// <summary>
        /// Call back method as TOW event called if no response is recieved from KGC
        /// Retry sending the command to KGC 
        /// </summary>
        /// <param name="commadStruct"></param>
        private void SendEdaDataToKGC_CallbackFromTOW(object commadStruct)
        {
            try
            {
                // EDA twin of SendDataToKGC_CallbackFromTOW: it checks _tcpEdaClient and
                // isEdaConnected and sends on the EDA client, with the same pending-id and
                // Disconnect rules.
                var commandStruct = commadStruct as CommandStructure;

                if (ESObject == null)
                {
                    return;
                }

                if (_tcpEdaClient == null)
                {
                    return;
                }

                if (commandStruct != null && (ESObject._senderMsgIdCollection.ContainsKey(commandStruct.SenderMsgID) || commandStruct.MessageType == Enums.MessageType.Disconnect))
                {
                    if ((isEdaConnected == true && commandStruct != null) || commandStruct.MessageType == Enums.MessageType.Disconnect)
                    {
                        if (_tcpEdaClient != null)
                        {
                            _tcpEdaClient.SendData(commandStruct.CommandData);
                        }
                        commandStruct.NoOfSendReTry++;
                        commandStruct.Sendtime = DateTime.UtcNow;
                        Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, "Retry entry added for packet id = {0} for message Type = {1} Retry Count = {2}", commandStruct.SenderMsgID, commandStruct.MessageType.ToString(), commandStruct.NoOfSendReTry)); if (ESPerformanceCounters._RetryCounter != null && commandStruct.MessageType == Enums.MessageType.OPENDOP && commandStruct.NoOfSendReTry > 1)
                        {
                            //Performance counter Update
                            ESPerformanceCounters._RetryCounter.Increment();
                            ESPerformanceCounters._RetryCounter.NextValue();
                        }
                    }
                    else
                    {
                        // As on the ELI path, a pending EDA command on a disconnected link is
                        // removed so it is not sent again.
                        ESObject._senderMsgIdCollection.TryRemove(commandStruct.SenderMsgID, out commandStruct);
                    }
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendEdaDataToKGC_CallbackFromTOW().Exception Details: {0}", e.Message);
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, logMessage);
            }
        }

        #endregion Private Methods

        #region Message methods as per Protocol

        /// <summary>
        /// To send DOP open message to KGC
        /// </summary>
        /// <param name="senderMsgId"></param>
        /// <param name="userId"></param>
        /// <param name="dopId"></param>
        /// <param name="dopFloorId"></param>
        /// <param name="landingMatrix"></param>
        /// <param name="NumberOfOpens"></param>
        /// <param name="initCallTime"></param>
        /// <param name="KioskFloorDetails"></param>
        /// <param name="kiosk"></param>
        public void SendDopOpenToKGC(UInt32 senderMsgId, decimal userId, Byte dopId, UInt16 dopFloorId, UInt32[] landingMatrix, UInt16 NumberOfOpens, long initCallTime, VeldadexESFloor KioskFloorDetails, VeldadexESDOP kiosk)
        {
            try
            {
                // The DOP open command uses the configured DOPOpenTimeOut and
                // ESObject.SenderResponseID; the send path reads the id back from the built bytes
                // at offset 13 rather than using senderMsgId.
                var commandData =
                    _protocolLibrary.CreateDopOpenCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMinorVersion, senderMsgId, ESObject.SenderResponseID, AppConfigReader.DOPOpenTimeOut, userId, dopId, dopFloorId, landingMatrix, NumberOfOpens);

                // Routed through the kiosk overload, which sets the kiosk id, stores the kiosk and
                // floor names and registers the command before sending on the ELI link.
                SendDataToKGC(commandData, dopId, dopFloorId, Enums.MessageType.OPENDOP, initCallTime,KioskFloorDetails,kiosk);

                // Traced whenever the switch is on, even if SendDataToKGC dropped the command for
                // lack of a connection.
                Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, $"Open DOP message sent, packet id = {senderMsgId} for user id = {userId} at date time = {DateTime.Now}"));
               
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDopOpenToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
                
               
            }
        }

        public void SendDopOpenCalltypeToKGC(UInt32 senderMsgId, decimal userId, Byte dopId, UInt16 dopFloorId, ConcurrentDictionary<int,ClearanceCallTypeStructure> clearanceCallType, long initCallTime, VeldadexESFloor KioskFloorDetails, VeldadexESDOP kiosk)
        {
            try
            {
                // Same as SendDopOpenToKGC but with per-call-type clearances instead of a landing
                // matrix; it is recorded as OPENDOP and so shares the DOP turnaround counter.
                var commandData =
                    _protocolLibrary.CreateDopOpenCallTypeCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMinorVersion, senderMsgId, ESObject.SenderResponseID, AppConfigReader.DOPOpenTimeOut, userId, dopId, dopFloorId, clearanceCallType);

                SendDataToKGC(commandData, dopId, dopFloorId, Enums.MessageType.OPENDOP, initCallTime, KioskFloorDetails, kiosk);

                Trace.WriteLineIf(VeldadexServerComponent.VeldadexDataSwitch, string.Format(CultureInfo.InvariantCulture, $"Open DOP message sent, packet id = {senderMsgId} for user id = {userId} at date time = {DateTime.Now}"));

            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDopOpenToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);


            }
        }

        /// <summary>
        /// Send COP data to KGC.
        /// </summary>
        /// <param name="senderMsgId"></param>
        /// <param name="userId"></param>
        /// <param name="elevatorId"></param>
        /// <param name="groupId"></param>
        /// <param name="landingMatrix"></param>
        /// <param name="NumberOfOpens"></param>
        /// <param name="initCallTime"></param>
        public void SendCopOpenToKGC(UInt32 senderMsgId, decimal userId, Byte elevatorId, byte groupId, UInt32[] landingMatrix, UInt16 NumberOfOpens, long initCallTime, VeldadexES esObject, VeldadexESCOP cop)
        {
            try
            {
                // Uses COPOpenTimeOut and is recorded as OPENCOP, feeding the COP turnaround
                // counters when acknowledged.
                var commandData =
                    _protocolLibrary.CreateCopOpenCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMinorVersion, senderMsgId, ESObject.SenderResponseID, AppConfigReader.COPOpenTimeOut, userId, elevatorId, groupId, landingMatrix, NumberOfOpens);

                SendCOPDataToKGC(commandData, Enums.MessageType.OPENCOP, initCallTime, cop, esObject);
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDopOpenToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);

            }
        }

        public void SendDOPDefaultMaskToKGC(uint senderMsgId, bool isSystemStateConnected, Byte dopId, UInt16 dopFloorId, UInt32[] specificLandingMatrix, UInt16 OpenEvents, VeldadexESDOP kiosk, VeldadexESFloor floorDetails)
        {
            try
            {

                // The state byte sent follows isSystemStateConnected: true maps to Connected and
                // false to Disconnected.
                byte sysState = (byte) CareSystemState.Connected;


                if (isSystemStateConnected == true)
                {
                    sysState = (byte) CareSystemState.Connected;
                }
                else
                {
                    sysState = (byte) CareSystemState.Disconnected;
                }

                var commandData =
                    _protocolLibrary.CreateDOPDefaultMaskCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMajorVersion, senderMsgId, ESObject.SenderResponseID, sysState, dopId, dopFloorId, specificLandingMatrix, OpenEvents);

                // InitCallTime 0 is passed; DOPDefaultMask is not OPENDOP, so no turnaround is
                // measured for it.
                SendDataToKGC(commandData, dopId, dopFloorId, Enums.MessageType.DOPDefaultMask, 0, floorDetails, kiosk);

            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDOPDefaultMaskToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);

            }
        }

        public void SendDopCallTypeDefaultMaskToKgc(UInt32 senderMsgId, bool isSystemStateConnected, Byte dopId, UInt16 dopFloorId, Byte numberOfCallTypes, ConcurrentDictionary<int, CallTypeStructure> callTypeData, VeldadexESDOP kiosk, VeldadexESFloor floorDetails, int numberOfFloors)
        {
            try
            {

                byte sysState = (byte)CareSystemState.Connected;


                if (isSystemStateConnected == true)
                {
                    sysState = (byte)CareSystemState.Connected;
                }
                else
                {
                    sysState = (byte)CareSystemState.Disconnected;
                }
                // Call-type variant of the DOP default mask, recorded under the same
                // DOPDefaultMask type and sent on the ELI kiosk path.
                var commandData =
                    _protocolLibrary.CreateDopDefaultMaskWithCallTypeCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMajorVersion, senderMsgId, ESObject.SenderResponseID, sysState, dopId, dopFloorId,numberOfCallTypes,callTypeData,numberOfFloors);

                SendDataToKGC(commandData, dopId, dopFloorId, Enums.MessageType.DOPDefaultMask, 0, floorDetails, kiosk);

            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDOPDefaultMaskToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);

            }
        }

        public void SendCOPDefaultMaskToKGC(uint senderMsgId, bool isSystemStateConnected, Byte elevatorId,byte groupId, UInt32[] specificLandingMatrix, UInt16 OpenEvents, VeldadexESCOP cop, VeldadexES esObject)
        {
            try
            {
                byte sysState = (byte)CareSystemState.Connected;

                if (isSystemStateConnected == true)
                {
                    sysState = (byte)CareSystemState.Connected;
                }
                else
                {
                    sysState = (byte)CareSystemState.Disconnected;
                }

                var commandData =
                    _protocolLibrary.CreateCOPDefaultMaskCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMajorVersion, senderMsgId, ESObject.SenderResponseID, sysState, elevatorId, groupId, specificLandingMatrix, OpenEvents);

                // COP default masks go through the COP path with InitCallTime 0, storing the COP
                // and system names.
                SendCOPDataToKGC(commandData, Enums.MessageType.COPDefaultMask, 0, cop, esObject);

            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDOPDefaultMaskToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);

            }
        }

        public void SendDOPGlobalMaskToKGC(uint senderMsgId, bool isSystemStateConnected, UInt32[] specificLandingMatrix, UInt16 OpenEvents)
        {
            try
            {

                byte sysState = (byte)CareSystemState.Connected;

                if (isSystemStateConnected == true)
                {
                    sysState = (byte)CareSystemState.Connected;
                }
                else
                {
                    sysState = (byte)CareSystemState.Disconnected;
                }

                var commandData =
                    _protocolLibrary.CreateDOPGlobalMaskCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMajorVersion, senderMsgId, ESObject.SenderResponseID, sysState, specificLandingMatrix, OpenEvents);

                // Global masks carry no DOP or floor, so they use the generic SendDataToKGC, which
                // picks the link from tcpCommManager and stores no names.
                SendDataToKGC(commandData, Enums.MessageType.DOPGlobalMAsk);

            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDOPDefaultMaskToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);

            }
        }

        public void SendCOPGlobalMaskToKGC(uint senderMsgId, bool isSystemStateConnected, UInt32[] specificLandingMatrix, UInt16 OpenEvents)
        {
            try
            {
                byte sysState = (byte)CareSystemState.Connected;

                if (isSystemStateConnected == true)
                {
                    sysState = (byte)CareSystemState.Connected;
                }
                else
                {
                    sysState = (byte)CareSystemState.Disconnected;
                }

                var commandData =
                    _protocolLibrary.CreateCOPGlobalMaskCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMajorVersion, senderMsgId, ESObject.SenderResponseID, sysState, specificLandingMatrix, OpenEvents);

                // Same generic path as the DOP global mask, recorded as COPGlobalMask.
                SendDataToKGC(commandData, Enums.MessageType.COPGlobalMask);

            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDOPDefaultMaskToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);

            }
        }

        public void SendDOPMessageToKGC(uint senderMsgId, Byte dopId, UInt16 dopFloorId, UInt16 dopMessageId)
        {
            try
            {
                // Builds a DOP message command addressed by DOP, floor and dopMessageId.
                var commandData =
                    _protocolLibrary.CreateDOPCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMajorVersion, senderMsgId, ESObject.SenderResponseID, dopId, dopFloorId, dopMessageId);

                // Recorded as AccessDeined with InitCallTime 0 and no names, through the overload
                // that still sets the kiosk id.
                SendDataToKGC(commandData, dopId, dopFloorId, Enums.MessageType.AccessDeined, 0);

            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDOPMessageToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);

            }
        }

        /// <summary>
        /// To Send Disconnect messsage to KGC
        /// </summary>
        /// <param name="senderMsgId"></param>
        /// <param name="reason"></param>
        public void SendDisConnectMessageToKGC(uint senderMsgId, ReasonOfDisconnect reason)
        {
            try
            {
                // The disconnect layout follows tcpCommManager: the ELI command built with the
                // header version settings, or the EDA command built with RCGIFHeaderMajorVersion.
                if (tcpCommManager == TCPCommunicationManagerType.ELI)
                {
                    var commandData =
                        _protocolLibrary.CreateDisConnectCommand(AppConfigReader.HeaderMajorVersion, AppConfigReader.HeaderMajorVersion, senderMsgId, ESObject.SenderResponseID, reason);

                    SendDisconnectDataToKGC(commandData, Enums.MessageType.Disconnect);
                }
                else if(tcpCommManager == TCPCommunicationManagerType.EDA)
                {
                    var commandData =
                        _protocolLibrary.CreateEDADisConnectCommand(AppConfigReader.RCGIFHeaderMajorVersion, senderMsgId,ESObject.SenderResponseID ,reason);

                    SendDisconnectDataToKGC(commandData, Enums.MessageType.Disconnect);
                }
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDISCONNECTToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// To send destination call message to KGC
        /// </summary>
        /// <param name="senderMsgId"></param>
        /// <param name="terminalid"></param>
        /// <param name="destinationCallType"></param>
        /// <param name="callState"></param>
        /// <param name="userId"></param>
        /// <param name="sourceFloor"></param>
        /// <param name="sourceSide"></param>
        /// <param name="destinationFloor"></param>
        /// <param name="destinationSide"></param>
        /// <param name="numberOfPassengers"></param>
        /// <param name="lifts"></param>
        /// <param name="initCallTime"></param>
        /// <param name="eda"></param>
        public void SendEDAToKGC(UInt32 senderMsgId, ushort terminalid, ushort destinationCallType, byte callState, decimal userId, byte sourceFloor, byte sourceSide, byte destinationFloor, byte destinationSide, byte numberOfPassengers, byte lifts, long initCallTime, VeldadexESElevatorDirectCall eda)
        {
            try
            {
                // Builds the RCGIF destination call from the terminal, source and destination
                // floor and side, passenger and lift fields, and sends it on the EDA link
                // regardless of tcpCommManager.
                var commandData = _protocolLibrary.CreateDestinationCallCommand(AppConfigReader.RCGIFHeaderMajorVersion, senderMsgId, ESObject.SenderResponseID,
                terminalid, destinationCallType, callState, userId, sourceFloor, sourceSide, destinationFloor, destinationSide, numberOfPassengers, lifts);

                SendEdaDataToKgc(commandData, Enums.MessageType.DestinationCall, initCallTime, destinationCallType);
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDopOpenToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);


            }
        }

        private void SendEdaDataToKgc(byte[] commandData, Enums.MessageType messageType, long initCallTime, int destinationCallType)
        {
            try
            {
                // Drops the command unless the EDA client exists, the EDA link is connected and
                // the command is not empty.
                if (_tcpEdaClient == null || !(isEdaConnected == true && commandData.Length > 0))
                {
                    return;
                }

                var sendTime = DateTime.UtcNow;
                // The sender id is read back from offset 13 of the built EDA frame, as on the ELI
                // paths.
                var senderMsgiD = BitConverter.ToUInt32(commandData, 13);

                // destinationCallType is handed to the CommandStructure with InitCallTime;
                // ProcessEdaCommandPacket later reads PersonCallType from the stored entry, and
                // the DestinationCall type selects the RCGIF turnaround counter.
                CommandStructure commandStuct = new CommandStructure(senderMsgiD, 0, sendTime, commandData, this.IPAddress, messageType, destinationCallType) { InitCallTime = initCallTime, TimeoutCallback = SendEdaDataToKGC_CallbackFromTOW };

                // As on the ELI path, the entry is registered before the first send because the
                // EDA callback transmits only pending ids.
                ESObject.AddToRetrytWatcher(commandStuct);

                SendEdaDataToKGC_CallbackFromTOW(commandStuct);
            }
            catch (Exception e)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendDataToKGC().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
            }
        }

        #endregion Message methods as per Protocol
    }
}
