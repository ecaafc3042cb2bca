/*
 * Applies the panel's per-user partition assignment flags to the stored partition-user mappings.
 * The map is keyed by user index, then by partition number. Each user must be above index 1 and be
 * found both in the panel user map and in the user-profile cache. For each partition number within
 * the panel's MaxPartitions, a true flag with no stored mapping creates and persists one, and a
 * false flag with a stored mapping deletes it. Flags that already match the stored state cause no
 * writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    /// <summary>
    /// Handler for the partition assignment message, driven through Handle with the panel and the
    /// decoded message values.
    /// </summary>
    internal class AccessCodePartitionAssignmentHandler : IHandler
    {
        private static readonly object locks = new object();

        /// <summary>
        /// Always ProceedToNext, so later handlers in the chain still see the same message.
        /// </summary>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.ProceedToNext;
        }

        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // If the panel's object id is unknown, nothing is changed and the chain simply
                // continues.
                Itv2IntrusionPanel panelData = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                if (panelData == null) return MessageHandlingReturnType.ProceedToNext;

                // The entry must exist and hold exactly this nested dictionary type. Otherwise the
                // lookup or the cast throws, the catch below logs it, and no user is processed.
                var userAssignmentMapping = (Dictionary<int, Dictionary<int, bool>>)values["UserPartitionAssignmentMappingData"];

                foreach (var userAssignment in userAssignmentMapping)
                {
                    int key;
                    // The key is already an int, so the string round trip returns the same number.
                    // Indices 0 and 1 are skipped: user 1 is ignored, while user 2 goes on.
                    int.TryParse(userAssignment.Key.ToString(), out key);
                    if (key <= 1) continue;

                    var partitionAssignmentMapping = userAssignment.Value;
                    // A user index with no stored panel user map, or with no cached profile, is
                    // skipped without touching its partitions.
                    var user = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelUserMapByPanelIdAndUserIndex(panel.ObjectId, Convert.ToInt32(userAssignment.Key));
                    if (user == null) continue;
                    var userData = ServerComponentKnownObjects.Instance.Itv2Cache.UserProfile.Get(user.ObjectID);
                    if (userData == null) continue;
                    foreach (var partitionAssignment in partitionAssignmentMapping)
                    {
                        // Partition numbers above the panel's limit are ignored: with
                        // MaxPartitions 8, partition 9 is skipped. Numbers at or below the limit,
                        // including 0, go on to the lookup.
                        if (partitionAssignment.Key > panelData.MaxPartitions) continue;

                        var partitionData = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(Convert.ToInt32(partitionAssignment.Key), panel.ObjectId);


                        // Lookup uses the cached profile's ObjectID and the partition GUID.
                        // Whether a mapping exists decides create versus delete below.
                        PartitionUserMapping mapping = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionUserMapByUserIdAndPartitionGuid(userData.ObjectID, partitionData.GUID);
                        // if user not assigned to partition, assign it to partition
                        if (mapping == null)
                        {
                            // A missing mapping with a false flag is already in the wanted state.
                            if (!partitionAssignment.Value) continue;
                            // New, not yet persisted object; if creation yields nothing this
                            // partition is skipped.
                            PartitionUserMapping mappingNew = ClientServerConnection.Instance.CreateObject(typeof(PartitionUserMapping)) as PartitionUserMapping;

                            if (mappingNew == null) continue;

                            // For group 3 and user index 5 the name becomes
                            // "Partition_User_Link_Partition_3_User_5".
                            mappingNew.Name = "Partition_User_Link_Partition_" + (partitionData.GroupNumber.ToString()) + "_User_" + Convert.ToInt32(user.UserIndex);
                            mappingNew.UserObjectType = typeof(Itv2IntrusionUsers).ToString();
                            mappingNew.UserNumber = Convert.ToInt32(user.UserIndex);
                            mappingNew.UserObjectID = userData.ObjectID;
                            mappingNew.PartitionObjectType = typeof(Itv2IntrusionPartition).ToString();
                            mappingNew.PartitionGUID = partitionData.GUID;
                            mappingNew.PartitionObjectID = partitionData.ObjectId;
                            // DeviceID ties the mapping to this panel's object id.
                            mappingNew.DeviceID = panel.ObjectId;

                            // Success is logged only when both Exception and Fault are null. A
                            // failed persist is not logged, and the loop continues with the next
                            // partition.
                            var result = ClientServerConnection.Instance.PersistObject(mappingNew);
                            if (result.Exception == null && result.Fault == null)
                                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Partition: {0}, User: {1} assignment created successfully for Panel: {2}", partitionData.GroupNumber, mappingNew.UserNumber, panel.ObjectId));
                        }
                        // if user is assigned the partiton, remove partition assignment
                        else
                        {
                            // Mapping exists and the flag is true, so the assignment already
                            // holds.
                            if (partitionAssignment.Value) continue;

                            var resultdelete = ClientServerConnection.Instance.DeleteObject(mapping.ObjectKey);
                            if (resultdelete.Exception == null && resultdelete.Fault == null)
                                ITV2ServerHelper.WriteTraceLog("Partition user mapping deleted successfully");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends processing of the rest of the map. It is logged with the panel
                // name, and the handler still returns ProceedToNext.
                e.LogException("AccessCodePartitionAssignmentHandler.Handle().", panel.Name);
            }
            return MessageHandlingReturnType.ProceedToNext;
        }
    }
}
