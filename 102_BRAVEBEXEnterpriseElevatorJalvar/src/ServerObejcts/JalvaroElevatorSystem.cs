/*
 * Keeps an in-memory set of ElevatorSystem entries in step with the cached, non-template
 * JalvaroElevatorObject records, and writes status changes back through ClientServerConnection.
 * Initialize loads the cache with a filter that carries the three static callbacks, builds one
 * ElevatorSystem per cached record and adds it with AddToEsDictionary. Later create, change and
 * delete events go to the private handlers, which add, rebuild, update in place or tear down the
 * entry with the same ObjectID. The status setters read the current record from the cache before
 * writing, so they only act after the cache is loaded. FindUDFFieldNameByDBSourceColumn catches
 * nothing; every other method catches one exception type, writes it to both logs and returns
 * normally.
 */
#define CODE_ANALYSIS

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    #region using
    
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.CrossFire.Common.Shared;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.UserDefinedFields;

    #endregion // using

    /// <summary>
    /// This class contains operations for elevator system
    /// </summary>
    public static class JalvaroElevatorSystem
    {
        #region #Private Data Members

        /// <summary>
        /// Event delegate for creating Elevator
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = new EventHandler(ElevatorSystemCreated);

        /// <summary>
        /// Event delegate for changing Elevator
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = new EventHandler(ElevatorSystemChanged);

        /// <summary>
        /// Event delegate for deleting Elevator
        /// </summary>
        private static readonly EventHandler CustomDeletedCallback = new EventHandler(ElevatorSystemDeleted);

        #endregion #Private Data Members

        #region #Public Methods

        /// <summary>
        ///  This function Load ElevatorSystemObject from Cache for non temple element restore E&S custom objects.
        /// </summary>
        public static void Initialize()
        {
            // Only ArgumentException is caught here. A DataServiceException or any other exception
            // from LoadCache, the port lookups or the UDF creation leaves Initialize and reaches
            // the caller.
            try 
            {
                // Initialize Cache
                var cacheFilter = new CacheFilter
                {
                    TypeFullName = typeof(JalvaroElevatorObject).FullName, WhereClause = "Template=?",
                    Arguments = new object[] { false }, PageNumber = 1, PageSize = int.MaxValue, KeepLive = true,
                    customCreatedCallback = CustomCreatedCallback, customChangedCallback = CustomChangedCallback,
                    customDeletedCallback = CustomDeletedCallback
                };

                // Load the cache
                BaseServerComponent.LoadCache(cacheFilter);

                // This reads the cache that LoadCache has just filled, so the two calls must stay
                // in this order. Moving the read earlier would give an empty or missing result.
                var result = FindAllElevatorSystems();
                // FindAllElevatorSystems returns null when the cache read throws a
                // DataServiceException. In that case no entries are built, but the event UDF step
                // below still runs.
                if (result != null)
                {
                    // The mapping below matches ElevatorSystemCreated and the rebuild in
                    // TakePropertyChangeAction, field for field. A field added to ElevatorSystem
                    // must be copied in all three places, or entries made at startup will differ
                    // from entries made by events.
                    foreach (var obj in result)
                    {
                        // obj is CoreObject and not ElevatorSystemObject due to DataServiceObject reference
                        // issues while accessing the derived objects in partition server
                        var elem = obj.ToDataServiceObject() as JalvaroElevatorObject;

                        // Entries that do not convert to JalvaroElevatorObject are skipped. The
                        // cache filter already leaves out templates, so no Template check is
                        // needed here.
                        if (elem != null)
                        {
                            // Get Elevator Object from object + FindAllApplicationPorts        
                            var elevatorSystem = new ElevatorSystem
                            {
                                ObjectID = elem.ObjectID,
                                Guid = elem.GUID,
                                PartitionID = elem.PartitionID,
                                CallTypePorts = JalvaroCallTypePorts.FindAllJalvaroCallTypePorts(elem.ObjectID),
                                DatabaseInterfacePort = elem.DatabaseInterfacePort,
                                LiveReportingPort = JalvaroLiveReportingPorts.FindAllJalvaroLiveReportingPorts(elem.ObjectID),
                                ServerIpAddress = elem.ServerIPAddress,
                                CommunicationStatus = elem.CommunicationStatus,
                                FacilityCode = elem.IsFacilityCodeEnabled,
                                CardNumber = elem.IsCardNumberEnabled,
                                IssueCode = elem.IsIssueCodeEnabled,
                                UsePersonnelNumber = elem.UsePersonnelNumber,
                                CardFormatType = elem.CardFormatType,
                                ProtocolVersion = elem.ProtocolVersion,
                                PhoneNumber = FindUDFFieldNameByDBSourceColumn(elem.PhoneNumber),
                                HomeFloor = FindUDFFieldNameByDBSourceColumn(elem.HomeFloor),
                                Rise = elem.Rise,
                                LastPersonnelSyncDateTime = elem.LastPersonnelSyncDateTime,
                                LastSyncLocalTime = elem.LastPersonnelSyncDateTime,
                                CompanyName = FindUDFFieldNameByDBSourceColumn(elem.CompanyName),
                                PacketDelay = elem.PacketDelay * 1000,
                                UseFutureActivationCards = elem.UseFutureActivationCards
                            };

                            // Add to dictionary
                            elevatorSystem.AddToEsDictionary(elevatorSystem); 
                        }
                    }
                }

                // Create UDFs
                var udf = ClientServerConnection.Instance.FindObject(
                    typeof(UdfSupportedType),
                    "RelatedObjectType = ?",
                    new object[] { "LanneDex.CrossFire.Common.Objects.XFEvent" }) as UdfSupportedType;

                // FindObject combined with 'as' gives null both when no UdfSupportedType row
                // matches the XFEvent type and when the returned object has another type. Either
                // way the event user defined fields are simply not created.
                if (udf != null)
                {
                    // This runs once per Initialize call and only after every elevator entry has
                    // been added. Whether calling it again creates duplicate fields depends on
                    // CreateEventUserDefinedFields.
                    JalvaroUserDefinedFields.CreateEventUserDefinedFields(udf);
                }
            }
            catch (ArgumentException ex)
            {
                // InvariantCulture keeps the log text independent of the server's culture
                // settings. The same message goes to the error log and the trace log.
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.InitializeElevatorSystems(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// This function Un Load ElevatorSystemObject from Cache and removing elements.
        /// </summary>
        public static void UnInitialize()
        {
            // Only the cache for JalvaroElevatorObject is unloaded. The ElevatorSystem entries and
            // their communication managers are not touched here, so they stay in place unless the
            // delete handler runs for each record.
            try 
            {
                // Save Element.. During save all element will be auto un loaded.
                // UnInitialize() is called for any cleanup task
                BaseServerComponent.UnLoadCache(typeof(JalvaroElevatorObject));
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.UnInitialize(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Returns all the elevatorSystem Objects
        /// </summary>
        /// <returns> Object of the Elevator </returns>
        public static CoreDSO[] FindAllElevatorSystems()
        {
            try
            {
                // The returned array holds base CoreDSO items. Callers must convert each one with
                // ToDataServiceObject and cast it, as Initialize does, because the items are not
                // typed as JalvaroElevatorObject.
                return BaseServerComponent.GetObjectFromCacheByType(typeof(JalvaroElevatorObject));
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.FindAllElevatorSystems(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
                // Null, not an empty array, is the failure signal. Callers have to check for null
                // before they enumerate the result.
                return null;
            }
        }

        /// <summary>
        /// This method is called every time an Elevator gets added a new
        /// or existing Elevator gets saved 
        /// when ever can happen when creating a new Elevator or doing a Save/Save&New/Save&Close
        /// </summary>
        /// <param name="sender">Contains of object of Elevator to which the data it was called </param>
        /// <param name="e">Event Arguments</param>
        private static void ElevatorSystemCreated(object sender, EventArgs e)
        {
            // The callback for a created object builds an entry in the same way as Initialize. It
            // does this again for a save of an existing object, so the entry is added a second
            // time through AddToEsDictionary with the same ObjectID.
            try
            {
                // The event arguments are not read here. Only the sender matters, and a null
                // sender is silently ignored.
                if (sender != null)
                {
                    // Wraps CoreObject in Elevator
                    var elevator = ((CoreDSO)sender).ToDataServiceObject() as JalvaroElevatorObject;

                    // Templates are skipped here because this handler gets every create event and
                    // has no template filter of its own. The records Initialize reads were already
                    // filtered by the cache filter.
                    if ((elevator != null) && !elevator.Template)
                    {
                        // Create Elevator Object from object + FindAllApplicationPorts
                        var elevatorSystem = new ElevatorSystem
                        {
                            ObjectID = elevator.ObjectID,
                            Guid = elevator.GUID,
                            PartitionID = elevator.PartitionID,
                            CallTypePorts = JalvaroCallTypePorts.FindAllJalvaroCallTypePorts(elevator.ObjectID),
                            DatabaseInterfacePort = elevator.DatabaseInterfacePort,
                            LiveReportingPort = JalvaroLiveReportingPorts.FindAllJalvaroLiveReportingPorts(elevator.ObjectID),
                            ServerIpAddress = elevator.ServerIPAddress,
                            CommunicationStatus = elevator.CommunicationStatus,
                            FacilityCode = elevator.IsFacilityCodeEnabled,
                            CardNumber = elevator.IsCardNumberEnabled,
                            IssueCode = elevator.IsIssueCodeEnabled,
                            UsePersonnelNumber = elevator.UsePersonnelNumber,
                            CardFormatType = elevator.CardFormatType,
                            ProtocolVersion = elevator.ProtocolVersion,
                            PhoneNumber = FindUDFFieldNameByDBSourceColumn(elevator.PhoneNumber),
                            HomeFloor = FindUDFFieldNameByDBSourceColumn(elevator.HomeFloor),
                            LastSyncLocalTime = elevator.LastPersonnelSyncDateTime,
                            LastPersonnelSyncDateTime = elevator.LastPersonnelSyncDateTime,
                            Rise = elevator.Rise,
                            CompanyName = FindUDFFieldNameByDBSourceColumn(elevator.CompanyName),
                            PacketDelay = elevator.PacketDelay * 1000,
                            UseFutureActivationCards = elevator.UseFutureActivationCards
                        };

                        // Add to dictionary
                        elevatorSystem.AddToEsDictionary(elevatorSystem); 
                    }
                }
            }
            catch (DataServiceException ex)
            {
                // The handler catches only DataServiceException. An InvalidCastException from
                // casting a sender that is not a CoreDSO is not caught and leaves the handler.
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.ElevatorSystemCreated(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// This method is called every time an Elevator gets changed a new
        /// or existing Elevator gets saved 
        /// when ever can happen when creating a new Elevator or doing a Save/Save&New/Save&Close
        /// </summary>
        /// <param name="sender">Contains of object of Elevator to which the data it was called </param>
        /// <param name="eventArgs">Event Arguments</param>
        private static void ElevatorSystemChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // Unlike the create handler, this handler also needs the event arguments, because
                // the list of changed properties comes from them. It returns early if either the
                // sender or the arguments are null.
                if ((sender == null) || (eventArgs == null))
                {
                    return;
                }

                // Wraps CoreObject in Elevator
                var elevator = ((CoreDSO)sender).ToDataServiceObject() as JalvaroElevatorObject;
                // A sender whose data service object is not a JalvaroElevatorObject is ignored. No
                // entry is touched in that case.
                if (elevator == null)
                {
                    return;
                }

                // A change event with plain EventArgs, or with arguments of any type other than
                // ObjectChangedEventArgs, does nothing here. The changed property list is only
                // read from ObjectChangedEventArgs.
                var changeArgs = eventArgs as ObjectChangedEventArgs;

                // Template records are never mirrored in the in-memory entries, so their changes
                // are skipped.
                if (!elevator.Template && (changeArgs != null))
                {
                    // Change the Elevator value (Delete -> Add & River Versa)
                    foreach (var changedProperty in changeArgs.ChangedProperties)
                    {
                        // Each changed property is handled on its own. If two connection
                        // properties change in one save, such as ServerIPAddress and
                        // DatabaseInterfacePort, the entry is torn down and rebuilt twice. Other
                        // properties each repeat the full in-place copy.
                        TakePropertyChangeAction(changedProperty, elevator);
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.ElevatorSystemChanged(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Called every time an Elevator object is about to be deleted
        /// This can happen when doing an Save&Close on an Elevator or deleting an Elevatory from the tree
        /// </summary>
        /// <param name="sender">Contains of object of Elevator to which the data it was called </param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private static void ElevatorSystemDeleted(object sender, EventArgs e)
        {
            try
            {
                // The delete path mirrors the teardown half of TakePropertyChangeAction, but adds
                // no new entry afterwards. Any change to the shutdown order should be made in both
                // places.
                if (sender != null)
                {
                    // Object may be Template. So ignore it.
                    // Wraps CoreObject in Elevator
                    var objElevator = ((CoreDSO)sender).ToDataServiceObject() as JalvaroElevatorObject;

                    // The lookup goes by the ObjectID of the record being deleted. A template or a
                    // non-elevator sender never has an entry, so it is skipped.
                    if ((objElevator != null) && !objElevator.Template)
                    {
                        // Remove from dictionary
                        var elevator = ElevatorSystem.GetEsbyObjectId(objElevator.ObjectID);

                        // If no entry exists for this ObjectID, nothing is closed and no status is
                        // written. This happens when the record was never added or was already
                        // removed.
                        if (elevator != null)
                        {
                            // Communication manager related to the elevator is closed in order to make
                            // communication possible again after an elevator configuration edit
                            if (elevator.ComManager != null)
                            {
                                // The main manager is uninitialized first and then disposed. The
                                // reference itself is left on the entry, but the entry is dropped
                                // shortly afterwards.
                                elevator.ComManager.UnInitailize();
                                elevator.ComManager.Dispose();
                            }

                            // This writes NotConnected to the cached record only if the record
                            // still exists and its status differs. A record already gone from the
                            // cache results in no write.
                            SetOnlineStatus(elevator, CommunicationStateEnum.NotConnected);

                            // None is written the same way, only when it differs from the current
                            // value. UpdateSyncStatus writes no sync journal message for None.
                            UpdateSyncStatus(elevator, PersonnelSyncState.None);

                            // The processor is told the sync has completed so that it does not
                            // keep waiting on this elevator. This happens before the managers
                            // below are shut down.
                            ElevatorDriver.ElevatorInterface.Processor.PersonnelSyncOperationCompleted(elevator);

                            // Live reporting managers are only uninitialized, not disposed. The
                            // collection is then cleared, so the entry holds no references to
                            // them.
                            if (elevator.CommunicationManagerLiveReportingCol.Count > 0)
                            {
                                foreach (var commManager in elevator.CommunicationManagerLiveReportingCol)
                                {
                                    commManager.UnInitailize();
                                }

                                elevator.CommunicationManagerLiveReportingCol.Clear();
                            }

                            // The call type collection is enumerated as key/value pairs, so each
                            // manager is reached through Value. It is cleared after the loop,
                            // because clearing it during the enumeration would break the foreach.
                            if (elevator.CommunicationManagerCallTypeCol.Count > 0)
                            {
                                foreach (var commManager in elevator.CommunicationManagerCallTypeCol)
                                {
                                    commManager.Value.UnInitailize();
                                }
     
                                elevator.CommunicationManagerCallTypeCol.Clear();
                            }

                            // The entry is removed by ObjectID only after all its managers are
                            // closed. A later lookup by this ObjectID then finds nothing.
                            elevator.RemoveFromEsDictionary(elevator.ObjectID);
                            // This clears only the local variable. Other code that still holds a
                            // reference to the removed entry keeps it alive.
                            elevator = null;
                        }                        
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.ElevatorSystemDeleted(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Sets the Online Status for a Elevator
        /// </summary>
        /// <param name="elevator">Object of Elevator in which the status is to be set</param>
        /// <param name="status">Communication status of the Elevator</param>
        public static void SetOnlineStatus(ElevatorSystem elevator, CommunicationStateEnum status)
        {
            try
            {
                if (elevator != null)
                {
                    // The passed entry is used only for its ObjectID. The status is compared
                    // against and written to the cached record, not to the in-memory entry.
                    var elevatorSystem = FindElevatorSystemObjectfromCache(elevator.ObjectID);

                    // Comparing first skips a redundant write. For example, with the cached status
                    // already NotConnected, a call with NotConnected sends nothing to the server.
                    if ((elevatorSystem != null) && (elevatorSystem.CommunicationStatus != status))
                    {
                        // The update names a single property, so no other field of the stored
                        // record is changed. The cache is expected to report the change back
                        // through the change callback.
                        ClientServerConnection.Instance.UpdateObject(
                                 elevatorSystem.ObjectKey,
                                 new[] { "CommunicationStatus" },
                                 new object[] { status });
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.SetOnlineStatus(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Updates the Emergency command Status for a Elevator
        /// </summary>
        /// <param name="elevator">Object of Elevator in which the status is to be set</param>
        /// <param name="status">Emergency communications status of the command</param>
        public static void UpdateEmergencyCommandStatus(ElevatorSystem elevator, EmergencyReCallStateEnum status)
        {
            try
            {
                if (elevator != null)
                {
                    var elevatorSystem = FindElevatorSystemObjectfromCache(elevator.ObjectID);

                    // As with the online status, the write happens only when the cached value
                    // differs from the new one. A repeated status therefore creates neither an
                    // update nor a journal entry.
                    if ((elevatorSystem != null) && (elevatorSystem.EmergencyReCallStatus != status))
                    {
                        ClientServerConnection.Instance.UpdateObject(
                                 elevatorSystem.ObjectKey,
                                 new[] { "EmergencyReCallStatus" },
                                 new object[] { status });

                        // Failure is stored on the record but not journaled. Every other status
                        // that differs from the cached value is passed to EmergencyCommandJournal.
                        if (status != EmergencyReCallStateEnum.Failure)
                        {
                            ElevatorDriver.ElevatorDriverInstance.EmergencyCommandJournal(elevatorSystem, status);
                        }
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.UpdateSyncStatus(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Updates the Sync Status for a Elevator
        /// </summary>
        /// <param name="elevator">Object of Elevator in which the status is to be set</param>
        /// <param name="status">Sync communications status of the Elevator</param>
        public static void UpdateSyncStatus(ElevatorSystem elevator, PersonnelSyncState status)
        {
            try
            {
                if (elevator != null)
                {
                    var elevatorSystem = FindElevatorSystemObjectfromCache(elevator.ObjectID);

                    // A status equal to the cached one is ignored completely. Even a repeated
                    // Successful does not refresh LastPersonnelSyncDateTime or LastSyncLocalTime.
                    if ((elevatorSystem != null) &&
                        (elevatorSystem.SynchronizingStatus != status))
                    {
                        ClientServerConnection.Instance.UpdateObject(
                                 elevatorSystem.ObjectKey,
                                 new[] { "SynchronizingStatus" },
                                 new object[] { status });

                        // Updating the last sync time
                        if (status == PersonnelSyncState.Successful)
                        {
                            // The stored sync time and the in-memory LastSyncLocalTime come from
                            // two separate DateTime.UtcNow reads. They can therefore differ by the
                            // small amount of time between the two calls.
                            ClientServerConnection.Instance.UpdateObject(
                                     elevatorSystem.ObjectKey,
                                     new[] { "LastPersonnelSyncDateTime" },
                                     new object[] { DateTime.UtcNow });
                            // The lock is taken on the ElevatorSystem instance the caller passed
                            // in. It only protects this assignment against other code that locks
                            // the same instance.
                            lock (elevator)
                            {
                                elevator.LastSyncLocalTime = DateTime.UtcNow;
                            }
                        }

                        // Do not log sync with sync state none.
                        if (status != PersonnelSyncState.None)
                        {
                            // The journal gets the cached record, not the in-memory entry. Every
                            // status other than None that differs from the cached value is logged
                            // here.
                            ElevatorDriver.ElevatorDriverInstance.SyncMsg(elevatorSystem, status);
                        }
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.UpdateSyncStatus(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }

        /// <summary>
        /// Updates the Fault Sync Status for a Elevator
        /// </summary>
        /// <param name="elevator">Object of Elevator in which the status is to be set</param>
        /// <param name="status">Sync communications status of the Elevator</param>
        public static void UpdateFaultSyncStatus(ElevatorSystem elevator, PersonnelSyncState status)
        {
            try
            {
                if (elevator != null)
                {
                    var elevatorSystem = FindElevatorSystemObjectfromCache(elevator.ObjectID);

                    if (elevatorSystem != null)
                    {
                        // The new status is written only while a full or delta sync is in
                        // progress. In any other state the call does nothing, so a fault reported
                        // after a sync has finished cannot overwrite its result.
                        if ((elevatorSystem.SynchronizingStatus == PersonnelSyncState.SynchronizingFull) || 
                            (elevatorSystem.SynchronizingStatus == PersonnelSyncState.SynchronizingDelta))
                        {
                            // Unlike UpdateSyncStatus, this path never updates
                            // LastPersonnelSyncDateTime, even when the status passed in is
                            // Successful.
                            ClientServerConnection.Instance.UpdateObject(
                                    elevatorSystem.ObjectKey,
                                    new[] { "SynchronizingStatus" },
                                    new object[] { status });

                            // Do not log sync with sync state none.
                            if (status != PersonnelSyncState.None)
                            {
                                // As in UpdateSyncStatus, only None is left out of the sync
                                // journal.
                                ElevatorDriver.ElevatorDriverInstance.SyncMsg(elevatorSystem, status);
                            }
                        }
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "Exception: ElevatorSystem.UpdateSyncStatus(). " +
                                    " Exception Details: {0}",
                                    ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }
        }
       
        /// <summary>
        /// Fetch JalvaroElevatorObject from Cache for the given objectId
        /// </summary>
        /// <param name="objectId"> objectId of the cache element to be fetched</param>
        /// <returns>JalvaroElevatorObject from cache</returns> 
        public static JalvaroElevatorObject FindElevatorSystemObjectfromCache(int objectId)
        {
            try
            {
                // The cache is queried by ObjectID alone. Only the first match is used, so the
                // result for duplicate IDs depends on the order the cache returns them in.
                var objects =
                             BaseServerComponent.GetObjectFromCache(
                                                                typeof(JalvaroElevatorObject),
                                                                new[] { "ObjectID" },
                                                                new object[] { objectId });

                // A null result and an empty array are handled alike. Both fall through to the
                // null return at the end of the method.
                if ((objects != null) && (objects.Length > 0))
                {
                    // The 'as' cast returns null when the stored object is not a
                    // JalvaroElevatorObject. Callers such as SetOnlineStatus treat that the same
                    // as not found.
                    return objects[0].ToDataServiceObject() as JalvaroElevatorObject;
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: ElevatorSystem.FindElevatorSystemObjectfromCache(). " +
                        " Exception Details: {0}",
                        ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }

            // Null covers three cases: no match, a failed cast and a caught DataServiceException.
            // Callers cannot tell these cases apart.
            return null;
        }

        /// <summary>
        /// Fetch JalvaroElevatorObject from Cache for the given objectId
        /// </summary>
        /// <param name="objectId"> objectId of the cache element to be fetched</param>
        /// <returns>JalvaroElevatorObject from cache</returns> 
        public static DataServiceObject FindCoreDSOElevatorSystemObjectfromCache(int objectId)
        {
            try
            {
                var objects =
                             BaseServerComponent.GetObjectFromCache(
                                                                typeof(JalvaroElevatorObject),
                                                                new[] { "ObjectID" },
                                                                new object[] { objectId });

                if ((objects != null) && (objects.Length > 0))
                {
                    // Same as FindElevatorSystemObjectfromCache but without the cast, so the
                    // caller gets the base object even when it is not a JalvaroElevatorObject.
                    return objects[0].ToDataServiceObject();
                }
            }
            catch (DataServiceException ex)
            {
                string msg = string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: ElevatorSystem.FindElevatorSystemObjectfromCache(). " +
                        " Exception Details: {0}",
                        ex.Message);

                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);
            }

            // Null here also covers both a missing record and a caught DataServiceException. The
            // log text names FindElevatorSystemObjectfromCache, so log entries from the two lookup
            // methods look the same.
            return null;
        } 
        #endregion // #Public Methods

        #region #Helper Methods

        /// <summary>
        /// Bussiness logic behind Elevator edit status 
        /// </summary>
        /// <param name="changedProperty">This contains the changed property of Elevator</param>
        /// <param name="elevatorSystem">JalvaroElevatorObject object</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static void TakePropertyChangeAction(
                                    PropertyChangedEventArgs changedProperty, 
                                    JalvaroElevatorObject elevatorSystem)
        {
            // These four properties determine how the driver connects to the elevator. A change to
            // any of them forces a full teardown and rebuild. Every other property is copied onto
            // the running entry without restarting communication.
            if ((changedProperty.Property == "ServerIPAddress")
                || (changedProperty.Property == "DatabaseInterfacePort")
                || (changedProperty.Property == "CallTypePort")
                || (changedProperty.Property == "LiveReportingPort"))
            {
                // A null new value leaves the running entry untouched. The connection is neither
                // closed nor rebuilt in that case, and the in-place update below is not run
                // either.
                if ((changedProperty.NewValue != null) && (elevatorSystem != null))
                {
                    // The current entry is needed so its managers can be shut down before the new
                    // one is added. If no entry exists, nothing is rebuilt, so a change cannot
                    // create an entry that was never added.
                    var elevator = ElevatorSystem.GetEsbyObjectId(elevatorSystem.ObjectID);
                    if (elevator != null)
                    {
                        // Communication manager related to the elevator is closed in order to make
                        // communication possible again after an elevator configuration edit
                        if (elevator.ComManager != null)
                        {
                            elevator.ComManager.UnInitailize();
                            elevator.ComManager.Dispose();
                        }

                        // The status is reset on the cached record. The rebuilt entry then starts
                        // from default(CommunicationStateEnum) instead of copying the record's
                        // status.
                        SetOnlineStatus(elevator, CommunicationStateEnum.NotConnected);

                        UpdateSyncStatus(elevator, PersonnelSyncState.None);

                        ElevatorDriver.ElevatorInterface.Processor.PersonnelSyncOperationCompleted(elevator);

                        // CommunicationManagers for Live Reporting and Calltype are closed in 
                        // order to ensure they are started again.
                        if (elevator.CommunicationManagerLiveReportingCol.Count > 0)
                        {
                            foreach (var commManager in elevator.CommunicationManagerLiveReportingCol)
                            {
                                commManager.UnInitailize();
                            }

                            elevator.CommunicationManagerLiveReportingCol.Clear();
                        }

                        if (elevator.CommunicationManagerCallTypeCol.Count > 0)
                        {
                            foreach (var commManager in elevator.CommunicationManagerCallTypeCol)
                            {
                                commManager.Value.UnInitailize();
                            }

                            elevator.CommunicationManagerCallTypeCol.Clear();
                        }

                        // Remove obsolete ip and ports
                        elevator.RemoveFromEsDictionary(elevator.ObjectID); // remove from dictioinary
                        elevator = null;

                        // The rebuild reads every value from the changed record passed in, so it
                        // includes the new connection settings. The call type and live reporting
                        // ports are fetched again by ObjectID rather than copied from the old
                        // entry.
                        var newElevatorSystem =
                                            new ElevatorSystem
                                            {
                                                ObjectID = elevatorSystem.ObjectID,
                                                Guid = elevatorSystem.GUID,
                                                PartitionID = elevatorSystem.PartitionID,
                                                CallTypePorts = JalvaroCallTypePorts.FindAllJalvaroCallTypePorts(elevatorSystem.ObjectID),
                                                DatabaseInterfacePort = elevatorSystem.DatabaseInterfacePort,
                                                LiveReportingPort = JalvaroLiveReportingPorts.FindAllJalvaroLiveReportingPorts(elevatorSystem.ObjectID),
                                                ServerIpAddress = elevatorSystem.ServerIPAddress,
                                                CommunicationStatus = default(CommunicationStateEnum),
                                                FacilityCode = elevatorSystem.IsFacilityCodeEnabled,
                                                CardNumber = elevatorSystem.IsCardNumberEnabled,
                                                IssueCode = elevatorSystem.IsIssueCodeEnabled,
                                                UsePersonnelNumber = elevatorSystem.UsePersonnelNumber,
                                                CardFormatType = elevatorSystem.CardFormatType,
                                                ProtocolVersion = elevatorSystem.ProtocolVersion,
                                                PhoneNumber = FindUDFFieldNameByDBSourceColumn(elevatorSystem.PhoneNumber),
                                                HomeFloor = FindUDFFieldNameByDBSourceColumn(elevatorSystem.HomeFloor),
                                                LastPersonnelSyncDateTime = elevatorSystem.LastPersonnelSyncDateTime,
                                                LastSyncLocalTime = elevatorSystem.LastPersonnelSyncDateTime,
                                                Rise = elevatorSystem.Rise,
                                                CompanyName = FindUDFFieldNameByDBSourceColumn(elevatorSystem.CompanyName),
                                                PacketDelay = elevatorSystem.PacketDelay * 1000,
                                                UseFutureActivationCards = elevatorSystem.UseFutureActivationCards
                                            };

                        // Add to dictionary
                        newElevatorSystem.AddToEsDictionary(newElevatorSystem); 
                    }
                }
            }
            else
            {
                // For non-connection properties, the null check on NewValue is not made. A
                // property cleared to null is still copied across.
                if (elevatorSystem != null)
                {
                    // Without an entry for this ObjectID the change is dropped. An entry is not
                    // created here from a record that was never added.
                    var elevator = ElevatorSystem.GetEsbyObjectId(elevatorSystem.ObjectID);
                    if (elevator != null)
                    {
                        // Just update the Elevator values the driver has already started
                        elevator.Guid = elevatorSystem.GUID;
                        elevator.PartitionID = elevatorSystem.PartitionID;
                        // The communication status is copied from the record, not reset as in the
                        // rebuild branch. This can bring back a status written earlier by
                        // SetOnlineStatus.
                        elevator.CommunicationStatus = elevatorSystem.CommunicationStatus;
                        elevator.FacilityCode = elevatorSystem.IsFacilityCodeEnabled;
                        elevator.CardNumber = elevatorSystem.IsCardNumberEnabled;
                        elevator.IssueCode = elevatorSystem.IsIssueCodeEnabled;
                        elevator.UsePersonnelNumber = elevatorSystem.UsePersonnelNumber;
                        elevator.CardFormatType = elevatorSystem.CardFormatType;
                        elevator.ProtocolVersion = elevatorSystem.ProtocolVersion;
                        // The three user defined field mappings are looked up again on every
                        // change, even if they did not change. Each lookup makes server calls in
                        // FindUDFFieldNameByDBSourceColumn.
                        elevator.PhoneNumber = FindUDFFieldNameByDBSourceColumn(elevatorSystem.PhoneNumber);
                        elevator.HomeFloor = FindUDFFieldNameByDBSourceColumn(elevatorSystem.HomeFloor);
                        elevator.LastPersonnelSyncDateTime = elevatorSystem.LastPersonnelSyncDateTime;
                        elevator.LastSyncLocalTime = elevatorSystem.LastPersonnelSyncDateTime;
                        elevator.Rise = elevatorSystem.Rise;
                        elevator.CompanyName = FindUDFFieldNameByDBSourceColumn(elevatorSystem.CompanyName);
                        // The same scale by 1000 is used as at creation. For example, a stored
                        // PacketDelay of 2 becomes 2000 on the entry. The entry value must not be
                        // copied back to the record without dividing.
                        elevator.PacketDelay = elevatorSystem.PacketDelay * 1000;
                        elevator.UseFutureActivationCards = elevatorSystem.UseFutureActivationCards;
                        // The entry is re-registered after all fields are set. The server address
                        // and ports are not copied here because they are only changed through the
                        // rebuild branch.
                        elevator.UpdateEsDictionary(elevator); // update dictinary keys
                    }
                }
            }
        }

        /// <summary>
        /// Find UDF field name by sourceColumn 
        /// </summary>
        /// <param name="sourceColumn">Column Name of the Database</param>
        /// <returns>Udf field name in database</returns>
        public static string FindUDFFieldNameByDBSourceColumn(string sourceColumn)
        {
            // The input is the fallback result. When no user defined field maps the column, the
            // caller gets the column name back unchanged, and a null input gives null.
            var columnName = sourceColumn;

            // Only the Personnel fields that are both user defined and marked GeneralEditable are
            // candidates. The list is built on every call before the early exit check.
            var fieldDescriptors = 
                    (from fd in DataTypeService.Instance.GetTypeDescription(typeof(Personnel).FullName)
                     where fd.IsUdf && (fd.UserSelectable.UserSelectableParam == 
                        UserSelectableParams.GeneralEditable) select fd).ToList();

            // The early exit needs both conditions. An empty candidate list with a non-empty
            // column still goes on to the server lookups, and a null or empty column with
            // candidates also goes on.
            if ((fieldDescriptors.Count <= 0) && string.IsNullOrEmpty(sourceColumn))
            {
                return columnName;
            }

            // Null here, or a result of another type, skips the whole mapping, and the column name
            // is returned unchanged.
            var udf = ClientServerConnection.Instance.FindObject(
                      typeof(UdfSupportedType),
                      "RelatedObjectType = ?",
                      new object[] { "LanneDex.NextGen.Common.SecurityObjects.Personnel" }) as UdfSupportedType;
            if (udf != null)
            {
                // This only confirms that a user defined field definition exists with this
                // database field name. The name that is returned comes from the field descriptors
                // below, not from this object.
                var udfField = ClientServerConnection.Instance.FindObject(
                    typeof(UdfFieldDef),
                    "UdfSupportedTypeID = ? AND DatabaseFieldName =?",
                    new object[] { udf.ObjectID, sourceColumn }) as UdfFieldDef;
                if (udfField != null)
                {
                    // The loop does not stop at the first match. If several descriptors share the
                    // source column, the last one in the list wins.
                    foreach (var field in fieldDescriptors)
                    {
                        var fieldDesc =
                                       field.Attributes.Where(
                                           attribute =>
                                           attribute.GetType().FullName ==
                                           "LanneDex.CrossFire.Common.DataServiceLayer.PersistentPropertyAttribute")
                                        .Select(propertyAttrib => (PersistentPropertyAttribute)propertyAttrib).FirstOrDefault();

                        // Descriptors without a PersistentPropertyAttribute are skipped. The match
                        // compares the attribute's source column with ordinal, case-sensitive
                        // string equality, so a column differing only in case is not matched.
                        if (fieldDesc == null || fieldDesc.SourceColumn != sourceColumn)
                        {
                            continue;
                        }

                        // For example, if a descriptor's attribute has a source column equal to
                        // the input and its FieldName is F, the method returns F instead of the
                        // column name.
                        columnName = field.FieldName;
                    }
                }
            }

            // The method returns either the mapped field name or the original input. No exception
            // is caught here, so server or type lookup failures reach the caller.
            return columnName;
        } 
        #endregion #Helper Methods
    }
}
