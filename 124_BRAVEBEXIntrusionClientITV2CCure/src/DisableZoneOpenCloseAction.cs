namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;

    using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    /// <summary>
    /// Executor for the Disable open close.
    /// </summary>
    public class DisableZoneOpenCloseAction : IBroadcastExecutor
    {
        /// <summary>
        /// The component.
        /// </summary>
        private IClientComponent component;


        /// <summary>
        /// Gets the action name to be displayed in the CrossFire Client's context menus.
        /// </summary>
        /// <value>The display text.</value>
        public string DisplayName
        {
            get { return Properties.Resources.DisableOpenCloseManualActionText; }
        }


        /// <summary>
        /// Gets the display icon.
        /// </summary>
        /// <value>The display icon.</value>
        public Icon DisplayIcon
        {
            get { return null; }
        }


        /// <summary>
        /// Gets a value indicating whether seperator should appear on the context menu before the 'Disable open close notification' menu.
        /// </summary>
        /// <value>
        /// <c>true</c> if separator; otherwise, <c>false</c>.
        /// </value>
        public bool Separator
        {
            get { return true; }
        }


        /// <summary>
        ///  Gets or sets the client component instance associated to this Executor instance.
        /// </summary>
        /// <value>The client component.</value>
        public IClientComponent ClientComponent
        {
            get { return this.component; }
            set { this.component = value; }
        }


        /// <summary>
        /// The framework will call this method when the action specified in the DisplayName property is selected.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>
        /// Returns an object if successful, otherwise null
        /// </returns>
        public object Execute(EventArgs args)
        {
            // Zone object IDs are grouped by the DeviceID of their panel, for example {7: [101,
            // 102], 9: [205]}.
            var zoneIds = new Dictionary<int, List<int>>();
            Itv2CCureZone renbelixZone = null;

            try
            {
                if (this.component != null)
                {
                    foreach (ObjectKey objectKey in this.component.DataObjectKeys)
                    {
                        // A selected key may be a group or a single zone. A group is expanded into
                        // its member zones.
                        var groupObject = ClientServerConnection.Instance.FindObject(objectKey) as Group;

                        if (groupObject != null)
                        {
                            // Trying to disable open close notification for the zone group.
                            var groupObjectOfZones = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", groupObject.ObjectID) as IDataServiceCollection;

                            if (groupObjectOfZones != null)
                            {
                                // Reads each member's target ID. Members that are not zones are
                                // dropped later, because the lookup below searches only zone
                                // objects.
                                var objectIDs = groupObjectOfZones.Where(groupObjectOfPartitions => groupObjectOfPartitions != null).Select(groupObjectOfPartitions => Convert.ToInt32(groupObjectOfPartitions["TargetObjectID"])).ToArray();

                                if (objectIDs.Any())
                                {
                                    var WhereCriteria = string.Empty;
                                    var objectParams = new object[objectIDs.Length];

                                    for (var i = 0; i < objectIDs.Length; i++)
                                    {
                                        // Builds an OR chain with one placeholder per ID. For 2
                                        // IDs it gives "ObjectID = ? OR ObjectID = ?", and
                                        // objectParams holds the 2 values in order.
                                        WhereCriteria += i == objectIDs.Length - 1 ? "ObjectID = ?" : "ObjectID = ? OR ";
                                        objectParams[i] = objectIDs[i];
                                    }

                                    var zoneObject = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureZone), WhereCriteria, objectParams) as DataServiceCollection;

                                    if (zoneObject != null)
                                    {
                                        foreach (DataServiceObject item in zoneObject)
                                        {
                                            renbelixZone = item as Itv2CCureZone;
                                            // Non-zone items become null and are skipped inside
                                            // SetZoneIds.
                                            SetZoneIds(renbelixZone, zoneIds);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Trying to disable open close notification for the zone with selected ObjectKey.
                            var selectedZone = ClientServerConnection.Instance.FindObject(objectKey, false) as Itv2CCureZone;
                            // Keys that are neither groups nor zones give null here and add
                            // nothing.
                            SetZoneIds(selectedZone, zoneIds);
                            renbelixZone = selectedZone ?? renbelixZone;
                        }
                    }

                    // Nothing is sent if no zone was found. The last zone seen is only the carrier
                    // for the notify call; all zones travel in zoneIds.
                    if (zoneIds.Count > 0 && renbelixZone != null)
                    {
                        // false asks for open/close notification to be disabled. The event args
                        // type is the same one the Enable action uses.
                        var request = new ZoneEnableOpenCloseEventArgs(null, zoneIds, false);
                        // Notification will go to all panels.
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { renbelixZone, request, true });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only traced, and the action still returns null.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }

            return null;
        }


        /// <summary>
        /// Sets the zone ids.
        /// </summary>
        /// <param name="renbelixZone">The RENBELIX zone.</param>
        /// <param name="zoneIds">The zone ids.</param>
        private static void SetZoneIds(Itv2CCureZone renbelixZone, IDictionary<int, List<int>> zoneIds)
        {
            if (renbelixZone != null)
            {
                List<int> ids;
                // A panel's list is created on its first zone. Later zones are appended, and a
                // duplicate selection adds the same ID twice.
                if (zoneIds.ContainsKey(renbelixZone.DeviceID))
                {
                    ids = zoneIds[renbelixZone.DeviceID] ?? new List<int>();
                    ids.Add(renbelixZone.ObjectID);
                    zoneIds[renbelixZone.DeviceID] = ids;
                }
                else
                {
                    var zoneIdList = new List<int> { renbelixZone.ObjectID };
                    zoneIds.Add(renbelixZone.DeviceID, zoneIdList);
                }
            }
        }


        /// <summary>
        /// Runs the action with the given arguments.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The arguments.</param>
        public void Execute(object sender, EventArgs args)
        {
            Execute(args);
        }


        /// <summary>
        /// Gets a value indicating whether to show on context menu the 'Disable open close notification' option.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show on context menu]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowOnContextMenu
        {
            get
            {
                bool value = false;

                // The Disable entry shows only if every selected zone and its panel are enabled,
                // the panel is online and not synchronizing or pending sync, and the zone already
                // notifies. A single failing zone hides the entry.
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    foreach (ObjectKey dataObjectKey in this.ClientComponent.DataObjectKeys)
                    {
                        if (dataObjectKey.ClassType == typeof(Itv2CCureZone))
                        {
                            var renbelixZone = ClientServerConnection.Instance.FindObject(dataObjectKey, false) as Itv2CCureZone;

                            if (renbelixZone == null || !renbelixZone.Enabled)
                            {
                                return false;
                            }

                            // Here DeviceID is used as the ObjectID of the owning panel.
                            var panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), renbelixZone.DeviceID)) as Itv2CCurePanel;

                            if (panel == null || !panel.Enabled || panel.OnlineStatus != OnlineStatusEnum.Online
                                || panel.SynchronizationStatus == Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing
                                || panel.SynchronizationStatus == Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.StartSynchronization)
                            {
                                return false;
                            }

                            // This check is the reverse of the Enable action's, so for a single
                            // zone at most one of the two entries appears.
                            if (!renbelixZone.NotifyOpenClose)
                            {
                                return false;
                            }

                            value = true;
                        }
                        else if (dataObjectKey.ClassType == typeof(Group))
                        {
                            // The first group key decides the result at once, and any keys after
                            // it are not checked.
                            return ClientUtility.CanShowInContextMenuForZoneGroup(dataObjectKey);
                        }
                    }

                    return value;
                }

                // With no keys at all, the entry stays hidden.
                return false;
            }
        }


        /// <summary>
        /// Occurs when this executor has been invoked.
        /// </summary>
        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
    }
}
