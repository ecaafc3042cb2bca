/*
 * Applies a panel's alarm-in-memory notification to the stored partition record. Handle reads the
 * partition number and status from the values dictionary, finds the partition by number and panel
 * id, and ignores it when it is absent or disabled. It then gets a persist message from the
 * notification filter and builds name-only data objects for the partition and the panel. For each
 * of the two known status values, it writes the new state and journals the change only when the
 * stored state differs. Any exception is logged with the panel name, and the method still returns
 * Default.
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
    /// PartitionAlarmInMemoryNotificationHandler
    /// </summary>
    internal class PartitionAlarmInMemoryNotificationHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // If the Partition key is missing, or the boxed value is not an int, an exception
                // is thrown and caught below, so the notification is dropped and logged.
                var partitionNumber = (int)values["Partition"]; //values should contain Partition
                var itv2Partition =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                        .FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId);
                // Unknown or disabled partitions are skipped quietly, with no log entry and no
                // journal entry.
                if (itv2Partition == null || !itv2Partition.Enabled)
                {
                    return MessageHandlingReturnType.Default;
                }

                //values should contain Status
                var status = (Itv2ProtocolLibrary.PartitionAlarmInMemoryStatusEnum)values["Status"];
                //do filter
                NotificationUtility filter = new NotificationUtility();
                JournalMessageContract.PersistMessage persistMessage;
                // The persist message is requested for this panel and the AlarmInMemory alarm
                // type, then passed unchanged to whichever journal call runs below.
                filter.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.AlarmInMemory, out persistMessage);
                //end do filter
                CrossFireCore partition = new CrossFireCore(itv2Partition.ObjectKey)
                {
                    ["Name"] = itv2Partition.Name
                };

                // The journal helper receives these small objects, which carry only the object key
                // and Name, rather than the full partition and panel records.
                CrossFireCore crossFirePanel = new CrossFireCore(panel.ObjectKey);
                crossFirePanel["Name"] = panel.Name;
                var partitionObject = partition.ToDataServiceObject();
                var panelDataObj = crossFirePanel.ToDataServiceObject();
                // A status outside the two cases below leaves the switch with no update and no
                // journal entry.
                switch (status)
                {
                    case Itv2ProtocolLibrary.PartitionAlarmInMemoryStatusEnum.AlarmInMemory:
                        // Comparing against the stored state means only a real transition causes a
                        // write. For example, a stored NoAlarmsInMemory plus an incoming
                        // AlarmInMemory gives one update and one journal entry, while a repeat of
                        // the same message gives neither.
                        if (itv2Partition.AlarmInMemoryStatus !=
                            PartitionAlarmInMemoryStatusEnum.AlarmsInMemory)
                        {
                            // The update runs before the journal call, so if the update throws,
                            // control jumps to the catch and no journal entry is written.
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                .UpdatePartition(itv2Partition.ObjectKey,
                                    new[] { ObjectDefinitionColumns.AlarmInMemoryStatus.ToString() },
                                    new object[] { PartitionAlarmInMemoryStatusEnum.AlarmsInMemory });
                            //use persistMessage
                            Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                .JournalPartitionAlarmInMemoryStatusActivity(partitionObject, panelDataObj,
                                                                          PartitionAlarmInMemoryStatusEnum.AlarmsInMemory, persistMessage);
                        }

                        break;
                    case Itv2ProtocolLibrary.PartitionAlarmInMemoryStatusEnum.NoAlarmInMemory:

                        // This is the mirror of the case above: the state becomes NoAlarmsInMemory
                        // only when the stored value differs.
                        if (itv2Partition.AlarmInMemoryStatus != PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory)
                        {
                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                .UpdatePartition(itv2Partition.ObjectKey,
                                    new[] { ObjectDefinitionColumns.AlarmInMemoryStatus.ToString() },
                                    new object[] { PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory });
                            Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                .JournalPartitionAlarmInMemoryStatusActivity(partitionObject, panelDataObj,
                                                                          PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory, persistMessage);
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "PartitionAlarmInMemoryNotificationHandler.Handle().", panel.Name);
            }

            // Default is returned whether the work completed, was skipped, or failed, which
            // matches GetHandleType.
            return MessageHandlingReturnType.Default;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
