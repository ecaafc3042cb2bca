/*
 * Loads every OTISESDOPClearanceLandingMatrixMap object into the base server component's cache on
 * Initialize, releases that cache by type on UnInitialize, and looks up the objects whose
 * ClearanceLandingMatrixObjectID matches a given id. All three methods catch every exception and
 * write it to the driver's error log at Error level instead of throwing, so a failed load shows up
 * only as lookups that return null.
 */
namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    using System;
    using System.Diagnostics;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
    using BRAVEBEX.Enterprise.Elevator.Common;

    /// <summary>
    /// Defines the call back for Operation Mode Clearance Landing Matrix Map operations.
    /// </summary>
    public class DopClearanceLandingMatrixMap
    {
        /// <summary>
        /// Maps the OTISESDOPClearacneLandingMatrixMap objects to .NET events. 
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Page 1 with a page size of int.MaxValue asks for the whole type in a single
                // page; unlike the schedule map cache, no created, changed or deleted callbacks
                // are passed here.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISESDOPClearanceLandingMatrixMap).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true
                });
            }
            catch (Exception exception)
            {
                string errMsg = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "Exception: DopClearanceLandingMatrixMap.Initialize().Exception Details: {0}",
                    exception.Message);
                // The exception is swallowed after logging, so driver start-up carries on even
                // when the load fails.
                ElevatorDriver.ErrorHandler.WriteLogEntry(errMsg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Unmaps the .NET events for OTISESDOPClearacneLandingMatrixMap objects. 
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // Released by type alone, matching the type whose full name Initialize passed in
                // its filter.
                BaseServerComponent.UnLoadCache(typeof(OTISESDOPClearanceLandingMatrixMap));
            }
            catch (Exception exception)
            {
                string errMsg = string.Format(
                   System.Globalization.CultureInfo.InvariantCulture,
                   "Exception: DopClearanceLandingMatrixMap.UnInitialize().Exception Details: {0}",
                   exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errMsg, EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Find the OTISESDOPClearacneLandingMatrixMap object associated with given clearance landing matrix.
        /// </summary>
        /// <param name="dopClmObjectId">The clearance landing matrix id.</param>
        /// <returns>Return OTISESDOPClearacneLandingMatrixMap object.</returns>
        public static CoreDSO[] FindLandingMatrixDopObject(int dopClmObjectId)
        {
            Helper helper = new Helper();
            try
            {
                // Property names and values are paired by index: here the single name
                // ClearanceLandingMatrixObjectID is matched against dopClmObjectId.
                CoreDSO[] elevators = helper.FindAnyObjectFromCache
                    (typeof(OTISESDOPClearanceLandingMatrixMap), new[] { "ClearanceLandingMatrixObjectID" }, new object[] { dopClmObjectId });

                if (elevators != null && elevators.Length > 0)
                {
                    return elevators;
                }

                // A null result and an empty array both come back as null, so callers need only
                // one null check.
                return null;
            }
            catch (Exception exception)
            {
                string errMsg = string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "Exception: DopClearanceLandingMatrixMap.FindLandingMatrixDopObject().  Exception Details: {0}",
                        exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errMsg, EventLogEntryType.Error);

                // Errors also return null, so a caller cannot tell a failed lookup from no match
                // except through the log.
                return null;
            }
        }
    }
}
