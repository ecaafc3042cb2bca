/*
 * Keeps VeldadexESDOPClearanceLandingMatrixMap records in the BaseServerComponent cache and looks
 * them up there by DOPClearanceLandingMatrixObjectID. Initialize asks for the whole type to be
 * loaded, UnInitialize drops it, and FindLandingMatrixDopObject queries the cached rows. Each
 * method logs its own exceptions to the component error handler instead of rethrowing, so callers
 * never see a failure from this class.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    public class DopClearanceLandingMatrixMap
    {
        /// <summary>
        /// Initialize 
        /// </summary>
        public static void Initialize()
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrixMap.Initialize()"));
                // A single page of Int32.MaxValue rows asks for every record of the type in one
                // load rather than a slice of them.
                CacheFilter cacheFilter = new CacheFilter
                {
                    TypeFullName = typeof(VeldadexESDOPClearanceLandingMatrixMap).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true
                };

                BaseServerComponent.LoadCache(cacheFilter);

            }
            catch (Exception ex)
            {
                // The failure is only logged; the cache may then be missing or partly loaded, and
                // lookups will find nothing for it.
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrixMap.Initialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Uninitializing
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrixMap.UnInitialize()"));
                // Drops the cached records of this type; lookups made afterward work only on what
                // the cache then holds.
                BaseServerComponent.UnLoadCache(typeof(VeldadexESDOPClearanceLandingMatrixMap));
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrixMap.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// To find LandingMatrix DopObject
        /// </summary>
        public static CoreDSO[] FindLandingMatrixDopObject(int dopObjectId)
        {
            CoreDSO[] results = null;

            // Names and values are matched by position, so the single id value filters on the
            // DOPClearanceLandingMatrixObjectID column.
            string[] argNames = new string[] { "DOPClearanceLandingMatrixObjectID" };
            object[] argValues = new object[] { dopObjectId };
            try
            {
                results = BaseServerComponent.GetObjectFromCache(typeof(VeldadexESDOPClearanceLandingMatrixMap), argNames, argValues);
                // An empty array is turned into null, so callers get null both for no match and
                // for an error and need only one check.
                if (results != null && results.Length > 0)
                {
                    return results;
                }

                return null;
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrixMap.FindLandingMatrixDopObject().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, System.Diagnostics.EventLogEntryType.Error);
                // Returns null after logging, the same value a lookup with no match gives.
                return null;
            }
        }
    }
}
