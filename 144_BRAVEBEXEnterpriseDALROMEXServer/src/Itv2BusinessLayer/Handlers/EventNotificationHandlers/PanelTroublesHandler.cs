/*
 * Turns one panel trouble event notification into a state update, an alarm-filter check and a
 * journal entry. HandleNotification first looks up the persisted intrusion panel for the local
 * panel. It then reads the integer event code from the values dictionary and walks an else-if
 * chain of hexadecimal single codes and inclusive code ranges. The first matching branch usually
 * writes a trouble enum into one property of the panel object through ClientServerConnection
 * (SystemTrouble, SystemPeripheralTrouble, CommunicationTrouble or SensorTrouble). It asks
 * NotificationUtility.CheckAlarmFilter for a PersistMessage under the Communication or Tamper
 * category and hands that message to the journal helper, with a one-based index for ranged codes.
 * Exceptions are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    /// <summary>
    /// Holds no fields, so it keeps no state between notifications; everything it reads or changes
    /// lives in the singletons and helper objects it calls.
    /// </summary>
    internal class PanelTroublesHandler
    {
        /// <summary>
        /// Expects values to hold the key EventCode with a boxed int, and ignores any other keys. A
        /// code that matches no branch falls through with no object update, no filter check and no
        /// journal entry, and nothing is logged for it. The method returns nothing, so a caller
        /// cannot tell a handled code from an ignored one or from a logged failure.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // Wraps the lookup, the parse and every branch, so a failure at any step ends in the
            // single catch at the bottom rather than reaching the caller.
            try
            {
                // Lookup by the local panel's ObjectId. If it yields null, the first branch that
                // reads panelObject.ObjectKey throws NullReferenceException, which the catch logs.
                // A code that matches no branch never dereferences it, so a missing panel then
                // passes without any log entry.
                Itv2IntrusionPanel panelObject = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                // The unboxing cast needs the stored object to be exactly an int. A missing key
                // raises KeyNotFoundException, and a boxed long, short or string raises
                // InvalidCastException; both end in the catch before any branch runs.
                int evNumber = (int)values["EventCode"];
                // Left unassigned here. Every branch fills it through CheckAlarmFilter's out
                // parameter before the journal call reads it, which the compiler's
                // definite-assignment check enforces for any new branch too.
                PersistMessage persistMessage;
                // A fresh utility for each notification, used only for the filter check in the
                // chosen branch.
                NotificationUtility notificationUtility = new NotificationUtility();

                // The chain is first-match-wins, and each int.Parse of a hex literal runs again at
                // every comparison reached. Ranges include both ends. None of the listed codes or
                // ranges overlap, so branch order only matters if a new range is added that covers
                // an existing single code. This range runs from 0x140001 to 0x140200, which is 512
                // codes.
                if (evNumber >= int.Parse("140001", NumberStyles.HexNumber) && evNumber <= int.Parse("140200", NumberStyles.HexNumber))  //Wireless Jamming
                {
                    // UpdateObject takes parallel arrays of property names and values, so a name
                    // and its value must sit at the same index. Here receiver jamming goes to
                    // SystemPeripheralTrouble.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.PeripheralRspReceiverJamming });
                    // The out value from the Communication category check is handed unchanged to
                    // the journal call below.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    // Offset of the code within its range: 0x140001 gives 0 and 0x140200 gives
                    // 511.
                    int partition = evNumber - int.Parse("140001", NumberStyles.HexNumber);
                    // Shifts to a one-based index, so this range yields 1 to 512. For example,
                    // code 0x140005 gives an offset of 4 and an index of 5.
                    partition++;
                    // Overload that takes the one-based index along with the journal enum;
                    // single-code branches call the overload without an index.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PeripheralPanelRspReceiverJamming1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("145288", NumberStyles.HexNumber))//Hardware memory trouble
                {
                    // Single code that sets SystemTrouble to SystemMemoryAndSectors. The ranged
                    // branch starting at 0x145301 uses the same enum value but writes it to
                    // SystemPeripheralTrouble.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.SystemMemoryAndSectors });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    // Journals with the non-indexed enum PeripheralPanelRspHardwareMemoryTrouble.
                    // The ranged branch below uses the enum ending in 1 together with an index.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PeripheralPanelRspHardwareMemoryTrouble, persistMessage);
                }
                else if (evNumber >= int.Parse("145301", NumberStyles.HexNumber) && evNumber <= int.Parse("145400", NumberStyles.HexNumber)) //Hardware trouble
                {
                    // Range 0x145301 to 0x145400 covers 256 codes, so the index runs from 1 to
                    // 256.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.SystemMemoryAndSectors });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    // For example, 0x145310 gives an offset of 0x0F, which is 15, and the
                    // increment below makes the index 16.
                    int partition = evNumber - int.Parse("145301", NumberStyles.HexNumber);
                    partition++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PeripheralPanelRspHardwareMemoryTrouble1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("144B01", NumberStyles.HexNumber))//Trouble at memory
                {
                    // Single-code counterpart of the 0x145501 range: the same Unknown_0x92 value,
                    // but written to SystemTrouble rather than SystemPeripheralTrouble.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x92 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PanelTroubleMemoryTrouble, persistMessage);
                }
                else if (evNumber >= int.Parse("145501", NumberStyles.HexNumber) && evNumber <= int.Parse("145600", NumberStyles.HexNumber)) //Memory trouble
                {
                    // Covers 256 codes, 0x145501 to 0x145600. The last code gives an offset of
                    // 0xFF and an index of 256.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x92 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    int partition = evNumber - int.Parse("145501", NumberStyles.HexNumber);
                    partition++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PeripheralPanelRspMemoryTrouble1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("145287", NumberStyles.HexNumber))//Configuration error
                {
                    // Same pattern as the memory codes: the single code writes Unknown_0x90 to
                    // SystemTrouble, and the range below writes it to SystemPeripheralTrouble.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x90 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PeripheralRspConfigurationError, persistMessage);
                }
                else if (evNumber >= int.Parse("145701", NumberStyles.HexNumber) && evNumber <= int.Parse("145800", NumberStyles.HexNumber)) //Configuration error
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x90 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    // Index counted from 0x145701: that code gives 1 and 0x145800 gives 256.
                    int partition = evNumber - int.Parse("145701", NumberStyles.HexNumber);
                    partition++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PeripheralConfigurationError1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("144B00", NumberStyles.HexNumber))//Fail Self Check
                {
                    // Unlike the memory and configuration codes above, the self-check code
                    // 0x144B00 and the range from 0x145901 use the Tamper category for the filter
                    // check.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x38 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FailSelfcheck, persistMessage);
                }
                else if (evNumber >= int.Parse("145901", NumberStyles.HexNumber) && evNumber <= int.Parse("145A00", NumberStyles.HexNumber)) //Self Check Fails
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x38 });
                    // Here the index is computed before the filter call. The index is a local
                    // value that the filter call cannot touch, so this order gives the same index
                    // as the other branches.
                    int partition = evNumber - int.Parse("145901", NumberStyles.HexNumber);
                    partition++;
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FailSelfcheck1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("144B02", NumberStyles.HexNumber))//Low power in Panel
                {
                    // Low power on the panel itself goes to SystemTrouble, and the range below
                    // writes the same Unknown_0x93 value to SystemPeripheralTrouble.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x93 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PanelLowPower, persistMessage);
                }
                else if (evNumber >= int.Parse("145B01", NumberStyles.HexNumber) && evNumber <= int.Parse("145C00", NumberStyles.HexNumber)) //Low power in peripheral
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemPeripheralTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x93 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    int partition = evNumber - int.Parse("145B01", NumberStyles.HexNumber);
                    partition++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PeripheralLowPower1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("144B03", NumberStyles.HexNumber))
                {
                    // This code and the range from 0x145D01 change no property on the panel
                    // object. They only run the Communication filter and write a journal entry.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FailSelfcheck2, persistMessage);
                }
                else if (evNumber >= int.Parse("145D01", NumberStyles.HexNumber) && evNumber <= int.Parse("145E00", NumberStyles.HexNumber))//Low power
                {
                    // Range 0x145D01 to 0x145E00 covers 256 codes and is indexed 1 to 256 like the
                    // other 256-wide ranges.
                    int partition = evNumber - int.Parse("145D01", NumberStyles.HexNumber);
                    partition++;
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Communication, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.PanelPeripheralLowPower1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("145275", NumberStyles.HexNumber))  // Expander not detected
                {
                    // Every remaining branch, for the single expander, powerfail, fieldbus and
                    // station codes as well as the three four-code ranges, uses the Tamper
                    // category.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x1 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderNotDetected, persistMessage);
                }
                else if (evNumber == int.Parse("14527B", NumberStyles.HexNumber))  // Expander Tamper
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x9 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderTamper, persistMessage);
                }
                else if (evNumber == int.Parse("14527C", NumberStyles.HexNumber))  // Expander Power Failure
                {
                    // ExpanderPowerFailure and FuseBlownOut are among the few descriptively named
                    // trouble values written here; most branches write an enum member named
                    // Unknown_ followed by a hex suffix.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.ExpanderPowerFailure });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderPowerFail, persistMessage);
                }
                else if (evNumber == int.Parse("14527D", NumberStyles.HexNumber))  // Expander Fuse blown
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.FuseBlownOut });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderFuseBlownOut, persistMessage);
                }
                else if (evNumber == int.Parse("14527E", NumberStyles.HexNumber))  // Expander battery failed
                {
                    // The trouble value Unknown_0x30 and the journal enum ExpanderBatteryTest are
                    // chosen separately in each branch, so changing one does not change the other.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x30 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderBatteryTest, persistMessage);
                }
                else if (evNumber == int.Parse("145280", NumberStyles.HexNumber))  // Expander power on reset
                {
                    // In this branch and the next, the filter check comes before the object
                    // update, while most branches update first.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    // PeripheralContactException is also written for codes 0x144C6B and 0x144C6C,
                    // so the property value alone does not show which event set it; only the
                    // journal enum does.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.PeripheralContactException });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderPowerOnReset, persistMessage);
                }
                else if (evNumber == int.Parse("145281", NumberStyles.HexNumber))  // Expander watchdog failure
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    // TamperNotAllowed is also written for the power fail codes 0x144C6D and
                    // 0x144C6E.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.TamperNotAllowed });
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderWatchdogFailure, persistMessage);
                }
                else if (evNumber == int.Parse("145282", NumberStyles.HexNumber))  // Expander Memory Trouble
                {
                    // Unknown_0x88 is also written for the watchdog codes 0x144C6F and 0x144C70.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x88 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderMemoryTrouble, persistMessage);
                }
                else if (evNumber == int.Parse("145285", NumberStyles.HexNumber))  // Expander not installed
                {
                    // Code 0x145285 writes Unknown_0x35, and the next code, 0x145286, writes
                    // Unknown_0x37. Each has its own journal enum.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x35 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ExpanderNotInstalled, persistMessage);
                }
                else if (evNumber == int.Parse("145286", NumberStyles.HexNumber))  // Expander configuration error
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x37 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.ConfigurationError, persistMessage);
                }
                else if (evNumber == int.Parse("144C66", NumberStyles.HexNumber))  // Powerfail
                {
                    // Single code 0x144C66, outside the 0x1452xx block, writes Unknown_0x60 to
                    // SystemTrouble.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x60 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.Powerfail, persistMessage);
                }
                else if (evNumber >= int.Parse("1452B4", NumberStyles.HexNumber) && evNumber <= int.Parse("1452B7", NumberStyles.HexNumber))  // RSP Loop Fail
                {
                    // The only branch that writes CommunicationTrouble. The range is four codes,
                    // 0x1452B4 to 0x1452B7, so the index runs from 1 to 4. For example, 0x1452B6
                    // gives an offset of 2 and an index of 3.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "CommunicationTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x5 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    int partition = evNumber - int.Parse("1452B4", NumberStyles.HexNumber);
                    partition++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.RSPLoopFail1, partition, persistMessage);
                }
                else if (evNumber >= int.Parse("1452B8", NumberStyles.HexNumber) && evNumber <= int.Parse("1452BB", NumberStyles.HexNumber))  // RSP Tamper
                {
                    // The next four codes, 0x1452B8 to 0x1452BB, are indexed from their own base.
                    // So 0x1452B8 gives index 1 even though it directly follows 0x1452B7.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.LineTamper });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    int partition = evNumber - int.Parse("1452B8", NumberStyles.HexNumber);
                    partition++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.RSPTamper1, partition, persistMessage);
                }
                else if (evNumber >= int.Parse("1452BC", NumberStyles.HexNumber) && evNumber <= int.Parse("1452BF", NumberStyles.HexNumber))  // RSP Line cut
                {
                    // The last four codes of this block, 0x1452BC to 0x1452BF, write LineCut.
                    // 0x1452BF gives an offset of 3 and an index of 4.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.LineCut });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    int partition = evNumber - int.Parse("1452BC", NumberStyles.HexNumber);
                    partition++;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.RSPLineCut1, partition, persistMessage);
                }
                else if (evNumber == int.Parse("144C6B", NumberStyles.HexNumber))  // Fieldbus Tamper
                {
                    // The fieldbus and station tamper codes write the same
                    // PeripheralContactException value and differ only in the journal enum.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.PeripheralContactException });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FieldbusTamper, persistMessage);
                }
                else if (evNumber == int.Parse("144C6C", NumberStyles.HexNumber))  // Station Tamper
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.PeripheralContactException });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.StationTamper, persistMessage);
                }
                else if (evNumber == int.Parse("144C6D", NumberStyles.HexNumber))  // Fieldbus Power Fail
                {
                    // The fieldbus and station power fail codes both write TamperNotAllowed to
                    // SystemTrouble.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.TamperNotAllowed });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FieldbusPowerFail, persistMessage);
                }
                else if (evNumber == int.Parse("144C6E", NumberStyles.HexNumber))  // Station Power Fail
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.TamperNotAllowed });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.StationPowerFail, persistMessage);
                }
                else if (evNumber == int.Parse("144C6F", NumberStyles.HexNumber))  // Fieldbus Watchdog Failure
                {
                    // The fieldbus and station watchdog codes both write Unknown_0x88.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x88 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FieldbusWatchdogFailure, persistMessage);
                }
                else if (evNumber == int.Parse("144C70", NumberStyles.HexNumber))  // Station Watchdog Failure
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x88 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.StationWatchdogFailure, persistMessage);
                }
                else if (evNumber == int.Parse("144C75", NumberStyles.HexNumber))  // Fieldbus watchdog failure
                {
                    // 0x144C75 is a separate code from 0x144C6F, with its own trouble value
                    // Unknown_0x39 and its own journal enum FieldbusWatchFailure.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SystemTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x39 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FieldbusWatchFailure, persistMessage);
                }
                else if (evNumber == int.Parse("144C76", NumberStyles.HexNumber))  // Fieldbus Contact failure
                {
                    // Codes 0x144C76 to 0x144C79 are tested one by one, not as a range. All four
                    // write Unknown_0x94 to SensorTrouble, so only the journal enum tells them
                    // apart.
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x94 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FieldbusContactFailure, persistMessage);
                }
                else if (evNumber == int.Parse("144C77", NumberStyles.HexNumber))  // Fieldbus Battery tamper
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x94 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FieldbusBatteryTamper, persistMessage);
                }
                else if (evNumber == int.Parse("144C78", NumberStyles.HexNumber))  // Fieldbus Configuration Error
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x94 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.FieldbusConfigurationError, persistMessage);
                }
                else if (evNumber == int.Parse("144C79", NumberStyles.HexNumber))  // Station Configuration Error
                {
                    ClientServerConnection.Instance.UpdateObject(panelObject.ObjectKey, new string[] { "SensorTrouble" }, new object[] { TroubleTypesEnum.Unknown_0x94 });
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Tamper, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelTroublesEventNotificationActivity(panelObject, PanelTroublesJournalEnum.StationConfigurationError, persistMessage);
                }
            }
            catch (Exception ex)
            {
                // Every failure in the try block ends here. The exception is logged with the
                // method label and the panel's Name, and the notification is dropped with no retry
                // or rethrow. Steps already taken stay in place; for example, an object update
                // made before a failing journal call is not undone.
                Utility.LogException(ex, "PanelTroublesHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
