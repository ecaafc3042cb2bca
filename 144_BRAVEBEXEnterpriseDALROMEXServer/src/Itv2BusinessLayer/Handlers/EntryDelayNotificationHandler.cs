/*
 * Journals entry delay start and stop events for an enabled partition of a panel. The Status text
 * is compared with the Stopped name: a match journals a stop, and any other status is treated as a
 * start whose Duration value is passed on as stored. Unknown or disabled partitions are ignored,
 * failures are logged, and Default is always returned.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    internal class EntryDelayNotificationHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // Both keys are read before the partition check, so a missing Partition or Status
                // throws even for partitions that would be skipped.
                int partition = (int)values["Partition"];
                string status = values["Status"].ToString();

                // Ignoring hardware partition and zone events if disabled - for the panel
                Itv2Partition itv2Partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                    .FindPartitionByPartitionNumberAndPanelId(partition, panel.ObjectId);
                if (itv2Partition != null && itv2Partition.Enabled)
                {
                    var utility = new NotificationUtility();
                    // The journalType from the alarm filter is passed to whichever journal call
                    // runs.
                    utility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.EntryDelay, out var journalType);

                    var partitionDSO = new CoreDSO(itv2Partition.ObjectKey) { ["Name"] = itv2Partition.Name };
                    var itv2PanelDSO = new CoreDSO(panel.ObjectKey) { ["Name"] = panel.Name };

                    DataServiceObject partitionObject = partitionDSO.ToDataServiceObject();
                    DataServiceObject itv2PanelObject = itv2PanelDSO.ToDataServiceObject();
                    // Exact text match with the Stopped name. Any other value, including an
                    // unexpected one, takes the start branch, which needs a Duration key or throws
                    // into the catch.
                    if (status == Itv2ProtocolEntryDelay.Stopped.ToString())
                    {
                        //Entry Delay stopped
                        Itv2ServerComponent.Itv2JournalHelperObject.EntryDelayStopped(partitionObject, itv2PanelObject, journalType);
                    }
                    else
                    {
                        //Entry Delay started                        
                        Itv2ServerComponent.Itv2JournalHelperObject.EntryDelayWithDuration(partitionObject, itv2PanelObject, values["Duration"], journalType);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "EntryDelayNotificationHandler.Handle().", panel.Name);
            }

            return MessageHandlingReturnType.Default;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
