/*
 * Provides the context-menu "Reset" action for Galaxy zones and zone groups, and turns a selection
 * into "Notify" service requests that carry GalaxyZoneResetEventArgs. ShowOnContextMenu reads the
 * current selection keys and checks each selected zone and its panel through
 * ClientServerConnection.Instance. Execute walks the same keys again. It sends each directly
 * selected zone at once in its own request. It gathers the zones of every selected group into one
 * dictionary keyed by DeviceID, which goes out in a single request at the end.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GalaxyCCureClient;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class ResetZoneClientComponent : ManualActionExecutor
    {
        public ResetZoneClientComponent()
			: base("Reset", null, new ResetZoneCommand(), true)
        {

        }

        /// <summary>
        /// True only when at least one zone is selected and every zone and panel checked passes;
        /// keys of other types are skipped.
        /// </summary>
        public override bool ShowOnContextMenu
        {
            get
            {
                Boolean result = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    // Holds the DeviceID of the last panel checked, so a run of zones on the same
                    // panel looks that panel up once. For zones on panels 5, 5, 7, panel 5 is
                    // checked for the first zone only, then panel 7. For panels 5, 7, 5, panel 5
                    // is checked twice.
                    Int32 panelId = 0;

                    foreach (ObjectKey dataObjectKey in ClientComponent.DataObjectKeys)
                    {
                        if (dataObjectKey.ClassType == typeof(GalaxyCCureZone))
                        {
                            var objSelectedZone = ClientServerConnection.Instance.FindObject(dataObjectKey, false) as GalaxyCCureZone;
                            if (objSelectedZone == null || !objSelectedZone.Enabled)
                            {
                                // One missing or disabled zone hides the action for the whole
                                // selection.
                                return false;
                            }

                            if (panelId != objSelectedZone.DeviceID)
                            {
                                panelId = objSelectedZone.DeviceID;
                                GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(GalaxyCCurePanel), objSelectedZone.DeviceID), false) as GalaxyCCurePanel;
                                // The panel must be enabled and have a successful command channel.
                                // It must also not be in the StartSynchronization or Synchronizing
                                // synchronisation states.
                                if (panel == null || !panel.Enabled || panel.CommandChannelStatus != ChannelStatusEnum.Online || panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization || panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing)
                                {
                                    return false;
                                }
                            }

                            // Set only after the zone, and its panel when looked up, pass, so a
                            // selection with no zones stays false.
                            result = true;
                        }
                        else if (dataObjectKey.ClassType == typeof(Group))
                        {
                            // The first group key decides the result at once; any keys after it
                            // are not examined.
                            return ClientUtility.CanShowInContextMenuForZoneGroup(dataObjectKey);
                        }
                    }

                    return result;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false whatever is selected.
        /// </summary>
        protected override bool CanExecute()
        {
            return false;
        }

        /// <summary>
        /// Exceptions are caught and only their message is traced. Requests already sent in the
        /// loop stay sent, and the grouped request is then skipped. The result is always null.
        /// </summary>
        public override object Execute(EventArgs args)
        {
            try
            {
                if (ClientComponent != null)
                {
                    // Maps DeviceID to the zone indexes for that panel. A group holding zones 1
                    // and 4 on panel 3 and zone 2 on panel 8 gives {3: [1, 4], 8: [2]}.
                    Dictionary<Int32, List<Int32>> zonesData = new Dictionary<Int32, List<Int32>>();
                    GalaxyCCureZone objSelectedZone = null;
                    // Keeps the last zone found in any group. It is used as the source object of
                    // the grouped request.
                    GalaxyCCureZone lastGroupZone = null;
                    foreach (Object obj in ClientComponent.DataObjectKeys)
                    {
                        var objectKey = obj as ObjectKey;
                        // A key that does not resolve to a Group is treated as a zone in the else
                        // branch.
                        var selectGroup = ClientServerConnection.Instance.FindObject(objectKey, false) as Group;
                        if (selectGroup != null)
                        {
                            // Loads the group's membership rows by GroupID; each row's
                            // TargetObjectID is read as a zone ObjectID.
                            var groupMembers = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { selectGroup.ObjectID }) as IDataServiceCollection;
                            if (groupMembers != null)
                            {
                                List<int> allZoneIDsInGroup = new List<int>();
                                // Null rows are dropped. A zone ID that appears twice is kept
                                // twice, so its index is added twice.
                                allZoneIDsInGroup.AddRange(groupMembers.Where(groupObjectOfZones => groupObjectOfZones != null).Select(groupObjectOfZones => Convert.ToInt32(groupObjectOfZones["TargetObjectID"])));

                                for (var index = 0; index < allZoneIDsInGroup.Count; index++)
                                {
                                    var zoneID = allZoneIDsInGroup[index];

                                    // Member IDs that do not resolve to a zone are skipped.
                                    objSelectedZone = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCureZone), zoneID, false) as GalaxyCCureZone;
                                    if (objSelectedZone != null)
                                    {
                                        lastGroupZone = objSelectedZone;
                                        if (zonesData.ContainsKey(objSelectedZone.DeviceID))
                                        {
                                            zonesData[objSelectedZone.DeviceID].Add(objSelectedZone.ZoneIndex);
                                        }
                                        else
                                        {
                                            zonesData.Add(objSelectedZone.DeviceID, new List<Int32> { objSelectedZone.ZoneIndex });
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            objSelectedZone = ClientServerConnection.Instance.FindObject(dataObjectKey: objectKey, throwOnFail: false) as GalaxyCCureZone;
                            if (objSelectedZone != null)
                            {
                                // A directly selected zone is sent in its own request straight
                                // away. It uses its own dictionary so the closing batch does
                                // not send it again.
                                var singleZoneData = new Dictionary<Int32, List<Int32>> { { objSelectedZone.DeviceID, new List<Int32> { objSelectedZone.ZoneIndex } } };
                                GalaxyZoneResetEventArgs galaxyZoneResetEventArgs = new GalaxyZoneResetEventArgs(null, singleZoneData);
                                ClientServerConnection.Instance.ServiceRequest(
                                    interfaceName:  typeof(IClientInterfaceEngine).FullName,
                                    methodName: "Notify",
                                    args: new Object[] { objSelectedZone, galaxyZoneResetEventArgs, true });
                            }
                        }
                    }

                    // All group zones go out in one request. The last group zone found is passed as the
                    // notify source.
                    if (zonesData.Count > 0 && lastGroupZone != null)
                    {
                        GalaxyZoneResetEventArgs galaxyZoneResetEventArgs = new GalaxyZoneResetEventArgs(null, zonesData);
                        ClientServerConnection.Instance.ServiceRequest(
                            interfaceName: typeof(IClientInterfaceEngine).FullName,
                            methodName: "Notify",
                            args: new Object[] { lastGroupZone, galaxyZoneResetEventArgs, true });
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is written; the stack trace is not kept.
                Trace.WriteLine(ex.Message);
            }
            return null;
        }
    }
}
