/*
 * Keeps a server-side cache of intrusion outputs in step with object-created, changed and deleted
 * notifications, and pushes changed output settings down to the panel that owns the output.
 * Constructing the controller registers the three callbacks. The create and delete handlers only
 * add to or remove from the cache. The change handler also finds the panel by the output's device
 * GUID and sorts the changed properties into one dictionary per configuration write type. Unless
 * the panel is synchronizing or importing, it then replays them in a single configuration session
 * that enters configuration mode, writes each entry, may delete an unused output, requests output
 * attributes after a type write, and exits configuration mode.
 */
using ITV2ProtocolLibrary;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using ITV2ServerHelper = BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ITV2ServerHelper;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers
{
    internal class Itv2OutputController : IDisposable
    {
        private readonly Itv2PanelController _controller;

        public Itv2OutputController(Itv2PanelController controller)
        {
            _controller = controller;
            RegisterCallbacks();
        }

        private void RegisterCallbacks()
        {
            // Each registration filters on the Itv2IntrusionOutput full type name. The create
            // callback is registered with WaitForExecution, while change and delete use
            // ExecuteAndForget.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectCreatedEventArgs),
                new[] {typeof (Itv2IntrusionOutput).FullName}, Itv2OutputObjectCreated, NotificationReturn.WaitForExecution);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectChangedEventArgs),
                new[] { typeof(Itv2IntrusionOutput).FullName }, Itv2OutputObjectChanged, NotificationReturn.ExecuteAndForget);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectDeletedEventArgs),
                new[] { typeof(Itv2IntrusionOutput).FullName }, Itv2OutputObjectDeleted, NotificationReturn.ExecuteAndForget);
        }

        private static void Itv2OutputObjectCreated(object sender, EventArgs eventArgs)
        {
            try
            {
                // Create notifications carry a CoreDSO that must be converted before use, unlike
                // the change and delete handlers, which cast the sender directly. A sender that is
                // not a CoreDSO, or that converts to something other than an output, is ignored.
                var output = (sender as CoreDSO)?.ToDataServiceObject() as Itv2IntrusionOutput;

                if (output == null)
                    return;

                ServerComponentKnownObjects.Instance.Itv2Cache.Output.AddOrUpdate(output);

            }
            catch (Exception ex)
            {
                // Only the exception message is logged and nothing is rethrown, so a bad
                // notification never escapes back into the connection's callback dispatch.
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: Itv2OutputController.Itv2OutputObjectCreated().  Exception Details: {0}", ex.Message));
            }
        }

        private static void Itv2OutputObjectDeleted(object sender, EventArgs eventArgs)
        {
            try
            {
                // A null eventArgs also ends the handler, even though removing from the cache
                // needs only the sender.
                if ((sender == null) || (eventArgs == null))
                    return;
                var output = sender as Itv2IntrusionOutput;
                if (output == null)
                    return;
                ServerComponentKnownObjects.Instance.Itv2Cache.Output.Remove(output);

            }
            catch (Exception ex)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                    "Exception: Itv2OutputController.Itv2PersonnelObjectDeleted().  Exception Details: {0}", ex.Message);
                // The same message goes to both the error log and the trace log.
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
        }

        private static void Itv2OutputObjectChanged(object sender, EventArgs eventArgs)
        {
            // The panel is declared outside the try so that the catch block can put the panel name
            // in the log. The name is empty when the failure happens before the lookup succeeds.
            Itv2IntrusionPanel panel = null;
            try
            {
                if ((sender == null) || (eventArgs == null))
                    return;

                var output = sender as Itv2IntrusionOutput;
                if (output == null)
                    return;

                // The cache is refreshed before any panel checks, so it reflects the change even
                // when the panel is missing or busy and nothing is written to the hardware.
                ServerComponentKnownObjects.Instance.Itv2Cache.Output.AddOrUpdate(output);
                panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByGuid(output.DeviceGUID);
                if (panel == null)
                    return;

                var eventargs = eventArgs as ObjectChangedEventArgs;

                if (eventargs == null)
                    return;

                var outputType = new Dictionary<string, object>();
                var zoneToFollow = new Dictionary<string, object>();
                var outputName = new Dictionary<string, object>();
                var outputAttributes = new Dictionary<string, object>();
                var updateAttribute = false;

                foreach (var property in eventargs.ChangedProperties)
                {
                    // Properties whose old and new values compare equal produce no panel write.
                    if (property.OldValue == property.NewValue)
                        continue;

                    switch (property.Property)
                    {
                        case "Name":
                            if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.ImportStatus == ImportStatusEnum.Running)
                                continue;
                            outputName.Add("OutputNumber", output.OutputNumber);
                            outputName.Add("OutputData", output.Name);
                            break;

                        case "ITV2OutputType":
                            if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.ImportStatus == ImportStatusEnum.Running)
                                continue;
                            outputType.Add("OutputNumber", output.OutputNumber);
                            outputType.Add("OutputType", output.ITV2OutputType);
                            break;

                        // Any option flag only sets a marker. All sixteen current flags are sent
                        // together further down, not just the one that changed, and the
                        // synchronizing and importing check for them is made there.
                        case "IsOption1":
                        case "IsOption2":
                        case "IsOption3":
                        case "IsOption4":
                        case "IsOption5":
                        case "IsOption6":
                        case "IsOption7":
                        case "IsOption8":
                        case "IsOption9":
                        case "IsOption10":
                        case "IsOption11":
                        case "IsOption12":
                        case "IsOption13":
                        case "IsOption14":
                        case "IsOption15":
                        case "IsOption16":
                            updateAttribute = true;
                            break;

                        case "ZoneFollower":
                            // As with the name and type cases, a zone-follower change made while
                            // the panel is synchronizing or importing is left out of the write.
                            if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.ImportStatus == ImportStatusEnum.Running)
                                continue;
                            zoneToFollow.Add("OutputNumber", output.OutputNumber);
                            zoneToFollow.Add("ZoneToFollow", output.ZoneFollower);
                            break;
                    }
                }

                // Each entry is keyed by write type, and every inner dictionary carries
                // OutputNumber. For example, if ITV2OutputType and IsOption3 both change on an
                // idle panel, this ends up with an OutputType entry and an OutputAttribute entry.
                var writePanelData = new Dictionary<Itv2BusinessLayer.PanelOperations.ConfigurationWriteType, Dictionary<string, object>>();
                if (outputType.Count >0)
                    writePanelData.Add(Itv2BusinessLayer.PanelOperations.ConfigurationWriteType.OutputType, outputType);
                if (zoneToFollow.Count > 0)
                    writePanelData.Add(Itv2BusinessLayer.PanelOperations.ConfigurationWriteType.OutputZoneFollower, zoneToFollow);

                if (updateAttribute && panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing && panel.ImportStatus != ImportStatusEnum.Running)
                {

                    // Each flag becomes 1 or 0 through Convert.ToInt32. For example, IsOption1 set
                    // with the rest cleared gives IsOption1 mapped to 1 and the other fifteen
                    // mapped to 0, which is the int 1 that ContainsValue looks for later.
                    var intuitMask = new Dictionary<OutputAttributesIndex, object>
                    {
                        {OutputAttributesIndex.IsOption1, Convert.ToInt32(output.IsOption1)},
                        {OutputAttributesIndex.IsOption2, Convert.ToInt32(output.IsOption2)},
                        {OutputAttributesIndex.IsOption3, Convert.ToInt32(output.IsOption3)},
                        {OutputAttributesIndex.IsOption4, Convert.ToInt32(output.IsOption4)},
                        {OutputAttributesIndex.IsOption5, Convert.ToInt32(output.IsOption5)},
                        {OutputAttributesIndex.IsOption6, Convert.ToInt32(output.IsOption6)},
                        {OutputAttributesIndex.IsOption7, Convert.ToInt32(output.IsOption7)},
                        {OutputAttributesIndex.IsOption8, Convert.ToInt32(output.IsOption8)},
                        {OutputAttributesIndex.IsOption9, Convert.ToInt32(output.IsOption9)},
                        {OutputAttributesIndex.IsOption10, Convert.ToInt32(output.IsOption10)},
                        {OutputAttributesIndex.IsOption11, Convert.ToInt32(output.IsOption11)},
                        {OutputAttributesIndex.IsOption12, Convert.ToInt32(output.IsOption12)},
                        {OutputAttributesIndex.IsOption13, Convert.ToInt32(output.IsOption13)},
                        {OutputAttributesIndex.IsOption14, Convert.ToInt32(output.IsOption14)},
                        {OutputAttributesIndex.IsOption15, Convert.ToInt32(output.IsOption15)},
                        {OutputAttributesIndex.IsOption16, Convert.ToInt32(output.IsOption16)},
                    };

                    outputAttributes.Add("OutputNumber", output.OutputNumber);
                    outputAttributes.Add("SectionWriteData", intuitMask);
                    writePanelData.Add(Itv2BusinessLayer.PanelOperations.ConfigurationWriteType.OutputAttribute, outputAttributes);
                }

                // The call is made even when writePanelData is empty; the callee returns early in
                // that case.
                if (panel.SynchronizationStatus != PanelSynchronizeStatus.Synchronizing && panel.ImportStatus != ImportStatusEnum.Running)
                {
                    InvokeConfigurationWriteCommand(panel,
                        new ConfigurationWriteZoneEventArgs(writePanelData));
                }

            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the configuration write also end up here, after that
                // method's finally block has exited configuration mode.
                ServerComponentHelpers.Utility.LogException(ex, "Itv2OutputController.ObjectChanged().",
                    panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Does nothing when the panel is null or not Online, when there are no write entries, or
        /// when no controller is registered for the panel's ObjectID.
        /// </summary>
        private static void InvokeConfigurationWriteCommand(Itv2IntrusionPanel panel,
            ConfigurationWriteZoneEventArgs e)
        {
            if (panel == null || panel.OnlineStatus != OnlineStatusEnum.Online || e.Parameters.Keys.Count <= 0)
                return;
            var controller = Itv2ServerComponent.GetController(panel.ObjectID);

            if (controller == null)
                return;

            var writing = new ConfigurationWrite(controller);
            // Entering configuration happens before the try. If entering throws, the exit in the
            // finally block is not sent and the exception passes to the caller's catch.
            writing.PrepareAndSendEnterConfig(panel.InstallerCode);
            try
            {
            
            foreach (var cwtype in e.Parameters.Keys)
            {
                Dictionary<string, object> parameters = e.Parameters[cwtype];
                // The unboxing cast needs OutputNumber to have been stored as an int. Otherwise an
                // InvalidCastException stops the remaining writes, and the finally block still
                // exits configuration.
                var outputNumber = (int) parameters["OutputNumber"];

                if (cwtype == ConfigurationWriteType.OutputType)
                {
                    var outputType = (OutputTypes) parameters["OutputType"];
                    var outputDictionary = new Dictionary<int, OutputTypes>()
                    {
                        { outputNumber,outputType }
                    };

                    // The write takes a dictionary keyed by output number, here holding the single
                    // changed output, with the panel's protocol type passed as a string.
                    writing.WriteOutputTypes(outputDictionary, panel.ProtocolType.ToString());

                    // Check if any partition output links exist for this output
                    // If not and the output is unused, then delete the output
                    var itv2output = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputByOutputNumberAndPanelId(outputNumber, panel.ObjectID);
                    // After a type write, an output is deleted when it has no partition links and
                    // its type is Unused. When the link lookup returns no collection, it is kept.
                    if (itv2output != null)
                    {
                        var arguments = new object[] { itv2output.GUID };
                        // The links are looked up with a parameterized query that binds the
                        // output's GUID to the placeholder.
                        var partitionLinks = ClientServerConnection.Instance.FindCollection(typeof(PartitionOutputLink), "OutputGUID = ?", arguments) as DataServiceCollection;

                        if (partitionLinks != null && partitionLinks.Count <= 0 && itv2output.ITV2OutputType == ITV2OutputTypeEnum.Unused)
                        {
                            ClientServerConnection.Instance.DeleteObject(itv2output.ObjectKey);
                        }
                    }
                }
                else if (cwtype == ConfigurationWriteType.OutputAttribute)
                {  
                    var dic = parameters["SectionWriteData"] as Dictionary<OutputAttributesIndex, object>;
                    if (dic != null)
                    {
                        if (e.Parameters.Keys.Contains(ConfigurationWriteType.OutputType))
                        {
                            // When the output type is written too, attributes are only written if an option is enabled.
                            if (dic.ContainsValue(1))
                            {
                                var outputDictionary = new Dictionary<int, Dictionary<OutputAttributesIndex, object>>
                                {
                                    { outputNumber, dic }
                                };

                                writing.WriteOutputAttributes(outputDictionary, panel.ProtocolType.ToString());
                            }
                        }
                        else
                        {
                            // Without a type write, the attributes are sent even when every flag
                            // is 0. Clearing the last enabled option therefore writes sixteen
                            // zeros.
                            var outputDictionary = new Dictionary<int, Dictionary<OutputAttributesIndex, object>>
                            {
                                { outputNumber, dic }
                            };

                            writing.WriteOutputAttributes(outputDictionary, panel.ProtocolType.ToString());
                        }
                    }
                }

                else if (cwtype == ConfigurationWriteType.OutputZoneFollower)
                {
                    var outputnumber = (int) parameters["OutputNumber"];
                    var zoneToFollow = (int) parameters["ZoneToFollow"];

                    // The zone to follow is cast the same way as the output number, so it too must
                    // be stored as an int.
                    writing.WriteOutputZoneFollower(outputnumber, zoneToFollow, panel.ProtocolType.ToString());
                }
            }

            // Once the loop has finished, a type write is followed by an OUTPUTATTRIBUTE command
            // for section 10, partition 1, with the output number as its only subsection and 10000
            // passed as the final argument.
            if (e.Parameters.ContainsKey(ConfigurationWriteType.OutputType))
            {
                var outputNumber = (int)e.Parameters[ConfigurationWriteType.OutputType]["OutputNumber"];

                var parametersCmd = new Dictionary<string, object>
                {
                   { "CommandType", "OUTPUTATTRIBUTE" },
                   { "SectionNumber", 10 },
                   { "Partition", 1 },
                   { "SubSection", new[]{ outputNumber } },
                };

                controller.SendItv2Command("OUTPUTATTRIBUTE", parametersCmd, false, 10000);
            }

            }
            finally
            {
                // The exit is always sent last, after the attribute request, and also when a
                // write throws, so the panel does not stay in configuration mode.
                writing.PrepareAndSendExitConfigWithResponse();
            }
        }

        /// <summary>
        /// Dispose has no work to do; the class holds nothing disposable of its own.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
