/*
 * Keeps a process-wide registry of elevator systems and runs the heartbeat exchange with them
 * through CommunicationManager. All state is static: the registry, the cached unicast addresses,
 * the broadcast address, the loaded global setting and two self-rearming timers. One timer sends
 * heartbeats; the other marks systems Off when their last heartbeat is too old. Initialize
 * subscribes to the incoming heartbeat and data events and starts the timeout timer. The first
 * AddToESDictionary loads the global setting, derives the send targets for broadcast or unicast
 * mode and starts the send timer; removals stop it once no system is left (broadcast) or none is
 * enabled (unicast). Heartbeats arrive on their own event and count only at 3 bytes; on the data
 * event, 7 bytes is an AckNak, more than 7 is routed by group number, and anything shorter gets an
 * InvalidMessageSize NAK.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    /// <summary>
    /// The handlers are instance methods but every field is static, so all instances share one
    /// registry and one pair of timers.
    /// </summary>
    public class BelreRenServerBusinessLogic
    {
        /// <summary>
        /// Send timer. The field keeps the timer after TerminateHeartBeatTimer disposes it, so
        /// InitializeHeartBeat can still read its Enabled state and rerun setup.
        /// </summary>
        private static System.Timers.Timer _heartBeatTimer;

        /// <summary>
        /// Tracks only the send timer. It is separate from _heartbeatInitialized, which tracks
        /// whether send targets have been derived.
        /// </summary>
        private static bool _syncheartbeatInitialized;

        /// <summary>
        /// Entries are keyed by ObjectID, so adding an ID that is already present replaces the old
        /// system. Heartbeat setup runs inside the same lock, so it sees the dictionary with the
        /// new entry and no concurrent add or remove.
        /// </summary>
        public static void AddToESDictionary(ElevatorSystem esObject)
        {
            lock (_dictGroupNumberElevatorSystem)
            {
                _dictGroupNumberElevatorSystem[esObject.ObjectID] = esObject;
                InitializeHeartBeat(esObject);
            }
        }

        /// <summary>
        /// Does nothing for an unknown ID. The unicast cache is rebuilt before
        /// UnInitializeHeartBeat decides whether to stop sending, and both steps run under the
        /// lock.
        /// </summary>
        public static void RemoveFromESDictionary(int objectID)
        {
            lock (_dictGroupNumberElevatorSystem)
            {
                if (_dictGroupNumberElevatorSystem.ContainsKey(objectID))
                {
                    _dictGroupNumberElevatorSystem.Remove(objectID);
                    UpdateCachedIPAddresses();
                    UnInitializeHeartBeat();
                }
            }
        }

        /// <summary>
        /// Returns null when the ID is absent.
        /// </summary>
        public static ElevatorSystem GetESByObjectID(int objectID)
        {
            lock (_dictGroupNumberElevatorSystem)
            {
                if (_dictGroupNumberElevatorSystem.ContainsKey(objectID))
                {
                    return _dictGroupNumberElevatorSystem[objectID];
                }
            }
            return null;
        }

        /// <summary>
        /// Scans every value in a linear pass, and ToArray materializes the matches while the lock
        /// is held. When several systems share a GUID, the first in dictionary enumeration order is
        /// returned; null means no match.
        /// </summary>
        public static ElevatorSystem GetESByElevatorGUID(System.Guid elevatorGUID)
        {
            lock (_dictGroupNumberElevatorSystem)
            {
                var matches = _dictGroupNumberElevatorSystem.Where(kvp => kvp.Value.Guid == elevatorGUID).ToArray();
                if (matches.Length > 0)
                {
                    return matches[0].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Group numbers are not the dictionary key, so this scans every value; the first match
        /// wins and null means no system has that group. Both receive handlers use it to route
        /// packets.
        /// </summary>
        public static ElevatorSystem GetESByElevatorGroupNumber(int groupNumber)
        {
            lock (_dictGroupNumberElevatorSystem)
            {
                var matches = _dictGroupNumberElevatorSystem.Where(kvp => kvp.Value.GroupNumber == groupNumber).ToArray();
                if (matches.Length > 0)
                {
                    return matches[0].Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs under the dictionary lock from AddToESDictionary. It reloads the global setting on
        /// every call and pushes its mode to ElevatorSystem before deciding what to set up.
        /// </summary>
        private static void InitializeHeartBeat(ElevatorSystem esObject)
        {
            try
            {
                currentGlobalSetting = BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects.TkGlobalSettingsObject.FindCurrentGlobalSetting();
                ElevatorSystem.SetCommunicationMode(currentGlobalSetting.CommunicationMode);
                // With AutoReset false, the timer also reads as disabled while a tick is running
                // or after TerminateHeartBeatTimer. Either way setup reruns, and
                // StartHeartBeatTimers keeps an existing timer as long as its own flag is set.
                if (_heartBeatTimer?.Enabled == false)
                {
                    _heartbeatInitialized = false;
                }
                if (_dictGroupNumberElevatorSystem.Count > 0)
                {
                    if (!_heartbeatInitialized && currentGlobalSetting != null)
                    {
                        if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                        {
                            // The broadcast address comes from whichever system the dictionary
                            // enumerates first, using its server IP and subnet mask. A malformed
                            // address makes IPAddress.Parse throw; the catch logs it and
                            // _heartbeatInitialized stays false, so the next add retries.
                            ElevatorSystem firstSystem = _dictGroupNumberElevatorSystem.Values.First();
                            _serverBroadcastIPAddress = BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.Helper.GetBroadcastAddress(System.Net.IPAddress.Parse(firstSystem.ServerIPAddress), System.Net.IPAddress.Parse(firstSystem.ServerIPSubnetMask)).ToString();
                        }
                        else if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast)
                        {
                            UpdateCachedIPAddresses();
                        }
                        // Timers start in either mode once the setting is loaded; the elapsed
                        // handler decides what to send.
                        StartHeartBeatTimers();
                        _heartbeatInitialized = true;
                    }
                    // Runs on every later add in unicast mode, so a newly added system's addresses
                    // join the cache. On the first add it rebuilds the cache a second time.
                    if (_heartbeatInitialized && currentGlobalSetting != null
                        && currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast)
                    {
                        UpdateCachedIPAddresses();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  BelreRenServerBusinessLogic.InitializeHeartBeat().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        private static void StartHeartBeatTimers()
        {
            try
            {
                // AutoReset is false, so each elapsed handler rearms the timer itself in its
                // finally block. Clearing the sync flag is what stops the cycle.
                // A timer is created, given its handler and started only on the first call after
                // termination; a later call keeps the running timer. The flag stays true until
                // TerminateHeartBeatTimer clears it.
                if (!_syncheartbeatInitialized)
                {
                    // The interval is read from AppConfigReader only when a timer is created, so a
                    // new value takes effect only after a terminate and restart.
                    _heartBeatTimer = new System.Timers.Timer(AppConfigReader.ESHeartbeatIntervalinMiliseconds) { AutoReset = false };
                    _heartBeatTimer.Elapsed += heartBeatTimer_Elapsed;
                    _heartBeatTimer.Start();
                }
                _syncheartbeatInitialized = true;
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.StartHeartBeatTimers().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Called from Initialize. A new timer object is built on every call, but its handler is
        /// attached and started only while the flag is false. Like the send timer, it runs with
        /// AutoReset false and is rearmed in its handler's finally block.
        /// </summary>
        private static void StartHeartBeatTimeOutTimers()
        {
            try
            {
                _heartBeatTimeoutTimer = new System.Timers.Timer(AppConfigReader.ESHeartbeatTimeoutinMiliseconds) { AutoReset = false };
                if (!_syncheartbeatTimeoutInitialized)
                {
                    _heartBeatTimeoutTimer.Elapsed += heartBeatTimeOutTimer_Elapsed;
                    _heartBeatTimeoutTimer.Start();
                }
                _syncheartbeatTimeoutInitialized = true;
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.StartHeartBeatTimeOutTimers().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        private static System.Timers.Timer _heartBeatTimeoutTimer;

        /// <summary>
        /// TerminateHbTimeOutTimer clears this flag first, so a tick that is already running does
        /// not rearm the timer.
        /// </summary>
        private static bool _syncheartbeatTimeoutInitialized;

        /// <summary>
        /// Each tick sends one heartbeat with group number 0. In broadcast mode that is a single
        /// send to the broadcast address; in unicast mode it is one send per cached address, run in
        /// parallel. With no setting loaded nothing is sent, but the timer still rearms.
        /// </summary>
        private static void heartBeatTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                HeartBeat objHB = new HeartBeat();
                objHB.GroupNumber = 0;
                if (currentGlobalSetting != null)
                {
                    if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                    {
                        CommunicationManager.SendHeartBeatBroadcastMessage(_serverBroadcastIPAddress, objHB.Serialize());
                    }
                    else if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast)
                    {
                        // Parallel.ForEach returns only after every send finishes, so the rearm
                        // waits for the slowest address. A send failure surfaces as an
                        // AggregateException, which the ArgumentException catch does not take; the
                        // finally block rearms regardless.
                        System.Threading.Tasks.Parallel.ForEach(_cachedIPAddresses, ipAddress =>
                        {
                            CommunicationManager.SendHeartBeatBroadcastMessage(ipAddress, objHB.Serialize());
                        });
                    }
                }
            }
            catch (ArgumentException ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.heartBeatTimer_Elapsed().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
            finally
            {
                if (_syncheartbeatInitialized)
                {
                    _heartBeatTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// The flag is cleared before the timer is disabled, so a tick running at the same moment
        /// sees false in its finally block. The field is not set to null, and the next
        /// StartHeartBeatTimers replaces the disposed timer. _heartbeatInitialized is not touched
        /// here; if it stays true, InitializeHeartBeat resets it when it finds the disabled timer.
        /// </summary>
        public static void TerminateHeartBeatTimer()
        {
            _syncheartbeatInitialized = false;
            if (_heartBeatTimer != null)
            {
                _heartBeatTimer.Enabled = false;
                _heartBeatTimer.Close();
                _heartBeatTimer.Dispose();
            }
        }

        /// <summary>
        /// Uses the same order as TerminateHeartBeatTimer: clear the flag first, then disable,
        /// close and dispose.
        /// </summary>
        public static void TerminateHbTimeOutTimer()
        {
            _syncheartbeatTimeoutInitialized = false;
            if (_heartBeatTimeoutTimer != null)
            {
                _heartBeatTimeoutTimer.Enabled = false;
                _heartBeatTimeoutTimer.Close();
                _heartBeatTimeoutTimer.Dispose();
            }
        }

        /// <summary>
        /// Shared-timer version of the send loop. It always sends to _serverBroadcastIPAddress,
        /// whatever the mode, and ignores both of its arguments. In finally it registers itself
        /// again with the shared TimeOutWatcher at the heartbeat interval while
        /// _heartbeatInitialized is true. The firing after the flag clears still sends once, then
        /// stops re-registering.
        /// </summary>
        private static void SendHeartBeat_CallbackFromTOW(object obj, System.Guid tokenId)
        {
            try
            {
                HeartBeat heartBeat = new HeartBeat();
                heartBeat.GroupNumber = 0;
                CommunicationManager.SendHeartBeatBroadcastMessage(_serverBroadcastIPAddress, heartBeat.Serialize());
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  BelreRenServerBusinessLogic.HearBeatTimer_Elapsed().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
            finally
            {
                if (_heartbeatInitialized)
                {
                    SharedTimerLogic.Instance.TimerCallback.AddToTimeOutWatcher(new object(), AppConfigReader.ESHeartbeatIntervalinMiliseconds, new BRAVEBEX.Enterprise.Server.RetryManagerLibrary.TimeOutWatcher.TimerFiredDelegate(SendHeartBeat_CallbackFromTOW));
                }
            }
        }

        /// <summary>
        /// Marks a system Off once no heartbeat has arrived within the timeout. Only systems whose
        /// looked-up BelreRenES reports On are checked, and the new status is written to the
        /// registry's own ElevatorSystem object.
        /// </summary>
        private static void heartBeatTimeOutTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                foreach (var entry in _dictGroupNumberElevatorSystem)
                {
                    BelreRenES esDevice = ElevatorSystem.FindElevatorSystemObject(entry.Key);
                    if (esDevice != null && esDevice.CommunicationStatus == CommunicationStateEnum.On)
                    {
                        // Example: with a 10000 ms timeout and the last heartbeat 12 s ago, 12000
                        // >= 10000 and the system goes Off. At 9.5 s it stays On until a later
                        // tick.
                        if ((MonotonicClockLibrary.MonotonicClockTimeSpan.Now() - entry.Value.LastHBRxedTime).TotalMilliseconds >= AppConfigReader.ESHeartbeatTimeoutinMiliseconds)
                        {
                            entry.Value.CommunicationStatus = CommunicationStateEnum.Off;
                            Trace.WriteLineIf(ElleTia.TraceHeartBeat, string.Format(CultureInfo.InvariantCulture, "{0}:HeartBeatTimeOutTimer Elapsed from Server:{1} and GroupNumber:{2}", DateTime.Now.ToString(), entry.Value.ServerIPAddress, entry.Value.GroupNumber.ToString()));
                        }
                    }
                }
            }
            catch (ArgumentException ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.heartBeatTimeOutTimer_Elapsed().Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
            finally
            {
                if (_syncheartbeatTimeoutInitialized)
                {
                    _heartBeatTimeoutTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Only 3-byte buffers are treated as heartbeats; other sizes are dropped without a reply.
        /// The group number inside picks the system, and only an enabled system receives the data
        /// through HeartbeatReceived.
        /// </summary>
        private void CommunicationManager_HeartBeatReceivedFromES(string IPAddress, byte[] rxData, int size)
        {
            try
            {
                if (rxData != null && size == 3)
                {
                    HeartBeat heartBeat = new HeartBeat();
                    heartBeat.DeSerialize(rxData);
                    ElevatorSystem elevatorSystem = GetESByElevatorGroupNumber(heartBeat.GroupNumber);
                    if (elevatorSystem != null && elevatorSystem.Enabled)
                    {
                        elevatorSystem.HeartbeatReceived(IPAddress, rxData, size);
                        Trace.WriteLineIf(ElleTia.TraceHeartBeat, string.Format(CultureInfo.InvariantCulture, "{0}:HeartBeat message received from ES Server:{1} and Group number :{2}", DateTime.Now.ToString(), IPAddress, elevatorSystem.GroupNumber.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.CommunicationManager_HeartBeatReceivedFromES().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Re-derives the send targets without touching the timers. It reloads the global setting,
        /// then either recomputes the broadcast address or rebuilds the unicast cache.
        /// _heartbeatInitialized ends true only when a target was derived. Broadcast mode with an
        /// empty registry, or any other mode, leaves it false, so the next add runs full setup.
        /// </summary>
        public static void ReInitializeHeartBeat()
        {
            try
            {
                _heartbeatInitialized = false;
                currentGlobalSetting = BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects.TkGlobalSettingsObject.FindCurrentGlobalSetting();
                ElevatorSystem.SetCommunicationMode(currentGlobalSetting.CommunicationMode);
                if (currentGlobalSetting != null
                    && currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast
                    && _dictGroupNumberElevatorSystem.Count > 0)
                {
                    ElevatorSystem firstSystem = _dictGroupNumberElevatorSystem.Values.First();
                    _serverBroadcastIPAddress = BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.Helper.GetBroadcastAddress(System.Net.IPAddress.Parse(firstSystem.ServerIPAddress), System.Net.IPAddress.Parse(firstSystem.ServerIPSubnetMask)).ToString();
                    _heartbeatInitialized = true;
                }
                else if (currentGlobalSetting != null
                    && currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast)
                {
                    UpdateCachedIPAddresses();
                    _heartbeatInitialized = true;
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  BelreRenServerBusinessLogic.ReInitializeHeartBeat().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Runs under the lock after a removal. Broadcast mode stops sending only when the registry
        /// is empty. Unicast mode stops as soon as no remaining system is enabled; for example, two
        /// systems left and both disabled stops the timer. Stopping clears _heartbeatInitialized,
        /// so the next add sets everything up again.
        /// </summary>
        private static void UnInitializeHeartBeat()
        {
            try
            {
                if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                {
                    if (_heartbeatInitialized && _dictGroupNumberElevatorSystem.Count < 1)
                    {
                        _heartbeatInitialized = false;
                        TerminateHeartBeatTimer();
                    }
                }
                else if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast && _heartbeatInitialized)
                {
                    if (!_dictGroupNumberElevatorSystem.Values.ToList().Any(item => item.Enabled))
                    {
                        _heartbeatInitialized = false;
                        TerminateHeartBeatTimer();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.UnInitializeHeartBeat().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Holds the last ID handed out; 0 means none has been issued yet.
        /// </summary>
        private static uint _packetID = 0;

        private static object _csPacketID = new object();

        /// <summary>
        /// Each read increments the counter, so reading this property has a side effect. IDs run
        /// from 1 to uint.MaxValue and then wrap: after 4294967295 the counter is reset to 0 and
        /// the read returns 1, so 0 is never returned. The lock keeps concurrent reads from getting
        /// the same value.
        /// </summary>
        public static uint GetPacketID {
            get
            {
                lock (_csPacketID)
                {
                    if (_packetID == uint.MaxValue)
                    {
                        _packetID = 0;
                    }
                    _packetID = _packetID + 1;
                    return _packetID;
                }
            }
        }
        /// <summary>
        /// Keyed by ObjectID despite its name. The instance also serves as the lock object for
        /// every registry operation.
        /// </summary>
        private static System.Collections.Generic.Dictionary<int, ElevatorSystem> _dictGroupNumberElevatorSystem = new System.Collections.Generic.Dictionary<int, ElevatorSystem>();

        /// <summary>
        /// Holds the targets for unicast heartbeats and is rebuilt from scratch by
        /// UpdateCachedIPAddresses. An address listed by two systems appears twice.
        /// </summary>
        private static System.Collections.Generic.List<string> _cachedIPAddresses = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Loaded by InitializeHeartBeat and ReInitializeHeartBeat. While it is null, data messages
        /// are ignored and the send timer sends nothing.
        /// </summary>
        private static BRAVEBEX.Enterprise.Common.IxteRex.Objects.LORMETROGlobalSettings currentGlobalSetting = null;

        /// <summary>
        /// Default target until a broadcast address is computed from the first system's server
        /// address and subnet mask.
        /// </summary>
        private static string _serverBroadcastIPAddress = "255.255.255.255";

        /// <summary>
        /// Reads every system from ElevatorSystem.FindAllElevatorSystems, not just the registry. It
        /// converts each to its BelreRenES data object and keeps the non-null, enabled ones. ToList
        /// runs the conversion and cast before Clear, so a failure there leaves the old cache in
        /// place. After Clear, up to five addresses per system are added.
        /// </summary>
        private static void UpdateCachedIPAddresses()
        {
            var enabledSystems = ElevatorSystem.FindAllElevatorSystems()
                .Select(dso => dso.ToDataServiceObject())
                .Cast<BelreRenES>()
                .ToList()
                .Where(item => item != null && item.Enabled);
            _cachedIPAddresses.Clear();
            foreach (BelreRenES esDevice in enabledSystems)
            {
                AddValidIPAddresses(esDevice.IpAddress1);
                AddValidIPAddresses(esDevice.IpAddress2);
                AddValidIPAddresses(esDevice.IpAddress3);
                AddValidIPAddresses(esDevice.IpAddress4);
                AddValidIPAddresses(esDevice.IpAddress5);
            }
        }

        private static void AddValidIPAddresses(string ipAddress)
        {
            if (BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.Helper.IsValidIP(ipAddress.Trim()))
            {
                _cachedIPAddresses.Add(ipAddress.Trim());
            }
        }

        /// <summary>
        /// True once send targets are derived. InitializeHeartBeat also resets it whenever it finds
        /// the send timer disabled.
        /// </summary>
        private static bool _heartbeatInitialized = false;

        public static int HearbeatIntervalInSeconds = 0;

        public static int HearbeatTimeoutIntervalInSeconds = 0;

        /// <summary>
        /// Routes a data-event packet by its size. For NAK replies, the first four bytes are read
        /// as the packet ID in the machine's byte order.
        /// </summary>
        public void ProcessDataMessages_Helper(string IPAddress, byte[] rxData, int size)
        {
            try
            {
                if (rxData != null && size > 7)
                {
                    // Byte 6 holds the group number, and 1 to 15 are accepted. A value of 0 or 16
                    // gets an InvalidGroupNumber NAK echoing the packet ID. A valid group with no
                    // enabled system is dropped silently.
                    byte groupNumber = rxData[6];
                    if (groupNumber > 15 || groupNumber < 1)
                    {
                        SendAckNak(IPAddress, BitConverter.ToUInt32(rxData, 0), TKErrorCodes.InvalidGroupNumber);
                    }
                    else
                    {
                        ElevatorSystem elevatorSystem = GetESByElevatorGroupNumber(groupNumber);
                        if (elevatorSystem != null && elevatorSystem.Enabled)
                        {
                            elevatorSystem.MessageReceived(rxData, size);
                        }
                    }
                }
                else if (rxData != null && size == 7)
                {
                    // Exactly 7 bytes is an acknowledgement; it removes the shared-timer entry
                    // registered under its PacketID. GetObjectFromSharedTimer runs only when both
                    // performance counters exist, and its return value is not used here.
                    AckNak ackNak = new AckNak();
                    ackNak.DeSerialize(rxData);
                    if (BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.ESPerformanceCounters._TATPerformanceAggregate != null
                        && BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.ESPerformanceCounters._AverageDurationBaseForTAT != null)
                    {
                        SharedTimerLogic.Instance.GetObjectFromSharedTimer(ackNak.PacketID);
                    }
                    SharedTimerLogic.Instance.RemoveFromSharedTimer(ackNak.PacketID);
                }
                else
                {
                    // Covers sizes below 7 and a null buffer. A null buffer or one under four
                    // bytes makes BitConverter throw, so no NAK is sent and the catch logs the
                    // exception.
                    SendAckNak(IPAddress, BitConverter.ToUInt32(rxData, 0), TKErrorCodes.InvalidMessageSize);
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.ProcessDataMessages_Helper().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Both modes route identically. Messages are dropped while no global setting is loaded or
        /// while the mode is neither of the two values.
        /// </summary>
        private void CommunicationManager_DataReceivedFromES(string IPAddress, byte[] rxData, int size)
        {
            try
            {
                if (currentGlobalSetting != null)
                {
                    if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Broadcast)
                    {
                        ProcessDataMessages_Helper(IPAddress, rxData, size);
                    }
                    else if (currentGlobalSetting.CommunicationMode == CommunicationModeEnumClass.CommunicationModeEnum.Unicast)
                    {
                        ProcessDataMessages_Helper(IPAddress, rxData, size);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.CommunicationManager_DataReceivedFromES().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Replies to the sender's address with the given packet ID and error code. Send failures
        /// are logged and not rethrown, so callers carry on.
        /// </summary>
        public void SendAckNak(string IPAddress, uint PacketID, BRAVEBEX.Elevator.BelreRen.ProtocolMessages.TKErrorCodes ErrorCode)
        {
            try
            {
                AckNak ackNak = new AckNak();
                ackNak.PacketID = PacketID;
                ackNak.Response = ErrorCode;
                CommunicationManager.SendMessageToES(IPAddress, ackNak.Serialize());
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.SendAckNak().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Subscribes this instance's handlers and starts the timeout timer; the send timer waits
        /// for the first AddToESDictionary. Each call adds another subscription, so a second call
        /// makes every message get handled twice.
        /// </summary>
        public void Initialize()
        {
            try
            {
                CommunicationManager.HeartBeatReceivedFromES += new HandlerDataReceived(CommunicationManager_HeartBeatReceivedFromES);
                CommunicationManager.DataReceivedFromES += new HandlerDataReceived(CommunicationManager_DataReceivedFromES);
                StartHeartBeatTimeOutTimers();
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  BelreRenServerBusinessLogic.BelreRenServerBusinessLogic().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>
        /// Marks every registered system Off by group number, then stops both timers, the send
        /// timer first. The event subscriptions and the registry are left as they are.
        /// </summary>
        public void Uninitialize()
        {
            try
            {
                foreach (ElevatorSystem elevatorSystem in _dictGroupNumberElevatorSystem.Values)
                {
                    ElevatorSystem.SetOnlineStatus(elevatorSystem.GroupNumber, CommunicationStateEnum.Off);
                }
                TerminateHeartBeatTimer();
                TerminateHbTimeOutTimer();
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: BelreRenServerBusinessLogic.Uninitialize().  Exception Details: {0} \n {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }
    }
}
