/*
 * Decides whether a "Bypass" context-menu entry is shown for the current selection and, when run,
 * creates a ZoneBypassManualAction for each zone it resolves. ShowOnContextMenu checks every
 * selected group through ClientUtility.CanShowInContextMenuForZoneGroup. It builds one
 * parameterised OR filter from the selected zone keys and loads those zones in a single query.
 * Each loaded zone must be enabled, not already bypassed and bypassable, and its panel must be
 * enabled and ready. Execute walks the same selection. A group key is expanded through its
 * GroupMember rows into zones on online panels. A key that resolves directly to a zone is used as
 * is.
 */
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Objects;
using System;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class BypassZoneClientComponent : ManualActionExecutor
    {
        /// <summary>
        /// The base receives the label "Bypass", no icon, a fresh BypassZoneCommand as its
        /// cause-list action, and true.
        /// </summary>
        public BypassZoneClientComponent()
          : base("Bypass", (Icon)null, (ICauseListAction)new BypassZoneCommand(), true)
        {
        }

        public override bool ShowOnContextMenu
        {
            get
            {
                // With no selection keys the getter falls through to the final return false.
                if (this.ClientComponent.DataObjectKeys != null)
                {
                    string whereClause = string.Empty;
                    var args = new System.Collections.Generic.List<object>();
                    // zoneCount only decides when the OR separator is needed; groupOk records that
                    // at least one group passed its check.
                    int zoneCount = 0;
                    bool groupOk = false;
                    foreach (ObjectKey dataObjectKey in this.ClientComponent.DataObjectKeys)
                    {
                        if (dataObjectKey.ClassType == typeof(Itv2CCureZone))
                        {
                            // The separator is added before every zone after the first, so the
                            // filter never ends with " OR ".
                            if (zoneCount > 0)
                                whereClause += " OR ";
                            whereClause += "ObjectID = ?";
                            // Only the first identifier value is bound. For example, zones 5 and 9
                            // give the filter "ObjectID = ? OR ObjectID = ?" with arguments [5,
                            // 9].
                            args.Add(dataObjectKey.ObjectIdentifier.Values[0]);
                            ++zoneCount;
                        }
                        else if (dataObjectKey.ClassType == typeof(Group))
                        {
                            // Every selected group must pass; the selected zones are still
                            // checked below.
                            if (!ClientUtility.CanShowInContextMenuForZoneGroup(dataObjectKey))
                                return false;
                            groupOk = true;
                        }                        
                    }
                    // An empty filter means no zones were selected; the entry then rests on the groups.
                    if (string.IsNullOrEmpty(whereClause))
                        return groupOk;
                    // If the lookup yields anything other than a DataServiceCollection, the getter
                    // ends in false.
                    if (ClientServerConnection.Instance.FindCollection(typeof(Itv2CCureZone), whereClause, args.ToArray()) is DataServiceCollection collection)
                    {
                        // Reads the Enabled column by name and casts it to bool, so a single
                        // disabled zone hides the entry.
                        if (collection.Any(p => !(bool)p["Enabled"]))
                            return false;
                        foreach (Itv2CCureZone itv2CcureZone in collection)
                        {
                            if (itv2CcureZone.BypassStatus == ZoneBypassStatusEnum.Bypassed)
                                return false;
                            if (!itv2CcureZone.IsBypassable)
                                return false;
                            // The zone's panel is found through its DeviceID.
                            Itv2CCurePanel objectAsUndeleted = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(Itv2CCurePanel), new object[]{itv2CcureZone.DeviceID}), false) as Itv2CCurePanel;
                            // The panel must exist, be enabled and online, not be Synchronizing or
                            // SynchronizationFailed, and not be downloading firmware.
                            if (objectAsUndeleted == null || !objectAsUndeleted.Enabled || (objectAsUndeleted.OnlineStatus != OnlineStatusEnum.Online || objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || (objectAsUndeleted.SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed || objectAsUndeleted.FirmwareDownloadStatus == PanelFirmwareDownloadStatus.Download)))
                                return false;
                        }
                        // Also reached when the filter matched no rows; any selected groups have
                        // already passed by this point.
                        return true;
                    }
                }
                return false;
            }
        }

        protected override bool CanExecute()
        {
            return false;
        }

        public override object Execute(EventArgs args)
        {
            try
            {
                // With no client component nothing is done and null is still returned.
                if (this.ClientComponent != null)
                {
                    foreach (var key in this.ClientComponent.DataObjectKeys)
                    {

                        // Group keys are expanded member by member: each TargetObjectID is
                        // converted to int and looked up as a zone, and other member types are
                        // skipped.
                        if (ClientServerConnection.Instance.FindObject(key as ObjectKey) is Group groupObject)
                        {
                            if (ClientServerConnection.Instance.FindCollection(typeof (GroupMember), "GroupID = ?", groupObject.ObjectID) is IDataServiceCollection collection)
                            {
                                foreach (DataServiceObject dataServiceObject in (System.Collections.Generic.IEnumerable<DataServiceObject>) collection)
                                {
                                    if (dataServiceObject != null && ClientServerConnection.Instance.FindObject(typeof (Itv2CCureZone), Convert.ToInt32(dataServiceObject["TargetObjectID"])) is Itv2CCureZone itv2CcureZone)
                                    {
                                        Itv2CCurePanel itv2CcurePanel = ClientServerConnection.Instance.FindObject(new ObjectKey(typeof (Itv2CCurePanel), (object) itv2CcureZone.DeviceID)) as Itv2CCurePanel;
                                        // Here the only panel condition is being online, unlike
                                        // the fuller test in ShowOnContextMenu.
                                        if (itv2CcurePanel != null && itv2CcurePanel.OnlineStatus == OnlineStatusEnum.Online)
                                        {
                                            ZoneBypassManualAction bypassManualAction = new ZoneBypassManualAction(itv2CcureZone);
                                            // The action is constructed and its object-key
                                            // callback is unregistered right away.
                                            bypassManualAction.UnRegisterObjectKeyClientCallback();
                                        }
                                    }
                                }
                            }
                        }
                        // Every key is also tried as a zone, so a group key simply resolves to
                        // null here; a directly selected zone is used without any panel check.
                        Itv2CCureZone objectAsUndeleted = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as Itv2CCureZone;
                        if (objectAsUndeleted != null)
                        {
                            ZoneBypassManualAction bypassManualAction = new ZoneBypassManualAction(objectAsUndeleted);
                            bypassManualAction.UnRegisterObjectKeyClientCallback();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is traced, and any keys after the failing one are not
                // processed.
                Trace.WriteLine(ex.Message);
            }
            // The result is null on every path.
            return null;
        }
    }
}
