/*
 * Records a panel's ready-to-arm notification as the partition's stored ready state. Handle reads
 * the partition number and status from the values dictionary, finds the enabled partition for this
 * panel, and gets a persist message from the notification filter using the Readystate alarm type.
 * NotReadyToArm maps to NotReady and ReadyToArm maps to Ready. Each is written and then journaled
 * only when the stored ReadyState differs. Exceptions are logged with the panel name, and Default
 * is returned on every path.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using JournalMessageContract = BRAVEBEX.Intrusion.Common.JournalMessageContract;
using Itv2ProtocolLibrary = ITV2ProtocolLibrary;
using CrossFireCore = LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
using ObjectDefinitionColumns = LanneDex.CrossFire.Common.ObjectDefinitions.ObjectDefinitionColumns;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    /// <summary>
    /// PartitionReadyStatusNotificationHandler
    /// </summary>
    internal class PartitionReadyStatusNotificationHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // A missing Partition key or a value that is not an int throws, and the catch
                // below logs it.
                var partitionNumber = (int)values["Partition"]; //values should contain Partition
                var itv2Partition =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                        .FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId);
                // Absent or disabled partitions are ignored without a log entry.
                if (itv2Partition == null || !itv2Partition.Enabled)
                {
                    return MessageHandlingReturnType.Default;
                }

                //values should contain Status
                var status = (Itv2ProtocolLibrary.PartitionReadyStatusEnum)values["Status"];
                //do filter
                NotificationUtility filter = new NotificationUtility();
                JournalMessageContract.PersistMessage persistMessage;
                // The persist message comes from the filter for this panel and the Readystate
                // alarm type, and it is forwarded to the journal call unchanged.
                filter.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Readystate, out persistMessage);
                //end do filter

                CrossFireCore partition = new CrossFireCore(itv2Partition.ObjectKey)
                {
                    ["Name"] = itv2Partition.Name
                };

                // These key-and-Name objects are what the journal helper receives for the
                // partition and the panel.
                CrossFireCore crossFirePanel = new CrossFireCore(panel.ObjectKey);
                crossFirePanel["Name"] = panel.Name;
                var partitionObject = partition.ToDataServiceObject();
                var panelDataObj = crossFirePanel.ToDataServiceObject();

                // Status values other than the two handled here fall through with no effect.
                switch (status)
                {
                    case Itv2ProtocolLibrary.PartitionReadyStatusEnum.NotReadyToArm:
                        // The write happens only on a change. For example, a stored Ready plus an
                        // incoming NotReadyToArm gives one update and one journal entry, while a
                        // repeated NotReadyToArm gives none.
                        if (itv2Partition.ReadyState != PartitionReadyStateEnum.NotReady)
                        {
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                .UpdatePartition(itv2Partition.ObjectKey,
                                    new[] { ObjectDefinitionColumns.ReadyState.ToString() },
                                    new object[] { PartitionReadyStateEnum.NotReady });
                            //use persistMessage
                            Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                .JournalPartitionReadyStateActivity(partitionObject, panelDataObj,
                                                                    PartitionReadyStateEnum.NotReady, persistMessage);
                        }

                        break;
                    // ReadyToArm sets Ready under the same compare-then-write rule, and the update
                    // again runs before the journal call.
                    case Itv2ProtocolLibrary.PartitionReadyStatusEnum.ReadyToArm:
                        if (itv2Partition.ReadyState != PartitionReadyStateEnum.Ready)
                        {
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                .UpdatePartition(itv2Partition.ObjectKey,
                                    new[] { ObjectDefinitionColumns.ReadyState.ToString() },
                                    new object[] { PartitionReadyStateEnum.Ready });
                            Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                .JournalPartitionReadyStateActivity(partitionObject, panelDataObj,
                                    PartitionReadyStateEnum.Ready, persistMessage);
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "PartitionReadyStatusNotificationHandler.Handle().", panel.Name);
            }

            // Default is returned in all cases, which matches GetHandleType.
            return MessageHandlingReturnType.Default;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
