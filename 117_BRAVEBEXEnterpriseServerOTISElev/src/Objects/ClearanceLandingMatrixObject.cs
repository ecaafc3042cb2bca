/*
 * Keeps a server-side cache of non-template DOP clearance landing matrix rows and answers lookups
 * against it, chiefly which matrix rows a person may use at an elevator. Initialize must run
 * before the cache-backed finders have rows to search, and UnInitialize releases that cache. The
 * personnel lookup chains three sources. First, the shared ManageCache person-to-clearance map
 * supplies the person's clearances, filled from the server on a miss. Next, a stored procedure
 * filters those clearances for a kiosk. Last, the cached matrix rows for the elevator are matched
 * against what remains. Every method catches, logs and swallows exceptions, so the finders return
 * null instead of throwing.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using System.Diagnostics;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
    using BRAVEBEX.Enterprise.Elevator.Common;
    using LanneDex.NextGen.Common.SecurityObjects;
    using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.StoredProcedureCalls;
    using BRAVEBEX.Enterprise.Common.OTISObjects.StoredProcedures;

    /// <summary>
    /// Class to deal with the clearance landing matrix objects
    /// </summary>
    public class ClearanceLandingMatrixObject
    {
        /// <summary>
        /// Initialize all the required objects here
        /// </summary>
        public void Initialize()
        {
            try
            {
                // Loads every row whose Template flag is false in a single page, since PageNumber
                // 1 with PageSize int.MaxValue covers the whole set; template rows are never
                // cached, so the cache-backed finders below cannot return them.
                CacheFilter cacheFilter = new CacheFilter();

                cacheFilter.TypeFullName = typeof(OTISESDOPClearanceLandingMatrix).FullName; ;
                cacheFilter.WhereClause = "Template=?";
                cacheFilter.Arguments = new object[] { false };
                cacheFilter.PageNumber = 1;
                cacheFilter.PageSize = int.MaxValue;
                cacheFilter.KeepLive = true;

                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                // The failure is written to the event log and trace but not rethrown, so startup
                // continues even if the cache did not load.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  ClearanceLandingMatrixObject.Initialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// UnInitialize Clearance Landing MatrixObject Object
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                // Releases the cache that Initialize loaded for this type.
                BaseServerComponent.UnLoadCache(typeof(OTISESDOPClearanceLandingMatrix));
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  ClearanceLandingMatrixObject.UnInitialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Method to find all clearance landing matrix objects based on escalator id
        /// </summary>
        /// <param name="esObjectId"> object id to find elevator</param>
        /// <returns>list of all clearance landing matrix </returns>
        public CoreDSO[] FindAllClearanceLandingMatrixObjects(int esObjectId)
        {
            Helper commonHelperObject = new Helper();
            try
            {
                // Matches cached rows on ElevatorObjectID only, so rows for every clearance index
                // on that elevator come back together.
                var result = commonHelperObject.FindAnyObjectFromCache(typeof(OTISESDOPClearanceLandingMatrix), new[] { CLMStrings.ElevatorObjectID }, new object[] { esObjectId });
                // An empty match is turned into null, the same value returned after an exception,
                // so callers need to check only for null.
                if (result != null && result.Length > 0)
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }

            return null;
        }

        /// <summary>
        /// finds all the clearance landing matrix based on Clearance index and ES object id.
        /// </summary>
        /// <param name="esObjectId">ES Object Id</param>
        /// <param name="clearanceIndex">Clearance index.</param>
        public static CoreDSO[] FindAllClearanceLandingMatrixObjectsBasedOnClearanceIndex(int esObjectId, int clearanceIndex)
        {
            Helper commonHelperObject = new Helper();
            try
            {
                // Both ElevatorObjectID and ClearanceIndex must match; for example elevator 12
                // with clearance 3 returns only the cached rows stored with exactly those two
                // values.
                var result = commonHelperObject.FindAnyObjectFromCache(typeof(OTISESDOPClearanceLandingMatrix), new[] { CLMStrings.ElevatorObjectID, CLMStrings.ClearanceIndex }, new object[] { esObjectId, clearanceIndex });
                if (result != null && result.Length > 0)
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }

            return null;
        }


        /// <summary>
        /// finds all the clearance landing matrix based on Clearance index and ES object id.
        /// </summary>
        /// <param name="esObjectId">ES Object Id</param>
        /// <param name="clearanceIndex">Clearance index.</param>
        public static object FindAllClearanceLandingMatrixObjectsBasedOnClearanceIndex2(int esObjectId, int clearanceIndex)
        {
            Helper commonHelperObject = new Helper();
            try
            {

                // Queries the server directly instead of the cache, and the where clause has no
                // Template filter, so template rows can come back too; the result is returned
                // untyped as whatever FindCollection yields, and null after an exception.
                return ClientServerConnection.Instance.FindCollection(typeof(OTISESDOPClearanceLandingMatrix), "ElevatorObjectID=? and ClearanceIndex=?", new object[] { esObjectId, clearanceIndex });
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }

            return null;
        }

        /// <summary>
        /// Find clearance ladning matrix assigned to personel..
        /// </summary>
        /// <param name="personID">Personnel Id.</param>
        /// <param name="esObjectID">object idientifier of escalator.</param>
        /// <param name="clearanceLandingMatrix">Clearanct lanidng matrix type.</param>
        public CoreDSO[] FindAllClearanceLandingMatrixForPersonnel(uint personID, int esObjectID, Type clearanceLandingMatrix, int kioskObjectId)
        {
            try
            {
                Helper commonHelperObject = new Helper();

                // Clearance ids for the person, keyed in the shared ManageCache map by the person
                // id cast to int.
                List<int> lstClearanceObjectsIndexes = new List<int>();
                if (ManageCache.PcpairMapping != null && ManageCache.PcpairMapping.ContainsKey((int)personID))
                {
                    lstClearanceObjectsIndexes = ManageCache.PcpairMapping[(int)personID];
                }

                // On a cache miss or an empty cached list, the pairs are fetched from the server
                // and each is written into ManageCache, so later calls for this person skip the
                // server round trip; the map is then read again.
                if (!lstClearanceObjectsIndexes.Any())
                {
                    var pcPairArray = FindAllClearanceForPersonnel(personID);
                    if (pcPairArray == null || !pcPairArray.Any())
                    {
                        // A person with no clearance pairs can have no matrices, so null is
                        // returned before any stored procedure call.
                        return null;
                    }

                    foreach (PersonnelClearancePair pcPairObject in pcPairArray)
                    {
                        ManageCache.AddorUpdatePcPairCache(pcPairObject.PersonnelID, pcPairObject.ClearanceID);
                    }

                    if (ManageCache.PcpairMapping != null && ManageCache.PcpairMapping.ContainsKey((int)personID))
                    {
                        lstClearanceObjectsIndexes = ManageCache.PcpairMapping[(int)personID];
                    }
                }

                #region Check for active schedule
                // If this stays empty, the join below yields an empty array rather than null.
                List<int> lstClearanceWithActiveSchedule = new List<int>();
                if (lstClearanceObjectsIndexes != null && lstClearanceObjectsIndexes.Count > 0)
                {
                    // The clearance ids go to the stored procedure as one comma-separated string
                    // together with the kiosk id, e.g. ids 4 and 7 become "4,7"; the ClearanceID
                    // values of the rows it returns become the active list.
                    var clearancesForActiveSchedule = OtisStoredProcedureCalls.GetClearancesForActiveSchedules(new OTISFetchClearancesBasedOnActiveSchedules(string.Join(",", lstClearanceObjectsIndexes).ToString(), kioskObjectId));
                    if (clearancesForActiveSchedule != null && clearancesForActiveSchedule.Count() > 0)
                    {
                        // Reuses the result directly when it is already a CoreDSO array, otherwise
                        // materialises it once.
                        var result = clearancesForActiveSchedule as CoreDSO[] ?? clearancesForActiveSchedule.ToArray();

                        if (result != null)
                            lstClearanceWithActiveSchedule = result.Select(data => (int)data[CLMStrings.ClearanceID]).ToList();
                    }
                }
                #endregion

                // With no matrix type given, nothing is searched and the method falls through to
                // return null.
                if (clearanceLandingMatrix != null)
                {
                    // All matrices for the elevator, whatever their clearance, read from the cache
                    // of the type passed in.
                    var allLandingMatrix = commonHelperObject.FindAnyObjectFromCache(clearanceLandingMatrix, new[] { CLMStrings.ElevatorObjectID }, new object[] { esObjectID });
                    if (allLandingMatrix == null || !allLandingMatrix.Any())
                    {
                        return null;
                    }

                    lock (lstClearanceWithActiveSchedule)
                    {
                        // Keeps matrix rows whose ClearanceIndex equals an active clearance id:
                        // with active ids [7] and rows indexed 4, 7 and 9, only the row indexed 7
                        // is returned; a row appears once per matching id.
                        return lstClearanceWithActiveSchedule
                            .Join(allLandingMatrix, q => q, c => c[CLMStrings.ClearanceIndex],
                                (q, c) => c).ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixForPersonnel Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }

            return null;
        }

        /// <summary>
        /// method to find all the clearances for given personnel
        /// </summary>
        /// <param name="personnelId"> personnel id to find clearances</param>
        /// <returns>list of clearances for personnel</returns>
        public PersonnelClearancePair[] FindAllClearanceForPersonnel(uint personnelId)
        {
            try
            {
                string[] memberString = new string[3] { CoreDSOStrings.ObjectID, PersonnelStrings.PersonnelID, PersonnelStrings.ClearanceID };
                object[] paramArray = new object[1] { personnelId };
                // ObjectID, PersonnelID and ClearanceID are the only members requested for each
                // pair.
                var pcPairArray = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(PersonnelClearancePair), "PersonnelID = ?", paramArray, memberString) as DataServiceCollection;

                // No pairs, a result that is not a DataServiceCollection, or an exception all give
                // null.
                if (pcPairArray != null && pcPairArray.Count > 0)
                    return pcPairArray.Cast<PersonnelClearancePair>().ToArray();
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  ClearanceLandingMatrixObject.FindAllClearanceForPersonnel Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }

            return null;
        }
    }
}
