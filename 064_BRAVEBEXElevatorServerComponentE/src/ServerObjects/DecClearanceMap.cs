// The kiosk (DEC) clearance maps ElleTia checks a PIN against, used by ElleTia.Initialize/Shutdown and
// ProcessPinCodeOperation. It keeps the TKDecClearanceMapObject rows (085) cached, as the other
// ServerObjects caches do, and finds a kiosk's rows.
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
    using LanneDex.CrossFire.Common.DataServiceLayer;

    public class DecClearanceMap
    {
        /// <summary>Loads every kiosk clearance map into the cache and keeps it live.</summary>
        public static void Initialize()
        {
            try
            {
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(TKDecClearanceMapObject).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true
                });
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.Initialize()  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(TKDecClearanceMapObject));
            }
            catch (Exception ex)
            {
                string message = String.Format(CultureInfo.InvariantCulture, "Exception:  DecClearanceMap.UnInitialize()  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, message);
            }
        }

        /// <summary>The cached clearance maps of the kiosk (its object id), or null when it has none.</summary>
        public static CoreDSO[] FindDecClearanceCollection4MCache(int kioskObjectId)
        {
            CoreDSO[] maps = ElevatorSystem.FindAnyObjectFromCache(typeof(TKDecClearanceMapObject), new[] { "KioskObjectID" }, new object[] { kioskObjectId });
            return maps != null && maps.Length > 0 ? maps : null;
        }
    }
}
