/*
 * Reads and writes panel objects through the shared ClientServerConnection singleton. Each status
 * setter builds a one-element property-name array and a matching value array, then sends both
 * through UpdateObject. Lookups fetch a single panel by object ID, by GUID or by object key, or
 * return every cached object of type Panel. The class holds no fields, so its methods can be
 * called in any order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using Panel = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "It's not really tightly coupled, just lots of dependencies.")]
    public class GalaxyPanel
    {
        #region Internal methods

        internal void SetCommandChannelStatus(ObjectKey objectKey, ChannelStatusEnum panelStatus)
        {
            // The name and value arrays are matched by position, so each property name must sit at
            // the same index as its value.
            var properties = new[] { "CommandChannelStatus" };
            UpdateObject(objectKey, properties, new object[] { panelStatus });
        }

        internal void SetAlarmChannelStatus(ObjectKey objectKey, ChannelStatusEnum panelStatus)
        {
            var properties = new[] { "AlarmChannelStatus" };
            UpdateObject(objectKey, properties, new object[] { panelStatus });
        }

        internal CoreDSO[] FindAllPanels()
        {
            // Reads from the server component's object cache by type instead of querying the
            // connection, so the result reflects whatever that cache currently holds.
            return BaseServerComponent.GetObjectFromCacheByType(typeof(Panel));
        }

        /// <summary>
        /// Sets the synchronization Status
        /// </summary>
        /// <param name="objectKey">The panel objectKey</param>
        /// <param name="synchronizationStatus">Represnets synchronization status</param>
        internal void SetSynchronizationStatus(ObjectKey objectKey, PanelSynchronizeStatus synchronizationStatus)
        {
            var properties = new[] { "SynchronizationStatus" };
            UpdateObject(objectKey, properties, new object[] { synchronizationStatus });
        }

        /// <summary>
        /// Set last synchronize time
        /// </summary>
        /// <param name="objectKey">The panel objectKey</param>
        internal void SetLastSynchronizeTime(ObjectKey objectKey)
        {
            var properties = new[] { "LastSynchronizeTime" };
            // The stamp comes from the server's local clock (DateTime.Now), not UTC.
            UpdateObject(objectKey, properties, new object[] { DateTime.Now });
        }

        /// <summary>
        /// Updates the given properties of the panel
        /// </summary>
        /// <param name="objectKey">The panel objectKey</param>
        /// <param name="propertyNames">An array of string containing the properties to updated</param>
        /// <param name="propertyValues">An array of objects containing the updates</param>
        internal void SetPanelInformation(ObjectKey objectKey, string[] propertyNames, object[] propertyValues)
        {
            // Passes both arrays through unchanged, so the caller must keep names and values the
            // same length and in the same order.
            UpdateObject(objectKey, propertyNames, propertyValues);
        }

        internal Panel FindPanelByObjectId(int objectId)
        {
            object[] arguments = { objectId };
            // The "?" placeholder is filled from arguments in order. The "as" cast yields null
            // when nothing is found or the result is not a Panel.
            var galaxypanel = ClientServerConnection.Instance.FindObject(typeof(Panel), "ObjectID= ?", arguments, false) as Panel;
            return galaxypanel ?? null;
        }

        internal Panel FindPanelByGuid(Guid guid)
        {
            object[] arguments = { guid };
            var galaxypanel = ClientServerConnection.Instance.FindObject(typeof(Panel), "GUID= ?", arguments, false) as Panel;
            return galaxypanel ?? null;
        }

        internal Panel FindPanelObjectByObjectKey(ObjectKey panelObjectKey)
        {
            return ClientServerConnection.Instance.FindObject(panelObjectKey, false) as Panel;
        }

        internal void UpdateObject(ObjectKey objectKey, string[] prop, object[] args)
        {
            // Every setter in this class ends here, so a change to how updates are sent affects
            // all of them.
            ClientServerConnection.Instance.UpdateObject(objectKey, prop, args);
        }

        #endregion
    }
}
