/*
 * Holds static predicates that decide whether group-based context-menu entries can be shown. Each
 * one resolves the key to a Group and loads its GroupMember rows by GroupID. Each member's
 * TargetObjectID, converted to int, is looked up as the relevant device type and then mapped
 * through DeviceID to its Itv2CCurePanel. A predicate returns false as soon as one panel is
 * missing, not online, Synchronizing, SynchronizationFailed, or downloading firmware. The variants
 * differ in what they return when the member query yields no collection, and in whether members of
 * other types are skipped.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using System;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class ClientUtility
    {
        /// <summary>
        /// Members that do not resolve to an Itv2CCurePartition are skipped, so only partition
        /// members can block the entry.
        /// </summary>
        public static bool CanShowInContextMenuForPartitionGroup(ObjectKey key)
        {
            // Both lookups are joined with &&, so a key that is not a Group, or a member query
            // that yields no IDataServiceCollection, skips the loop and ends in true.
            if (ClientServerConnection.Instance.FindObject(key) is Group groupObject && ClientServerConnection.Instance.FindCollection(typeof (GroupMember), "GroupID = ?", groupObject.ObjectID) is IDataServiceCollection collection)
            {
                foreach (DataServiceObject dataServiceObject in (System.Collections.Generic.IEnumerable<DataServiceObject>) collection)
                {
                    if (dataServiceObject != null && ClientServerConnection.Instance.FindObject(typeof (Itv2CCurePartition), Convert.ToInt32(dataServiceObject["TargetObjectID"]), false) is Itv2CCurePartition itvCcurePartition)
                    {
                        Itv2CCurePanel objectAsUndeleted = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof (Itv2CCurePanel), (object) itvCcurePartition.DeviceID), false) as Itv2CCurePanel;
                        // "Ready" means the panel exists, is online, is not Synchronizing or
                        // SynchronizationFailed, and is not downloading firmware. Unlike the zone
                        // menu, Enabled is not checked here.
                        if (objectAsUndeleted == null || objectAsUndeleted.OnlineStatus != OnlineStatusEnum.Online || objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || (objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed || objectAsUndeleted.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download))
                        return false;
                    }
                }
            }
            // Reached when no member blocks, including for an empty group. For example, with
            // member 3 a partition on an online, idle panel and member 7 not a partition, the loop
            // skips 7 and returns true.
            return true;
        }

        /// <summary>
        /// Treats every group member as a panel by looking its TargetObjectID up directly as an
        /// Itv2CCurePanel.
        /// </summary>
        public static bool CanShowInContextMenuForPanelGroup(ObjectKey key)
        {
            if (ClientServerConnection.Instance.FindObject(key) is Group groupObject)
            {
                // A member query with no IDataServiceCollection returns false, while a key that is
                // not a Group still falls through to true.
                if (ClientServerConnection.Instance.FindCollection(typeof (GroupMember), "GroupID = ?", groupObject.ObjectID) is IDataServiceCollection collection)
                {
                    foreach (DataServiceObject dataServiceObject in (System.Collections.Generic.IEnumerable<DataServiceObject>) collection)
                    {
                        // A member that is not a panel gives null here and so fails the check,
                        // whereas the other predicates skip members of other types.
                        Itv2CCurePanel objectAsUndeleted = ClientServerConnection.Instance.FindObject(typeof (Itv2CCurePanel), Convert.ToInt32(dataServiceObject["TargetObjectID"]), false) as Itv2CCurePanel;
                        if (objectAsUndeleted == null || objectAsUndeleted.OnlineStatus != OnlineStatusEnum.Online || objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || (objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed || objectAsUndeleted.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download))
                        return false;
                    }
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// BypassZoneClientComponent.ShowOnContextMenu calls this once for each selected group key.
        /// </summary>
        public static bool CanShowInContextMenuForZoneGroup(ObjectKey key)
        {
            if (ClientServerConnection.Instance.FindObject(key) is Group groupObject)
            {
                // Same result rule as the panel variant: no member collection gives false, and a
                // key that is not a Group gives true.
                if (ClientServerConnection.Instance.FindCollection(typeof (GroupMember), "GroupID = ?", groupObject.ObjectID) is IDataServiceCollection collection)
                {
                    foreach (DataServiceObject dataServiceObject in (System.Collections.Generic.IEnumerable<DataServiceObject>) collection)
                    {
                        if (dataServiceObject != null && ClientServerConnection.Instance.FindObject(typeof (Itv2CCureZone), Convert.ToInt32(dataServiceObject["TargetObjectID"]), false) is Itv2CCureZone itv2CcureZone)
                        {
                            Itv2CCurePanel objectAsUndeleted = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof (Itv2CCurePanel), (object) itv2CcureZone.DeviceID), false) as Itv2CCurePanel;
                            // Only panel readiness is tested for group members; the Enabled,
                            // bypass-status and bypassable checks in ShowOnContextMenu apply only
                            // to directly selected zones.
                            if (objectAsUndeleted == null || objectAsUndeleted.OnlineStatus != OnlineStatusEnum.Online || objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || (objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed || objectAsUndeleted.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download))
                                return false;
                        }
                    }
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Output members are mapped to their panel through DeviceID and must pass the same
        /// readiness test.
        /// </summary>
        public static bool CanShowInContextMenuForOutputGroup(ObjectKey key)
        {
            if (ClientServerConnection.Instance.FindObject(key) is Group groupObject)
            {
                // Unlike the zone, panel and user checks, a missing member collection leads to
                // true here, as in the partition check.
                if (ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", groupObject.ObjectID) is IDataServiceCollection collection)
                {
                    foreach (DataServiceObject dataServiceObject in (System.Collections.Generic.IEnumerable<DataServiceObject>)collection)
                    {
                        if (dataServiceObject != null && ClientServerConnection.Instance.FindObject(typeof(Itv2CCureOutput), Convert.ToInt32(dataServiceObject["TargetObjectID"]), false) is Itv2CCureOutput itv2CCureOutput)
                        {
                            Itv2CCurePanel objectAsUndeleted = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), (object)itv2CCureOutput.DeviceID), false) as Itv2CCurePanel;
                            if (objectAsUndeleted == null || objectAsUndeleted.OnlineStatus != OnlineStatusEnum.Online || objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || (objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed || objectAsUndeleted.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download))
                                return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// User members are resolved as Itv2CCureUser and their panels checked the same way; a
        /// missing member collection returns false.
        /// </summary>
        public static bool CanShowInContextMenuForUserGroup(ObjectKey key)
        {
            if (ClientServerConnection.Instance.FindObject(key) is Group groupObject)
            {
                if (ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", groupObject.ObjectID) is IDataServiceCollection collection)
                {
                    foreach (DataServiceObject dataServiceObject in (System.Collections.Generic.IEnumerable<DataServiceObject>)collection)
                    {
                        if (dataServiceObject != null && ClientServerConnection.Instance.FindObject(typeof(Itv2CCureUser), Convert.ToInt32(dataServiceObject["TargetObjectID"]), false) is Itv2CCureUser itv2CCureUser)
                        {
                            Itv2CCurePanel objectAsUndeleted = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), (object)itv2CCureUser.DeviceID), false) as Itv2CCurePanel;
                            if (objectAsUndeleted == null || objectAsUndeleted.OnlineStatus != OnlineStatusEnum.Online || objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || (objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed || objectAsUndeleted.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download))
                                return false;
                        }
                    }
                }
                else
                    return false;
            }
            // True when the key is not a Group or when every user member's panel is ready; members
            // of other types do not count.
            return true;
        }
    }
}
