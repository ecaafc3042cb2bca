/*
 * Turns a fault-restore event notification from a panel into journal entries, and for zone
 * restores it also clears the stored zone fault status. The integer EventCode from the values
 * dictionary is tested against five inclusive hex code ranges. The matching range decides which
 * alarm-filter category is checked and which journal kind is written, and the code's offset from
 * the range start, plus one, gives the item number. Only the zone range reads and updates the zone
 * store; the other four ranges only journal a fault-restored activity. Any exception is caught and
 * logged against the panel name, and it is not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using TORLEVO.Enterprise.Common.EventManagement;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    class FaultRestoreHandler
    {
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                #region Fault Restore
                // The bounds are parsed from hex strings on every call, and both ends are
                // inclusive, so 0x080001 to 0x080200 covers 0x200 (512) codes.
                int alarmPointRestoreStart = int.Parse("080001", NumberStyles.HexNumber);
                int alarmPointRestoreEnd = int.Parse("080200", NumberStyles.HexNumber);

                int alarmPointRestoreStartOffset = int.Parse("085026", NumberStyles.HexNumber);
                int alarmPointRestoreEndOffset = int.Parse("085045", NumberStyles.HexNumber);

                // This range holds 0xBB8 (3000) codes. None of the five ranges overlap, so the
                // order of the if/else chain below does not change which branch runs.
                int noAlarmLocationFaultRestore = int.Parse("083000", NumberStyles.HexNumber);
                int noAlarmLocationFaultRestoreEnd = int.Parse("083BB7", NumberStyles.HexNumber);

                int bellFaultRestoreOffset = int.Parse("085134", NumberStyles.HexNumber);
                int bellFaultRestoreEndOffset = int.Parse("08513B", NumberStyles.HexNumber);

                int expModFaultRestore = int.Parse("085144", NumberStyles.HexNumber);
                int expModFaultRestoreEnd = int.Parse("085163", NumberStyles.HexNumber);
                #endregion

                PersistMessage journalMsgObj;
                NotificationUtility _notificationUtility = new NotificationUtility();
                Itv2IntrusionPanel panelInfo = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                // A missing key throws KeyNotFoundException, and a value that is not a boxed int
                // throws InvalidCastException; the catch below handles both, so nothing is
                // journaled.
                int eventCode = (int)values["EventCode"];

                // A code outside all five ranges falls through with no filter check, no journal
                // entry and no log.
                if (eventCode >= alarmPointRestoreStart && eventCode <= alarmPointRestoreEnd)
                {
                    //Fault Restore
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.GeneralFaults, out journalMsgObj);

                    // For example, 0x080005 gives offset 4, so zone 5 is looked up; the range
                    // yields zone numbers 1 to 512.
                    int zoneNumber = (eventCode - alarmPointRestoreStart);
                    zoneNumber += 1; //panel no starts from 0

                    // CheckAlarmFilter has already run at this point, so it is called even when no
                    // zone is found.
                    Itv2Zone zoneInfo = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);

                    // Unknown or disabled zones are skipped silently, with no status update and no
                    // journal entry.
                    if ((zoneInfo != null) && (zoneInfo.Enabled))
                    {
                        // Only FaultStatus is written; the name and value arrays are paired by
                        // index.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zoneInfo.ObjectKey, new string[] { "FaultStatus" }, new object[] { ZoneFaultStatusEnum.NoFault });
                        // Builds a minimal data object that carries just the zone key and name for
                        // the journal call.
                        DataServiceObject dso = new CoreDSO(zoneInfo.ObjectKey) { ["Name"] = zoneInfo.Name }.ToDataServiceObject();
                        // Journals after the store update, using the message object set by the
                        // GeneralFaults filter.
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneFaultStatusActivity(dso, panelInfo, ZoneFaultStatusEnum.NoFault, journalMsgObj);
                    }
                }
                else if ((eventCode >= bellFaultRestoreOffset) && (eventCode <= bellFaultRestoreEndOffset))
                {
                    //Fault Restore
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemFaults, out journalMsgObj);
                    //Restore
                    int bellNumber = (eventCode - bellFaultRestoreOffset);
                    bellNumber += 1; //panel no starts from 0
                    // The bell range spans 8 codes, so bell numbers run from 1 at 0x085134 to 8 at
                    // 0x08513B.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultRestoredEventNotificationActivity(panelInfo, FaultRestoredJournalEnum.Bell, bellNumber, journalMsgObj);
                }
                else if ((eventCode >= alarmPointRestoreStartOffset) && (eventCode <= alarmPointRestoreEndOffset))
                {
                    //Fault Restore
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemFaults, out journalMsgObj);
                    //Restore
                    int alarmPointNumber = (eventCode - alarmPointRestoreStartOffset);
                    alarmPointNumber += 1; //panel no starts from 0
                    // The range holds 0x20 (32) codes, numbered 1 to 32, and unlike the zone
                    // branch it makes no store lookup.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultRestoredEventNotificationActivity(panelInfo, FaultRestoredJournalEnum.RENBELIXPanel, alarmPointNumber, journalMsgObj);
                }
                else if ((eventCode >= noAlarmLocationFaultRestore) && (eventCode <= noAlarmLocationFaultRestoreEnd))
                {
                    //Fault Restore
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemFaults, out journalMsgObj);
                    //Restore
                    int noAlarmLocationNumber = (eventCode - noAlarmLocationFaultRestore);
                    noAlarmLocationNumber += 1; //panel no starts from 0
                    // Numbers run from 1 at 0x083000 to 3000 at 0x083BB7.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultRestoredEventNotificationActivity(panelInfo, FaultRestoredJournalEnum.NoAlarmLocation, noAlarmLocationNumber, journalMsgObj);
                }
                else if ((eventCode >= expModFaultRestore) && (eventCode <= expModFaultRestoreEnd))
                {
                    //Fault Restore
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemFaults, out journalMsgObj);
                    //Restore
                    int expModFaultRestoreNumber = (eventCode - expModFaultRestore);
                    expModFaultRestoreNumber += 1; //panel no starts from 0
                    // The range holds 32 codes, from 0x085144 (number 1) to 0x085163 (number 32).
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalFaultRestoredEventNotificationActivity(panelInfo, FaultRestoredJournalEnum.ExpansionRotaryModule, expModFaultRestoreNumber, journalMsgObj);
                }
            }
            catch (Exception ex)
            {
                // panel.Name tags the log entry so the failing panel can be found.
                Utility.LogException(ex, "FaultRestoreHandler.HandleNotification().", panel.Name);
            }
        }
    }

}
