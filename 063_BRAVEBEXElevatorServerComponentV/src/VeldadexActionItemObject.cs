/*
 * Caches VeldadexElevatorActionItems rows that are not templates and looks up action items by
 * their parent object. Initialize and UnInitialize load and drop that cache by type.
 * FindAllActionsInCache4ParentId searches the cache, while FindAllActionsInDb4ParentId goes to the
 * database with no Template filter, so it can return template rows the cache never holds.
 */
using System;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// This class provides globally accessible kiosk action item api.
    /// This class will be used by other classes.
    /// </summary>
    public class VeldadexActionItemObject
    {
        public static void Initialize()
        {
            try
            {
                CacheFilter kioskObjectCacheFilter = new CacheFilter();
                kioskObjectCacheFilter.TypeFullName = typeof(VeldadexElevatorActionItems).FullName;
                // The single placeholder is bound to the false in Arguments, so only rows whose
                // Template is false enter the cache.
                kioskObjectCacheFilter.WhereClause = "Template=?";
                kioskObjectCacheFilter.Arguments = new object[] { false };
                kioskObjectCacheFilter.PageNumber = 1;
                kioskObjectCacheFilter.PageSize = int.MaxValue;
                kioskObjectCacheFilter.KeepLive = true;
                BaseServerComponent.LoadCache(kioskObjectCacheFilter);
            }
            catch (Exception ex)
            {
                string lastError = string.Format(CultureInfo.InvariantCulture, "Exception: Controller.Initialize().Exception Details: {0}", ex.Message);

            }
        }

        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(VeldadexElevatorActionItems));
            }
            catch (Exception ex)
            {
                string lastError = string.Format(CultureInfo.InvariantCulture, "Exception: Controller.UnInitialize().Exception Details: {0}", ex.Message);

            }
        }

        #region EventHandlers
        public static CoreDSO[] FindAllActionsInCache4ParentId(int objectId)
        {
            string[] propertyNames = new string[] { "ParentObjectID" };
            object[] propertyValues = new object[] { objectId };

            // Because the cache holds only non-template items, template actions under this parent
            // are not returned here.
            return BaseServerComponent.GetObjectFromCache(typeof(VeldadexElevatorActionItems), propertyNames, propertyValues);
        }

        public static DataServiceObject[] FindAllActionsInDb4ParentId(int objectId)
        {
            object[] arguments = new object[] { objectId };
            DataServiceCollection dsoCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexElevatorActionItems), "ParentObjectID=?", arguments) as DataServiceCollection;
            if (dsoCollection != null && dsoCollection.Count > 0)
            {
                // Returns null rather than an empty array when no rows match.
                return dsoCollection.ToArray();
            }

            return null;
        }
        #endregion
    }
}
