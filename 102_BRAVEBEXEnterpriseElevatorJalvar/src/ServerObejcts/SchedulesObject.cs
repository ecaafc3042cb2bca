/*
 * Keeps elevator zone access in step with schedules. Initialize caches every TimeSpec and
 * registers ScheduleChanged and ScheduleDeleted as the change and delete callbacks; UnInitialize
 * removes them. When a schedule's Active flag changes, or a schedule is deleted, the handler maps
 * the schedule to its ScheduleTimeZonePair ID and calls ZoneAccessDate, then
 * UnrestrictionZoneAccessDate. ZoneAccessDate groups clearance landing matrices by elevator into
 * schedule and clearance index lists and hands each elevator to
 * AggregateLandingMatricesForSchedules, which sends authorized, unauthorized and all zone numbers
 * per person to ElevatorDriver.ElevatorInterface.DispatchZoneAccessData. All data and server calls
 * go through the shared ClientServerConnection.Instance, and caught exceptions are written to both
 * the error and trace logs rather than rethrown.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using static BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ElevatorDriver;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.StoredProcedures;
using Objects =LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    /// <summary>
    /// The only static state is the two callback delegate fields at the end. Every public method
    /// reads current data through ClientServerConnection.Instance, so results reflect the data
    /// service at the moment of the call.
    /// </summary>
    public static class SchedulesObject
    {
        //to initialize the necessary objects into the cache
        public static void Initialize()
        {
            // Page 1 with a page size of int.MaxValue asks for all TimeSpec objects in a single
            // page. The two custom callbacks are the delegates for ScheduleChanged and
            // ScheduleDeleted and are registered together with the cache load.
            try
            {
                // load the Schedule object into cache for further updations 
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(new BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter
                {
                    TypeFullName = typeof(TimeSpec).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customChangedCallback = _customChangedCallback,
                    customDeletedCallback = _customDeletedCallback
                });
            }
            catch (DataServiceException ex)
            {
                // Only DataServiceException is caught here. The failure is logged and Initialize
                // returns normally, so a caller cannot tell that the cache load and callback
                // registration did not happen.
                string log = "Exception: " +
                             string.Format(CultureInfo.InvariantCulture, "SchedulesObject.Initialize().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        //Removes the handlers for the server callbacks.
        public static void UnInitialize()
        {
            // The delegates removed here are the same static field instances that Initialize gave
            // to LoadCache. Both calls share one try block, so an ArgumentException from the first
            // call skips the second; the exception is logged, not rethrown.
            try
            {
                //Unregistering from the Schedules Events
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), _customChangedCallback);
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), _customDeletedCallback);
            }
            catch (ArgumentException argumentException)
            {
                string log = "Exception: " +
                             string.Format(CultureInfo.InvariantCulture, "SchedulesObject.UnInitialize().Exception Details: {0}", argumentException.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Returns the PersonnelClearancePair rows whose ClearanceID equals clearanceID. Callers
        /// must handle null, never an empty array: null comes back both when nothing matches and
        /// when the query throws a DataServiceException.
        /// </summary>
        public static PersonnelClearancePair[] FindAllPersonnelForClearance(int clearanceID)
        {
            try
            {
                // Only ObjectID and PersonnelID are requested for each matching pair.
                string[] columnNames = { "ObjectID", "PersonnelID" };
                object[] parameters = { clearanceID };
                var PersClrct = ClientServerConnection.Instance.FindCollection(typeof(PersonnelClearancePair), "ClearanceID = ?", parameters, columnNames) as DataServiceCollection;
                if (PersClrct != null && PersClrct.Count > 0)
                {
                    return PersClrct.Cast<PersonnelClearancePair>().ToArray<PersonnelClearancePair>();
                }
                return null;
            }
            catch (DataServiceException ex)
            {
                string log = "Exception: " +
                             string.Format(CultureInfo.InvariantCulture, "FindAllPersonnelForClearance().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return null;
            }
        }

        /// <summary>
        /// Runs the active-schedule stored procedure on the server through the generic
        /// ExecuteStoredProcedure service request and returns its rows. The result is null when the
        /// server returns no result, when OperationResult is null, when OperationResult is not the
        /// same parameter type, or on any exception.
        /// </summary>
        private static IEnumerable<CoreDSO> CallZoneNumberBasedOnActiveSchedulesStoredProcedure(JalvaroFetchZoneNumberBasedOnActiveSchedules param)
        {
            ObservableDSOCollection dsoCollection = null;
            try
            {
                ServerResult result = ClientServerConnection.Instance.ServiceRequest(typeof(IDataServiceEngine).FullName, "ExecuteStoredProcedure", new object[] { param });
                if (result != null)
                {
                    if (result.OperationResult != null)
                    {
                        // The server hands back a parameter object. Its DataReturn, not that of
                        // the argument passed in, carries the rows, and anything other than an
                        // ObservableDSOCollection there becomes null through the as cast.
                        param = result.OperationResult as JalvaroFetchZoneNumberBasedOnActiveSchedules;
                        if (param == null)
                        {
                            return null;
                        }
                        dsoCollection = param.DataReturn as ObservableDSOCollection;
                    }
                }
            }
            catch (Exception exception)
            {
                // Every exception type is caught here, logged to both logs and turned into a null
                // return, so callers cannot tell a server failure from a missing result.
                string log = "Exception: " +
                             string.Format(CultureInfo.InvariantCulture, "StoredProcedureHelper.JalvaroFetchZoneNumberBasedOnActiveSchedules().  " +
                                           "Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
            return dsoCollection;
        }

        /// <summary>
        /// Uses the same request and result handling as
        /// CallZoneNumberBasedOnActiveSchedulesStoredProcedure, but for the parameter type built
        /// from a personnel ID and an elevator ID. AggregateLandingMatricesForSchedules uses it
        /// when it is given a nonzero Personnel_ID.
        /// </summary>
        public static IEnumerable<CoreDSO> CallZoneNumberBasedOnClearanceIndexStoredProcedure(JalvaroFetchZoneNumberBasedOnActiveSchedulesnClearances param)
        {
            ObservableDSOCollection dsoCollection = null;
            try
            {
                ServerResult result = ClientServerConnection.Instance.ServiceRequest(typeof(IDataServiceEngine).FullName, "ExecuteStoredProcedure", new object[] { param });
                if (result != null)
                {
                    if (result.OperationResult != null)
                    {
                        param = result.OperationResult as JalvaroFetchZoneNumberBasedOnActiveSchedulesnClearances;
                        if (param == null)
                        {
                            return null;
                        }
                        dsoCollection = param.DataReturn as ObservableDSOCollection;
                    }
                }
            }
            catch (Exception exception)
            {
                string log = "Exception: " +
                             string.Format(CultureInfo.InvariantCulture, "SchedulesObject.CallZoneNumberBasedOnClearanceIndexStoredProcedure().  " +
                                           "Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
            return dsoCollection;
        }

        /// <summary>
        /// Rebuilds zone access for one schedule. Every clearance landing matrix is passed as the
        /// first array, and because isLMModified stays false, the DispatchLM methods fetch the rows
        /// for myTimeSpecObjectID themselves. activeFlag picks the active path (schedules with
        /// Active set) or the inactive path (schedules with Active clear).
        /// </summary>
        public static void ZoneAccessDate(int myTimeSpecObjectID, bool activeFlag)
        {
            //Check All TimeSchdule objects
            var clearanceLandingMatrixObjects = JalvaroZoneMatrix.FindAllCLM();
            if (activeFlag)
                DispatchLMForActiveSchedules(clearanceLandingMatrixObjects, myTimeSpecObjectID);
            else
                DispatchLMForInActiveSchedules(clearanceLandingMatrixObjects, myTimeSpecObjectID);
        }

        /// <summary>
        /// Single-row variant of ZoneAccessDate. The one matrix found by sclmID is wrapped in an
        /// array and isLMModified is true, so the same array feeds both the schedule grouping and
        /// the clearance grouping in the DispatchLM method.
        /// </summary>
        public static void ZoneAccessDataCLM(int sclmID, int myTimeSpecObjectID, bool activeFlag)
        {
            //Check TimeSchdule object
            CoreDSO[] clearanceLandingMatrixObjects = new CoreDSO[] { JalvaroZoneMatrix.FindClearanceLandingMatrixObject(sclmID) };
            if (activeFlag)
                DispatchLMForActiveSchedules(clearanceLandingMatrixObjects, myTimeSpecObjectID, true);
            else
                DispatchLMForInActiveSchedules(clearanceLandingMatrixObjects, myTimeSpecObjectID, true);

        }

        /// <summary>
        /// For each person holding oldClearance, resends zone access on elevator EsObjectId, with
        /// zones computed from that elevator's active clearance landing matrices and the person's
        /// current clearances. The method returns early without sending anything when the elevator,
        /// its matrices, the old clearance's personnel, its zone floor maps (SAE only) or its
        /// clearances are missing.
        /// </summary>
        public static void RemoveZoneAccessForPreviousClearancePersonnel(object oldClearance,
                                                                         ScheduleTimeZonePair scheduleTimeZonePair,
                                                                         int EsObjectId)
        {
            try
            {
                //get Elevator for this Landing Matric
                string whereClause = @"ObjectID = ?";
                object[] parameters = { EsObjectId };

                JalvaroElevator elevatorObject = ClientServerConnection.Instance.
                    FindObject(typeof(JalvaroElevator), whereClause, parameters) as JalvaroElevator;

                // A missing elevator ends the method quietly; nothing is logged.
                if (elevatorObject == null)
                {
                    return;
                }

                whereClause = @"ElevatorObjectID = ?";
                parameters = new object[] { EsObjectId };

                //get Landing Matrix objects for current elevator
                DataServiceCollection LMCollection = ClientServerConnection.Instance.
                    FindCollection(typeof(JalvaroClearanceLandingMatrixObject),
                    whereClause, parameters) as DataServiceCollection;

                if (LMCollection == null || LMCollection.Count <= 0)
                {
                    return;
                }

                //get active schedules for changed LM
                List<JalvaroClearanceLandingMatrixObject> activeSchedules = new List<JalvaroClearanceLandingMatrixObject>();

                // Keeps only matrices whose schedule exists and is Active, with the schedule
                // looked up by ScheduleIndex as a ScheduleTimeZonePair ObjectID. Matrices of
                // inactive or missing schedules contribute no zones below.
                foreach (DataServiceObject dso in LMCollection)
                {
                    JalvaroClearanceLandingMatrixObject clm = dso as JalvaroClearanceLandingMatrixObject;
                    if (clm != null)
                    {
                        var timeSpec = FindScheduleObject(clm.ScheduleIndex);
                        if (timeSpec != null && timeSpec.Active)
                        {
                            activeSchedules.Add(clm);
                        }
                    }
                }

                // oldClearance is passed as an object and used directly as the query parameter.
                // Only PersonnelID is read from each matching pair.
                whereClause = @"ClearanceID = ?";
                parameters = new object[] { oldClearance };
                var mySQLColumnNames = new string[] { "PersonnelID" };

                DataServiceCollection pclCollection = ClientServerConnection.Instance.
                    FindCollection(typeof(PersonnelClearancePair),
                    whereClause, parameters, mySQLColumnNames) as DataServiceCollection;
                if (pclCollection == null || pclCollection.Count <= 0)
                {
                    return;
                }

                DataServiceCollection dsZoneMapCollection = null;

                // Only SAE elevators load zone floor maps, because SAE zones are taken from these
                // maps below while XML zones come from the elevator's numeric range. For SAE, an
                // empty map ends the method.
                if (elevatorObject.ProtocolVersion == ProtocolVersionEnum.SAE)
                {
                    whereClause = @"ElevatorObjectID = ?";
                    parameters = new object[] { EsObjectId };

                    dsZoneMapCollection = ClientServerConnection.Instance.FindCollection
                        (typeof(JalvaroZoneFloorMapObject), whereClause, parameters)
                        as DataServiceCollection;

                    if (dsZoneMapCollection == null || dsZoneMapCollection.Count <= 0)
                    {
                        return;
                    }
                }

                // These are the clearances linked to this elevator. A person is processed below
                // only if one of their clearances appears here.
                whereClause = @"JalvaroElevatorObjectID = ?";
                parameters = new object[] { elevatorObject.ObjectID };
                mySQLColumnNames = new string[] { "ClearanceID" };

                DataServiceCollection sClearanceCollection = ClientServerConnection.
                    Instance.FindCollection(typeof(JalvaroClearance), whereClause, parameters, mySQLColumnNames)
                    as DataServiceCollection;

                if (sClearanceCollection == null || sClearanceCollection.Count <= 0)
                {
                    return;
                }

                // Each iteration makes at most one DispatchZoneAccessData call, for one person.
                foreach (var item in pclCollection)
                {
                    DataServiceCollection perClrCollection;
                    var personnelCollection = item as PersonnelClearancePair;
                    if (personnelCollection != null)
                    {
                        // This is for Access Packets Commands
                        var commaSeparatedPersonnelID = personnelCollection.PersonnelID.ToString();

                        // All clearances the person holds now, not just oldClearance, decide which
                        // zones are authorized.
                        whereClause = @"PersonnelID = ?";
                        parameters = new object[] { personnelCollection.PersonnelID };
                        mySQLColumnNames = new string[] { "ClearanceID" };

                        perClrCollection = ClientServerConnection.Instance.
                            FindCollection(typeof(PersonnelClearancePair),
                            whereClause, parameters, mySQLColumnNames) as DataServiceCollection;

                        if (perClrCollection != null && perClrCollection.Count > 0)
                        {
                            // Cross join filtered on equal ClearanceID. It yields each elevator
                            // clearance that the person also holds; only whether any match exists
                            // is used.
                            var clrMatchedcollection = (from syncClr in sClearanceCollection
                                                        from perClr in perClrCollection

                                                        where (((JalvaroClearance)syncClr).ClearanceID == ((PersonnelClearancePair)perClr).ClearanceID)

                                                        select syncClr);

                            // A person with none of the elevator's clearances gets no call at all,
                            // rather than an all-unauthorized one.
                            if (clrMatchedcollection != null && clrMatchedcollection.Count() > 0)
                            {
                                // Takes the LandingMatrixValues of every active matrix on this
                                // elevator whose ClearanceIndex equals one of the person's
                                // clearances. Each value is a comma-separated zone string that is
                                // merged below.
                                var clearanceLandingMatrixObjectsMatched = (from clm in activeSchedules
                                                                            from clr in perClrCollection
                                                                            where (clm.ClearanceIndex == ((PersonnelClearancePair)clr).ClearanceID)
                                                                            select clm.LandingMatrixValues.ToString());

                                string zoneNumbers;

                                if (clearanceLandingMatrixObjectsMatched != null && clearanceLandingMatrixObjectsMatched.Count() > 0)
                                {
                                    zoneNumbers = string.Join(",", clearanceLandingMatrixObjectsMatched);
                                }
                                else
                                {
                                    zoneNumbers = string.Empty;
                                }

                                // Normalizes the merged zones: split on commas, parse to int, drop
                                // duplicates, sort ascending, then convert back to strings for the
                                // Contains tests. Example: values "3,1" and "1,5" join to
                                // "3,1,1,5", giving 3,1,1,5, then 3,1,5, then 1,3,5 and the list
                                // ["1","3","5"]. int.Parse accepts surrounding spaces, but an
                                // empty or non-numeric entry makes it throw. An empty merged
                                // string gives an empty list, so every zone is unauthorized.
                                var zoneNumberList = zoneNumbers != null &&
                                    zoneNumbers.Trim().Length > 0 ?

                                    ((string.Join(",", ((zoneNumbers).Split(',')).
                                        Select(x => int.Parse(x)).Distinct().OrderBy(x => x).
                                        ToList())).Split(',')).ToList() :
                                        new List<string>();

                                #region "building the commands"

                                // This is for Zone Access Commands
                                string unAuthorizedZoneNumbers = string.Empty;
                                string authorizedZoneNumbers = string.Empty;
                                string accessForAllZones = string.Empty;

                                // XML elevators test every zone from ZoneStartRange through
                                // NumberOfZones inclusive. Example: a range of 1 to 5 with the
                                // list ["1","3","5"] gives authorized "1,3,5,", unauthorized
                                // "2,4," and all "1,2,3,4,5," before trimming.
                                if (elevatorObject.ProtocolVersion == ProtocolVersionEnum.XML)
                                {
                                    for (int i = elevatorObject.ZoneStartRange;
                                        i <= elevatorObject.NumberOfZones; i++)
                                    {
                                        if (zoneNumberList.Contains(i.
                                            ToString(CultureInfo.InvariantCulture)))
                                        {
                                            authorizedZoneNumbers += i.
                                                ToString(CultureInfo.InvariantCulture) + ",";
                                        }
                                        else
                                        {
                                            unAuthorizedZoneNumbers += i.
                                                ToString(CultureInfo.InvariantCulture) + ",";
                                        }
                                        accessForAllZones += i.
                                            ToString(CultureInfo.InvariantCulture) + ",";
                                    }
                                }
                                else
                                {
                                    // SAE elevators test only the zone numbers present in the zone
                                    // floor maps, in map order. An elevator with any other
                                    // protocol leaves all three strings empty.
                                    if (elevatorObject.ProtocolVersion == ProtocolVersionEnum.SAE &&
                                        dsZoneMapCollection != null && dsZoneMapCollection.Count > 0)
                                    {
                                        foreach (var dso in dsZoneMapCollection)
                                        {
                                            JalvaroZoneFloorMapObject zoneFloorMap = dso
                                                as JalvaroZoneFloorMapObject;
                                            if (zoneFloorMap != null)
                                            {
                                                if (zoneNumberList.Contains(zoneFloorMap.
                                                    ZoneNumber.ToString(CultureInfo.InvariantCulture)))
                                                {
                                                    authorizedZoneNumbers += zoneFloorMap.
                                                        ZoneNumber.
                                                        ToString(CultureInfo.InvariantCulture) + ",";
                                                }
                                                else
                                                {
                                                    unAuthorizedZoneNumbers += zoneFloorMap.
                                                        ZoneNumber.
                                                        ToString(CultureInfo.InvariantCulture) + ",";
                                                }
                                                accessForAllZones += zoneFloorMap.
                                                    ZoneNumber.
                                                    ToString(CultureInfo.InvariantCulture) + ",";
                                            }
                                        }
                                    }
                                }
                                // The assignments inside the argument list trim the trailing comma
                                // from each string before it is passed. The person is sent as a
                                // single ID string.
                                ElevatorDriver.ElevatorInterface.DispatchZoneAccessData(elevatorObject.ObjectID,
                                    commaSeparatedPersonnelID, authorizedZoneNumbers =
                                    authorizedZoneNumbers.TrimEnd(','),
                                    unAuthorizedZoneNumbers = unAuthorizedZoneNumbers.TrimEnd(
                                    ','), accessForAllZones.TrimEnd(','));

                                #endregion "building the commands"
                            }
                        }
                    }
                }
            }
            catch (DataServiceException dsException)
            {
                string log = "Exception: " + string.Format(
                    CultureInfo.InvariantCulture, "SchedulesObject." +
                    "RemoveZoneAccessForPreviousClearancePersonnel" +
                    " Exception Details: {0}", dsException.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Groups matrices by elevator into two lists and sends one aggregate per elevator. The
        /// schedule list comes from landingMatrixForSchedule and keeps only schedules that exist
        /// and are Active; the clearance list comes from landingMs with no schedule check. When
        /// called from ZoneAccessDate, each elevator therefore gets all its active schedules, while
        /// the clearance map, taken from the changed schedule's rows, limits which elevators are
        /// sent.
        /// </summary>
        public static void DispatchLMForActiveSchedules(CoreDSO[] landingMatrixForSchedule,
            int myTimeSpecObjectID, bool isLMModified = false)
        {
            try
            {
                //If a landing matrix object exists below
                if (landingMatrixForSchedule != null
                    && landingMatrixForSchedule.Count() != 0)
                {
                    // elevatorNZoneList maps an elevator ObjectID to its distinct ScheduleIndex
                    // values; elevatorNpsclList maps an elevator ObjectID to its distinct
                    // ClearanceIndex values.
                    Dictionary<int, List<int>> elevatorNZoneList =
                        new Dictionary<int, List<int>>();

                    Dictionary<int, List<int>> elevatorNpsclList =
                        new Dictionary<int, List<int>>();

                    //Select all Landing Matrix objects from DataBase
                    IEnumerable<CoreDSO> landingMs = (isLMModified) ?
                        landingMatrixForSchedule : JalvaroZoneMatrix.
                        FindAllCLMByScheduleID(myTimeSpecObjectID);

                    // A null landingMs skips both loops and leaves the maps empty, so nothing is
                    // dispatched.
                    if (landingMs != null && landingMatrixForSchedule.Count() != 0)
                    {
                        //Update Global Objects Array with new data
                        foreach (CoreDSO item in landingMatrixForSchedule)
                        {
                            // Rows that do not convert to JalvaroClearanceLandingMatrix are
                            // skipped.
                            var clearanceLandingMatrix = item.ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                            if (clearanceLandingMatrix != null)
                            {
                                ScheduleTimeZonePair scheduleObject =
                                    FindScheduleObject(clearanceLandingMatrix.ScheduleIndex);

                                if (scheduleObject != null && scheduleObject.Active)
                                {
                                    // Every branch has the same result: a new elevator gets a
                                    // one-item list, and a known elevator gets the index appended
                                    // if it is not already there. Lists are never created empty,
                                    // so the Count > 0 test always passes, and the reassignment
                                    // stores the same list again.
                                    if (elevatorNZoneList.Count > 0)
                                    {
                                        if (elevatorNZoneList.ContainsKey(clearanceLandingMatrix.ElevatorObjectID))
                                        {
                                            List<int> viaZoneList;

                                            elevatorNZoneList.
                                                TryGetValue(clearanceLandingMatrix.ElevatorObjectID, out viaZoneList);

                                            if (viaZoneList.Count > 0)
                                            {
                                                if (!viaZoneList.Contains(clearanceLandingMatrix.ScheduleIndex))
                                                {
                                                    viaZoneList.Add(clearanceLandingMatrix.ScheduleIndex);
                                                    elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID] = viaZoneList;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ScheduleIndex };
                                        }
                                    }
                                    else
                                    {
                                        elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ScheduleIndex };
                                    }
                                }
                            }
                        }

                        // Unlike the first loop, this one does not filter on the schedule's Active
                        // flag; every row adds its ClearanceIndex under its elevator.
                        foreach (CoreDSO item in landingMs)
                        {
                            var clearanceLandingMatrix = item.ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                            if (clearanceLandingMatrix != null)
                            {
                                FindScheduleObject(clearanceLandingMatrix.ScheduleIndex);
                                if (elevatorNpsclList.Count > 0)
                                {
                                    if (elevatorNpsclList.ContainsKey(clearanceLandingMatrix.ElevatorObjectID))
                                    {
                                        List<int> viaList;
                                        elevatorNpsclList.TryGetValue(clearanceLandingMatrix
                                            .ElevatorObjectID, out viaList);

                                        if (viaList.Count > 0)
                                        {
                                            if (!viaList.Contains(clearanceLandingMatrix.ClearanceIndex))
                                            {
                                                viaList.Add(clearanceLandingMatrix.ClearanceIndex);
                                                elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID] = viaList;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ClearanceIndex };
                                    }
                                }
                                else
                                {
                                    elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ClearanceIndex };
                                }
                            }
                        }
                    }
                    // Example: take active rows A (elevator 7, schedule 2, clearance 10) and B
                    // (elevator 7, schedule 3, clearance 11), plus row C (elevator 8, schedule 4,
                    // clearance 12) whose schedule is inactive, with all three also in landingMs.
                    // This gives the schedule map {7:[2,3]} and the clearance map {7:[10,11],
                    // 8:[12]}, so only elevator 7 is aggregated, with [2,3] and [10,11].
                    if (elevatorNpsclList.Count > 0)
                    {
                        foreach (var elevatorNpscl in elevatorNpsclList)
                        {
                            // An elevator that has clearances but no qualifying schedule is left
                            // out, so no stored procedure runs for it. Personnel_ID 0 selects the
                            // elevator-wide procedure, and scheduleStatus true marks the active
                            // path.
                            if (elevatorNZoneList.ContainsKey(elevatorNpscl.Key))
                            {
                                AggregateLandingMatricesForSchedules
                                    (elevatorNpscl.Key, elevatorNZoneList[elevatorNpscl.Key],
                                    elevatorNpsclList[elevatorNpscl.Key], 0, true);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception, including one thrown while dispatching a single elevator, stops
                // the remaining elevators and is only logged.
                string log = "Exception: " + string.Format(
                    CultureInfo.InvariantCulture, "SchedulesObject." +
                    "DispatchLMForActiveSchedules().  Exception Details: {0}",
                    exception.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Updates Landing matrix object array to ZoneIds
        /// </summary>
        /// <param name="landingMatrixForSchedule">schlindercleraancelandingmatrix</param>
        /// <param name="myTimeSpecObjectID">timespec objectid</param>
        public static void DispatchLMForInActiveSchedules(CoreDSO[] landingMatrixForSchedule,
            int myTimeSpecObjectID, bool isLMModified = false)
        {
            // Mirrors DispatchLMForActiveSchedules with the schedule filter inverted: only
            // matrices whose schedule exists and is not Active feed the schedule map. A matrix
            // whose schedule cannot be found joins neither the active nor the inactive path.
            try
            {
                //If a landing matrix object exists below
                if (landingMatrixForSchedule != null
                    && landingMatrixForSchedule.Count() != 0)
                {
                    Dictionary<int, List<int>> elevatorNZoneList = new Dictionary<int, List<int>>();
                    Dictionary<int, List<int>> elevatorNpsclList = new Dictionary<int, List<int>>();

                    //Select all Landing Matrix objects from DataBase
                    IEnumerable<CoreDSO> landingMs = (isLMModified) ? landingMatrixForSchedule :
                                                JalvaroZoneMatrix.FindAllCLMByScheduleID(myTimeSpecObjectID);

                    if (landingMs != null && landingMatrixForSchedule.Count() != 0)
                    {
                        //Update Global Objects Array with new data
                        foreach (var item in landingMatrixForSchedule)
                        {
                            var clearanceLandingMatrix = item.ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                            if (clearanceLandingMatrix != null)
                            {
                                var scheduleObject =
                                    FindScheduleObject(clearanceLandingMatrix.ScheduleIndex);

                                if (scheduleObject != null && !scheduleObject.Active)
                                {
                                    if (elevatorNZoneList.Count > 0)
                                    {
                                        if (elevatorNZoneList.ContainsKey(clearanceLandingMatrix.ElevatorObjectID))
                                        {
                                            List<int> viaZoneList;

                                            elevatorNZoneList.TryGetValue(clearanceLandingMatrix.ElevatorObjectID, out viaZoneList);

                                            if (viaZoneList.Count > 0)
                                            {
                                                if (!viaZoneList.Contains(clearanceLandingMatrix.ScheduleIndex))
                                                {
                                                    viaZoneList.Add(clearanceLandingMatrix.ScheduleIndex);
                                                    elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID] = viaZoneList;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ScheduleIndex};
                                        }
                                    }
                                    else
                                    {
                                        elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ScheduleIndex};
                                    }
                                }
                            }
                        }

                        foreach (var item in landingMs)
                        {
                            var clearanceLandingMatrix = item.ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                            if (clearanceLandingMatrix != null)
                            {
                                FindScheduleObject(clearanceLandingMatrix.ScheduleIndex);
                                if (elevatorNpsclList.Count > 0)
                                {
                                    if (elevatorNpsclList.ContainsKey(clearanceLandingMatrix.ElevatorObjectID))
                                    {
                                        List<int> viaList;
                                        elevatorNpsclList.TryGetValue(clearanceLandingMatrix.
                                            ElevatorObjectID, out viaList);

                                        if (viaList.Count > 0)
                                        {
                                            if (!viaList.Contains(clearanceLandingMatrix.ClearanceIndex))
                                            {
                                                viaList.Add(clearanceLandingMatrix.ClearanceIndex);
                                                elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID] = viaList;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ClearanceIndex };
                                    }
                                }
                                else
                                {
                                    elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID] = new List<int> { clearanceLandingMatrix.ClearanceIndex };
                                }
                            }
                        }
                    }
                    // The stored procedure receives the inactive schedule indexes with
                    // scheduleStatus false. As on the active path, only elevators present in both
                    // maps are sent.
                    if (elevatorNpsclList.Count > 0)
                    {
                        foreach (var elevatorNpscl in elevatorNpsclList)
                        {
                            if (elevatorNZoneList.ContainsKey(elevatorNpscl.Key))
                            {
                                AggregateLandingMatricesForSchedules
                                    (elevatorNpscl.Key, elevatorNZoneList[elevatorNpscl.Key],
                                    elevatorNpsclList[elevatorNpscl.Key], 0, false);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                string log = "Exception: " +
                             string.Format(CultureInfo.InvariantCulture, "SchedulesObject.DispatchLMForInActiveSchedules().  " +
                             "Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Updates Landing matrix object array to ZoneIds
        /// </summary>
        /// <param name="landingMatrixForSchedule">schlindercleraancelandingmatrix</param>
        public static void DispatchLMForActiveDeactiveSchedules(CoreDSO[] landingMatrixForSchedule)
        {
            //If a landing matrix object exists below
            if (landingMatrixForSchedule != null
                && landingMatrixForSchedule.Count() != 0)
            {
                // Single pass over one array. Only matrices whose schedule exists and is Active
                // count, and each one adds its ScheduleIndex and ClearanceIndex to the two maps
                // together, so both maps always hold the same elevator keys and the final loop can
                // index elevatorNpsclList directly. Unlike the other DispatchLM methods, this one
                // has no try block, so failures reach the caller.
                Dictionary<int, List<int>> elevatorNZoneList = new Dictionary<int, List<int>>();
                Dictionary<int, List<int>> elevatorNpsclList = new Dictionary<int, List<int>>();

                //Update Global Objects Array with new data
                foreach (var item in landingMatrixForSchedule)
                {
                    var clearanceLandingMatrix = item.ToDataServiceObject() as JalvaroClearanceLandingMatrix;
                    if (clearanceLandingMatrix != null)
                    {
                        var scheduleObject = FindScheduleObject(clearanceLandingMatrix.ScheduleIndex);
                        if (scheduleObject != null && scheduleObject.Active)
                        {
                            if (elevatorNZoneList.Count > 0)
                            {
                                if (elevatorNZoneList.ContainsKey(clearanceLandingMatrix.ElevatorObjectID))
                                {
                                    List<int> viaZoneList;
                                    elevatorNZoneList.TryGetValue(clearanceLandingMatrix.
                                        ElevatorObjectID, out viaZoneList);

                                    List<int> viaList;
                                    elevatorNpsclList.TryGetValue(clearanceLandingMatrix.
                                        ElevatorObjectID, out viaList);

                                    if (viaZoneList.Count > 0)
                                    {
                                        if (!viaZoneList.Contains(clearanceLandingMatrix.ScheduleIndex))
                                        {
                                            viaZoneList.Add(clearanceLandingMatrix.ScheduleIndex);
                                            elevatorNZoneList[clearanceLandingMatrix.
                                                ElevatorObjectID] = viaZoneList;
                                        }
                                    }

                                    if (viaList.Count > 0)
                                    {
                                        if (!viaList.Contains(clearanceLandingMatrix.ClearanceIndex))
                                        {
                                            viaList.Add(clearanceLandingMatrix.ClearanceIndex);
                                            elevatorNpsclList[clearanceLandingMatrix.
                                                ElevatorObjectID] = viaList;
                                        }
                                    }
                                }
                                else
                                {
                                    elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID]
                                        = new List<int> { clearanceLandingMatrix.ScheduleIndex };
                                    elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID]
                                        = new List<int> { clearanceLandingMatrix.ClearanceIndex };
                                }
                            }
                            else
                            {
                                elevatorNZoneList[clearanceLandingMatrix.ElevatorObjectID]
                                    = new List<int> { clearanceLandingMatrix.ScheduleIndex };
                                elevatorNpsclList[clearanceLandingMatrix.ElevatorObjectID]
                                    = new List<int> { clearanceLandingMatrix.ClearanceIndex };
                            }
                        }
                    }
                }
                // Every grouped elevator is aggregated with scheduleStatus true; this method never
                // sends inactive schedules.
                if (elevatorNZoneList.Count > 0)
                {
                    foreach (var elevatorNZone in elevatorNZoneList)
                    {
                        AggregateLandingMatricesForSchedules
                             (elevatorNZone.Key, elevatorNZone.Value,
                             elevatorNpsclList[elevatorNZone.Key], 0, true);
                    }
                }
            }
        }

        /// <summary>
        /// Sends commands for every unrestricted landing matrix tied to the schedule ID, one
        /// DispatchAllowRestrictForActiveSchedules call per row. A null result sends nothing.
        /// </summary>
        public static void UnrestrictionZoneAccessDate(int myTimeSpecObjectID, bool activeFlag)
        {
            //Check TimeSchdule object per Time Schedule Object ID
            var unrestrictedLandingMatrices = JalvaroUnrestrictedZone.FindAllCLMByScheduleID(myTimeSpecObjectID);

            if (unrestrictedLandingMatrices != null)
            {
                foreach (var item in unrestrictedLandingMatrices)
                {
                    DispatchAllowRestrictForActiveSchedules(item, activeFlag);
                }
            }
        }

        /// <summary>
        /// Turns one unrestricted matrix into per-zone commands. Car call types send a fixed
        /// command per listed value; Landing call types look each value up in the elevator's zone
        /// floor maps and fill the free or secure template with that zone's name. Any other call
        /// type sends nothing. activeFlag chooses allow/free over restrict/secure.
        /// </summary>
        public static void DispatchAllowRestrictForActiveSchedules(CoreDSO item, bool activeFlag)
        {
            var unrestrictedCLM = item.ToDataServiceObject() as JalvaroUnrestrictedCLM;

            var unrestrictedZoneNumbers = "";

            var unrestrictedCLNumbers = unrestrictedCLM.UnrestrictedLandingMatrixValues.ToString();
            unrestrictedZoneNumbers += "," + unrestrictedCLNumbers.TrimStart(',');

            //check the CallTypeID == ?, because one call type should not impact another
            if (unrestrictedCLM.CallTypeID == BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallType.Car)
            {
                if (!string.IsNullOrWhiteSpace(unrestrictedZoneNumbers))
                {
                    var unrestrictedLandingMatrixValues = unrestrictedCLM.UnrestrictedLandingMatrixValues.ToString().Split(',').ToList();

                    // cl is the entry's position in the split list and is passed along with each
                    // command. Example: values "2,5" with activeFlag true send
                    // "Zone_2_Access_Allow" at index 0 and "Zone_5_Access_Allow" at index 1. Empty
                    // entries are not skipped in this branch, so "2,,5" also sends
                    // "Zone__Access_Allow" at index 1.
                    for (int cl = 0; cl < unrestrictedLandingMatrixValues.Count; cl++)
                    {
                        var commands = string.Empty;
                        var zonelist = string.Empty;

                        if (activeFlag)
                        {
                            commands = "Zone_" + unrestrictedLandingMatrixValues[cl] + "_Access_Allow";
                            zonelist= "Allow";
                        }
                        else
                        {
                            commands = "Zone_" + unrestrictedLandingMatrixValues[cl] + "_Access_Restrict";
                            zonelist = "Restrict";
                        }
                        if (!string.IsNullOrEmpty(commands))
                        {
                            ElevatorDriver.ElevatorInterface.DispatchUnrestrictedZoneAccessData(activeFlag,
                                unrestrictedCLM.ElevatorObjectID,
                                0, commands, unrestrictedCLM.
                                CallTypePort, unrestrictedCLM.
                                RedundantCallTypePort, unrestrictedCLM.CallTypeID, cl, zonelist);
                        }
                    }
                }
            }
            else if (unrestrictedCLM.CallTypeID == BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallType.Landing)
            {
                // Landing commands need zone names, so the elevator's zone floor maps are loaded
                // here; with no maps, nothing is sent.
                var dsZoneMapCollection = ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMapObject), "ElevatorObjectID = ?", new object[] { unrestrictedCLM.ElevatorObjectID }) as DataServiceCollection;
                if (dsZoneMapCollection != null)
                {
                    if (dsZoneMapCollection.Count > 0)
                    {
                        if (!string.IsNullOrWhiteSpace(unrestrictedZoneNumbers))
                        {
                            var unrestrictedLandingMatrixValues = unrestrictedCLM.UnrestrictedLandingMatrixValues.ToString().Split(',').ToList();

                            for (int cl = 0; cl < unrestrictedLandingMatrixValues.Count; cl++)
                            {
                                // Blank entries are skipped, but cl still advances, so the index
                                // sent stays the entry's position in the original list.
                                if (string.IsNullOrWhiteSpace(unrestrictedLandingMatrixValues[cl]))
                                {
                                    continue;
                                }
                                var commands = string.Empty;
                                var zonelist = string.Empty;

                                // Matches by numeric value, so an entry "03" finds zone number 3,
                                // and a non-numeric entry makes Convert.ToInt32 throw. Only the
                                // first matching map is used, and an entry with no map sends
                                // nothing.
                                var searchZonFloorInfoNameFound = dsZoneMapCollection.Where(szfmc => Convert.ToInt32(((JalvaroZoneFloorMap)szfmc).ZoneNumber) == Convert.ToInt32(unrestrictedLandingMatrixValues[cl])).ToList();
                                if (searchZonFloorInfoNameFound != null && searchZonFloorInfoNameFound.Count() > 0)
                                {
                                    var schinderZoneFloorMapObject = searchZonFloorInfoNameFound[0] as JalvaroZoneFloorMapObject;

                                    if (schinderZoneFloorMapObject != null)
                                    {
                                        if (activeFlag)
                                        {
                                            // Each template has a placeholder that is replaced by
                                            // the zone name: "YY" in FreeTemplate and "XX" in
                                            // SecureTemplate. Example: FreeTemplate "A-YY" with
                                            // ZoneName "Z3" gives "A-Z3".
                                            commands = unrestrictedCLM.FreeTemplate.
                                                Replace("YY", schinderZoneFloorMapObject.ZoneName);
                                            zonelist = "Free";
                                        }
                                        else
                                        {
                                            commands = unrestrictedCLM.
                                                SecureTemplate.Replace("XX", schinderZoneFloorMapObject.ZoneName);
                                            zonelist = "Secure";
                                        }

                                        // An empty template gives an empty command, which is not
                                        // sent.
                                        if (!string.IsNullOrEmpty(commands))
                                        {
                                            ElevatorDriver.ElevatorInterface.DispatchUnrestrictedZoneAccessData(
                                                activeFlag, unrestrictedCLM.ElevatorObjectID, 0, commands,
                                                unrestrictedCLM.CallTypePort, unrestrictedCLM.RedundantCallTypePort, unrestrictedCLM.CallTypeID, cl, zonelist);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        //Event raised from schedule change
        private static void ScheduleChanged(object sender, EventArgs eventArgs)
        {
            // Handles a change to a cached TimeSpec. Only a change to the Active property acts: a
            // new value of true activates; otherwise, an old value of true deactivates. The first
            // such entry wins, and any other change returns without work.
            TimeSpec myTimeSpecObject = null;
            bool activeFlag = false;
            bool isValueChanged = false;

            try
            {
                #region "Validation"
                // A null sender or null arguments, or arguments that are not
                // ObjectChangedEventArgs, return without work.
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                var eventArgsNew = eventArgs as ObjectChangedEventArgs;

                if (eventArgsNew == null)
                {
                    return;
                }
                
                #endregion "Validation"

                foreach (PropertyChangedEventArgs item in eventArgsNew.ChangedProperties)
                {
                    if (item.Property.Equals("Active"))
                    {
                        if (item.NewValue.Equals(true))
                        {
                            activeFlag = true;
                            isValueChanged = true;
                            break;
                        }
                        // Reached when Active did not become true, so an old value of true means
                        // it was switched off. A change between two values that are not true sets
                        // nothing.
                        if (item.OldValue.Equals(true))
                        {
                            activeFlag = false;
                            isValueChanged = true;
                            break;
                        }
                    }
                }

                if (isValueChanged)
                {
                    myTimeSpecObject = ((CoreDSO)sender).
                        ToDataServiceObject() as TimeSpec;
                    // Template schedules are ignored, so changing a template's Active flag sends
                    // nothing.
                    if (myTimeSpecObject == null ||
                        ((ScheduleItem)myTimeSpecObject).Template)
                    {
                        return;
                    }
                    // The DispatchLM methods and the JalvaroZoneMatrix lookups are given the
                    // ScheduleTimeZonePair ObjectID, matching how FindScheduleObject resolves
                    // ScheduleIndex. The schedule's own ObjectID is translated first, and 0 comes
                    // back if no pair exists.
                    var myTimeSpecObjectID = FetchObjectIDFromScheduleID
                                (((ScheduleItem)myTimeSpecObject).ObjectID);

                    // Landing matrix access is sent before the unrestricted zone commands, and
                    // both use the same activeFlag.
                    ZoneAccessDate(myTimeSpecObjectID, activeFlag);
                    UnrestrictionZoneAccessDate(myTimeSpecObjectID, activeFlag);
                }
            }
            catch (DataServiceException ex)
            {
                string log = "Exception: " + string.Format(
                    CultureInfo.InvariantCulture, "SchedulesObject." +
                    "ScheduleChanged.  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        //Event raised from schedule delete
        private static void ScheduleDeleted(object sender, EventArgs eventArgs)
        {
            // A deletion is always handled as a deactivation: the same ID translation as in
            // ScheduleChanged, then both dispatch steps with activeFlag false. Template schedules
            // and senders that do not convert to TimeSpec are skipped.
            try
            {
                TimeSpec myTimeSpecObject = ((CoreDSO)sender).ToDataServiceObject()
                                as TimeSpec;
                if (myTimeSpecObject == null || ((ScheduleItem)myTimeSpecObject).Template)
                {
                    return;
                }

                var myTimeSpecObjectID = FetchObjectIDFromScheduleID
                                (((ScheduleItem)myTimeSpecObject).ObjectID);

                ZoneAccessDate(myTimeSpecObjectID, false);
                UnrestrictionZoneAccessDate(myTimeSpecObjectID, false);
            }
            catch (DataServiceException ex)
            {
                string log = "Exception: " + string.Format(
                    CultureInfo.InvariantCulture, "SchedulesObject." +
                    "ScheduleDeleted.  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
        }

        /// <summary>
        /// Finds the ScheduleTimeZonePair whose ScheduleID equals the given schedule ObjectID and
        /// returns the pair's own ObjectID. It returns 0 when no pair matches or an
        /// ArgumentException occurs, and callers pass that 0 on as a schedule ID.
        /// </summary>
        private static int FetchObjectIDFromScheduleID(int objectID)
        {
            try
            {
                object[] parameters = { objectID };

                var timeZoneObject = ClientServerConnection.Instance.
                    FindObject(typeof(ScheduleTimeZonePair),
                    "ScheduleID = ?", parameters) as ScheduleTimeZonePair;

                if (timeZoneObject != null)
                {
                    return timeZoneObject.ObjectID;
                }
                return 0;
            }
            catch (ArgumentException ex)
            {
                string log = "Exception: " + string.Format(
                    CultureInfo.InvariantCulture, "ClearanceLandingMatrixObject." +
                    "FindAllClearanceLandingMatrixObjects().  Exception Details: {0}",
                    ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return 0;
            }
        }

        /// <summary>
        /// Looks up a ScheduleTimeZonePair by its ObjectID and returns the first match. Null means
        /// no match or any exception; callers treat it as a missing schedule and skip that matrix.
        /// </summary>
        public static ScheduleTimeZonePair FindScheduleObject(int scheduleID)
        {
            try
            {
                object[] parameters = { scheduleID };

                var myDSOCollection = ClientServerConnection.Instance.FindCollection(
                    typeof(ScheduleTimeZonePair), "ObjectID = ?",
                    parameters) as DataServiceCollection;

                if (myDSOCollection != null && myDSOCollection.Count > 0)
                {
                    return myDSOCollection[0] as ScheduleTimeZonePair;
                }
                return null;
            }
            catch (Exception ex)
            {
                string log = "Exception: " + string.Format(
                    CultureInfo.InvariantCulture, "ClearanceLandingMatrixObject." +
                    "FindScheduleObject().  Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
                return null;
            }
        }

        //All the landing matrices per elevator should be sent
        public static void AggregateLandingMatricesForSchedules(
            int esObjectID, List<int> scheduleIds, List<int> clearanceIds,
            int Personnel_ID, bool scheduleStatus, bool sendEmptyLMs = false)
        {
            // Chooses the source of per-person zone rows by mode. Personnel_ID 0 runs the
            // elevator-wide procedure with comma-joined schedule and clearance IDs and
            // scheduleStatus (for example, [2,3] and [10,11] are sent as "2,3" and "10,11"). A
            // nonzero Personnel_ID without sendEmptyLMs runs the per-person procedure.
            // sendEmptyLMs with a nonzero Personnel_ID uses an empty list, so one call with no
            // authorized zones is sent.
            string cSCLM = "";
            IEnumerable<CoreDSO> landingMatrix = null;
            if (Personnel_ID == 0)
            {
                landingMatrix = CallZoneNumberBasedOnActiveSchedulesStoredProcedure(new JalvaroFetchZoneNumberBasedOnActiveSchedules((esObjectID), string.Join(",", scheduleIds).ToString(), (string.Join(",", clearanceIds)).ToString(), scheduleStatus));
            }
            else if (!sendEmptyLMs)
            {
                //get Landing Matrix objects for current elevator and particular personnel for particular elevator
                landingMatrix = CallZoneNumberBasedOnClearanceIndexStoredProcedure(new JalvaroFetchZoneNumberBasedOnActiveSchedulesnClearances(Personnel_ID, esObjectID));
            }
            else
            {
                //send empty array
                landingMatrix = new List<CoreDSO>();
            }

            // This is for Zone Access Commands
            object[] parameters = { esObjectID };

            // The elevator and its zone floor maps are fetched on every call, whichever branch
            // supplied the rows; a missing elevator sends nothing.
            var elevatorObject = ClientServerConnection.Instance.FindObject(typeof(JalvaroElevator), "ObjectID = ?", parameters) as JalvaroElevator;

            parameters = new object[] { esObjectID };

            var dsZoneMapCollection = ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMapObject), "ElevatorObjectID = ?", parameters) as DataServiceCollection;

            // The single | evaluates both sides, and with sendEmptyLMs set, an empty row set still
            // proceeds.
            if ((landingMatrix != null | sendEmptyLMs) && elevatorObject != null)
            {
                // Reuses the source when it already is an array; otherwise, the enumeration is
                // materialized once.
                var myLMArray = landingMatrix as CoreDSO[] ?? landingMatrix.ToArray();

                // Without sendEmptyLMs, no rows means nothing is sent.
                if (landingMatrix == null || (!myLMArray.Any() && !sendEmptyLMs))
                {
                    return;
                }

                // The loop condition stays true while sendEmptyLMs is set. Example: an empty array
                // with sendEmptyLMs true runs once, sending Personnel_ID with no authorized zones;
                // the flag cleared in that pass makes the next test, 1 < 0, fail, so exactly one
                // call goes out.
                for (int i = 0; i < myLMArray.Length | sendEmptyLMs; i++)
                {
                    List<string> activeScheduleList = new List<string>();

                    object commaSeparatedPersonnelID;

                    if (!sendEmptyLMs)
                    {
                        // Each stored-procedure row carries a PersonnelID and an ActiveList of
                        // zone numbers, and one DispatchZoneAccessData call is made per row.
                        commaSeparatedPersonnelID = myLMArray[i].Indexer["PersonnelID"];

                        if (myLMArray[i].Indexer["ActiveList"] != null)
                        {
                            cSCLM = myLMArray[i].Indexer["ActiveList"].ToString();

                            // Uses the same normalization as
                            // RemoveZoneAccessForPreviousClearancePersonnel, so the ActiveList
                            // "4,2,4" becomes ["2","4"]. An entry that is not an integer makes
                            // int.Parse throw, and this method has no try block to catch it.
                            activeScheduleList = (((string.Join(",", (cSCLM).Split(',').Select(x => int.Parse(x)).Distinct().OrderBy(x => x).ToList())).Split(',')).ToList());
                        }
                        else
                        {
                            // A lone "," never equals a zone number string, so a row without an
                            // ActiveList sends every zone as unauthorized.
                            activeScheduleList.Add(",");
                        }
                    }
                    else
                    {
                        // The empty pass uses the caller's Personnel_ID with an empty
                        // activeScheduleList.
                        commaSeparatedPersonnelID = Personnel_ID;

                        //turn off for the rest that flag is needed for back end calls
                        sendEmptyLMs = false;
                    }

                    var authorizedZoneNumbers = "";
                    var unauthorizedZoneNumbers = "";
                    var allZoneNumbers = "";

                    // Zone lists are built exactly as in
                    // RemoveZoneAccessForPreviousClearancePersonnel: XML walks the numeric range,
                    // SAE walks the zone floor maps, and other protocols send three empty strings.
                    if (elevatorObject.ProtocolVersion == ProtocolVersionEnum.XML)
                    {
                        for (int zN = elevatorObject.ZoneStartRange; zN <= elevatorObject.NumberOfZones; zN++)
                        {
                            if (activeScheduleList.Contains(zN.ToString(CultureInfo.InvariantCulture)))
                            {
                                authorizedZoneNumbers += zN.ToString(CultureInfo.InvariantCulture) + ",";
                            }
                            else
                            {
                                unauthorizedZoneNumbers += zN.ToString(CultureInfo.InvariantCulture) + ",";
                            }
                            allZoneNumbers += zN.ToString(CultureInfo.InvariantCulture) + ",";
                        }
                    }
                    else if (elevatorObject.ProtocolVersion == ProtocolVersionEnum.SAE && dsZoneMapCollection != null && dsZoneMapCollection.Count > 0)
                    {
                        foreach (var item in dsZoneMapCollection)
                        {
                            var zoneFloorMap = item as JalvaroZoneFloorMapObject;
                            if (zoneFloorMap != null)
                            {
                                if (activeScheduleList.Contains(zoneFloorMap.ZoneNumber.ToString(CultureInfo.InvariantCulture)))
                                {
                                    authorizedZoneNumbers += zoneFloorMap.ZoneNumber.ToString(CultureInfo.InvariantCulture) + ",";
                                }
                                else
                                {
                                    unauthorizedZoneNumbers += zoneFloorMap.ZoneNumber.ToString(CultureInfo.InvariantCulture) + ",";
                                }
                                allZoneNumbers += zoneFloorMap.ZoneNumber.ToString(CultureInfo.InvariantCulture) + ",";
                            }
                        }
                    }
                    // Trailing commas are trimmed, and the person is sent as the string form of
                    // whatever object the row holds for PersonnelID.
                    ElevatorDriver.ElevatorInterface.DispatchZoneAccessData(elevatorObject.ObjectID,
                                    commaSeparatedPersonnelID.ToString(), authorizedZoneNumbers = authorizedZoneNumbers.TrimEnd(','), unauthorizedZoneNumbers = unauthorizedZoneNumbers.TrimEnd(','), allZoneNumbers.TrimEnd(','));
                }
            }
        }

        #region Callback Functions
        /// <summary>
        /// The delegates are kept in static fields so that Initialize registers, and UnInitialize
        /// unregisters, the same instances for ScheduleChanged and ScheduleDeleted.
        /// </summary>
        private static EventHandler _customChangedCallback = ScheduleChanged;
        private static EventHandler _customDeletedCallback = ScheduleDeleted;
        #endregion
    }
}
