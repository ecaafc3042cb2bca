/*
 * Holds in-memory personnel caches: the clearance ids paired with each personnel id, a
 * PersonnelObject per personnel id, and a DataServiceObject per person id. LoadAllCacheOnStart
 * fills the first two by reading two stored procedures page by page through
 * ClientServerConnection, and the AddorUpdate and Remove methods change single entries after that.
 * Clearance lists are changed in place while SlimLock's write lock is held, while the two
 * personnel dictionaries rely on ConcurrentDictionary alone. GetJournalDsoObjectFromCache takes a
 * cached DSO out of its dictionary, so each one added through AddPersonnelDsoCache is handed out
 * once before lookups fall back to the data service.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using System.Threading;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities
{
    /// <summary>
    /// Manage cache of personnel
    /// </summary>
    public class ManageCache
    {
        /// <summary>
        /// PC pair dictionary
        /// </summary>
        public static ConcurrentDictionary<int, List<int>> PcpairMapping = new ConcurrentDictionary<int, List<int>>();


        /// <summary>
        /// person dictionary 
        /// </summary> 
        public static ConcurrentDictionary<int, PersonnelObject> PersonnelCacheDictionary = new ConcurrentDictionary<int, PersonnelObject>();


        /// <summary>
        /// person dso dictionary 
        /// </summary>
        public static ConcurrentDictionary<int, DataServiceObject> PersonnelDsoCacheDictionary = new ConcurrentDictionary<int, DataServiceObject>();

        /// <summary>
        /// lock for all pc pair dictionary
        /// </summary>
        private static readonly ReaderWriterLockSlim SlimLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Load all initial Cache on Driver  start
        /// </summary>
        public static void LoadAllCacheOnStart()
        {
            try
            {
                // The journal entry is written first; if it throws, neither cache is loaded. Each
                // loader catches its own failures, so a failed PC pair load still lets the
                // personnel load run.
                JournalEvents.JornalVeldadexServerInitialize();
                LoadAllPcPairCacheOnStart();
                LoadAllPersonCacheOnStart();

            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "LoadAllCacheOnStart got exception as {0}.", e.Message));
            }

        }

        /// <summary>
        /// load all personnel pc pair on start
        /// </summary>
        public static void LoadAllPcPairCacheOnStart()
        {
            try
            {
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "PC Pair Cache loading started ");

                //// PersonnelPC Pair CAche Creation
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Called PC Pair SP to fetch Data from DB");


                // Rows are requested in windows of CachingBatchCount: with a batch of 500 the
                // calls get (0,500), then (500,1000), then (1000,1500), each window starting where
                // the last one ended.
                int batchValue = AppConfigReader.CachingBatchCount;
                int startVal = 0;
                int endValue = batchValue;

                bool shouldLoop = true;
                // The loop ends on a null result or OperationResult, a missing first result set,
                // an empty page, or an exception while reading a page; pairs already added from
                // earlier pages stay in the cache.
                while (shouldLoop == true)
                {
                    var result = CallPcPairSp(startVal, endValue);

                    if (result != null && result.OperationResult != null)
                    {
                        try
                        {
                            System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Received Data from SP for Start Val : " + startVal.ToString() + " End Value : " + endValue.ToString());

                            // Any OperationResult of another type casts to null and ends loading
                            // through the else branch below.
                            var pcPairDO = result.OperationResult as FetchVeldadexElevatorDataSp;
                            // Only the first result set is read; any further sets in the reply are
                            // ignored.
                            if ((pcPairDO != null) && (pcPairDO.DataReturnMultipleResults != null) && (pcPairDO.DataReturnMultipleResults[0] != null))
                            {
                                var coreDsos = pcPairDO.DataReturnMultipleResults[0];
                                if (coreDsos.Any())
                                {
                                    foreach (CoreDSO coreDso in coreDsos)
                                    {
                                        // Each row adds one clearance id to that person's list,
                                        // and repeated pairs are ignored there. A row whose
                                        // PersonnelID or ClearanceID is missing or not an int
                                        // throws here and stops loading through the catch below.
                                        AddorUpdatePcPairCache((int)coreDso["PersonnelID"], (int)coreDso["ClearanceID"]);
                                    }
                                    // The window moves forward only after a non-empty page, so the
                                    // next call asks for the rows just after this batch.
                                    startVal = endValue;
                                    endValue = endValue + batchValue;
                                }
                                else
                                {
                                    shouldLoop = false;
                                }

                            }
                            else
                            {
                                shouldLoop = false;
                                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "No Data from SP for Start Val : " + startVal.ToString() + " End Value : " + endValue.ToString());
                                // continue jumps to the loop test, which is now false, so the loop
                                // ends here.
                                continue;
                            }
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "LoadAllPcPairCacheOnStart got exception as {0}.", e.Message));
                            // Ends loading at the failing page instead of skipping to the next
                            // window.
                            shouldLoop = false;
                            continue;
                        }
                    }
                    else
                    {
                        shouldLoop = false;
                        System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "No Data from SP for Start Val : " + startVal.ToString() + " End Value : " + endValue.ToString());
                        continue;
                    }


                }
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "PC Pair Cache loading Finished on Driver Start");


            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "LoadAllPcPairCacheOnStart got exception as {0}.", e.Message));
            }
        }

        /// <summary>
        /// Calling Pc pair sp
        /// </summary>
        /// <param name="startVal"> start val for caching</param>
        /// <param name="endVal">end val for caching</param>
        /// <returns> result from pc pair sp</returns>
        private static ServerResult CallPcPairSp(int startVal, int endVal)
        {
            // The service is asked to run ExecuteStoredProcedure on a FetchVeldadexElevatorDataSp
            // request carrying the window bounds, and the caller reads the rows back from
            // OperationResult.
            System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Called PC Pair SP to fetch Data from DB Start Val : " + startVal.ToString() + " End Value : " + endVal.ToString());

            return ClientServerConnection.Instance.ServiceRequest(
                typeof(LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceEngine).FullName,
                "ExecuteStoredProcedure",
                new object[] { new FetchVeldadexElevatorDataSp(startVal, endVal) });
        }



        /// <summary>
        /// load all personnel cache on start of the driver
        /// </summary>
        public static void LoadAllPersonCacheOnStart()
        {
            try
            {
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Personnel Cache loading started ");

                //// Person Cache Creation
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Called Personal SP to fetch Data from DB");

                // Paging follows the same window scheme and the same stop conditions as
                // LoadAllPcPairCacheOnStart.
                int batchValue = AppConfigReader.CachingBatchCount;
                int startVal = 0;
                int endValue = batchValue;

                bool shouldLoop = true;
                while (shouldLoop == true)
                {
                    var result = CallPersonalSp(startVal, endValue);

                    if (result != null && result.OperationResult != null)
                    {
                        try
                        {
                            System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Received Data from Personnel SP for Start Val : " + startVal.ToString() + " End Value : " + endValue.ToString());

                            var personalDO = result.OperationResult as FetchVeldadexElevatorPersonDataSp;
                            if ((personalDO != null) && (personalDO.DataReturnMultipleResults != null) && (personalDO.DataReturnMultipleResults[0] != null))
                            {

                                var coreDsos = personalDO.DataReturnMultipleResults[0];
                                if (coreDsos.Any())
                                {
                                    foreach (CoreDSO coreDso in coreDsos)
                                    {
                                        // A null AlternateShunt counts as false; any other value
                                        // must be a bool, or the cast throws and loading stops at
                                        // this page.
                                        var alternateShunt = coreDso["AlternateShunt"];
                                        AddorUpdatePersonnelCache(new PersonnelObject((int)coreDso["ObjectID"], alternateShunt != null && (bool)alternateShunt));
                                    }
                                    // As with the PC pairs, the window advances only after a
                                    // non-empty page.
                                    startVal = endValue;
                                    endValue = endValue + batchValue;
                                }
                                else
                                {
                                    shouldLoop = false;
                                }

                            }
                            else
                            {
                                shouldLoop = false;
                                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "No Data from Personnel SP for Start Val : " + startVal.ToString() + " End Value : " + endValue.ToString());
                                continue;
                            }
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "LoadAllPersonCacheOnStart got exception as {0}.", e.Message));
                            shouldLoop = false;
                            continue;
                        }
                    }
                    else
                    {
                        shouldLoop = false;
                        System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "No Data from Personnel SP for Start Val : " + startVal.ToString() + " End Value : " + endValue.ToString());
                        continue;
                    }
                }

                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Personnel Cache loading Finished on Driver Start");

            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "LoadAllPersonCacheOnStart got exception as {0}.", e.Message));
            }



        }

        /// <summary>
        /// Calling Person Sp 
        /// </summary>
        /// <param name="startVal"> start val for caching </param>
        /// <param name="endVal">end val for caching</param>
        /// <returns> result from personnel sp</returns>
        private static ServerResult CallPersonalSp(int startVal, int endVal)
        {
            // Same request pattern as CallPcPairSp, but the stored procedure object is
            // FetchVeldadexElevatorPersonDataSp.
            System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Called Personnel SP to fetch Data from DB Start Val : " + startVal.ToString() + " End Value : " + endVal.ToString());
            //// execute the stored procedure request
            return ClientServerConnection.Instance.ServiceRequest(
                typeof(LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceEngine).FullName,
                "ExecuteStoredProcedure",
                new object[] { new FetchVeldadexElevatorPersonDataSp(startVal, endVal) });

        }

        /// <summary>
        /// Adds or update pc pair cache dictionary
        /// </summary>
        /// <param name="personnelid"> personnel id</param>
        /// <param name="clearanceId">clearnce id</param>
        public static void AddorUpdatePcPairCache(int personnelid, int clearanceId)
        {
            try
            {

                // The empty list is created under the write lock, and TryAdd keeps whichever list
                // got there first, so a concurrent add for the same id does not replace a list
                // that already holds ids.
                if (!PcpairMapping.ContainsKey(personnelid))
                {
                    try
                    {
                        SlimLock.EnterWriteLock();
                        var clearanceIds = new List<int>();
                        PcpairMapping.TryAdd(personnelid, clearanceIds);
                    }
                    finally
                    {
                        SlimLock.ExitWriteLock();
                    }
                }

                try
                {
                    // The list is changed in place while the write lock is held. The Contains test
                    // keeps each clearance id at most once: [10] plus 12 gives [10, 12], while
                    // [10] plus 10 stays [10].
                    List<int> clearanceIds = PcpairMapping[personnelid];
                    SlimLock.EnterWriteLock();
                    if (!clearanceIds.Contains(clearanceId))
                    {
                        clearanceIds.Add(clearanceId);
                    }
                    // Stores the same list reference back; the entry already points to this list,
                    // so the map's contents do not change here.
                    PcpairMapping.AddOrUpdate(personnelid, clearanceIds, (key, oldval) => clearanceIds);
                }
                finally
                {
                    SlimLock.ExitWriteLock();
                }


            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so a caller cannot tell whether the pair was
                // stored.
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: AddorUpdatePcPairCache().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// Removes pc pair cache dictionary
        /// </summary>
        /// <param name="personnelid"> personnelid</param>
        /// <param name="clearanceId">clearnce id</param>
        public static void RemovePcpairCache(int personnelid, int clearanceId)
        {
            try
            {
                // The whole removal runs under the write lock, and the finally block releases it
                // even on the early return below.
                SlimLock.EnterWriteLock();
                if (!PcpairMapping.ContainsKey(personnelid))
                {
                    // An unknown personnel id means there is nothing to remove.
                    return;
                }

                List<int> clearanceIds = PcpairMapping[personnelid];
                if (clearanceIds.Contains(clearanceId))
                {
                    // A list emptied by its last removal stays in the map under its personnel id;
                    // the key itself is never removed here.
                    clearanceIds.Remove(clearanceId);
                }
                PcpairMapping.AddOrUpdate(personnelid, clearanceIds, (key, oldval) => clearanceIds);
            }
            catch (Exception e)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: RemovePcpairCache().Exception Details: {0}", e.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
            }
            finally
            {
                SlimLock.ExitWriteLock();
            }



        }

        /// <summary>
        /// Adds or update personnel cache cache dictionary
        /// </summary>
        /// <param name="telmerioPersonnelObject">personnel</param>
        public static void AddorUpdatePersonnelCache(PersonnelObject telmerioPersonnelObject)
        {

            // Replaces any earlier object with the same ObjectID, so the last one written wins.
            PersonnelCacheDictionary.AddOrUpdate(telmerioPersonnelObject.ObjectID, telmerioPersonnelObject,
                                (key, val) => telmerioPersonnelObject);

        }
        /// <summary>
        /// Adds  personnel dso cache dictionary
        /// </summary>
        /// <param name="objectId"> great person id </param>
        /// <param name="telmerioPersonnelObject">journal dso of person</param>
        public static void AddPersonnelDsoCache(int objectId, DataServiceObject telmerioPersonnelObject)
        {

            // The first DSO stored for an id is kept; later ones for that id are ignored until it
            // is removed here or taken by GetJournalDsoObjectFromCache.
            if (!PersonnelDsoCacheDictionary.ContainsKey(objectId))
            {
                PersonnelDsoCacheDictionary.TryAdd(objectId, telmerioPersonnelObject);
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Card Swipe Dso for persone Id added: " + objectId.ToString());
            }

        }



        /// <summary>
        /// Removing personnel dso from cache dictionary
        /// </summary>
        /// <param name="personnelid">personnel id</param>
        public static void RemovePersonnelCache(int personnelid)
        {
            // Repeats until the key is gone, so a value added again by another thread between the
            // check and the removal is removed too.
            while (PersonnelCacheDictionary.ContainsKey(personnelid))
            {
                PersonnelObject telmerioPersonnelObject;
                PersonnelCacheDictionary.TryRemove(personnelid, out telmerioPersonnelObject);

            }

            //// also remove from dso cache
            while (PersonnelDsoCacheDictionary.ContainsKey(personnelid))
            {
                DataServiceObject telmerioPersonnelDso;
                PersonnelDsoCacheDictionary.TryRemove(personnelid, out telmerioPersonnelDso);

            }

        }

        /// <summary>
        /// Gets person object from great enterprise cache of person
        /// </summary>
        /// <param name="id">Great person object id</param>
        /// <returns> get cached tkPersonnel </returns>
        public static PersonnelObject GetTkPersonnelObject4MCache(int id)
        {
            PersonnelObject pobj = null;
            // Returns null when the id is not cached; unlike the DSO lookup, nothing is fetched
            // from the data service here.
            if (PersonnelCacheDictionary.ContainsKey(id))
            {
                PersonnelCacheDictionary.TryGetValue(id, out pobj);
            }

            return pobj;

        }

        /// <summary>
        ///  Get dso journal object cache from dicitonary dictionary if not found the call from DB 
        /// </summary>
        /// <param name="id">person id to be returned</param>
        /// <returns> person telmerio dso journal object</returns>
        public static DataServiceObject GetJournalDsoObjectFromCache(int id)
        {
            DataServiceObject personnelDso = null;
            if (PersonnelDsoCacheDictionary.ContainsKey(id))
            {
                // TryRemove rather than TryGetValue: the cached DSO is handed out once and
                // dropped, so the next call for this id goes to the data service unless a new one
                // has been added.
                PersonnelDsoCacheDictionary.TryRemove(id, out personnelDso);
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "journal Dso found for person id : " + id.ToString());
            }
            else // not find call DB and build dso. 
            {
                System.Diagnostics.Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "journal Dso not found, call DB to fetch dso for person id : " + id.ToString());
                // Falls back to FindObject for a Personnel with this id; the result is returned to
                // the caller but not put into the cache.
                var result = (LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(Personnel), id, false));


                // A null result, or one that is not a DataServiceObject, leaves personnelDso null,
                // so the caller gets null.
                if (result != null)
                    personnelDso = result as DataServiceObject;
            }
            return personnelDso;

        }

    }
}
