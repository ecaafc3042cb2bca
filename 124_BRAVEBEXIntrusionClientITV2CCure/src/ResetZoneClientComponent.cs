/*
 * Resets intrusion zones from a context menu. The zones can be picked directly or reached through
 * selected groups. ShowOnContextMenu checks each selected group with a client utility. It then
 * loads all selected zones in one query and requires each zone to be enabled, bypassed and
 * bypassable, on an enabled, online panel that is not synchronizing or downloading firmware.
 * Execute walks the selected keys and expands each group through its GroupMember rows into zones
 * whose panel is online. For each zone it creates a ZoneResetManualAction and then calls
 * UnRegisterObjectKeyClientCallback on it.
 */
using Microsoft.VisualBasic.CompilerServices;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    /// <summary>
    /// Manual action executor shown with the label "Reset"; the base receives a BypassZoneCommand,
    /// a null and true.
    /// </summary>
    public class ResetZoneClientComponent : ManualActionExecutor
    {
        public ResetZoneClientComponent() 
            : base("Reset", null, new BypassZoneCommand(), true)
        {
        }

        /// <summary>
        /// Returns false when there are no selected keys or when any group fails its check. With no
        /// zones selected, the result is whether at least one group passed. For example, a
        /// selection holding only panels gives false.
        /// </summary>
        public override bool ShowOnContextMenu
        {
            get
            {
                bool result;
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    // whereClause and lstParams grow together, so the nth "?" always matches the
                    // nth parameter; groupOk records that some group passed.
                    var whereClause = string.Empty;
                    var lstParams = new List<object>();
                    var iCounter = 0;
                    var groupOk = false;

                    foreach (ObjectKey objKey in this.ClientComponent.DataObjectKeys)
                    {
                        if (objKey.ClassType == typeof(Itv2CCureZone))
                        {
                            // Builds one "ObjectID = ?" term per zone, joined by OR, with the zone
                            // IDs as positional parameters in the same order.
                            // The separator goes before every zone term after the first, so only
                            // zone keys are counted.
                            if (iCounter > 0)
                                whereClause += " OR ";
                            whereClause += "ObjectID = ?";

                            // The first value of the object identifier is taken as the zone ID.
                            lstParams.Add(((object[])objKey.ObjectIdentifier.Values)[0]);
                            iCounter++;
                        }
                        else if (objKey.ClassType == typeof(Group))
                        {
                            // Every selected group must pass; the selected zones are still
                            // checked below.
                            if (!ClientUtility.CanShowInContextMenuForZoneGroup(objKey))
                                return false;
                            groupOk = true;
                        }

                    }

                    // An empty clause means no zones were selected; the entry then rests on the groups.
                    if (string.IsNullOrEmpty(whereClause))
                        return groupOk;
                    // For zones 5 and 9 this queries "ObjectID = ? OR ObjectID = ?" with
                    // parameters [5, 9], fetching both in one round trip.
                    var dataServiceCollection = ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureZone), whereClause, lstParams.ToArray()) as DataServiceCollection;
                    if (dataServiceCollection != null)
                    {

                        // A single disabled zone hides the entry before any per-zone or panel
                        // lookups run.
                        if (((IEnumerable<DataServiceObject>)dataServiceCollection).Any(p => (bool)p["Enabled"] == false))
                            return false;


                        foreach (DataServiceObject zone in dataServiceCollection)
                        {
                            // A zone is offered for reset only while it is bypassed and
                            // bypassable.
                            if ((ZoneBypassStatusEnum)zone["BypassStatus"] == ZoneBypassStatusEnum.NotBypassed)
                                return false;

                            if ((bool)zone["IsBypassable"] == false)
                                return false;

                            // The owning panel is looked up by the zone's DeviceID.
                            var panelObject = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel),
                                new object[] { zone["DeviceID"] }), false) as Itv2CCurePanel;

                            // Any missing, disabled, offline, synchronizing or
                            // firmware-downloading panel hides the entry for the whole selection.
                            if (panelObject == null || panelObject.Enabled == false ||
                                panelObject.OnlineStatus != BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online ||
                                panelObject.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.Synchronizing ||
                                panelObject.SynchronizationStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelSynchronizeStatus.StartSynchronization ||
                                panelObject.FirmwareDownloadStatus == BRAVEBEX.Enterprise.Common.IntrusionObjects.PanelFirmwareDownloadStatus.Download)
                                return false;
                        }

                        // Groups were already checked in the first loop, so passing every zone
                        // here is enough.
                        return true;
                    }
                    // Reached when the query result is not a DataServiceCollection.
                    result = false;
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        /// <summary>
        /// Always false, whatever is selected.
        /// </summary>
        protected override bool CanExecute()
        {
            return false;
        }

        /// <summary>
        /// Always returns null. Any exception is written to trace and stops processing of the keys
        /// that remain.
        /// </summary>
        public override object Execute(EventArgs args)
        {
            try
            {
                if (this.ClientComponent != null)
                {
                    foreach (object key in this.ClientComponent.DataObjectKeys)
                    {
                        // Each key is tried as a group first; for a zone key the lookup gives null
                        // and only the zone lookup below applies.
                        Group groupObject = ClientServerConnection.Instance.FindObject(key as ObjectKey) as Group;
                        {
                            if (groupObject != null)
                            {
                                // Loads the group's membership rows; TargetObjectID in each row
                                // names the member object.
                                var collection = 
                                    ClientServerConnection.Instance.FindCollection(
                                        typeof(GroupMember),
                                        "GroupID = ?",
                                        new object[] { groupObject.ObjectID }) as IDataServiceCollection;

                                if (collection != null)
                                {
                                    foreach (DataServiceObject item in collection)
                                    {
                                        if ( item != null )
                                        {
                                            // Members that are not zones give null here and are
                                            // skipped.
                                            var memberZone = ClientServerConnection.Instance.FindObject(
                                                typeof(Itv2CCureZone),
                                                Convert.ToInt32(item["TargetObjectID"])) as Itv2CCureZone;

                                            if (memberZone != null)
                                            {
                                                // Check the panel status
                                                Itv2CCurePanel panelObject =
                                                    ClientServerConnection.Instance.FindObject(
                                                    new ObjectKey(typeof(Itv2CCurePanel),
                                                    new object[] { memberZone.DeviceID })) as Itv2CCurePanel;
                                                // Only the panel's online status is checked here,
                                                // not the enabled or synchronization checks of
                                                // ShowOnContextMenu.
                                                if (panelObject != null &&
                                                    panelObject.OnlineStatus == BRAVEBEX.Intrusion.Common.ITV2Objects.OnlineStatusEnum.Online)
                                                {
                                                    // The reset action is created and its callback
                                                    // unregistered at once, so it is not left listening
                                                    // for later notifications.
                                                    var resetAction = new ZoneResetManualAction(memberZone);
                                                    resetAction.UnRegisterObjectKeyClientCallback();
                                                }
                                            }
                                        }

                                    }
                                }
                            }

                            // The same key is also tried as a zone, so directly selected zones are
                            // reset here; a group key yields null.
                            var zone = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as Itv2CCureZone;
                            if (zone != null)
                            {
                                var resetAction = new ZoneResetManualAction(zone);
                                resetAction.UnRegisterObjectKeyClientCallback();
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Only the message is kept; the stack trace is dropped.
                Trace.WriteLine(exception.Message);
            }

            return null;
        }
    }
}
