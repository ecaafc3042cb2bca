/*
 * Applies an output activation message to a panel's stored outputs. The output number selects an
 * output type. For each listed partition, the panel's outputs of that type are narrowed to those
 * linked to that partition. Each enabled match whose stored active status differs from the
 * received status is updated and then journaled together with name-only copies of the output and
 * the panel. A message without a Partitions entry changes nothing, and any exception is logged;
 * both paths return Default.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ITV2ProtocolLibrary;

    using ServerComponentHelpers;

    using LanneDex.CrossFire.Common.DataServiceLayer;

    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using BRAVEBEX.Intrusion.Common.JournalMessageContract;

    /// <summary>
    /// Handles all Output Activation messages.
    /// </summary>
    internal class OutputActivationHandler : IHandler
    {
        /// <summary>
        /// Be able to handle Output Activation messages.
        /// </summary>
        /// <param name="panel">Panel that sent the message.</param>
        /// <param name="values">Received values.</param>
        /// <returns>Direct it to the next message.</returns>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // Without a Partitions key, the message is ignored entirely, and the output number
                // and status are never read.
                if (values.ContainsKey("Partitions"))
                {
                    int outputNumber = Convert.ToInt32(values["OutputNumber"]);
                    OutputStatus outputStatus = (OutputStatus)values["Status"];
                    // Ancillary is also the fallback: an output number outside 1 to 4, such as 5
                    // or 0, leaves the type as Ancillary.
                    ITV2OutputTypeEnum outputType = ITV2OutputTypeEnum.Ancillary;
                    switch (outputNumber)
                    {
                        case 1:
                            outputType = ITV2OutputTypeEnum.Ancillary;
                            break;
                        case 2:
                            outputType = ITV2OutputTypeEnum.Open;
                            break;
                        case 3:
                            outputType = ITV2OutputTypeEnum.Access;
                            break;
                        case 4:
                            outputType = ITV2OutputTypeEnum.Smoke;
                            break;
                    }

                    // These outputs are loaded once, before the partition loop, and reused as the
                    // type-filtered candidate set for every partition.
                    Itv2Output[] outputsBasedOnOutputType = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputObjectByOutputTypeAndDeviceId(outputType, panel.ObjectId).ToArray();
                    foreach (int partition in (List<int>)values["Partitions"])
                    {
                        var itv2Partition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId(partition, panel.ObjectId);
                        // If the partition lookup returns null, reading its GUID throws, which
                        // ends processing of all remaining partitions in the catch block.
                        DataServiceObject[] outputLinks = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindPartitionOutputLinkByPartitionGuidAndDeviceId(itv2Partition.GUID, panel.ObjectId).ToArray();
                        // Only links that are PartitionOutputLink instances contribute an
                        // OutputGUID; other DataServiceObject types become null under the as-cast
                        // and are filtered out. The query is deferred, so it runs again for each
                        // Contains check below.
                        var outputGuids = outputLinks.Select(l => new { dsoLink = l, partitionOutputLink = l as PartitionOutputLink }).Where(d => d.partitionOutputLink != null).Select(d => d.partitionOutputLink.OutputGUID);
                        Itv2Output[] itv2Outputs = outputsBasedOnOutputType.Where(o => outputGuids.Contains(o.GUID)).ToArray();

                        if (itv2Outputs.Length > 0)
                        {
                            foreach (var item in itv2Outputs)
                            {
                                if (item != null && item.Enabled)
                                {
                                    // The output and the panel are wrapped as name-only data
                                    // service objects because the journal call takes
                                    // DataServiceObject arguments.
                                    CoreDSO outputCoreDSO = new CoreDSO(item.ObjectKey);
                                    outputCoreDSO["Name"] = item.Name;
                                    CoreDSO deviceCoreDSO = new CoreDSO(panel.ObjectKey);
                                    deviceCoreDSO["Name"] = panel.Name;
                                    DataServiceObject outputDSO = outputCoreDSO.ToDataServiceObject();
                                    DataServiceObject deviceDSO = deviceCoreDSO.ToDataServiceObject();
                                    NotificationUtility notificationUtility = new NotificationUtility();
                                    PersistMessage persistMessage;
                                    // The alarm filter for Panel_OutputLines_44 is checked for
                                    // every enabled output, even when no status change follows.
                                    // Its persistMessage result is passed to the journal call.
                                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Panel_OutputLines_44, out persistMessage);
                                    if (outputStatus == OutputStatus.OutputActive)
                                    {
                                        // Comparing with the stored status avoids a redundant
                                        // write and a duplicate journal entry when the panel
                                        // repeats a state that is already recorded.
                                        if (item.ActiveStatus != OutputActiveStatusEnum.Active)
                                        {
                                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.UpdateOutput(item.ObjectKey, new string[] { "ActiveStatus" }, new object[] { OutputActiveStatusEnum.Active });
                                            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalOutputActiveInactiveActivity(outputDSO, deviceDSO, OutputActiveStatusEnum.Active, persistMessage);
                                        }
                                    }
                                    else if (outputStatus == OutputStatus.OutputInactive)
                                    {
                                        // Any received status other than OutputActive or
                                        // OutputInactive falls through both branches and changes
                                        // nothing.
                                        if (item.ActiveStatus != OutputActiveStatusEnum.Inactive)
                                        {
                                            ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.UpdateOutput(item.ObjectKey, new string[] { "ActiveStatus" }, new object[] { OutputActiveStatusEnum.Inactive });
                                            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalOutputActiveInactiveActivity(outputDSO, deviceDSO, OutputActiveStatusEnum.Inactive, persistMessage);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return MessageHandlingReturnType.Default;
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, nameof(OutputActivationHandler) + ".Handle().", panel.Name);
            }


            return MessageHandlingReturnType.Default;
        }

        /// <summary>
        /// Gets tye type of this handles.
        /// </summary>
        /// <returns>Just return defectly.</returns>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }

    }
}
