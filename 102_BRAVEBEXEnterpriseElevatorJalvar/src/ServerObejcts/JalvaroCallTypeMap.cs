using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public static class JalvaroCallTypeMap
    {
        /// <summary>
        /// This method initializes the jalvaro CallType map object Cache.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // Loads the cache with all the JalvaroCallTypeMapObjects.
                BaseServerComponent.LoadCache( new CacheFilter { TypeFullName = typeof( JalvaroCallTypeMapObject ).FullName, PageNumber = 1, PageSize = Int32.MaxValue, KeepLive = true } );
            }
            catch ( ArgumentException ex )
            {
                // The same text goes to both the error log and the trace log.
                String errMsg = String.Format( CultureInfo.InvariantCulture, "Exception: JalvaroCallTypeMapObject.Initialize().Exception Details: {0}", ex.Message );
                Helper.WriteErrorLog( errMsg );
                Helper.WriteTraceLog( errMsg );
            }
        }

        /// <summary>
        /// This method Uninitializes the jalvaro CallType object Cache.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // UnLoads the cache with all the JalvaroCallTypeMapObjects.
                BaseServerComponent.UnLoadCache( typeof( JalvaroCallTypeMapObject ) );
            }
            catch ( ArgumentException ex )
            {
                String errMsg = String.Format( CultureInfo.InvariantCulture, "Exception: JalvaroCallTypeMapObject.UnInitialize().Exception Details: {0}", ex.Message );
                Helper.WriteErrorLog( errMsg );
                Helper.WriteTraceLog( errMsg );
            }
        }
        /// <summary>
        /// Find all CallType map objects for a CallType object
        /// </summary>
        /// <param name="objectId">The CallType object id.</param>
        /// <returns>The found CallType map objects, or null if none.</returns>
        public static CoreDSO[] FindAllCallTypeObject(Int32 objectId)
        {
            // Stays null when the lookup throws a DataServiceException, so a failed lookup and a
            // missing mapping look the same to the caller.
            CoreDSO[] callTypeObjectArray = null;
            try
            {
                // Only the JalvaroCallTypeObjectID field is matched, so every map record that
                // points at this call type is returned, not just one.
                CoreDSO[] tempCallTypeObjectArray = BaseServerComponent.GetObjectFromCache(typeof(JalvaroCallTypeMapObject), new string[] {"JalvaroCallTypeObjectID"}, new object[] {objectId});

                // An empty result is turned into null, so callers test only for null and never for
                // a zero-length array.
                if ( tempCallTypeObjectArray != null && tempCallTypeObjectArray.Length > 0 )
                {
                    callTypeObjectArray = tempCallTypeObjectArray;
                }
            }
            catch ( DataServiceException ex )
            {
                String errorMessage = String.Format( CultureInfo.InvariantCulture, "Exception: FindCallTypeObject.FindLandingMatrixDopObject().  Exception Details: {0}", ex.Message );
                Helper.WriteErrorLog( errorMessage );
                Helper.WriteTraceLog( errorMessage );
            }
            return callTypeObjectArray;
        }

        /// <summary>
        /// Finds all CallType objects in cache.
        /// </summary>
        /// <returns> found CallType objects </returns>
        public static CoreDSO[] FindAllCallTypeMapObject()
        {
            try
            {
                return BaseServerComponent.GetObjectFromCacheByType( typeof( JalvaroCallTypeMapObject ) );
            }
            catch ( DataServiceException ex )
            {
                String errorMessage = String.Format( CultureInfo.InvariantCulture, "Exception: FindCallTypeObject.FindAllCallTypeMapObject().  Exception Details: {0}", ex.Message );
                Helper.WriteErrorLog( errorMessage );
                Helper.WriteTraceLog( errorMessage );
                // A DataServiceException yields null after logging, so callers must handle null as
                // well as an array.
                return null;
            }
        }
    }
}
