/*
 * Two static helpers wrap ClientServerConnection lookups so the persistence classes get null
 * instead of an exception; each error is logged with its message only and then swallowed.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Globalization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    internal class PersistenceUtility
    {
        /// <summary>
        /// Returns the matching collection only when it has at least one item. An empty result, a
        /// result that is not a DataServiceCollection, or an exception all give null, so callers
        /// test for null rather than Count.
        /// </summary>
        internal static DataServiceCollection GetObjectsFromDb(Type type, string where, params object[] arguments)
        {
            try
            {
                var foundObject = ClientServerConnection.Instance.FindCollection(type, where, arguments)
                    as DataServiceCollection;
                if (foundObject != null && foundObject.Count > 0)
                {
                    return foundObject;
                }
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(
                    string.Format(CultureInfo.InvariantCulture,
                        "Exception: PersistenceUtility.GetObjectsFromDb().  Exception Details: {0}", ex.Message));
            }

            return null;
        }

        /// <summary>
        /// Returns the object the query finds, or null when none is found, when the result is not a
        /// DataServiceObject, or when the call throws.
        /// </summary>
        internal static DataServiceObject GetObjectFromDb(Type type, string where, params object[] arguments)
        {
            try
            {
                var foundObject = ClientServerConnection.Instance.FindObject(type, where, arguments)
                    as DataServiceObject;
                return foundObject;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: PersistenceUtility.GetObjectFromDb().  Exception Details: {0}", ex.Message));
            }

            return null;
        }
    }
}
