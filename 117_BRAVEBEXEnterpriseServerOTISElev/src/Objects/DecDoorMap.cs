/*
 * Keeps the OTIS DEC door-map objects in the shared server cache and answers lookups over them by
 * kiosk, by kiosk and door together, and by door. Initialize loads every OtisDecDoorMapObject with
 * KeepLive set, and UnInitialize removes that cache. The three finders search only this cache
 * through Helper.FindAnyObjectFromCache, so they depend on Initialize having loaded it. Cache load
 * and unload failures go to both the driver's error log and the trace, while lookup failures are
 * only traced and turn into null or false results.
 */
#region Using

using System;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.OTISObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Server.CardSwipeActivity;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;

#endregion Using

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// OTIS DEC door map handling.
    /// </summary>
    public class DecDoorMap
    {
        /// <summary>
        /// This method is used to Initialized DecDoorMap.
        /// </summary>
        public void Initialize()
        {
            // One page of int.MaxValue items loads every door map at once, and KeepLive keeps the
            // cache current; no change callbacks are attached here.
            try
            {
                // Get OtisDecDoorMap from cache.
                var cacheFilter = new CacheFilter
                {
                    TypeFullName = typeof(OtisDecDoorMapObject).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true
                };
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  OtisDecDoorMapObject.Initialize()  Exception Details: {0}",
                    ex.Message);
                // Load failures also go to the driver's event log as errors, not just to the trace
                // as in the finders.
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }
        /// <summary>
        /// This method is used to UnInitialized DecDoorMap.
        /// </summary>
        public void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(OtisDecDoorMapObject));
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  OtisDecDoorMapObject.UnInitialize()  Exception Details: {0}",
                    ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
        }

        /// <summary>
        /// This method is used to Find the OTIS DEC door maps of a kiosk
        /// </summary>
        /// <param name="KioskObjectID">KioskObjectID objectid</param>
        /// <returns>list of CoreDSO which contain the door maps.</returns>
        public CoreDSO[] FindDecDoorMapForKiosk(string KioskObjectID)
        {
            Helper dequeueObject = new Helper();
           
            try
            {
                // A null kiosk id skips the search and returns null; a search with no match also
                // returns null, so callers never get an empty array.
                if (KioskObjectID != null)
                {

                    // Matches every door map whose KioskObjectID equals the string passed in, so
                    // one kiosk can return several maps.
                    var coreArray = dequeueObject.FindAnyObjectFromCache(
                        typeof(OtisDecDoorMapObject), new string[] { "KioskObjectID" }, 
                        new object[] { KioskObjectID });
                    if (coreArray != null && coreArray.Length > 0)
                    {
                        return coreArray;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.FindDecClearanceCollection4MCache()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
             // Reached only after an exception, so a failed search also yields null.
             return null;
        }


        /// <summary>
        /// Tells whether a door map exists for this kiosk and door pair, matching both fields
        /// together. A null kiosk id gives false without searching, while a null DoorObjectID is
        /// still passed to the search.
        /// </summary>
        public bool CheckifDoorExisits(string KioskObjectID, string DoorObjectID)
        {
            Helper dequeueObject = new Helper();
           
            try
            {
                if (KioskObjectID != null)
                {

                    var coreArray = dequeueObject.FindAnyObjectFromCache(
                        typeof(OtisDecDoorMapObject), new string[] { "KioskObjectID", "DoorObjectID" }, 
                        new object[] { KioskObjectID , DoorObjectID});
                    if (coreArray != null && coreArray.Length > 0)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.FindDecClearanceCollection4MCache()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
             // An exception is traced and reported as false, the same answer as no match.
             return false;
        }

        /// <summary>
        /// This method is used to Find OTIS DEC DOOR MAP object
        /// </summary>
        /// <param name="DoorObjectID" > DoorId objectid</param>
        /// <returns>the OtisDecDoorMapObject of the door.</returns>
        public OtisDecDoorMapObject FindOTISDECDoorMap(int DoorObjectID)
        {
            Helper dequeueObject = new Helper();
            try
            {
                // Zero and negative door ids are taken as no door and return null without
                // searching.
                if (DoorObjectID>0)
                {
                    var coreArray = dequeueObject.FindAnyObjectFromCache(typeof(OtisDecDoorMapObject), new string[] { "DoorObjectID" }, new object[] { DoorObjectID });
                    if (coreArray != null && coreArray.Length > 0)
                    {
                        // When several maps share the door id, only the first match is returned; a
                        // match that is not an OtisDecDoorMapObject becomes null through the as
                        // cast.
                        return (coreArray[0].ToDataServiceObject() as OtisDecDoorMapObject);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.FindDecClearanceCollection4MCache()  Exception Details: {0}",
                    ex.Message);
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
            return null;
        }
    }
}
