/*
 * Loads and unloads a kept-live cache of DRATENEXElevatorDirectDoorMap objects and answers lookups
 * against it, plus two lookups made outside that cache. FindUserTypeObjectByGroupId and
 * FindUserTypeMap search the cache that Initialize loads, by DoorID and
 * ElevatorDirectCallObjectID. Exceptions from loading or unloading are only traced.
 * FindGroupByGroupId queries GroupMember objects through the client-server connection.
 * IsAdaPersonnel reads AlternateShunt from ManageCache's personnel cache; on a miss it fetches the
 * Personnel record and stores a copy there.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using System.Linq;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    public class UserTypeMap
    {
        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Page 1 with a page size of Int32.MaxValue requests every object of the type in
                // one page.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(DRATENEXElevatorDirectDoorMap).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true
                });
            }
            catch (Exception exception)
            {
                // Only the exception message is kept, and it is written only while
                // ElleTia.TRACEVERBOSE is true.
                string s = String.Format(CultureInfo.InvariantCulture,
                    "Exception:  UserTypeMap.Initialize()  Exception Details: {0}", exception.Message);

                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, s);
            }
        }

        /// <summary>
        /// Uns the initialize.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(DRATENEXElevatorDirectDoorMap));
            }
            catch (Exception exception)
            {
                string s = String.Format(CultureInfo.InvariantCulture,
                    "Exception:  UserTypeMap.UnInitialize()  Exception Details: {0}", exception.Message);

                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, s);

            }
        }

        /// <summary>
        /// Finds the group member object by group id.
        /// </summary>
        public static GroupMember[] FindGroupByGroupId(Int32 groupId)
        {
            // The single value fills the one '?' placeholder in the filter string.
            object[] toArray = { groupId };
            // The 'as' cast gives null when the result is not a DataServiceCollection, and that
            // case is handled like no match.
            var result = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", toArray) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
            if (result != null)
            {
                // An empty result returns null rather than an empty array, so callers must check
                // for null.
                if (result.Count > 0)
                {
                    return result.Cast<GroupMember>().ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the user type object by group id.
        /// </summary>
        public static DRATENEXElevatorDirectDoorMap FindUserTypeObjectByGroupId(Int32 groupId)
        {
            // The group id is matched against the DoorID field, and only the first match is used.
            var items = Helper.FindAnyObjectFromCache(typeof (DRATENEXElevatorDirectDoorMap), new[] {"DoorID"},
                new object[] {groupId});
            if (items != null && items.Length > 0)
            {
                // The 'as' cast returns null when the converted object is not a
                // DRATENEXElevatorDirectDoorMap.
                return items[0].ToDataServiceObject() as DRATENEXElevatorDirectDoorMap;
            }
            return null;
        }

        /// <summary>
        /// Finds the user type map.
        /// </summary>
        /// <param name="objectId">The object identifier.</param>
        public static LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO[] FindUserTypeMap(Int32 objectId)
        {
            var cachedArray = Helper.FindAnyObjectFromCache(typeof (DRATENEXElevatorDirectDoorMap),
                new[] {"ElevatorDirectCallObjectID"}, new object[] {objectId});
            // The cached objects are returned unconverted, and null covers both an empty and a
            // missing result.
            if (cachedArray != null && cachedArray.Length > 0)
            {
                return cachedArray;
            }
            return null;
        }

        /// <summary>
        /// Determines whether [is ada personnel] [the specified personal identifier].
        /// </summary>
        /// <param name="personalId">The personal identifier.</param>
        public static bool IsAdaPersonnel(Int32 personalId)
        {
            TkPersonnelObject value;
            // TryGetValue leaves value null when the id is absent, which sends control to the
            // fallback branch.
            ManageCache.PersonnelCacheDictionary.TryGetValue(personalId, out value);
            if (value != null)
            {
                return value.AlternateShunt;
            }
            else
            {
              // On a cache miss, the Personnel record is looked up by object id through the
              // client-server connection.
              var cachedObject = ClientServerConnection.Instance.FindObject(typeof(Personnel), personalId, false);
              var cachedPersonnel = cachedObject as Personnel;
              if (cachedPersonnel != null)
              {
                // The record's fields are copied into ManageCache, so the next call for this id is
                // answered from the cache.
                value = new TkPersonnelObject(cachedPersonnel.ObjectID, cachedPersonnel.Name, cachedPersonnel.PIN, cachedPersonnel.DecodedPIN, cachedPersonnel.Disabled,
                                            cachedPersonnel.Noticed, cachedPersonnel.AlternateShunt, cachedPersonnel.ObjectKey);
                ManageCache.AddorUpdatePersonnelCache(value);   
                 return value.AlternateShunt;
              }
            }
            // The method returns false for an id found in neither the cache nor the connection.
            return false;
        }
    }
}
