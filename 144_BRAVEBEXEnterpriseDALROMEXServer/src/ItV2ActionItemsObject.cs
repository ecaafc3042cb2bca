/*
 * Loads and unloads a cache of ITV2ActionItems records through BaseServerComponent, and looks up
 * action items by parent object id through ClientServerConnection. Initialize and UnInitialize
 * swallow any exception, so a failed load or unload is not reported to the caller.
 */
using System;
using System.Linq;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent
{
    public class ITV2ActionItemsObject
    {
        //Initialize the ITV2ActionItems cache
        public static void Initialize()
        {
            try
            {
                CacheFilter filter = new CacheFilter();
                filter.TypeFullName = typeof(ITV2ActionItems).FullName;
                // The placeholder takes false from Arguments, so only records whose Template is
                // false are cached.
                filter.WhereClause = "Template=?";
                filter.Arguments = new object[] { false };
                // One page of int.MaxValue size loads every matching record at once.
                filter.PageNumber = 1;
                filter.PageSize = int.MaxValue;
                filter.KeepLive = true;
                BaseServerComponent.LoadCache(filter);
            }
            catch (Exception)
            {
            }
        }

        //Uninitialize the ITV2ActionItems cache
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(ITV2ActionItems));
            }
            catch (Exception)
            {
            }
        }
        public static DataServiceObject[] FindAllActionsInDb4ParentId(int objectId)
        {
            object[] arguments = new object[] {objectId };
            var collection = ClientServerConnection.Instance.FindCollection(typeof(ITV2ActionItems),
                "ParentObjectID=?", arguments)
                as DataServiceCollection;
            // Returns null, not an empty array, when nothing matches or the result is not a
            // DataServiceCollection, so callers must check for null.
            if (collection != null && collection.Count > 0)
            {
                return collection.ToArray();
            }
            return null;
        }
    }
}
