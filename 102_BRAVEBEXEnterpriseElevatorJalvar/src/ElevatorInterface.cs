/*
 * Turns personnel changes and elevator commands for Jalvaro elevator systems into typed request
 * objects and puts them on queue processors. Personnel CRUD events, hooked by Initialize, become
 * add or delete requests for each elevator system that maps the person. A request goes straight to
 * the system's queue when the system is online, or into its offline add/delete caches when it is
 * not. Full and offline-delta synchronizations fetch personnel through stored procedures, dispatch
 * one request per record, and finish with a completion marker. Call type, zone access,
 * unrestricted zone access and live report data are wrapped the same way and enqueued by queue ID.
 * The esObjectId field is rewritten by every per-system step and read later for logging and
 * progress notifications.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.StoredProcedures;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.BulkOperations;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;
    using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

    /// <summary>
    ///  Elevator Interface class
    /// </summary>
    public class ElevatorInterface
    {
        #region Private variables

        /// <summary>
        /// Instance of the queue processor
        /// </summary>
        private IQueueProcessor queueProcessor = null;

        /// <summary>
        /// True when elevator driver is doing synchronization
        /// </summary>
        private bool isSyncInProgress = false;

        /// <summary>
        /// Current Elevator System's object ID
        /// </summary>
        private int esObjectId;

        #endregion

        /// <summary>
        /// Holds the queue ID for Call Type queue
        /// </summary>
        private const int ConstCallTypeQueueId = 1;

        /// <summary>
        /// Holds the queue ID for Sync Zone Access queue
        /// </summary>
        private const int ConstSyncZoneAccessQueueId = 2;

        /// <summary>
        /// Holds the queue ID for Live Report queue
        /// </summary>
        private const int ConstLiveReportQueueId = 3;

        /// <summary>
        /// Holds the queue ID for unrestricted zone access queue
        /// </summary>
        private const int ConstUnrestrictedZoneAccessQueueId = 4;

        #region Public Methods

        /// <summary>
        /// Gets the instance of the queue processor.
        /// </summary>
        public IQueueProcessor QueueProcessor
        {
            get
            {
                return this.queueProcessor;
            }
        }

        /// <summary>
        /// Gets the queue identifier.
        /// The property used to get values that are assigned to particular queue.
        /// Used to identify which queue the command needs to be enqueued.
        /// </summary>
        /// <value>Queue ID for Sync.</value>
        public int SyncQueueId
        {
            get
            {
                // Queue 2 is shared: ZoneAccessQueueId returns the same constant, and SyncComplete
                // and DispatchPersonnelData use it directly.
                return ElevatorInterface.ConstSyncZoneAccessQueueId;
            }
        }

        /// <summary>
        /// Gets the queue identifier.
        /// The property used to get values that are assigned to particular queue.
        /// Used to identify which queue the command needs to be enqueued.
        /// </summary>
        /// <value>Queue ID for Call Type.</value>
        public int CallTypeQueueId
        {
            get
            {
                return ElevatorInterface.ConstCallTypeQueueId;
            }
        }

        /// <summary>
        /// Gets the queue identifier.
        /// The property used to get values that are assigned to particular queue.
        /// Used to identify which queue the command needs to be enqueued.
        /// </summary>
        /// <value>Queue ID for Zone Access.</value>
        public int ZoneAccessQueueId
        {
            get
            {
                // Returns the sync queue ID (2), not a separate constant, so zone access commands
                // and personnel sync records go to the same queue ID of a system.
                return ElevatorInterface.ConstSyncZoneAccessQueueId;
            }
        }

        /// <summary>
        /// Gets the queue identifier.
        /// The property used to get values that are assigned to particular queue.
        /// Used to identify which queue the command needs to be enqueued.
        /// </summary>
        /// <value>Queue ID for Unrestricted  Zone Access.</value>
        public int UnrestrictedZoneAccessQueueId
        {
            get
            {
                return ElevatorInterface.ConstUnrestrictedZoneAccessQueueId;
            }
        }

        /// <summary>
        /// Gets the queue identifier.
        /// The property used to get values that are assigned to particular queue.
        /// Used to identify which queue the command needs to be enqueued.
        /// </summary>
        /// <value>Queue ID for Live Report.</value>
        public int LiveReportQueueId
        {
            get
            {
                return ElevatorInterface.ConstLiveReportQueueId;
            }
        }

        #endregion

        /// <summary>
        /// The Object used to process all the Elevator Sync Event's
        /// </summary>
        private BatchProcessor processor = null;

        /// <summary>
        /// Reached by SynchronizeActionOccured and, through ElevatorDriver.ElevatorInterface, by
        /// the failure handler.
        /// </summary>
        internal BatchProcessor Processor
        {
            // The null-coalescing assignment creates the processor on the first read and returns
            // that same instance on every later read.
            get { return processor ?? (processor = new BatchProcessor()); } //Updated as per the guidance to create BatchProcessor object only if sync is occurred.
        }

        /// <summary>
        /// Holds personnel and clearance map
        /// </summary>
        private readonly PersonnelClearanceMap personnelClearnce = null;

        /// <summary>
        /// Constructor of EVO Interface class
        /// </summary>
        /// <param name="personnelClearancemap"> A reference to personnel clearance map.</param>
        public ElevatorInterface(PersonnelClearanceMap personnelClearancemap)
        {
            // Only the failure hook and the sync callback are set up here; Initialize must still
            // be called before personnel CRUD events reach this object.
            this.personnelClearnce = personnelClearancemap;
            this.queueProcessor = new QueueProcessor();
            // The handler is detached again in UnInitialize before the queue processor reference
            // is dropped.
            this.queueProcessor.OperationFailed += this.queueProcessor_OperationFailed;
            this.RegisterCallbacks();
        }

        /// <summary>
        /// For registering synchronization actions with the database service callback
        /// </summary>
        public void RegisterCallbacks()
        {
            // Only SynchronizeEventArgs for JalvaroElevatorObject are delivered, with one
            // confirmation per notification.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(SynchronizeEventArgs), new string[] { typeof(JalvaroElevatorObject).FullName }, this.SynchronizeActionOccured, NotificationReturn.OneConfirmation);
        }

        /// <summary>
        /// Synchronize action occurs when personnel are added,edited or deleted
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event arguments</param>
        public void SynchronizeActionOccured(object sender, EventArgs e)
        {
            try
            {
                // Arguments of any other type are ignored silently, because the cast yields null.
                SynchronizeEventArgs rtEvent = e as SynchronizeEventArgs;

                if (rtEvent != null)
                {
                    // Only the object IDs are passed on; reading Processor here creates the batch
                    // processor the first time a sync notification arrives.
                    this.Processor.EnqueueOperation(rtEvent.ObjectIds);
                }
            }
            catch (ArgumentException ex)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SynchronizeActionOccured(). Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(logMessage);
                Helper.WriteTraceLog(logMessage);
            }
        }

        /// <summary>
        /// Log the failed operations
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">Event arguments</param>
        private void queueProcessor_OperationFailed(object sender, EventArgs e)
        {
            // Acts only while the flag is set, and clears it first. A second failure in the same
            // sync therefore does not mark the system failed again or report completion twice.
            if (this.isSyncInProgress)
            {
                this.isSyncInProgress = false;
                // Only failed personnel sync records are handled. Failures whose sender is another
                // request type, such as call type or live report data, fall through with no
                // effect.
                SyncPersonnelData personnel = sender as SyncPersonnelData;
                if (personnel != null)
                {
                    ElevatorSystem elevatorSystem = ElevatorSystem.GetEsbyObjectId(personnel.ObjectId);
                    if (elevatorSystem != null)
                    {
                        // The system is marked Failed and then reported as completed, so the batch
                        // processor can move on even though the record was not delivered.
                        JalvaroElevatorSystem.UpdateSyncStatus(elevatorSystem, PersonnelSyncState.Failed);
                        // This goes through the interface held by ElevatorDriver, not necessarily
                        // this instance, so the Processor involved is the one that instance owns.
                        ElevatorDriver.ElevatorInterface.Processor.PersonnelSyncOperationCompleted(elevatorSystem);
                    }
                }
            }
        }

        /// <summary>
        /// Initialize Method
        /// </summary>
        public void Initialize()
        {
            // bind crudevent with elevatorInteface
            this.personnelClearnce.PersonnelCrudEvent += this.personnelClearnce_personnelCrudEvent;
        }

        /// <summary>
        /// Personnel Crud Event
        /// </summary>
        /// <param name="sender">The Sender</param>
        /// <param name="e">Event Argument</param>
        private void personnelClearnce_personnelCrudEvent(object sender, PersonnelCrudEventArgs e)
        {
            // A CRUD event is either a delete or, in every other case, an add; edits arrive as
            // adds of the updated record.
            if (e.IsDelete)
            {
                this.PersonnelDelete(e);
            }
            else
            {
                this.PersonnelAdd(e.PersonnelRecord);
            }
        }

        /// <summary>
        /// Personnel delete
        /// </summary>
        /// <param name="eventArgs">PersonnelCrudEventArgs</param>
        private void PersonnelDelete(PersonnelCrudEventArgs eventArgs)
        {
            try
            {
                // All elevator systems are loaded before the null check, so a failure in this
                // lookup is caught by the outer handler even when the record is null.
                ElevatorSystem[] elevatorSystemlist = ElevatorSystem.FindAllObjectsElevatorSystem();
                Personnel personnelObjectToDelete = eventArgs.PersonnelRecord;

                if (personnelObjectToDelete == null)
                {
                    return;
                }

                // Each system is handled in its own try block, so an exception for one system is
                // logged and the loop continues with the next.
                foreach (ElevatorSystem esObject in elevatorSystemlist)
                {
                    // The shared field is set per iteration so that the inner catch can log which
                    // system failed.
                    this.esObjectId = esObject.ObjectID;
                    try
                    {
                        string pcName = null;
                        // int.MinValue means no personnel/clearance pair came with the event. With
                        // a pair, the delete is sent only when that clearance exists on this
                        // system and the person is no longer mapped to it. Example: a clearance is
                        // removed from a person who has no other clearance on system 7, so pcName
                        // is empty and a delete goes to system 7.
                        if (eventArgs.PCPairClearanceID != int.MinValue)
                        {
                            if (JalvaroClearanceMap.CheckClearanceExits(this.esObjectId, eventArgs.PCPairClearanceID))
                            {
                                pcName = JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(this.esObjectId, personnelObjectToDelete.ObjectID);
                                if (string.IsNullOrWhiteSpace(pcName))
                                {
                                    // In this branch pcName is null or whitespace, so the request
                                    // carries no clearance name.
                                    if (esObject.CommunicationStatus == CommunicationStateEnum.Online)
                                    {
                                        SyncPersonnelData personnelToDelete = new SyncPersonnelData(personnelObjectToDelete)
                                        {
                                            RetryCount = Helper.NumberOfRetries,
                                            Types = FunctionTypes.FunctionDeleteSpecificPersonnelOrPropertyRecordRequest,
                                            Timeout = 10000,
                                            IsResponseNeeded = true,
                                            QueueIdentifier = this.SyncQueueId,
                                            ObjectId = esObject.ObjectID,
                                            PersonnelClearanceName = pcName
                                        };
                                        // A system without its own queue processor is skipped
                                        // without logging, and the delete is neither sent nor
                                        // cached.
                                        if (esObject.QueueProcessor != null)
                                        {
                                            esObject.QueueProcessor.Enqueue(this.SyncQueueId, personnelToDelete);
                                        }
                                    }
                                    else
                                    {
                                        // The delete cache keeps only the latest record per
                                        // personnel ID. Removing the same ID from the add cache
                                        // makes the last offline change win: an offline add
                                        // followed by an offline delete leaves only the delete.
                                        esObject.OfflinePeronnelDeleteCache.AddOrUpdate(personnelObjectToDelete.ObjectID, personnelObjectToDelete, (k, v) => { return personnelObjectToDelete; });
                                        Personnel p;
                                        esObject.OfflinePeronnelAddCache.TryRemove(personnelObjectToDelete.ObjectID, out p);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a clearance pair the rule is reversed: the delete goes only
                            // to systems the person is still mapped to, so systems that never held
                            // the person get nothing.
                            pcName = JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(this.esObjectId, personnelObjectToDelete.ObjectID);
                            if (string.IsNullOrWhiteSpace(pcName) == false)
                            {
                                if (esObject.CommunicationStatus == CommunicationStateEnum.Online)
                                {
                                    SyncPersonnelData personnelToDelete = new SyncPersonnelData(personnelObjectToDelete)
                                    {
                                        RetryCount = Helper.NumberOfRetries,
                                        Types = FunctionTypes.FunctionDeleteSpecificPersonnelOrPropertyRecordRequest,
                                        Timeout = 10000,
                                        IsResponseNeeded = true,
                                        QueueIdentifier = this.SyncQueueId,
                                        ObjectId = esObject.ObjectID,
                                        PersonnelClearanceName = pcName
                                    };
                                    if (esObject.QueueProcessor != null)
                                    {
                                        esObject.QueueProcessor.Enqueue(this.SyncQueueId, personnelToDelete);
                                    }
                                }
                                else
                                {
                                    esObject.OfflinePeronnelDeleteCache.AddOrUpdate(personnelObjectToDelete.ObjectID, personnelObjectToDelete, (k, v) => { return personnelObjectToDelete; });
                                    Personnel p;
                                    esObject.OfflinePeronnelAddCache.TryRemove(personnelObjectToDelete.ObjectID, out p);
                                }
                            }
                        }
                    }
                    catch (Exception exInner)
                    {
                        // The null test inside the message cannot trigger here, because a null
                        // record returned earlier; it mirrors the public overload.
                        string logMessageInner = string.Format(CultureInfo.InvariantCulture, "ELevator System: {2}; Exception: PersonnelDelete() for Personnel: {1}; Exception Details: {0}", exInner.Message, personnelObjectToDelete != null ? personnelObjectToDelete.ObjectID : 0, this.esObjectId);
                        Helper.WriteErrorLog(logMessageInner);
                        Helper.WriteTraceLog(logMessageInner);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached mainly when loading the system list fails; per-system errors are logged
                // by the inner handler.
                string logMessage = string.Format(CultureInfo.InvariantCulture, "ELevator Interface: Exception: PersonnelDelete() for Personnel; Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(logMessage);
                Helper.WriteTraceLog(logMessage);
            }
        }

        /// <summary>
        /// Personnel delete
        /// </summary>
        /// <param name="esObject">ElevatorSystem Object</param>
        /// <param name="personnel">Personnel to delete</param>
        public void PersonnelDelete(ElevatorSystem esObject, Personnel personnel)
        {
            // Deletes directly on one given system. Unlike the event path, there is no mapping
            // check, no clearance name on the request, and no offline caching: an offline system
            // gets nothing.
            if (personnel == null)
            {
                return;
            }

            // Set before the try block so the catch can report this system.
            this.esObjectId = esObject.ObjectID;
            try
            {
                if (esObject.CommunicationStatus == CommunicationStateEnum.Online)
                {
                    SyncPersonnelData personnelToDelete = new SyncPersonnelData(personnel)
                    {
                        RetryCount = Helper.NumberOfRetries,
                        Types = FunctionTypes.FunctionDeleteSpecificPersonnelOrPropertyRecordRequest,
                        Timeout = 10000,
                        IsResponseNeeded = true,
                        QueueIdentifier = this.SyncQueueId,
                        ObjectId = esObject.ObjectID
                    };
                    if (esObject.QueueProcessor != null)
                    {
                        esObject.QueueProcessor.Enqueue(this.SyncQueueId, personnelToDelete);
                    }
                }
            }
            catch (Exception ex)
            {
                string logMessageFailure = string.Format(CultureInfo.InvariantCulture, "ELevator System: {2}; Exception: PersonnelDelete() for Personnel: {1}; Exception Details: {0}", ex.Message, personnel != null ? personnel.ObjectID : 0, this.esObjectId);
                Helper.WriteErrorLog(logMessageFailure);
                Helper.WriteTraceLog(logMessageFailure);
            }
        }

        /// <summary>
        /// Personnel add
        /// </summary>
        /// <param name="personnel">Personnel Object</param>
        private void PersonnelAdd(Personnel personnel)
        {
            // A disabled person is never added to any system. Only a trace line is written, and
            // neither offline cache is touched.
            if (personnel.Disabled == false)
            {
                ElevatorSystem[] elevatorSystemlist = ElevatorSystem.FindAllObjectsElevatorSystem();
                foreach (ElevatorSystem esObject in elevatorSystemlist)
                {
                    this.esObjectId = esObject.ObjectID;
                    try
                    {
                        // A null or whitespace clearance name means the person is not mapped to
                        // this system, which is then skipped entirely.
                        string pcName = JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(this.esObjectId, personnel.ObjectID);
                        if (string.IsNullOrWhiteSpace(pcName) == false)
                        {
                            if (esObject.CommunicationStatus == CommunicationStateEnum.Online)
                            {
                                // The clearance name found by the mapping check goes with the add
                                // request.
                                SyncPersonnelData personnelToAdd = new SyncPersonnelData(personnel)
                                {
                                    RetryCount = Helper.NumberOfRetries,
                                    Types = FunctionTypes.FunctionAddPersonnelOrPropertyRecordRequest,
                                    Timeout = 10000,
                                    IsResponseNeeded = true,
                                    QueueIdentifier = this.SyncQueueId,
                                    ObjectId = esObject.ObjectID,
                                    PersonnelClearanceName = pcName
                                };

                                if (esObject.QueueProcessor != null)
                                {
                                    esObject.QueueProcessor.Enqueue(this.SyncQueueId, personnelToAdd);
                                }
                            }
                            else
                            {
                                // Mirrors the offline delete path: the record is stored or
                                // replaced in the add cache and any pending delete for the same ID
                                // is dropped. The last offline change for each person wins.
                                esObject.OfflinePeronnelAddCache.AddOrUpdate(personnel.ObjectID, personnel, (k, v) => { return personnel; });
                                Personnel p;
                                esObject.OfflinePeronnelDeleteCache.TryRemove(personnel.ObjectID, out p);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string logMessage = string.Format(CultureInfo.InvariantCulture, "ELevator System: {2}; Exception: PersonnelAdd() for Personnel: {1}; Exception Details: {0}", ex.Message, personnel.ObjectID, this.esObjectId);
                        Helper.WriteErrorLog(logMessage);
                        Helper.WriteTraceLog(logMessage);
                    }
                }
            }
            else
            {
                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "ElevatorInterface.PersonnelAdd() Personnel - {0} is Disabled", personnel.ObjectID));
            }
        }

        /// <summary>
        /// Personnel add
        /// </summary>
        /// <param name="esObject">ElevatorSystem Object</param>
        /// <param name="personnel">Personnel Object</param>
        public void PersonnelAdd(ElevatorSystem esObject, Personnel personnel)
        {
            // Adds to one given system after the same mapping check as the event path. It does not
            // test Disabled and does not cache when the system is offline.
            ElevatorSystem[] elevatorSystemlist = ElevatorSystem.FindAllObjectsElevatorSystem();
            this.esObjectId = esObject.ObjectID;
            try
            {
                // An exception here, or a null personnel, is caught and logged below. Note that
                // the log message itself reads personnel.ObjectID.
                string pcName = JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(this.esObjectId, personnel.ObjectID);
                if (string.IsNullOrWhiteSpace(pcName) == false)
                {
                    if (esObject.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        SyncPersonnelData personnelToAdd = new SyncPersonnelData(personnel)
                        {
                            RetryCount = Helper.NumberOfRetries,
                            Types = FunctionTypes.FunctionAddPersonnelOrPropertyRecordRequest,
                            Timeout = 10000,
                            IsResponseNeeded = true,
                            QueueIdentifier = this.SyncQueueId,
                            ObjectId = esObject.ObjectID,
                            PersonnelClearanceName = pcName
                        };

                        if (esObject.QueueProcessor != null)
                        {
                            esObject.QueueProcessor.Enqueue(this.SyncQueueId, personnelToAdd);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "ELevator System: {2}; Exception: PersonnelAdd() for Personnel: {1}; Exception Details: {0}", ex.Message, personnel.ObjectID, this.esObjectId);
                Helper.WriteErrorLog(logMessage);
                Helper.WriteTraceLog(logMessage);
            }
        }

        /// <summary>
        /// UnInitialize Method
        /// </summary>
        public void UnInitialize()
        {
            // Remove Personnel Crud Event from Elevator Interface
            this.personnelClearnce.PersonnelCrudEvent -= this.personnelClearnce_personnelCrudEvent;

            // The CRUD handler was detached above first, so no new add or delete requests are
            // built while the systems are torn down.
            ElevatorSystem[] elevatorSystemList = ElevatorSystem.FindAllObjectsElevatorSystem();

            foreach (ElevatorSystem esObject in elevatorSystemList)
            {
                if (esObject.ComManager != null)
                {
                    esObject.ComManager.UnInitailize();
                }

                // Each system is forced to Offline with sync state Unknown after its main
                // communication manager is shut down, whatever its state was before.
                JalvaroElevatorSystem.SetOnlineStatus(esObject, CommunicationStateEnum.Offline);
                JalvaroElevatorSystem.UpdateSyncStatus(esObject, PersonnelSyncState.Unknown);

                // Live reporting managers form a plain collection; call type managers are
                // key/value pairs, so their manager is reached through Value.
                foreach (CommunicationManagerLiveReporting communicationManagerLiveReporting in esObject.CommunicationManagerLiveReportingCol)
                {
                    communicationManagerLiveReporting.UnInitailize();
                }

                foreach (var communicationManagerCallType in esObject.CommunicationManagerCallTypeCol)
                {
                    communicationManagerCallType.Value.UnInitailize();
                }

                // The system leaves the lookup dictionary last, after all its managers have been
                // uninitialized.
                esObject.RemoveFromEsDictionary(esObject.ObjectID);
            }

            if (this.queueProcessor != null)
            {
                // StopAll runs before the handler is detached and the reference is cleared.
                // Afterwards DispatchCallTypeData does nothing, because QueueProcessor is null.
                ThreadManager.Instance.StopAll();
                this.queueProcessor.OperationFailed -= this.queueProcessor_OperationFailed;
                this.queueProcessor = null;
            }
        }

        #region Dispatch Methods

        /// <summary>
        /// Dispatch Personnel Data
        /// </summary>
        /// <param name="personnel">Personnel Object</param>
        /// <param name="esObject">The elevator system object</param>
        /// <param name="initCallTime">The idle time</param>
        /// <param name="PCPTotalCount">The total count.</param>
        /// <param name="ProgressCount">The number of pcps to sync</param>
        public static void DispatchPersonnelData(CoreDSO personnel, JalvaroElevatorObject esObject, long initCallTime, int PCPTotalCount, int ProgressCount)
        {
            // The queue is looked up by the JalvaroElevatorObject's ID. The sync record is only
            // enqueued when that system has a queue processor.
            ElevatorSystem es = ElevatorSystem.GetEsbyObjectId(esObject.ObjectID);

            // A null record is skipped, so nothing is enqueued for it and the caller's count is
            // not adjusted.
            if (personnel != null)
            {
                // The record's Disabled or HardDelete column selects the request type. Example:
                // Disabled false and HardDelete true gives a delete request; both false gives an
                // add. The total and remaining counts travel with the record for progress
                // reporting.
                SyncPersonnelUsingStoredProc personnelDTO = new SyncPersonnelUsingStoredProc(personnel)
                {
                    RetryCount = Helper.NumberOfRetries,
                    Timeout = 10000,
                    IsResponseNeeded = true,
                    QueueIdentifier = ElevatorInterface.ConstSyncZoneAccessQueueId,
                    InitCallTime = initCallTime,
                    Types = Convert.ToBoolean(personnel["Disabled"]) || Convert.ToBoolean(personnel["HardDelete"]) ? FunctionTypes.FunctionDeleteSpecificPersonnelOrPropertyRecordRequest : FunctionTypes.FunctionAddPersonnelOrPropertyRecordRequest,
                    ObjectId = esObject.ObjectID,
                    EsObject = esObject,
                    PcpTotalCount = PCPTotalCount,
                    ProgressCount = ProgressCount
                };

                if (es.QueueProcessor != null)
                {
                    es.QueueProcessor.Enqueue(ElevatorInterface.ConstSyncZoneAccessQueueId, personnelDTO);
                }
            }
        }

        /// <summary>
        /// Sync complete
        /// </summary>
        /// <param name="es">ElevatorSystem</param>
        public static void SyncComplete(ElevatorSystem es)
        {
            // The flag is cleared before the marker is enqueued. Any dispatch loop still checking
            // IsSyncInProgress for this system stops at its next record.
            es.IsSyncInProgress = false;

            // The completion marker goes to the same queue ID as the personnel records, behind any
            // records already enqueued.
            SyncComplete syncComplete = new SyncComplete
            {
                QueueIdentifier = ElevatorInterface.ConstSyncZoneAccessQueueId,
                EsObjectID = es.ObjectID
            };

            if (es.QueueProcessor != null)
            {
                es.QueueProcessor.Enqueue(ElevatorInterface.ConstSyncZoneAccessQueueId, syncComplete);
            }
        }


        /// <summary>
        /// To Start synchronization
        /// </summary>
        /// <param name="objectID">personnel objectID</param>
        public void StartSynchronization(int objectID)
        {
            // Full synchronization of every personnel record for one system. It runs only when the
            // system is known and online, and otherwise just writes a trace line.
            Helper.WriteTraceLog("Personnel Synchronization Initiated for Elevator System Object ID:" + objectID.ToString());

            // Ticks are 100-nanosecond units. The difference taken after the stored procedure
            // returns is the database fetch time; 0.5 seconds adds 5,000,000 to the counter.
            long initialTickCount = DateTime.UtcNow.Ticks;
            ElevatorSystem es = ElevatorSystem.GetEsbyObjectId(objectID);
            var esObject = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(objectID);

            if (es != null && es.CommunicationStatus == CommunicationStateEnum.Online)
            {
                // Setting the flag here lets SyncComplete, or another path that clears it, stop
                // the dispatch loop below.
                es.IsSyncInProgress = true;
                // Stored before any dispatch because PcpSentCountSynForPrgbar reads this field
                // rather than its parameter.
                this.esObjectId = es.ObjectID;
                JalvaroElevatorSystem.UpdateSyncStatus(es, PersonnelSyncState.InProgress);

                IEnumerable<CoreDSO> personnelCol;

                // The card format decides which stored procedure supplies the records; both take
                // the system's object ID.
                if (es.CardFormatType == CardFormatTypeEnum.Wiegand40Bit)
                {
                    personnelCol = CallGetPersonnelStoredProcedure(new JalvaroFetchPersonnelRecords(es.ObjectID));
                }
                else
                {
                    personnelCol = CallGetPersonnelStoredProcedure(new JalvaroWiegandPersonnelRecords(es.ObjectID));
                }

                // Null means the request failed or returned no procedure object. An empty
                // collection is handled separately below.
                if (personnelCol != null)
                {
                    // The cast avoids copying when the result is already an array, and the
                    // enumeration is then done once.
                    var enumerable = personnelCol as CoreDSO[] ?? personnelCol.ToArray();
                    if (personnelCol == null || !enumerable.Any())
                    {
                        // An empty result still queues the completion marker before returning,
                        // so IsSyncInProgress and the InProgress status are cleared.
                        SyncComplete(es);
                        return;
                    }

                    // The counters are updated only when they exist, so the sync works without
                    // performance counters.
                    if (PerformanceCounters.CpuDatabasePerformanceAggregateForSync != null)
                    {
                        PerformanceCounters.CpuDatabasePerformanceAggregateForSync.IncrementBy(DateTime.UtcNow.Ticks - initialTickCount);
                        PerformanceCounters.AverageDurationBaseForCpuDatabaseForSync.Increment();
                        PerformanceCounters.CpuDatabasePerformanceAggregateForSync.NextValue();
                    }

                    // The remaining count starts at the total and drops after each dispatch. With
                    // 3 records the values sent are 3, 2 and 1, each with a total of 3.
                    int remainingCount = 0;
                    if (enumerable != null && enumerable.Count() > 0)
                    {
                        Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "{1}: Personnel Count {0}: ", enumerable.Count(), esObject.Name));
                        remainingCount = enumerable.Count();
                        foreach (var personnel in enumerable)
                        {
                            // The flag is checked before every record. If it was cleared
                            // elsewhere, the rest are skipped and SyncComplete still runs after
                            // the loop.
                            if (es.IsSyncInProgress)
                            {
                                DispatchPersonnelData(personnel, esObject, initialTickCount, enumerable.Count(), remainingCount);
                                remainingCount--;
                            }
                            else
                            {
                                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "{0}: Sync In Progress", esObject.Name));
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // On a failed fetch a progress value of 0 is sent, and the method then falls
                    // through to SyncComplete like a finished sync.
                    Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "{0}: personnelCol count is 0", esObject.Name));
                    this.PcpSentCountSynForPrgbar(esObject, 0);
                }

                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "{0}: Done Sync", esObject.Name));
                // Runs after every path through the online branch except the empty-result return,
                // which calls it itself.
                SyncComplete(es);
            }
            else
            {
                Helper.WriteTraceLog("CommunicationStatus offline");
            }
        }



        /// <summary>
        ///  To Start Offile Personnel synchronization when driver reconnect or stating.
        /// </summary>
        /// <param name="objectID">personnel objectID</param>
        public static async void InitializeOffilePersonnelSyncOnDriverStart(int objectID)
        {
            // Sends only the changes made while the system was offline, using the delta stored
            // procedures. It is static, so unlike StartSynchronization it does not set esObjectId.
            Helper.WriteTraceLog("Offile Personnel changes Synchronization Initiated for Elevator System Object ID:" + objectID.ToString());

            long initialTickCount = DateTime.UtcNow.Ticks;
            ElevatorSystem es = ElevatorSystem.GetEsbyObjectId(objectID);
            var esObject = JalvaroElevatorSystem.FindElevatorSystemObjectfromCache(objectID);

            if (es != null && es.CommunicationStatus == CommunicationStateEnum.Online)
            {
                // Same flag and status handling as the full sync; SyncComplete at the end clears
                // both.
                es.IsSyncInProgress = true;
                JalvaroElevatorSystem.UpdateSyncStatus(es, PersonnelSyncState.InProgress);

                IEnumerable<CoreDSO> personnelCol;

                if (es.CardFormatType == CardFormatTypeEnum.Wiegand40Bit)
                {
                    personnelCol = CallGetPersonnelStoredProcedure(new JalvaroPersonnelDeltaSyncOffline(es.ObjectID));
                }
                else
                {
                    personnelCol = CallGetPersonnelStoredProcedure(new JalvaroWiegandPersonnelDeltaSyncOffline(es.ObjectID));
                }

                // On a null result no progress notification is sent; execution goes straight to
                // the final SyncComplete.
                if (personnelCol != null)
                {
                    // Same early-return rule as the full sync: an empty delta still queues the
                    // completion marker before returning.
                    var enumerable = personnelCol as CoreDSO[] ?? personnelCol.ToArray();
                    if (personnelCol == null || !enumerable.Any())
                    {
                        SyncComplete(es);
                        return;
                    }

                    if (PerformanceCounters.CpuDatabasePerformanceAggregateForSync != null)
                    {
                        PerformanceCounters.CpuDatabasePerformanceAggregateForSync.IncrementBy(DateTime.UtcNow.Ticks - initialTickCount);
                        PerformanceCounters.AverageDurationBaseForCpuDatabaseForSync.Increment();
                        PerformanceCounters.CpuDatabasePerformanceAggregateForSync.NextValue();
                    }

                    int remainingCount = 0;
                    if (enumerable != null && enumerable.Count() > 0)
                    {
                        Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "{1}: offline Personnel Count {0}: ", enumerable.Count(), esObject.Name));
                        remainingCount = enumerable.Count();
                        foreach (var personnel in enumerable)
                        {
                            if (es.IsSyncInProgress)
                            {
                                // remainingCount is set to the total before the loop and is not
                                // changed inside it, so every record carries the total as both
                                // counts.
                                DispatchPersonnelData(personnel, esObject, initialTickCount, enumerable.Count(), remainingCount);
                            }
                            else
                            {
                                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "{0}: offline Sync In Progress", esObject.Name));
                                break;
                            }
                        }
                    }
                }

                Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "{0}: Done offline Sync", esObject.Name));
                // The marker is enqueued even when the loop stopped early because the flag was
                // cleared.
                SyncComplete(es);
            }
            else
            {
                Helper.WriteTraceLog("CommunicationStatus offline");
            }
        }

        /// <summary>
        /// Method to send the progress bar state via callback to db service
        /// </summary>
        /// <param name="esObject">Elevator System Object</param>
        /// <param name="pcpCount">the number of pc's to sync</param>
        public void PcpSentCountSynForPrgbar(JalvaroElevatorObject esObject, int pcpCount)
        {
            try
            {
                // The system ID comes from the shared field, not from esObject. Callers must set
                // esObjectId first, as StartSynchronization does. The third argument is always 0.
                var eventArgs = new SynchronizeProgress(this.esObjectId, pcpCount, 0);
                // The elevator object, the progress data and true are sent to the client interface
                // engine's Notify through the service connection.
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { esObject, eventArgs, true });
            }
            catch (DataServiceException ex)
            {
                string logMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnel.cs.PcpSentCountSynForPrgbar().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(logMessage);
                Helper.WriteTraceLog(logMessage);
            }
        }

        /// <summary>
        /// Dispatch CallType Data
        /// </summary>
        /// <param name="personnelId">The personal ID</param>
        /// <param name="terminalID">The terminal ID</param>
        /// <param name="stateCode">State code</param>
        /// <param name="initCallTime">The idle time</param>
        public void DispatchCallTypeData(int personnelId, JalvaroCallTypeObject terminalID, string stateCode, long initCallTime)
        {
            // A null terminal is ignored. This is the only dispatch that uses the interface-level
            // queue processor rather than a system's own.
            if (terminalID != null)
            {
                var callTypeDTO = new DispatchCallTypeData
                {
                    RetryCount = Helper.NumberOfRetries,
                    Timeout = 10000,
                    IsResponseNeeded = true,
                    QueueIdentifier = ElevatorInterface.ConstCallTypeQueueId,
                    PersonalID = personnelId,
                    TerminalID = terminalID,
                    StateCode = stateCode,
                    InitCallTime = initCallTime
                };

                // The null test makes this a no-op after UnInitialize.
                if (this.QueueProcessor != null)
                {
                    this.QueueProcessor.Enqueue(ElevatorInterface.ConstCallTypeQueueId, callTypeDTO);
                }
            }
        }


        /// <summary>
        /// Calling stored procedure to fetch the data
        /// </summary>
        /// <param name="param">custom store procedure object</param>
        /// <returns>IEnumerable of CoreDSO</returns>
        private static IEnumerable<CoreDSO> CallGetPersonnelStoredProcedure(CFStoredProcedure param)
        {
            // Stays null unless a procedure object comes back, so null covers a failed request, an
            // exception and an unexpected result alike.
            ObservableDSOCollection listOfPersonnel = null;

            try
            {
                // The procedure object is sent through the data service and a procedure object is
                // expected back with its rows filled in.
                ServerResult result = ClientServerConnection.Instance.ServiceRequest(typeof(IDataServiceEngine).FullName, "ExecuteStoredProcedure", new object[] { param });

                if (result != null && result.OperationResult != null)
                {
                    // The returned object replaces the parameter, and the rows are read from it
                    // rather than from the object that was sent.
                    param = result.OperationResult as CFStoredProcedure;

                    if (param == null)
                    {
                        return null;
                    }

                    listOfPersonnel = param.DataReturn;
                }
            }
            catch (Exception exception)
            {
                // Errors are only written to the diagnostics trace, not the error log, and the
                // method returns null.
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception: StoredProcedureHelper.JalvaroFetchPersonnelRecords().  Exception Details: {0}", exception.Message));
            }

            // The observable collection is returned as a sequence of CoreDSO; the callers turn it
            // into an array.
            return listOfPersonnel;
        }

        /// <summary>
        /// Method to call dispatch zone access data in queeu
        /// </summary>
        /// <param name="ElevatorID">The elevator ID</param>
        /// <param name="PersonnalID">The personnel ID</param>
        /// <param name="always">Inidcate the always status</param>
        /// <param name="None">Indicate the none status</param>
        /// <param name="ResetNone">Indicate the none reset status</param>
        public void DispatchZoneAccessData(int ElevatorID, string PersonnalID, string always, string None, string ResetNone)
        {
            // The system is looked up by the elevator ID, and the same ID is copied into the
            // request.
            var esObject = ElevatorSystem.GetEsbyObjectId(ElevatorID);
            
            // Enqueued on the zone access queue ID, which equals the sync queue ID, so these
            // requests share queue 2 with personnel sync records.
            var zoneAccessDTO = new DispatchZoneAccessData
            {
                RetryCount = Helper.NumberOfRetries,
                Timeout = 10000,
                IsResponseNeeded = true,
                QueueIdentifier = this.ZoneAccessQueueId,
                PcpID = PersonnalID,
                Always = always,
                None = None,
                ResetNone = ResetNone,
                elevatorObjectId = ElevatorID,
            };
            if (esObject.QueueProcessor != null)
            {
                esObject.QueueProcessor.Enqueue(this.ZoneAccessQueueId, zoneAccessDTO);
            }
        }

        /// <summary>
        /// Method to call dispatch un restricted zone access data in queeu
        /// </summary>
        /// <param name="activeFlag">The validity flag</param>
        /// <param name="ElevatorID">The elevator ID</param>
        /// <param name="TerminalID">The terminal ID</param>
        /// <param name="Template">The template</param>
        /// <param name="callTypePort">The calltype port</param>
        /// <param name="redundantCallTypePort">The redundant call type port</param>
        /// <param name="callType">The call type</param>
        /// <param name="zoneNumber">The zone number</param>
        /// <param name="zoneStatus">The zone status</param>
        public void DispatchUnrestrictedZoneAccessData(bool activeFlag, int ElevatorID, int TerminalID, string Template, int callTypePort, int redundantCallTypePort, BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallType callType, int zoneNumber, string zoneStatus)
        {
            // The system is looked up first because its packet delay is needed for the timeout.
            ElevatorSystem esObject = ElevatorSystem.GetEsbyObjectId(ElevatorID);
            var unrestrictedZoneAccessDTO = new DispatchUnRestrictedZoneAccessData
            {
                RetryCount = Helper.NumberOfRetries,
                Timeout = esObject.PacketDelay + 1000,
                IsResponseNeeded = true,
                QueueIdentifier = this.UnrestrictedZoneAccessQueueId,
                TerminalID = TerminalID,
                Template = Template,
                elevatorObjectId = ElevatorID,
                IsScheduleActive = activeFlag,
                CallTypePort = callTypePort,
                RedundantCallTypePort = redundantCallTypePort,
                JalvaroUnrestrictedCallType = callType,
                ZoneNumber = zoneNumber,
                ZoneStatusMsg = zoneStatus
            };
            if (esObject.QueueProcessor != null)
            {
                esObject.QueueProcessor.Enqueue(this.UnrestrictedZoneAccessQueueId, unrestrictedZoneAccessDTO);
            }
        }

        /// <summary>
        /// Dispatch the live report data to the sync queue
        /// </summary>
        /// <param name="XMLDate">the XML data</param>
        /// <param name="esbje">ElevatorSystem</param>
        public void DispatchLiveReportData(string XMLDate, ElevatorSystem esbje)
        {
            // Zero retries and no response wanted: a live report is enqueued once and a lost one
            // is not resent.
            var liveReportDTO = new DispatchLiveReportingData
            {
                RetryCount = 0,
                Timeout = 10000,
                IsResponseNeeded = false,
                QueueIdentifier = this.LiveReportQueueId,
                Recivingxml = XMLDate,
                ElevatorObj = esbje
            };
            if (esbje.QueueProcessor != null)
            {
                esbje.QueueProcessor.Enqueue(this.LiveReportQueueId, liveReportDTO);
            }
        }
        #endregion
    }
}
