/*
 * Turns one module-trouble event notification from a panel into two side effects: a trouble-type
 * property update on the panel object through the client-server connection, and a journal entry
 * through the shared ITV2 journal helper. The one method first runs the SystemPeripheralTrouble
 * alarm filter for the panel, then looks the panel up by object id and reads the integer event
 * code. A chain of comparisons against hex-parsed constants picks at most one branch. That branch
 * sets the property name, the trouble type, the journal message kind and, for ranged codes, a
 * one-based unit index. Codes that match no branch change nothing, and any exception is logged
 * with the panel's name instead of being thrown.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    /// <summary>
    /// Holds no fields, so each call depends only on its arguments and on the shared singletons it
    /// reaches: the persistence layer provider, the client-server connection and the journal helper
    /// object.
    /// </summary>
    internal class ModuleTroublesHandler
    {
        /// <summary>
        /// Reads values["EventCode"], which must be a boxed int; values may hold other entries, but
        /// only this one is used. From panel only ObjectId (for the filter and the lookup) and Name
        /// (for the log line) are read. Nothing is returned, and failures surface only in the log.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // Wraps the whole dispatch so that a failed lookup, a missing or wrongly typed event
            // code, or a failing update or journal call ends in a log line instead of reaching the
            // notification source. In every branch UpdateObject runs before the journal call, so
            // if the update throws, that event is not journaled.
            try
            {
                // A fresh NotificationUtility is made per notification. Its filter result is the
                // only state carried from this step into the branches below.
                NotificationUtility notification = new NotificationUtility();
                PersistMessage isFound;
                // Runs before the event code is read, and whatever the code turns out to be. The
                // same SupportedAlarms.SystemPeripheralTrouble value is checked whichever property
                // the chosen branch later sets. The PersistMessage it writes to isFound is handed
                // unchanged to the journal helper in every branch but one.
                notification.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemPeripheralTrouble, out isFound);

                // The looked-up panel, not the panel argument, supplies the ObjectKey for
                // UpdateObject and is the object handed to the journal helper. If the lookup
                // yields null, the first branch that reads ObjectKey throws, and the catch below
                // logs it.
                Itv2IntrusionPanel retrievedPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                // Unboxing needs an exact int. A boxed long, short or string in this entry throws
                // InvalidCastException, and a missing key throws KeyNotFoundException. Both are
                // caught and logged, and no branch runs.
                int eventCode = (int)values["EventCode"];

                // The constants are hex strings parsed at run time with NumberStyles.HexNumber, so
                // "164C51" becomes 0x164C51. Range tests include both ends. None of the ranges or
                // single codes in this chain overlap, so each event code reaches at most one
                // branch, and the order of the tests only changes how many comparisons run before
                // a match.
                if (eventCode >= int.Parse("164C51", System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("164C54", System.Globalization.NumberStyles.HexNumber))
                {
                    // UpdateObject takes parallel arrays of property names and values, here one of
                    // each, keyed by the panel's ObjectKey. All four codes from 0x164C51 to
                    // 0x164C54 set the same Phone value; only the index passed to the journal
                    // tells them apart.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.Phone });
                    // Offset from the first code of the range, made one-based on the next line.
                    // For example, 0x164C51 gives 0 then 1, 0x164C53 gives 2 then 3, and 0x164C54
                    // gives 4, so indices run 1 to 4.
                    int index = eventCode - int.Parse("164C51", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    // Ranged branches use the journal overload that takes an int index, so the
                    // entry records which of the units reported. Single-code branches call the
                    // overload without an index.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.BellFaultReportMessage, index, isFound);
                }
                else if (eventCode == int.Parse("164C56", System.Globalization.NumberStyles.HexNumber))
                {

                    // Matches exactly 0x164C56. Codes between the single values, such as 0x164C55,
                    // 0x164C57, 0x164C5A and 0x164C5C, match no test in the chain and pass through
                    // with no update and no journal entry.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.Key });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.DigitalKeypadFaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164C58", System.Globalization.NumberStyles.HexNumber))
                {

                    // Each single-code branch pairs one trouble type with one journal message
                    // kind. The property written is CommunicationTrouble throughout the 0x164Cxx
                    // codes.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.Modem });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.InternalModemFaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164C59", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C59. Its IPModule trouble type is not set by any
                    // other branch in this method.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.IPModule });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.INetModuleFaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164C5B", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C5B. It sets GSMModule as the
                    // CommunicationTrouble value.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.GSMModule });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.MobileModuleFaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164C5D", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C5D. It sets XBusModule as the
                    // CommunicationTrouble value.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.XBusModule });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.RS485AddOnModuleFaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164C66", System.Globalization.NumberStyles.HexNumber))
                {

                    // The chain tests 0x164C66, 0x164C67 and 0x164C68 before 0x164C5E to 0x164C65.
                    // The order is not numeric, but because every test here is an exact equality,
                    // it has no effect on which branch runs.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.Expander });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.KEExpanderFaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164C67", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C67. It writes the CMD trouble type.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.CMD });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.CENTerminalModuleFaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164C68", System.Globalization.NumberStyles.HexNumber))
                {

                    // Writes the same Key value as the 0x164C56 branch, so a reader of
                    // CommunicationTrouble cannot tell the two codes apart. The journal message
                    // kind is the only difference.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.Key });
                    // This is the one branch that passes PersistMessage.NotSupported in place of
                    // isFound. The result of the earlier CheckAlarmFilter call therefore does not
                    // reach the journal for code 0x164C68.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.TransparentRS232AddOnModuleFaultReportMessage, PersistMessage.NotSupported);
                }
                else if (eventCode == int.Parse("164C5E", System.Globalization.NumberStyles.HexNumber))
                {

                    // The four codes 0x164C5E to 0x164C61 all set ConnectModule, and each journals
                    // its own message kind. Only the journal entry, not the panel property,
                    // records which of them occurred.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModule });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.ITV2WiFiModuleFaultReport, isFound);
                }
                else if (eventCode == int.Parse("164C5F", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C5F. It shares the ConnectModule value with the
                    // neighbouring codes.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModule });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.MiWoDatWiFiModuleFaultReport, isFound);
                }
                else if (eventCode == int.Parse("164C60", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C60. It shares the ConnectModule value with the
                    // neighbouring codes.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModule });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.RJ45InterfaceModuleFaultReport, isFound);
                }
                else if (eventCode == int.Parse("164C61", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C61, the last of the codes that set
                    // ConnectModule.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModule });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.RS485InterfaceModuleFaultReport, isFound);
                }
                else if (eventCode == int.Parse("164C62", System.Globalization.NumberStyles.HexNumber))
                {

                    // The four codes 0x164C62 to 0x164C65 all set ConnectModuleExpander and differ
                    // only in the journal message kind.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModuleExpander });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.ConnectExpanderSerialLineWiFiModuleFaultReport, isFound);
                }
                else if (eventCode == int.Parse("164C63", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C63. It writes ConnectModuleExpander with its
                    // own journal message kind.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModuleExpander });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.ConnectExpanderMiWoDatWiFiModuleFaultReport, isFound);
                }
                else if (eventCode == int.Parse("164C64", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C64. It writes ConnectModuleExpander with its
                    // own journal message kind.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModuleExpander });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.ConnectExpanderRS485LineWiFiModuleFaultReport, isFound);
                }
                else if (eventCode == int.Parse("164C65", System.Globalization.NumberStyles.HexNumber))
                {

                    // Exact-match branch for 0x164C65, the last code in the 0x164Cxx group handled
                    // here.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "CommunicationTrouble" }, new object[1] { TroubleTypesEnum.ConnectModuleExpander });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.ConnectExpanderRJ45LineWiFiModuleFaultReport, isFound);
                }
                else if ((eventCode >= int.Parse("166001", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("166020", System.Globalization.NumberStyles.HexNumber)))
                {
                    // From here on, most branches write SystemPeripheralTrouble instead of
                    // CommunicationTrouble. That property name matches the alarm that was filtered
                    // at the start of the method.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    // The range holds 0x166020 - 0x166001 + 1 = 32 codes, giving indices 1 to 32.
                    // For example, 0x166010 gives 0x0F = 15, plus 1, which is 16.
                    int index = eventCode - int.Parse("166001", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.HFWireless, index, isFound);
                }
                else if ((eventCode >= int.Parse("165026", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("165045", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Same HFWirelessUnit value as several other branches below. The
                    // HFWirelessDetector message kind and the index are what identify this range
                    // in the journal.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    // 0x165045 - 0x165026 = 0x1F, so indices run 1 to 32. For example, 0x165030
                    // gives 10 + 1 = 11.
                    int index = eventCode - int.Parse("165026", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.HFWirelessDetector, index, isFound);
                }
                else if ((eventCode >= int.Parse("165134", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("16513B", System.Globalization.NumberStyles.HexNumber)))
                {

                    // Writes the SensorTrouble property. It and the 0x165164 branch are the only
                    // branches that use this property name.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SensorTrouble" }, new object[1] { TroubleTypesEnum.CableShort });
                    // Eight codes, 0x165134 to 0x16513B, map to indices 1 to 8. For example,
                    // 0x165137 gives 3 + 1 = 4.
                    int index = eventCode - int.Parse("165134", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.SensorInputCableShort, index, isFound);
                }
                else if ((eventCode >= int.Parse("165164", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("16516B", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Also writes SensorTrouble, with ShortInput. The range 0x165164 to 0x16516B
                    // starts directly after the 0x165144 to 0x165163 range tested next, so the two
                    // adjoin without overlap.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SensorTrouble" }, new object[1] { TroubleTypesEnum.ShortInput });
                    // 0x165164 gives index 1 and 0x16516B gives index 8.
                    int index = eventCode - int.Parse("165164", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.SensorInputShort, index, isFound);
                }
                else if ((eventCode >= int.Parse("165144", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("165163", System.Globalization.NumberStyles.HexNumber)))
                {

                    // 0x165163 - 0x165144 = 0x1F, so indices run 1 to 32. This branch pairs the
                    // WirelessPSU trouble type with the OutputShort message kind, and that pairing
                    // is unique to this branch.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessPSU });
                    int index = eventCode - int.Parse("165144", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.OutputShort, index, isFound);
                }
                else if (eventCode == int.Parse("16527A", System.Globalization.NumberStyles.HexNumber))
                {

                    // Single code 0x16527A. It uses the no-index journal overload with
                    // HFWirelessUnit as the property value.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.HFWarningDevice, isFound);
                }
                else if (eventCode == int.Parse("165279", System.Globalization.NumberStyles.HexNumber))
                {

                    // Single code 0x165279, adjacent to the previous one but handled by a separate
                    // exact test. It writes HFWirelessModuleKIT130.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.KIT130FaultReportMessage, isFound);
                }
                else if (eventCode == int.Parse("164E7B", System.Globalization.NumberStyles.HexNumber))
                {

                    // Single code 0x164E7B. It sits just below the 0x164E7C range handled further
                    // down, so the two do not overlap.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.KIT130TamperReportMessage, isFound);
                }
                else if ((eventCode >= int.Parse("164FC4", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FC7", System.Globalization.NumberStyles.HexNumber)))
                {
                    // All four codes 0x164FC4 to 0x164FC7 produce the same update and the same
                    // journal call with no index. Which of the four arrived is not recorded.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitConnectRepWarn, isFound);
                }
                else if (eventCode == int.Parse("164FE8", System.Globalization.NumberStyles.HexNumber))
                {

                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    // A literal index of 1 is passed here, so this single code and the range in
                    // the next branch share one index space for the same message kind.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitConnectRepDetector, 1, isFound);
                }
                else if ((eventCode >= int.Parse("164FE9", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("165025", System.Globalization.NumberStyles.HexNumber)))
                {
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    // Continues the numbering from the fixed index 1 above by adding 2 instead of
                    // 1. 0x164FE9 gives 0 + 2 = 2, 0x164FEA gives 3, and 0x165025 gives 0x3C + 2 =
                    // 62. Codes 0x164FE8 to 0x165025 therefore cover indices 1 to 62 with no gap.
                    int index = (eventCode - int.Parse("164FE9", System.Globalization.NumberStyles.HexNumber));
                    index = index + 2;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitConnectRepDetector, index, isFound);
                }
                else if (eventCode == int.Parse("164E9C", System.Globalization.NumberStyles.HexNumber))
                {

                    // Same pattern as 0x164FE8: a single code given the literal index 1, followed
                    // by a range that starts at 2. Here the property value is
                    // HFWirelessModuleKIT130 rather than HFWirelessUnit.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel,
                        ModuleTroublesJournalEnum.WirelessUnitDisconnectedRepDetector, 1, isFound);
                }
                else if ((eventCode >= int.Parse("164E9D", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164ED9", System.Globalization.NumberStyles.HexNumber)))
                {
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    // 0x164E9D gives 0 + 2 = 2 and 0x164ED9 gives 0x3C + 2 = 62. Together with
                    // 0x164E9C, indices 1 to 62 are covered.
                    int index = (eventCode - int.Parse("164E9D", System.Globalization.NumberStyles.HexNumber));
                    index = index + 2;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel,
                        ModuleTroublesJournalEnum.WirelessUnitDisconnectedRepDetector, index, isFound);
                }
                else if ((eventCode >= int.Parse("164E7C", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164E8B", System.Globalization.NumberStyles.HexNumber)))
                {
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    // Sixteen codes, 0x164E7C to 0x164E8B, give indices 1 to 16. The next branch
                    // carries on from 17 for the same message kind.
                    int index = eventCode - int.Parse("164E7C", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.KIT130MuteConnectRepDetector, index, isFound);
                }
                else if ((eventCode >= int.Parse("164E8C", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164E9B", System.Globalization.NumberStyles.HexNumber)))
                {
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    // Adding 17 continues the numbering from the previous range. 0x164E8C gives 0
                    // + 17 = 17 and 0x164E9B gives 15 + 17 = 32, so the two ranges together give
                    // indices 1 to 32 for KIT130MuteConnectRepDetector.
                    int index = eventCode - int.Parse("164E8C", System.Globalization.NumberStyles.HexNumber);
                    index = index + 17;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.KIT130MuteConnectRepDetector, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FC8", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FD7", System.Globalization.NumberStyles.HexNumber)))
                {
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    // First half of a split range for KIT130UnmuteConnectRepDetector: 0x164FC8
                    // gives 1 and 0x164FD7 gives 16.
                    int index = eventCode - int.Parse("164FC8", System.Globalization.NumberStyles.HexNumber);
                    index = index + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.KIT130UnmuteConnectRepDetector, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FD8", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FE7", System.Globalization.NumberStyles.HexNumber)))
                {
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    // Second half of the split range: 0x164FD8 gives 0 + 17 = 17 and 0x164FE7
                    // gives 15 + 17 = 32. The two halves send the same update and differ only in
                    // the index.
                    int index = eventCode - int.Parse("164FD8", System.Globalization.NumberStyles.HexNumber);
                    index = index + 17;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.KIT130UnmuteConnectRepDetector, index, isFound);
                }
                else if ((eventCode >= int.Parse("164EDA", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164EDD", System.Globalization.NumberStyles.HexNumber)))
                {

                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    // Four codes, 0x164EDA to 0x164EDD, give indices 1 to 4. For example, 0x164EDC
                    // gives 2 + 1 = 3.
                    int index = eventCode - int.Parse("164EDA", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitDeauthenticatedEvent, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FAC", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FAF", System.Globalization.NumberStyles.HexNumber)))
                {

                    // WirelessPSU is also written by the 0x165144 and 0x164F94 ranges. The journal
                    // message kind is what tells these ranges apart.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessPSU });
                    int index = eventCode - int.Parse("164FAC", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitExpanderBatLowEvent, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FB0", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FB3", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Four-code range 0x164FB0 to 0x164FB3, giving indices 1 to 4, with the
                    // WirelessACPower trouble type.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessACPower });
                    int index = eventCode - int.Parse("164FB0", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitExpanderMainsFailEvent, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FB4", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FB7", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Four-code range 0x164FB4 to 0x164FB7 with the WirelessRSSI trouble type. It
                    // is paired with the 0x164F9C range, which writes the same value.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessRSSI });
                    int index = eventCode - int.Parse("164FB4", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitLowSignalRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FB8", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FBB", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Four-code range 0x164FB8 to 0x164FBB with WirelessReceptionFailure. For
                    // example, 0x164FBA gives 2 + 1 = 3.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessReceptionFailure });
                    int index = eventCode - int.Parse("164FB8", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitLstMsgLostRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FBC", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FBF", System.Globalization.NumberStyles.HexNumber)))
                {

                    // Writes SensorMalfunction together with the WirelessUnitSirenLowBatVolRepWarn
                    // message kind. Only the journal entry carries the more specific message.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.SensorMalfunction });
                    int index = eventCode - int.Parse("164FBC", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitSirenLowBatVolRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FC0", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FC3", System.Globalization.NumberStyles.HexNumber)))
                {

                    // Four-code range 0x164FC0 to 0x164FC3, which sits directly below the no-index
                    // range 0x164FC4 to 0x164FC7 tested earlier.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    int index = eventCode - int.Parse("164FC0", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitANTFailure, index, isFound);
                }
                else if ((eventCode >= int.Parse("164EDE", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164EE1", System.Globalization.NumberStyles.HexNumber)))
                {

                    // Four codes, 0x164EDE to 0x164EE1, give indices 1 to 4, directly after the
                    // 0x164EDA to 0x164EDD range.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessModuleKIT130 });
                    int index = eventCode - int.Parse("164EDE", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitShorAntenWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164F90", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164F93", System.Globalization.NumberStyles.HexNumber)))
                {

                    // The ranges from 0x164F90 up to 0x164FC3 come in blocks of four consecutive
                    // codes. Each block subtracts its own first code and adds 1, so every block
                    // yields indices 1 to 4 independently. For example, 0x164F92 gives 3.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.SensorSupervisionLost });
                    int index = eventCode - int.Parse("164F90", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitSensorSuperLostRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164F94", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164F97", System.Globalization.NumberStyles.HexNumber)))
                {

                    // Block 0x164F94 to 0x164F97. Its WirelessPSU value is shared with other
                    // branches, and only the message kind differs.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessPSU });
                    int index = eventCode - int.Parse("164F94", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitSensorLowBatRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164F98", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164F9B", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Block 0x164F98 to 0x164F9B with WirelessACPower, the same value as the
                    // 0x164FB0 block.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessACPower });
                    int index = eventCode - int.Parse("164F98", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitSensorMainsFailRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164F9C", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164F9F", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Block 0x164F9C to 0x164F9F with WirelessRSSI.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessRSSI });
                    int index = eventCode - int.Parse("164F9C", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitSensorLowSignalRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FA0", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FA3", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Block 0x164FA0 to 0x164FA3 with WirelessReceptionFailure.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.WirelessReceptionFailure });
                    int index = eventCode - int.Parse("164FA0", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitSensorLstMsgLostRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FA4", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FA7", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Block 0x164FA4 to 0x164FA7 with SensorMalfunction. For example, 0x164FA7
                    // gives 3 + 1 = 4.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.SensorMalfunction });
                    int index = eventCode - int.Parse("164FA4", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitSensorMalfunctionRepWarn, index, isFound);
                }
                else if ((eventCode >= int.Parse("164FA8", System.Globalization.NumberStyles.HexNumber)) && (eventCode <= int.Parse("164FAB", System.Globalization.NumberStyles.HexNumber)))
                {
                    // Last branch of the chain, the block 0x164FA8 to 0x164FAB. An event code that
                    // has failed every test up to here falls out of the chain without any update
                    // or journal entry.
                    ClientServerConnection.Instance.UpdateObject(retrievedPanel.ObjectKey, new string[1] { "SystemPeripheralTrouble" }, new object[1] { TroubleTypesEnum.HFWirelessUnit });
                    int index = eventCode - int.Parse("164FA8", System.Globalization.NumberStyles.HexNumber);
                    index += 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalModuleTroublesEventNotificationActivity(retrievedPanel, ModuleTroublesJournalEnum.WirelessUnitStartupCheckFailed, index, isFound);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged with the method name and the argument panel's Name, then
                // swallowed. An update already made by a branch before the failure is not undone.
                ServerComponentHelpers.Utility.LogException(ex, "ModuleTroublesHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
