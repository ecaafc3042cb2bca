/*
 * Turns an ITV2 alarm restore notification into database updates and journal entries for the panel
 * that sent it. The numeric EventCode picks one branch. The zone range maps the code to a 1-based
 * zone number, marks that zone's AlarmStatus as restored and journals it. The single codes and
 * three 32-code ranges only write a journal entry, the ranged ones with a 1-based index. Every
 * branch first calls NotificationUtility.CheckAlarmFilter for the panel's PersistMessage under
 * some alarm category and hands it to the journal call; codes matching no branch change nothing,
 * and exceptions are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using System.Globalization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    /// <summary>
    /// Handles all the alarms restores events. Refer ITVv2 protocol manual for details.
    /// </summary>
    class AlarmRestoresHandler
    {
        /// <summary>
        /// Handles the alarm restore event and journal the alarm restore states.
        /// </summary>
        /// <param name="panel">Panel on which this event received from</param>
        /// <param name="values">Event details</param>
        public void HandleNotification(Models.Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // Everything, including the EventCode lookup and cast, runs inside this try so a
            // malformed notification is logged below instead of reaching the caller.
            try
            {
                // Left unassigned here; each branch fills it through CheckAlarmFilter's out
                // parameter before its journal call, which is the only place it is read.
                PersistMessage persistMessage;
                // A new utility is created per notification and is used only for the filter check
                // in whichever branch runs.
                NotificationUtility notificationUtility = new NotificationUtility();
                // Get panel details
                Itv2IntrusionPanel itv2Panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);

                // EventCode defines the Event status
                int eventCode = (int)values["EventCode"];
                // Zone alarm restores span hex 020001 to 020200, 512 consecutive codes, one per
                // zone.
                if ((eventCode >= int.Parse("020001", NumberStyles.HexNumber)) && (eventCode <= int.Parse("020200", NumberStyles.HexNumber)))
                {
                    // The filter is checked before the zone is looked up, so it runs even when the
                    // zone turns out to be missing or disabled.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarms, out persistMessage);
                    // On-board zone numbers are 0001-hex based
                    int zoneNumber = eventCode - int.Parse("020001", NumberStyles.HexNumber);
                    // Example: code 0x020005 minus 0x020001 gives 4, plus 1 gives zone 5; the
                    // first code 0x020001 maps to zone 1 and the last 0x020200 to zone 512.
                    zoneNumber = zoneNumber + 1;  // add 1 to make it 1 based for DB lookup

                    // Get Zone details from DB
                    Caching.Itv2Zone itv2Zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);

                    // Unknown or disabled zones get neither a status update nor a journal entry.
                    if (itv2Zone != null && itv2Zone.Enabled)
                    {
                        // The journal only needs the zone's key and name, so a lightweight object
                        // carrying just those two is built instead of passing the cached zone.
                        CoreDSO dsoZone = new CoreDSO(itv2Zone.ObjectKey);
                        dsoZone["Name"] = itv2Zone.Name;

                        // The status update that follows runs before the journal call; if
                        // journaling throws, the zone already shows AlarmRestore and the exception
                        // is only logged.
                        DataServiceObject dsoZoneObject = dsoZone.ToDataServiceObject();

                        //Update Zone Alarm Status to ZoneAlarmRestored
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(itv2Zone.ObjectKey, new string[] { "AlarmStatus" }, new object[] { ZoneAlarmStatus.AlarmRestore });

                        //Journal the event
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneAlarmStatusActivity(dsoZoneObject, itv2Panel, ZoneAlarmStatus.AlarmRestore, persistMessage);
                    }
                }
                else if (eventCode == int.Parse("025179", NumberStyles.HexNumber))
                {
                    // Single-code branches like this one journal a fixed restoral kind against the
                    // panel without any index and touch no zone record.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MainPowerAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                       itv2Panel, AlarmRestoralsJournalEnum.AlternateCommunicationResotredOK, persistMessage);
                }
                else if (eventCode == int.Parse("02517A", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MainPowerAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                       itv2Panel, AlarmRestoralsJournalEnum.AlternateCommunicationPathRestoredOK, persistMessage);
                }
                else if (eventCode == int.Parse("02517B", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MainPowerAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.AuxillaryPowerRestoredOK, persistMessage);
                }
                else if (eventCode == int.Parse("02517C", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MainPowerAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.AuxillaryVoltageInRangeRestored, persistMessage);
                }
                else if (eventCode == int.Parse("02517D", NumberStyles.HexNumber))
                {
                    // Each branch passes its own filter category, so the PersistMessage handed to
                    // the journal depends on which branch matched.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MenuAccessed, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.BatteryNotLowRestored, persistMessage);
                }
                else if ((eventCode >= int.Parse("02517F", NumberStyles.HexNumber)) && (eventCode <= int.Parse("02519E", NumberStyles.HexNumber)))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MenuAccessed, out persistMessage);
                    // The three ranged branches each cover 32 codes and turn the offset into a
                    // 1-based number; for example 0x025181 minus 0x02517F is 2, plus 1 gives 3, so
                    // this range yields 1 to 32.
                    int auxillaryPowerNumber = eventCode - int.Parse("02517F", NumberStyles.HexNumber);
                    auxillaryPowerNumber = auxillaryPowerNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.AuxillaryPowerSupplyRestored, auxillaryPowerNumber, persistMessage);
                }
                else if ((eventCode >= int.Parse("02519F", NumberStyles.HexNumber)) && (eventCode <= int.Parse("0251BE", NumberStyles.HexNumber)))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MenuAccessed, out persistMessage);
                    // Same offset rule for the next 32 codes: 0x02519F gives 1 and 0x0251BE gives
                    // 32, and the number goes to the journal as the extra index argument.
                    int relayModuleNumber = eventCode - int.Parse("02519F", NumberStyles.HexNumber);
                    relayModuleNumber = relayModuleNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.Duress, relayModuleNumber, persistMessage);
                }
                else if ((eventCode >= int.Parse("0251BF", NumberStyles.HexNumber)) && (eventCode <= int.Parse("0251DE", NumberStyles.HexNumber)))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MenuAccessed, out persistMessage);
                    // Same rule again: 0x0251BF gives 1 and 0x0251DE gives 32.
                    int sounderSirenDriverNumber = eventCode - int.Parse("0251BF", NumberStyles.HexNumber);
                    sounderSirenDriverNumber = sounderSirenDriverNumber + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.FirstPasscodeReset, sounderSirenDriverNumber, persistMessage);
                }
                else if (eventCode == int.Parse("0251E1", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MenuAccessed, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.FireAlarmSilenced, persistMessage);
                }
                else if (eventCode == int.Parse("020301", NumberStyles.HexNumber))
                {
                    // The 0203xx codes are exact matches tested after the 0251xx ones; all the
                    // tests in the chain are disjoint, so their order does not change which branch
                    // runs.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MainPowerAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.InstallersMenuCode, persistMessage);
                }
                else if (eventCode == int.Parse("020302", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MenuAccessed, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.LowBaudRateConnectionReset, persistMessage);
                }
                else if (eventCode == int.Parse("020303", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.MasterCode, persistMessage);
                }
                else if (eventCode == int.Parse("020304", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MainPowerAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.PasscodeAccepted, persistMessage);
                }
                else if (eventCode == int.Parse("020305", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.MenuAccessed, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.PasscodePasswordReset, persistMessage);
                }
                else if (eventCode == int.Parse("020306", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarms, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmRestoralEventNotificationActivity(
                        itv2Panel, AlarmRestoralsJournalEnum.PowerUpDay, persistMessage);
                }
            }
            // log exception here
            catch (Exception exception)
            {
                // Any failure, such as a missing EventCode key, a value that is not a boxed int,
                // or a persistence or journal error, ends the notification here with the panel
                // name in the log; work already done before the failure is not undone.
                Utility.LogException(exception, "AlarmRestoresHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
