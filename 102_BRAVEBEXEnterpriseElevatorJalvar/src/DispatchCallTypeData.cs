/*
 * Turns a queued call-type request into call-type messages sent to an elevator system. Process
 * starts from the terminal in TerminalID and looks up its call-type maps. For each map, it checks
 * whether the person in PersonalID belongs to the map's group. For each match it builds a
 * CallTypeData, fills in the destination floor and profile name from the person's first mapped
 * clearance, and sends it through the communication manager on the terminal's call-type port. The
 * three static helpers query the data service and return null rather than an empty array. When
 * nothing is dispatched, or an ArgumentException occurs, the call-type queue is resumed here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using System.Threading;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Represents Notification for CallType update.
    /// </summary>
    internal class DispatchCallTypeData : ICommand
    {
        #region Public properties

        /// <summary>
        /// Time the call was initiated, in ticks
        /// </summary>
        public long InitCallTime { set; get; }

        /// <summary>
        /// Checks if response is needed or not
        /// </summary>
        public bool IsResponseNeeded { get; set; }

        /// <summary>
        /// Queue Identifier in concurrent queue
        /// </summary>
        public int QueueIdentifier { set; get; }

        /// <summary>
        /// Personnel ID of person
        /// </summary>
        public int PersonalID { get; set; }

        /// <summary>
        /// Topology Timeout time
        /// </summary>
        public int Timeout { set; get; }
        
        /// <summary>
        /// Topology Retry Count of times
        /// </summary>
        public int RetryCount { set; get; }
        #endregion

        #region Events

        /// <summary>
        /// Raised when processing of the command has completed
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        #endregion 

        #region Private Members

        /// <summary>
        /// Process the CallType Payload
        /// </summary>
        public void Process()
        {
            // Only ArgumentException is caught, so any other exception leaves this method without
            // resuming the call-type queue or raising ProcessingCompleted.
            try
            {
                // This flag becomes true once any entry has been built, even if no connected
                // communication manager was found to send it. So it marks a configured call type,
                // not a delivered one.
                var isValidCallType = false;
                // TerminalID is cast both to CoreFolder here and to JalvaroCallType further
                // down, so the object assigned must satisfy both casts or an InvalidCastException
                // escapes, because only ArgumentException is caught below.
                var jalvaroCallTypeMapCollection = ServerObejcts.JalvaroCallTypeMap.FindAllCallTypeObject(TerminalID.ObjectID);
                // A null collection is treated like an empty one: nothing is dispatched, and the
                // failure branch at the end runs.
                if (jalvaroCallTypeMapCollection != null)
                {
                    foreach (var jalvaroCallTypeMapCollectionObject in jalvaroCallTypeMapCollection)
                    {
                        // Entries that do not convert to JalvaroCallTypeMapObject are skipped
                        // silently.
                        var jalvaroCallTypeMap = jalvaroCallTypeMapCollectionObject.ToDataServiceObject() as JalvaroCallTypeMapObject;
                        if (jalvaroCallTypeMap != null)
                        {
                            // The query matches the map's group ID together with the person's ID.
                            // A non-null result therefore means the person is a member of the
                            // group that this map applies to.
                            var groupMemberCollection = FindGroupByGroupID(jalvaroCallTypeMap.PersonalGroupID, PersonalID);
                            if (groupMemberCollection != null && groupMemberCollection.Any())
                            {
                                // The loop body never reads groupMemberObject. Each matching
                                // member row causes one more dispatch and one more
                                // ProcessingCompleted event for the same map.
                                foreach (var groupMemberObject in groupMemberCollection)
                                {
                                    var jalvaroCallType = ServerObejcts.JalvaroCallTypeServerObject.FindCallTypeObject(jalvaroCallTypeMap.JalvaroCallTypeObjectID);
                                    // A map that points to a removed call-type object is skipped.
                                    if (jalvaroCallType == null)
                                    {
                                        continue;
                                    }
                                    var jalvaroSystem = ElevatorSystem.GetEsbyObjectId(jalvaroCallType.ElevatorObjectID);
                                    // PersonalID is formatted with the invariant culture for both
                                    // PersonID and UserNumber, so 1234 becomes "1234" in each.
                                    var callTypeData = new CallTypeData
                                    {
                                        CallType = jalvaroCallTypeMap.CallTypeID,
                                        PersonID = PersonalID.ToString(CultureInfo.InvariantCulture),
                                        UserNumber = PersonalID.ToString(CultureInfo.InvariantCulture),
                                        TerminalID = TerminalID.Name
                                    };

                                    // Clearances come back sorted by ObjectID, PersonnelID and
                                    // ClearanceID. That sort decides which clearance counts as
                                    // "first" below.
                                    var pcpColl = FindAllClearanceForPersonnel(PersonalID);
                                    if (pcpColl != null)
                                    {
                                        foreach (var pcp in pcpColl)
                                        {
                                            // The lookup uses the call type's elevator together
                                            // with the clearance, so only clearances mapped for
                                            // this elevator system can set the floor.
                                            var profileJalvaro = ServerObejcts.JalvaroClearanceMap.FindJalvaroClearance(jalvaroCallType.ElevatorObjectID, pcp.ClearanceID);
                                            if (profileJalvaro != null)
                                            {
                                                // A home floor of 7 gives "7". A null home floor
                                                // gives an empty string. If no clearance matches,
                                                // DestinationFloor and ProfileName keep their
                                                // initial values.
                                                callTypeData.DestinationFloor = profileJalvaro.HomeFloor.HasValue ? profileJalvaro.HomeFloor.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
                                                callTypeData.ProfileName = pcp.ClearanceName;
                                                // The first matching clearance wins; any later
                                                // matches are ignored.
                                                break;
                                            }
                                        }
                                    }


                                    // FindPersonnel returns null when there is no row or the query
                                    // fails, and that null is passed on to DispatchCallTypeData
                                    // unchanged.
                                    var ps = FindPersonnel(PersonalID);
                                    isValidCallType = true;
                                    //To determine the DB performance.
                                    if (PerformanceCounters.CpuDatabasePerformanceAggregateForCallType != null)
                                    {
                                        // Ticks are 100-nanosecond units. A call started 0.5 s
                                        // earlier adds 5,000,000 to the aggregate, and the base
                                        // counter on the next line counts one sample.
                                        PerformanceCounters.CpuDatabasePerformanceAggregateForCallType.IncrementBy(DateTime.UtcNow.Ticks - InitCallTime);
                                        PerformanceCounters.AverageDurationBaseForCpuDatabaseCallType.Increment();
                                        PerformanceCounters.CpuDatabasePerformanceAggregateForCallType.NextValue();
                                    }

                                    // The terminal's call-type port selects which communication
                                    // manager of the elevator system receives the message.
                                    var callTypePortNo = TerminalID.CallTypePort;
                                    if (jalvaroSystem.CommunicationManagerCallTypeCol.ContainsKey(callTypePortNo))
                                    {
                                        var comManagerCalltype = jalvaroSystem.CommunicationManagerCallTypeCol[callTypePortNo];
                                        // When the manager is disconnected or the port is not
                                        // registered, the data is dropped without a log entry. The
                                        // completion event below is still raised.
                                        if (comManagerCalltype.ConnectionStatus)
                                        {
                                            comManagerCalltype.DispatchCallTypeData(ps, callTypeData, StateCode, InitCallTime);
                                        }
                                    }
                                    
                                    if (ProcessingCompleted != null)
                                    {
                                        // The event carries IsResponseNeeded and QueueIdentifier
                                        // so the subscriber can tell which queued command
                                        // finished. On this path, Process itself does not resume
                                        // the queue.
                                        ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
                                    }

                                    //To determine the network performance for dispatching the call to the elevator system.
                                    if (PerformanceCounters.NetworkPerformanceAggregateForCallType != null)
                                    {
                                        // This is measured from InitCallTime again, after the
                                        // dispatch and the event, so it covers the whole path
                                        // rather than only the network send.
                                        PerformanceCounters.NetworkPerformanceAggregateForCallType.IncrementBy(DateTime.UtcNow.Ticks - InitCallTime);
                                        PerformanceCounters.AverageDurationBaseForGroupFetchForCallType.Increment();
                                        PerformanceCounters.NetworkPerformanceAggregateForCallType.NextValue();
                                    }
                                    
                                }
                                
                            }
                        }
                    }
                }

                // This branch runs when there are no maps, no group membership, or only maps whose
                // call-type object is missing.
                if (!isValidCallType)
                {
                    if (PerformanceCounters.ProcessQueueCounter != null)
                    {
                        // The queue counter is decremented only on this failure path.
                        PerformanceCounters.ProcessQueueCounter.Decrement();
                        PerformanceCounters.ProcessQueueCounter.NextValue();
                    }
                    
                    //Resume before discarding.
                    ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);

                    var message = string.Format(CultureInfo.InvariantCulture, "CallType dispatch failed: Please check the configuration");
                    Helper.WriteErrorLog(message);
                    Helper.WriteTraceLog(message);
                    
                }
            }
            catch (ArgumentException ex)
            {
                var log = string.Format(CultureInfo.InvariantCulture, "Exception: DispatchCallTypeData.Process().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);

                // The queue is resumed here as well, so a bad argument does not leave the
                // call-type queue stalled.
                ElevatorDriver.ElevatorInterface.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.CallTypeQueueId);
            }
        }

        /// <summary>
        /// Returns the the group associated with the id. 
        /// </summary>
        /// <returns>Group Collection</returns>
        public static GroupMember[] FindGroupByGroupID(int groupId, int personnelId)
        {
            try
            {
                var args = new object[] { groupId, personnelId };
                // The two "?" placeholders are bound in order: groupId to GroupID, then
                // personnelId to TargetObjectID.
                var list = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ? AND TargetObjectID = ?", args) as DataServiceCollection;
                // The result is null both when there are no rows and when the result is not a
                // DataServiceCollection.
                if (list != null && list.Count > 0)
                {
                    return list.Cast<GroupMember>().ToArray();
                }
            }
            catch (DataServiceException ex)
            {
                var log = string.Format(CultureInfo.InvariantCulture, "Exception: SyncComplete.FindCredential().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
            // Callers get null for no rows, for a result of another type, and for a
            // DataServiceException, so they cannot tell these cases apart.
            return null;
        }

        /// <summary>
        /// Perform find all clearance for personnel task
        /// </summary>
        /// <returns></returns>
        public static PersonnelClearancePair[] FindAllClearanceForPersonnel(int personnelID)
        {
            try
            {
                // This ordering is what makes the clearance loop in Process pick a predictable
                // first match.
                var orderBy = new[] { "ObjectID", "PersonnelID", "ClearanceID" };
                var args = new object[] { personnelID };
                var list = ClientServerConnection.Instance.FindCollection(typeof(PersonnelClearancePair), "PersonnelID = ?", args, orderBy) as DataServiceCollection;
                // An empty result returns null instead of an empty array, the same as the other
                // helpers.
                if (list != null && list.Count > 0)
                {
                    return list.Cast<PersonnelClearancePair>().ToArray();

                }

                return null;
            }
            catch (DataServiceException ex)
            {
                var log = string.Format(CultureInfo.InvariantCulture, "Exception: FindAllClearanceForPersonnel().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                // On a data-service failure the caller gets null, so Process simply leaves the
                // profile fields unset.
                return null;
            }
        }

        /// <summary>
        /// Gets personnel object.
        /// </summary>
        /// <returns>Person object.</returns>
        public static Personnel FindPersonnel(int personnelId)
        {
            try
            {
                var args = new object[] { personnelId };
                // The query filters on ObjectID, so it is expected to match at most one row.
                var list = ClientServerConnection.Instance.FindCollection(typeof(Personnel), "ObjectID = ?", args) as DataServiceCollection;
                if (list != null && list.Count > 0)
                {
                    // Only the first row is used. The "as" cast yields null if that row is not a
                    // Personnel.
                    return list[0] as Personnel;
                }
            }
            catch (DataServiceException ex)
            {
                var log = string.Format(CultureInfo.InvariantCulture, "Exception: SyncComplete.FindPersonnel().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
            // Reached when there is no row, the result is of another type, or a
            // DataServiceException was logged.
            return null;
        }

        #endregion

        #region Public properties
        /// <summary>
        /// CalltypeMapping object. 
        /// </summary>
        public JalvaroCallTypeObject TerminalID { get; set; }

        /// <summary>
        /// Last known State code of that controller
        /// </summary>
        public String StateCode { get; set; }

        #endregion
    }
}
