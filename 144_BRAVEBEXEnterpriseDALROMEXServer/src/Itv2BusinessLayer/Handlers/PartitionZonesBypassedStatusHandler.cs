/*
 * Keeps the stored zone-bypass status of a partition in step with panel reports. The partition is
 * found by number within the reporting panel and skipped if it is absent or disabled. The
 * protocol's Yes/No value is then translated into ZonesBypassed or NoZonesBypassed. A change is
 * persisted and journalled only when it differs from the stored status, so a panel resending the
 * same state produces no duplicate journal entries. Failures are logged and, like every other
 * path, yield MessageHandlingReturnType.Default.
 */
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// The partition zones bypassed status handler.
    /// </summary>
    internal class PartitionZonesBypassedStatusHandler : IHandler
    {
        /// <summary>
        /// The handle.
        /// </summary>
        /// <param name="panel">
        /// The panel.
        /// </param>
        /// <param name="values">
        /// The values.
        /// </param>
        /// <returns>
        /// The <see cref="MessageHandlingReturnType"/>.
        /// </returns>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // Wrapping the whole body means a malformed message never propagates to the caller; it
            // is only logged.
            try
            {
                // The value must be a boxed int; any other numeric type fails the unboxing cast
                // and is handled by the catch block.
                var partition = (int)values["Partition"];

                var partitionObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.
                    FindPartitionByPartitionNumberAndPanelGuid(
                    partition, panel.Guid);

                // Returning here skips the alarm filter check and the status cast entirely.
                if (partitionObject == null || !partitionObject.Enabled)
                {
                    return MessageHandlingReturnType.Default;
                }

                PartitionZoneBypassStatusProtocolEnum partitionZoneBypassStatus =
                    (PartitionZoneBypassStatusProtocolEnum)values["Status"];

                var panelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);

                NotificationUtility notificationUtility = new NotificationUtility();
                PersistMessage pmMessage;
                // Uses the ZoneBypass alarm type, and pmMessage is computed whether or not the
                // status ends up changing.
                notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneBypass, out pmMessage);

                // A status that is neither Yes nor No leaves the partition untouched.
                if (partitionZoneBypassStatus == PartitionZoneBypassStatusProtocolEnum.Yes)
                {
                    // For example, ZonesBypassed already stored plus a Yes report means nothing is
                    // written or journalled.
                    if (partitionObject.ZoneBypassStatus != PartitionZoneBypassStatusEnum.ZonesBypassed)
                    {
                        // The change is persisted first and then journalled, so the journal
                        // reflects a change already applied; only the ZoneBypassStatus field is
                        // updated.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(partitionObject.ObjectKey, new[] { "ZoneBypassStatus" }, new object[] { PartitionZoneBypassStatusEnum.ZonesBypassed });
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPartitionZonesBypassedStatusActivity(partitionObject, panelObject, PartitionZoneBypassStatusEnum.ZonesBypassed, pmMessage);
                    }
                }
                else if (partitionZoneBypassStatus == PartitionZoneBypassStatusProtocolEnum.No)
                {
                    // Same comparison for the No case, guarding against repeated reports that no
                    // zones are bypassed.
                    if (partitionObject.ZoneBypassStatus != PartitionZoneBypassStatusEnum.NoZonesBypassed)
                    {
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.UpdatePartition(partitionObject.ObjectKey, new[] { "ZoneBypassStatus" }, new object[] { PartitionZoneBypassStatusEnum.NoZonesBypassed });
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPartitionZonesBypassedStatusActivity(partitionObject, panelObject, PartitionZoneBypassStatusEnum.NoZonesBypassed, pmMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message carries only ex.Message and goes to both the error and trace logs.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: PartitionZonesBypassedStatusHandler.Handle().  Exception Details: {0}", ex.Message);

                Itv2ServerHelper.WriteErrorLog(message);
                Itv2ServerHelper.WriteTraceLog(message);
            }

            return MessageHandlingReturnType.Default;
        }

        /// <summary>
        /// The get handle type.
        /// </summary>
        /// <returns>
        /// The <see cref="MessageHandlingReturnType"/>.
        /// </returns>
        public MessageHandlingReturnType GetHandleType()
        {
            // Constant, the same as Handle's result.
            return MessageHandlingReturnType.Default;
        }
    }
}
