/*
 * Provides the zone Bypass command for zones and zone groups. BypassZoneClientComponent decides
 * whether Bypass is shown in the context menu, checking each zone and its panel. When run, it
 * bypasses directly selected zones one request at a time. Zones reached through groups are
 * gathered into one map of panel ID to zone indexes and sent in a single request. BypassZoneAction
 * wraps the same BypassZoneCommand for configured actions that target zones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Common.Actions;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using System.Diagnostics;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    /// <summary>
    /// Adds nothing to BypassZoneClientComponent; it is the type that GalaxyZoneClientComponent
    /// registers under its full name.
    /// </summary>
    public class ZoneBypassAction : BypassZoneClientComponent
    {
    }

    public class BypassZoneClientComponent : ManualActionExecutor
    {
        /// <summary>
        /// Registers the executor under the label "Bypass", backed by a new BypassZoneCommand.
        /// </summary>
        public BypassZoneClientComponent()
            : base("Bypass", null, new BypassZoneCommand(), true)
        {
        }

        /// <summary>
        /// Returns false when the component has no key list, or when the list holds no zone or
        /// group keys. Every zone key must pass its checks; the first failure hides the command at
        /// once.
        /// </summary>
        public override bool ShowOnContextMenu
        {
            get
            {
                
                bool canShow = false;
                if (ClientComponent.DataObjectKeys != null)
                {
                    // Keys are read in order, so the first Group key decides the result from the
                    // client utility, and later keys are not checked. For example, [good zone,
                    // group G] returns G's answer.
                    foreach (ObjectKey objectKey in ClientComponent.DataObjectKeys)
                    {
                        if (objectKey.ClassType == typeof(GalaxyCCureZone))
                        {
                            GalaxyCCureZone galaxyCCureZone = ClientServerConnection.Instance.FindObject(objectKey, false) as GalaxyCCureZone;
                            if ((null == galaxyCCureZone) || (!galaxyCCureZone.Enabled))
                            {
                                //No messagebox should be shown, as this method is simply used for hiding or showing
                                //commands
                                return false;
                            }

                            // The panel is looked up by the zone's DeviceID, so a zone whose panel
                            // is missing hides the command.
                            GalaxyCCurePanel panel = ClientServerConnection.Instance.FindObject(
                             new ObjectKey(typeof(GalaxyCCurePanel), galaxyCCureZone.DeviceID), false) as GalaxyCCurePanel;

                            // The panel must be enabled and online, and neither synchronizing nor
                            // about to start synchronizing.
                            if ((null == panel) || (!panel.Enabled) || (panel.CommandChannelStatus != ChannelStatusEnum.Online)
                                || (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing) ||
                                (panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization)
                               )
                            {
                                return false;
                            }

                            canShow = true;
                        }

                        else if (objectKey.ClassType == typeof(Group))
                        {
                            //For Zone group
                            return global::GalaxyCCureClient.ClientUtility.CanShowInContextMenuForZoneGroup(objectKey);
                        }
                    }

                    return canShow;
                }

                return false;
            }
        }

        protected override bool CanExecute()
        {
            return false;
        }


        /// <summary>
        /// Each selected key is first resolved as a Group and otherwise as a zone, so keys of other
        /// types do nothing. Errors are only traced, so requests sent before a failure stay sent.
        /// The result is always null.
        /// </summary>
        public override object Execute(EventArgs args)
        {
           
            try
            {
                if (ClientComponent != null)
                {
                    // Maps panel DeviceID to the ZoneIndex values of group members, for example
                    // {3: [1, 2], 5: [4]} for two zones on panel 3 and one on panel 5.
                    Dictionary<int, List<int>> SelectedZonesDictionary = new Dictionary<int, List<int>>();
                    GalaxyCCureZone galaxyCCureZone = null;
                    GalaxyCCureZone lastGroupZone = null;
                    foreach (var objectKey in ClientComponent.DataObjectKeys)
                    {
                        Group zoneGroup = ClientServerConnection.Instance.FindObject(objectKey as ObjectKey, false) as Group;
                        if (zoneGroup != null)
                        {
                            // Loads the group's member rows and reads each member's TargetObjectID
                            // as a zone object ID.
                            IDataServiceCollection groupObjectsCol = ClientServerConnection.Instance.FindCollection(typeof(GroupMember), "GroupID = ?", new object[] { zoneGroup.ObjectID }) as IDataServiceCollection;
                            if (groupObjectsCol != null)
                            {
                                List<int> zoneIdList = new List<int>();
                                zoneIdList.AddRange(from DataServiceObject groupObjectOfZones in groupObjectsCol where groupObjectOfZones != null select Convert.ToInt32(groupObjectOfZones["TargetObjectID"]));
                                if (zoneIdList.Count > 0)
                                {
                                    for (int i = 0; i < zoneIdList.Count; i++)
                                    {
                                        int zoneId = zoneIdList[i];
                                        galaxyCCureZone = ClientServerConnection.Instance.FindObject(typeof(GalaxyCCureZone), zoneId, false) as GalaxyCCureZone;
                                        if (null != galaxyCCureZone)
                                        {
                                            lastGroupZone = galaxyCCureZone;
                                            // Indexes are appended with no duplicate check, so a
                                            // zone in two selected groups is listed twice. Member
                                            // IDs that do not resolve to a zone are skipped.
                                            if (SelectedZonesDictionary.ContainsKey(galaxyCCureZone.DeviceID))
                                            {
                                                SelectedZonesDictionary[galaxyCCureZone.DeviceID].Add(galaxyCCureZone.ZoneIndex);
                                            }
                                            else
                                            {
                                                SelectedZonesDictionary.Add(galaxyCCureZone.DeviceID, new List<int> { galaxyCCureZone.ZoneIndex });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            galaxyCCureZone = ClientServerConnection.Instance.FindObject(objectKey as ObjectKey, false) as GalaxyCCureZone;
                            if (null != galaxyCCureZone)
                            {
                                // The zone is put in its own map, so the group request after the
                                // loop does not include it.
                                Dictionary<int, List<int>> singleZoneDictionary = new Dictionary<int, List<int>>();
                                singleZoneDictionary.Add(galaxyCCureZone.DeviceID, new List<int> { galaxyCCureZone.ZoneIndex });
                                GalaxyZoneBypassEventArgs args2 = new GalaxyZoneBypassEventArgs(null, singleZoneDictionary);
                                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                                                                   new object[] { galaxyCCureZone, args2, true });
                            }
                        }
                    }

                    // The last group zone found is passed as the target for the whole map, which may
                    // hold several panels.
                    if ((SelectedZonesDictionary.Count > 0) && (null != lastGroupZone))
                    {
                        // Sent only if some group yielded a zone, as one request covering every
                        // selected group.
                        GalaxyZoneBypassEventArgs galaxyZoneBypassEventArgsLocal = new GalaxyZoneBypassEventArgs(null, SelectedZonesDictionary);
                        ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                                                               new object[] { lastGroupZone, galaxyZoneBypassEventArgsLocal, true });
                    }
                }
            }
            catch (Exception exp)
            {
                // Exceptions are written to the trace and not rethrown, so the caller sees the
                // same null result as on success.
                Trace.WriteLine(exp.Message);
            }


            return null;
        }
    }


    /// <summary>
    /// Defines the bypass zone command action for the Galaxy zone
    /// </summary>
    public class BypassZoneAction : SetPropertyActionBase, IActionConfiguration
    {
        /// <summary>
        /// The command targets GalaxyCCureZone and names this class as its configuration type, then
        /// becomes the action object that the base class works with.
        /// </summary>
        public BypassZoneAction()
        {
            BypassZoneCommand cmd = new BypassZoneCommand();

            cmd.TargetType = typeof(GalaxyCCureZone).FullName;
            cmd.ConfigurationType = typeof(BypassZoneAction).FullName;
            this.ActionObject = cmd;
        }

        /// <summary>
        /// Passes through the base editor unchanged.
        /// </summary>
        public override System.Windows.Forms.Control Editor
        {
            get
            {
                return base.Editor;
            }
        }
    }
}
