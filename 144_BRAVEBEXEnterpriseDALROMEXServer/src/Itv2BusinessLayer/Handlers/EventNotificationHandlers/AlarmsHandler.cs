/*
 * Decodes one alarm-group event notification from a panel and records it. HandleNotification looks
 * the panel up, reads the event code and walks an else-if chain in which each branch matches
 * either a single code or a contiguous range. A matching branch first calls
 * NotificationUtility.CheckAlarmFilter with the panel and a SupportedAlarms category. It then
 * hands the PersistMessage that call returns to a journal helper, and the zone alarm range also
 * writes the zone's AlarmStatus. Codes that match no branch do nothing, and exceptions are logged
 * instead of rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

using CoreDSO = LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
using DataServiceObject = LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject;
using ObjectIdentifier = LanneDex.CrossFire.Common.DataServiceLayer.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    /// <summary>
    /// Holds no fields, so each call works only from its arguments and the shared
    /// ServerComponentKnownObjects and Itv2ServerComponent helpers.
    /// </summary>
    class AlarmsHandler
    {
        /// <summary>
        /// Expects values to hold a boxed int under "EventCode". A missing key or a boxed value of
        /// another type throws inside the try, is logged, and nothing is journaled. The codes and
        /// ranges tested below do not overlap, so at most one branch runs, and reordering the
        /// branches would not change which one matches.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // The panel record is fetched before the code is examined, so this lookup also
                // runs for codes that no branch handles. The result goes to every journal call and
                // is not checked here.
                var existingPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                var eventCode = (int)values["EventCode"];
                // Stays None unless a matched branch replaces it through the out argument of
                // CheckAlarmFilter. In every branch the filter call comes before the journal call
                // that consumes this value.
                PersistMessage persistMessage = PersistMessage.None;
                NotificationUtility notificationUtility = new NotificationUtility();
                // resuestReset
                if (eventCode == int.Parse("015174", NumberStyles.HexNumber))
                {
                    // A single-code branch passes only the panel, a journal enum value and
                    // persistMessage. The category given to CheckAlarmFilter is chosen per branch
                    // (PerimeterAlarm here; ZoneAlarm, Outputs or SystemAlert elsewhere), so a new
                    // branch needs both its category and its enum value.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.RequestResetSystemPanelMasterKeypad, persistMessage);
                }// alarm
                else if (eventCode >= int.Parse("010001", NumberStyles.HexNumber) && eventCode <= int.Parse("010200", NumberStyles.HexNumber))
                {
                    // The zone alarm range runs from 0x010001 to 0x010200, which is 512 codes. It
                    // is the only branch in this method that changes a zone record.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarm, out persistMessage);
                    // Converts the code to a 1-based zone number: 0x010001 gives zone 1, 0x010005
                    // gives zone 5, and 0x010200 gives zone 512.
                    var zoneNumber = (eventCode - int.Parse("010001", NumberStyles.HexNumber)) + 1;
                    // The zone is looked up by number within this panel, so the same number on
                    // another panel is a different zone.
                    var zone = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectId);
                    // An unknown or disabled zone is skipped with no status write and no journal
                    // entry, even though the filter has already been checked.
                    if (zone != null && zone.Enabled)
                    {
                        // Only the zone's key and Name are copied into the object passed to the
                        // journal. Building it before the update is harmless because the update
                        // changes neither value.
                        DataServiceObject zoneObject = new CoreDSO((ObjectIdentifier)zone.ObjectKey) { ["Name"] = zone.Name }.ToDataServiceObject();
                        // Writes just the AlarmStatus field; the two arrays pair each field name
                        // with its value by position.
                        ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Zone.UpdateZone(zone.ObjectKey, new[] { "AlarmStatus" }, new object[] { ZoneAlarmStatus.Alarm });
                        // Journals through the intrusion framework helper, where the other
                        // branches use the Itv2 helper, and passes the same Alarm status that was
                        // just stored.
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalZoneAlarmStatusActivity(zoneObject, existingPanel, ZoneAlarmStatus.Alarm, persistMessage);
                    }
                }// supervisory
                else if (eventCode == int.Parse("015175", NumberStyles.HexNumber))
                {
                    // Supervisory, trouble bell and local trouble are the consecutive single codes
                    // 0x015175 to 0x015177, and all three are filtered as PerimeterAlarm.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.Supervisory, persistMessage);
                }// trouble bell
                else if (eventCode == int.Parse("015176", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.TroubleBellWarningTone, persistMessage);
                }// local trouble
                else if (eventCode == int.Parse("015177", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.LocalTroubleBellOff, persistMessage);
                }//bell/siren fault
                else if (eventCode == int.Parse("015178", NumberStyles.HexNumber))
                {
                    // The only code in this method filtered under the Outputs category.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.Outputs, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.BellSirenFault, persistMessage);
                }//gsu fault
                else if (eventCode == int.Parse("015179", NumberStyles.HexNumber))
                {
                    // The codes 0x015179 to 0x01517C form a run of single codes that all use the
                    // SystemAlert category.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemAlert, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.GsuFault, persistMessage);

                }// delayed fire zone alarm
                else if (eventCode == int.Parse("01517A", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemAlert, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.DelayedFireClosedAlarmVerificationTimer, persistMessage);
                }// cancel delayed fire zone alarm
                else if (eventCode == int.Parse("01517B", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemAlert, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelDelayedFireClosedAlarmVerificationTimerExpired, persistMessage);
                } //cancel recalled
                else if (eventCode == int.Parse("01517C", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemAlert, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelClosedAlarmRecalled, persistMessage);
                }//cancel failed
                else if (eventCode == int.Parse("01517D", NumberStyles.HexNumber))
                {
                    // Filtered as ZoneAlarm, unlike the SystemAlert codes just before it, although
                    // this branch writes no zone record.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelFailed, persistMessage);
                }//cancel closing/delay timer
                else if (eventCode >= int.Parse("011D71", NumberStyles.HexNumber) && eventCode <= int.Parse("012928", NumberStyles.HexNumber))
                {
                    // This range runs from 0x011D71 to 0x012928, which is 3000 codes, and starts
                    // right after the cancel invalid PIN range. The code 0x012929, one past its
                    // end, has its own branch further down.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    // A 1-based index within the range: 0x011D71 gives 1 and 0x012928 gives 3000.
                    // It goes to the journal overload that takes a number.
                    var eventNumber = (eventCode - int.Parse("011D71", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelClosingDelayTimer, eventNumber, persistMessage);
                }// cancel failed closing delay timer
                else if (eventCode == int.Parse("01517E", NumberStyles.HexNumber))
                {
                    // 0x01517E is the last single code before the three 32-code keypad ranges that
                    // start at 0x01517F.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelFailedClosingDelayTimer, persistMessage);
                }// cancel closing delay timer failed
                else if (eventCode == int.Parse("012929", NumberStyles.HexNumber))
                {
                    // Needs its own equality test because it lies just past the closing delay
                    // timer range, so that range test never matches it.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelClosingDelayTimerFailed, persistMessage);
                }// cancel keypad request
                else if (eventCode >= int.Parse("01517F", NumberStyles.HexNumber) && eventCode <= int.Parse("01519E", NumberStyles.HexNumber))
                {
                    // Three adjacent 32-code ranges follow: keypad request from 0x01517F to
                    // 0x01519E, invalid keypad PIN from 0x01519F to 0x0151BE, and not authorized
                    // in the area from 0x0151BF to 0x0151DE.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    // 0x01517F gives 1 and 0x01519E gives 32.
                    var cancelKeypadRequestNumber = (eventCode - int.Parse("01517F", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelKeypadRequest, cancelKeypadRequestNumber, persistMessage);
                }// cancel invalid keypad pin
                else if (eventCode >= int.Parse("01519F", NumberStyles.HexNumber) && eventCode <= int.Parse("0151BE", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    // The numbering restarts at 1 for each range, so 0x01519F gives 1 and 0x0151A0
                    // gives 2 and does not continue from the previous range.
                    var cancelInvalidKeypadPinNumber = (eventCode - int.Parse("01519F", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelInvalidKeypadPin, cancelInvalidKeypadPinNumber, persistMessage);
                }// cancel keypad pin not authorized
                else if (eventCode >= int.Parse("0151BF", NumberStyles.HexNumber) && eventCode <= int.Parse("0151DE", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    // 0x0151BF gives 1, and 0x0151DE gives 32, the last value before the single
                    // code 0x0151DF.
                    var cancelKeypadPinNotAuthorizedAreasNumber = (eventCode - int.Parse("0151BF", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelKeyPadNotAuthorizedInTheArea, cancelKeypadPinNotAuthorizedAreasNumber, persistMessage);
                }// cancel linkage alarm disabled
                else if (eventCode == int.Parse("0151DF", NumberStyles.HexNumber))
                {
                    // Uses the ZoneAlarm category like the zone alarm range, but only a journal
                    // entry is written.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelLinkageAlarmDisabled, persistMessage);
                }//cancel alarm disabled
                else if (eventCode == int.Parse("0151E1", NumberStyles.HexNumber))
                {
                    // No branch tests 0x0151E0, which lies between this code and 0x0151DF, so that
                    // code falls through with no filter call or journal entry.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelAlarmDisabled, persistMessage);
                }// cancel duress
                else if (eventCode >= int.Parse("010401", NumberStyles.HexNumber) && eventCode <= int.Parse("010600", NumberStyles.HexNumber))
                {
                    // The duress range runs from 0x010401 to 0x010600, which is 512 codes, the
                    // same size as the zone alarm range.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    // 0x010401 gives 1 and 0x010600 gives 512.
                    var cancelDureesNumber = (eventCode - int.Parse("010401", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelDuress, cancelDureesNumber, persistMessage);
                }// unauthorized acccess
                else if (eventCode >= int.Parse("010601", NumberStyles.HexNumber) && eventCode <= int.Parse("0111B8", NumberStyles.HexNumber))
                {
                    // Unauthorized access runs from 0x010601 to 0x0111B8, which is 3000 codes, and
                    // starts right after the duress range ends.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    // 0x010601 gives 1 and 0x0111B8 gives 3000.
                    var unAuthorizedAccessNumber = (eventCode - int.Parse("010601", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelUnAuthorizedAccess, unAuthorizedAccessNumber, persistMessage);
                }//Unknown Area
                else if (eventCode == int.Parse("0151E2", NumberStyles.HexNumber))
                {
                    // Unknown area here and AT fail below are single codes journaled without a
                    // number.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelUnknownArea, persistMessage);
                }//at fail
                else if (eventCode == int.Parse("0151EE", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelATFail, persistMessage);
                }// cancel invalid pin
                else if (eventCode >= int.Parse("0111B9", NumberStyles.HexNumber) && eventCode <= int.Parse("011D70", NumberStyles.HexNumber))
                {
                    // Runs from 0x0111B9 to 0x011D70, which is 3000 codes, and fills the span
                    // between the unauthorized access range and the closing delay timer range.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    // 0x0111B9 gives 1 and 0x011D70 gives 3000.
                    var invalidPin = (eventCode - int.Parse("0111B9", NumberStyles.HexNumber)) + 1;
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.CancelInvalidPin, invalidPin, persistMessage);
                }// alarm recalled
                else if (eventCode == int.Parse("0103FB", NumberStyles.HexNumber))
                {
                    // A single code below the duress range; it does not belong to the 0x010301 to
                    // 0x010306 group that follows.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.AlarmRecalled, persistMessage);
                }//siren cut
                else if (eventCode == int.Parse("010301", NumberStyles.HexNumber))
                {
                    // 0x010301 to 0x010306 are six single codes whose categories cycle through
                    // SystemAlert, PerimeterAlarm and ZoneAlarm twice, so each category is set per
                    // code and not by range.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemAlert, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.SirenCut, persistMessage);
                }// bell cut
                else if (eventCode == int.Parse("010302", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.BellCut, persistMessage);
                }// flash cut
                else if (eventCode == int.Parse("010303", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.FlashCut, persistMessage);
                }// pa appliance
                else if (eventCode == int.Parse("010304", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SystemAlert, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.PaAppliance, persistMessage);
                }// message display cut
                else if (eventCode == int.Parse("010305", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.PerimeterAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.MessageDisplayCut, persistMessage);
                }// auxililaryu appliance
                else if (eventCode == int.Parse("010306", NumberStyles.HexNumber))
                {
                    // The last branch; any code that reaches past it gets no filter call and no
                    // journal entry.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.ZoneAlarm, out persistMessage);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalAlarmEventNotificationActivity(existingPanel, AlarmsJournalEnum.AuxillaryAppliance, persistMessage);
                }
            }
            catch (Exception exception)
            {
                // Logs the exception with the panel name and returns instead of rethrowing. Work
                // done before the throw, such as a zone status update, is not undone.
                Utility.LogException(exception, "AlarmsHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
