/*
 * Keeps register call objects (DRATENEXRegisterCallObject) loaded in the server component's cache
 * and answers lookups on them. Initialize passes the cache a filter for that type with only
 * created and deleted handlers, both empty, and UnInitialize unloads it; each logs the exception
 * message rather than throwing. Two finders search cached objects by ObjectID or ElevatorObjectID
 * and return the first match or null. FindGroupByGroupID converts the members returned by
 * GroupObject.FindGroupMembers.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;

    /// <summary>
    /// RegisterCallObject Class
    /// </summary>
    public class RegisterCallObject
    {
        #region Members
        /// <summary>
        /// No changed handler is declared, so the filter below sets only the created and deleted
        /// callbacks.
        /// </summary>
        private static readonly EventHandler _customCreatedCallback = RegisterCallObjectCreated;
        private static readonly EventHandler _customDeletedCallback = RegisterCallObjectDeleted;
        #endregion

        #region ServerObject Members

        #region Initialization/Uninitialization Routine

        /// <summary>
        /// Initializes specified member.
        /// </summary>
        public static void Initialize()
        {
            try
            {

                // Entry is traced only when ElleTia.TRACEVERBOSE is true.
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, string.Format("Enter:  RegisterCallObject.Initialize()"));

                // Load & subscribe into cache
                var cacheFilter = new CacheFilter
                {

                    TypeFullName = typeof(DRATENEXRegisterCallObject).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback =_customCreatedCallback,
                    customDeletedCallback =_customDeletedCallback
                };
                // Page 1 with page size int.MaxValue makes one page cover all cached objects of
                // this type.
                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception exc)
            {
                // The log text carries just exc.Message; the stack trace is not recorded.
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: RegisterCallObject.Initialize().Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Uns the Initializes all the member variables.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, string.Format("Enter:  RegisterCallObject.UnInitialize()"));

                BaseServerComponent.UnLoadCache(typeof(DRATENEXRegisterCallObject));
            }
            catch (Exception exc)
            {
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: RegisterCallObject.UnInitialize().Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
            }
        }
        #endregion

        /// <summary>
        /// Both handlers are empty, so cache create and delete events cause no action here.
        /// </summary>
        private static void RegisterCallObjectCreated(object sender, EventArgs e)
        {
            //Do Nothing
        }

        private static void RegisterCallObjectDeleted(object sender, EventArgs e)
        {
            //Do Nothing
        }

        /// <summary>
        /// Find Register Call Object for the given object ID.
        /// </summary>
        /// <param name="registerCallObjectID">object ID of Register Call.</param>
        /// <returns>Register Call object</returns>
        public static DRATENEXRegisterCallObject FindRegisterCallObjectByObjectID(int registerCallObjectID)
        {
            // If several objects share the ObjectID, objects[0] wins; a null or empty result, or a
            // converted object that is not a DRATENEXRegisterCallObject, returns null.
            var objects = ElevatorSystem.FindAnyObjectFromCache(
                typeof(DRATENEXRegisterCallObject), new[] { "ObjectID" }, new object[] { registerCallObjectID });
            if (objects != null)
            {
                if (objects.Length >=1)
                    return objects[0].ToDataServiceObject() as DRATENEXRegisterCallObject;
            }
            return null;
        }

        /// <summary>
        /// Find Register Call Object for the given elevator object ID.
        /// </summary>
        /// <param name="registerCallObjectID">object ID of Elevator.</param>
        /// <returns>Register Call object</returns>
        public static DRATENEXRegisterCallObject FindRegisterCallObjectByElevatorObjectID(int registerCallObjectID)
        {
            // The argument, named registerCallObjectID, is matched against the ElevatorObjectID
            // key; for example, passing 5 returns the first cached object whose ElevatorObjectID
            // is 5.
            var objects = ElevatorSystem.FindAnyObjectFromCache(
                typeof(DRATENEXRegisterCallObject), new[] { "ElevatorObjectID" }, new object[] { registerCallObjectID });
            if (objects != null)
            {
                if (objects.Length >=1)
                    return objects[0].ToDataServiceObject() as DRATENEXRegisterCallObject;
            }
            return null;
        }

        /// <summary>
        /// Find group object against given group id.
        /// </summary>
        /// <param name="groupId">Group Id</param>
        /// <returns></returns>
        public static GroupMember[] FindGroupByGroupID(int groupId)
        {
            var objects = BRAVEBEX.Elevator.ServerComponent.ElleTia.GroupObject.FindGroupMembers(groupId);
            // A null or empty member list returns null, not an empty array. Otherwise each element
            // is converted and cast with `as`, so an element whose converted object is not a
            // GroupMember appears as a null entry and the array keeps the same length.
            return objects != null && objects.Length > 0 ? objects.Select(groupFloor=>groupFloor.ToDataServiceObject() as GroupMember).ToArray() : null;   
        }


        #endregion
    }
}
