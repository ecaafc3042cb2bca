/*
 * Looks up a stored intrusion user by the panel's DeviceID and the user index.
 */
using System;
using System.Globalization;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    /// <summary>
    /// Provides high level abstractions to persistency layer for user operations
    /// </summary>
    public class User
    {

        /// <summary>
        /// Returns null when no user matches or the lookup fails;
        /// PersistenceUtility.GetObjectFromDb already logs its own errors, so this catch handles
        /// only what escapes it.
        /// </summary>
        internal Itv2IntrusionUsers FindUsersbyPanelIdAndUserIndex
            (int panelId, int userIndex)
        {
            try
            {
                var result = PersistenceUtility.GetObjectFromDb(
                    typeof(Itv2IntrusionUsers), "DeviceID = ? and UserIndex = ?", new object[] { panelId, userIndex })
                    as Itv2IntrusionUsers;
                return result;
            }
            catch (Exception ex)
            {
                ITV2ServerHelper.WriteErrorLog(String.Format(CultureInfo.InvariantCulture,
                    "Exception: Panel.FindUsersbyPanelIdAndUserIndex().  Exception Details: {0}", ex.Message));
            }

            return null;
        }

    }
}
