/*
 * Answers zone-to-floor access questions from two sources. Three methods read an in-memory cache
 * of JalvaroZoneFloorMapObject entries that Initialize loads and UnInitialize drops, matching on
 * elevator, floor and rise or on elevator and time pattern. Two others bypass the cache and query
 * the server through ClientServerConnection.Instance.FindCollection: one for the GroupMember rows
 * of a personnel ID, one for the map entry of an elevator and group. Cache methods log and swallow
 * ArgumentException, query methods DataServiceException, and every lookup returns null on no match
 * or after a caught error.
 */
using System;
using System.Globalization;
using System.Linq;

using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    /// <summary>
    /// Static lookups for zone-to-floor access mappings. Initialize fills the in-memory cache that
    /// FindJalvaroZoneFloorMapObject reads, so it has to run before that method is used.
    /// </summary>
    public static class ZoneFloorMap
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Page 1 with page size int.MaxValue requests every map entry at once; since only
                // ArgumentException is caught, any other failure during the load reaches the
                // caller of Initialize.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(JalvaroZoneFloorMapObject).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true
                });
            }
            catch (ArgumentException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ZoneFloorMap.Initialize().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Unloads the cache.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(JalvaroZoneFloorMapObject));
            }
            catch (ArgumentException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ZoneFloorMap.UnInitialize().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Finds the jalvaro zone floor map object.
        /// </summary>
        /// <param name="elevatorObjectID">The elevator object identifier.</param>
        /// <param name="floorNumber">The floor number.</param>
        /// <param name="rise">The rise.</param>
        /// <returns></returns>
        public static JalvaroZoneFloorMapObject FindJalvaroZoneFloorMapObject(int elevatorObjectID, int floorNumber, int rise)
        {
            CoreDSO[] cdsos = null;

            try
            {
                // Names and values pair by position: FindJalvaroZoneFloorMapObject(3, 12, 1) looks
                // for ElevatorObjectID 3, FloorNumber 12 and Rise 1.
                cdsos = BaseServerComponent.GetObjectFromCache(typeof(JalvaroZoneFloorMapObject), new[] { "ElevatorObjectID", "FloorNumber", "Rise" }, new object[] { elevatorObjectID, floorNumber, rise });

                if (cdsos != null && cdsos.Length > 0)
                {
                    // With several matches only the first is used, and as gives null if that entry
                    // converts to another type.
                    return cdsos[0].ToDataServiceObject() as JalvaroZoneFloorMapObject;
                }
                return null;
            }
            catch (ArgumentException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroZoneFloorMapObject.FindJalvaroZoneFloorMapObject().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }

        /// <summary>
        /// Finds the group memberships of the personnel.
        /// </summary>
        /// <param name="personnelID">The personnel ID.</param>
        /// <returns></returns>
        public static GroupMember[] FindPersonnelGroupIDs(object personnelID)
        {
            try
            {
                // The single value fills the one ? placeholder in the filter below.
                object[] parameters = { personnelID };

                // This queries the server directly rather than the cache, so it does not depend on
                // Initialize; if the result is not a DataServiceCollection, as gives null and the
                // method falls through to its null return.
                var gMember = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "TargetObjectID = ?", parameters) as DataServiceCollection;

                // An empty collection yields null, not an empty array, so callers have to test for
                // null.
                if (gMember != null && gMember.Count > 0)
                {
                    return gMember.Cast<GroupMember>().ToArray();
                }
            }
            catch (DataServiceException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroZoneFloorMapObject.FindPersonnelGroupIDs().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }

            // Reached both on no match and after a logged DataServiceException, so null does not
            // tell the two cases apart.
            return null;
        }

        /// <summary>
        /// Finds the jalvaro zone floor map object by personnel group.
        /// </summary>
        /// <param name="elevatorObjectID">The elevator object identifier.</param>
        /// <param name="personnelID">The personnel group identifier.</param>
        /// <returns></returns>
        public static JalvaroZoneFloorMapObject FindJalvaroZoneFloorMapObjectByGroupID(object elevatorObjectID, object personnelID)
        {
            try
            {
                object[] parameters = { elevatorObjectID, personnelID };

                // The two values bind to the ? placeholders in order: elevatorObjectID to
                // ElevatorObjectID and the argument named personnelID to PersonnelGroupID.
                var szfmCollection = ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMapObject), "ElevatorObjectID = ? and PersonnelGroupID = ?", parameters) as DataServiceCollection;

                if (szfmCollection != null && szfmCollection.Count > 0)
                {
                    // Cast converts every element before the first one is taken; only that first
                    // match is returned.
                    return szfmCollection.Cast<JalvaroZoneFloorMapObject>().ToArray()[0];
                }
            }
            catch (DataServiceException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroZoneFloorMapObject.FindJalvaroZoneFloorMapObjectByGroupID().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }

            // As in FindPersonnelGroupIDs, a null here covers both an empty result and a caught
            // error.
            return null;
        }

        /// <summary>
        /// Find JalvaroZoneFloorMapObject by timer id .
        /// </summary>
        /// <param name="elevatorObjectID">The ElevatorObjectID number.</param>
        /// <param name="TimePatternNumber">The TimePattern number.</param>
        /// <returns></returns>
        public static JalvaroZoneFloorMapObject FindJalvaroZoneFloorMapObjectBytimerID(int elevatorObjectID, int TimePatternNumber)
        {
            CoreDSO[] cdsos = null;

            try
            {
                // Matches on elevator and time pattern only, leaving floor and rise out; for
                // example (3, 5) returns the first cached entry with ElevatorObjectID 3 and
                // TimePatternNumber 5.
                cdsos = BaseServerComponent.GetObjectFromCache(typeof(JalvaroZoneFloorMapObject), new[] { "ElevatorObjectID", "TimePatternNumber" }, new object[] { elevatorObjectID, TimePatternNumber });

                if (cdsos != null && cdsos.Length > 0)
                {
                    return cdsos[0].ToDataServiceObject() as JalvaroZoneFloorMapObject;
                }
                return null;
            }
            catch (ArgumentException exception)
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Exception: ZoneFloorMap.FindJalvaroZoneFloorMapObject().  Exception Details: {0}", exception.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }
    }
}
