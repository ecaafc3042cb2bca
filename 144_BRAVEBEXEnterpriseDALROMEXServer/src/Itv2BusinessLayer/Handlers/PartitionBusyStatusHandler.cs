/*
 * Turns a panel's busy or not-busy notification into the partition's stored ready state. Handle
 * reads the partition number and status from the values dictionary, finds the enabled partition
 * for this panel, and gets a persist message from the notification filter using the Readystate
 * alarm type. Busy maps to NotReady and NotBusy maps to Ready. Each is written and journaled only
 * when the stored ReadyState differs. Failures are logged with the panel name, and Default is
 * returned on every path.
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
    internal class PartitionBusyStatusHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // A missing key or a value that is not an int throws here, and the catch turns
                // that into a log entry.
                var partitionNumber = (int)values["Partition"]; //values should contain Partition
                var itv2Partition =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition
                        .FindPartitionByPartitionNumberAndPanelId(partitionNumber, panel.ObjectId);
                // A partition that is not found or is disabled ends handling early, without
                // filtering or journaling.
                if (itv2Partition == null || !itv2Partition.Enabled)
                {
                    return MessageHandlingReturnType.Default;
                }

                //values should contain Status
                var status = (Itv2ProtocolLibrary.PartitionBusyStatusProtocolEnum)values["Status"];
                //do filter
                NotificationUtility filter = new NotificationUtility();
                JournalMessageContract.PersistMessage persistMessage;
                // The filter uses the same Readystate alarm type as the ready-status handler,
                // because this message updates the same ReadyState column.
                filter.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Readystate, out persistMessage);
                //end do filter

                CrossFireCore partition = new CrossFireCore(itv2Partition.ObjectKey)
                {
                    ["Name"] = itv2Partition.Name
                };

                CrossFireCore crossFirePanel = new CrossFireCore(panel.ObjectKey);
                crossFirePanel["Name"] = panel.Name;
                var partitionObject = partition.ToDataServiceObject();
                // The data objects carry only the key and Name for the journal calls.
                var panelDataObj = crossFirePanel.ToDataServiceObject();

                switch (status)
                {
                    // A busy partition is recorded as NotReady. For example, a stored Ready plus
                    // an incoming Busy gives one update and one journal entry, while a stored
                    // NotReady gives nothing.
                    case Itv2ProtocolLibrary.PartitionBusyStatusProtocolEnum.Busy:
                        if (itv2Partition.ReadyState != PartitionReadyStateEnum.NotReady)
                        {
                            // The column name and value are passed as parallel arrays, with one
                            // column and its matching new value.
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
                    // NotBusy is recorded as Ready, with the same compare-then-write rule.
                    case Itv2ProtocolLibrary.PartitionBusyStatusProtocolEnum.NotBusy:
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
                Utility.LogException(ex, "PartitionBusyStatusHandler.Handle().", panel.Name);
            }

            // Default is returned after success, after an early skip, and after a logged failure.
            return MessageHandlingReturnType.Default;
        }

        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
