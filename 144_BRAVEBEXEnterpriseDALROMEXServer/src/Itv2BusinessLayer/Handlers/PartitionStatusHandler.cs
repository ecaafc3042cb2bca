/*
 * Applies a bulk partition-status report from a panel to the stored partitions. The values
 * dictionary holds a map from partition number to an array of status flags. Each enabled partition
 * found for this panel is processed in turn. First, the second flag is checked for NotPresent,
 * which forces NotReady. Then every flag in the array is mapped onto the ArmStatus, ReadyState,
 * AlarmInMemoryStatus or AlarmState column, and each write happens only when the stored value
 * differs. Only some of these writes are journaled, and none pass a persist message. A single try
 * wraps the whole loop, so one failure stops the remaining partitions, and ProceedToNext is
 * returned on every path.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using lib = ITV2ProtocolLibrary;
using ObjectsCF = LanneDex.CrossFire.Common.Objects;
using DataServiceLayer = LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectDefinitionColumns = LanneDex.CrossFire.Common.ObjectDefinitions.ObjectDefinitionColumns;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    //PartitionStatusHandler
    internal class PartitionStatusHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // The key of each entry is the partition number and the value is that partition's
                // status flags. A missing key or a different runtime type throws, which abandons
                // the whole report.
                var partitionsStatus =
                    (Dictionary<int, lib.Itv2ProtocolPartitionStatus[]>)values["PartitionStatus"];
                foreach (var itv2ProtocolPartitionStatuses in partitionsStatus)
                {
                    var itv2Partition =
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                            .FindPartitionByPartitionNumberAndPanelId(itv2ProtocolPartitionStatuses.Key, panel.ObjectId);
                    // The loop uses continue rather than return, so one unknown or disabled
                    // partition does not stop the others from being processed.
                    if (itv2Partition == null || !itv2Partition.Enabled)
                    {
                        continue;
                    }

                    // The key-and-Name data objects are rebuilt for each partition, because the
                    // journal calls below need that partition's own key.
                    DataServiceLayer.CoreDSO partition = new DataServiceLayer.CoreDSO(itv2Partition.ObjectKey)
                    {
                        ["Name"] = itv2Partition.Name
                    };

                    DataServiceLayer.CoreDSO crossFirePanel = new DataServiceLayer.CoreDSO(panel.ObjectKey);
                    crossFirePanel["Name"] = panel.Name;
                    var partitionObject = partition.ToDataServiceObject();
                    var panelDataObj = crossFirePanel.ToDataServiceObject();
                    var statuses = itv2ProtocolPartitionStatuses.Value;
                    // Only the element at index 1 is tested here. An array with fewer than two
                    // elements throws IndexOutOfRangeException, which the outer catch logs, and no
                    // later partitions are processed. This write stores the enum as an int and is
                    // journaled without a persist message.
                    if ((statuses[1] == lib.Itv2ProtocolPartitionStatus.NotPresent) && (itv2Partition.ReadyState != PartitionReadyStateEnum.NotReady))
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                            .UpdatePartition(itv2Partition.ObjectKey,
                                new[] {ObjectDefinitionColumns.ReadyState.ToString()},
                                new object[] { (int)PartitionReadyStateEnum.NotReady });
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper
                            .JournalPartitionReadyStateActivity(partitionObject, panelDataObj,
                                                                PartitionReadyStateEnum.NotReady);
                    }

                    // Flags are handled in array order against the partition state as loaded
                    // before the loop. A later flag is compared with that loaded value, not with
                    // what an earlier flag just wrote, so one array can cause several writes to
                    // the same column.
                    foreach (var partitionStatus in statuses)
                    {
                        // Flags without a case here, including NotPresent, leave the partition
                        // unchanged.
                        switch (partitionStatus)
                        {
                            // The arm-state cases only update ArmStatus and write no journal
                            // entry. For example, with a stored Set, a PartitionDisarmed flag
                            // writes Unset.
                            case lib.Itv2ProtocolPartitionStatus.PartitionDisarmed:
                                if (itv2Partition.PartitionArmedState != PartitionArmedStateEnum.Unset)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.ArmStatus.ToString()},
                                            new object[] { (int)PartitionArmedStateEnum.Unset });
                                }

                                break;
                            case lib.Itv2ProtocolPartitionStatus.PartitionArmed:
                                if (itv2Partition.PartitionArmedState != PartitionArmedStateEnum.Set)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.ArmStatus.ToString()},
                                            new object[] { (int)PartitionArmedStateEnum.Set });
                                }

                                break;
                            // Exit delay and entry delay share one case that marks the partition
                            // Ready. Unlike ReadyToArm below, this case writes no journal entry.
                            case lib.Itv2ProtocolPartitionStatus.ExitDelay:
                            case lib.Itv2ProtocolPartitionStatus.EntryDelay:
                                if (itv2Partition.ReadyState != PartitionReadyStateEnum.Ready)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.ReadyState.ToString()},
                                            new object[] { (int)PartitionReadyStateEnum.Ready });
                                }

                                break;
                            // All-instant and stay arming each store their own arm-state value,
                            // also without journaling.
                            case lib.Itv2ProtocolPartitionStatus.AllInstantArmed:
                                if (itv2Partition.PartitionArmedState != PartitionArmedStateEnum.AllInstantArm)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.ArmStatus.ToString()},
                                            new object[] { (int)PartitionArmedStateEnum.AllInstantArm });
                                }

                                break;
                            case lib.Itv2ProtocolPartitionStatus.StayArmed:
                                if (itv2Partition.PartitionArmedState != PartitionArmedStateEnum.Stay)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.ArmStatus.ToString()},
                                            new object[] { (int)PartitionArmedStateEnum.Stay });
                                }

                                break;
                            // ReadyToArm is the only ready-state flag in the loop that both
                            // updates and journals.
                            case lib.Itv2ProtocolPartitionStatus.ReadyToArm:
                                if (itv2Partition.ReadyState != PartitionReadyStateEnum.Ready)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.ReadyState.ToString()},
                                            new object[] {(int)PartitionReadyStateEnum.Ready});
                                    Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                        .JournalPartitionReadyStateActivity(partitionObject, panelDataObj, 
                                        PartitionReadyStateEnum.Ready);
                                }

                                break;
                            // The alarm-in-memory flags update the column and journal the new
                            // value through the overload that takes no persist message.
                            case lib.Itv2ProtocolPartitionStatus.AlarmsInMemory:
                                if (itv2Partition.AlarmInMemoryStatus != PartitionAlarmInMemoryStatusEnum.AlarmsInMemory)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.AlarmInMemoryStatus.ToString()},
                                            new object[] { (int)PartitionAlarmInMemoryStatusEnum.AlarmsInMemory });
                                    Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                        .JournalPartitionAlarmInMemoryStatusActivity(partitionObject, panelDataObj,
                                            PartitionAlarmInMemoryStatusEnum.AlarmsInMemory);
                                }

                                break;
                            // A non-alarm-in-memory flag clears the stored state to
                            // NoAlarmsInMemory, again only on a change.
                            case lib.Itv2ProtocolPartitionStatus.NonAlarmInMemory:
                                if (itv2Partition.AlarmInMemoryStatus != PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.AlarmInMemoryStatus.ToString()},
                                            new object[] { (int)PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory });
                                    Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                        .JournalPartitionAlarmInMemoryStatusActivity(partitionObject, panelDataObj,
                                            PartitionAlarmInMemoryStatusEnum.NoAlarmsInMemory);
                                }

                                break;
                            // The in-alarm and not-in-alarm flags drive AlarmState between Alarm
                            // and Normal, journaling each change.
                            case lib.Itv2ProtocolPartitionStatus.PartitionInAlarm:
                                if (itv2Partition.AlarmState != PartitionAlarmStateEnum.Alarm)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.AlarmState.ToString()},
                                            new object[] {(int)PartitionAlarmStateEnum.Alarm});
                                    Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                        .JournalPartitionAlarmStateActivity(partitionObject, panelDataObj,
                                                                   PartitionAlarmStateEnum.Alarm);
                                }

                                break;
                            case lib.Itv2ProtocolPartitionStatus.PartitionNotInAlarm:
                                if (itv2Partition.AlarmState != PartitionAlarmStateEnum.Normal)
                                {
                                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                                        .UpdatePartition(itv2Partition.ObjectKey,
                                            new[] {ObjectDefinitionColumns.AlarmState.ToString()},
                                            new object[] {(int)PartitionAlarmStateEnum.Normal});
                                    Itv2ServerComponent.IntrusionFrameworkJournalHelper
                                        .JournalPartitionAlarmStateActivity(partitionObject, panelDataObj,
                                                                  PartitionAlarmStateEnum.Normal);
                                }

                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "PartitionStatusHandler.Handle().", panel.Name);
            }

            // ProceedToNext is returned after both success and a logged failure, matching
            // GetHandleType.
            return MessageHandlingReturnType.ProceedToNext;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
