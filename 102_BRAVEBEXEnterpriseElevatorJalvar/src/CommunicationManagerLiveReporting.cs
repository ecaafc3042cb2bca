/*
 * Keeps a TCP client connection to one live-reporting port of an elevator system, passes received
 * text to the elevator interface and sends heartbeat messages over it. Initailize builds the
 * client, wires its callbacks and connects. Each Connected event journals the port online, records
 * its status and sends a heartbeat at once. The first Connected event also starts a one-shot timer
 * that re-arms itself after every tick. A Disconnected event journals the port offline, and
 * UnInitailize stops the timer and disconnects. Every heartbeat takes its packet ID from one
 * counter that wraps to stay within 1 to 999.
 */
using System;
using static BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ElevatorDriver;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Timers;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;
using TransportLibrary.v2;
using ConnectionType = TransportLibrary.v2.ConnectionType;
using LanneDex.CrossFire.Common.DataServiceLayer;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    public class CommunicationManagerLiveReporting : IDisposable
    {
        private ClientConnection liveClient;
        private int liveReprotingPacketID;
        /// <summary>
        /// Guards liveReprotingPacketID so that concurrent reads of LiveReportingPacketID, such as
        /// a timer tick on a thread-pool thread and a Connected callback, never hand out the same
        /// ID.
        /// </summary>
        private readonly object ObjLiveReportingPacketID = new object();
        /// <summary>
        /// True from the first Connected event until UnInitailize; it gates both subscribing the
        /// Elapsed handler and re-arming the timer after each tick.
        /// </summary>
        private bool liveReportingheartbeatInitialized;
        private readonly Timer liveReportingheartBeatTimer;
        private ElevatorSystem EsObject { get; set; }
        public int PortNumber { get; set; }
        private long initCallTime;

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public CommunicationManagerLiveReporting()
        {
            // AutoReset is false so the timer fires once per start; the Elapsed handler re-enables
            // it in its finally block, so one heartbeat send never overlaps the next tick.
            liveReportingheartBeatTimer = new Timer(Helper.LiveReportIntervalinMiliseconds) { AutoReset = false };
        }

        public void Initailize(ElevatorSystem esObject, int ports)
        {
            try
            {
                // ArgumentNullException derives from ArgumentException, so a null esObject is
                // caught below and logged, and the method returns without creating or connecting a
                // client.
                if (esObject == null) throw new ArgumentNullException("esObject");
                EsObject = esObject;
                PortNumber = ports;
                liveClient = ClientConnection.GetClientConnection(new System.Collections.Generic.Dictionary<string, object>()
                    {
                        { ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.TcpClient },
                        { ConnectionParamsNames.IP_ADDRESS, esObject.ServerIpAddress },
                        { ConnectionParamsNames.PORT, ports },
                        { ConnectionParamsNames.CONNECTION_TIMEOUT, Helper.ConnectionTimeOut}
                    });
                    // The callbacks are assigned before Connect so the status change raised on
                    // connecting reaches LiveReportingDataConnectionStatusChanged and starts the
                    // heartbeat.
                    liveClient.DataReceived = ProcessLiveReportingDataReceived;
                    liveClient.ConnectionStatusChanged = LiveReportingDataConnectionStatusChanged;
                    liveClient.ErrorOccured = LiveReportingErrorOccured;
                if (liveClient != null)
                {
                    liveClient.Connect();
                }
            }   
            catch (ArgumentException ex)
            {
                string exMessage = String.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.Constructor().Exception Details: Port > {1} : {0}", ex.Message, PortNumber);
                Helper.WriteErrorLog(exMessage);
                Helper.WriteTraceLog(exMessage);
            }
        }

        private void LiveReportingErrorOccured(Communication communication, TransportLibraryException transportLibraryException)
        {
           
        }

        public void UnInitailize()
        {
            // Cleared before the timer is stopped: a tick already inside
            // LiveReportingheartBeatTimer_Elapsed checks this flag in its finally block and would
            // otherwise set Enabled back to true.
            liveReportingheartbeatInitialized = false;
            if (liveReportingheartBeatTimer != null)
            {
                liveReportingheartBeatTimer.Enabled = false;
                liveReportingheartBeatTimer.Close();
                liveReportingheartBeatTimer.Dispose();
            }
            if (liveClient != null)
            {
                liveClient.Disconnect();
            }
        }

        private void LiveReportingDataConnectionStatusChanged(Communication communication, ConnectionState connectionState)
        {
            Helper.WriteTraceLog(String.Format(CultureInfo.InvariantCulture, "LiveReportingDataConnectionStatusChanged Status: Port > {1} : {0}", connectionState.ToString(), PortNumber));
            if (connectionState == ConnectionState.Connected)
            {
                // Online status is recorded only when the elevator system is found in the cache;
                // the heartbeat below is sent either way.
                if (EsObject != null)
                {
                    JalvaroElevatorObject elevatorSystemObject = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(EsObject.ObjectID);
                    if (elevatorSystemObject != null)
                    {
                        ElevatorDriverInstance.JournalOnline(elevatorSystemObject, PortNumber.ToString()+": " + Properties.Resources.LiveReportingPortStatus);

                        var state = LiveReportingStatusEnum.Online;
                        JalvaroLiveReportingPorts.SetLiveReportingStatus(elevatorSystemObject.ObjectID, PortNumber, state);
                    }
                }
                SendLiveHeartBeatMsg();
                // The handler is subscribed and the timer started only while the flag is false, so
                // later Connected events send their immediate heartbeat without adding a second
                // Elapsed handler.
                if (!liveReportingheartbeatInitialized)
                {
                    liveReportingheartBeatTimer.Elapsed += LiveReportingheartBeatTimer_Elapsed;
                    liveReportingheartBeatTimer.Start();
                }
                liveReportingheartbeatInitialized = true;
            }
            // Mirrors the Connected branch without touching the timer, which keeps ticking and
            // sending while the port is down.
            if (connectionState == ConnectionState.Disconnected && EsObject != null)
            {
                JalvaroElevatorObject elevatorSystemObject = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(EsObject.ObjectID);
                if (elevatorSystemObject != null)
                {
                    ElevatorDriverInstance.JournalOffline(elevatorSystemObject, PortNumber.ToString() + ": " +  Properties.Resources.LiveReportingPortStatus);
                    
                    JalvaroLiveReportingPorts.SetLiveReportingStatus(elevatorSystemObject.ObjectID, PortNumber, LiveReportingStatusEnum.Offline);
                }

            }
        }
       
        private void LiveReportingheartBeatTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Reading LiveReportingPacketID advances the shared counter, so each tick carries
                // a new ID.
                BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages.HeartBeat heartBeat = new HeartBeat
                {
                    MessageHeader =
                    {
                        PacketID = LiveReportingPacketID.ToString(CultureInfo.InvariantCulture)
                    }
                };
                SendLiveHeartBeatMessage(heartBeat.Serialize());
            }
            catch (ArgumentException ex)
            {
                string exMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  .HearBeatTimer_Elapsed().  Exception Details: Port > {2} : {0} \n {1}", ex.Message, ex.StackTrace, PortNumber);
                Helper.WriteErrorLog(exMessage);
                Helper.WriteTraceLog(exMessage);
            }
            finally
            {
                // Re-arms the one-shot timer even when the send threw, but not once UnInitailize
                // has cleared the flag.
                if (liveReportingheartbeatInitialized)
                {
                    liveReportingheartBeatTimer.Enabled = true;
                }
            }
        }
        

        private void SendLiveHeartBeatMsg()
        {
            HeartBeat heartBeat = new HeartBeat
            {
                MessageHeader =
                {
                    PacketID = LiveReportingPacketID.ToString(CultureInfo.InvariantCulture)
                }
            };
            SendLiveHeartBeatMessage(heartBeat.Serialize());
        }

        private void ProcessLiveReportingDataReceived(ClientConnection clientConnection, byte[] bytes, int byteToRead)
        {
            try
            {
                // Only the first byteToRead bytes of the buffer hold data; they are decoded as
                // ASCII and passed, with EsObject, to DispatchLiveReportData.
                var msg = Encoding.ASCII.GetString(bytes, 0, byteToRead);
                Helper.WriteTraceLog("LiveReport DataReceived : Port > " + PortNumber.ToString() + " : " + msg);
                ElevatorDriver.ElevatorInterface.DispatchLiveReportData(msg, EsObject);
            }
            catch (ArgumentException ex)
            {
                string exMessage = String.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.ProcessCallTypeDataReceived().Exception Details: Port > {1} : {0}", ex.Message, PortNumber);
                Helper.WriteErrorLog(exMessage);
                Helper.WriteTraceLog(exMessage);
            }
        }

        /// <summary>
        /// Sends nothing until Initailize has created the client. Only SocketException is caught
        /// and logged; other exceptions propagate to the caller.
        /// </summary>
        public void SendLiveHeartBeatMessage(byte[] data)
        {
            try
            {
                if (liveClient != null)
                {
                    Helper.WriteTraceLog("LiveReporting HeartBeat Message::"+ PortNumber.ToString() + ":"+  Encoding.ASCII.GetString(data));
                    liveClient.SendData(data);
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                string exMessage = String.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.SendLiveHeartBeatMessage().Exception Details: Port > {1} : {0}", ex.Message, PortNumber);
                Helper.WriteErrorLog(exMessage);
                Helper.WriteTraceLog(exMessage);
            }
        }

        /// <summary>
        /// The getter both increments and returns, wrapping at 999: a stored 998 returns 999, and
        /// the next read sees 999, resets to 0 and returns 1.
        /// </summary>
        public int LiveReportingPacketID
        {
            get
            {
                lock (ObjLiveReportingPacketID)
                {
                    if (liveReprotingPacketID == 999)
                    {
                        liveReprotingPacketID = 0;
                    }
                    return ++liveReprotingPacketID;
                }
            }

            // Stores the value as given; the next read returns it plus one, or 1 if it is 999.
            set
            {
                lock (ObjLiveReportingPacketID)
                {
                    liveReprotingPacketID = value;
                }
            }

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases only the timer; the client connection is closed through UnInitailize.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (liveReportingheartBeatTimer != null)
                liveReportingheartBeatTimer.Dispose();
        }
    }
}
