/*
 * Manages one elevator system connection. It holds the system's ids and server addresses, sorts
 * received datagrams into parallel queues by kind, and processes each queued message in that
 * queue's handler. AddToAppropriateQueue reads the packet type from the received bytes and
 * enqueues the message. The handlers acknowledge the packet and strip its four-byte id where
 * needed, then pass the payload to ElevatorDriver.ElevatorInterface.ProcessReceivedData. Outgoing
 * DEC packets registered through AddToTimeoutWatcher stay in the shared retry dictionary until a
 * DEC ack removes them or the retry callbacks give up. A separate one-shot timer marks a server
 * offline when its last heartbeat is too old.
 */
#region using .Net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

#endregion

#region using Intrusion.SharedLib

using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using OTISElevatorProtocolMessages.Messages;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager;

#endregion

#region using LanneDex.CrossFire.Common

using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;

using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Net;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Elevator.Common;
using MonotonicClockLibrary;


#endregion

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver
{
    
    /// <summary>
    /// Per-system runtime state, built from an OTISES data object. The offline timer and the retry
    /// logic both look the system up again by ObjectId, so ObjectId must keep matching the stored
    /// object.
    /// </summary>
    public class ElevatorSystem
    {
      /// <summary>
      /// Retry bookkeeping for outgoing DEC packets, keyed by packet id. It stays null until
      /// InitializeRetryTimer runs. AddToTimeoutWatcher, the DEC ack handler and both retry
      /// callbacks use it without a null check, so InitializeRetryTimer must be called before
      /// packets are registered or DEC acks are queued.
      /// </summary>
      public SharedTimerLogic _sharedTimer = null;

        ///  Offline Heartbeat Timer
        private System.Timers.Timer sharedTimerOffline = null;

        /// <summary>
        /// Flag to check if check Offline instance of SharedTimer is initialized
        /// </summary>
        private bool sharedTimerOfflineInitialized = false;
        /// <summary>
        /// guid of intrusion partition
        /// </summary>
        public Guid Guid { get; set; }
        
        /// <summary>
        /// Public partition id
        /// </summary>
        public int PartitionId { get; private set; }

        #region Private Variables

        /// <summary>
        /// Size of the packet id at the start of every unicast datagram. SendAck reads it as an
        /// Int32 at offset 0, and ProcessInteractiveMessage drops these bytes to get the payload.
        /// </summary>
        private const int PacketIdLength = 4;
        /// <summary>
        /// Indexed by QueueCollectionType cast to int. The constructor fills each slot and
        /// subscribes that slot's handler, and the routing and clean-up methods reach the queues
        /// only through this array.
        /// </summary>
        private ParallelQueueCollection[] _queueCollections = new ParallelQueueCollection[9];

        #endregion

        /// <summary>
        /// Trigger to check the status of server .
        /// </summary>
        public void InitializeOffilneCheck()
        {
            // AutoReset is false, so the timer fires once per Start. The Elapsed handler
            // re-enables it in its finally block, so the next check starts only after the current
            // one has finished and checks never overlap.
            // The timer is created, its Elapsed handler attached and the timer started only on the
            // first call; the flag set below stays true afterwards, so a later call keeps that timer.
            if (!sharedTimerOfflineInitialized)
            {
                // Timer.Interval is in milliseconds, so HbOfflineChkRetryInterval is taken as the
                // pause in milliseconds between the end of one offline check and the start of the
                // next.
                sharedTimerOffline = new System.Timers.Timer() { Interval = ElevatorDriver.Instance.AppConfigReader.HbOfflineChkRetryInterval , AutoReset=false };
                sharedTimerOffline.Elapsed += new System.Timers.ElapsedEventHandler(sharedTimerOffline_Elapsed);
                sharedTimerOffline.Start();
                
            }
            // Set after the block, so it is true on every return. The Elapsed handler's finally
            // block reads this flag before it re-arms the timer.
            sharedTimerOfflineInitialized = true;

        }

        /// <summary>
        /// callback function for offline check timer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sharedTimerOffline_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // All three exits, the missing-object return, the normal return and the catch, pass
            // through the finally block below. The one-shot timer is therefore re-armed however
            // this run ends.
            try
            {
                // The system object is fetched fresh on every tick, so the status flags compared
                // below are the current stored values, not a copy taken at construction.
                OTISES TOWObject = ElevatorSystemObject.FindElevatorSystemObject(ObjectId);

                if (TOWObject == null)
                { return; }

                // Server A is primary.. Verify server A and Server B status.

                if (TOWObject.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                    // Elapsed seconds are scaled to milliseconds and compared with
                    // HeartBeatTimeOut. For example, with a timeout of 5000 and a last heartbeat
                    // 6.2 s ago, 6200 > 5000 and the primary is set Offline. At 4.9 s, 4900 is not
                    // greater and nothing changes.
                    if ((MonotonicClockTimeSpan.Now()-LastHbRxedTimeServerA).TotalSeconds * 1000 > ElevatorDriver.Instance.AppConfigReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(TOWObject, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Primary);
                        }
                    }
                // The backup server is checked on its own, not in an else, so one tick can mark
                // both the primary and the backup offline.
                if (TOWObject.BackupCommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if ((MonotonicClockTimeSpan.Now() - LastHbRxedTimeServerB).TotalSeconds * 1000 > ElevatorDriver.Instance.AppConfigReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(TOWObject, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Backup);
                        }
                    
                    }
               return;
            }
            catch (Exception exception)
            {
                // Errors are written only when Diagnostics.Traceverbose is on. Otherwise a failed
                // check leaves no trace, and the next run still happens because of the finally
                // block.
                string body = string.Format(CultureInfo.InvariantCulture, "Exception:  ChkOfflineES_CallbackFromTOW Exception Details: {0}", exception.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, body);
                return;
            }
            finally
            {
                // The guard keeps the handler from touching sharedTimerOffline unless
                // InitializeOffilneCheck has created it. Setting Enabled to true restarts the
                // AutoReset=false timer for one more interval.
                if (sharedTimerOfflineInitialized)
                {
                    sharedTimerOffline.Enabled = true;
                }

            }
        }

        /// <summary>
        /// Indicates whether this intrusion object is enabled or not.
        /// </summary>
        public bool Enabled
        {
            // Each read creates a Helper and looks the stored OTISES object up by ObjectId. A
            // repeated read therefore reflects later changes to the stored object.
            get
            {
                Helper intrusionHelper = new Helper();
                OTISES objOTIS = intrusionHelper.FindObjectByObjectId(ObjectId, typeof(OTISES)).ToDataServiceObject() as OTISES;

                // When the lookup yields no OTISES object, the system is reported as disabled
                // rather than throwing.
                if (objOTIS != null)
                    return objOTIS.Enabled;
                return false;
            }
        }

        /// <summary>
        /// public object Id
        /// </summary>
        public int ObjectId { get; set; }

        /// <summary>
        /// Set once in the constructor from the object's ServerIPAddress. Unlike ServerIpAddress
        /// below, it is a snapshot and does not follow later changes.
        /// </summary>
        public string PrimaryServer { get; set; }

        /// <summary>
        /// Taken from the object's BackupIPAddress at construction.
        /// </summary>
        public string SecondaryServer { get; set; }

        /// <summary>
        /// The time HB last Received time. Sets and gets the time last Heartbeat received at elevator ,At Server A
        /// </summary>
        public MonotonicClockTimeSpan LastHbRxedTimeServerA { get; set; }

        /// <summary>
        /// The time HB last Received time. Sets and gets the time last Heartbeat received at elevator ,At Server B
        /// </summary>
        public MonotonicClockTimeSpan LastHbRxedTimeServerB { get; set; }

        /// <summary>
        /// Plain settable state with no logic here. The offline check reads the status on the
        /// OTISES object instead.
        /// </summary>
        public CommunicationStateEnum CommunicationStatus { get; set; }

        public CommunicationStateEnum CommunicationStatusServerA { get; set; }

        public CommunicationStateEnum CommunicationStatusServerB { get; set; }

        /// <summary>
        /// Looked up on every read, like Enabled. It returns an empty string, not null, when the
        /// object is not found.
        /// </summary>
        public string ServerIpAddress
        {
            get
            {
                Helper intrusionHelper = new Helper();
                OTISES obj = intrusionHelper.FindObjectByObjectId(ObjectId, typeof(OTISES)).ToDataServiceObject() as OTISES;

                if (obj != null)
                    return obj.ServerIPAddress;
                return "";
            }
        }

        /// <summary>
        /// Constructor for Elevator partition. 
        /// </summary>
        /// <param name="esObject">Elevator system Object</param>
        public ElevatorSystem(OTISES esObject)
        {
            // Identity is copied from the data object. ObjectId is the key the lookups in Enabled,
            // ServerIpAddress and the offline check depend on.
            ObjectId = esObject.ObjectID;
            Guid = esObject.GUID;
            PartitionId = esObject.PartitionID;
            // Both heartbeat times start at construction, so the first offline checks measure
            // elapsed time from now. A server that never sends a heartbeat is marked offline once
            // HeartBeatTimeOut passes.
            LastHbRxedTimeServerA = MonotonicClockTimeSpan.Now();
            LastHbRxedTimeServerB = MonotonicClockTimeSpan.Now();

            PrimaryServer = esObject.ServerIPAddress;
            SecondaryServer = esObject.BackupIPAddress;

            // Each queue gets its parallel worker count from configuration. Every name except the
            // outgoing-ack one carries the object id so trace output can tell systems apart.
            _queueCollections[(int)QueueCollectionType.OutGoingACk] = new ParallelQueueCollection(ElevatorDriver.Instance.AppConfigReader.ParallelOutGoingAckQueueCount, "Message outgoing Ack Queue Collection");
            _queueCollections[(int)QueueCollectionType.CardSwipeMsg] = new ParallelQueueCollection(ElevatorDriver.Instance.AppConfigReader.ParallelElevatorServerCardSwipeQueueCount , "Card swipe Message QueueColelction- Elevator" + esObject.ObjectID.ToString());
            _queueCollections[(int)QueueCollectionType.PinEntry] = new ParallelQueueCollection(ElevatorDriver.Instance.AppConfigReader.ParallelPinEntryDecUnicastQueueCount, "Pin Entry Message QueueColelction-Elevator" + esObject.ObjectID.ToString());
            _queueCollections[(int)QueueCollectionType.HBMsg] = new ParallelQueueCollection (ElevatorDriver.Instance.AppConfigReader.ParallelHeartBeatMessageQueueCount ,"HeartBeat Message QueueColelction-Elevator"+esObject.ObjectID.ToString());
            _queueCollections[(int)QueueCollectionType.iStarCSMsg] = new ParallelQueueCollection (ElevatorDriver.Instance.AppConfigReader.ParallelCCureCardSwipeMessageQueueCount, "istar Card swipe Message QueueColelction-Elevator" + esObject.ObjectID.ToString());
            _queueCollections[(int)QueueCollectionType.DecIncomingAcks] = new ParallelQueueCollection(ElevatorDriver.Instance.AppConfigReader.ParallelIncomingDecAckQueueCount, "DEC incoming acks Message QueueColelction-Elevator" + esObject.ObjectID.ToString());
            _queueCollections[(int)QueueCollectionType.Audit] = new ParallelQueueCollection(ElevatorDriver.Instance.AppConfigReader.ParallelAuditDecUnicastQueueCount, "audit Message QueueColelction-Elevator" + esObject.ObjectID.ToString());
            _queueCollections[(int)QueueCollectionType.DecOnline] = new ParallelQueueCollection(ElevatorDriver.Instance.AppConfigReader.ParallelDecOnlineDESUnicastQueueCount, "Dec Online Message QueueColelction-Elevator" + esObject.ObjectID.ToString());
            _queueCollections[(int)QueueCollectionType.DesIncomingAcks] = new ParallelQueueCollection(ElevatorDriver.Instance.AppConfigReader.ParallelIncomingDesAckQueueCount, "DES Incoming Ack Message QueueColelction-Elevator" + esObject.ObjectID.ToString());

            // Handlers are attached only after all queues exist. Each queue then calls its own
            // handler for every dequeued item, and several items may be handled at once up to that
            // queue's worker count.
            _queueCollections[(int)QueueCollectionType.OutGoingACk].processmessage += ParallelQueue_processoutgoingAckMessage;
            _queueCollections[(int)QueueCollectionType.CardSwipeMsg].processmessage += ParallelQueue_processCardSwipeMessage;
            _queueCollections[(int)QueueCollectionType.PinEntry].processmessage += ParallelQueue_processPinEntryMessage;
            _queueCollections[(int)QueueCollectionType.HBMsg].processmessage += ParallelQueue_processHBmessage;
            _queueCollections[(int)QueueCollectionType.iStarCSMsg].processmessage += ParallelQueue_processiStarCSmessage;
            _queueCollections[(int)QueueCollectionType.DecIncomingAcks].processmessage += ParallelQueue_processDecIncomingAcksmessage;
            _queueCollections[(int)QueueCollectionType.Audit].processmessage += ParallelQueue_processAuditmessage;
            _queueCollections[(int)QueueCollectionType.DecOnline].processmessage += ParallelQueue_processDecOnlinemessage;
            _queueCollections[(int)QueueCollectionType.DesIncomingAcks].processmessage += ParallelQueue_processDesIncomingAcksmessage;
        }

        /// <summary>
        /// Initialize the Retry timer
        /// </summary>
        public void InitializeRetryTimer()
        {
            // Creating this replaces any earlier SharedTimerLogic instance, and the new one starts
            // with its own dictionary of pending packets.
            _sharedTimer = new SharedTimerLogic(ElevatorDriver.Instance.AppConfigReader);
        }

        /// <summary>
        /// Handles DES online replies. The whole received buffer, including its leading packet id,
        /// goes to ProcessReceivedData as an AckNak, with the sender's address object as context.
        /// </summary>
        private void ParallelQueue_processDesIncomingAcksmessage(ParallelStatusQueueObject objqueueobject)
        {
            if (objqueueobject != null)
            {
                // The cast sits before the try block. Inside the try, only errors from processing
                // are caught and traced, with the sender's address when known.
                DesReceivedMessage objmsg = (DesReceivedMessage)objqueueobject.message;
                try
                {
                    if (objmsg != null)
                    {
                        var ipAddress = objmsg.ipAddress;
                        var rxData = objmsg.rxData;
                        var msgType = objmsg.msgtype;
                        ElevatorDriver.ElevatorInterface.ProcessReceivedData(typeof(AckNak), rxData, ipAddress);
                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing Desincoming Acks message from DES-" + objmsg.ipAddress?.ToString() + "Error" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Handles DEC online emergency requests that arrive as DES unicast.
        /// </summary>
        private void ParallelQueue_processDecOnlinemessage(ParallelStatusQueueObject objqueueobject)
        {
            if (objqueueobject != null)
            {
                DesReceivedMessage objmsg = (DesReceivedMessage)objqueueobject.message;
                try
                {
                    if (objmsg != null)
                    {
                        object ipAddress = objmsg.ipAddress;
                        byte[] rxData = objmsg.rxData;

                        // Called here to send the acknowledgement. The payload passed on below is
                        // a copy of the whole rxData, packet id included, not the stripped array
                        // this call returns.
                        ProcessInteractiveMessage(rxData, (IPEndPoint)ipAddress, MessageObjectType.DesUnicast);
                        // The context dictionary gives the DECOnline parser the sender's address,
                        // the interface's online DEC collection and the encryption flag, all under
                        // fixed string keys.
                        Dictionary<object, object> dict = new Dictionary<object, object>();
                        dict["IPADDRESS"] = ((IPEndPoint)ipAddress).Address;
                        dict["DECCollection"] = ElevatorDriver.ElevatorInterface.DictOnlineDECCollection;
                        dict["Encryption"] = objmsg.encryption;
                        string strMessage = "DEC Online msg received @@Time:  from IP Address:" + ((IPEndPoint)ipAddress).Address?.ToString();
                        Trace.WriteLineIf(Diagnostics.Traceverbose, strMessage);
                        // A private copy is handed on, so later changes to rxData through the
                        // queued message do not reach the parser.
                        byte[] data = new byte[rxData.Length];
                        Array.Copy(rxData, data, rxData.Length);
                        ElevatorDriver.ElevatorInterface.ProcessReceivedData(typeof(DECOnline), data, dict);
                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing Dec incoming Online message from DES-" + objmsg.ipAddress?.ToString() + "Error" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Handles DEC audit messages. The packet is acknowledged and its four-byte id stripped,
        /// then the payload is parsed as DECAuditMessageV2 with the sender's IP address as context.
        /// </summary>
        private void ParallelQueue_processAuditmessage(ParallelStatusQueueObject objQueueObject)
        {
            if (objQueueObject != null)
            {
                DesReceivedMessage objmsg = (DesReceivedMessage)objQueueObject.message;
                try
                {
                    if (objmsg != null)
                    {
                        object ipAddress = objmsg.ipAddress;
                        byte[] rxData = objmsg.rxData;

                        // With DECUnicast, the acknowledgement is sent through ReplyAck with that
                        // message type, and the returned array holds everything after the first
                        // four bytes.
                        byte[] pktdata = ProcessInteractiveMessage(rxData, (IPEndPoint)ipAddress, MessageObjectType.DECUnicast);
                        string strMessage = "DEC Audit msg received @@Time:  from IP Address:" + ((IPEndPoint)ipAddress).Address?.ToString();
                        Trace.WriteLineIf(Diagnostics.Traceverbose, strMessage);
                        byte[] data = new byte[pktdata.Length];
                        Array.Copy(pktdata, data, pktdata.Length);
                        ElevatorDriver.ElevatorInterface.ProcessReceivedData(typeof(DECAuditMessageV2), data, ((IPEndPoint)ipAddress).Address);
                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing Dec incoming Audit message from Dec-" + objmsg.ipAddress?.ToString() + "Error" + ex.Message);
                    }
                }
            }

        }

        /// <summary>
        /// Handles DEC acks for packets this system sent. The first four bytes are the id of the
        /// acknowledged packet, and removing that id from the retry dictionary stops further
        /// resends, since both retry callbacks check ContainsKey first.
        /// </summary>
        private void ParallelQueue_processDecIncomingAcksmessage(ParallelStatusQueueObject objQueueObject)
        {
            if (objQueueObject != null)
            {
                DesReceivedMessage objmsg = (DesReceivedMessage)objQueueObject.message;
                try
                {
                    if (objmsg != null)
                    {
                        object ipAddress = objmsg.ipAddress;
                        // BitConverter uses the machine's byte order. The id therefore has to be
                        // encoded the same way as the PacketId stored by AddToTimeoutWatcher, or
                        // the lookup below finds nothing.
                        var id = BitConverter.ToInt32(objmsg.rxData, 0);

                        //Remove the packet from shared timer
                        if (_sharedTimer.SharedTimerDictionary.ContainsKey(id))
                        {
                            SharedTimerMessage removedObj;
                            _sharedTimer.SharedTimerDictionary.TryRemove(id, out removedObj);
                        }

                        // The timestamp is local time with millisecond precision. The same text
                        // goes to both the verbose switch and the card-swipe-response switch.
                        string strMessage = "DEC Unicast ACK msg response received for Pack ID=" + id +" @@Time: "+ DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + " from IP Address:" + ((IPEndPoint)ipAddress).Address?.ToString();
                        Trace.WriteLineIf(Diagnostics.Traceverbose, strMessage);
                        Trace.WriteLineIf(Diagnostics.TraceCardswipeResponse, strMessage);
                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing Dec incoming Ack Dec-" + objmsg.ipAddress?.ToString() + "Error" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Handles card swipes queued by AddToiStarCardSwipeQueue. The fields of the
        /// ProcessLandingMatrix object are unpacked and passed unchanged to
        /// ElevatorDriver.Instance.ProcessLandingMatrix.
        /// </summary>
        private void ParallelQueue_processiStarCSmessage(ParallelStatusQueueObject objQueueObject)
        {
            if (objQueueObject != null)
            {
                ProcessLandingMatrix objmsg = (ProcessLandingMatrix)objQueueObject.message;
                try
                {
                    if (objmsg != null)
                    {
                        var EsObjId = objmsg.esObjectId;
                        var KioskIndex = objmsg.KioskIndex;
                        var kiosk = objmsg.kioskObjectID;
                        var personId = objmsg.personalId;
                        var cardswipeMessageType = objmsg.cardSwipeMessageType;
                        var call_time = objmsg.initCallTime;
                        ElevatorDriver.Instance.ProcessLandingMatrix(personId, EsObjId, KioskIndex, kiosk, cardswipeMessageType, call_time);
                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        // Only the personnel id is logged here, since this message carries no IP
                        // address.
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing iStar Card swipe for personnel-" + objmsg.personalId.ToString() + "Error" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Handles heartbeats. No acknowledgement is sent and no bytes are stripped, so the full
        /// buffer is parsed as HeartBeatV2.
        /// </summary>
        private void ParallelQueue_processHBmessage(ParallelStatusQueueObject objQueueObject)
        {
            if (objQueueObject != null)
            {
                DesReceivedMessage objmsg = (DesReceivedMessage)objQueueObject.message;
                try
                {
                    if (objmsg != null)
                    {
                        object ipAddress = objmsg.ipAddress;
                        byte[] rxData = objmsg.rxData;

                        // Unlike the other handlers, the whole endpoint object is passed under
                        // IPADDRESS, not just its Address. The parser also receives the
                        // interface's elevator system dictionary, presumably to update the
                        // matching system.
                        Dictionary<object, object> dict = new Dictionary<object, object>();
                        dict["IPADDRESS"] = ipAddress;
                        dict["ESCollection"] = ElevatorDriver.ElevatorInterface._dictElevatorSystem;

                        ElevatorDriver.ElevatorInterface.ProcessReceivedData(typeof (HeartBeatV2), rxData, dict);

                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing HB for server-" + objmsg.ipAddress?.ToString() + "Error" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Handles DEC PIN entries. The packet is acknowledged as DECUnicast and its id stripped,
        /// then the payload is parsed as PinCodeMessage with the sender's address.
        /// </summary>
        private void ParallelQueue_processPinEntryMessage(ParallelStatusQueueObject objQueueObject)
        {
            if (objQueueObject != null)
            {
                DesReceivedMessage objmsg = (DesReceivedMessage)objQueueObject.message;
                try
                {
                    if (objmsg != null)
                    {
                        object ipAddress = objmsg.ipAddress;
                        byte[] rxData = objmsg.rxData;
                        MessageObjectType msgType = objmsg.msgtype;

                        // The message type is fixed to DECUnicast here rather than taken from
                        // msgType. AddToAppropriateQueue only routes PinCodeEntry packets that
                        // arrived as DECUnicast, so the two agree.
                        byte[] pktdata = ProcessInteractiveMessage(rxData, (IPEndPoint)ipAddress, MessageObjectType.DECUnicast);
                        string strMessage = "DEC PinCode msg received @@Time:  from IP Address:" + ((IPEndPoint)ipAddress).Address?.ToString();
                        Trace.WriteLineIf(Diagnostics.Traceverbose, strMessage);
                        byte[] data = new byte[pktdata.Length];
                        Array.Copy(pktdata, data, pktdata.Length);
                        ElevatorDriver.ElevatorInterface.ProcessReceivedData(typeof(PinCodeMessage), data, ((IPEndPoint)ipAddress).Address);
                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing Pin Entry for Dec-" + objmsg.ipAddress?.ToString() + "Error" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Handles security credential (card swipe) data from a DES. The packet is acknowledged as
        /// DesUnicast and its id stripped, then the payload is parsed as DecSecurityCredentialData.
        /// </summary>
        private void ParallelQueue_processCardSwipeMessage(ParallelStatusQueueObject objQueueObject)
        {
            if (objQueueObject != null)
            {
                DesReceivedMessage objmsg = (DesReceivedMessage)objQueueObject.message;
                try
                {
                    if (objmsg != null)
                    {
                        object ipAddress = objmsg.ipAddress;
                        byte[] rxData = objmsg.rxData;

                        byte[] pktdata = ProcessInteractiveMessage(rxData, (IPEndPoint)ipAddress, MessageObjectType.DesUnicast);
                        string strMessage = "DEC Security Credential  msg received @@Time:  from IP Address:" + ((IPEndPoint)ipAddress).Address?.ToString();
                        Trace.WriteLineIf(Diagnostics.Traceverbose, strMessage);
                        byte[] data = new byte[pktdata.Length];
                        Array.Copy(pktdata, data, pktdata.Length);
                        ElevatorDriver.ElevatorInterface.ProcessReceivedData(typeof(DecSecurityCredentialData), data, ((IPEndPoint)ipAddress).Address);
                    }
                }
                catch (Exception ex)
                {
                    if (objmsg != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while processing Card swipe message received from DES -" + objmsg.ipAddress?.ToString() + "Error" + ex.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Sends a queued acknowledgement through the communication manager, using the IP string,
        /// packet id and message type carried in the SendAck object.
        /// </summary>
        private void ParallelQueue_processoutgoingAckMessage(ParallelStatusQueueObject objqueueobject)
        {
            if (objqueueobject != null)
            {
                SendAck objsendack = (SendAck)objqueueobject.message;
                try
                {
                    if (objsendack != null)
                    {
                        ElevatorDriver.ElevatorInterface.CommunicationManager.ReplyAck(objsendack.ip, objsendack.pcktid, 1, objsendack.msgtype);
                    }
                }
                catch (Exception ex)
                {
                    if (objsendack != null)
                    {
                        Trace.WriteLineIf(Diagnostics.Traceverbose, "Error occured while sending Ack for pcktid-" + objsendack.pcktid.ToString() + "for IP:" + objsendack.ip + "Error" + ex.Message);
                    }
                }
            }
        }

        #region Process Receive Data
        /// <summary>
        /// Acknowledges a unicast packet and returns its payload without the leading packet id. For
        /// a 20-byte rxData it sends an ack for the Int32 at bytes 0 to 3 and returns a 16-byte
        /// array copied from bytes 4 to 19. Any message type other than DesUnicast or DECUnicast
        /// gets no ack and returns null.
        /// </summary>
        public byte[] ProcessInteractiveMessage(byte[] rxData, IPEndPoint ipendpoint, Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager.MessageObjectType msgType)
        {

            switch (msgType)
            {
                case (MessageObjectType.DesUnicast):
                    {
                        SendAck(rxData, ipendpoint, msgType);
                        // The size is rxData.Length minus 4, so a buffer shorter than four bytes
                        // makes the array length negative and throws. Callers catch this in their
                        // own try blocks.
                        byte[] pktdata = new byte[rxData.Length - PacketIdLength];
                        Array.Copy(rxData, PacketIdLength, pktdata, 0, pktdata.Length);
                        return pktdata;
                    }
                case (MessageObjectType.DECUnicast):
                    {
                        SendAck(rxData, ipendpoint, msgType);
                        byte[] pktdata = new byte[rxData.Length - PacketIdLength];
                        Array.Copy(rxData, PacketIdLength, pktdata, 0, pktdata.Length);
                        return pktdata;
                    }
            }

            return null;
        }

        /// <summary>
        /// Adds the Data to corresponding Queues
        /// </summary>
        /// <param name="ipAddress">IP Address of the remote system.</param>
        /// <param name="rxData">Received Data</param>
        /// <param name="size">Size of Data</param>
        public void AddToAppropriateQueue(object ipAddress, byte[] rxData, int size, CommunicationManager.MessageObjectType msgtype, bool encryption)
        {
            try
            {
                ParallelStatusQueueObject item = new ParallelStatusQueueObject
                {
                    message = new DesReceivedMessage() { ipAddress = ipAddress, msgtype = msgtype, rxData = rxData, size = size, encryption = encryption }
                };
                switch (msgtype)
                {
                    case MessageObjectType.Heartbeat:
                        _queueCollections[(int)QueueCollectionType.HBMsg].Enqueue(item);
                        break;

                    case MessageObjectType.DesUnicast:

                        // The packet type follows the four-byte id in a plain packet, but is read
                        // at offset 10 when the packet is encrypted.
                        PacketType packetType = 0;
                        if (encryption)
                        {
                            packetType = (PacketType)BitConverter.ToInt16(rxData, 10);
                        }
                        else
                        {
                            packetType = (PacketType)BitConverter.ToInt16(rxData, PacketIdLength);
                        }
                        
                        // The three checks compare against different values, so one packet lands
                        // on at most one queue even though they are not chained with else.
                        if (packetType == PacketType.DesIsOnlineReply)
                        {
                            _queueCollections[(int)QueueCollectionType.DesIncomingAcks].Enqueue(item);
                        }
                        
                        if (packetType == PacketType.SecurityCredentialData)
                        {
                            _queueCollections[(int)QueueCollectionType.CardSwipeMsg].Enqueue(item);
                        }

                        if(packetType == PacketType.DecOnlineEmergencyRequest)
                        {
                            _queueCollections[(int)QueueCollectionType.DecOnline].Enqueue(item);
                        }
                        break;
                    // DEC unicast packets use the same offset rule. Online replies go to the ack
                    // queue that clears retries, audit data to the audit queue and PIN entries to
                    // the PIN queue.
                    case MessageObjectType.DECUnicast:
                        PacketType pktType = 0;
                        if (encryption)
                        {
                            pktType = (PacketType)BitConverter.ToInt16(rxData, 10);
                        }
                        else
                        {
                            pktType = (PacketType)BitConverter.ToInt16(rxData, PacketIdLength);
                        }

                        if (pktType == PacketType.DecIsOnlineReply)
                        {
                            _queueCollections[(int)QueueCollectionType.DecIncomingAcks].Enqueue(item);
                        }

                        if(pktType == PacketType.AuditData)
                        {
                            _queueCollections[(int)QueueCollectionType.Audit].Enqueue(item);
                        }
                        
                        if(pktType == PacketType.PinCodeEntry)
                        {
                            _queueCollections[(int)QueueCollectionType.PinEntry].Enqueue(item);
                        }

                        break;
                }

            }
            catch (Exception)
            {
                
            }
        }

        
        #endregion

        #region Process Received and transmit  Data

        /// <summary>
        /// Reads the packet id from the first four bytes and replies at once through ReplyAck with
        /// the sender's address as a string. The reply goes out on the calling worker's thread, not
        /// through the outgoing-ack queue.
        /// </summary>
        private void SendAck(byte[] rxData, IPEndPoint ipendpoint, Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager.MessageObjectType msgType)
        {
            int id = BitConverter.ToInt32(rxData, 0);
            string ip = ipendpoint.Address.ToString();
            ParallelStatusQueueObject item = new ParallelStatusQueueObject
            {
                message = new SendAck
                {
                    ip = ip,
                    msgtype = msgType,
                    pcktid = id

                }
            };
            ElevatorDriver.ElevatorInterface.CommunicationManager.ReplyAck(ip, id, 1, msgType);
        }
        #endregion

        #region Begin-Cardswipe Proceessing

        /// <summary>
        /// Queues a landing-matrix request for the iStar card swipe queue, whose handler forwards
        /// it to ElevatorDriver.Instance.ProcessLandingMatrix.
        /// </summary>
        public void AddToiStarCardSwipeQueue(ProcessLandingMatrix objLandingMatrix)
        {
            _queueCollections[(int)QueueCollectionType.iStarCSMsg].Enqueue(new ParallelStatusQueueObject() { message = objLandingMatrix });
        }


        #endregion End-Cardswipe Proceessing
		
        /// <summary>
        /// Cancels and clears the queues in parallel. A failure in one queue is caught inside its
        /// own lambda, so it does not stop the others from being cancelled.
        /// </summary>
        public void Uninitialize()
        {

            try
            {
                // Any() on the array tests only its length, not whether its slots are filled. A
                // null slot throws inside the inner try and is skipped.
                if (_queueCollections.Any())
                {
                    Parallel.ForEach(_queueCollections, parallelQueueCollection =>

                    {
                        try
                        {
                            parallelQueueCollection.CancellationTokenSource.Cancel();
                            parallelQueueCollection.Clear();
                        }
                        catch (Exception)
                        {

                        }

                    }
                    );
                }

                var objsharedTimer = _sharedTimer;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Empties the queues and the pending retry dictionary. Unlike Uninitialize it leaves the
        /// cancellation tokens alone.
        /// </summary>
        public void ClearData()
        {
            try
            {
                if (_queueCollections.Any())
                {
                    Parallel.ForEach(_queueCollections, parallelQueueCollection =>
                    {
                        try
                        {
                            parallelQueueCollection.Clear();
                        }
                        catch (Exception)
                        {

                        }
                    }

                        );
                }

                // Clearing the dictionary also stops retries already scheduled, because both retry
                // callbacks do nothing when the packet id is no longer present.
                if (_sharedTimer != null && _sharedTimer.SharedTimerDictionary != null)
                {
                    _sharedTimer.SharedTimerDictionary.Clear();
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Adds Message data to the SharedTimer objct
        /// </summary>
        /// <param name="message"></param>
        /// <param name="retryTimeOutMilliseconds"></param>
        /// <param name="msgType"></param>
        public void AddToTimeoutWatcher(SharedTimerMessage message, int retryTimeOutMilliseconds, CommonEnum.PacketDataType msgType)
        {
            switch (msgType)
            {
                case CommonEnum.PacketDataType.Clm:
                    message.TimeoutCallback = SendDecDataCLM_CallbackFromTOW;
                    break;

                case CommonEnum.PacketDataType.Dlm:
                    message.TimeoutCallback = SendDecData_CallbackFromTOW;
                    break;

            }
            //update the packet ID in global messages
            _sharedTimer.SharedTimerDictionary.TryAdd(message.PacketId, message);
        }

        /// <summary>
        /// Sends the Card Swiperesponse to the reader.
        /// </summary>
        /// <param name="objectimermessage"></param>
        private void SendDecData_CallbackFromTOW(SharedTimerMessage objectimermessage)
        {
            // Resends while the packet is still pending, unacked and under NumberOfRetries. With
            // NumberOfRetries at 3, timeouts at RetryTime 0, 1 and 2 resend and raise it to 3, and
            // the next timeout removes the entry. That makes three resends after the first send.
            var message = objectimermessage;
            try
            {
                if (_sharedTimer.SharedTimerDictionary.ContainsKey(message.PacketId))
                {
                   
                    var sharedTimerMessage = _sharedTimer.SharedTimerDictionary[message.PacketId];
                    // The retry count comes from the message passed in, while the Acked flag is
                    // read from the entry stored in the dictionary.
                    if (message.RetryTime < ElevatorDriver.ElevatorInterface._configReader.NumberOfRetries && sharedTimerMessage != null && !sharedTimerMessage.Acked)
                    {
                        message.RetryTime += 1;
                        ElevatorDriver.ElevatorInterface.CommunicationManager.SendPacket(message.Data, message.IpAddress, message.Encryption);
                        // ReceivedTime is refreshed in UTC after the resend and written back with
                        // AddOrUpdate below, so the stored entry reflects this attempt.
                        message.ReceivedTime = DateTime.UtcNow;

                        string strMessage = "DEC Unicast msg send for Allowed Floors with Pack ID=" + message.PacketId + " @@Time: " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt")+" to IP Address:" + message.IpAddress;

                        Trace.WriteLineIf(Diagnostics.Traceverbose, strMessage);

                        _sharedTimer.SharedTimerDictionary.AddOrUpdate(message.PacketId, message, (key, value) => message);
                    }
                    else
                    {
                        // Once the limit is reached or the packet is acked, the entry is removed
                        // through SharedTimerLogic rather than straight from the dictionary.
                        _sharedTimer.RemoveFromSharedTimer(message.PacketId);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same retry rule as SendDecData_CallbackFromTOW, but for CLM packets. It traces each
        /// resend with its retry count under the card-swipe-dispatch switch and logs exceptions
        /// instead of discarding them.
        /// </summary>
        private void SendDecDataCLM_CallbackFromTOW(SharedTimerMessage objectimermessage)
        {
            SharedTimerMessage message = objectimermessage;
            try
            {
                if (_sharedTimer.SharedTimerDictionary.ContainsKey(message.PacketId))
                {
                    SharedTimerMessage sharedTimerMessage = _sharedTimer.SharedTimerDictionary[message.PacketId];
                    // The count is compared before it is raised. A packet registered with
                    // RetryTime 0 is therefore resent exactly NumberOfRetries times unless an ack
                    // removes it first.
                    if (message.RetryTime < ElevatorDriver.ElevatorInterface._configReader.NumberOfRetries && sharedTimerMessage != null && !sharedTimerMessage.Acked)
                    {
                        message.RetryTime += 1;
                        ElevatorDriver.ElevatorInterface.CommunicationManager.SendPacket(message.Data, message.IpAddress, message.Encryption);
                        message.ReceivedTime = DateTime.UtcNow;

                        string strMessage = "DEC Unicast msg for Authorized Floors: with Pack ID=" + message.PacketId + " with RetryCount = " + message.RetryTime + " to IP Address:" + message.IpAddress;
                        Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch, strMessage);
                        _sharedTimer.SharedTimerDictionary.AddOrUpdate(message.PacketId, message, (key, value) => message);
                    }
                    else
                    {
                        _sharedTimer.RemoveFromSharedTimer(message.PacketId);
                    }
                }
            }
            catch (Exception ex)
            {
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception:  SendDecDataCLM_CallbackFromTOW  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, strMessage);
            }
        }
    }
}
