/*
 * Journals log-only event notifications from a panel, choosing the journal kind from the integer
 * EventCode in the values dictionary. The method first runs the alarm filter for the LogOnlyEvents
 * category, then walks a long if/else chain that tests single hex codes before hex ranges. For
 * several ranges, the code's offset from the range start, plus one, is passed on as a number. Some
 * branches journal only when Itv2ServerComponent.isAdditionalPanelEventLogsEnabled is set, and
 * four programmable-output codes rerun the filter under GeneralFaults first. Codes that match
 * nothing go to the trace log, and any exception is caught and logged against the panel name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Sockets;
using System.Threading;
using TORLEVO.Enterprise.Common.EventManagement;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Server.IntrusionServerComponent;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    class LogOnlyEventHandler
    {
        /// <summary>
        /// The single codes and ranges tested here do not overlap, so at most one branch runs for
        /// any code, and reordering the chain would not change the outcome. Every bound is parsed
        /// from a hex string on each call.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                PersistMessage journalMsgObj;
                NotificationUtility _notificationUtility = new NotificationUtility();
                // This runs before any code is checked, so the filter is applied even to codes
                // that end up unhandled. The message object it returns is passed to every journal
                // call below unless a branch replaces it.
                _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.LogOnlyEvents, out journalMsgObj);

                // Looked up once and passed unchanged to every journal call in the chain.
                Itv2IntrusionPanel panelInfo = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);

                // A missing key or a value that is not a boxed int throws here; the catch at the
                // end handles it, so nothing is journaled for that notification.
                int eventCode = (int)values["EventCode"];

                // The auto arm range is inclusive and holds 0x200 (512) codes, numbered 1 to 512.
                int autoArmStart = int.Parse("210001", NumberStyles.HexNumber);
                int autoArmEnd = int.Parse("210200", NumberStyles.HexNumber);

                // Starts directly after the auto arm range, so the two ranges are contiguous and
                // also hold 512 codes each.
                int autoDisarmStart = int.Parse("210201", NumberStyles.HexNumber);
                int autoDisarmEnd = int.Parse("210400", NumberStyles.HexNumber);


                // Also 512 codes, ending just before the arm range starts at 0x210601.
                int forcedArmStart = int.Parse("210401", NumberStyles.HexNumber);
                int forcedArmEnd = int.Parse("210600", NumberStyles.HexNumber);

                // The arm range holds 0xBB8 (3000) codes. The disarm, silent arm, silent disarm,
                // arm fail and bell event ranges that follow each hold 3000 codes too, and they
                // sit end to end up to 0x214C50.
                int armStart = int.Parse("210601", NumberStyles.HexNumber);
                int armEnd = int.Parse("2111B8", NumberStyles.HexNumber);

                int disarmStart = int.Parse("2111B9", NumberStyles.HexNumber);
                int disarmEnd = int.Parse("211D70", NumberStyles.HexNumber);

                int silentArmStart = int.Parse("211D71", NumberStyles.HexNumber);
                int silentArmEnd = int.Parse("212928", NumberStyles.HexNumber);

                int silentDisarmStart = int.Parse("212929", NumberStyles.HexNumber);
                int silentDisarmEnd = int.Parse("2134E0", NumberStyles.HexNumber);

                int armFailStart = int.Parse("2134E1", NumberStyles.HexNumber);
                int armFailEnd = int.Parse("214098", NumberStyles.HexNumber);

                // Ends at 0x214C50; the single code 0x214C51, handled below as Timeout, sits just
                // past it.
                int bellEventStart = int.Parse("214099", NumberStyles.HexNumber);
                int bellEventEnd = int.Parse("214C50", NumberStyles.HexNumber);

                // These two are single codes, not ranges: only these exact values match.
                int closingNotifyStart = int.Parse("215205", NumberStyles.HexNumber);
                int partialCLosingNotifyStart = int.Parse("215206", NumberStyles.HexNumber);

                // Another 3000-code range, ending just before the single codes 0x217A70 and
                // 0x217A71 that are handled below.
                int noAlarmLocationRestoreEvent = int.Parse("216EB8", NumberStyles.HexNumber);
                int noAlarmLocationRestoreEventEnd = int.Parse("217A6F", NumberStyles.HexNumber);

                // Only four codes, numbered 1 to 4.
                int expModDelinquent = int.Parse("215213", NumberStyles.HexNumber);
                int expModDelinquentEnd = int.Parse("215216", NumberStyles.HexNumber);

                // Eight codes, numbered 1 to 8.
                int partitionStatus = int.Parse("215301", NumberStyles.HexNumber);
                int partitionStatusEnd = int.Parse("215308", NumberStyles.HexNumber);

                // Holds 0x20 (32) codes, starting right after the single codes 0x215284 and
                // 0x21528B.
                int zoneEvents = int.Parse("21528C", NumberStyles.HexNumber);
                int zoneEventsEnd = int.Parse("2152AB", NumberStyles.HexNumber);

                // The user error, keypad sequence and inhibit ranges are journaled without a
                // number, so the position of the code within its range is not passed on.
                int userErrorStart = int.Parse("216230", NumberStyles.HexNumber);
                int userErrorEnd = int.Parse("21624F", NumberStyles.HexNumber);

                int keypadSequenceStart = int.Parse("216250", NumberStyles.HexNumber);
                int keypadSequenceEnd = int.Parse("21626F", NumberStyles.HexNumber);

                // Eight codes, from 0x216270 to 0x216277.
                int noAlarmLocationInhibitStart = int.Parse("216270", NumberStyles.HexNumber);
                int noAlarmLocationInhibitEnd = int.Parse("216277", NumberStyles.HexNumber);

                //Closing Notification
                if (eventCode == closingNotifyStart)
                {
                    // Uses the overload without a number, so the entry depends only on the kind
                    // and the LogOnlyEvents message object.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Closing, journalMsgObj);     
                }
                else if (eventCode == partialCLosingNotifyStart)
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.PartialClosing, journalMsgObj);
                }
                //Arming Notification
                else if (eventCode == int.Parse("215207", NumberStyles.HexNumber))
                {
                    // Codes 0x215207 to 0x21520C are matched one by one, each to its own journal
                    // kind, rather than as a range.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Arming, journalMsgObj);     
                }
                else if (eventCode == int.Parse("215208", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.PartialArming, journalMsgObj);     
                }
                else if (eventCode == int.Parse("215209", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ForceArming, journalMsgObj);     
                }
                else if (eventCode == int.Parse("21520A", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SilentArmingCompleted, journalMsgObj);     
                }
                else if (eventCode == int.Parse("21520B", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SilentArmingIncomplete, journalMsgObj);     
                }
                //Disarming notification 
                else if (eventCode == int.Parse("21520C", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Disarming, journalMsgObj);
                }
                else if (eventCode == int.Parse("214C51", NumberStyles.HexNumber))
                {
                    // 0x214C51 sits one past the end of the bell event range, so it is never
                    // counted as a bell event.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Timeout, journalMsgObj);     
                }
                else if (eventCode == int.Parse("215259", NumberStyles.HexNumber))
                {
                    // The single codes from 0x215259 to 0x21525F map to separate kinds. Only
                    // 0x21525E depends on the additional-logs flag; 0x21525F does not.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.PartitionArmingFailedToStart, journalMsgObj);     
                }
                else if (eventCode == int.Parse("21525A", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ExitClockStarted, journalMsgObj);     
                }
                else if (eventCode == int.Parse("21525B", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ClosingExtensionNotification, journalMsgObj);     
                }
                else if (eventCode == int.Parse("21525C", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ClosingReport, journalMsgObj);     
                }
                else if (eventCode == int.Parse("21525D", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ClosedBy, journalMsgObj);     
                }
                else if (eventCode == int.Parse("21525E", NumberStyles.HexNumber))
                {
                    // When the flag is off, the code is still matched here and dropped silently:
                    // it reaches neither the journal nor the unhandled-event trace log.
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // Same Arm kind as the numbered arm range below, but written through the
                        // overload without a number.
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Arm, journalMsgObj);     
                    }       
                }
                else if (eventCode == int.Parse("2152C0", NumberStyles.HexNumber))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // 0x2152C0 and 0x2152C1 lie just past the zone events range, which ends at
                        // 0x2152AB, so only these exact branches match them.
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Disarm, journalMsgObj);
                    }
                }
                else if (eventCode == int.Parse("2152C1", NumberStyles.HexNumber))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SilentArm, journalMsgObj);
                    }
                }
                else if (eventCode == int.Parse("217A70", NumberStyles.HexNumber))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // 0x217A70 follows the 3000-code no-alarm-location restore range. It
                        // journals the same kind as that range, but without a number and only when
                        // the flag is set.
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.NoAlarmLocationOrRestoreEvents, journalMsgObj);
                    }
                }
                else if (eventCode == int.Parse("217A71", NumberStyles.HexNumber))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // ArmFail also has a numbered range below; this single code uses the
                        // unnumbered form.
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ArmFail, journalMsgObj);
                    }
                }
                else if (eventCode == int.Parse("21525F", NumberStyles.HexNumber))
                {
                    // Journaled whether or not the additional-logs flag is set, unlike the gated
                    // codes just above.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ClosedIncomplete, journalMsgObj);     
                }
                //Bell Event related notification
                else if (eventCode == int.Parse("214C76", NumberStyles.HexNumber))
                {
                    // This code lies outside the bell event range, so it is handled here by exact
                    // match and carries no number.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.BellEventAbortFail, journalMsgObj);     
                }
                //Program Output Event related notification
                else if (eventCode == int.Parse("215270", NumberStyles.HexNumber))
                {
                    // Reruns the filter under GeneralFaults, which overwrites the message object
                    // from the LogOnlyEvents check, so codes 0x215270 to 0x215273 journal with the
                    // general-fault result.
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.GeneralFaults, out journalMsgObj);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ProgrammableOutputAction, journalMsgObj);     
                }
                else if (eventCode == int.Parse("215271", NumberStyles.HexNumber))
                {
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.GeneralFaults, out journalMsgObj);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ProgrammableOutputStarted, journalMsgObj);     
                }
                else if (eventCode == int.Parse("215272", NumberStyles.HexNumber))
                {
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.GeneralFaults, out journalMsgObj);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ProgrammableOutputEnded, journalMsgObj);     
                }
                else if (eventCode == int.Parse("215273", NumberStyles.HexNumber))
                {
                    _notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.GeneralFaults, out journalMsgObj);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ProgrammableOutputTimeout, journalMsgObj);                       
               
                }
                //Auto arm notification
                else if ((eventCode >= autoArmStart)&& (eventCode <= autoArmEnd))
                {
                    // For example, 0x210005 gives offset 4 and journals auto arm number 5.
                    int armNumber = (eventCode - autoArmStart);
                    armNumber += 1; //panel no starts from 0
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.AutoArm, armNumber, journalMsgObj);   
                }
                //Auto disarm notification
                else if ((eventCode >= autoDisarmStart)&& (eventCode <= autoDisarmEnd))
                {
                    // 0x210201 is the first code of this range and journals number 1, and 0x210400
                    // journals 512; the journal kind is passed as AutoDisrrm.
                    int disarmNumber = (eventCode - autoDisarmStart);
                    disarmNumber += 1; //panel no starts from 0
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.AutoDisrrm, disarmNumber, journalMsgObj); 
                }
                //Force Arm notification
                else if ((eventCode >= forcedArmStart)&& (eventCode <= forcedArmEnd))
                {
                    // Numbers run from 1 at 0x210401 to 512 at 0x210600; no additional-logs flag
                    // is checked.
                    int pointNumber = (eventCode - forcedArmStart);
                    pointNumber += 1; //panel no starts from 0
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ForceArm, pointNumber, journalMsgObj);
                }
                //Arm Notification
                else if ((eventCode >= armStart) && (eventCode <= armEnd))
                {
                    // Codes in this range are consumed even when the flag is off, so they never
                    // reach the unhandled trace log.
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // Numbers run from 1 at 0x210601 to 3000 at 0x2111B8.
                        int armNumber = (eventCode - armStart);
                        armNumber += 1; //panel no starts from 0
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Arm, armNumber, journalMsgObj);
                    }          
                }
                //Disarm Notification
                else if ((eventCode >= disarmStart) && (eventCode <= disarmEnd))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // 0x2111B9 journals disarm number 1, and 0x211D70 journals 3000.
                        int disarmNumber = (eventCode - disarmStart);
                        disarmNumber += 1; //panel no starts from 0
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.Disarm, disarmNumber, journalMsgObj);
                    }  
                }
                else if ((eventCode >= silentArmStart) && (eventCode <= silentArmEnd))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // 0x211D71 journals silent arm number 1.
                        int silentArmNumber = (eventCode - silentArmStart);
                        silentArmNumber += 1; //panel no starts from 0
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SilentArm, silentArmNumber, journalMsgObj);
                    }
                }
                else if ((eventCode >= silentDisarmStart) && (eventCode <= silentDisarmEnd))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // 0x212929 journals silent disarm number 1.
                        int silentDisarmNumber = (eventCode - silentDisarmStart);
                        silentDisarmNumber += 1; //panel no starts from 0
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SilentDisarm, silentDisarmNumber, journalMsgObj);
                    }
                }
                else if ((eventCode >= armFailStart) && (eventCode <= armFailEnd))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // 0x2134E1 journals arm fail number 1.
                        int armFailNumber = (eventCode - armFailStart);
                        armFailNumber += 1; //panel no starts from 0
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ArmFail, armFailNumber, journalMsgObj);
                    }
                }
                else  if ((eventCode >= bellEventStart) && (eventCode <= bellEventEnd))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // 0x214099 journals bell event number 1, and 0x214C50 journals 3000.
                        int bellEventNumber = (eventCode - bellEventStart);
                        bellEventNumber += 1; //panel no starts from 0
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.BellEvent, bellEventNumber, journalMsgObj);
                    }
                }
                else if ((eventCode >= noAlarmLocationRestoreEvent) && (eventCode <= noAlarmLocationRestoreEventEnd))
                {
                    if (Itv2ServerComponent.isAdditionalPanelEventLogsEnabled)
                    {
                        // Numbered the same way, from 1 at 0x216EB8 to 3000 at 0x217A6F.
                        int noAlarmLocationNumber = (eventCode - noAlarmLocationRestoreEvent);
                        noAlarmLocationNumber += 1; //panel no starts from 0
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.NoAlarmLocationOrRestoreEvents, noAlarmLocationNumber, journalMsgObj);
                    }
                }
                else if ((eventCode >= expModDelinquent) && (eventCode <= expModDelinquentEnd))
                {
                    // Not gated by the flag; 0x215213 journals number 1 and 0x215216 journals
                    // number 4.
                    int expModNumber = (eventCode - expModDelinquent);
                    expModNumber += 1; //panel no starts from 0
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ExpansionModuleDelinquency, expModNumber, journalMsgObj);
                }
                else if ((eventCode >= partitionStatus) && (eventCode <= partitionStatusEnd))
                {
                    // 0x215301 to 0x215308 give numbers 1 to 8.
                    int partitionStatusNumber = (eventCode - partitionStatus);
                    partitionStatusNumber += 1; //panel no starts from 0
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.PartitionStatus, partitionStatusNumber, journalMsgObj);   
                }
                else if ((eventCode >= zoneEvents) && (eventCode <= zoneEventsEnd))
                {
                    // 0x21528C gives number 1 and 0x2152AB gives 32.
                    int zonesEventsNumber = (eventCode - zoneEvents);
                    zonesEventsNumber += 1; //panel no starts from 0
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ZoneEvents, zonesEventsNumber, journalMsgObj);
                }
                else if (eventCode == int.Parse("215284", NumberStyles.HexNumber))
                {
                    // Single code just below the zone events range, journaled without a number.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.OutputEvents, journalMsgObj);
                }
                else if (eventCode == int.Parse("214C5A", NumberStyles.HexNumber))
                {
                    // The codes from 0x214C5A to 0x214C74 are matched individually; values between
                    // them, such as 0x214C52, match no branch and fall to the trace log.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.BypassingInput, journalMsgObj);
                }
                else if (eventCode == int.Parse("214C71", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.DetectingInput, journalMsgObj);
                }
                else if (eventCode == int.Parse("214C72", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SectorHold, journalMsgObj);
                }
                else if (eventCode == int.Parse("214C73", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SupervisionReported, journalMsgObj);
                }
                else if (eventCode == int.Parse("214C74", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.SupervisionReportFailure, journalMsgObj);
                }
                else if (eventCode == int.Parse("21528B", NumberStyles.HexNumber))
                {
                    // 0x21528B is the last single code before the zone events range begins at
                    // 0x21528C.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.BroadcastCompletedSuccessfully, journalMsgObj);
                }
                else if (eventCode == int.Parse("214C7A", NumberStyles.HexNumber))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ConfidenceShutDownAbort, journalMsgObj);
                }
                else if (eventCode == int.Parse("215212", NumberStyles.HexNumber))
                {
                    // 0x215212 is directly below the four-code 0x215213 range, so the two never
                    // compete.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ManualOperationInProgress, journalMsgObj);
                }
                else if ((eventCode >= int.Parse("215026", NumberStyles.HexNumber)) && (eventCode <= int.Parse("215045", NumberStyles.HexNumber)))
                {
                    // This 0x20-code range is journaled as one kind, and the position of the code
                    // within the range is dropped.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ZoneFaultRestore, journalMsgObj);
                }
                else if ((eventCode >= int.Parse("215134", NumberStyles.HexNumber)) && (eventCode <= int.Parse("21513B", NumberStyles.HexNumber)))
                {
                    // Eight codes, journaled as one kind with no number.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.BellFaultRestore, journalMsgObj);
                }
                else if ((eventCode >= int.Parse("215144", NumberStyles.HexNumber)) && (eventCode <= int.Parse("215163", NumberStyles.HexNumber)))
                {
                    // 32 codes, journaled as one kind with no number.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.ExpModFaultRestore, journalMsgObj);
                }
                else if ((eventCode >= int.Parse("216001", NumberStyles.HexNumber)) && (eventCode <= int.Parse("216200", NumberStyles.HexNumber)))
                {
                    // A 512-code range journaled without any number.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.DoorEvent, journalMsgObj);
                }
                else if ((eventCode >= userErrorStart) && (eventCode <= userErrorEnd))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.UserError, journalMsgObj);
                }
                else if ((eventCode >= keypadSequenceStart) && (eventCode <= keypadSequenceEnd))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.KeypadSequence, journalMsgObj);
                }
                else if ((eventCode >= noAlarmLocationInhibitStart) && (eventCode <= noAlarmLocationInhibitEnd))
                {
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.NoAlarmLocationInhibit, journalMsgObj);
                }
                else if ((eventCode >= int.Parse("216300", NumberStyles.HexNumber)) && (eventCode <= int.Parse("216EB7", NumberStyles.HexNumber)))
                {
                    // This 3000-code range ends at 0x216EB7, directly before the numbered
                    // no-alarm-location restore range, and is journaled without a number.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventNotificationActivity(panelInfo, LogOnlyEventJournalEnum.NoAlarmLocationEvent, journalMsgObj);
                }
                else
                {
                    // The code is formatted in decimal, not hex, so convert it before comparing it
                    // with the hex constants above; gaps between the handled codes and ranges end
                    // up here.
                    ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Not handled LogOnlyEvent: {0} received from panel", eventCode));
                }
            }
            catch (Exception ex)
            {
                // Catches everything, including the key and cast failures above, so one bad
                // notification does not reach the caller. The exception is logged with panel.Name
                // and not rethrown.
                Utility.LogException(ex, "LogOnlyEventHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
