/*
 * Loads every OtisDecClearanceMap record into the shared server cache, unloads that cache, and
 * finds the cached records for the kiosk that has a given IP address. The lookup reads only from
 * the cache, so it finds records only after Initialize has loaded them. Initialize and
 * UnInitialize log any failure and swallow it.
 */
using System;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectAttributes = LanneDex.CrossFire.Common.Objects;
using BaseCommon = BRAVEBEX.Enterprise.Common.BaseServerComponent;
using COREDSO = LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
using DSO = LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject;
using ClientServerConnection = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection;
using System.Diagnostics;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    public class DecClearanceMap
    {
        public void Initialize()
        {
            try
            {
                // PageNumber 1 with PageSize Int32.MaxValue asks for every record in a single
                // page.
                BaseCommon.BaseServerComponent.LoadCache(new BaseCommon.CacheFilter
                {
                    TypeFullName = typeof(BRAVEBEX.Enterprise.OTISDataServiceObjects.OtisDecClearanceMap).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true
                });
            }
            catch (Exception ex)
            {
                // The failure goes to the event log and the trace but is not rethrown, so startup
                // continues without this cache.
                var strMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.Initialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(strMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, strMessage);
            }
        }

        public void UnInitialize()
        {
            try
            {
                BaseCommon.BaseServerComponent.UnLoadCache(typeof(BRAVEBEX.Enterprise.OTISDataServiceObjects.OtisDecClearanceMap));
            }
            catch (Exception ex)
            {
                var strMessage = String.Format(CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.UnInitialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(strMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, strMessage);
            }
        }

        /// <summary>
        /// Returns null, never an empty array, when no kiosk has the IP address, when the kiosk has
        /// no clearance rows, or when the lookup throws, so callers must check for null.
        /// </summary>
        public static COREDSO[] FindDecClearanceCollection4MCache(string ipaddress)
        {
            // This call sits outside the try block, so an exception from the kiosk lookup reaches
            // the caller.
            BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDOP dop = KioskObject.FindKioskObjectByIPAddress(ipaddress);
            BRAVEBEX.Enterprise.Elevator.Common.Helper eclh = new Enterprise.Elevator.Common.Helper();

            try
            {
                if (dop != null)
                {
                    // Filters on KioskObjectID equal to the kiosk's ObjectID. A kiosk with
                    // ObjectID 7 matches only rows whose KioskObjectID is 7.
                    COREDSO[] arrDecClearanceObjects = (COREDSO[])eclh.FindAnyObjectFromCache(typeof(BRAVEBEX.Enterprise.OTISDataServiceObjects.OtisDecClearanceMap), new string[] { "KioskObjectID", }, new object[] { dop.ObjectID });
                    if (arrDecClearanceObjects != null && arrDecClearanceObjects.Length > 0)
                        return arrDecClearanceObjects;
                }
                return null;
            }
            catch (Exception oex)
            {
                // Lookup failures are only traced, not written to the event log.
                var strMsg = String.Format(CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.FindDecClearanceCollection4MCache()  Exception Details: {0}", oex.Message);
                Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, strMsg);
            }
            return null;
        }
    }
}
