/*
 * Keeps register call door map objects (TKRegisterCallMapObject) loaded in the server component's
 * cache and looks them up by door. Initialize hands the cache a filter naming the type, with
 * created, changed and deleted handlers that do nothing. UnInitialize drops that type from the
 * cache, and FindRegisterCallMapObjectByDoorID searches the cached objects by their DoorID. Both
 * setup routines log failures instead of throwing.
 */
namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.IxteRex.Objects;

    /// <summary>
    /// RegisterCallDoorMap Class
    /// </summary>
    public class RegisterCallDoorMap
       {
        #region Members
        /// <summary>
        /// The handlers are held in static fields and passed to the cache filter in Initialize.
        /// </summary>
        private static EventHandler _customChangedCallback = RegisterCallDoorMapObjectMappingChanged;
        private static EventHandler _customDeletedCallback = RegisterCallDoorMapObjectMappingDeleted;
        private static EventHandler _customCreatedCallback = RegisterCallDoorMapObjectMappingCreated;
        #endregion

        #region ServerObject Members

        #region Initialization/Uninitialization Routine

        /// <summary>
        /// Initializes specified member.
        /// </summary>
        public static void Initialize()
        {
            // Page 1 with a page size of int.MaxValue makes one page hold every object of the
            // type.
            try
            {
                // Load & subscribe into cache
                var cacheFilter = new CacheFilter
                {

                    TypeFullName = typeof(TKRegisterCallMapObject).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = _customCreatedCallback,
                    customChangedCallback = _customChangedCallback,
                    customDeletedCallback = _customDeletedCallback
                };

                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception exc)
            {
                // Only the exception message is logged, as an Error entry; the caller gets no
                // signal that loading failed.
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: RegisterCallDoorMap.Initialize().  Exception Details: {0}", exc.Message);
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
                BaseServerComponent.UnLoadCache(typeof(TKRegisterCallMapObject));
            }
            catch (Exception exc)
            {
                var errorString = string.Format(CultureInfo.InvariantCulture, "Exception: RegisterCallDoorMap.UnInitialize().  Exception Details: {0}", exc.Message);
                ElleTia._errorHandler.WriteLogEntry(errorString, EventLogEntryType.Error);
            }
        }
        #endregion
        #region MappingCallback and utility functions

        /// <summary>
        /// All three handlers are empty, so cache create, change and delete events for this type
        /// trigger nothing here.
        /// </summary>
        private static void RegisterCallDoorMapObjectMappingCreated(object sender, EventArgs e)
        {
            //Do Nothing
        }

        private static void RegisterCallDoorMapObjectMappingChanged(object sender, EventArgs eventArgs)
        {
            //Do Nothing   
        }

        private static void RegisterCallDoorMapObjectMappingDeleted(object sender, EventArgs e)
        {
            //Do Nothing
        }
        #endregion

        /// <summary>
        /// Finds Call Door Map Object by Call Door ID.
        /// </summary>
        /// <param name="doorID"></param>
        /// <returns>found call door map object; null otherwise.</returns>
        public static TKRegisterCallMapObject FindRegisterCallMapObjectByDoorID(int doorID)
        {

            // Matches cached objects of the type whose DoorID equals doorID; when several match,
            // only the first element is returned.
            var objects = ElevatorSystem.FindAnyObjectFromCache(
                typeof(TKRegisterCallMapObject), new[] { "DoorID" }, new object[] { doorID });
            if (objects != null)
            {
                // A null or empty result falls through to null, and the `as` cast also yields null
                // when the converted object is not a TKRegisterCallMapObject.
                if (objects.Length >=1)
                    return objects[0].ToDataServiceObject() as TKRegisterCallMapObject;
            }
            return null;
        }

        #endregion

    }
}
