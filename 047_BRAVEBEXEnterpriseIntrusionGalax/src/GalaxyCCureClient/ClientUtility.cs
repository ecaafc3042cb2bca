/*
 * Decides whether group-level context-menu commands should be offered for Galaxy partition, panel,
 * zone and output groups. Each static method resolves the group by key through the shared
 * ClientServerConnection.Instance, fetches its GroupMember rows by GroupID, maps each member's
 * TargetObjectID to a device and then to its owning panel, and returns false as soon as one panel
 * is missing, not Online, synchronizing or failed to synchronize. A key that resolves to no Group
 * yields true everywhere. A null member collection yields true for partition and output groups but
 * false for panel and zone groups.
 */
using System;
using System.Windows.Forms;

using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Client.Core;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;

namespace GalaxyCCureClient
{
    /// <summary>
    /// Instances carry no state; every check is static and reads only from the shared connection.
    /// </summary>
    public class ClientUtility
    {
        public ClientUtility()
        {}

        /// <summary>
        /// Returns true when every panel owning a partition in the group is reachable and idle. A
        /// key that resolves to no Group, or a null member collection, also returns true.
        /// </summary>
        public static bool CanShowInContextMenuForPartitionGroup(ObjectKey key)
        {
            LanneDex.CrossFire.Common.Objects.Group grp = ClientServerConnection.Instance.FindObject(key) as LanneDex.CrossFire.Common.Objects.Group;
            if (grp != null)
            {
                IDataServiceCollection coll = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { grp.ObjectID }) as IDataServiceCollection;
                if (coll != null)
                {
                    // temp holds the DeviceID of the last panel checked, so consecutive members on
                    // the same panel cost one lookup. For DeviceIDs 5,5,7,5 the panel lookups are
                    // 5, 7, 5. Because temp starts at 0, a partition with DeviceID 0 never
                    // triggers a panel check.
                    int temp = 0;
                    foreach (DataServiceObject groupMember in coll)
                    {
                        if (groupMember != null)
                        {              
                            // Members that do not resolve to a partition are skipped.
                            // TargetObjectID goes through Convert.ToInt32, so a value that cannot
                            // convert throws rather than returning false.
                            GalaxyCCurePartition part = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePartition), Convert.ToInt32(groupMember["TargetObjectID"])) as GalaxyCCurePartition;
                            if ((part != null) && (temp != part.DeviceID))
                            {
                                temp = part.DeviceID;
                                GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), part.DeviceID)) as GalaxyCCurePanel;
                                // The panel must exist, have an Online command channel, and be
                                // neither Synchronizing nor SynchronizationFailed. One failing
                                // panel hides the command for the whole group.
                                if ((panel == null) || (panel.CommandChannelStatus != BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum.Online) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.SynchronizationFailed) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing))
                                    return false;
                            }
                         }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Every member must itself resolve to a GalaxyCCurePanel; a member that does not returns
        /// false, and so does a null member collection. An empty collection returns true.
        /// </summary>
        public static bool CanShowInContextMenuForPanelGroup(ObjectKey key)
        {
            LanneDex.CrossFire.Common.Objects.Group grp = ClientServerConnection.Instance.FindObject(key) as LanneDex.CrossFire.Common.Objects.Group;
            if (grp != null)
            {
                IDataServiceCollection coll = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { grp.ObjectID }) as IDataServiceCollection;
                if (coll != null)
                {
                    // Each member gets its own panel lookup, with no skipping of repeated panels.
                    foreach (DataServiceObject groupMember in coll)
                    {
                        GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCurePanel), Convert.ToInt32(groupMember["TargetObjectID"])) as GalaxyCCurePanel;
                        if ((panel == null) || (panel.CommandChannelStatus != BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum.Online) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.SynchronizationFailed) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing))
                            return false;
                    }
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same device-to-panel walk as the partition check, but a null member collection returns
        /// false instead of true.
        /// </summary>
        public static bool CanShowInContextMenuForZoneGroup(ObjectKey key)
        {
            LanneDex.CrossFire.Common.Objects.Group grp = ClientServerConnection.Instance.FindObject(key) as LanneDex.CrossFire.Common.Objects.Group;
            if (grp != null)
            {
                IDataServiceCollection coll = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { grp.ObjectID }) as IDataServiceCollection;
                if (coll != null)
                {
                    // As with partitions, only consecutive members sharing a DeviceID share one
                    // lookup, and DeviceID 0 is never checked.
                    int temp = 0;
                    foreach (DataServiceObject groupMember in coll)
                    {
                        if (groupMember != null)
                        {
                            GalaxyCCureZone zone = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCureZone), Convert.ToInt32(groupMember["TargetObjectID"])) as GalaxyCCureZone;
                            if ((zone != null) && (temp != zone.DeviceID))
                            {
                                temp = zone.DeviceID;
                                GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), zone.DeviceID)) as GalaxyCCurePanel;
                                if ((panel == null) || (panel.CommandChannelStatus != BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum.Online) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.SynchronizationFailed) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing))
                                    return false;
                            }
                        }
                    }
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mirrors the partition check for outputs, including returning true when the member
        /// collection is null.
        /// </summary>
        public static bool CanShowInContextMenuForOutputGroup(ObjectKey key)
        {
            LanneDex.CrossFire.Common.Objects.Group grp = ClientServerConnection.Instance.FindObject(key) as LanneDex.CrossFire.Common.Objects.Group;
            if (grp != null)
            {
                IDataServiceCollection coll = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { grp.ObjectID }) as IDataServiceCollection;
                if (coll != null)
                {
                    int temp = 0;
                    foreach (DataServiceObject groupMember in coll)
                    {
                        if (groupMember != null)
                        {
                            GalaxyCCureOutput output = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCureOutput), Convert.ToInt32(groupMember["TargetObjectID"])) as GalaxyCCureOutput;
                            if ((output != null) && (temp != output.DeviceID))
                            {
                                temp = output.DeviceID;
                                GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), output.DeviceID)) as GalaxyCCurePanel;
                                // A single output on a panel that is offline, synchronizing or
                                // failed to synchronize is enough to return false.
                                if ((panel == null) || (panel.CommandChannelStatus != BRAVEBEX.Enterprise.Common.IntrusionObjects.ChannelStatusEnum.Online) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.SynchronizationFailed) || (panel.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing))
                                    return false;
                            }
                        }
                    }
                }
            }
            // Reached when the group is missing, its member collection is null, or every panel
            // looked up passed.
            return true;
        }
    }
}
