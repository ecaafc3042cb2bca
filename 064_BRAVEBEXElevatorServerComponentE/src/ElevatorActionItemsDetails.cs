using System;
using System.Linq;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    using System.Diagnostics;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.NextGen.Common.SecurityObjects;

    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.IxteRex;

    /// <summary>
    /// This class contains the Caching Objects for Elevator Action. This allows to find in the cache instead querying
    /// the Database to retrieve valid ESAction Objects.
    /// </summary>
    public class ElevatorActionItemsDetails
    {
        /// <summary>
        /// To intialize the Cache for ElevatorAction
        /// </summary>
        public static void Initialize()
        {
            // Any failure while loading the cache is only traced, and only when verbose tracing is
            // on, so startup continues with an empty or partial action-item cache.
            try
            {
                // Builds a live cache of every BelreRenActionItems row whose Template flag is
                // false, so template rows never show up in cache lookups.
                CacheFilter cacheFilter = new CacheFilter();
                cacheFilter.TypeFullName = typeof(BelreRenActionItems).FullName;
                cacheFilter.WhereClause = "Template=?";
                cacheFilter.Arguments = new object[] { false };
                cacheFilter.PageNumber = 1;
                // With page 1 and a page size of int.MaxValue, all matching rows come back in a
                // single page.
                cacheFilter.PageSize = int.MaxValue; // Pulls all records available
                // KeepLive keeps the cache in step with later database changes rather than taking
                // a one-time snapshot.
                cacheFilter.KeepLive = true;

                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception exception)
            {
                string traceMessage =
                    string.Format(
                        System.Globalization.CultureInfo.InvariantCulture, 
                        "Exception: ElevatorActionItemsDetails.Initialize().Exception Details: {0}", 
                        exception.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, traceMessage);
            }
        }

        /// <summary>
        /// To Dispose the Cache for ElevatorAction.
        /// </summary>
        public static void UnInitialize()
        {
            // Failures while unloading are only traced, so shutdown carries on.
            try
            {
                BaseServerComponent.UnLoadCache(typeof(BelreRenActionItems));
            }
            catch (Exception exception)
            {
                string traceMessage =
                    string.Format(
                        System.Globalization.CultureInfo.InvariantCulture, 
                        "Exception: ElevatorActionItemsDetails.UnInitialize().Exception Details: {0}", 
                        exception.Message);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, traceMessage);
            }
        }

        /// <summary>
        /// To find the Action with Action Id in the cache.
        /// </summary>
        /// <param name="objectId">
        /// The Action Id reference is provided by the user.
        /// </param>
        /// <returns>
        /// Collection of ESAction Objects found in the cache with the same Action Id reference.
        /// </returns>
        public static CoreDSO[] FindAllActionsInCache4ParentId(int objectId)
        {
            // The field names and the values are matched by position, so both arrays must stay the
            // same length and in the same order.
            string[] whereCause =  new string[] { "ParentObjectID" };
            object[] condition = new object[] { objectId };

            // This reads only the cache loaded by Initialize, so rows marked as templates are
            // never returned.
            return BaseServerComponent.GetObjectFromCache(typeof(BelreRenActionItems), whereCause, condition);
        }

        /// <summary>
        /// To find the Action Item with given object id in database.
        /// </summary>
        /// <param name="objectId">
        /// The action item object id.
        /// </param> 
        /// <returns>
        /// The action item object as Data Service Object.
        /// </returns>
        public static DataServiceObject[] FindAllActionsInDb4ParentId(int objectId)
        {
            // The caller gets null, not an empty array, when nothing matches or the query returns
            // no collection.
            DataServiceObject[] dsoFound = null;
            object[] param = new object[] { objectId };

            // This goes straight to the database and ignores the cache, so template rows are
            // included here.
            DataServiceCollection dsoCollection =
                ClientServerConnection.Instance.FindCollection(typeof(BelreRenActionItems), "ParentObjectID=?", param) as DataServiceCollection;

            if (dsoCollection != null && dsoCollection.Count > 0)
            {
                dsoFound = dsoCollection.ToArray();
            }

            return dsoFound;
        }
    }
}
