/*
 * Keeps clearance landing matrix records that are not templates in the shared server cache, and
 * finds them by object ID, by elevator object ID, or by a person's clearances. Initialize loads
 * the cache and UnInitialize drops it, and the finders read from that cache. The personnel lookup
 * reads the person's clearance IDs from ManageCache, fills that cache from PersonnelClearanceMap
 * when it has none, and then matches those IDs against the elevator's matrix rows. Every method
 * catches its own exceptions, and the finders return null on failure.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.IxteRex;
    using System.Linq;
    using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;

    public class ClearanceLandingMatrixObject
    {
        /// <summary>
        /// Loads the clearance landing matrix objects into the cache.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                CacheFilter esClearanceLandingMatrixCacheLoadFilter = new CacheFilter();
                esClearanceLandingMatrixCacheLoadFilter.TypeFullName = typeof(BelreRenESClearanceLandingMatrix).FullName;
                // Together with the false argument below, this loads only rows whose Template flag
                // is false.
                esClearanceLandingMatrixCacheLoadFilter.WhereClause = "Template=?";
                esClearanceLandingMatrixCacheLoadFilter.Arguments = new object[] { false };
                esClearanceLandingMatrixCacheLoadFilter.PageNumber = 1;
                // Page 1 with a page size of Int32.MaxValue fetches every matching row in a single
                // page.
                esClearanceLandingMatrixCacheLoadFilter.PageSize = Int32.MaxValue;
                esClearanceLandingMatrixCacheLoadFilter.KeepLive = true;
                BaseServerComponent.LoadCache(esClearanceLandingMatrixCacheLoadFilter);
            }
            catch (Exception ex)
            {
                string logMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.Initialize().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, logMessage);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(BelreRenESClearanceLandingMatrix));
            }
            catch (Exception ex)
            {
                string logMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.UnInitialize().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, logMessage);
            }
        }

        public static BelreRenESClearanceLandingMatrix FindClearanceLandingMatrixObject(int objectID)
        {
            CoreDSO[] objects = null;
            // The cache lookup takes parallel arrays of field names and values, here a single
            // ObjectID pair with the ID passed as a string.
            string[] name = new string[1]; string[] value = new string[1];
            try
            {
                name[0] = "ObjectID"; value[0] = objectID.ToString();

                objects = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESClearanceLandingMatrix), name, value);
                // Only the first match is returned, so if several rows share an ObjectID the
                // others are ignored.
                if (objects != null && objects.Length > 0)
                {
                    // The "as" cast yields null rather than throwing when the converted object is
                    // some other type.
                    return objects[0].ToDataServiceObject() as BelreRenESClearanceLandingMatrix;
                }

                return null;
            }
            catch (Exception ex)
            {
                string logMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.FindClearanceLandingMatrixObject().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, logMessage);
                return null;
            }
        }

        public static CoreDSO[] FindAllClearanceLandingMatrixObjects(int esObjectID)
        {
            string[] fields = new string[1]; object[] values = new object[1];

            try
            {
                // Unlike FindClearanceLandingMatrixObject, the value is passed as an int, and
                // every row for the elevator is returned.
                fields[0] = "ElevatorObjectID"; values[0] = esObjectID;
                return BaseServerComponent.GetObjectFromCache(typeof(BelreRenESClearanceLandingMatrix), fields, values);

            }
            catch (Exception ex)
            {
                string logMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(logMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, logMessage);
                return null;
            }
        }

        public static CoreDSO[] FindAllClearanceLandingMatrixForPersonnel(UInt32 personID, int esObjectID)
        {
            try
            {
                List<int> clearances = new List<int>();
                // The unsigned person ID is cast to int for the dictionary key. In an unchecked
                // context, IDs above Int32.MaxValue wrap to negative keys.
                if(ManageCache.PcpairMapping!= null && ManageCache.PcpairMapping.ContainsKey((int)personID))
                {
                    clearances = ManageCache.PcpairMapping[(int)personID];
                }

                // An empty result means this person is not cached yet, so the pairs are fetched
                // from PersonnelClearanceMap and cached for later calls.
                if (clearances.Any() == false)
                {
                    var pcPairs = PersonnelClearanceMap.FindAllClearanceForPersonnel(personID);

                    if(pcPairs == null || !pcPairs.Any())
                    {
                        return null;
                    }

                    foreach (var temp in pcPairs)
                    {
                        ManageCache.AddorUpdatePcPairCache(temp.PersonnelID, temp.ClearanceID);
                    }

                    // The mapping is read again after being filled, because the local list is
                    // still the empty one from before.
                    if (ManageCache.PcpairMapping != null && ManageCache.PcpairMapping.ContainsKey((int)personID))
                    {
                        clearances = ManageCache.PcpairMapping[(int)personID];
                    }
                }

                if(clearances == null || !clearances.Any())
                {
                    return null;
                }

                var clearanceLandingObjects = FindAllClearanceLandingMatrixObjects(esObjectID);

                if(clearanceLandingObjects == null || !clearanceLandingObjects.Any())
                {
                    return null;
                }

                // Returns each matrix row whose ClearanceIndex equals one of the person's
                // clearances, in the order of the clearance list. For example, clearances [3, 7]
                // against rows with ClearanceIndex 7, 7 and 9 give both index-7 rows. A clearance
                // listed twice would return its rows twice.
                return clearances.Join(clearanceLandingObjects, q => q, c => c["ClearanceIndex"], (q, c) => c).ToArray();
            }
            catch
            {
                return null;
            }
        }
    }
}
