/*
 * Takes a panel's trouble status report, replaces the panel's stored troubles with the reported
 * set, and writes a journal entry for each reported code. Handle checks the values dictionary and
 * looks up the stored panel through the persistence layer. It clears that panel's previous
 * troubles, then walks a "Data" dictionary keyed by device type name whose values are lists of
 * integer trouble codes. For each code it sends a property update through ClientServerConnection,
 * using the property name TroubleUtility gives for the device type, and then picks a journal event
 * with a switch. Every path returns MessageHandlingReturnType.Default, and exceptions are logged,
 * not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    /// <summary>
    /// Holds no fields, so all of the handler's work and state lives inside a single Handle call.
    /// </summary>
    internal class SystemTroubleStatusResponseHandler : IHandler
    {
        /// <summary>
        /// The result is MessageHandlingReturnType.Default on every path, so a caller can't tell
        /// from it whether anything was applied. The real effects are the cleared stored troubles,
        /// the object updates and the journal entries.
        /// </summary>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // One try block wraps the whole body, so an exception at any step stops all remaining
            // codes and device types while keeping what was done before it, including the clear.
            // For example, a device key that is not a DeviceTypes name makes Enum.Parse throw.
            // That parse ignores case, and it also accepts a numeric string such as "3" even when
            // 3 is not a defined member.
            try
            {
                // A null or empty values dictionary returns before any lookup, so the stored
                // troubles are left untouched.
                if (values == null || values.Count <= 0)
                    return MessageHandlingReturnType.Default;

                // Without a "Data" entry there is nothing to apply, and the panel's stored
                // troubles stay as they were.
                if (!values.ContainsKey("Data")) //This should not happen
                    return MessageHandlingReturnType.Default;

                // The panel is looked up again by ObjectId. The stored object found here, not the
                // panel passed in, is what gets cleared, updated through its ObjectKey, and
                // journaled.
                var existingPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);

                // A panel that isn't found in the persistence layer gets no clear, update or
                // journal entry.
                if (existingPanel == null)
                    return MessageHandlingReturnType.Default;

                // The "as" cast needs the value to be exactly a Dictionary<string, object>. A
                // Dictionary<string, List<int>> is a different type, so it yields null and the
                // handler returns without clearing anything.
                var troublesByDeviceType = values["Data"] as Dictionary<string, object>;
                // An empty dictionary also returns here, before ClearPreviousTroubles runs. So an
                // empty report keeps the earlier troubles, and only a report with at least one
                // device entry replaces them.
                if (troublesByDeviceType == null || troublesByDeviceType.Count <= 0)
                    return MessageHandlingReturnType.Default;

                //Note: We always assume that the troubles are send by the panel are as it is current state of the panel. 
                //We will be clearing previous troubles that we have stored previously and start reporting the new ones
                //We update troubles in db too so that when there is console restart, we can flag that panel is in trouble state
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.ClearPreviousTroubles(existingPanel);
                    
                
                //Dictionary<"DeviceType: String", "Troubles: List<int>"> troublesByDeviceType
                foreach (KeyValuePair<string, object> keyValuePair in troublesByDeviceType)
                {
                    
                    //1. Get Device Type
                    var enumDevice = (ITV2ProtocolLibrary.DeviceTypes)Enum.Parse(typeof(ITV2ProtocolLibrary.DeviceTypes), keyValuePair.Key, true);

                    //2. Get the associated property name for the device property update
                    var deviceTroubleRelatedPropertyNameToUpdate = new TroubleUtility().GetPropertyNameForDevice(enumDevice);

                    //3. Get the List<int> troubles
                    var troubles = keyValuePair.Value as List<int>;
                    // The value must be a List<int>. An int[] or a List<long> becomes null through
                    // "as", and that device type is skipped silently, as is an empty list. Because
                    // the clear has already run, such an entry leaves no trouble recorded for that
                    // device.
                    if (troubles != null && troubles.Count > 0)
                    {
                        // Codes are handled in list order, and each code gets its own update call
                        // and its own journal entry. A list of three codes for one device
                        // therefore makes three UpdateObject calls on the same property.
                        for (int iCntr = 0; iCntr < troubles.Count; iCntr++)
                        {
                            // The cast from int is not checked. A number with no named member
                            // still reaches UpdateObject below and then falls to the default case
                            // of the switch.
                            var troubleCode = (TroubleTypesEnum) troubles[iCntr];
                            
                            //4. Update panel to have this status
                            var sendMessage = new string[] { deviceTroubleRelatedPropertyNameToUpdate };
                            // The property-name array and this parameter array are parallel. Index
                            // 0 of each pairs the device's trouble property with the current code.
                            object[] parameters = new object[] { troubleCode };
                            // The update is sent before the switch runs, so it happens for every
                            // code, including codes that produce no journal event. All codes of
                            // one device type target the same property name, taken once from
                            // TroubleUtility for that device type.
                            ClientServerConnection.Instance.UpdateObject(existingPanel.ObjectKey, sendMessage, parameters);

                            //Now Log the troubles to journal file so the corresponding journal file is updated with correct (Itv2JournalEventCode) types
                            switch (troubleCode)
                            {
                                // Each case journals exactly one PanelTroublesJournalEnum value
                                // against the stored panel. Several codes share
                                // UnspecifiedTrouble: dialer NoAnswer, keypad Fire,
                                // BatteryCharging, NoB1B1Path, WiFiDown and 3GDisabled. Those
                                // codes can't be told apart once they are journaled.
                                case TroubleTypesEnum.PanelDialerTrouble_CommFailure:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelCommTrouble);
                                    break;
                                // A restore arrives as its own code in the list and is journaled
                                // like any other code. Dialer Restoral becomes
                                // PanelCommTroubleRestore, and ACRestore further down becomes
                                // PanelRestorationOfAC.
                                case TroubleTypesEnum.PanelDialerTrouble_Restoral:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelCommTroubleRestore);
                                    break;
                                case TroubleTypesEnum.PanelDialerTrouble_DialTone:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PhoneLine1NotConnected);
                                    break;
                                case TroubleTypesEnum.PanelDialerTrouble_CrossWire:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelTroubleCommTrouble);
                                    break;
                                case TroubleTypesEnum.PanelDialerTrouble_NoAnswer:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.UnspecifiedTrouble);
                                    break;
                                case TroubleTypesEnum.PanelDialerTrouble_PhoneLine2Cut:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PhoneLine2Cut);
                                    break;
                                case TroubleTypesEnum.PanelDialerTrouble_PhoneLine1Cut:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelPhoneLine1CutDetected);
                                    break;
                                case TroubleTypesEnum.PanelDialerTrouble_ACReport:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelLossOfAC);
                                    break;
                                case TroubleTypesEnum.PanelDialerTrouble_ACRestore:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelRestorationOfAC);
                                    break;
                                // Isolator status Normal journals an indication event, and Single
                                // journals IsolatorsInAlarmTrouble. Multi, just below, writes no
                                // journal entry.
                                case TroubleTypesEnum.TW_IsolatorStatus_Normal:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.NormalIsolatorStatusIndication);
                                    break;
                                case TroubleTypesEnum.TW_IsolatorStatus_Single:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.IsolatorsInAlarmTrouble);
                                    break;
                                // The property update for a Multi code has already been sent
                                // above; only the journal entry is skipped.
                                case TroubleTypesEnum.TW_IsolatorStatus_Multi:
                                    //Do nothing. As ITV sends single and multi flags, we do not send the same event for multi flag replies
                                    break;
                                // Receiver status Normal is journaled as a restoral. Primary,
                                // Secondary and Both each have their own trouble event.
                                case TroubleTypesEnum.TW_ReceiverStatus_Normal:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.ReceiverInAlarmTroubleRestoral);
                                    break;
                                case TroubleTypesEnum.TW_ReceiverStatus_Primary:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PrimaryReceiverInAlarmTrouble);
                                    break;
                                case TroubleTypesEnum.TW_ReceiverStatus_Secondary:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.SecondaryReceiverInAlarmTrouble);
                                    break;
                                case TroubleTypesEnum.TW_ReceiverStatus_Both:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.BothReceiversInAlarmTrouble);
                                    break;
                                // Keypad Panic, Duress and Medical each map to their own event,
                                // with Medical recorded as KeyFobMedical. Keypad Fire falls into
                                // UnspecifiedTrouble.
                                case TroubleTypesEnum.TW_KeypadStatus_Panic:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.KeypadPanic);
                                    break;
                                case TroubleTypesEnum.TW_KeypadStatus_Fire:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.UnspecifiedTrouble);
                                    break;
                                case TroubleTypesEnum.TW_KeypadStatus_Duress:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.DuressPasscodeUsed);
                                    break;
                                case TroubleTypesEnum.TW_KeypadStatus_Medical:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.KeyFobMedical);
                                    break;
                                // Two different codes relate to losing AC power, and they land as
                                // different journal events. Dialer ACReport maps to PanelLossOfAC,
                                // while this panel code maps to ACPowerLost.
                                case TroubleTypesEnum.TW_PanelTroubles_LossOfAC:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.ACPowerLost);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_BatteryLow:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelLowBattery);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_ExpanderError:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.ExpanderError);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_BatteryMissing:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelBatteryMissing);
                                    break;
                                // BatteryCharging and NoB1B1Path both map to UnspecifiedTrouble,
                                // so neither leaves a distinguishing mark in the journal.
                                case TroubleTypesEnum.TW_PanelTroubles_BatteryCharging:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.UnspecifiedTrouble);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_NoB1B1Path:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.UnspecifiedTrouble);
                                    break;
                                // The communication-path codes don't map one-to-one by name.
                                // InternetConnectivityOff becomes CommunicatorPathNoGPRS,
                                // EthernetDown becomes CommunicatorPathNoSyslot, and GPRSDown
                                // becomes CommunicatorPathNoCellular. The journal value is
                                // whatever this switch picks, so this switch is the place that
                                // decides what shows up in the journal.
                                case TroubleTypesEnum.TW_PanelTroubles_InternetConnectivityOff:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.CommunicatorPathNoGPRS);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_WiFiDown:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.UnspecifiedTrouble);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_EthernetDown:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.CommunicatorPathNoSyslot);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_GPRSDown:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.CommunicatorPathNoCellular);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_WifiRegistry:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.CommunicatorPathWiFiRegistry);
                                    break;   
                                case TroubleTypesEnum.TW_PanelTroubles_FOB1:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.RxFOB1Trouble);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_FOB2:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.RxFOB2Trouble);
                                    break;
                                // 3GDisabled has no specific journal event and is recorded as
                                // UnspecifiedTrouble.
                                case TroubleTypesEnum.TW_PanelTroubles_3GDisabled:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.UnspecifiedTrouble);
                                    break;
                                // The three PMA path-change codes map to the matching
                                // PanelPath...ToWiFi events for 3G, Ethernet and 2G.
                                case TroubleTypesEnum.TW_PanelTroubles_PMA3GToWiFi:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelPath3GToWiFi);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_PMAEthernetToWiFi:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelPathEthernetToWiFi);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_PMA2GToWiFi:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelPath2GToWiFi);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_RFIdentifiedOnLoop:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelRFIdentifiedOnLoop);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_BatteryDisconnected:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.BatteryDisconnected);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_API:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.TroubleApplication);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_ConfChg:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.NVRAMConfigurationUpdated);
                                    break;
                                // Restart is journaled as ColdRestart, and Reset is journaled as
                                // RestartDetected. Keep this in mind when matching journal entries
                                // back to panel codes.
                                case TroubleTypesEnum.TW_PanelTroubles_Restart:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.ColdRestart);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_Reset:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.RestartDetected);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_Tamper:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.TamperDetected);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_Trouble:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.GeneralTrouble);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_PanelTamper:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelTamper);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_AuxSupplyOvercurrent_TC:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.AuxSupplyOvercurrentTC);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_PanelModuleInstalled:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelModuleInstalled);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_PanelModuleRemoved:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelModuleRemoved);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_PanelModuleTamper:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelModuleAccessTamper);
                                    break;
                                case TroubleTypesEnum.TW_PanelTroubles_PanelModuleFault:
                                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(existingPanel, PanelTroublesJournalEnum.PanelModuleFault);
                                    break;
                                // Codes with no case here, including numbers with no named member,
                                // produce no journal entry. They have already had their property
                                // update sent.
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex){
                // The exception is logged with the handler name and the panel's Name and is
                // swallowed. Control then falls through to the same return as a normal run.
                Utility.LogException(ex, "SystemTroubleStatusResponseHandler.Handle().", panel.Name);
            }
            // This is the same value every early exit returns, so success, skipped input and a
            // logged exception all look alike to the caller.
            return MessageHandlingReturnType.Default;
        }
    }
}
