/*
 * Gives the elevator driver cached lookups for elevator direct door map records, group members and
 * personnel ADA status. Initialize and UnInitialize load and unload the door map cache, logging
 * failures only to trace output, so they must bracket any use of the two door map finders.
 * IsAdaPersonnel reads the shared personnel cache first. On a miss it fetches the person from the
 * server and adds them to that cache, so later calls are served locally.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    public class UserTypeMap
    {
        public static void Initialize()
        {
            try
            {
                // Loads all door map records as one page; no create, change or delete callbacks
                // are registered, so the cache only serves the finders below.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISESElevatorDirectDoorMap).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true

                });
            }
            catch (Exception exception)
            {
                var loggingMessage = String.Format(CultureInfo.InvariantCulture,
                                                   "Exception:  UserTypeMap.Initialize()  Exception Details: {0}", exception.Message);
               
                Trace.WriteLineIf(Diagnostics.Traceverbose, loggingMessage);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(OTISESElevatorDirectDoorMap));
            }
            catch (Exception exception)
            {
                var loggingMessage = String.Format(CultureInfo.InvariantCulture,
                                                   "Exception:  UserTypeMap.UnInitialize()  Exception Details: {0}",
                                                   exception.Message);
              
                Trace.WriteLineIf(Diagnostics.Traceverbose, loggingMessage);
            }
        }

        /// <summary>
        /// Converts each member of the group; members that do not convert to GroupMember become
        /// null entries rather than being dropped, and any exception yields null after being
        /// written to both the error log and trace.
        /// </summary>
        public static GroupMember[] FindGroupByGroupId(int groupId)
        {
            try
            {
                return GroupObject.FindGroupMembers(groupId).
                    Select(groupFloor => groupFloor.ToDataServiceObject() as GroupMember).ToArray();
            }
            catch (Exception exception)
            {
                var loggingMessage = String.Format(CultureInfo.InvariantCulture,
                                                   "Exception:  GroupObject.FindGroupByGroupId()  Exception Details: {0}",
                                                   exception.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(loggingMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, loggingMessage);
            }
            return null;
        }

        /// <summary>
        /// Matches the given group ID against the DoorID field and returns only the first match, or
        /// null when none match or the first does not convert.
        /// </summary>
        public static OTISESElevatorDirectDoorMap FindUserTypeObjectByGroupId(int groupId)
        {
            var helper = new Helper();
            var objects = helper.FindAnyObjectFromCache(typeof(OTISESElevatorDirectDoorMap), new[] { "DoorID" }, new object[] { groupId });
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as OTISESElevatorDirectDoorMap;
            }
            return null;
        }

        /// <summary>
        /// Returns all door map records for a direct call object ID, or null rather than an empty
        /// array when there are none.
        /// </summary>
        public static CoreDSO[] FindUserTypeMap(int objectId)
        {
            var helper = new Helper();
            var objects = helper.FindAnyObjectFromCache(typeof(OTISESElevatorDirectDoorMap), new[] { "ElevatorDirectCallObjectID" },
                                                        new object[] { objectId });
            if (objects != null && objects.Length > 0)
            {
                return objects;
            }
            return null;
        }

        /// <summary>
        /// Has no exception handling, so a failing cache or server lookup propagates to the caller.
        /// </summary>
        public static bool IsAdaPersonnel(int personalId)
        {
            // The TryGetValue result is not checked; a miss leaves the variable null, which sends
            // control to the server lookup below.
            ManageCache.PersonnelCacheDictionary.TryGetValue(personalId, out var otisPersonnelObject);
            if (otisPersonnelObject != null)
            {

                return otisPersonnelObject.AlternateShunt;
            }
            else
            {
                var personal =
                    ClientServerConnection.Instance.FindObject(typeof(Personnel), personalId, false) as Personnel;
                if (personal != null)
                {
                    // The cached copy takes the fields of the server Personnel record, including
                    // AlternateShunt, which is the value reported as ADA status.
                    otisPersonnelObject = new OtisPersonnelObject(personal.ObjectID, personal.Name, personal.PIN,
                        personal.DecodedPIN, personal.Disabled, personal.Noticed,
                        personal.AlternateShunt, personal.ObjectKey);
                    ManageCache.AddorUpdatePersonnelCache(otisPersonnelObject);
                    return otisPersonnelObject.AlternateShunt;
                }

            }

            // A person found neither in the cache nor on the server is treated as not ADA.
            return false;

        }
    }
}
