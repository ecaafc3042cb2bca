/*
 * Builds ITV2 parameter dictionaries for zone bypass and reset, virtual zone status, partition arm
 * and disarm, and output activation, then sends them through the controller the caller passes in.
 * Before each SendItv2Command call, the code registers the expected COMMANDRESPONSE with
 * EnqueueReceiveResponse, and each send uses a 10000 timeout. Zone and partition requests do
 * nothing unless the zone's DeviceID or the given deviceId matches the controller's PanelObjectId.
 * Bypass and reset share one private routine that places the bypass write between ENTERCONFIG and
 * EXITCONFIG, and it passes the same parameter dictionary to all three commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations
{
    /// <summary>
    /// Class for ITV2 panel control operations about Bypass/ Unbypass, Reset
    /// </summary>
    internal class ControlOperations
    {
        /// <summary>
        /// Method for Bypassing Zone
        /// </summary>
        /// <param name="intrusionZone">Intrusion Zone</param>
        /// <param name="accessCode">Access Code</param>
        internal void BypassZone(Itv2PanelController controller, Itv2Zone intrusionZone, string accessCode = null)
        {
            // Bypass sends BypassState 1, and ResetZone sends 0 through the same routine, so both
            // follow the same checks and the same command sequence.
            BypassResetZone(controller, intrusionZone, accessCode, 1);
        }

        /// <summary>
        /// This method handles zone operations like bypass and reset
        /// </summary>
        /// <param name="intrusionZone">Intrusion Zone</param>
        /// <param name="accessCode">Access Code</param>
        /// <param name="bypassStatus">Bypass Status</param>
        private static void BypassResetZone(Itv2PanelController controller, Itv2Zone intrusionZone, string accessCode, int bypassStatus)
        {
            // Any exception from the lookups or the sends is logged and swallowed, so the caller
            // gets no sign that the bypass or reset failed.
            try
            {
                if (intrusionZone?.DeviceID != controller.PanelObjectId)
                {
                    return;
                }

                // The lookup uses the zone's DeviceID, which the check above has just matched to
                // this controller's panel.
                Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(intrusionZone.DeviceID);
                if (panel == null)
                {
                    return;
                }

                // A caller-supplied code takes precedence, and when it is null or empty the
                // panel's stored access code is used instead.
                if (string.IsNullOrEmpty(accessCode))
                {
                    accessCode = panel.AccessCode;
                }

                // A result of -1 means no partition is assigned to the zone, and in that case
                // nothing is sent and nothing is logged.
                var partitionNumberAssignedToZone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindAssignedPartitionNumberForZone(intrusionZone.GUID, panel.ObjectID);
                if (partitionNumberAssignedToZone != -1)
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "Partition", partitionNumberAssignedToZone },
                        { "ProgrammingType", (int)ProgrammingTypeEnum.UserBypassProgramming },
                        { "ProgrammingAccessCode", accessCode },
                        { "ReadWriteAccess", (int)ReadWriteAccessEnum.ReadWriteModeOnly },
                        { "Zone", intrusionZone.ZoneNumber },
                        { "BypassState", bypassStatus }
                    };

                    // The response is enqueued before each send so the controller is expecting the
                    // reply, and the order enter config, write, exit config keeps the single-zone
                    // write inside a programming session.
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDRESPONSE);
                    controller.SendItv2Command("ENTERCONFIG", parameters, true, 10000);

                    // Send write command
                    var commandName = Itv2Commands.Itv2Commands.SINGLEBYPASSZONESWRITE.ToString();
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDRESPONSE);
                    // The write command reuses the dictionary built above, so Partition, Zone,
                    // BypassState and the programming access code come from the same values sent
                    // with ENTERCONFIG.
                    controller.SendItv2Command(commandName, parameters, true, 10000);

                    // Send exit command
                    controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDRESPONSE);
                    controller.SendItv2Command("EXITCONFIG", parameters, true, 10000);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is written, formatted with the invariant culture, and
                // the stack trace is not included.
                ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Zone.BypassResetZone().  Exception Details: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Method to virtual zones.
        /// </summary>
        /// <param name="virtualZoneNumber">Virtual zone number.</param>
        /// <param name="status">Zone status byte.</param>
        internal void SetVirtualZoneStatusBits(Itv2PanelController controller, int virtualZoneNumber, double status)
        {
            // VirtualZones holds a list of entries, and this call always builds exactly one, which
            // pairs the zone number with the status value passed as a double under
            // VirtualZoneStatusByte.
            var parameters = new Dictionary<string, object>
            {
                { "VirtualZones",
                    new List<Dictionary<string, object>> {
                        new Dictionary<string, object>
                        {
                            { "VirtualZoneNumber", virtualZoneNumber },
                            { "VirtualZoneStatusByte", status }
                        }
                    }
                }
            };

            // This method has no try/catch, so unlike the bypass and output paths, any exception
            // from the controller reaches the caller.
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDRESPONSE);
            controller.SendItv2Command(Itv2Commands.Itv2Commands.VIRTUALZONESTATUS.ToString(), parameters, true, 10000);
        }

        /// <summary>
        /// Resets the zone.
        /// </summary>
        /// <param name="intrusionZone">Intrusion Zone</param>
        internal void ResetZone(Itv2PanelController controller, Itv2Zone intrusionZone)
        {
            // Passing a null access code makes the shared routine fall back to the panel's stored
            // code, and state 0 is sent in place of 1.
            BypassResetZone(controller, intrusionZone, null, 0);
        }


        /// <summary>
        /// Method to Arm Disarm partitions in panel.
        /// </summary>
        /// <param name="groupNumber">Partition Number</param>
        /// <param name="deviceId">Panel Object ID.</param>
        /// <param name="armMode">Arm/Disarm</param>
        /// <param name="accessCode">Access Code</param>
        internal void PartitionArmDisarmAction(Itv2PanelController controller, int groupNumber, int deviceId, PartitionArmedStateEnum armMode, string accessCode)
        {
            // No need to do anything
            if (deviceId != controller.PanelObjectId)
            {
                return;
            }

            // determine correct command
            string commandName = string.Empty;
            // The panel record is read here only so its stored access code can be used when the
            // caller supplies none.
            Itv2IntrusionPanel panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(deviceId);
            string panelAccessCode = string.Empty;
            if (string.IsNullOrEmpty(accessCode))
            {
                panelAccessCode = panel.AccessCode;
            }
            else
            {
                panelAccessCode = accessCode;
            }

            // build command parameters
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                {"Partition", groupNumber},
                {"ArmMode", (byte)armMode},
                {"AccessCode", panelAccessCode}
            };

            // Off (Disarm's value, as are Disarmed and NotArmed) selects DISARM and every other mode
            // selects ARM. ArmMode is sent as the enum's byte value in both cases.
            if (armMode == PartitionArmedStateEnum.Off)
            {
                commandName = Itv2Commands.Itv2Commands.DISARM.ToString();
            }
            else
            {
                commandName = Itv2Commands.Itv2Commands.ARM.ToString();
            }

            // Send Arm Disarm of Panel
            controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDRESPONSE);
            // Registering COMMANDRESPONSE first means the ARM or DISARM reply is expected before
            // the command goes out.
            controller.SendItv2Command(commandName, parameters, true, 10000);
        }

        /// <summary>
        /// Sends COMMANDOUTPUTMESSAGE for one output, with the partition and output number and an
        /// activation type of 1 for active or 2 for inactive. The access code is forwarded exactly
        /// as given, with no fallback to the panel's stored code, and no check against the
        /// controller's panel is made here. Failures are logged with the controller's local panel
        /// name, not rethrown.
        /// </summary>
        internal void OutputActiveInactiveAction(Itv2PanelController controller, int partitionId, int outputId, string accessCode, bool active)
        {
            try
            {
                // For example, active true sends ActivationType 1 and active false sends 2.
                int activation = active ? 1 : 2;
                // The default of 1 is kept when outputId matches none of the four output type
                // values.
                int outputNumber = 1;
                const int normal = 1;
                const int pulsed = 2;
                const int toggled = 3;
                const int cycled = 4;
                // outputId is compared with the ITV2OutputTypeEnum values, and each match is
                // translated to the fixed number 1 to 4. For example, an outputId equal to the
                // Pulsed value sends OutputNumber 2.
                switch (outputId)
                {
                    case (int)ITV2OutputTypeEnum.Normal:
                        outputNumber = normal;
                        break;
                    case (int)ITV2OutputTypeEnum.Pulsed:
                        outputNumber = pulsed;
                        break;
                    case (int)ITV2OutputTypeEnum.Toggled:
                        outputNumber = toggled;
                        break;
                    case (int)ITV2OutputTypeEnum.Cycled:
                        outputNumber = cycled;
                        break;
                }

                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "PartitionNumber", partitionId },
                    { "OutputNumber", outputNumber },
                    { "ActivationType", activation },
                    { "AccessCode", accessCode }
                };

                string commandName = Itv2Commands.Itv2Commands.COMMANDOUTPUTMESSAGE.ToString();

                controller.EnqueueReceiveResponse(ITV2ProtocolLibrary.Itv2ProtocolCommonDefinition.COMMANDRESPONSE);
                controller.SendItv2Command(commandName, parameters, true, 10000);

            }
            catch (Exception ex)
            {
                // The log entry names this method and the controller's local panel, and the
                // exception does not propagate to the caller.
                Utility.LogException(ex, "ControlOperations.OutputActiveInactiveAction()", controller.LocalPanel.Name);
            }
        }
    }
}
