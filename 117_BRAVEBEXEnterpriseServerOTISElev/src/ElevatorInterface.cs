/*
 * Connects the OTIS elevator driver's network layer to its per-system ElevatorSystem objects. The
 * shared CommunicationManager raises incoming packets, and these are routed to a system found by
 * primary IP, backup IP or kiosk, then queued there; decoded message types become operation
 * strategies. Outgoing DEC allowed-floor and authorized-floor messages are built in the configured
 * ICD version's format. Each gets a 4-byte packet id from a process-wide counter, is sent, and is
 * registered with the owning system's timeout watcher. A background loop started by
 * InitializeHeartBeat sends heartbeats and marks servers offline when their last heartbeat is too
 * old, until Uninitialize cancels it.
 */
using static BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorDriver;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MonotonicClockLibrary;
using OTISElevatorProtocolMessages.Messages;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.CommunicationManager;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationStrategies;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using TransportLibrary.v2;
using Timer = System.Threading.Timer;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver
{
    /// <summary>
    /// Owns one CommunicationManager shared by every elevator system it holds, so
    /// InitializeHeartBeat and Uninitialize start and stop communication for all systems at once.
    /// </summary>
    public class ElevatorInterface
    {
        /// <summary>
        /// Size in bytes of the packet id that CreatePacket puts in front of every outgoing payload
        /// and that ProcessInteractiveMessage strips from incoming unicast packets.
        /// </summary>
        private const int PacketIdLength = 4;
        private System.Timers.Timer sharedTimerHb, sharedTimerOffline;

        /// <summary>
        /// to accesss the communication manager for class calls
        /// </summary>
        public readonly CommunicationManager.CommunicationManager CommunicationManager;
        #region Public Variables

        /// <summary>
        /// A shared read-only dictionary to hold all the existing doors in the application
        /// </summary>
        public readonly ConcurrentDictionary<ElevatorIpStructure, Dictionary<int, bool>> DictOnlineDECCollection =
            new ConcurrentDictionary<ElevatorIpStructure, Dictionary<int, bool>>();

        /// <summary>
        /// Supplies the heartbeat timeout, heartbeat interval, retry timeout and offline-check
        /// interval read by the methods below.
        /// </summary>
        public readonly OtisAppconfigReader _configReader;
        #endregion
        /// <summary>
        /// May be null; ProcessReceivedData checks it and its counter before incrementing card
        /// swipes per second.
        /// </summary>
        private readonly ElevatorSystemPerformanceCounters _performanceCounters;
        /// <summary>
        /// Set true at the end of a successful InitializeHeartBeat and cleared by Uninitialize.
        /// </summary>
        private bool sharedTimerHbInitialized;
        /// <summary>
        /// When this equals 1, PreapareClmPacketandSend logs the authorized-floor message but
        /// neither sends it nor registers it for timeouts.
        /// </summary>
        private readonly int _testEnvironmentPerformanceTesting;
        /// <summary>
        /// Chooses the message layout: 1 selects the V1 DEC message classes, and any other value
        /// selects the mapping formats that also carry rear-door floors.
        /// </summary>
        public int IcdVersion;

        #region Private Variables

        /// <summary>
        /// A readonly dictionary to hold all the Elevator objects created in the driver
        /// </summary>
        public readonly ConcurrentDictionary<int, ElevatorSystem> _dictElevatorSystem =
            new ConcurrentDictionary<int, ElevatorSystem>();

        /// <summary>
        /// Static, so every instance draws ids from one counter; each constructor reseeds it with a
        /// random start value.
        /// </summary>
        private static int _sendPacketId;

        /// <summary>
        /// Cancelled by Uninitialize; the SendHeartBeat loop checks it before each pass and before
        /// each elevator system.
        /// </summary>
        public CancellationTokenSource TokenSource = new CancellationTokenSource();

        /// <summary>
        /// Static counter of credential-data messages, reset to 1 by the constructor and written to
        /// the trace before each increment.
        /// </summary>
        private static int _cradSwipeMsgCounter;

        private Timer hbTimer, hbTimeroffline;

        /// <summary>
        /// Caches one connected UDP client per IP address for GetUdpClient.
        /// </summary>
        private ConcurrentDictionary<string, ClientConnection> _udpClientConnectionCollection =
            new ConcurrentDictionary<string, ClientConnection>();

        #endregion

        private readonly object _sendPacketIdLock = new object();

        /// <summary>
        /// This constructor used to initialize all instances required for OTIS Eelvator driver  
        /// </summary>
        public ElevatorInterface(OtisAppconfigReader configReaderObject, ElevatorSystemPerformanceCounters performanceCounters)
        {
            // Any exception here is logged and swallowed, so the instance can exist with
            // CommunicationManager still null; SendHeartBeat checks for that before sending.
            try
            {
                _configReader = configReaderObject;
                _performanceCounters = performanceCounters;
                _testEnvironmentPerformanceTesting = configReaderObject.TestEnvironmentPerformanceTesting;
                // A stored ICD heartbeat configuration takes priority, and its major version
                // decides IcdVersion.
                var icdConfigObject = OTISICDheartbeatConfigObject.FindICDHeartBeatConfigValues();
                if (icdConfigObject != null)
                {
                    IcdVersion = icdConfigObject.MajorICDVersion;
                }
                else
                {
                    // Without that configuration, the final value comes from the OTISDriver
                    // ICDVersion system variable, which defaults to 2 when it is not set.
                    IcdVersion = configReaderObject.IcdVersion;
                    IcdVersion = CcureSystemVariablesLocal.GetSystemVariableInt("OTISDriver", "ICDVersion", 2);
                }
                //create an instance of communication manager to be used by all elevators 
                CommunicationManager = new CommunicationManager.CommunicationManager(_configReader);

                //assign the method to be called when Elevator controller receives a data packet
                CommunicationManager.DataReceivedFromElevatorController +=
                    communicationManager_DataReceivedFromElevatorController;

                // Random().Next() gives a start value in the range 0 to int.MaxValue - 1, so the
                // first packet id is that value plus one.
                _sendPacketId = new Random().Next();

                _cradSwipeMsgCounter = 1;
            }
            catch (Exception ex)
            {
                // Log Message
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ElevatorInterface Constructor  Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// this function add the packet to the correct queue where the msg has been transmitted to elevator server 
        /// </summary>
        /// <param name="ipAddress">IP adress where the Msg has been Transmitted</param>
        /// <param name="rxData">packet under use</param>
        /// <param name="size">receive Size</param>
        /// <param name="msgType">Unicast or Dispatch msg>timerMessage</param>
        /// <param name="encryption">Encryption Enable or Disable</param>
        private void SendtoAppropriateEsObject(Object ipAddress, byte[] rxData, int size, MessageObjectType msgType, bool encryption)
        {
            // The sender is expected to be an IPEndPoint; any other object makes the cast throw
            // InvalidCastException.
            var ipAddressRead = ((IPEndPoint) ipAddress).Address.ToString();
            // Routing order is primary server IP first, then backup server IP, then kiosk IP. A
            // match at one stage ends the search even if that system is not in the dictionary.
            // When nothing matches, the packet is dropped.
            var esOtis = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressPrimary(ipAddressRead);
            if (esOtis != null)
            {
                if (_dictElevatorSystem.ContainsKey(esOtis.ObjectID))
                {
                    _dictElevatorSystem[esOtis.ObjectID].AddToAppropriateQueue(ipAddress, rxData, size, msgType, encryption);
                }
            }
            else
            {
                var esBackup = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressBackup(ipAddressRead);
                if (esBackup != null)
                {
                    if (_dictElevatorSystem.ContainsKey(esBackup.ObjectID))
                    {
                        _dictElevatorSystem[esBackup.ObjectID].AddToAppropriateQueue(ipAddress, rxData, size, msgType, encryption);
                    }
                }
                else
                {
                    // Kiosk packets go to the elevator system whose GUID the kiosk record names,
                    // but only when that system is in the local dictionary.
                    var kiosk = KioskObject.FindKioskObjectByIPAddress(ipAddressRead);
                    if (kiosk != null)
                    {
                        var esForKiosk = ElevatorSystemObject.FindElevatorSystemByGuid(kiosk.ElevatorGUID);
                        if (esForKiosk != null && _dictElevatorSystem.ContainsKey(esForKiosk.ObjectID))
                        { 
                            _dictElevatorSystem[esForKiosk.ObjectID]
                                .AddToAppropriateQueue(ipAddress, rxData, size, msgType, encryption);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// This function stops the timer call for HB call and 
        /// Close all the connection with Kiosk and display
        /// ALso stops the timers and release its objects for external resource handling
        /// This function is called by driver to uninitialise all Elevator
        /// </summary>
        public void Uninitialize()
        {
            // Cancelling first lets the heartbeat loop exit at its next check, which can be up to
            // one heartbeat interval later because of its sleep.
            TokenSource.Cancel();
            sharedTimerHbInitialized = false;
            // Stops the shared communication layer before the per-system cleanup below.
            CommunicationManager.UnInitializeCommunication();
            if (sharedTimerHb != null)
            {
                sharedTimerHb.Enabled = false;
                sharedTimerHb.Close();
                sharedTimerHb.Dispose();
            }
            if (sharedTimerOffline != null)
            {
                sharedTimerOffline.Enabled = false;
                sharedTimerOffline.Close();
                sharedTimerOffline.Dispose();
            }
            // Each system's Uninitialize runs in parallel. The entries stay in the dictionary, so
            // they are still found by lookups after shutdown.
            Parallel.ForEach(_dictElevatorSystem, elevatorSystem =>
            {
                elevatorSystem.Value.Uninitialize();
            });
        }

        /// <summary>
        /// This fucntion is called by ES server to add the current ES to local collection
        /// Stores all new Elevator Objects in a thread-safe concurrent dictionary - protected by 
        /// a lock
        /// </summary>
        /// <param name="esObject">To add Existing ES object to ES Dictionary</param>
        public void AddToEsDictionary(ElevatorSystem esObject)
        {
            // Indexer assignment both inserts and overwrites, so adding a second object with the
            // same ObjectId replaces the first without uninitializing it.
            _dictElevatorSystem[esObject.ObjectId] = esObject;
        }

        /// <summary>
        /// remove an Elevator object from locally maintained elevator dictionary
        /// This fucntion is called by ES server to remove the current ES from local collection
        /// </summary>
        /// <param name="objectId">to the particular selected objID from ES Dictionary</param>
        /// <returns>true for success removal of ES else false</returns>
        public bool RemoveFromEsDictionary(int objectId)
        {
            // TryRemove leaves esObject null when no entry has this id, so the method then returns
            // false and uninitializes nothing.
            ElevatorSystem esObject;
            //remove this elevator from the collection of Elevator in service
            _dictElevatorSystem.TryRemove(objectId, out esObject);
            //cleanup the functions for a graceful shutdown 
            if (esObject != null)
                esObject.Uninitialize();

            if (esObject != null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Return the ES by elevatorguid
        /// </summary>
        /// <param name="elevatorGuid"> To get particular ES object for elevator Guid</param>
        /// <returns>KVP for </returns>
        public ElevatorSystem GetEsByElevatorGuid(Guid elevatorGuid)
        {
            // Scans every entry because the dictionary is keyed by object id, not GUID. If several
            // systems share a GUID, the first one enumerated is returned. The result is null when
            // none match.
            var elevatorSystemObjectArray =
                (from kvp in _dictElevatorSystem where kvp.Value.Guid == elevatorGuid select kvp).ToArray();
            if (elevatorSystemObjectArray.Count() > 0)
            {
                return elevatorSystemObjectArray[0].Value;
            }
            return null;
        }

        /// <summary>
        /// <param name="ipAddress">
        /// Ip adress of the receive packet
        /// </param>
        /// <param name="rxData">
        /// receive byte array size
        /// </param>
        /// <param name="size">
        /// receive byte array size
        /// </param>
        /// <param name="msgtype">
        /// The byte[] Packet necoming for processing
        /// </param>
        /// <param name="encryption">
        /// Encryption Flag informcation
        /// </param>
        /// this function invoke the  function to add the packet to correct Elevator for processing
        /// </summary>
        private void communicationManager_DataReceivedFromElevatorController(Object ipAddress, byte[] rxData, int size, MessageObjectType msgtype, bool encryption)
        {
            // Subscribed in the constructor, so every packet the CommunicationManager receives
            // comes through here before it reaches a system's queue.
            SendtoAppropriateEsObject(ipAddress, rxData, size, msgtype, encryption);
        }

        /// <summary>
        /// This function is called by elevator to process a particular packet as assigned by the message type
        /// </summary>
        /// <param name="messageType"> message type of the indicated received packet for processing</param>
        /// <param name="rxData">receive packet which requested for operation</param>
        /// <param name="arg">dessired object to pass to indicate information</param>
        public void ProcessReceivedData(Type messageType, byte[] rxData, object arg)
        {
            //concrete strategies for elevator operation interface
            ElevatorOperationStrategy concreteStrategy = null;

            // A null or unrecognised message type leaves the strategy null, and that null strategy
            // is still given to ElevatorOperation below.
            if (messageType != null)
            {
                if (messageType == typeof(HeartBeatV2))
                {
                    concreteStrategy = new Heartbeat();
                }
                else if (messageType == typeof(DECOnline))
                {
                    concreteStrategy = new OnlineDEC();
                }
                else if (messageType == typeof(DECAuditMessageV2))
                {
                    concreteStrategy = new DECAudit();
                }
                else if (messageType == typeof(PinCodeMessage))
                {
                    concreteStrategy = new DecPinCode();
                }
                else if (messageType == typeof(DecSecurityCredentialData))
                {
                    // Traces the arrival tick and the counter value before the increment, so each
                    // credential message is logged with its own sequence number.
                    Trace.WriteIf(Diagnostics.Traceverbose, "Message ReceivedTime @#" + DateTime.Now.Ticks);

                    var intTempCardSwipeMsgCounter = _cradSwipeMsgCounter;
                    Trace.WriteIf(Diagnostics.Traceverbose, "Message Received Counter @#" + intTempCardSwipeMsgCounter);
                    concreteStrategy = new DecSecurityCredentialDataStrategy();
                    _cradSwipeMsgCounter++;

                    // Both the counter set and its card-swipe counter may be absent, and each is
                    // checked before Increment.
                    if (_performanceCounters != null)
                    {
                        if (_performanceCounters.CardSwipesPerSecond != null)
                        {
                            _performanceCounters.CardSwipesPerSecond.Increment();                        
                        }
                    }
                }
            }

            // invoke the function to parse the Data as received in Packet and send to respective elevator
            var elevatorOperation = new ElevatorOperation(concreteStrategy);
            // The chosen strategy parses rxData with arg; this class does not look at the data
            // itself.
            elevatorOperation.SetProcessDeviceDataStrategy(rxData, arg);
        }


        /// <summary>
        /// This function is used to initialize communication of packets
        /// Start sending heartbeats for all the Elevator added in Configuration file
        /// period of timer is dependent on the hb interval read from configuration file
        /// </summary>
        public void InitializeHeartBeat()
        {
            try
            {
                // Communication must be up before the heartbeat thread starts, because the
                // thread's first pass calls SendHeartBeat on the manager.
                CommunicationManager.InitializeCommunication();
                // A thread created this way is a foreground thread, so it keeps the process alive
                // until TokenSource is cancelled.
                var threadSendHeartBeat = new Thread(SendHeartBeat);
                threadSendHeartBeat.Start();


                Trace.WriteLineIf(Diagnostics.Traceverbose, "ENTRY:ElevatorInterface.InitializeHeartBeat()");
                // Starts each system's retry timer after the heartbeat thread is already running.
                // Systems added later are not covered by this loop.
                foreach (var kvp in _dictElevatorSystem)
                {
                    kvp.Value.InitializeRetryTimer();
                }

                // Reached only when nothing above threw; the catch only traces, so the flag stays
                // false after a failure.
                sharedTimerHbInitialized = true;
                Trace.WriteLineIf(Diagnostics.Traceverbose, "EXIT:ElevatorInterface.InitializeHeartBeat()");
            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  InitializeHeartBeat Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }
        
        /// <summary>
        /// Runs on its own thread for the driver's lifetime. Each pass checks every system's
        /// primary and backup heartbeat age, sends one heartbeat through the CommunicationManager,
        /// then sleeps for the configured heartbeat interval.
        /// </summary>
        private void SendHeartBeat()
        {
            while (true)
            {
                try
                {
                    // Checked once per pass and again before each system (returning there), so
                    // cancellation stops the loop within one system's check.
                    if (TokenSource != null && TokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    foreach (var dictElevatorSystem in _dictElevatorSystem)
                    {
                        if (TokenSource != null && TokenSource.IsCancellationRequested)
                        {
                            return;
                        }
                        // Reads the stored elevator system record by dictionary key to get its
                        // current primary and backup communication states; systems without a
                        // record are skipped.
                        var elevatorSystemDso = ElevatorSystemObject.FindElevatorSystemObject(dictElevatorSystem.Key);

                        if (elevatorSystemDso != null)
                        {
                            if (elevatorSystemDso.CommunicationStatus == CommunicationStateEnum.Online)
                            {
                                // TotalSeconds * 1000 turns the age into milliseconds, so
                                // HeartBeatTimeOut is in ms. For example, a last primary heartbeat
                                // 4.5 s ago gives 4500; with a timeout of 3000 the primary is set
                                // Offline.
                                if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerA).TotalSeconds *
                                    1000 > _configReader.HeartBeatTimeOut)
                                {
                                    ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Primary);
                                }
                            }
                            // The backup server is tracked on its own with LastHbRxedTimeServerB,
                            // so either server can go offline without the other.
                            if (elevatorSystemDso.BackupCommunicationStatus == CommunicationStateEnum.Online)
                            {
                                if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerB).TotalSeconds *
                                    1000 > _configReader.HeartBeatTimeOut)
                                {
                                    ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Backup);
                                }
                            }
                        }
                    }
                    // CommunicationManager stays null when the constructor failed before creating
                    // it, so this check keeps the loop from throwing every pass.
                    if (CommunicationManager != null)
                        CommunicationManager.SendHeartBeat();
                    Thread.Sleep(_configReader.EsHeartbeatIntervalinMiliseconds);
                }
                catch (Exception ex)
                {
                    var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  sharedTimerOffline_Elapsed Exception Details: {0}", ex.Message);
                    Trace.WriteLineIf(Diagnostics.Traceverbose, message);
                    // Sleeping after an error too keeps a repeating failure from spinning the loop
                    // at full speed.
                    Thread.Sleep(_configReader.EsHeartbeatIntervalinMiliseconds);
                }
            }
        }

        /// <summary>
        /// A one-shot timer callback that runs the same primary and backup heartbeat-age checks as
        /// SendHeartBeat.
        /// </summary>
        private void IntervalTimerOffline_Elapsed(object state)
        {
            try
            {
                // Passing -1 (Timeout.Infinite) for both values stops the timer so this callback
                // cannot overlap itself while it scans.
                hbTimeroffline.Change(-1, -1);
                foreach (var dictElevatorSystem in _dictElevatorSystem)
                {
                    var elevatorSystemDso = ElevatorSystemObject.FindElevatorSystemObject(dictElevatorSystem.Key);
                    if (elevatorSystemDso == null)
                    {
                        return;
                    }
                    if (elevatorSystemDso.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerA).TotalSeconds *
                            1000 > _configReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline,
                                ElevatorSystemObject.ElevatorServerType.Primary);
                        }
                    }
                    if (elevatorSystemDso.BackupCommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerB).TotalSeconds *
                            1000 > _configReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline,
                                ElevatorSystemObject.ElevatorServerType.Backup);
                        }
                    }
                }
                // Re-arms as one-shot: it fires once more after HbOfflineChkRetryInterval ms, with
                // no period.
                hbTimeroffline.Change(_configReader.HbOfflineChkRetryInterval, -1);
            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  ChkOfflineES_CallbackFromTOW Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Sends one heartbeat and then runs the offline checks, pausing the timer while it works.
        /// </summary>
        private void IntervalTimer_Elapsed(object state)
        {
            try
            {
                // Stops the timer first so a slow pass cannot start a second callback at the same
                // time.
                hbTimer.Change(-1, -1);
                CommunicationManager.SendHeartBeat();
                foreach (var dictElevatorSystem in _dictElevatorSystem)
                {
                    var elevatorSystemDso = ElevatorSystemObject.FindElevatorSystemObject(dictElevatorSystem.Key);
                    if (elevatorSystemDso == null)
                    {
                        return;
                    }
                    if (elevatorSystemDso.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerA).TotalSeconds *
                            1000 > _configReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline,
                                ElevatorSystemObject.ElevatorServerType.Primary);
                        }
                    }
                    if (elevatorSystemDso.BackupCommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerB).TotalSeconds *
                            1000 > _configReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline,
                                ElevatorSystemObject.ElevatorServerType.Backup);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  sharedTimerOffline_Elapsed Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
            finally
            {
                // The finally block restarts the timer with HbOfflineChkRetryInterval as both due
                // time and period, even after an exception.
                if (hbTimer != null)
                    hbTimer.Change(_configReader.HbOfflineChkRetryInterval, _configReader.HbOfflineChkRetryInterval);
            }
        }

        /// <summary>
        /// A System.Timers.Timer handler that runs the same heartbeat-age checks as the loop, but
        /// without sending a heartbeat.
        /// </summary>
        void sharedTimerOffline_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                foreach (var dictElevatorSystem in _dictElevatorSystem)
                {
                    var elevatorSystemDso = ElevatorSystemObject.FindElevatorSystemObject(dictElevatorSystem.Key);
                    if (elevatorSystemDso == null)
                    {
                        return;
                    }
                    if (elevatorSystemDso.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerA).TotalSeconds * 1000 > _configReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Primary);
                        }
                    }
                    if (elevatorSystemDso.BackupCommunicationStatus == CommunicationStateEnum.Online)
                    {
                        if ((MonotonicClockTimeSpan.Now() - dictElevatorSystem.Value.LastHbRxedTimeServerB).TotalSeconds * 1000 > _configReader.HeartBeatTimeOut)
                        {
                            ElevatorSystemObject.SetOnlineStatus(elevatorSystemDso, CommunicationStateEnum.Offline, ElevatorSystemObject.ElevatorServerType.Backup);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  ChkOfflineES_CallbackFromTOW Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// A System.Timers.Timer handler that only sends a heartbeat; errors are traced so the
        /// timer keeps firing.
        /// </summary>
        private void sharedTimerHb_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                CommunicationManager.SendHeartBeat();
            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  sharedTimerOffline_Elapsed Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// This function is used to format the packet with packet Id which later be sent to the 
        /// kiosk or display using communication layer
        /// </summary>
        /// <param name="rxData">packet as requested for msgtype Unicast ,Dispatch or Response</param>
        /// <param name="ipendpoint">ip endpoint of kiosk or display</param>
        /// <param name="msgType">Message type - Unicast, Dispatch or response</param>
        /// <returns>proccessed rx data packet for valid packet or null for invalid packet </returns>
        public byte[] ProcessInteractiveMessage(byte[] rxData, IPEndPoint ipendpoint, MessageObjectType msgType)
        {
            // Only DES and DEC unicast packets carry an id that needs acknowledging; every other
            // type returns null and no ack is sent.
            switch (msgType) 
            {
                //acknowledge the DES unicast packet and strip its packet id
                case MessageObjectType.DesUnicast:

                    // The first 4 bytes are read as the packet id in machine byte order. A packet
                    // shorter than 4 bytes makes BitConverter throw.
                    var packetIdDes = BitConverter.ToInt32(rxData, 0);
                    var ipAddressDes = ipendpoint.Address.ToString();
                    this.CommunicationManager.ReplyAck(ipAddressDes, packetIdDes, 1, msgType);
                    // Returns the payload without the id: for example, a 10-byte packet is
                    // acknowledged with the id from bytes 0 to 3, and bytes 4 to 9 are returned as
                    // a 6-byte array.
                    var rxDataForDESUnicast = new byte[rxData.Length - PacketIdLength];
                    Array.Copy(rxData, PacketIdLength, rxDataForDESUnicast, 0, rxDataForDESUnicast.Length);
                    return rxDataForDESUnicast;
                //acknowledge the DEC unicast packet and strip its packet id
                case MessageObjectType.DECUnicast:
                    var packetIdDec = BitConverter.ToInt32(rxData, 0);
                    var ipAddressDec = ipendpoint.Address.ToString();
                    this.CommunicationManager.ReplyAck(ipAddressDec, packetIdDec, 1, msgType);
                    var rxDataForDecUnicast = new byte[rxData.Length - PacketIdLength];
                    Array.Copy(rxData, PacketIdLength, rxDataForDecUnicast, 0, rxDataForDecUnicast.Length);
                    return rxDataForDecUnicast;

                default:
                    return null;
            }
        }

        /// <summary>
        /// This function is called to send DLM packet to kiosk and display 
        /// </summary>
        /// <param name="front">allowed floors </param>
        /// <param name="rear">rear allowed floors </param>
        /// <param name="ipaddress">ip address of kisok and display</param> 
        /// <param name="mode">valid mode in interger</param>
        /// <param name="audit">audit enabled</param>
        /// <param name="pincodeEnabled">Pincode enabled</param>
        internal void PreapareDlmPacketandSend(byte[] front, byte[] rear, string ipaddress, int mode, int audit, bool pincodeEnabled = false)
        {
            // Builds the allowed-floor message, gives it a packet id, sends it, and hands it to
            // the owning system's timeout watcher. Failures are traced only.
            try
            {
                var data = new object();
                byte[] dataArray;
                // ICD version 1 carries only front-door floors and the mode; other versions add
                // rear-door floors and the audit and PIN-code flags.
                if (IcdVersion == 1)
                {
                    var objDecAllowedFloorMessage = new DECAllowedFloorMessageV1
                    {
                        AllowedFloors = front,
                        OperationMode = (DECMode)(byte)mode
                    };
                    dataArray = objDecAllowedFloorMessage.PrepareData(ref data);
                }
                else
                {
                    // Convert.ToBoolean treats any nonzero audit value as true. The (byte) cast
                    // keeps only the low 8 bits of mode, so 258 becomes 2.
                    var objDecAllowedFloorMessage = new DECAllowedFloorMapping
                    {
                        AllowedFrontDoor = front,
                        AllowedRearDoor = rear,
                        OperationMode = (DECMode)(byte)mode,
                        SecurityAuditRecordEnabled = Convert.ToBoolean(audit),
                        PinCodeEnabled = pincodeEnabled,
                    };
                    dataArray = objDecAllowedFloorMessage.PrepareData(ref data);
                }
                // When the message builder returns null, nothing is sent or watched.
                if (dataArray == null) return;
                // Prefixes a fresh id, so each resend would need a new call to get a new id.
                var modifiedData = CreatePacket(dataArray);
                var message = new SharedTimerMessage
                {
                    Data = modifiedData,
                    IpAddress = ipaddress,
                    RetryTime = 0
                };
                // Reads back the id CreatePacket just wrote so it can be stored on the message for
                // matching.
                var id = BitConverter.ToInt32(modifiedData, 0);
                message.PacketId = id;
                var icdHeartBeatConfiguration =
                    OTISICDheartbeatConfigObject.FindICDHeartBeatConfigValues();
                // Encryption is taken from the ICD heartbeat configuration when one exists;
                // otherwise the message keeps its default setting.
                if (icdHeartBeatConfiguration != null)
                {
                    message.Encryption = icdHeartBeatConfiguration.Encryption;
                }

                // send the packet
                CommunicationManager.SendPacket(message.Data, message.IpAddress, message.Encryption);

                // The UTC time is stamped after the send, so the watcher's timing starts from the
                // moment the packet was sent.
                message.ReceivedTime = DateTime.UtcNow;
                var msg = "DEC Unicast msg send for Allowed Floors with Pack ID=" + id + " @@Time: " + DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + 
                    " to IP Address:" + ipaddress + " with Mode=" + mode;

                Trace.WriteLineIf(Diagnostics.Traceverbose, msg);
                // RetryTime starts at 0 and RetryTimeOutMilliseconds sets the watcher's timeout;
                // the system is found by the message IP using AddToCorrectTimeoutWatcher's lookup.
                AddToCorrectTimeoutWatcher(message, _configReader.RetryTimeOutMilliseconds, CommonEnum.PacketDataType.Dlm);
            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  PreapareDLMPacketandSend Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Uses the same primary IP, then backup IP, then kiosk lookup as
        /// SendtoAppropriateEsObject. A message whose IP matches no system in the dictionary is not
        /// watched at all.
        /// </summary>
        public void AddToCorrectTimeoutWatcher(SharedTimerMessage message, int retryTimeOutMilliseconds, CommonEnum.PacketDataType msgtype)
        {
            var ipAddressRead = message.IpAddress;
            var esOtis = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressPrimary(ipAddressRead);
            if (esOtis != null)
            {
                if (_dictElevatorSystem.ContainsKey(esOtis.ObjectID))
                {
                    _dictElevatorSystem[esOtis.ObjectID].AddToTimeoutWatcher(message, retryTimeOutMilliseconds, msgtype);
                }
            }
            else
            {
                var esBackup = ElevatorSystemObject.FindElevatorSystemObjecByIpAddressBackup(ipAddressRead);
                if (esBackup != null)
                {
                    if (_dictElevatorSystem.ContainsKey(esBackup.ObjectID))
                    {
                        _dictElevatorSystem[esBackup.ObjectID].AddToTimeoutWatcher(message, retryTimeOutMilliseconds, msgtype);
                    }
                }
                else
                {
                    // For a kiosk address, the watcher belongs to the elevator system named by the
                    // kiosk's elevator GUID.
                    var kiosk = KioskObject.FindKioskObjectByIPAddress(ipAddressRead);
                    if (kiosk != null)
                    {
                        var esForKiosk = ElevatorSystemObject.FindElevatorSystemByGuid(kiosk.ElevatorGUID);
                        if (esForKiosk != null && _dictElevatorSystem.ContainsKey(esForKiosk.ObjectID))
                        {
                            _dictElevatorSystem[esForKiosk.ObjectID]
                                .AddToTimeoutWatcher(message, retryTimeOutMilliseconds, msgtype);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// This function is called to send DLM packet to kiosk and display 
        /// </summary>
        /// <param name="front">authorized floors on front</param>
        /// <param name="rear">authorized floors on back</param>
        /// <param name="ipaddress">ip address of kisok and display</param>
        /// <param name="mode">valid mode in interger</param>
        /// <param name="homeFloor">valid home floor </param>
        /// <param name="side">valid side of home floor front/back</param>
        /// <param name="credentialNumber">valid card number</param>
        /// <param name="validcredential">valid value to know the card is valid or invalid</param>
        /// <param name="usertype2Set">valid value of user type 2</param>
        /// <param name="initCallTime">Access Decision time</param>
        internal void PreapareClmPacketandSend(byte[] front, byte[] rear, string ipaddress, int mode, int homeFloor,
            FloorSide side, string credentialNumber, bool validcredential, byte usertype2Set, long initCallTime)
        {
            // Builds and sends one authorized-floor reply for a credential decision, then
            // registers it for timeout handling. Exceptions are logged to the event log and
            // traced.
            try
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, "ENTRY: ElevatorInterface.PreapareCLMPacketandSend ");
                var data = new object();
                byte[] dataArray;
                // Version 1 omits rear-door floors and the home-floor door side, and it casts the
                // user type byte to DECSpecialFeature instead of passing it as a raw byte.
                if (IcdVersion == 1)
                {
                    var objDecAuthorampleFloorMessage = new DECAuthorizedFloorMessageV1
                    {
                        AuthorizedFrontDoor = front,
                        DefaultFloor = homeFloor,
                        OperationMode = (DECMode)(int)(byte)mode,
                        CredentialNumber = credentialNumber,
                        CredentialValid = validcredential,
                        SpecialFeature = (DECSpecialFeature)usertype2Set
                    };
                    dataArray = objDecAuthorampleFloorMessage.PrepareData(ref data);
                }
                else
                {
                    var objDecAuthorampleFloorMessage = new DECAuthorizedFloorMessage
                    {
                        AuthorizedFrontDoor = front,
                        AuthorizedRearDoor = rear,
                        DefaultFloor = homeFloor,
                        OperationMode = (DECMode)(int)(byte)mode,
                        CredentialNumber = credentialNumber,
                        SpecialFeatureByte = usertype2Set,
                        DefaultFloorDoorType = (byte)side,
                        CredentialValid = validcredential,
                    };
                    dataArray = objDecAuthorampleFloorMessage.PrepareData(ref data);
                }
                if (dataArray != null)
                {
                    var modifiedData = CreatePacket(dataArray);
                    var message = new SharedTimerMessage
                    {
                        Data = modifiedData,
                        IpAddress = ipaddress,
                        RetryTime = 0
                    };
                    var id = BitConverter.ToInt32(modifiedData, 0);
                    message.PacketId = id;
                    // In performance-test mode the packet id is still used, but the method returns
                    // before sending, so nothing is added to a timeout watcher.
                    if (_testEnvironmentPerformanceTesting == 1)
                    {
                        var logMessage = "Message Sending - Bypassed" +
                                          "----------@@@----------" +
                                          "DEC Unicast msg SEND for Authorized Floors: " +
                                          "with Pack ID=" + message.PacketId +
                                          " with RetryCount = " + message.RetryTime +
                                          " to IP Address:" + ipaddress;
                        Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch, logMessage);
                        return;
                    }
                    // Looked up on every call, so a change to the ICD configuration affects the
                    // next message without a restart.
                    var icdHeartBeatConfiguration = OTISICDheartbeatConfigObject.FindICDHeartBeatConfigValues();
                    if (icdHeartBeatConfiguration != null)
                    {
                        message.Encryption = icdHeartBeatConfiguration.Encryption;
                    }

                    // send the packet
                    CommunicationManager.SendPacket(message.Data, message.IpAddress, message.Encryption);

                    var msg = "DEC Unicast msg SEND for Authorized Floors: " +
                              "with Pack ID=" + message.PacketId +
                              " with RetryCount = " + message.RetryTime +
                              " to IP Address:" + ipaddress+" with op-mode="+mode;
                    Trace.WriteLineIf(Diagnostics.TraceCardswipeDispatch, msg);
                    // Stamped after sending and before registration, like in the allowed-floor
                    // path.
                    message.ReceivedTime = DateTime.UtcNow;
                    AddToCorrectTimeoutWatcher(message, _configReader.RetryTimeOutMilliseconds, CommonEnum.PacketDataType.Clm);
                }
                Trace.WriteLineIf(Diagnostics.Traceverbose, "EXIT: ElevatorInterface.PreapareCLMPacketandSend ");
            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception:  PreapareCLMPacketandSend Exception Details: {0}", ex.Message);
                ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Builds a new array of data length plus 4, with the id in bytes 0 to 3 and the payload
        /// after it. For example, a 20-byte message becomes 24 bytes.
        /// </summary>
        private byte[] CreatePacket(byte[] data)
        {
            var newdata = new byte[data.Length + PacketIdLength];
            Array.Copy(BitConverter.GetBytes(GetIncreasedSendPacketId()), newdata, PacketIdLength);
            Array.Copy(data, 0, newdata, PacketIdLength, data.Length);
            return newdata;
        }

        /// <summary>
        /// Interlocked.Increment makes concurrent senders get distinct ids. After int.MaxValue it
        /// wraps to int.MinValue.
        /// </summary>
        private int GetIncreasedSendPacketId()
        {
           return Interlocked.Increment(ref _sendPacketId);
        }


        /// <summary>
        /// Returns the cached client for an IP address, or creates and connects a new UDP client.
        /// Returns null if creation or connection fails.
        /// </summary>
        public ClientConnection GetUdpClient(string ipaddress, int portnumber)
        {
            // The cache is keyed by IP address only, so a later call with a different port returns
            // the client made for the first port.
            if (_udpClientConnectionCollection.ContainsKey(ipaddress))
            {
                return _udpClientConnectionCollection[ipaddress];
            }

            var connectionParams = new Dictionary<string, object>
            {
                {ConnectionParamsNames.CONNECTION_TYPE, ConnectionType.UdpClient},
                {ConnectionParamsNames.IP_ADDRESS, ipaddress},
                {ConnectionParamsNames.PORT, portnumber}
            };
            var client = ClientConnection.GetClientConnection(connectionParams);
            // A failed create or connect returns null and caches nothing, so the next call for
            // that address tries again.
            if (client == null) return null;
            var clientConnected = client.Connect();
            if (false == clientConnected)
            {
                return null;
            }
            // If another thread cached a client for this IP in the meantime, AddOrUpdate replaces
            // it with this one.
            _udpClientConnectionCollection.AddOrUpdate(ipaddress, client, (key, value) => client);

            return client;
        }

    }
}
