using System;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// This class will act as the object activation class in intrusion context.
    /// </summary>
    public class GalaxyActionItemsObject
    {
        public static void Initialize()
        {
            try
            {
                // Caches only non-template action items and keeps the cache live, so later changes
                // in the database update it.
                CacheFilter filter = new CacheFilter();
                filter.TypeFullName = typeof(GalaxyActionItems).FullName;
                filter.WhereClause = "Template=?";
                filter.Arguments = new object[] { false };
                filter.PageNumber = 1;
                // A page size of int.MaxValue with page 1 loads all matching items in one page.
                filter.PageSize = int.MaxValue;
                filter.KeepLive = true;
                BaseServerComponent.LoadCache(filter);
            }
            catch (Exception)
            {
            }
        }

        public static void UnInitialize()
        {
            try
            {
                // Unload failures are swallowed the same way.
                BaseServerComponent.UnLoadCache(typeof(GalaxyActionItems));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method finds all the action items in the objectdb for the specified parent objectid.
        /// </summary>
        /// <param name="objectId">The parent objectid used to retrieve a list of action items.</param>
        /// <returns>The action items in the objectdb for the specified parent objectid.</returns>
        public static DataServiceObject[] FindAllActionsInDb4ParentId(int objectId)
        {
            object[] arguments = new object[] { objectId };
            // This queries the database directly through FindCollection rather than through the
            // cache loaded in Initialize.
            DataServiceCollection actionsCollection = ClientServerConnection.Instance.FindCollection(typeof(GalaxyActionItems), "ParentObjectID=?", arguments) as DataServiceCollection;
            // Returns null, not an empty array, when nothing matches, so callers must check for
            // null.
            if (actionsCollection != null && actionsCollection.Count > 0)
            {
                return actionsCollection.ToArray();
            }
            else
            {
                return null;
            }
        }
    }
}
