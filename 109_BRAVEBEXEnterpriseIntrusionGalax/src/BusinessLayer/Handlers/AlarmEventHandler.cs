/*
 * Turns one parsed intrusion-panel event into stored state changes and journal entries. Handle
 * finds the panel record for the local panel and takes the EventInfo out of the parsed values. It
 * then switches on the two-letter event code to a per-code method, which updates zone, partition
 * or secondary-device fields through the persistence provider and writes journal activity. When
 * that method returns, JournalEventRecord switches on the same code again to update panel-level
 * and module-level status. Most updates first compare the stored value with the target, so a
 * repeated event writes and journals nothing.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    using Common.Objects;
    using GalaxyProtocolLibrary;
    using GalaxyProtocolLibrary.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
    using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.Properties;

    /// <summary>
    /// Represents Galaxy Panel Alarm Event Handlers.
    /// </summary>
    ///
    internal class AlarmEventHandler : IHandler
    {
        /// <summary>
        /// Handle Method.
        /// </summary>
        /// <param name="localpanel"> Galaxy Local Panel object.</param>
        /// <param name="values"> A dictionary containing the parsed message.</param>
        /// <returns>Returns MessageHandlingReturnType.Default.</returns>
        public MessageHandlingReturnType Handle(GalaxyLocalPanel localpanel, Dictionary<string, object> values)
        {
            // The per-code method and the journal step both run inside this one try. An exception
            // thrown anywhere ends processing for this event. Causes include a failed cast, a
            // non-numeric PeripheralModifier handed to Convert.ToInt32, or a persistence failure.
            // If the exception comes from the per-code method, JournalEventRecord is not reached
            // for that event, and the earlier writes made by that method stay in place.
            try
            {
                // The stored panel is found by the local panel's ObjectId. When none matches,
                // panel is null and the whole event is skipped without any log entry, because the
                // check below needs both the panel and the event info.
                Panel panel = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(localpanel.ObjectId);
                object _eventInfo;
                // TryGetValue leaves _eventInfo null when the key is absent, which the next check
                // treats the same as an unknown panel. The value is held as object and must really
                // be an EventInfo. Any other type makes the cast below throw, and the catch block
                // logs it.
                values.TryGetValue("GalaxyEventInfo", out _eventInfo);
                if ((_eventInfo != null) && (panel != null))
                {
                    GalaxyProtocolLibrary.Common.EventInfo galaxyEventInfo = (GalaxyProtocolLibrary.Common.EventInfo)_eventInfo;
                    // The codes are compared with case-sensitive string equality, so a code acts
                    // only if it arrives exactly as listed. Codes with no case here, including ET,
                    // TS, TE, XH and XQ, fall to default and still reach JournalEventRecord, which
                    // is the only place those codes take effect.
                    switch (galaxyEventInfo.EventCode)
                    {
                        case "AR": // AC Restoral
                            this.ProcessACRestoralEvent(galaxyEventInfo, panel);
                            break;
                        case "AT": // AC Trouble
                            this.ProcessACTroubleEvent(galaxyEventInfo, panel);
                            break;
                        case "BA": // Burglary Alarm
                            this.ProcessBurglaryAlarmEvent(galaxyEventInfo, panel);
                            break;
                        case "BB": // Burglary Bypass
                            this.ProcessBurgBypassEvent(galaxyEventInfo, panel);
                            break;
                        case "BC": // Burglary Cancel
                            this.ProcessBurgCancelEvent(galaxyEventInfo, panel);
                            break;
                        case "BJ": // Burglary Trouble Restoral
                            this.ProcessBurgTroubRestEvent(galaxyEventInfo, panel);
                            break;
                        case "BR": // Burglary Restoral
                            this.ProcessBurglaryRestEvent(galaxyEventInfo, panel);
                            break;
                        case "BT": // Burglary Trouble
                            this.ProcessBurgTroubleEvent(galaxyEventInfo, panel);
                            break;
                        case "BU": // Burglary Unbypass
                            this.ProcessBurgUnbypassEvent(galaxyEventInfo, panel);
                            break;
                        case "BX": // Burglary Test
                            this.ProcessBurglaryTestEvent(galaxyEventInfo, panel);
                            break;
                        case "CA": // Closing Automatic Set
                            // CA, CI, CJ, CP, CR and CT all go through ProcessPartitionEvents and
                            // differ only in the journal text passed. Each journals against the
                            // partition named by GroupModifier and changes no stored field, so
                            // every such event adds an entry even if the same code repeats.
                            this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_AutomaticSet);
                            break;
                        case "CE": // Closing Extend
                            this.ProcessClosingExtendEvent(galaxyEventInfo, panel);
                            break;
                        case "CG": // Closing Area
                            this.ProcessClosingAreaEvent(galaxyEventInfo, panel);
                            break;
                        case "CI": // Closing Fail to Set
                            this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_FailToset);
                            break;
                        case "CJ": // Closing Late to Set
                            this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_LateToset);
                            break;
                        case "CL": // Closing Report
                            this.ProcessClosingReportEvent(galaxyEventInfo, panel);
                            break;
                        case "CP": // Closing Rearm
                            this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_Rearm);
                            break;
                        case "CR": // Closing Recent Close
                            this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_RecentSet);
                            break;
                        case "CT": // Closing Timeout
                            this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_Timeout);
                            break;
                        case "FA": // Fire Alarm
                            this.ProcessFireAlarmEvent(galaxyEventInfo, panel);
                            break;
                        case "FB": // Fire Bypass
                            this.ProcessFireBypassEvent(galaxyEventInfo, panel);
                            break;
                        case "FJ": // Fire Trouble Restoral
                            this.ProcessFireTroubRestEvent(galaxyEventInfo, panel);
                            break;
                        case "FR": // Fire Restoral
                            this.ProcessFireRestoralEvent(galaxyEventInfo, panel);
                            break;
                        case "FT": // Fire Trouble
                            this.ProcessFireTroubleEvent(galaxyEventInfo, panel);
                            break;
                        case "FX": // Fire Test
                            this.ProcessFireTestEvent(galaxyEventInfo, panel);
                            break;
                        // FU and HU share this call. The zone's supervision status becomes Omitted
                        // and the Reset text is journaled. A zone that is already Omitted gets
                        // neither a write nor an entry.
                        case "FU": // Fire Reset
                        case "HU": // Held up Omit
                            this.ProcessZoneSupervisionStatusEvent(galaxyEventInfo, panel, GalaxyInputSupervisionStatusEnum.Omitted, Resources.JournalLogStateSubCode_Reset);
                            break;
                        case "HB": // Held up Bypass
                            // HB and PB both set the supervision status to Bypassed but journal
                            // different texts. Because only the stored value is compared, a PB
                            // after an HB on the same zone finds it already Bypassed and journals
                            // nothing.
                            this.ProcessZoneSupervisionStatusEvent(galaxyEventInfo, panel, GalaxyInputSupervisionStatusEnum.Bypassed, Resources.JournalLogStateSubCode_Bypass);
                            break;
                        case "HA": // Held up Alarm
                            // HA and PA use the same alarm-status helper with the same text. A
                            // zone already in Alarm is left untouched and gets no second entry.
                            this.ProcessZoneAlarmStatusEvent(galaxyEventInfo, panel, ZoneAlarmStatus.Alarm, Resources.JournalLogStateSubCode_Alarmed);
                            break;
                        case "HR": // Held up Restoral
                            this.ProcessZoneInputStateStatusEvent(galaxyEventInfo, panel, InputStateStatusEnum.OK, Resources.JournalLogStateSubCode_Restored);
                            break;
                        case "HJ": // Held up Trouble Restoral
                        case "PJ": // Panic Alarm Help Restoral
                            // HJ and PJ share this branch. The message must equal "LOW RES" or
                            // "HIGH RES" exactly; any other message leaves the zone alone. Both
                            // branches set the input state to OK and differ only in journal text,
                            // so an input that is already OK produces no entry either way.
                            if (galaxyEventInfo.EventMessage.Equals("LOW RES"))
                            {
                                this.ProcessZoneInputStateStatusEvent(galaxyEventInfo, panel, InputStateStatusEnum.OK, Resources.JournalLogStateSubCode_LowResistanceRestored);
                            }
                            else if (galaxyEventInfo.EventMessage.Equals("HIGH RES"))
                            {
                                this.ProcessZoneInputStateStatusEvent(galaxyEventInfo, panel, InputStateStatusEnum.OK, Resources.JournalLogStateSubCode_HighResistanceRestored);
                            }
                            break;
                        case "HT": // Held up Trouble
                            // HT writes the hardware status instead of the input state. As in HJ,
                            // only the two exact resistance messages act, each with its matching
                            // resistance text.
                            if (galaxyEventInfo.EventMessage.Equals("LOW RES"))
                            {
                                this.ProcessZoneInputHardwareStateStatusEvent(galaxyEventInfo, panel, GalaxyInputHardwareStatusEnum.LowResistance, Resources.JournalLogStateSubCode_LowResistance);
                            }
                            else if (galaxyEventInfo.EventMessage.Equals("HIGH RES"))
                            {
                                this.ProcessZoneInputHardwareStateStatusEvent(galaxyEventInfo, panel, GalaxyInputHardwareStatusEnum.HighResistance, Resources.JournalLogStateSubCode_HighResistance);
                            }
                            break;
                        case "LB": // Lead Engineer Mode
                        case "JT": // Line Trouble
                        case "JA": // Line Trouble Alarm
                        case "JL": // Touch Pad Message
                            // LB, JT, JA and JL all write the same engineer-mode-entered panel
                            // entry and change no stored status here. LB and JA are also handled
                            // in JournalEventRecord, which can reset the panel tamper status
                            // afterwards.
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.EngineerModeEntered, JournalType.Panel);
                            break;
                        case "LX": // Engineer Mode Exit
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.EngineerModeExited, JournalType.Panel);
                            break;
                        case "LT": // Line Trouble
                            this.ProcessLineTroubleEvent(galaxyEventInfo, panel);
                            break;
                        case "LR": // Line Restore
                            this.ProcessLineRestoreEvent(galaxyEventInfo, panel);
                            break;
                        case "OG": // Opening Area
                            this.ProcessOpenAreaEvent(galaxyEventInfo, panel);
                            break;
                        case "OK": // Opening For Day
                            // OK and OR journal the panel's own ActualMessage text against the
                            // GroupModifier partition instead of a fixed resource string. The
                            // entry therefore carries whatever wording the panel sent.
                            this.ProcessAreaStatusEvent(galaxyEventInfo, panel, galaxyEventInfo.ActualMessage);
                            break;
                        case "OP": // Opening By
                            this.ProcessOpenAreaEvent(galaxyEventInfo, panel);
                            break;
                        case "OR": // Opening Remote
                            this.ProcessAreaStatusEvent(galaxyEventInfo, panel, galaxyEventInfo.ActualMessage);
                            break;
                        case "PB": // Panic Bypass
                            // PB journals the ZoneBypass text, while HB, with the same target
                            // status, journals the plain Bypass text.
                            this.ProcessZoneSupervisionStatusEvent(galaxyEventInfo, panel, GalaxyInputSupervisionStatusEnum.Bypassed, Resources.JournalLogStateSubCode_ZoneBypass);
                            break;
                        case "PA": // Panic Alarm
                            this.ProcessZoneAlarmStatusEvent(galaxyEventInfo, panel, ZoneAlarmStatus.Alarm, Resources.JournalLogStateSubCode_Alarmed);
                            break;
                        case "PR": // Panic Alarm Restoral
                        case "PT": // Panic Alarm Help Trouble
                            // PR and PT both set the input state to OK with the Restored text, so
                            // a PT after a PR on the same zone journals nothing.
                            this.ProcessZoneInputStateStatusEvent(galaxyEventInfo, panel, InputStateStatusEnum.OK, Resources.JournalLogStateSubCode_Restored);
                            break;
                        case "PU": // Panic Unbypass
                            // PU targets Omitted, the same status FU and HU use, but journals the
                            // Unomit text. A zone already Omitted from an earlier FU gets no PU
                            // entry.
                            this.ProcessZoneSupervisionStatusEvent(galaxyEventInfo, panel, GalaxyInputSupervisionStatusEnum.Omitted, Resources.JournalLogStateSubCode_Unomit);
                            break;
                        case "RC": // Circuit Short
                            this.ProcessZoneInputHardwareStateStatusEvent(galaxyEventInfo, panel, GalaxyInputHardwareStatusEnum.Closed, Resources.JournalLogStateSubCode_Closed);
                            break;
                        case "RO": // Circuit Open
                            this.ProcessZoneInputHardwareStateStatusEvent(galaxyEventInfo, panel, GalaxyInputHardwareStatusEnum.Opened, Resources.JournalLogStateSubCode_Opened);
                            break;
                        case "XR": // Released State
                            // XR and XT move the input state between OK and ALARM. Only an actual
                            // change is journaled, so two XT events in a row give one Active
                            // entry.
                            this.ProcessZoneInputStateStatusEvent(galaxyEventInfo, panel, InputStateStatusEnum.OK, Resources.JournalLogStateSubCode_Inactive);
                            break;
                        case "XT": // Triggered State
                            this.ProcessZoneInputStateStatusEvent(galaxyEventInfo, panel, InputStateStatusEnum.ALARM, Resources.JournalLogStateSubCode_Active);
                            break;
                        case "YC": // Communication Line Fail
                            this.ProcessCommunicationLineFailEvent(galaxyEventInfo, panel);
                            break;
                        case "YK": // Communication Line Restore
                            this.ProcessCommunicationLineRestoreEvent(galaxyEventInfo, panel);
                            break;
                        case "YR": // System Battery Restoral
                            // YR and YT pass the input state the zone should move to. Both battery
                            // methods also overwrite galaxyEventInfo.Type, and JournalEventRecord
                            // reads that rewritten Type for its YR and YT cases.
                            this.ProcessSysBattRestEvent(galaxyEventInfo, panel, InputStateStatusEnum.OK);
                            break;
                        case "YT": // System Battery Trouble
                            this.ProcessSysBattTroubEvent(galaxyEventInfo, panel, InputStateStatusEnum.ALARM);
                            break;
                        case "TA": // Tamper Alarm
                            this.ProcessTamperAlarmEvent(galaxyEventInfo, panel);
                            break;
                        case "TR": // Tamper Restoral
                            this.ProcessTamperRestorEvent(galaxyEventInfo, panel);
                            break;
                        default:
                            break;
                    }

                    //----- Write Journal Entry ------
                    this.JournalEventRecord(galaxyEventInfo, panel);
                    //----------------------------------
                }
            }
            catch (Exception ex)
            {
                // Every exception type is caught. Only ex.Message is recorded, formatted with the
                // invariant culture, to both the error log and the trace log. Neither the event
                // code nor the stack trace is kept, so one log line cannot be tied to a particular
                // event.
                string _errormsg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: AlarmEventHandler().  Exception Details: {0}", ex.Message);
                GalaxyServerHelper.WriteErrorLog(_errormsg);
                GalaxyServerHelper.WriteTraceLog(_errormsg);
            }

            // Default is returned on every path: a handled event, a skipped event, or one that
            // threw.
            return MessageHandlingReturnType.Default;

        }

        /// <summary>
        /// Handles TA in up to three independent passes. A "TAMP S/C" or "TAMP O/C" message with a
        /// zone number marks that zone as a short-circuit or open-circuit tamper. Otherwise, when
        /// Type equals the zone resource, a general tamper alarm is written to the zone. A separate
        /// final pass journals against a secondary device for module-typed events that name one.
        /// JournalEventRecord's TA case then sets stored panel or module status.
        /// </summary>
        private void ProcessTamperAlarmEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            // Set only when one of the two exact tamper messages came with a non-blank zone
            // number. It stops the general zone pass below from also running, so a short-circuit
            // tamper is journaled once, as a short circuit, and not again as a generic alarm. It
            // is set before the zone lookup, so it still blocks the general pass when the zone is
            // unknown or disabled.
            bool canEnterGalaxyInputSupervisionStatusEnumOmitted = false;

            if (galaxyEventInfo.EventMessage.Equals("TAMP S/C"))
            {
                if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
                {
                    canEnterGalaxyInputSupervisionStatusEnumOmitted = true;
                    int _zoneNumber = 0;
                    // TryParse leaves _zoneNumber at 0 when the trimmed text is not a number, and
                    // the lookup then runs with zone 0. Example: " 12 " trims to "12", and zone 12
                    // is looked up under this panel's GUID.
                    int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                    Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                    // Disabled zones are ignored here, as in the other update paths of this class.
                    // A zone with Enabled false gets neither an update nor a journal entry.
                    if (zone != null && zone.Enabled == true)
                    {
                        // All three fields are rewritten together when any one of them differs
                        // from the target. If the zone already holds ALARM, ShortCircuit and
                        // Tamper, the event counts as a repeat and produces nothing. AlarmStatus
                        // is not part of this target.
                        if (zone.InputStateStatus != InputStateStatusEnum.ALARM || zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.ShortCircuit ||
                                zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Tamper)
                        {
                            // Field names and values are two parallel arrays paired by position.
                            // Adding, removing or reordering a field means editing both arrays in
                            // step, or a value lands in the wrong field.
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputHardwareStatus", "GalaxyInputSupervisionStatus" },
                                                            new object[] { InputStateStatusEnum.ALARM, GalaxyInputHardwareStatusEnum.ShortCircuit, GalaxyInputSupervisionStatusEnum.Tamper });

                            // The journal entry is written only after the update, and only on a
                            // change. The journal helper therefore sees the zone object as it was
                            // read, before the new values were stored.
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_ShortCircuit, JournalType.Zone);
                        }
                    }

                }
            }
            else if (galaxyEventInfo.EventMessage.Equals("TAMP O/C"))
            {
                if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
                {
                    canEnterGalaxyInputSupervisionStatusEnumOmitted = true;
                    int _zoneNumber = 0;
                    int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                    Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                    if (zone != null && zone.Enabled == true)
                    {

                        // Same rule as the short-circuit branch, with OpenCircuit as the target
                        // hardware status and the open-circuit journal text.
                        if (zone.InputStateStatus != InputStateStatusEnum.ALARM || zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.OpenCircuit ||
                                zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Tamper)
                        {
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputHardwareStatus", "GalaxyInputSupervisionStatus" },
                                                            new object[] { InputStateStatusEnum.ALARM, GalaxyInputHardwareStatusEnum.OpenCircuit, GalaxyInputSupervisionStatusEnum.Tamper });

                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_OpenCircuit, JournalType.Zone);
                        }
                    }
                }
            }

            // This general pass also sets AlarmStatus to Alarm, which the two message-specific
            // branches do not do. It records the hardware status as OpenCircuit. Example: a TA
            // with "TAMP S/C" but a blank zone number leaves the flag false, and if Type equals
            // the zone resource it ends up here.
            if (canEnterGalaxyInputSupervisionStatusEnumOmitted == false && galaxyEventInfo.Type == Resources.Zone)
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    // Four fields are compared. A mismatch in any one of them rewrites all four
                    // together and journals the tamper alarm text once.
                    if (zone.InputStateStatus != InputStateStatusEnum.ALARM || zone.AlarmStatus != ZoneAlarmStatus.Alarm ||
                         zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Tamper || zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.OpenCircuit)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "AlarmStatus", "GalaxyInputSupervisionStatus",
                                                "GalaxyInputHardwareStatus"}, new object[] { InputStateStatusEnum.ALARM, ZoneAlarmStatus.Alarm,
                                                    GalaxyInputSupervisionStatusEnum.Tamper, GalaxyInputHardwareStatusEnum.OpenCircuit});

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_TamperAlarm, JournalType.Zone);
                    }
                }
            }

            // This check is separate from the zone passes, so it runs whenever Type is the module
            // resource and a module is named, whatever happened above. An empty PeripheralModifier
            // is the panel's own tamper, which JournalEventRecord handles.
            if (galaxyEventInfo.Type == Resources.Module && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                // The message must equal "MISSING" in full to pick the module-missing status. Any
                // other message, including a longer one that only contains the word, is treated as
                // a tamper activation.
                string status = galaxyEventInfo.EventMessage.Equals("MISSING") == true ? Resources.JournalLogStateSubCode_ModuleMissing : Resources.JournalLogStateSubCode_TamperActivated;
                // Convert.ToInt32 throws on a non-numeric PeripheralModifier, and Handle's catch
                // then abandons the event before JournalEventRecord runs. The device is looked up
                // by that number under the panel's ObjectID, not its GUID.
                SecondaryDevice secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);

                if (secondaryDeivice != null)
                {
                    // This pass only journals; the stored ModuleStatus is written in
                    // JournalEventRecord's TA case afterwards. The missing branch journals the
                    // CommunicationFailure status value, and the tamper branch journals the
                    // resource text.
                    if (status == Resources.JournalLogStateSubCode_ModuleMissing)
                    {

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice,
                                                                    GalaxyDeviceModuleStatus.CommunicationFailure, JournalType.SecondaryDevice);
                    }
                    else if (status == Resources.JournalLogStateSubCode_TamperActivated)
                    {

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(secondaryDeivice, status, JournalType.SecondaryDevice);
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors ProcessTamperAlarmEvent. The zone passes and the module pass restore the
        /// normal state, and the flag has the same meaning as in the alarm method.
        /// </summary>
        private void ProcessTamperRestorEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            bool canEnterGalaxyInputSupervisionStatusEnumOmitted = false;

            if (galaxyEventInfo.EventMessage.Equals("TAMP S/C"))
            {
                if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
                {
                    canEnterGalaxyInputSupervisionStatusEnumOmitted = true;
                    int _zoneNumber = 0;
                    int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                    Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                    if (zone != null && zone.Enabled == true)
                    {

                        // Both restore branches use one target: OK input state, Closed hardware
                        // status and BalancedResistor supervision. They differ only in journal
                        // text, and a zone already at that target journals nothing.
                        if (zone.InputStateStatus != InputStateStatusEnum.OK || zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.Closed ||
                                zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.BalancedResistor)
                        {
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputHardwareStatus", "GalaxyInputSupervisionStatus" },
                                                            new object[] { InputStateStatusEnum.OK, GalaxyInputHardwareStatusEnum.Closed, GalaxyInputSupervisionStatusEnum.BalancedResistor });

                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_ShortCircuitRestored, JournalType.Zone);
                        }
                    }
                }

            }
            else if (galaxyEventInfo.EventMessage.Equals("TAMP O/C"))
            {
                if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
                {
                    canEnterGalaxyInputSupervisionStatusEnumOmitted = true;
                    int _zoneNumber = 0;
                    int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                    Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                    if (zone != null && zone.Enabled == true)
                    {

                        if (zone.InputStateStatus != InputStateStatusEnum.OK || zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.Closed ||
                                zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.BalancedResistor)
                        {
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputHardwareStatus", "GalaxyInputSupervisionStatus" },
                                                            new object[] { InputStateStatusEnum.OK, GalaxyInputHardwareStatusEnum.Closed, GalaxyInputSupervisionStatusEnum.BalancedResistor });

                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_OpenCircuitRestored, JournalType.Zone);
                        }

                    }
                }
            }


            // The general restore also sets AlarmStatus to AlarmRestore, which undoes the Alarm
            // written by the general alarm pass. The message-specific restores above leave
            // AlarmStatus as it was.
            if (canEnterGalaxyInputSupervisionStatusEnumOmitted == false && galaxyEventInfo.Type == Resources.Zone)
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {

                    if (zone.InputStateStatus != InputStateStatusEnum.OK || zone.AlarmStatus != ZoneAlarmStatus.AlarmRestore ||
                        zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.BalancedResistor
                        || zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.Closed)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "AlarmStatus",
                                                "GalaxyInputSupervisionStatus", "GalaxyInputHardwareStatus" }, new object[] { InputStateStatusEnum.OK, ZoneAlarmStatus.AlarmRestore,
                                                    GalaxyInputSupervisionStatusEnum.BalancedResistor, GalaxyInputHardwareStatusEnum.Closed });

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_TamperRestored, JournalType.Zone);
                    }
                }
            }

            if (galaxyEventInfo.Type == Resources.Module && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                // A message equal to "MISSING" journals the MissingSpuriousPackets status value.
                // JournalEventRecord's TR case stores that same value when the message contains
                // "MISSING", and ActiveOrOK otherwise.
                string status = galaxyEventInfo.EventMessage.Equals("MISSING") == true ? Resources.JournalLogStateSubCode_ModuleRestored : Resources.JournalLogStateSubCode_TamperInactivated;
                SecondaryDevice secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);

                if (secondaryDeivice != null)
                {
                    if (status == Resources.JournalLogStateSubCode_ModuleRestored)
                    {

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice,
                                                                    GalaxyDeviceModuleStatus.MissingSpuriousPackets, JournalType.SecondaryDevice);
                    }
                    else if (status == Resources.JournalLogStateSubCode_TamperInactivated)
                    {
                        // The tamper-inactivated text is journaled against the device, while its
                        // stored ModuleStatus is set later in JournalEventRecord.
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(secondaryDeivice, status, JournalType.SecondaryDevice);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a journal text and a class from the message, tried in a fixed order where the
        /// first match wins. First comes an exact "BATT LOW" with a zone number, then any message
        /// containing "CU" with a zone number, then the module checks, which need a
        /// PeripheralModifier. The class is stored into galaxyEventInfo.Type. The zone's input
        /// state is set when a zone number is present, and a secondary device is journaled when the
        /// class is the module resource.
        /// </summary>
        private void ProcessSysBattRestEvent(EventInfo galaxyEventInfo, Panel panel, InputStateStatusEnum inputStateStatusEnum)
        {
            string _type = string.Empty;
            string msg = string.Empty;
            // The first branch needs an exact match and the later ones a substring match. A
            // message that is exactly "BATT LOW" with a zone number is a zone battery restore. A
            // longer message containing "BATT LOW" can only reach the module branch, and only with
            // a PeripheralModifier.
            if (galaxyEventInfo.EventMessage.Equals("BATT LOW") && galaxyEventInfo.ZoneNumber != string.Empty)
            {
                msg = Resources.JournalLogStateSubCode_BatteryLowrestored;
                if (galaxyEventInfo.ZoneNumber != string.Empty)
                {
                    // Convert.ToInt32 accepts surrounding whitespace and leading zeros, so "1", "
                    // 1" and "001" all give 1 and switch the text to Inactive. Zone 12 keeps the
                    // battery-low-restored text. A non-numeric zone number throws, and the event
                    // is abandoned in Handle's catch.
                    int _eventIntValue = Convert.ToInt32(galaxyEventInfo.ZoneNumber);
                    if (_eventIntValue.ToString().Equals("1"))
                    {
                        msg = Resources.JournalLogStateSubCode_Inactive;
                    }
                }
                _type = Resources.Zone;
            }
            else if (galaxyEventInfo.EventMessage.Contains("CU") && galaxyEventInfo.ZoneNumber != string.Empty)
            {
                msg = Resources.JournalLogStateSubCode_Controlunitbattrestore;
                if (galaxyEventInfo.ZoneNumber != string.Empty)
                {
                    int _eventIntValue = Convert.ToInt32(galaxyEventInfo.ZoneNumber);
                    if (_eventIntValue.ToString().Equals("1"))
                    {
                        msg = Resources.JournalLogStateSubCode_Inactive;
                    }
                }
                _type = Resources.Event;
            }
            else if (galaxyEventInfo.EventMessage.Contains("BATT LOW") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                // In each module branch, the journal text is the panel's own message when it is
                // not empty.
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_ModuleBatteryLowRestored : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }
            else if (galaxyEventInfo.EventMessage.Contains("BATT FUSE") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_BatteryFuserestored : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }
            else if (galaxyEventInfo.EventMessage.Contains("FUSE A2P") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_NFA2PFuserestored : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }
            else if (galaxyEventInfo.EventMessage.Contains("LOW VOLTS") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_ModuleLowVoltsrest : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }

            // This overwrites Type on the shared EventInfo object, and JournalEventRecord reads it
            // next. Its YR case therefore sees this class, not the one the panel sent. When no
            // branch matched, Type becomes string.Empty, which never equals "module" after
            // lowercasing.
            galaxyEventInfo.Type = _type;

            // The zone step runs for any event with a non-blank zone number, whatever class was
            // chosen. It changes only InputStateStatus, to the value the caller passed (OK for
            // YR), and journals only when that state actually changes.
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.InputStateStatus != inputStateStatusEnum)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                        new object[] { inputStateStatusEnum });

                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, msg, JournalType.Zone);
                }
            }

            // The device is only journaled here. Its stored ModuleStatus is set by
            // JournalEventRecord's YR case when the lowercased Type equals "module".
            if (galaxyEventInfo.Type == Resources.Module)
            {
                SecondaryDevice secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);
                if (secondaryDeivice != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(secondaryDeivice, msg, JournalType.SecondaryDevice);
                }
            }
        }

        /// <summary>
        /// Mirror of ProcessSysBattRestEvent for battery trouble, using the fault texts, with ALARM
        /// passed as the target input state. It is public while the restore method is private. It
        /// rewrites galaxyEventInfo.Type the same way before JournalEventRecord's YT case reads it.
        /// </summary>
        public void ProcessSysBattTroubEvent(EventInfo galaxyEventInfo, Panel panel, InputStateStatusEnum inputStateStatusEnum)
        {
            string _type = string.Empty;
            string msg = string.Empty;
            if (galaxyEventInfo.EventMessage.Equals("BATT LOW") && galaxyEventInfo.ZoneNumber != string.Empty)
            {
                msg = Resources.JournalLogStateSubCode_BatteryLow;
                if (galaxyEventInfo.ZoneNumber != string.Empty)
                {
                    // As in the restore method, a zone number that parses to 1 switches the text
                    // to Active. For example, "01" parses to 1, prints as "1" and selects Active,
                    // while "10" keeps the battery-low text.
                    int _eventIntValue = Convert.ToInt32(galaxyEventInfo.ZoneNumber);
                    if (_eventIntValue.ToString().Equals("1"))
                    {
                        msg = Resources.JournalLogStateSubCode_Active;
                    }
                }
                _type = Resources.Zone;
            }
            else if (galaxyEventInfo.EventMessage.Contains("CU") && galaxyEventInfo.ZoneNumber != string.Empty)
            {
                msg = Resources.JournalLogStateSubCode_ControlunitBatteryLow;
                if (galaxyEventInfo.ZoneNumber != string.Empty)
                {
                    int _eventIntValue = Convert.ToInt32(galaxyEventInfo.ZoneNumber);
                    if (_eventIntValue.ToString().Equals("1"))
                    {
                        msg = Resources.JournalLogStateSubCode_Active;
                    }
                }
                // A "CU" message with a zone number is classed with the event resource and
                // journals the control-unit battery-low text on the zone, unless the zone number
                // is 1.
                _type = Resources.Event;
            }
            else if (galaxyEventInfo.EventMessage.Contains("BATT LOW") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_ModuleBatteryLow : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }
            else if (galaxyEventInfo.EventMessage.Contains("BATT FUSE") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_BatteryFuseblown : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }
            else if (galaxyEventInfo.EventMessage.Contains("FUSE A2P") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_NFA2PFuseblown : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }
            else if (galaxyEventInfo.EventMessage.Contains("LOW VOLTS") && galaxyEventInfo.PeripheralModifier != string.Empty)
            {
                msg = galaxyEventInfo.EventMessage == string.Empty ? Resources.JournalLogStateSubCode_ModuleLowVolts : galaxyEventInfo.EventMessage;
                _type = Resources.Module;
            }

            // The same overwrite of the shared Type as in the restore method; JournalEventRecord's
            // YT case depends on it.
            galaxyEventInfo.Type = _type;

            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                // The zone moves to ALARM only when it is enabled and not already ALARM. A
                // repeated YT on the same zone therefore adds no second entry.
                if (zone != null && zone.Enabled == true && zone.InputStateStatus != inputStateStatusEnum)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                        new object[] { inputStateStatusEnum });

                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, msg, JournalType.Zone);
                }
            }
            if (galaxyEventInfo.Type == Resources.Module)
            {
                SecondaryDevice secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);
                if (secondaryDeivice != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(secondaryDeivice, msg, JournalType.SecondaryDevice);
                }

            }

        }

        /// <summary>
        /// Journals the given text against the partition numbered by GroupModifier on this panel,
        /// and changes no stored field. A blank GroupModifier or an unknown partition does nothing,
        /// and a non-numeric one looks up partition 0.
        /// </summary>
        private void ProcessAreaStatusEvent(EventInfo galaxyEventInfo, Panel panel, string msg)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.GroupModifier))
            {
                int _partitionNumber = 0;
                int.TryParse(galaxyEventInfo.GroupModifier.Trim(), out _partitionNumber);

                Partition partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(_partitionNumber, panel.GUID);

                if (partition != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(partition, msg, JournalType.Partition);
                }
            }
        }

        /// <summary>
        /// Used by OG and OP. The zone resource type journals Unset on the zone named by
        /// ZoneNumber. The user resource type journals Unset on the partition named by
        /// GroupModifier. The two checks are separate ifs, neither changes stored state, and any
        /// other Type does nothing.
        /// </summary>
        private void ProcessOpenAreaEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (galaxyEventInfo.Type == Resources.Zone && !string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Unset, JournalType.Zone);
                }
            }

            if (galaxyEventInfo.Type == Resources.User && !string.IsNullOrWhiteSpace(galaxyEventInfo.GroupModifier))
            {
                int _partitionNumber = 0;
                int.TryParse(galaxyEventInfo.GroupModifier.Trim(), out _partitionNumber);

                Partition partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(_partitionNumber, panel.GUID);

                if (partition != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(partition, Resources.JournalLogStateSubCode_Unset, JournalType.Partition);
                }
            }
        }

        /// <summary>
        /// LT moves the zone to ALARM with CommunicationFailure supervision and journals the
        /// telephone-line trouble text once per change.
        /// </summary>
        private void ProcessLineTroubleEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    if (zone.InputStateStatus != InputStateStatusEnum.ALARM || zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.CommunicationFailure)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputSupervisionStatus" },
                                                                        new object[] { InputStateStatusEnum.ALARM, GalaxyInputSupervisionStatusEnum.CommunicationFailure });

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_TelephoneLineFailTrouble, JournalType.Zone);
                    }

                    // It is TELEPHONE_LINE
                    if (galaxyEventInfo.Type == Resources.Module)
                    {
                        // This entry is written whether or not the update above ran. A
                        // module-typed LT on a zone not yet failed journals the same text twice;
                        // on a zone already failed it journals once.
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_TelephoneLineFailTrouble, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// YC uses the same target state as LT with the communication-line-fail text. It has no
        /// extra module-typed entry.
        /// </summary>
        private void ProcessCommunicationLineFailEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    if (zone.InputStateStatus != InputStateStatusEnum.ALARM || zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.CommunicationFailure)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputSupervisionStatus" },
                                                                        new object[] { InputStateStatusEnum.ALARM, GalaxyInputSupervisionStatusEnum.CommunicationFailure });

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_CommunicationLineFail, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// YK returns the zone to OK with BalancedResistor supervision. A module-typed event also
        /// journals the telephone-line-restored text, even when the zone was already restored and
        /// no change entry was written.
        /// </summary>
        private void ProcessCommunicationLineRestoreEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    if (zone.InputStateStatus != InputStateStatusEnum.OK || zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.BalancedResistor)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputSupervisionStatus" },
                                                                        new object[] { InputStateStatusEnum.OK, GalaxyInputSupervisionStatusEnum.BalancedResistor });

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_CommunicationLineFailRestored, JournalType.Zone);
                    }

                    // It is TELEPHONE_LINE
                    if (galaxyEventInfo.Type == Resources.Module)
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_TelephoneLineFailRestored, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// LR uses the same target as YK, but both the change entry and the module-typed entry use
        /// the telephone-line-restored text. A module-typed LR that changes the zone therefore
        /// writes that text twice.
        /// </summary>
        private void ProcessLineRestoreEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    if (zone.InputStateStatus != InputStateStatusEnum.OK || zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.BalancedResistor)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus", "GalaxyInputSupervisionStatus" },
                                                                        new object[] { InputStateStatusEnum.OK, GalaxyInputSupervisionStatusEnum.BalancedResistor });

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_TelephoneLineFailRestored, JournalType.Zone);
                    }

                    // It is TELEPHONE_LINE
                    if (galaxyEventInfo.Type == Resources.Module)
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_TelephoneLineFailRestored, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// Shared by HT, RC and RO. It writes only GalaxyInputHardwareStatus and journals the
        /// caller's text, and only when the zone is enabled and its hardware status differs from
        /// the requested one. Example: an RC for zone 5, already Closed, writes nothing.
        /// </summary>
        private void ProcessZoneInputHardwareStateStatusEvent(EventInfo galaxyEventInfo, Panel panel, GalaxyInputHardwareStatusEnum galaxyInputHardwareStatus, string msg)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.GalaxyInputHardwareStatus != galaxyInputHardwareStatus)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputHardwareStatus" },
                                                                    new object[] { galaxyInputHardwareStatus });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, msg, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// Shared by HR, HJ, PJ, PR, PT, XR and XT, applying the same rule to InputStateStatus.
        /// Only this one field is compared, so different codes aiming at the same state collapse
        /// into one entry. For example, HR followed by PR on one zone journals only the HR.
        /// </summary>
        private void ProcessZoneInputStateStatusEvent(EventInfo galaxyEventInfo, Panel panel, InputStateStatusEnum inputStateStatus, string msg)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.InputStateStatus != inputStateStatus)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                                    new object[] { inputStateStatus });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, msg, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// Shared by HA and PA. It compares and writes AlarmStatus only, leaving the input state
        /// and supervision fields unchanged.
        /// </summary>
        private void ProcessZoneAlarmStatusEvent(EventInfo galaxyEventInfo, Panel panel, ZoneAlarmStatus zoneAlarmStatus, string msg)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.AlarmStatus != zoneAlarmStatus)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "AlarmStatus" },
                                                                    new object[] { zoneAlarmStatus });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, msg, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// Shared by FU, HU, HB, PB and PU. It compares and writes GalaxyInputSupervisionStatus
        /// only, journaling the caller's text on change.
        /// </summary>
        private void ProcessZoneSupervisionStatusEvent(EventInfo galaxyEventInfo, Panel panel, GalaxyInputSupervisionStatusEnum galaxyInputSupervisionStatusEnum, string msg)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.GalaxyInputSupervisionStatus != galaxyInputSupervisionStatusEnum)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputSupervisionStatus" },
                                                                    new object[] { galaxyInputSupervisionStatusEnum });



                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, msg, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// FX journals the Test text for an enabled zone on every event. There is no stored field
        /// to compare, so each test event produces its own entry.
        /// </summary>
        private void ProcessFireTestEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Test, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// FT acts only on the exact messages "LOW RES" and "HIGH RES", each setting the matching
        /// hardware status on change. Any other fire trouble message leaves the zone untouched.
        /// </summary>
        private void ProcessFireTroubleEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    if (galaxyEventInfo.EventMessage.Equals("LOW RES"))
                    {
                        if (zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.LowResistance)
                        {
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputHardwareStatus" },
                                                        new object[] { GalaxyInputHardwareStatusEnum.LowResistance });
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_LowResistance, JournalType.Zone);
                        }
                    }
                    else if (galaxyEventInfo.EventMessage.Equals("HIGH RES"))
                    {
                        if (zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.HighResistance)
                        {
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputHardwareStatus" },
                                                        new object[] { GalaxyInputHardwareStatusEnum.HighResistance });
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_HighResistance, JournalType.Zone);
                        }
                    }                    
                }
            }
        }

        /// <summary>
        /// FR returns the input state to OK with the fire-zone-restored text. AlarmStatus, which FA
        /// sets to Alarm, is not changed here.
        /// </summary>
        private void ProcessFireRestoralEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.InputStateStatus != InputStateStatusEnum.OK)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                new object[] { InputStateStatusEnum.OK });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Firezonerestored, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// FJ sets the input state to OK whenever it differs. A journal entry follows only for the
        /// two exact resistance messages, so any other message changes the state without an entry.
        /// A zone already OK gets no entry, even for "LOW RES".
        /// </summary>
        private void ProcessFireTroubRestEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.InputStateStatus != InputStateStatusEnum.OK)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                            new object[] { InputStateStatusEnum.OK });
                    if (galaxyEventInfo.EventMessage.Equals("LOW RES"))
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_LowResistanceRestored, JournalType.Zone);
                    }
                    else if (galaxyEventInfo.EventMessage.Equals("HIGH RES"))
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_HighResistanceRestored, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// FB sets supervision to Bypassed with the Bypass text, the same target and text BB uses.
        /// An FB after a BB on one zone journals nothing.
        /// </summary>
        private void ProcessFireBypassEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Bypassed)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputSupervisionStatus" },
                                                                new object[] { GalaxyInputSupervisionStatusEnum.Bypassed });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Bypass, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// FA sets AlarmStatus to Alarm and journals the Alarmed text. A zone already in Alarm,
        /// from an earlier FA, BA, HA or PA, is not journaled again.
        /// </summary>
        private void ProcessFireAlarmEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.AlarmStatus != ZoneAlarmStatus.Alarm)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "AlarmStatus" },
                                                                    new object[] { ZoneAlarmStatus.Alarm });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Alarmed, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// CL picks its target by Type. The zone resource type journals FullSet for the zone found
        /// by ZoneNumber. The event and user resource types journal FullSet on the GroupModifier
        /// partition through ProcessPartitionEvents. No stored state changes.
        /// </summary>
        private void ProcessClosingReportEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (galaxyEventInfo.Type == Resources.Zone && !string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_FullSet, JournalType.Partition);
                }
            }
            if (galaxyEventInfo.Type == Resources.Event) // Event
            {
                this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_FullSet);
            }
            if (galaxyEventInfo.Type == Resources.User) // User
            {
                this.ProcessPartitionEvents(galaxyEventInfo, panel, Resources.JournalLogStateSubCode_FullSet);
            }
        }

        /// <summary>
        /// A journal-only helper shared by six closing codes and CL. It resolves the partition by
        /// GroupModifier and panel GUID and passes the caller's text through unchanged, so every
        /// call with a known partition adds an entry.
        /// </summary>
        private void ProcessPartitionEvents(EventInfo galaxyEventInfo, Panel panel, string resourceString)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.GroupModifier))
            {
                int _partitionNumber = 0;
                int.TryParse(galaxyEventInfo.GroupModifier.Trim(), out _partitionNumber);

                Partition partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(_partitionNumber, panel.GUID);

                if (partition != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(partition, resourceString, JournalType.Partition);
                }
            }
        }

        /// <summary>
        /// CG follows the same pattern as ProcessOpenAreaEvent with the part-set text. It journals
        /// an enabled zone for the zone type and a partition for the user type, with no stored
        /// change.
        /// </summary>
        private void ProcessClosingAreaEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (galaxyEventInfo.Type == Resources.Zone && !string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Partset, JournalType.Zone);
                }
            }

            if (galaxyEventInfo.Type == Resources.User && !string.IsNullOrWhiteSpace(galaxyEventInfo.GroupModifier))
            {
                int _partitionNumber = 0;
                int.TryParse(galaxyEventInfo.GroupModifier.Trim(), out _partitionNumber);

                Partition partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(_partitionNumber, panel.GUID);

                if (partition != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(partition, Resources.JournalLogStateSubCode_Partset, JournalType.Partition);
                }
            }
        }

        /// <summary>
        /// CE acts only on user-typed events with a GroupModifier. "EXTENSION" is tested before
        /// "PREWARN", so a message containing both journals the extension text, and one containing
        /// neither journals nothing.
        /// </summary>
        private void ProcessClosingExtendEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (galaxyEventInfo.Type == Resources.User && !string.IsNullOrWhiteSpace(galaxyEventInfo.GroupModifier))
            {
                int _partitionNumber = 0;
                int.TryParse(galaxyEventInfo.GroupModifier.Trim(), out _partitionNumber);

                Partition partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(_partitionNumber, panel.GUID);

                if (partition != null)
                {
                    if (galaxyEventInfo.EventMessage.Contains("EXTENSION"))
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(partition, Resources.JournalLogStateSubCode_Autoarmextendelay, JournalType.Partition);
                    }
                    else if (galaxyEventInfo.EventMessage.Contains("PREWARN"))
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(partition, Resources.JournalLogStateSubCode_Autoarmprewarndelay, JournalType.Partition);
                    }
                }
            }
        }

        /// <summary>
        /// BR returns the input state to OK and journals Inactive. BJ uses the same target and
        /// text, so a BJ right after a BR on one zone journals nothing.
        /// </summary>
        private void ProcessBurglaryRestEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.InputStateStatus != InputStateStatusEnum.OK)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                    new object[] { InputStateStatusEnum.OK });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Inactive, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// BX journals Test for an enabled zone on every event, with no stored field compared. A
        /// whitespace-only or empty zone number trims and parses to 0, so zone 0 is looked up.
        /// </summary>
        private void ProcessBurglaryTestEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            int _zoneNumber = 0;
            int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

            Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

            if (zone != null && zone.Enabled == true)
            {
                GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Test, JournalType.Zone);
            }
        }

        /// <summary>
        /// BT checks the message by substring in a fixed order: "LOW RES", "HIGH RES", "RF SUPER",
        /// then "FAULT". Only the first match acts, so a message containing both "LOW RES" and
        /// "FAULT" sets LowResistance only. The resistance cases write the hardware status and the
        /// other two write supervision, so neither pair overwrites the other.
        /// </summary>
        private void ProcessBurgTroubleEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (galaxyEventInfo.EventMessage.Contains("LOW RES"))
                {
                    if (zone != null && zone.Enabled == true && zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.LowResistance)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputHardwareStatus" },
                                                                new object[] { GalaxyInputHardwareStatusEnum.LowResistance });
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_LowResistance, JournalType.Zone);
                    }
                }
                else if (galaxyEventInfo.EventMessage.Contains("HIGH RES"))
                {
                    if (zone != null && zone.Enabled == true && zone.GalaxyInputHardwareStatus != GalaxyInputHardwareStatusEnum.HighResistance)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputHardwareStatus" },
                                                                new object[] { GalaxyInputHardwareStatusEnum.HighResistance });
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_HighResistance, JournalType.Zone);
                    }
                }
                else if (galaxyEventInfo.EventMessage.Contains("RF SUPER"))
                {
                    if (zone != null && zone.Enabled == true && zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.RFSupervisionError)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputSupervisionStatus" },
                                                                new object[] { GalaxyInputSupervisionStatusEnum.RFSupervisionError });

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_ZoneSupervisionFail, JournalType.Zone);
                    }
                }
                else if (galaxyEventInfo.EventMessage.Contains("FAULT"))
                {
                    if (zone != null && zone.Enabled == true && zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Fault)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputSupervisionStatus" },
                                                                new object[] { GalaxyInputSupervisionStatusEnum.Fault });

                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_ZoneFaulted, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// BU with the zone type sets supervision to Omitted and journals Reset. With the user type
        /// it journals Disarmed on the GroupModifier partition and stores nothing.
        /// </summary>
        private void ProcessBurgUnbypassEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (galaxyEventInfo.Type == Resources.Zone && !string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);
                if (zone != null && zone.Enabled == true && zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Omitted)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputSupervisionStatus" },
                                                                    new object[] { GalaxyInputSupervisionStatusEnum.Omitted });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Reset, JournalType.Zone);
                }
            }

            if (galaxyEventInfo.Type == Resources.User && !string.IsNullOrWhiteSpace(galaxyEventInfo.GroupModifier)) // Area
            {
                int _partitionNumber = 0;
                int.TryParse(galaxyEventInfo.GroupModifier.Trim(), out _partitionNumber);

                Partition partition = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(_partitionNumber, panel.GUID);

                if (partition != null)
                {
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(partition, Resources.JournalLogStateSubCode_Disarmed, JournalType.Partition);
                }
            }
        }

        /// <summary>
        /// BJ uses the same target and text as BR: input state OK with the Inactive entry, written
        /// only on change.
        /// </summary>
        private void ProcessBurgTroubRestEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.InputStateStatus != InputStateStatusEnum.OK)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                new object[] { InputStateStatusEnum.OK });

                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Inactive, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// BC sets supervision to Omitted and journals Reset, like BU's zone branch, but for any
        /// Type that carries a zone number.
        /// </summary>
        private void ProcessBurgCancelEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Omitted)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputSupervisionStatus" },
                                                                    new object[] { GalaxyInputSupervisionStatusEnum.Omitted });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Reset, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// BB sets supervision to Bypassed with the Bypass text, sharing the target with FB and HB.
        /// </summary>
        private void ProcessBurgBypassEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.GalaxyInputSupervisionStatus != GalaxyInputSupervisionStatusEnum.Bypassed)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "GalaxyInputSupervisionStatus" },
                                                                new object[] { GalaxyInputSupervisionStatusEnum.Bypassed });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Bypass, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// BA sets AlarmStatus to Alarm but journals the Active text, while FA journals Alarmed for
        /// the same stored change. Which code reaches a zone first decides the text, since a later
        /// alarm on the same zone writes nothing.
        /// </summary>
        private void ProcessBurglaryAlarmEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
            {
                int _zoneNumber = 0;
                int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                if (zone != null && zone.Enabled == true && zone.AlarmStatus != ZoneAlarmStatus.Alarm)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "AlarmStatus" },
                                                                    new object[] { ZoneAlarmStatus.Alarm });
                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Active, JournalType.Zone);
                }
            }
        }

        /// <summary>
        /// The zone step for AR runs only when the message contains "AC FAIL" or "CU-AC". The panel
        /// trouble status for AR is cleared separately in JournalEventRecord, whatever the message.
        /// </summary>
        private void ProcessACRestoralEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (galaxyEventInfo.EventMessage.Contains("AC FAIL") || galaxyEventInfo.EventMessage.Contains("CU-AC"))
            {
                if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
                {
                    int _zoneNumber = 0;
                    int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                    Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                    if (zone != null && zone.Enabled == true && zone.InputStateStatus != InputStateStatusEnum.OK)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                    new object[] { InputStateStatusEnum.OK });
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Inactive, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// AT mirrors AR for the same two message matches. It moves the zone to ALARM and journals
        /// Active, while JournalEventRecord sets the panel's ACFailure trouble status.
        /// </summary>
        private void ProcessACTroubleEvent(EventInfo galaxyEventInfo, Panel panel)
        {
            if (galaxyEventInfo.EventMessage.Contains("AC FAIL") || galaxyEventInfo.EventMessage.Contains("CU-AC"))
            {
                if (!string.IsNullOrWhiteSpace(galaxyEventInfo.ZoneNumber))
                {
                    int _zoneNumber = 0;
                    int.TryParse(galaxyEventInfo.ZoneNumber.Trim(), out _zoneNumber);

                    Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(_zoneNumber, panel.GUID);

                    if (zone != null && zone.Enabled == true && zone.InputStateStatus != InputStateStatusEnum.ALARM)
                    {
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.UpdateObject(zone.ObjectKey, new string[] { "InputStateStatus" },
                                                    new object[] { InputStateStatusEnum.ALARM });
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(zone, Resources.JournalLogStateSubCode_Active, JournalType.Zone);
                    }
                }
            }
        }

        /// <summary>
        /// A second pass over the same event code, called by Handle after the per-code method, for
        /// panel-level and secondary-device status. Each case tests the lowercased Type against
        /// literal words ("module", "event", "user", "test") rather than the resource strings used
        /// above. The Type it reads reflects any rewrite by the battery methods. Each update
        /// compares the stored status, writes one field, then journals the new status; codes with
        /// no case do nothing.
        /// </summary>
        private void JournalEventRecord(GalaxyProtocolLibrary.Common.EventInfo galaxyEventInfo, Panel panel)
        {
            switch (galaxyEventInfo.EventCode)
            {
                case "AR": // AC Restoral
                    // AR with the module or event type clears the panel trouble status to
                    // NoTroublesPresent, and any other Type leaves it. Clearing replaces whatever
                    // trouble value is stored, not only ACFailure.
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        if (panel.TroubleStatus != PanelTroubleStatusEnum.NoTroublesPresent)
                        {
                            string[] _fields2Update = new string[] { "TroubleStatus" };
                            object[] _values2Update = new object[] { PanelTroubleStatusEnum.NoTroublesPresent };
                            // The panel record is written before the framework journal call, and
                            // both receive the same enum value. The field name and value arrays
                            // stay paired by position.
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                            GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTroubleStatuActivity(panel, PanelTroubleStatusEnum.NoTroublesPresent);
                        }
                    }
                    else if (galaxyEventInfo.Type.ToLower() == "event")
                    {
                        if (panel.TroubleStatus != PanelTroubleStatusEnum.NoTroublesPresent)
                        {
                            string[] _fields2Update = new string[] { "TroubleStatus" };
                            object[] _values2Update = new object[] { PanelTroubleStatusEnum.NoTroublesPresent };
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                            GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTroubleStatuActivity(panel, PanelTroubleStatusEnum.NoTroublesPresent);
                        }
                    }
                    break;
                case "TA": // Tamper Alarm
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        // A module tamper that names a peripheral goes to that secondary device.
                        // Without a peripheral number it is treated as the panel's own tamper and
                        // stored on the panel's TamperStatus.
                        if (galaxyEventInfo.PeripheralModifier != string.Empty)
                        {
                            SecondaryDevice secondaryDeivice = null;

                            secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);
                            if (secondaryDeivice != null)
                            {
                                // Here "MISSING" is a substring test and gives
                                // CommunicationFailure; any other message for a found device gives
                                // DuplicateReplyPackets. ModuleStatus is stored as an int, so both
                                // the comparison and the written value cast the enum.
                                if (galaxyEventInfo.EventMessage.Contains("MISSING"))
                                {
                                    if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.CommunicationFailure)
                                    {
                                        string[] _fields2Update = new string[] { "ModuleStatus" };
                                        object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.CommunicationFailure };
                                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.CommunicationFailure, JournalType.SecondaryDevice);
                                    }
                                }
                                else if (secondaryDeivice != null)
                                {
                                    if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.DuplicateReplyPackets)
                                    {
                                        string[] _fields2Update = new string[] { "ModuleStatus" };
                                        object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.DuplicateReplyPackets };
                                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.DuplicateReplyPackets, JournalType.SecondaryDevice);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Panel tamper is recorded only for module-typed TA events with no
                            // peripheral number. A TA of any other Type leaves the panel
                            // TamperStatus alone.
                            if (panel.TamperStatus != PanelTamperStatusEnum.Tamper)
                            {
                                string[] _fields2Update = new string[] { "TamperStatus" };
                                object[] _values2Update = new object[] { PanelTamperStatusEnum.Tamper };
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                                GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTamperStatuActivity(panel, PanelTamperStatusEnum.Tamper);
                            }
                        }
                    }
                    break;
                case "TR": // Tamper Restoral
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        if (galaxyEventInfo.PeripheralModifier != string.Empty)
                        {
                            SecondaryDevice secondaryDeivice = null;

                            secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);
                            if (secondaryDeivice != null)
                            {
                                // TR mirrors TA. A message containing "MISSING" stores
                                // MissingSpuriousPackets, any other message stores ActiveOrOK, and
                                // without a peripheral number the panel becomes TamperRestored.
                                if (galaxyEventInfo.EventMessage.Contains("MISSING"))
                                {
                                    if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.MissingSpuriousPackets)
                                    {
                                        string[] _fields2Update = new string[] { "ModuleStatus" };
                                        object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.MissingSpuriousPackets };
                                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.MissingSpuriousPackets, JournalType.SecondaryDevice);
                                    }
                                }

                                else if (secondaryDeivice != null)
                                {
                                    if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.ActiveOrOK)
                                    {
                                        string[] _fields2Update = new string[] { "ModuleStatus" };
                                        object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.ActiveOrOK };
                                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.ActiveOrOK, JournalType.SecondaryDevice);
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (panel.TamperStatus != PanelTamperStatusEnum.TamperRestored)
                            {
                                string[] _fields2Update = new string[] { "TamperStatus" };
                                object[] _values2Update = new object[] { PanelTamperStatusEnum.TamperRestored };
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                                GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTamperStatuActivity(panel, PanelTamperStatusEnum.TamperRestored);
                            }
                        }
                    }
                    break;
                case "AT": // AC Trouble
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        // AT sets ACFailure for module or event types, replacing any other trouble
                        // value stored on the panel.
                        if (panel.TroubleStatus != PanelTroubleStatusEnum.ACFailure)
                        {
                            string[] _fields2Update = new string[] { "TroubleStatus" };
                            object[] _values2Update = new object[] { PanelTroubleStatusEnum.ACFailure };
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                            GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTroubleStatuActivity(panel, PanelTroubleStatusEnum.ACFailure);
                        }
                    }
                    else if (galaxyEventInfo.Type.ToLower() == "event")
                    {
                        if (panel.TroubleStatus != PanelTroubleStatusEnum.ACFailure)
                        {
                            string[] _fields2Update = new string[] { "TroubleStatus" };
                            object[] _values2Update = new object[] { PanelTroubleStatusEnum.ACFailure };
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                            GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTroubleStatuActivity(panel, PanelTroubleStatusEnum.ACFailure);
                        }
                    }

                    break;
                // ET has no case in Handle's switch, so this is its only effect: a module-typed ET
                // sets the panel trouble status to ACFailure, journaled only on change.
                case "ET": // Event Tamper Trouble
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        if (panel.TroubleStatus != PanelTroubleStatusEnum.ACFailure)
                        {
                            string[] _fields2Update = new string[] { "TroubleStatus" };
                            object[] _values2Update = new object[] { PanelTroubleStatusEnum.ACFailure };
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                            GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTroubleStatuActivity(panel, PanelTroubleStatusEnum.ACFailure);
                        }
                    }
                    break;
                // JA already journaled engineer mode entered in Handle's switch. A module-typed JA
                // also sets the panel TamperStatus to TamperRestored here.
                case "JA": // Line Trouble Alarm
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        if (panel.TamperStatus != PanelTamperStatusEnum.TamperRestored)
                        {
                            string[] _fields2Update = new string[] { "TamperStatus" };
                            object[] _values2Update = new object[] { PanelTamperStatusEnum.TamperRestored };
                            ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                            GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTamperStatuActivity(panel, PanelTamperStatusEnum.TamperRestored);
                        }
                    }
                    break;
                // TS with the user type journals walk test started, and with the test type
                // journals walk test finished. Neither TS nor TE has a case in Handle's switch, so
                // these entries are their only effect.
                case "TS": // Walk Test Start
                    if (galaxyEventInfo.Type.ToLower() == "user")
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.JournalLogDeviceActivityCode_WalkTestStarted, JournalType.Panel);
                    }

                    if (galaxyEventInfo.Type.ToLower() == "test")
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.JournalLogDeviceActivityCode_WalkTestFinished, JournalType.Panel);
                    }
                    break;
                // TE journals walk test finished only for the user type; other types do nothing.
                case "TE": // Walk Test Stop
                    if (galaxyEventInfo.Type.ToLower() == "user")
                    {
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.JournalLogDeviceActivityCode_WalkTestFinished, JournalType.Panel);
                    }
                    break;
                // LB and LX set the panel TamperStatus to TamperRestored for any Type. This comes
                // in addition to the engineer-mode entry Handle's switch wrote for the same event.
                case "LB": // Lead Engineer Mode
                    if (panel.TamperStatus != PanelTamperStatusEnum.TamperRestored)
                    {
                        string[] _fields2Update = new string[] { "TamperStatus" };
                        object[] _values2Update = new object[] { PanelTamperStatusEnum.TamperRestored };
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                        GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTamperStatuActivity(panel, PanelTamperStatusEnum.TamperRestored);
                    }
                    break;
                case "LX": // Engineer Mode Exit
                    if (panel.TamperStatus != PanelTamperStatusEnum.TamperRestored)
                    {
                        string[] _fields2Update = new string[] { "TamperStatus" };
                        object[] _values2Update = new object[] { PanelTamperStatusEnum.TamperRestored };
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.UpdateObject(panel.ObjectKey, _fields2Update, _values2Update);
                        GalaxyServerComponent.IntrusionFrameworkJournalHelper.JournalPanelTamperStatuActivity(panel, PanelTamperStatusEnum.TamperRestored);
                    }
                    break;
                case "YR": // System Battery Restoral
                    // The Type tested here was assigned by ProcessSysBattRestEvent, so the Type
                    // the panel originally sent no longer decides this branch.
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        // The control-unit battery-restore panel entry is written for every
                        // module-typed YR, before the device check.
                        GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.JournalLogDeviceActivitySubCode_Controlunitbattrestore, JournalType.Panel);

                        if (galaxyEventInfo.PeripheralModifier != string.Empty)
                        {
                            SecondaryDevice secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);

                            if (secondaryDeivice != null)
                            {
                                // A battery restore returns the device to ActiveOrOK, the value TR
                                // and XH also use. It therefore replaces whatever status was
                                // stored before, including CommunicationFailure or BatteryLow.
                                if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.ActiveOrOK)
                                {
                                    string[] _fields2Update = new string[] { "ModuleStatus" };
                                    object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.ActiveOrOK };
                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.ActiveOrOK, JournalType.SecondaryDevice);
                                }
                            }
                        }
                        else
                        {
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.JournalLogDeviceActivitySubCode_Controlunitbattrestore, JournalType.Panel);
                        }
                    }

                    break;
                case "YT": // System Battery Trouble

                    // YT reads the Type assigned by ProcessSysBattTroubEvent. A found device moves
                    // to BatteryLow and is journaled only on change.
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        if (galaxyEventInfo.PeripheralModifier != string.Empty)
                        {
                            SecondaryDevice secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);

                            if (secondaryDeivice != null)
                            {
                                if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.BatteryLow)
                                {
                                    string[] _fields2Update = new string[] { "ModuleStatus" };
                                    object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.BatteryLow };
                                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                    GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.BatteryLow, JournalType.SecondaryDevice);
                                }
                            }
                        }
                        else
                        {
                            // With no peripheral number, a control-unit battery-low entry is
                            // written against the panel instead of a device.
                            GalaxyServerComponent.GalaxyJournalHelperObject.JournalStatusActivity(panel, Resources.JournalLogDeviceActivitySubCode_ControlunitBatteryLow, JournalType.Panel);
                        }
                    }

                    break;
                // XH and XQ have cases only here, not in Handle's switch. For a module-typed XH
                // naming a device, ModuleStatus becomes ActiveOrOK and is journaled only on
                // change. An empty PeripheralModifier leaves the device null, so nothing happens.
                case "XH":
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        SecondaryDevice secondaryDeivice = null;

                        if (galaxyEventInfo.PeripheralModifier != string.Empty)
                        {
                            secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);
                        }

                        if (secondaryDeivice != null)
                        {
                            if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.ActiveOrOK)
                            {
                                string[] _fields2Update = new string[] { "ModuleStatus" };
                                object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.ActiveOrOK };
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.ActiveOrOK, JournalType.SecondaryDevice);
                            }
                        }

                    }
                    break;
                // XQ works like XH but stores BatteryLow, the same value YT writes, so an XQ after
                // a YT on one device journals nothing.
                case "XQ":
                    if (galaxyEventInfo.Type.ToLower() == "module")
                    {
                        SecondaryDevice secondaryDeivice = null;

                        if (galaxyEventInfo.PeripheralModifier != string.Empty)
                        {
                            secondaryDeivice = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.FindSecondaryDeviceByDeviceNumberAndParentId(Convert.ToInt32(galaxyEventInfo.PeripheralModifier), panel.ObjectID);
                        }
                        if (secondaryDeivice != null)
                        {
                            if (secondaryDeivice.ModuleStatus != (int)GalaxyDeviceModuleStatus.BatteryLow)
                            {
                                string[] _fields2Update = new string[] { "ModuleStatus" };
                                object[] _values2Update = new object[] { (int)GalaxyDeviceModuleStatus.BatteryLow };
                                ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.UpdateObject(secondaryDeivice.ObjectKey, _fields2Update, _values2Update);
                                GalaxyServerComponent.GalaxyJournalHelperObject.JournalSecondaryDeviceStatusActivity(secondaryDeivice, GalaxyDeviceModuleStatus.BatteryLow, JournalType.SecondaryDevice);
                            }
                        }
                    }
                    break;
            }
        }

    }
}
