using System;
using System.Diagnostics;
using System.Globalization;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// This class manages the code necessary for ESElevatorDirectDoorMap objects. 
    /// </summary>
    public class EDADoorMap
    {
        /// <summary>
        /// This Method will initialize the Edoor EDADoorMap related information
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Loads every direct-call door mapping and keeps it live so that
                // FindEdaObjectByDoorID can read it from the cache; the registered callbacks have
                // empty bodies.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(new BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter
                {
                    TypeFullName = typeof(VeldadexESElevatorDirectDoorMap).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = _customCreatedCallback,
                    customChangedCallback = _customChangedCallback,
                    customDeletedCallback = _customDeletedCallback
                });
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: EDADoorMap.Initialize().  Exception Details: {0}", ex.Message);
                Debug.WriteLine(DebugInfo.GetCurrentMethod(), msg);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// This Method will uninitialize the Edoor EDADoorMap related information
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // After unloading, FindEdaObjectByDoorID no longer finds mappings in the cache.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.UnLoadCache(typeof(VeldadexESElevatorDirectDoorMap));
              
            }
            catch (Exception ex)
            {
                var msg = string.Format(CultureInfo.InvariantCulture, "Exception: EDADoorMap.UnInitialize().  Exception Details: {0}", ex.Message);
                Debug.WriteLine(DebugInfo.GetCurrentMethod(), msg);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(msg, EventLogEntryType.Error);
            }
        }


        /// <summary>
        /// This is the event that is fired when a esElevatorDirectDoorMap object is created in the cache.
        /// </summary>
        /// <param name="sender">Object that has been created</param>
        /// <param name="e">Event Arguments</param>
        private static void EdaDoorMapObjectMappingCreated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This is the event that is fired when a esElevatorDirectDoorMap object is changed in the cache.
        /// </summary>
        /// <param name="sender">Object that has been changed</param>
        /// <param name="eventArgs">Event Arguments</param>
        private static void EdaDoorMapObjectMappingChanged(object sender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// This is the event that is fired when a esElevatorDirectDoorMap object is deleted in the cache.
        /// </summary>
        /// <param name="sender">Object that has been deleted</param>
        /// <param name="e">Event Arguments</param>
        private static void EdaDoorMapObjectMappingDeleted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Find esElevatorDirectDoorMap object associated with DoorID
        /// </summary>
        /// <param name="doorID">DoorID</param>
        public static VeldadexESElevatorDirectDoorMap? FindEdaObjectByDoorID(int doorID)
        {
            // Only the first mapping for a door is returned; returns null when the cache has none
            // or the object is of another type.
            var edaObject = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESElevatorDirectDoorMap), new[] { "DoorID" }, new object[] { doorID });
            if (edaObject != null && edaObject.Length > 0)
            {
                return edaObject[0].ToDataServiceObject() as VeldadexESElevatorDirectDoorMap;
            }

            return null;
        }

        /// <summary>
        /// Callback used when a esElevatorDirectDoorMap object is changed in the cache.
        /// </summary>
        private static EventHandler _customChangedCallback = new EventHandler(EdaDoorMapObjectMappingChanged);

        /// <summary>
        /// Callback used when a esElevatorDirectDoorMap object is deleted in the cache.
        /// </summary>
        private static EventHandler _customDeletedCallback = new EventHandler(EdaDoorMapObjectMappingDeleted);

        /// <summary>
        /// Callback used when a esElevatorDirectDoorMap object is created in the cache.
        /// </summary>
        private static EventHandler _customCreatedCallback = new EventHandler(EdaDoorMapObjectMappingCreated);

    }
}
