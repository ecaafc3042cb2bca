/*
 * Keeps an in-memory cache of JalvaroElevatorZone entries for the server and looks single zones up
 * in it. Initialize loads the cache through BaseServerComponent, FindElavatorZoneObject reads it,
 * and UnInitialize drops it, so lookups only see entries after Initialize has run. Each method
 * catches only ArgumentException, writes the same message to both the error and trace logs, and
 * lets any other exception reach its caller.
 */
using System;
using System.Globalization;

using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public static class ElevatorZones
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Page 1 with a page size of int.MaxValue asks for every entry of the type in one
                // page rather than a slice of them.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(JalvaroElevatorZone).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true
                });
            }
            catch (ArgumentException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroElevatorZone.Initialize().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }


        public static void UnInitialize()
        {
            try
            {
                // Unloads by the same type that Initialize loaded, so both calls must name
                // JalvaroElevatorZone alike.
                BaseServerComponent.UnLoadCache(typeof(JalvaroElevatorZone));
            }
            catch (ArgumentException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroElevatorZone.UnInitialize().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// The zone index is matched as a string against the cached ZoneIndex field. It returns
        /// null when nothing matches, when the entry is not a JalvaroElevatorZone, or after a
        /// logged ArgumentException.
        /// </summary>
        public static JalvaroElevatorZone FindElavatorZoneObject(string ZoneIndex)
        {
            CoreDSO[] cdso = null;


            try
            {
                // The field-name array and the value array pair up by position, so each name must
                // sit at the same index as its value.
                cdso = BaseServerComponent.GetObjectFromCache(typeof(JalvaroElevatorZone), new[] { "ZoneIndex" }, new object[] { ZoneIndex });

                // A null or empty result means no match; when several entries share the index,
                // only the first is returned.
                if (cdso != null && cdso.Length > 0)
                {
                    return cdso[0].ToDataServiceObject() as JalvaroElevatorZone;
                }
                return null;
            }
            catch (ArgumentException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroElevatorZone.FindElavatorZoneObject().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }
    }
}
