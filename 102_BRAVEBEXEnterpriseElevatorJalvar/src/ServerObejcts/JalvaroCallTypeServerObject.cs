/*
 * Holds call type objects in a live cache and answers lookups against it. Initialize loads every
 * JalvaroCallTypeObject and UnInitialize unloads them. FindCallTypeObject matches by ObjectID,
 * FindTerminalIDObjectByDoorID matches by DoorID (the lookup used when a card is swiped), and
 * FindAllCallTypeObject returns everything cached for the type. The single-object lookups return
 * the first match converted to a JalvaroCallTypeObject, or null on no match or on the exception
 * type each one catches.
 */
using System;
using System.Globalization;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;

#pragma warning disable 1591

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public static class JalvaroCallTypeServerObject
    {
        public static void Initialize()
        {
            try
            {
                // Page 1 with a page size of int.MaxValue makes the whole type one page, so all
                // call types are cached; KeepLive keeps it current.
                CacheFilter filter = new CacheFilter();
                filter.TypeFullName = typeof(JalvaroCallTypeObject).FullName;
                filter.PageNumber = 1;
                filter.PageSize = int.MaxValue;
                filter.KeepLive = true;
                BaseServerComponent.LoadCache(filter);
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroCallType.Initialize()." +
                    "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }
        public static void UnInitialize()
        {
            try
            {
                // Drops the cached call types; later lookups through this class depend on the
                // cache.
                BaseServerComponent.UnLoadCache(typeof(JalvaroCallTypeObject));
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroCallType.UnInitialize()." +
                                   "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Returns the cached call type with the given ObjectID, or null when none is cached or a
        /// DataServiceException occurs.
        /// </summary>
        public static JalvaroCallTypeObject FindCallTypeObject(Int32 objectId)
        {
            string[] searchProps = new string[1];
            object[] searchVals = new object[1];

            searchProps[0] = "ObjectID";

            searchVals[0] = objectId;

            try
            {
                // Property names and values are matched by position, so searchProps[0] pairs with
                // searchVals[0].
                var dsos = BaseServerComponent.GetObjectFromCache(typeof(JalvaroCallTypeObject), searchProps, searchVals);

                if (dsos != null && dsos.Length != 0)
                {
                    // When several objects match, only the first is returned.
                    return dsos[0].ToDataServiceObject() as JalvaroCallTypeObject;
                }
                return null;
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException argException)
            {
                string message = string.Format(CultureInfo.InvariantCulture,
                    "Exception: FindCallTypeObject.FindLandingMatrixDopObject().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }

        /// <summary>
        /// Returns the raw cached CoreDSO array for the call type, unconverted; null on
        /// DataServiceException.
        /// </summary>
        public static CoreDSO[] FindAllCallTypeObject()
        {           
            try
            {              
                return BaseServerComponent.GetObjectFromCacheByType(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypeObject));
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "Exception: FindCallTypeObject.FindAllCallTypeObject().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }

        /// <summary>
        /// Finds the call type configured for a door; CallType.ProcessCardSwipes uses this to go
        /// from the swiped door to an elevator system.
        /// </summary>
        public static JalvaroCallTypeObject FindTerminalIDObjectByDoorID(Int32 doorID)
        {
            string[] searchProps = new string[1];
            object[] searchVals = new object[1];

            try
            {
                searchProps[0] = "DoorID";

                // The door ID is searched as its invariant-culture string, so door 42 is looked up
                // as "42".
                searchVals[0] = doorID.ToString(System.Globalization.CultureInfo.InvariantCulture);

                var dsos = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypeObject), searchProps, searchVals);

                if (dsos != null && dsos.Length != 0)
                {
                    return dsos[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypeObject;
                }
                return null;
            }
            catch (System.ArgumentException argException)
            {
                // This lookup catches ArgumentException, where FindCallTypeObject catches
                // DataServiceException; either way null is returned after logging.
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "Exception: FindCallTypeObject.FindTerminalIDObjectByDoorID().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }
    }
}
