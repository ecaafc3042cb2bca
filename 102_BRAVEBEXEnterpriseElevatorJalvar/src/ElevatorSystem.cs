/*
 * Keeps one ElevatorSystem object per elevator system and tracks its link state and personnel
 * sync, registering each instance in a static dictionary keyed by ObjectID. Registering through
 * AddToEsDictionary creates the CommunicationManager, one live-reporting manager for each
 * LiveReportingPort entry and one call-type manager for each CallTypePorts entry.
 * RemoveFromEsDictionary detaches the queue processor's failure handler. A heartbeat on the data
 * exchange port moves the state to Online, calls DiscardQueue(2) and notifies the communication
 * manager. ProcessOfflineSynchronizationOnConnected then runs either the driver-start sync or a
 * replay of cached personnel deletes and adds. A wrapping packet counter, packet IDs with
 * timestamps that are pruned after a minute, and a static port lookup map hold state shared across
 * threads.
 */
using System;
using static BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ElevatorDriver;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Each instance describes one elevator system and its communication managers, while the static
    /// members below form a process-wide registry shared by all callers.
    /// </summary>
    public class ElevatorSystem
    {
        #region Public Properties

        /// <summary>
        /// AddToEsDictionary and UpdateEsDictionary store the instance under this value as it is at
        /// that moment, and RemoveFromEsDictionary looks the entry up by that key.
        /// </summary>
        public int ObjectID { get; set; }
        public Guid Guid { get; set; }
        public int PartitionID { get; set; }
        /// <summary>
        /// HeartbeatReceivedForDataExchangePort sets this to a UTC time, so compare it only with
        /// UTC values.
        /// </summary>
        public DateTime LastHeartbeatRxedTime { get; set; }
        public int CallTypePort { get; set; }
        public int DatabaseInterfacePort { get; set; }
        /// <summary>
        /// The private InitializeHeartBeat creates one CommunicationManagerLiveReporting for each
        /// entry here; when this is null, it creates none.
        /// </summary>
        public List<int> LiveReportingPort { get; set; }

        public string ServerIpAddress { get; set; }
        /// <summary>
        /// The private InitializeHeartBeat appends to this list on every call, so registering the
        /// same instance again adds another manager for each port.
        /// </summary>
        public List<CommunicationManagerLiveReporting> CommunicationManagerLiveReportingCol = new List<CommunicationManagerLiveReporting>();
        /// <summary>
        /// Keyed by call-type port number, so initializing a port again replaces its previous
        /// manager; the per-port InitializeHeartBeat and UnInitializeHeartBeat overloads add and
        /// remove single entries.
        /// </summary>
        public Dictionary<int, CommunicationManagerCallType> CommunicationManagerCallTypeCol = new Dictionary<int, CommunicationManagerCallType>();
        public CommunicationStateEnum CommunicationStatus { get; set; }
        /// <summary>
        /// This must be non-null for the per-port InitializeHeartBeat overload to create a
        /// call-type manager, even though that overload never reads its contents.
        /// </summary>
        public List<int> CallTypePorts { get; set; }
        public CommunicationManager ComManager { get; set; }

        /// <summary>
        /// Maps packet IDs to the time they were recorded; DeleteOldProcessedUnrestrictedPackeIDs
        /// drops entries that are one minute old or older.
        /// </summary>
        internal ConcurrentDictionary<int, DateTime> ProcessedUnRestrictedPackeIDs { get; set; }
        /// <summary>
        /// Set to true on each move to Online; ProcessOfflineSynchronizationOnConnected consumes it
        /// only on the first run after driver start.
        /// </summary>
        internal bool InitialOfflinePersonnelSyncOnStart { get; set; }
        /// <summary>
        /// Personnel keyed by int and replayed through ElevatorInterface.PersonnelAdd on
        /// reconnection; the delete cache on the next line is replayed first, and neither cache is
        /// cleared by this class.
        /// </summary>
        internal ConcurrentDictionary<int, Personnel> OfflinePeronnelAddCache = new ConcurrentDictionary<int, Personnel>();
        internal ConcurrentDictionary<int, Personnel> OfflinePeronnelDeleteCache = new ConcurrentDictionary<int, Personnel>();
        /// <summary>
        /// Returns null after the private UnInitializeHeartBeat clears the backing field.
        /// </summary>
        public IQueueProcessor QueueProcessor
        {
            get { return queueProcessor; }
        }

        /// <summary>
        /// Serializes reads and writes of the packet counter, so concurrent reads never return the
        /// same value.
        /// </summary>
        private readonly object ObjUnrestructionZoneAccessPacketID = new object();
        /// <summary>
        /// Reading the property also advances the counter. Values run from 1 to 999 and then wrap:
        /// a read at 999 resets the counter to 0 and returns 1. A set stores the raw value, and the
        /// next read returns that value plus one unless the value is 999.
        /// </summary>
        public int UnrestructionZoneAccessPacketID
        {
            get
            {
                lock (ObjUnrestructionZoneAccessPacketID)
                {
                    // The reset comes before the increment, so 999 is returned once and 1000 is
                    // never returned.
                    if (this.unrestructionZoneAccessPacketID == 999)
                        this.unrestructionZoneAccessPacketID = 0;

                    return ++unrestructionZoneAccessPacketID;
                }

            }
            set
            {
                lock (ObjUnrestructionZoneAccessPacketID)
                {
                    this.unrestructionZoneAccessPacketID = value;
                }
            }

        }
        public bool FacilityCode { get; set; }
        public bool IssueCode { get; set; }
        public bool CardNumber { get; set; }
        public bool UsePersonnelNumber { get; set; }
        public CardFormatTypeEnum CardFormatType { get; set; }
        public ProtocolVersionEnum ProtocolVersion { get; set; }
        public string PhoneNumber { get; set; }

        public string HomeFloor { get; set; }
        public string Rise { get; set; }

        public string CompanyName { get; set; }

        public int PacketDelay { get; set; }

        /// <summary>
        /// Stays true until the first driver-start offline sync runs in
        /// ProcessOfflineSynchronizationOnConnected, and nothing in this class sets it back.
        /// </summary>
        private bool driverYetToStart = true;
        /// <summary>
        /// Controls the replay of cached personnel changes: it starts true, is cleared when a
        /// replay begins, and is set again by each move to Online.
        /// </summary>
        private bool offlineSyncYetToStart = true;
        public bool UseFutureActivationCards { get; set; }

        internal bool IsSyncInProgress { get; set; }  // to capture sync status and update the UI .
        public DateTime LastPersonnelSyncDateTime { get; set; }
        public DateTime LastSyncLocalTime { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The failure handler subscribed here is later detached by the private
        /// UnInitializeHeartBeat, which also clears the queue processor.
        /// </summary>
        public ElevatorSystem()
        {
            ProcessedUnRestrictedPackeIDs = new ConcurrentDictionary<int, DateTime>();
            queueProcessor = new QueueProcessor();
            queueProcessor.OperationFailed += new EventHandler(queueProcessor_OperationFailed);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Acts only while a sync is in progress: it clears the flag and, when the sender is
        /// SyncPersonnelData, looks up that system, marks its sync as failed and reports completion
        /// to the processor; any other sender only clears the flag.
        /// </summary>
        private void queueProcessor_OperationFailed(object sender, System.EventArgs e)
        {
            if (IsSyncInProgress)
            {
                // The flag is cleared before the sender is checked, so it does not stay set when
                // the sender cannot be resolved.
                IsSyncInProgress = false;
                SyncPersonnelData syncData = sender as SyncPersonnelData;
                if (syncData != null)
                {
                    // The failure is recorded against the registered system named by the sync
                    // data's ObjectId, which need not be this instance.
                    ElevatorSystem esObject = ElevatorSystem.GetEsbyObjectId(syncData.ObjectId);
                    if (esObject != null)
                    {
                        JalvaroElevatorSystem.UpdateSyncStatus(esObject, PersonnelSyncState.SyncFailed);
                        ElevatorDriver.ElevatorInterface.Processor.PersonnelSyncOperationCompleted(esObject);
                    }
                }
            }
        }

        /// <summary>
        /// To Delete from dictionary for all the ProcessedUnRestrictedPackeIDs older than 60 seconds
        /// </summary>
        internal void DeleteOldProcessedUnrestrictedPackeIDs()
        {
            try
            {
                // The cutoff uses local time, one minute before now, so stored timestamps are
                // compared as local times; for example, an entry stamped 61 seconds ago is
                // removed.
                DateTime dt = DateTime.Now.AddMinutes(-1);
                // Keys are collected first and removed afterwards; dt is reused only as the out
                // target of TryRemove, because the cutoff is no longer needed at that point.
                List<int> klist = new List<int>();
                foreach(var kvp in ProcessedUnRestrictedPackeIDs)
                {
                    if (kvp.Value <= dt) 
                        klist.Add(kvp.Key);
                }
                if (klist.Count > 0)
                    klist.ForEach(key => ProcessedUnRestrictedPackeIDs.TryRemove(key, out dt));
            }
            catch (Exception ex)
            {
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: UpdateEsDictionary().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strMessage);
                Helper.WriteTraceLog(strMessage);
            }
        }

       /// <summary>
       /// The heartbeat time is refreshed on every call. Connection setup runs only on the move
       /// from AppStart or Offline to Online, so further heartbeats while online
       /// do nothing more.
       /// </summary>
       public void HeartbeatReceivedForDataExchangePort()
        {
            LastHeartbeatRxedTime = DateTime.UtcNow;
            if (CommunicationStatus == CommunicationStateEnum.AppStart ||
                CommunicationStatus == CommunicationStateEnum.Offline)
            {
                CommunicationStatus = CommunicationStateEnum.Online;
                // This sets up the driver-start path in ProcessOfflineSynchronizationOnConnected
                // for the next call.
                InitialOfflinePersonnelSyncOnStart = true; 
                // Sets the replay flag again so that the cached changes can be replayed after this
                // reconnection.
                if (!offlineSyncYetToStart)
                {
                    offlineSyncYetToStart = true;
                }

                //To change the online status show it on UI
                JalvaroElevatorSystem.SetOnlineStatus(this, CommunicationStateEnum.Online);
                QueueProcessor.DiscardQueue(2);
                // ComManager is assigned during registration by InitializeHeartBeat, and this call
                // relies on that having happened.
                ComManager.UpdateElevatorSystemOnSuccessfulConnection();
            }
            
        }

        /// <summary>
        /// The first call after driver start, with the start flag set, runs
        /// InitializeOffilePersonnelSyncOnDriverStart for this ObjectID and clears both flags.
        /// Every later call takes the else branch, which replays the caches once for each time
        /// offlineSyncYetToStart is set. That flag is set initially, so the second call after the
        /// first connection also replays.
        /// </summary>
        public void ProcessOfflineSynchronizationOnConnected()
        {
            if (this.driverYetToStart && InitialOfflinePersonnelSyncOnStart)
            {
                ElevatorInterface.InitializeOffilePersonnelSyncOnDriverStart(this.ObjectID);
                InitialOfflinePersonnelSyncOnStart = false;
                driverYetToStart = false;
            }
            else
            {
                if (offlineSyncYetToStart)
                {
                    offlineSyncYetToStart = false;
                    InitializeOfflinePersonnelChangeSync();
                }
            }
            
        }
        /// <summary>
        /// Deletes are sent before adds, so for a person present in both caches the add is applied
        /// last; the caches are left unchanged.
        /// </summary>
        private void InitializeOfflinePersonnelChangeSync()
        {
            foreach (var kvpair in OfflinePeronnelDeleteCache)
            {
                ElevatorDriver.ElevatorInterface.PersonnelDelete(this, kvpair.Value);
                
            }
            foreach (var kvpair in OfflinePeronnelAddCache)
            {
                ElevatorDriver.ElevatorInterface.PersonnelAdd(this, kvpair.Value); 
            }
        }
        #endregion

        #region Dictionarry Methodss

        /// <summary>
        /// A static registry keyed by ObjectID and shared by all instances; every method except
        /// FindAllObjectsElevatorSystem reads or writes it under a lock on the dictionary itself.
        /// </summary>
        private static readonly Dictionary<int, ElevatorSystem> DictGroupNumberElevatorSystem = new Dictionary<int, ElevatorSystem>();
        /// <summary>
        /// A static map from an int ID to a status string, used only by the two PORT LOOKUP
        /// methods.
        /// </summary>
        static ConcurrentDictionary<int, string> PortLookUPTimerIDCollection = new ConcurrentDictionary<int, string>();
        private int unrestructionZoneAccessPacketID;
        /// <summary>
        /// These flags are set by the InitializeHeartBeat overloads, and the private
        /// UnInitializeHeartBeat clears the first two only once the registry is empty.
        /// </summary>
        private bool callTypeheartbeatInitialized = false;
        private bool syncheartbeatInitialized = false;
        private bool LiveReportheartbeatInitialized = false;
        private IQueueProcessor queueProcessor;

        /// <summary>
        /// Heartbeat setup fills this instance's fields (ComManager, the manager collections) while
        /// passing esObject to each manager, then stores esObject under its ObjectID, replacing any
        /// existing entry. A null argument throws ArgumentNullException, which escapes because only
        /// KeyNotFoundException is caught.
        /// </summary>
        public void AddToEsDictionary(ElevatorSystem esObject)
        {
            try
            {
                if (esObject == null)
                {
                    throw new ArgumentNullException("esObject");
                }

                if (DictGroupNumberElevatorSystem != null)
                {
                    lock (DictGroupNumberElevatorSystem)
                    {
                        // Setup runs inside the registry lock, so lookups on other threads wait
                        // until every manager has been created.
                        InitializeHeartBeat(esObject);
                        DictGroupNumberElevatorSystem[esObject.ObjectID] = esObject;
                    }
                }
            }
            catch (KeyNotFoundException ex)
            {
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: AddToEsDictionary().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strMessage);
                Helper.WriteTraceLog(strMessage);
            }
        }


        /// <summary>
        /// Stores or replaces the entry for esObject.ObjectID without creating any communication
        /// managers.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void UpdateEsDictionary(ElevatorSystem esObject)
        {
            try
            {

                if (esObject == null)
                {
                    throw new ArgumentNullException("esObject");
                }
                if (DictGroupNumberElevatorSystem != null)
                {
                    lock (DictGroupNumberElevatorSystem)
                    {
                        DictGroupNumberElevatorSystem[esObject.ObjectID] = esObject;
                    }
                }
            }
            catch (KeyNotFoundException ex)
            {
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: UpdateEsDictionary().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strMessage);
                Helper.WriteTraceLog(strMessage);
            }
        }

        /// <summary>
        /// Removes the entry and then cleans up this instance's queue processor, even when objectID
        /// refers to a different system; an unregistered ID does nothing.
        /// </summary>
        public void RemoveFromEsDictionary(int objectID)
        {
            try
            {
                if (DictGroupNumberElevatorSystem != null)
                {
                    lock (DictGroupNumberElevatorSystem)
                    {
                        if (DictGroupNumberElevatorSystem.ContainsKey(objectID))
                        {
                            DictGroupNumberElevatorSystem.Remove(objectID);
                            // This runs after Remove, so the count checks inside see the registry
                            // without this entry.
                            UnInitializeHeartBeat();
                        }
                    }
                }
            }
            catch (KeyNotFoundException ex)
            {
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: RemoveFromEsDictionary().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strMessage);
                Helper.WriteTraceLog(strMessage);
            }
        }

        /// <summary>
        /// Detaches the failure handler and drops the queue processor, then resets the heartbeat
        /// flags only when no system remains registered. A new EventHandler over the same method
        /// compares equal to the one that was added, so -= removes it.
        /// </summary>
        private void UnInitializeHeartBeat()
        {
            if (this.queueProcessor != null)
            {
                this.queueProcessor.OperationFailed -= new EventHandler(queueProcessor_OperationFailed);
                this.queueProcessor = null;
            }

            if (callTypeheartbeatInitialized && DictGroupNumberElevatorSystem.Count < 1)
            {
                callTypeheartbeatInitialized = false;
            }
            if (syncheartbeatInitialized && DictGroupNumberElevatorSystem.Count < 1)
            {
                syncheartbeatInitialized = false;
            }
        }

        /// <summary>
        /// Replaces ComManager every time, then creates managers for each live-reporting port and
        /// call-type port listed on this instance, passing elevatorSystem to each manager's
        /// Initailize.
        /// </summary>
        private void InitializeHeartBeat(ElevatorSystem elevatorSystem)
        {

            Helper.WriteTraceLog("InitializeHeartBeat");
            ComManager = new CommunicationManager();
            if (ComManager != null)
            {
                ComManager.Initailize(elevatorSystem);

            }

            if (LiveReportingPort != null)
            {
                foreach (int liveReportingPort in LiveReportingPort)
                {
                    CommunicationManagerLiveReporting cm = new CommunicationManagerLiveReporting();
                    cm.Initailize(elevatorSystem, liveReportingPort);
                    if (CommunicationManagerLiveReportingCol != null)
                    {
                        CommunicationManagerLiveReportingCol.Add(cm);
                    }
                    else
                    {
                        CommunicationManagerLiveReportingCol = new List<CommunicationManagerLiveReporting>();
                        CommunicationManagerLiveReportingCol.Add(cm);
                    }
                }
                LiveReportheartbeatInitialized = true;
            }
            if (CallTypePorts != null)
            {
                foreach (int callTypePort in CallTypePorts)
                {
                    CommunicationManagerCallType cmct = new CommunicationManagerCallType();
                    cmct.Initailize(elevatorSystem, callTypePort);
                    if (CommunicationManagerCallTypeCol != null)
                    {
                        CommunicationManagerCallTypeCol[callTypePort] = cmct;
                    }
                    else
                    {
                        CommunicationManagerCallTypeCol = new Dictionary<int, CommunicationManagerCallType>();
                        CommunicationManagerCallTypeCol[callTypePort] = cmct;
                    }
                }
                callTypeheartbeatInitialized = true;
            }
            syncheartbeatInitialized = true;

        }

        /// <summary>
        /// Adds one call-type manager for portNumber and creates ComManager only if it is absent.
        /// The port's status is set to Default before the manager is initialized. The portType
        /// match is exact and case-sensitive, and nothing happens for other types or when
        /// CallTypePorts is null.
        /// </summary>
        public void InitializeHeartBeat(ElevatorSystem elevatorSystem, string portType, int portNumber)
        {

            Helper.WriteTraceLog("InitializeHeartBeat");
            if (ComManager == null)
            {
                ComManager = new CommunicationManager();
                if (ComManager != null)
                {
                    ComManager.Initailize(elevatorSystem);
                }
            }
            if (portType == "CallTypePort" && CallTypePorts != null)
            {
                CommunicationManagerCallType cmct = new CommunicationManagerCallType();
                JalvaroCallTypePorts.SetCallTypeStatus(elevatorSystem.ObjectID, portNumber, CallTypeStatusEnum.Default);
                cmct.Initailize(elevatorSystem, portNumber);
                if (CommunicationManagerCallTypeCol != null)
                {
                    CommunicationManagerCallTypeCol[portNumber] = cmct;
                }
                else
                {
                    CommunicationManagerCallTypeCol = new Dictionary<int, CommunicationManagerCallType>();
                    CommunicationManagerCallTypeCol[portNumber] = cmct;
                }
                callTypeheartbeatInitialized = true;
            }
        }

        /// <summary>
        /// Reverses the per-port overload: it uninitializes the manager for portNumber, resets the
        /// port's status to Default and removes the entry; a null entry is still removed.
        /// </summary>
        public void UnInitializeHeartBeat(ElevatorSystem elevatorSystem, string portType, int portNumber)
        {

            Helper.WriteTraceLog("InitializeHeartBeat");
            if (portType == "CallTypePort" && CommunicationManagerCallTypeCol != null && CommunicationManagerCallTypeCol.ContainsKey(portNumber))
            {
                CommunicationManagerCallType cmct = CommunicationManagerCallTypeCol[portNumber];
                if (cmct != null)
                {
                    cmct.UnInitailize();
                    JalvaroCallTypePorts.SetCallTypeStatus(elevatorSystem.ObjectID, portNumber, CallTypeStatusEnum.Default);
                }
                CommunicationManagerCallTypeCol.Remove(portNumber);

            }
        }




        /// <summary>
        /// To Get the Elevator System descriptive information from Dictionaray
        /// </summary>
        /// <param name="ipAddress"></param>
        public static ElevatorSystem GetEsbyIpAddress(string ipAddress)
        {
            try
            {
                if (DictGroupNumberElevatorSystem !=null)
                {
                    lock (DictGroupNumberElevatorSystem)
                    {
                        // Scans every entry; when several systems share an address, the first one
                        // the dictionary enumerates is returned, and null when none match.
                        var output =
                            from kvp in DictGroupNumberElevatorSystem
                            where kvp.Value.ServerIpAddress == ipAddress
                            select kvp;
                        var items= output.ToArray();
                        if ((items.Count())>0)
                        {
                            return items[0].Value;
                        }

                    }
                }

            }
            catch (KeyNotFoundException ex)
            {
               
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GetEsbyIpAddress().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strMessage);
                Helper.WriteTraceLog(strMessage);
            }
            return null;
        }

        /// <summary>
        /// To Get the Elevator System descriptive information from Dictionaray
        /// </summary>
        /// <param name="objectId"></param>
        public static ElevatorSystem GetEsbyObjectId(int objectId)
        {
            try
            {
                if (DictGroupNumberElevatorSystem != null)
                {
                    lock (DictGroupNumberElevatorSystem)
                    {
                        // Matches on ObjectID in the values rather than on the key, so an entry
                        // stored under an outdated key is still found by its current ObjectID.
                        var output =
                            from kvp in DictGroupNumberElevatorSystem
                            where kvp.Value.ObjectID == objectId
                            select kvp;

                        var items = output.ToArray();

                        if ((items.Count()) > 0)
                        {
                            return items[0].Value;
                        }
                    }
                }
            }
            catch (KeyNotFoundException ex)
            {
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: GetEsbyObjectId().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strMessage);
                Helper.WriteTraceLog(strMessage);
            }
            return null;
        }

        /// <summary>
        /// Returns a copy of the registered systems taken without the registry lock, so later
        /// changes to the registry do not affect the array.
        /// </summary>
        public static ElevatorSystem[] FindAllObjectsElevatorSystem()
        {
            try
            {
                if (DictGroupNumberElevatorSystem != null)
                {
                    return DictGroupNumberElevatorSystem.Values.ToArray();
                }
            }
            catch (ArgumentNullException sr)
            {
                string strMessage = string.Format(CultureInfo.InvariantCulture, "Exception: FindAllObjectsElevatorSystem.UnInitialize().  Exception Details: {0}", sr.Message);
                Helper.WriteErrorLog(strMessage);
                Helper.WriteTraceLog(strMessage);
            }
            return null;


        }



        #endregion

        #region PORT LOOKUP DICTIONARY
        /// <summary>
        /// Loops until the ID is added or is found already present; an existing entry keeps its old
        /// status.
        /// </summary>
        public static void AddtoPORTLooKUPDictionary(int ID, string UnRestrictedStatus)
        {
            while (!PortLookUPTimerIDCollection.TryAdd(ID, UnRestrictedStatus))
            {
                if (PortLookUPTimerIDCollection.ContainsKey(ID))
                {
                    break;
                }
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Returns true only when an entry was removed with a non-null status, so an entry whose
        /// status is null is removed but reported as false.
        /// </summary>
        public static bool RemoveFromPORTLooKUPDictionary(int ObjectID, out string UnRestrictedStatus)
        {
            UnRestrictedStatus = null;
           
            PortLookUPTimerIDCollection.TryRemove(ObjectID, out UnRestrictedStatus);
            if (UnRestrictedStatus != null)
            {
                return true;
            }
            return false;
        }



        #endregion

    }
}
