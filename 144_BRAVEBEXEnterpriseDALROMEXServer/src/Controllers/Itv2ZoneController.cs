/*
 * Keeps the server's cache of ITV2 zones in step with client notifications and turns zone actions
 * into panel commands: attribute and label writes, bypass, reset, virtual zone status bits,
 * virtual zone slot creation and open/close reporting. RegisterCallbacks binds static handlers to
 * the client-server connection by event-args type and target type name. Each handler unwraps the
 * sender, finds the panel and its Itv2PanelController, then hands the work to ControlOperations or
 * ConfigurationWrite. Property changes are grouped by write type into a
 * ConfigurationWriteZoneEventArgs and written by InvokeConfigurationWriteCommand inside one
 * enter/exit configuration session. The handlers wrap their panel work in try/catch blocks and log
 * failures there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using ImportStatusEnum = BRAVEBEX.Intrusion.Common.ITV2Objects.ImportStatusEnum;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers
{
    /// <summary>
    /// Holds only the panel controller given at construction; every handler is static and finds its
    /// own controller per panel through Itv2ServerComponent.GetController.
    /// </summary>
    internal class Itv2ZoneController : IDisposable
    {
        private readonly Itv2PanelController _controller;

        /// <summary>
        /// Parameterized constructor for Itv2ZoneController.
        /// </summary>
        /// <param name="controller">Itv2PanelController</param>
        public Itv2ZoneController(Itv2PanelController controller)
        {
            _controller = controller;
        }

        /// <summary>
        /// Register all type client callbacks.
        /// </summary>
        public static void RegisterCallbacks()
        {
            // Each registration pairs an event-args type and a target type's FullName with a
            // handler. Created notifications use ARStandardReturnViaClientInterface, while change
            // and delete notifications use AREmailAndMessageboard.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new[] { typeof(Itv2IntrusionZone).FullName }, Itv2ZoneObjectCreated, NotificationReturn.ARStandardReturnViaClientInterface);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(Itv2IntrusionZone).FullName }, Itv2ZoneObjectChanged, NotificationReturn.AREmailAndMessageboard);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new[] { typeof(Itv2IntrusionZone).FullName }, Itv2ZoneObjectDeleted, NotificationReturn.AREmailAndMessageboard);

            // The same three handlers are also registered for Itv2VirtualZone, but they act only
            // when the unwrapped object passes their Itv2IntrusionZone type test.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new[] { typeof(Itv2VirtualZone).FullName }, Itv2ZoneObjectCreated, NotificationReturn.ARStandardReturnViaClientInterface);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(Itv2VirtualZone).FullName }, Itv2ZoneObjectChanged, NotificationReturn.AREmailAndMessageboard);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new[] { typeof(Itv2VirtualZone).FullName }, Itv2ZoneObjectDeleted, NotificationReturn.AREmailAndMessageboard);

            // Bypass and reset actions are registered only for intrusion zones.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ZoneBypassEventArgs), new[] { typeof(Itv2IntrusionZone).FullName }, ZoneBypassActionOccured, NotificationReturn.ARStandardReturnViaClientInterface);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ZoneResetEventArgs), new[] { typeof(Itv2IntrusionZone).FullName }, ZoneResetActionOccured, NotificationReturn.ARStandardReturnViaClientInterface);

            // Status-bit actions and slot creation are registered for virtual zones; open/close
            // reporting is registered for intrusion zones.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(VirtualZoneEventArgs), new[] { typeof(Itv2VirtualZone).FullName }, VirtualZoneActionOccured, NotificationReturn.ARStandardReturnViaClientInterface);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(CreateVirtualZoneEventArgs), new[] { typeof(Itv2VirtualZone).FullName }, VirtualZoneSlotAssigned, NotificationReturn.ARStandardReturnViaClientInterface);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ZoneEnableOpenCloseEventArgs), new[] { typeof(Itv2IntrusionZone).FullName }, EnableDisableZoneOpenCloseActionOccured, NotificationReturn.ARStandardReturnViaClientInterface);
        }

        /// <summary>
        /// Event handler for Itv2Zone creation.
        /// </summary>
        /// <param name="sender">Itv2Zone object.</param>
        /// <param name="eventArgs">Event args.</param>
        private static void Itv2ZoneObjectCreated(object sender, EventArgs eventArgs)
        {
            try
            {
                // A null sender yields null through ?. and the method returns. A sender that is
                // not a CoreDSO throws InvalidCastException, which the catch logs. Only an
                // Itv2IntrusionZone data service object reaches the cache.
                if (!(((CoreDSO)sender)?.ToDataServiceObject() is Itv2IntrusionZone itv2Zone))
                {
                    return;
                }

                // A create updates the cache only; nothing is written to the panel.
                ServerComponentKnownObjects.Instance.Itv2Cache.Zone.AddOrUpdate(itv2Zone);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Itv2ZoneController.Itv2ZoneObjectCreated().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Event handler for Itv2Zone deletion.
        /// </summary>
        /// <param name="sender">Itv2Zone object.</param>
        /// <param name="eventArgs">Event args.</param>
        private static void Itv2ZoneObjectDeleted(object sender, EventArgs eventArgs)
        {
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                // Unlike the create handler, the sender itself is tested as the zone, with no
                // ToDataServiceObject conversion.
                if (!(sender is Itv2IntrusionZone itv2Zone))
                {
                    return;
                }

                ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Remove(itv2Zone);
            }
            catch (Exception ex)
            {
                // The same text goes to both the error log and the trace log.
                string exceptionDetails = string.Format(CultureInfo.InvariantCulture, "Exception: Itv2ZoneController.Itv2ZoneObjectDeleted().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(exceptionDetails);
                ITV2ServerHelper.WriteTraceLog(exceptionDetails);
            }
        }

        /// <summary>
        /// Event handler for Itv2Zone object changed.
        /// </summary>
        /// <param name="sender">Itv2Zone object.</param>
        /// <param name="eventArgs">Event args.</param>
        private static void Itv2ZoneObjectChanged(object sender, EventArgs eventArgs)
        {
            // Declared outside the try so the catch can name the panel. If the failure happens
            // before the lookup, the panel is still null and an empty string is logged.
            Itv2IntrusionPanel panel = null;
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                if (!(sender is Itv2IntrusionZone itv2Zone))
                {
                    return;
                }

                // The cache is refreshed before any panel checks. It therefore reflects the change
                // even when the panel is missing or the args are not ObjectChangedEventArgs.
                ServerComponentKnownObjects.Instance.Itv2Cache.Zone.AddOrUpdate(itv2Zone);

                // The owning panel is found by the zone's DeviceGUID. Without it no write can be
                // addressed, so the method stops.
                panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByGuid(itv2Zone.DeviceGUID);
                if (panel == null)
                {
                    return;
                }

                ObjectChangedEventArgs coreEventArgs = eventArgs as ObjectChangedEventArgs;
                if (coreEventArgs == null)
                {
                    return;
                }

                // Each of zoneLabel, zoneDefinition and confWriteToPanel collects one kind of
                // panel write, always keyed by "ZoneNumber" plus a payload key that
                // InvokeConfigurationWriteCommand reads back.
                Dictionary<string, object> zoneLabel = new Dictionary<string, object>();
                Dictionary<string, object> zoneDefinition = new Dictionary<string, object>();
                Dictionary<ConfigurationWriteType, Dictionary<string, object>> zoneWriteDetails;
                Dictionary<string, object> confWriteToPanel = new Dictionary<string, object>();

                // A continue inside the switch skips to the next changed property; a break falls
                // through to the end of the loop body.
                foreach (PropertyChangedEventArgs prop in coreEventArgs.ChangedProperties)
                {
                    // The == here compares the two object values as references, so the skip
                    // happens when both entries refer to the same object.
                    if (prop.OldValue == prop.NewValue)
                    {
                        continue;
                    }

                    switch (prop.Property)
                    {
                        case "Name":
                            // Label changes are not written while the panel is Synchronizing or a
                            // template import is in progress.
                            if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.ImportStatus == ImportStatusEnum.ImportTemplateInprogress)
                            {
                                continue;
                            }

                            // The label payload stores the new Name under "ZoneData". If Name
                            // appeared twice in one change list, Add would throw and the catch
                            // would log it, so no write would be sent.
                            zoneLabel.Add("ZoneNumber", itv2Zone.ZoneNumber);
                            zoneLabel.Add("ZoneData", itv2Zone.Name);

                            break;

                        case "ZoneDefinition":
                            // The same synchronization and import guard applies to zone definition
                            // changes.
                            if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.ImportStatus == ImportStatusEnum.ImportTemplateInprogress)
                            {
                                continue;
                            }

                            zoneDefinition.Add("ZoneNumber", itv2Zone.ZoneNumber);
                            // The definition is stored under "ZoneType", and
                            // InvokeConfigurationWriteCommand casts it back to ZoneDefinitions.
                            zoneDefinition.Add("ZoneType", itv2Zone.ZoneDefinition);
                            break;

                        // A change to any of these fourteen flags causes the whole attribute
                        // section for the zone to be written, not just the flag that changed.
                        case "IsAudible":
                        case "PulsedOrSteady":
                        case "IsDoorChime":
                        case "IsBypassable":
                        case "IsForceArmable":
                        case "IsSwingerShutdown":
                        case "IsTransmissionDelay":
                        case "IsBurglaryVerified":
                        case "IsNormallyClosedLoop":
                        case "IsSingleEOLResistor":
                        case "IsDoubleEOLResistor":
                        case "IsFastLoopResponse":
                        case "IsTwoWayAudio":
                        case "IsHoldupVerified":
                            if (panel.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || panel.ImportStatus == ImportStatusEnum.ImportTemplateInprogress)
                            {
                                continue;
                            }

                            // Takes a snapshot of all fourteen attributes from the zone, each
                            // converted with Convert.ToInt32. For bool flags, true becomes 1 and
                            // false becomes 0, so IsAudible true and IsDoorChime false are sent as
                            // 1 and 0.
                            Dictionary<ZoneAttributesIndex, object> sectionWriteData = new Dictionary<ZoneAttributesIndex, object>()
                                {
                                    { ZoneAttributesIndex.IsAudible, Convert.ToInt32(itv2Zone.IsAudible) },
                                    { ZoneAttributesIndex.IsPulsedOrSteady, Convert.ToInt32(itv2Zone.PulsedOrSteady) },
                                    { ZoneAttributesIndex.IsDoorChime, Convert.ToInt32(itv2Zone.IsDoorChime) },
                                    { ZoneAttributesIndex.IsBypassable, Convert.ToInt32(itv2Zone.IsBypassable) },
                                    { ZoneAttributesIndex.IsForceArmable, Convert.ToInt32(itv2Zone.IsForceArmable) },
                                    { ZoneAttributesIndex.IsSwingerShutdown, Convert.ToInt32(itv2Zone.IsSwingerShutdown) },
                                    { ZoneAttributesIndex.IsTransmissionDelay, Convert.ToInt32(itv2Zone.IsTransmissionDelay) },
                                    { ZoneAttributesIndex.IsBurglaryVerified, Convert.ToInt32(itv2Zone.IsBurglaryVerified) },
                                    { ZoneAttributesIndex.IsNormallyClosedLoop, Convert.ToInt32(itv2Zone.IsNormallyClosedLoop) },
                                    { ZoneAttributesIndex.IsSingleEOLResistor, Convert.ToInt32(itv2Zone.IsSingleEOLResistor) },
                                    { ZoneAttributesIndex.IsDoubleEOLResistor, Convert.ToInt32(itv2Zone.IsDoubleEOLResistor) },
                                    { ZoneAttributesIndex.IsFastLoopResponse, Convert.ToInt32(itv2Zone.IsFastLoopResponse) },
                                    { ZoneAttributesIndex.IsTwoWayAudio, Convert.ToInt32(itv2Zone.IsTwoWayAudio) },
                                    { ZoneAttributesIndex.IsHoldupVerified, Convert.ToInt32(itv2Zone.IsHoldupVerified) }
                                };
                            // When several flags change in one notification, the entries are
                            // overwritten rather than added, which avoids duplicate-key errors.
                            // For example, IsAudible and IsBypassable both changing still give one
                            // ZoneAttribute payload holding the last snapshot.
                            if (confWriteToPanel.ContainsKey("ZoneNumber"))
                            {
                                confWriteToPanel["ZoneNumber"] = itv2Zone.ZoneNumber;
                                confWriteToPanel["SectionWriteData"] = sectionWriteData;
                            }
                            else
                            {
                                confWriteToPanel.Add("ZoneNumber", itv2Zone.ZoneNumber);
                                confWriteToPanel.Add("SectionWriteData", sectionWriteData);
                            }

                            break;
                        // Any property outside these cases causes no panel write.
                        default:
                            continue;
                    }
                }

                // Only non-empty groups are added, so a group with no accepted change produces no
                // section write.
                zoneWriteDetails = new Dictionary<ConfigurationWriteType, Dictionary<string, object>>();
                if (zoneDefinition.Count > 0)
                {
                    zoneWriteDetails.Add(ConfigurationWriteType.ZoneDefinition, zoneDefinition);
                }

                if (confWriteToPanel.Count > 0)
                {
                    zoneWriteDetails.Add(ConfigurationWriteType.ZoneAttribute, confWriteToPanel);
                }

                if (zoneLabel.Count > 0)
                {
                    zoneWriteDetails.Add(ConfigurationWriteType.ZoneLabel, zoneLabel);
                }

                // Nothing is sent when every change was skipped or ignored.
                if (zoneWriteDetails.Count > 0)
                {
                    InvokeConfigurationWriteCommand(panel, new ConfigurationWriteZoneEventArgs(zoneWriteDetails));
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ZoneController.ObjectChanged().", panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Make configuration write command.
        /// </summary>
        /// <param name="panel">Itv2Panel.</param>
        /// <param name="e">Event argument.</param>
        private static void InvokeConfigurationWriteCommand(Itv2IntrusionPanel panel, ConfigurationWriteZoneEventArgs e)
        {
            // Writes go only to a panel that is currently Online. For any other status, the change
            // stays in the cache and the persisted object only.
            if (panel == null || panel.OnlineStatus != OnlineStatusEnum.Online)
            {
                return;
            }

            Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
            if (controller == null)
            {
                return;
            }

            // The configuration session is entered with the panel's installer code before any
            // section write. This happens outside the try, so if entering fails, no exit is sent.
            ConfigurationWrite itv2Configuration = new ConfigurationWrite(controller);
            itv2Configuration.PrepareAndSendEnterConfig(panel.InstallerCode);
            try
            {

            // Each write type is dispatched to its matching ConfigurationWrite method, with a
            // single-entry dictionary keyed by zone number and the panel's protocol type passed as
            // a string.
            foreach (ConfigurationWriteType configurationWriteType in e.Parameters.Keys)
            {
                Dictionary<string, object> parameterDictionary = e.Parameters[configurationWriteType];
                // Every parameter dictionary must hold an int under "ZoneNumber"; a missing key or
                // a boxed non-int value throws here and stops the remaining writes; exit config is
                // still sent below.
                int zoneNumber = (int)parameterDictionary["ZoneNumber"];
                if (configurationWriteType == ConfigurationWriteType.ZoneDefinition)
                {
                    // This cast throws if the "ZoneType" value is not a ZoneDefinitions, ending
                    // the remaining writes.
                    var zoneDefinitions = (ZoneDefinitions)parameterDictionary["ZoneType"];
                    Dictionary<int, ZoneDefinitions> zoneConfiguration = new Dictionary<int, ZoneDefinitions> { { zoneNumber, zoneDefinitions } };
                    itv2Configuration.WriteZoneDefinitions(zoneConfiguration, panel.ProtocolType.ToString());
                }
                else if (configurationWriteType == ConfigurationWriteType.ZoneAttribute)
                {
                    // If the stored value is not the expected dictionary type, the attribute write
                    // is skipped silently. A missing key still throws from the indexer.
                    if (parameterDictionary["SectionWriteData"] is Dictionary<ZoneAttributesIndex, object> sectionWriteData)
                    {
                        Dictionary<int, Dictionary<ZoneAttributesIndex, object>> configSection = new Dictionary<int, Dictionary<ZoneAttributesIndex, object>> { { zoneNumber, sectionWriteData } };
                        itv2Configuration.WriteZoneAttributes(configSection, panel.ProtocolType.ToString());
                    }
                }
                else if (configurationWriteType == ConfigurationWriteType.ZoneLabel)
                {
                    // The label is taken through ToString, so any stored value type is accepted; a
                    // null value would throw here.
                    string zoneLabel = parameterDictionary["ZoneData"].ToString();
                    Dictionary<int, string> zoneLabels = new Dictionary<int, string> { { zoneNumber, zoneLabel } };
                    itv2Configuration.WriteZoneLabels(zoneLabels, panel.ProtocolType.ToString());
                }
            }

            // After a definition write, a ZONEATTRIBUTE command is sent for section 2, partition
            // 1, with the zone number as the subsection. It runs inside the same configuration
            // session, before the exit config below.
            if (e.Parameters.ContainsKey(ConfigurationWriteType.ZoneDefinition))
            {
                int zoneNumber = (int)e.Parameters[ConfigurationWriteType.ZoneDefinition]["ZoneNumber"];
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "CommandType", "ZONEATTRIBUTE" },
                    { "SectionNumber", 2 },
                    { "Partition", 1 },
                    { "SubSection", new[] { zoneNumber } }
                };

                controller.SendItv2Command("ZONEATTRIBUTE", parameters, false, 10000);
            }

            }
            finally
            {
                // Exit config runs only after every queued section write, so all writes of one change
                // share a single installer session opened by the enter config above. It is also sent
                // when a write throws, so the panel does not stay in configuration mode.
                itv2Configuration.PrepareAndSendExitConfigWithResponse();
            }
        }

        /// <summary>
        /// ZoneBypassActionOccured will handle zone bypass action and call locally defined method for zone bypass.
        /// </summary>
        /// <param name="sender">Itv2Zone object.</param>
        /// <param name="e">Eventargs.</param>
        private static void ZoneBypassActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel panel = null;
            try
            {
                if (sender == null || e == null)
                {
                    return;
                }

                if (!(e is ZoneBypassEventArgs))
                {
                    return;
                }

                // The sender must be a CoreDSO; anything else throws InvalidCastException, which
                // the catch logs. Only intrusion zones continue.
                if (!(((CoreDSO)sender).ToDataServiceObject() is Itv2IntrusionZone zone))
                {
                    return;
                }

                // Here the controller is looked up directly by the zone's DeviceID. The change
                // handler instead finds the panel by DeviceGUID.
                Itv2PanelController controller = Itv2ServerComponent.GetController(zone.DeviceID);
                if (controller == null)
                {
                    return;
                }

                // The cached Itv2Zone for this ObjectID, not the data service object, is what
                // ControlOperations receives.
                Itv2Zone itv2Zone = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(zone.ObjectID);

                ControlOperations controlOperations = new ControlOperations();
                // BypassZone is called with null as its third argument.
                controlOperations.BypassZone(controller, itv2Zone, null);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ZoneController.ZoneBypassActionOccured().", panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// ZoneResetActionOccured will handle zone reset action and call locally defined method for zone reset.
        /// </summary>
        /// <param name="sender">Itv2Zone object.</param>
        /// <param name="e">Eventargs.</param>
        private static void ZoneResetActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel panel = null;
            try
            {
                if (sender == null || e == null)
                {
                    return;
                }

                if (!(e is ZoneResetEventArgs))
                {
                    return;
                }

                // Same unwrapping rules as the bypass handler: a non-CoreDSO sender throws and is
                // logged, and non-intrusion zones return.
                if (!(((CoreDSO)sender).ToDataServiceObject() is Itv2IntrusionZone zone))
                {
                    return;
                }

                Itv2PanelController controller = Itv2ServerComponent.GetController(zone.DeviceID);
                if (controller == null)
                {
                    return;
                }

                // As with bypass, the cached Itv2Zone is passed on; ResetZone takes no further
                // argument.
                Itv2Zone itv2Zone = ServerComponentKnownObjects.Instance.Itv2Cache.Zone.Get(zone.ObjectID);

                ControlOperations controlOperations = new ControlOperations();
                controlOperations.ResetZone(controller, itv2Zone);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ZoneController.ZoneResetActionOccured().", panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Virtual zone open/close action callback.
        /// </summary>
        /// <param name="sender">Itv2IntrusionVirtualZone object.</param>
        /// <param name="e">Event Args</param>
        private static void VirtualZoneActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel panel = null;
            try
            {
                if (sender == null || e == null)
                {
                    return;
                }

                if (!(e is VirtualZoneEventArgs virtualZoneEventArgs))
                {
                    return;
                }

                // Disabled virtual zones are ignored, so no status bits are sent for them.
                if (!(((CoreDSO)sender).ToDataServiceObject() is Itv2VirtualZone virtualZone) || !virtualZone.Enabled)
                {
                    return;
                }

                // The panel is found by the virtual zone's DeviceID as an object id, then the
                // controller by the panel's ObjectID.
                panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(virtualZone.DeviceID);
                if (panel == null)
                {
                    return;
                }

                Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
                if (controller == null)
                {
                    return;
                }

                ControlOperations controlOperations = new ControlOperations();
                // The zone number and bit status both come from the event args, not from the
                // virtual zone object.
                controlOperations.SetVirtualZoneStatusBits(controller, virtualZoneEventArgs.VirtualZoneNumber, virtualZoneEventArgs.BitStatus);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ZoneController.VirtualZoneActionOccured().", panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// Virtual zone slot assigned callback.
        /// </summary>
        /// <param name="sender">Itv2IntrusionVirtualZone object.</param>
        /// <param name="e">Event Args</param>
        private static void VirtualZoneSlotAssigned(object sender, EventArgs e)
        {
            // These lookups run before the try block, so exceptions raised by them reach the
            // caller instead of the log below.
            if (!(((CoreDSO)sender).ToDataServiceObject() is Itv2IntrusionZone zone))
            {
                return;
            }

            Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByGuid(zone.DeviceGUID);
            // Slot creation is written only to an Online panel.
            if (panel == null || panel.OnlineStatus != OnlineStatusEnum.Online)
            {
                return;
            }

            Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
            if (controller == null)
            {
                return;
            }

            try
            {
                if (sender == null || e == null)
                {
                    return;
                }

                if (e is CreateVirtualZoneEventArgs createVirtualZoneEventArgs)
                {
                    // Before writing, the controller is flagged as having done a configuration
                    // write, and the panel is set to Synchronizing in persistence and in the
                    // journal.
                    controller.WasConfigurationWriteDone = true;
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetSynchronizationStatus(panel.ObjectKey, PanelSynchronizeStatus.Synchronizing);
                    Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(panel, PanelSynchronizeStatus.Synchronizing);
                    // Enter config, virtual zone write and exit config run in sequence. This path
                    // uses PrepareAndSendExitConfig, not the WithResponse variant used for zone
                    // property writes.
                    ConfigurationWrite itv2Configuration = new ConfigurationWrite(controller);
                    itv2Configuration.PrepareAndSendEnterConfig(panel.InstallerCode);
                    itv2Configuration.WriteVirtualZoneConfiguration(createVirtualZoneEventArgs.ZoneInfo, panel.ProtocolType.ToString());
                    itv2Configuration.PrepareAndSendExitConfig();

                    // The status command that sets SynchronizationStatus to Synchronized and the
                    // journal command run only if the write sequence above completes; an exception
                    // skips both.
                    string[] properties = { "SynchronizationStatus" };
                    object[] values = { PanelSynchronizeStatus.Synchronized };
                    controller.SendStatusCommand(panel, properties, values);
                    controller.SendJournalCommand(panel);
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ZoneController.VirtualZoneSlotAssigned().", panel.Name);
            }
        }

        /// <summary>
        /// Zone open/close reporting enable/disable callback.
        /// </summary>
        /// <param name="sender">Itv2IntrusionZone object.</param>
        /// <param name="e">Event Args for enable and disable open/close reporting of Zone</param>
        private static void EnableDisableZoneOpenCloseActionOccured(object sender, EventArgs e)
        {
            Itv2IntrusionPanel panel = null;
            try
            {
                // Returns when the args are of another type, or when Zones is null or empty.
                if (!(e is ZoneEnableOpenCloseEventArgs zoneEnableOpenCloseEventArgs) || zoneEnableOpenCloseEventArgs.Zones == null || zoneEnableOpenCloseEventArgs.Zones.Count <= 0)
                {
                    return;
                }

                // Zones maps a panel object id to the zone numbers to change on that panel, so
                // each panel gets its own reporting write.
                foreach (int panelId in zoneEnableOpenCloseEventArgs.Zones.Keys)
                {
                    List<int> zoneList = zoneEnableOpenCloseEventArgs.Zones[panelId];
                    // The panel is assigned on every iteration, so the catch names the panel being
                    // processed when a failure occurs. A failure also stops the remaining panels.
                    panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panelId);
                    Itv2PanelController controller = Itv2ServerComponent.GetController(panel.ObjectID);
                    if (controller != null)
                    {
                        ConfigurationWrite itv2Configuration = new ConfigurationWrite(controller);
                        // The per-zone reporting map is built from the requested zones and
                        // IsEnable, sent to the panel, and then the panel's open/close reporting
                        // status is fetched again.
                        Dictionary<int, bool> detailsForWriteReportingConfig = itv2Configuration.GetZoneOpenCloseReportingForThisZone(panel, zoneList, zoneEnableOpenCloseEventArgs.IsEnable);
                        itv2Configuration.PrepareAndSendOpenCloseReportingConfiguration(panel, detailsForWriteReportingConfig);
                        controller.FetchPanelOpenCloseReportingStatus();
                    }
                }
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "Itv2ZoneController.EnableDisableZoneOpenCloseActionOccured().", panel != null ? panel.Name : string.Empty);
            }
        }

        /// <summary>
        /// There is nothing to release; the instance holds only the controller reference.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
