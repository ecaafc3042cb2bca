/*
 * Keeps one elevator system's runtime state, registers the instance in a shared dictionary under
 * its object ID, and runs two one-shot timers that send heartbeats and status checks over up to
 * ten TCP connection managers, five ELI and five EDA. Addresses, poll time and the enabled flag
 * are not stored here; they are read from the cached VeldadexES on every property access.
 * PollTimeLocal, ExemptionGroup and NumberOfFloors are copied once at construction. Card-reader
 * requests for landings, car panels and direct elevator access are queued on a high-priority task
 * scheduler, and the queuing call returns at once. SendESConfiguration and
 * SendDOPClearMaskConfiguration turn a kiosk's stored landing matrices into masks keyed by call
 * type and pass them to the mask senders, with call type 0 handled on its own path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.SessionResource;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using System.Threading;
using System.Threading.Tasks;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using LanneDex.CrossFire.Common.Shared;
using System.Collections.Concurrent;
using System.Text;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;


namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// Represents an elevator system and its communication with the group controllers.
    /// </summary>
    public partial class ElevatorSystem
    {
        #region Event enums and constants

        private CommunicationStateEnum _communicationStatus;
        #endregion
        #region Public Properties

        /// <summary>
        /// Gets or sets the object id.
        /// </summary>
        public int ObjectID { get; set; }

        /// <summary>
        /// Gets the enabled.
        /// </summary>
        /// <value>The enabled.</value>
        public bool Enabled
        {
            get
            {
                // Each read looks the system up in the cache by ObjectID, so the value follows
                // cache updates. It falls back to false when no cached system matches, for example
                // after ObjectID is set to an ID that has no cached entry.
                BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES elevatorSystem = FindElevatorSystemObjectfromCache(ObjectID);
                if (elevatorSystem != null)
                {
                    return elevatorSystem.Enabled;
                }
                return false;
                
            }
        } 

        /// <summary>
        /// Gets the primary IP address.
        /// </summary>
        /// <value>The primary IP address.</value>
        public string PrimaryIPAddress
        {
            get
            {
                // Like the other cache-backed properties, this returns string.Empty rather than
                // null when no cached system matches ObjectID, so callers test for an empty
                // address.
                BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES elevatorSystem = FindElevatorSystemObjectfromCache(ObjectID);
                if (elevatorSystem != null)
                {
                    return elevatorSystem.ServerIPAddress;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the poll time.
        /// </summary>
        /// <value>The poll time.</value>
        public int PollTime
        {
            get
            {
                // Reads the live cached poll time. The heartbeat timer uses PollTimeLocal instead,
                // which is copied once in the constructor, so a later cache change here does not
                // alter the interval of a heartbeat timer already created.
                BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES elevatorSystem = FindElevatorSystemObjectfromCache(ObjectID);
                if (elevatorSystem != null)
                {
                    return elevatorSystem.PollTime;
                }
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the poll time local.
        /// </summary>
        /// <value>The poll time local.</value>
        public int PollTimeLocal { get; set; }

        /// <summary>
        /// Gets or sets the exemption group.
        /// </summary>
        /// <value>The exemption group.</value>
        public int ExemptionGroup { get; set; }

        /// <summary>
        /// Gets or sets the number of floors.
        /// </summary>
        /// <value>The number of floors.</value>
        public int NumberOfFloors { get; set; }

        /// <summary>
        /// Gets the back up IP address.
        /// </summary>
        /// <value>The back up IP address.</value>
        public string BackUpIPAddress
        {
            get
            {
                // Same cache lookup as the primary address, with string.Empty when the system is
                // not cached.
                BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES elevatorSystem = FindElevatorSystemObjectfromCache(ObjectID);
                if (elevatorSystem != null)
                {
                    return elevatorSystem.BackupIPAddress;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Last heart beat received time
        /// </summary>
        public DateTime LastHBRxedTime { get; set; }

        /// <summary>
        /// Gives Unique Id of the Elevator System
        /// </summary>
        public Guid Guid { get; set; }
        #endregion

        #region Private Members

        /// <summary>
        /// One-shot heartbeat timer. The finally blocks of both timer handlers re-arm it, so the
        /// next tick is scheduled only after a handler has finished.
        /// </summary>
        private System.Timers.Timer _heartBeatTimer;
        /// <summary>
        /// Set after the first successful StartHeartBeatTimers call. It keeps later calls from
        /// attaching the Elapsed handler again, and it tells the handlers' finally blocks that
        /// _heartBeatTimer exists and may be re-enabled. It stays false if creating the timer
        /// throws.
        /// </summary>
        private bool _syncheartbeatInitialized;

        /// <summary>
        /// One-shot timer whose interval is AppConfigReader.HeartBeatTimeOut in milliseconds; its
        /// handler asks each connection to check its online status.
        /// </summary>
        private System.Timers.Timer _heartBeatTimeoutTimer;
        private bool _syncheartbeatTimeoutInitialized;

        /// <summary>
        /// Any of the ten connection managers may be null. Both timer handlers skip null ones, so
        /// only connections that have been created receive heartbeats and status checks.
        /// </summary>
        internal TCPCommunicationManager _tcpClientCommManager_Primary;
        internal TCPCommunicationManager _tcpClientCommManager_Backup;


        internal TCPCommunicationManager _tcpClientCommManager_ELIServerC;
        internal TCPCommunicationManager _tcpClientCommManager_ELIServerD;
        internal TCPCommunicationManager _tcpClientCommManager_ELIServerE;

        internal TCPCommunicationManager _tcpEdaClientCommManager_Primary;
        internal TCPCommunicationManager _tcpEdaClientCommManager_Backup;

        internal TCPCommunicationManager _tcpEdaClientCommManager_ServerC;
        internal TCPCommunicationManager _tcpEdaClientCommManager_ServerD;
        internal TCPCommunicationManager _tcpEdaClientCommManager_ServerE;

        private uint _senderMessageID;


        private int callState = 1;

        private int noOfPassengers = 1;

        private int lifts = 255;
        #endregion

        internal ConcurrentDictionary<string, TCPCommunicationManager> _KCEGCControllersELIAddresses = new ConcurrentDictionary<string, TCPCommunicationManager>();
        internal ConcurrentDictionary<uint, CommandStructure> _senderMsgIdCollection = new ConcurrentDictionary<uint, CommandStructure>();

        ReaderWriterLockSlim _readWriteLockMessageID = new ReaderWriterLockSlim();
        internal ConcurrentDictionary<string, TCPCommunicationManager> _KCEGCControllersEDAAddresses = new ConcurrentDictionary<string, TCPCommunicationManager>();

        private readonly object _lockObj = new object();

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the ElevatorSystem class
        /// </summary>
        /// <param name="esObject">The es object.</param>
        public ElevatorSystem(VeldadexES esObject)
        {
            // Identity, poll time, exemption group and floor count are copied once here, and the
            // sender message ID starts at 1. The instance is added to the dictionary before either
            // timer is started.
            ObjectID = esObject.ObjectID;
            Guid = esObject.GUID;
            GetSenderMessageID = 1;
            // A PollTime of 5 gives a heartbeat interval of 5 × 1000 = 5000 ms in
            // StartHeartBeatTimers. A value of 0 or less makes that Timer constructor throw; the
            // exception is logged and no heartbeat timer runs.
            PollTimeLocal = esObject.PollTime;
            ExemptionGroup = esObject.ExemptionGroup;
            NumberOfFloors = esObject.NumberOfFloors;
            AddtoDictionary(esObject.ObjectID, this);
            // The heartbeat timer is started first and then the timeout timer. Both start counting
            // during construction, before any connection manager is assigned, which is why the
            // handlers skip managers that are still null.
            StartHeartBeatTimers();
            StartHeartBeatTimeOutTimers();
        } 
        #endregion
        /// <summary>
        /// Gets the ELI Server C.
        /// </summary>
        /// <value>The ELI Server C.</value>
        public string ELIServerC {
            get
            {
                // Servers C, D and E use the same cache lookup as the primary and backup addresses
                // and return string.Empty when the system is not cached.
                VeldadexES es = FindElevatorSystemObjectfromCache(ObjectID);
                if (es != null)
                {
                    return es.ServerCELIIPAddress;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the ELI Server D.
        /// </summary>
        /// <value>The ELI Server D.</value>
        public string ELIServerD {
            get
            {
                VeldadexES es = FindElevatorSystemObjectfromCache(ObjectID);
                if (es != null)
                {
                    return es.ServerDELIIPAddress;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the ELI Server E.
        /// </summary>
        /// <value>The ELI Server E.</value>
        public string ELIServerE {
            get
            {
                VeldadexES es = FindElevatorSystemObjectfromCache(ObjectID);
                if (es != null)
                {
                    return es.ServerEELIIPAddress;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Processes the landing dispatch event.
        /// </summary>
        /// <param name="dopClosedEntity">The DOP closed entity.</param>
        /// <param name="IPAdd">The IP add.</param>
        public static void ProcessDispatchEvent(DOPClosedEntity dopClosedEntity, string IPAdd)
        {
            // Static pass-through to the journal. UserId is cast to uint and DestinationFloor to
            // byte; in the default unchecked context these casts wrap rather than throw, so a
            // destination floor of 300 is journaled as 44.
            JournalEvents.JornalLandingSelection((uint)dopClosedEntity.UserId, dopClosedEntity.DopFloorId, (byte)dopClosedEntity.DestinationFloor, IPAdd, dopClosedEntity.Sides, dopClosedEntity.IsTimeoutExceeded);
        }
        /// <summary>
        /// Processes the cop dispatch event.
        /// </summary>
        /// <param name="copClosedEntity">The cop closed entity.</param>
        /// <param name="IPAdd">The IP add.</param>
        public static void ProcessCOPDispatchEvent(COPClosed copClosedEntity, string IPAdd)
        {
            // Same journal pattern for a car operating panel request, identified by ElevatorId
            // instead of the landing DOP floor ID.
            JournalEvents.JornalCopLandingSelection((uint)copClosedEntity.UserId, copClosedEntity.ElevatorId, (byte)copClosedEntity.DestinationFloor, IPAdd, copClosedEntity.Sides, copClosedEntity.IsTimeoutExceeded);
        }
        /// <summary>
        /// Processes the transportation dispatch event.
        /// </summary>
        /// <param name="transportationMessageEntity">The transportation message entity.</param>
        /// <param name="IPAdd">The IP add.</param>
        /// <param name="strPersonType">Type of the str person.</param>
        public static void ProcessTransportationDispatchEvent(TransportationMessage transportationMessageEntity, string IPAdd, string strPersonType)
        {
            // Journals the serving elevator, person type, destination floor and side. Unlike the
            // two methods above, DestinationFloor is passed without a byte cast.
            JournalEvents.JornalTransportationMessage((uint)transportationMessageEntity.UserId, transportationMessageEntity.ServingElevatorId, strPersonType, transportationMessageEntity.DestinationFloor, IPAdd, transportationMessageEntity.DestinationSide);
        }
        /// <summary>
        /// Starts the heart beat timers.
        /// </summary>
        public void StartHeartBeatTimers()
        {
            try
            {
                // AutoReset is false, so the timer fires once per start and stays stopped until an
                // Elapsed handler sets Enabled back to true. The interval is PollTimeLocal seconds
                // converted to milliseconds.
                _heartBeatTimer = new System.Timers.Timer(PollTimeLocal * 1000)
                {
                    AutoReset = false
                };

                // Only the first successful call attaches the handler and starts the timer; the
                // flag keeps later calls from subscribing again.
                if (_syncheartbeatInitialized == false)
                {
                    _heartBeatTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.heartBeatTimer_Elapsed);
                    _heartBeatTimer.Start();
                }
                _syncheartbeatInitialized = true;
            }
            catch (Exception e)
            {
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.StartHeartBeatTimers().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Mirrors StartHeartBeatTimers for the status-check timer. HeartBeatTimeOut is used
        /// directly as milliseconds. A non-positive value makes the constructor throw; the
        /// exception is caught and logged and the flag stays false.
        /// </summary>
        public void StartHeartBeatTimeOutTimers()
        {
            try
            {
                _heartBeatTimeoutTimer = new System.Timers.Timer(AppConfigReader.HeartBeatTimeOut)
                {
                    AutoReset = false
                };

                if (_syncheartbeatTimeoutInitialized == false)
                {
                    _heartBeatTimeoutTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.heartBeatTimeOutTimer_Elapsed);
                    _heartBeatTimeoutTimer.Start();
                }
                _syncheartbeatTimeoutInitialized = true;
            }
            catch (Exception e)
            {
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.StartHeartBeatTimeOutTimers().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }
        }

        public void ProcessLandingMatrix(uint personalID, VeldadexESDOP kiosk, VeldadexESFloor kioskFloorIndex, JournalLogMessageTypes cardSwipeMessageType, long initCallTime, DataServiceObject dso)
        {
            // Returns as soon as ProcessLM is queued. The catch covers only failures while
            // scheduling, because exceptions thrown inside ProcessLM end up on the returned task,
            // which is neither kept nor awaited.
            try
            {
                // Runs on the VeldadexServerComponent.HighPriorityTask scheduler, so card-reader
                // requests are not queued behind ordinary pool work.
                Task.Factory.StartNew(() => ProcessLM(personalID, kiosk, kioskFloorIndex, cardSwipeMessageType, initCallTime, dso), CancellationToken.None, TaskCreationOptions.None, VeldadexServerComponent.HighPriorityTask);
            }
            catch (Exception e)
            {
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLandingMatrix().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }
        }

        #region Timer Handle Callbacks
        /// <summary>
        /// With no synchronizing object, System.Timers.Timer raises this on a thread-pool thread.
        /// It sends an ELI heartbeat on each non-null ELI connection (primary, backup, C, D, E) and
        /// then an Rcgif heartbeat on each non-null EDA connection, in the same order.
        /// </summary>
        private void heartBeatTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (_tcpClientCommManager_Primary != null)
                {
                    _tcpClientCommManager_Primary.SendEliHeartBeat();
                }
                if (_tcpClientCommManager_Backup != null)
                {
                    _tcpClientCommManager_Backup.SendEliHeartBeat();
                }
                if (_tcpClientCommManager_ELIServerC != null)
                {
                    _tcpClientCommManager_ELIServerC.SendEliHeartBeat();
                }
                if (_tcpClientCommManager_ELIServerD != null)
                {
                    _tcpClientCommManager_ELIServerD.SendEliHeartBeat();
                }
                if (_tcpClientCommManager_ELIServerE != null)
                {
                    _tcpClientCommManager_ELIServerE.SendEliHeartBeat();
                }

                if (_tcpEdaClientCommManager_Primary != null)
                {
                    _tcpEdaClientCommManager_Primary.SendRcgifHeartBeat();
                }
                if (_tcpEdaClientCommManager_Backup != null)
                {
                    _tcpEdaClientCommManager_Backup.SendRcgifHeartBeat();
                }
                if (_tcpEdaClientCommManager_ServerC != null)
                {
                    _tcpEdaClientCommManager_ServerC.SendRcgifHeartBeat();
                }
                if (_tcpEdaClientCommManager_ServerD != null)
                {
                    _tcpEdaClientCommManager_ServerD.SendRcgifHeartBeat();
                }
                if (_tcpEdaClientCommManager_ServerE != null)
                {
                    _tcpEdaClientCommManager_ServerE.SendRcgifHeartBeat();
                }
            }
            catch (ArgumentException exception)
            {
                // Only ArgumentException is logged here. Any other exception from a send skips the
                // remaining sends of this tick and leaves the handler, while the finally block
                // still runs.
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.heartBeatTimer_Elapsed().Exception Details: {0}", exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }
            finally
            {
                // Re-arms both one-shot timers, not just this one, even after an exception, so the
                // cycle continues. Each flag check keeps a timer that was never created from being
                // touched.
                if (_syncheartbeatInitialized == true)
                    _heartBeatTimer.Enabled = true;

                if (_syncheartbeatTimeoutInitialized == true) _heartBeatTimeoutTimer.Enabled = true;
            }

        }

        /// <summary>
        /// Status-check counterpart of the heartbeat handler. Each non-null ELI connection checks
        /// its ELI online status and each non-null EDA connection checks its Rcgif online status,
        /// in the same ten-connection order.
        /// </summary>
        private void heartBeatTimeOutTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                if (_tcpClientCommManager_Primary != null)
                {
                    _tcpClientCommManager_Primary.CheckEliOnlineStatus();
                }
                if (_tcpClientCommManager_Backup != null)
                {
                    _tcpClientCommManager_Backup.CheckEliOnlineStatus();
                }
                if (_tcpClientCommManager_ELIServerC != null)
                {
                    _tcpClientCommManager_ELIServerC.CheckEliOnlineStatus();
                }
                if (_tcpClientCommManager_ELIServerD != null)
                {
                    _tcpClientCommManager_ELIServerD.CheckEliOnlineStatus();
                }
                if (_tcpClientCommManager_ELIServerE != null)
                {
                    _tcpClientCommManager_ELIServerE.CheckEliOnlineStatus();
                }

                if (_tcpEdaClientCommManager_Primary != null)
                {
                    _tcpEdaClientCommManager_Primary.CheckRcgifOnlineStatus();
                }
                if (_tcpEdaClientCommManager_Backup != null)
                {
                    _tcpEdaClientCommManager_Backup.CheckRcgifOnlineStatus();
                }
                if (_tcpEdaClientCommManager_ServerC != null)
                {
                    _tcpEdaClientCommManager_ServerC.CheckRcgifOnlineStatus();
                }
                if (_tcpEdaClientCommManager_ServerD != null)
                {
                    _tcpEdaClientCommManager_ServerD.CheckRcgifOnlineStatus();
                }
                if (_tcpEdaClientCommManager_ServerE != null)
                {
                    _tcpEdaClientCommManager_ServerE.CheckRcgifOnlineStatus();
                }
            }
            catch (ArgumentException exception)
            {
                // As in the heartbeat handler, only ArgumentException is caught and logged; other
                // exception types skip the remaining checks of this tick.
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.heartBeatTimeOutTimer_Elapsed().Exception Details: {0}", exception.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }
            finally
            {
                // This handler also re-arms the heartbeat timer, so either handler can restart a
                // timer that has fired and stopped.
                if (_syncheartbeatInitialized == true) _heartBeatTimer.Enabled = true;

                if (_syncheartbeatTimeoutInitialized == true) _heartBeatTimeoutTimer.Enabled = true;
            }
        }
        #endregion

        /// <summary>
        /// Method to handle requests for landing matrix from user initiated from VirtualKiosk
        /// </summary>
        public void ProcessLandingMatrixEliV1(uint personalID, VeldadexESDOP kiosk, VeldadexESFloor kioskFloorIndex, JournalLogMessageTypes cardSwipeMessageType, long initCallTime)
        {
            // Same queuing pattern as ProcessLandingMatrix, but it schedules ProcessLMForEliV1
            // without a DataServiceObject; only scheduling failures reach the catch.
            try
            {
                Task.Factory.StartNew(() => ProcessLMForEliV1(personalID, kiosk, kioskFloorIndex, cardSwipeMessageType, initCallTime), CancellationToken.None, TaskCreationOptions.None, VeldadexServerComponent.HighPriorityTask);
            }
            catch (Exception e)
            {
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLandingMatrix().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Method to handle requests for direct elevator access map from user initiated from VirtualKiosk
        /// </summary>
        public void ProcessEelvatorDirectAccess(uint personalID, VeldadexESElevatorDirectCall eda, VeldadexESElevatorDirectDoorMap edaDoorMap, JournalLogMessageTypes cardSwipeMessageType, long initCallTime, DataServiceObject dso)
        {
            // Queues ProcessElevatorDirectMap with the direct-call object and its door map on the
            // high-priority scheduler. As with the landing requests, the task is not awaited, so
            // its own exceptions do not reach this catch.
            try
            {
                Task.Factory.StartNew(() => ProcessElevatorDirectMap(personalID, eda, edaDoorMap, cardSwipeMessageType, initCallTime, dso), CancellationToken.None, TaskCreationOptions.None, VeldadexServerComponent.HighPriorityTask);

            }
            catch (Exception e)
            {
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLandingMatrix().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Method to handle requests for landing matrix from user initiated from VirtualKiosk
        /// </summary>
        public void ProcessLandingMatrixForCop(uint personalID, VeldadexESCOP cop, JournalLogMessageTypes cardSwipeMessageType, long initCallTime, DataServiceObject dso)
        {
            // Queues ProcessLMForCop, which takes the COP object in place of a kiosk and floor; it
            // uses the same fire-and-forget scheduling as the other request entry points.
            try
            {
                Task.Factory.StartNew(() => ProcessLMForCop(personalID, cop, cardSwipeMessageType, initCallTime, dso), CancellationToken.None, TaskCreationOptions.None, VeldadexServerComponent.HighPriorityTask);
            }
            catch (Exception e)
            {
                string exceptionString = string.Format(CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ProcessLandingMatrixForCop().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(exceptionString, EventLogEntryType.Error);
            }

        }

        /// <summary>
        /// Resolves the kiosk and its elevator system and splits KioskIndex into floor ID and kiosk
        /// index. When isConnectedMask is true, it passes an empty uint mask to ProcessDopClearMask
        /// on the given channel. A missing kiosk or system ends the call silently.
        /// </summary>
        internal void SendDOPClearMaskConfiguration(int kioskObjectID, bool isConnectedMask, bool isDisconnectedMask, ElevatorChannelType channel, int callType)
        {
            int kioskIndex = 0; int floorId = 0;
            VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskID(kioskObjectID);// kiosk object 
            if (kiosk == null)
            {
                return;
            }
            // The system comes from the kiosk's ElevatorGUID, so it is the kiosk's own system,
            // which need not be this instance.
            VeldadexES elevatorSystem = ElevatorSystem.FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
            if (elevatorSystem == null)
            {
                return;
            }
            // BitConverter.GetBytes follows the machine's byte order. On little-endian hardware
            // byte 0 is the low byte, so a KioskIndex of 0x0305 (773) gives floorId 5 and
            // kioskIndex 3.
            byte[] arrfloorKioskIdx = BitConverter.GetBytes(kiosk.KioskIndex);
            kioskIndex = arrfloorKioskIdx[1];
            floorId = arrfloorKioskIdx[0];
            VeldadexESFloor kioskFloorObject = FloorObject.FindFloorObjectByFloorId(floorId, elevatorSystem.ObjectID);

            if (kiosk != null && elevatorSystem != null)
            {
                if (isConnectedMask == true)
                {
                    // A zero-length mask is passed; the kiosk, floor object and channel identify
                    // the target.
                    uint[] tempMask = new uint[0];

                    ProcessDopClearMask(kioskIndex, floorId, elevatorSystem, tempMask, isConnectedMask, kiosk, kioskFloorObject, channel);

                }
            }

        }

        /// <summary>
        /// Builds the kiosk's connected masks, disconnected masks or both, keyed by call type, and
        /// passes them to the senders. The two flags are checked independently, so both branches
        /// run when both are true.
        /// </summary>
        internal void SendESConfiguration(int kioskObjectID, bool isConnectedMask, bool isDisconnectedMask, ElevatorChannelType channel, bool isBlank = false)
        {
            int kioskIndex = 0; int floorId = 0;
            VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskID(kioskObjectID);// kiosk object 
            if (kiosk == null)
            {
                return;
            }
            // As in SendDOPClearMaskConfiguration, the system comes from the kiosk's GUID, and
            // byte 0 of KioskIndex is the floor ID and byte 1 the kiosk index.
            VeldadexES elevatorSystem = ElevatorSystem.FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
            if (elevatorSystem == null)
            {
                return;
            }
            byte[] arrfloorKioskIdx = BitConverter.GetBytes(kiosk.KioskIndex);
            kioskIndex = arrfloorKioskIdx[1];
            floorId = arrfloorKioskIdx[0];
            VeldadexESFloor kioskFloorObject = FloorObject.FindFloorObjectByFloorId(floorId, elevatorSystem.ObjectID);

            if (kiosk != null && elevatorSystem != null)
            {
                if (isConnectedMask == true)
                {
                    CoreDSO[] landingMatrixDopObjects = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kiosk.ObjectID);  // not way to know call type, hence fetching all and then filtering 
                    // fetch schedule LM objects
                    CoreDSO[] scheduleLMObjects = ServerObjects.SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kiosk.ObjectID);

                    // Continues when either source exists. With no DOP records the dictionary
                    // starts empty, and only the schedule matrices contribute.
                    if ((landingMatrixDopObjects != null) || (null != scheduleLMObjects))
                    {
                        ConcurrentDictionary<int, CallTypeStructure> callTypeMask = new ConcurrentDictionary<int, CallTypeStructure>();

                        #region Dop Connected CallType Coding
                        if (null != landingMatrixDopObjects)
                        {
                            #region For Loop 2nd
                            foreach (CoreDSO dopCallType in landingMatrixDopObjects)
                            {
                                VeldadexESDOPConnectedDisconnectedLandingMatrix dopCallTypeConnectedDisconnected = dopCallType.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;

                                if (null != dopCallTypeConnectedDisconnected)
                                {
                                    VeldadexESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dopCallTypeConnectedDisconnected.ConnectedLandingMatrixID);

                                    if ((null != defaultLandingMatrix) && (defaultLandingMatrix.LandingMatrixValues != null))
                                    {
                                        byte[] mask = (byte[])defaultLandingMatrix.LandingMatrixValues;

                                        // Shorter matrices are zero-padded to MAX_LP_FLOOR_COUNT,
                                        // so in a 10-byte matrix every floor past the tenth
                                        // becomes 0. Longer matrices keep their length.
                                        if (mask.Length < LiftKOMConstants.MAX_LP_FLOOR_COUNT)
                                        {
                                            Array.Resize(ref mask, LiftKOMConstants.MAX_LP_FLOOR_COUNT);
                                        }

                                        CallTypeStructure callTypeMaskStructure = new CallTypeStructure();
                                        callTypeMaskStructure.CallTypeId = dopCallTypeConnectedDisconnected.CallType;
                                        // Copying gives each entry its own array. Without the
                                        // copy, a mask that needed no padding would share the
                                        // cached LandingMatrixValues array.
                                        callTypeMaskStructure.Mask = new byte[mask.Length];
                                        Array.Copy(mask, callTypeMaskStructure.Mask, mask.Length);
                                        // The dictionary is keyed by call type, so when two DOP
                                        // records share a call type, the later one in the array
                                        // replaces the earlier one.
                                        callTypeMask[dopCallTypeConnectedDisconnected.CallType] = callTypeMaskStructure;
                                    }
                                }
                            }
                            #endregion For Loop 2nd
                        }
                        #endregion Dop Connected CallType Coding

                        #region Schedule Landing Matrix CallType Coding

                        // Schedule landing matrices are merged after the DOP masks. The returned
                        // dictionary replaces callTypeMask, so the manual-action pass below works
                        // on the combined result.
                        callTypeMask = Utilities.Helper.AggregateLandingMatricesForSchedules(scheduleLMObjects, callTypeMask);
                        foreach (KeyValuePair<int, CallTypeStructure> item in callTypeMask)
                        {
                            // Manual actions for the elevator system are applied last, to the
                            // merged connected mask of each call type.
                            item.Value.Mask = ManualActionServerObject.GetActiveManualActionLandingMatrix(item.Value.Mask, elevatorSystem);

                            
                            if (callTypeMask.ContainsKey(item.Key))
                            {
                                callTypeMask[item.Key].Mask = item.Value.Mask;
                            }
                        }
                        #endregion --Schedule Landing Matrix CallType Coding
                        if (callTypeMask.Count > 0)
                        {
                            foreach (KeyValuePair<int, CallTypeStructure> item in callTypeMask)
                            {
                                // Call type 0 goes alone through the ELI V1 sender with the
                                // system's floor count and true as the sixth argument. It is then
                                // removed so it is not sent again with the other call types.
                                if (item.Value.CallTypeId == 0)
                                {
                                    // Array.Copy widens each byte to a uint, one element per
                                    // floor. tempMask is MAX_LP_FLOOR_COUNT long, and positions
                                    // past the mask's length stay 0.
                                    uint[] tempMask = new uint[BRAVEBEX.Elevator.Veldadex.ProtocolMessages.SessionResource.LiftKOMConstants.MAX_LP_FLOOR_COUNT];
                                    Array.Copy(item.Value.Mask, tempMask, item.Value.Mask.Length);

                                    ProcessCreatedDefaultLandingMatrixForEliV1(kioskIndex, floorId, tempMask, elevatorSystem, elevatorSystem.NumberOfFloors, true, kiosk, kioskFloorObject, channel);
                                    CallTypeStructure removedItem = new CallTypeStructure();
                                    // Removing an entry while enumerating is allowed on
                                    // ConcurrentDictionary, whose enumerator does not throw when
                                    // the collection changes.
                                    callTypeMask.TryRemove(item.Key, out removedItem);
                                }
                            }

                            // Only the non-zero call types remain and are sent in one call with
                            // their count. With call types 0, 2 and 5 present, the count passed is
                            // 2.
                            if (callTypeMask.Count > 0)
                            {
                                ProcessCreatedDefaultLandingMatrix(kioskIndex, floorId, callTypeMask, elevatorSystem, callTypeMask.Count, isConnectedMask, kiosk, kioskFloorObject, channel);
                            }
                        }//--if (callTypeMask.Count > 0)

                    }//-- for DOP Connected Landing Matrices and Schedule Landing Matrices
                }

                // Only DOP records are read here, through DisconnectedLandingMatrixID; schedule
                // matrices do not contribute to the disconnected masks.
                if (isDisconnectedMask == true)
                {
                    // fetch DOP level LM objects
                    CoreDSO[] landingMatrixDopObjects = DOPConnectedDisconnectedCallType.FindLandingMatrixDopObject(kiosk.ObjectID);  // not way to know call type, hence fetching all and then filtering 

                    if (null != landingMatrixDopObjects)
                    {
                        ConcurrentDictionary<int, CallTypeStructure> callTypeMask = new ConcurrentDictionary<int, CallTypeStructure>();
                        foreach (CoreDSO dopCallType in landingMatrixDopObjects)
                        {
                            VeldadexESDOPConnectedDisconnectedLandingMatrix dopCallTypeConnectedDisconnected = dopCallType.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;

                            if (null != dopCallTypeConnectedDisconnected)
                            {
                                VeldadexESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dopCallTypeConnectedDisconnected.DisconnectedLandingMatrixID);

                                if ((null != defaultLandingMatrix) && (defaultLandingMatrix.LandingMatrixValues != null))
                                {
                                    // A repeated call type keeps its existing entry and only its
                                    // DisconnectedMask is replaced, so the last record for a call
                                    // type wins.
                                    if (callTypeMask.ContainsKey(dopCallTypeConnectedDisconnected.CallType))
                                    {
                                        callTypeMask[dopCallTypeConnectedDisconnected.CallType].DisconnectedMask = ManualActionServerObject.GetActiveManualActionLandingMatrix((byte[])defaultLandingMatrix.LandingMatrixValues, elevatorSystem);
                                    }
                                    else
                                    {
                                        CallTypeStructure callTypeMaskStructure = new CallTypeStructure();
                                        callTypeMaskStructure.CallTypeId = dopCallTypeConnectedDisconnected.CallType;
                                        // Unlike the connected branch, the matrix is neither
                                        // padded nor copied first. DisconnectedMask briefly holds
                                        // the cached array and is then replaced by the
                                        // manual-action helper's result.
                                        callTypeMaskStructure.DisconnectedMask = (byte[])defaultLandingMatrix.LandingMatrixValues;
                                        callTypeMaskStructure.DisconnectedMask = ManualActionServerObject.GetActiveManualActionLandingMatrix(callTypeMaskStructure.DisconnectedMask, elevatorSystem);
                                        callTypeMask[dopCallTypeConnectedDisconnected.CallType] = callTypeMaskStructure;
                                    }
                                }
                            }
                        }


                        if (callTypeMask.Count > 0)
                        {
                            foreach (KeyValuePair<int, CallTypeStructure> item in callTypeMask)
                            {
                                if (item.Value.CallTypeId == 0)
                                {
                                    uint[] tempMask = new uint[BRAVEBEX.Elevator.Veldadex.ProtocolMessages.SessionResource.LiftKOMConstants.MAX_LP_FLOOR_COUNT];
                                    // Same widening copy as the connected path. A mask shorter
                                    // than MAX_LP_FLOOR_COUNT leaves trailing zeros in tempMask.
                                    Array.Copy(item.Value.DisconnectedMask, tempMask, item.Value.DisconnectedMask.Length);

                                    // The sixth argument is false here, where the connected branch
                                    // passes true, and call type 0 is again removed after it is
                                    // sent.
                                    ProcessCreatedDefaultLandingMatrixForEliV1(kioskIndex, floorId, tempMask, elevatorSystem, elevatorSystem.NumberOfFloors, false, kiosk, kioskFloorObject, channel);
                                    CallTypeStructure removedItem = new CallTypeStructure();
                                    callTypeMask.TryRemove(item.Key, out removedItem);
                                }
                            }

                            if (callTypeMask.Count > 0)
                            {
                                // The remaining call types are sent together with false in place
                                // of isConnectedMask, matching the disconnected case.
                                ProcessCreatedDefaultLandingMatrix(kioskIndex, floorId, callTypeMask, elevatorSystem, callTypeMask.Count, false, kiosk, kioskFloorObject, channel);
                            }
                        }

                    }    //---for Dop Disconnected}
                }
            }
        }
    }
}
