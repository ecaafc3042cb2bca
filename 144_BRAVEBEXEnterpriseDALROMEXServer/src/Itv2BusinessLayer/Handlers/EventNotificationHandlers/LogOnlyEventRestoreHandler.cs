/*
 * Turns one event-restore notification from an intrusion panel into a journal entry.
 * HandleNotification reads the "EventCode" entry from the values dictionary and asks the alarm
 * filter for a persist message. It then looks up the stored panel record and walks a long
 * if/else-if chain that compares the code against hexadecimal constants. A single code maps
 * straight to a LogOnlyEventRestoreJournalEnum member. A range of codes is turned into a one-based
 * index, the offset from the range start plus one, which is passed to the journal as an extra
 * argument. A code that matches no branch produces no entry, and any exception thrown in the body
 * is logged instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    /// <summary>
    /// The class has no fields, so each call works only from its arguments and the shared server
    /// objects it reaches, and nothing carries over between notifications.
    /// </summary>
    class LogOnlyEventRestoreHandler
    {
        /// <summary>
        /// Expects values to hold a boxed Int32 under "EventCode", and also under "Partition" for
        /// three of the user test codes. C# unboxing needs the exact type, so a value boxed as byte
        /// or long throws InvalidCastException, and a missing key throws KeyNotFoundException.
        /// Either way control goes to the catch block and nothing is journalled for that
        /// notification.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            // The filter check and the panel lookup sit inside the same try as the dispatch chain.
            // A failure at any step ends processing of this one notification and goes to the log,
            // not to the caller.
            try
            {
                // A new NotificationUtility is created on every call and is used here only for the
                // alarm filter check.
                NotificationUtility objNotificationutility = new NotificationUtility();

                PersistMessage tempPersistMessage;

                // Runs before the event code is looked at, so the filter is consulted for every
                // notification, including codes that later match no branch. The message returned
                // through the out parameter is passed unchanged as the last argument to whichever
                // journal call is reached.
                objNotificationutility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.LogOnlyEventRestore, out tempPersistMessage);

                // Looks up the persisted panel record using the same object id given to the
                // filter. Every journal call below receives this record, not the incoming
                // Itv2LocalPanel.
                Itv2IntrusionPanel tempPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                // The explicit cast is an unbox, so the dictionary entry must be a boxed Int32 and
                // not another numeric type.
                var eventCode = (Int32)values["EventCode"];
                //22:52:08 System Auto Test Initiated Acknowledgment
                if (eventCode == int.Parse("225208", NumberStyles.HexNumber))
                {
                    // Codes in this chain are written as text and parsed with
                    // NumberStyles.HexNumber on every comparison. This first one is written
                    // without colons. Later ones strip the colons with Replace, because hex
                    // parsing rejects ':' and would throw FormatException. Both forms give the
                    // same value, for example "22:52:05" becomes "225205" and is read as 0x225205.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Auto_Test_Initiated_Acknowledgment, tempPersistMessage);
                }
                //22:52:05 System Test Remote Test
                else if (eventCode == int.Parse("22:52:05".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Branches are tested from top to bottom and the first match wins. The
                    // existing codes and ranges do not overlap, so today order does not change the
                    // result. A new range that overlapped an earlier branch would lose those codes
                    // to that earlier branch.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_Remote_Test, tempPersistMessage);
                }
                //22:52:07 System Test Automatic Request for Test
                else if (eventCode == int.Parse("22:52:07".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225207 only; like the other single-code branches it uses the
                    // journal overload that takes no index.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_Automatic_Request_for_Test, tempPersistMessage);
                }
                //22:52:17 System Test Test in Progress
                else if (eventCode == int.Parse("22:52:17".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x225217 is next to the test fault range 0x225213 to 0x225216 but outside
                    // it, so an equality test is enough here.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_Test_in_Progress, tempPersistMessage);
                }
                //22:52:09 System Test Complete
                else if (eventCode == int.Parse("22:52:09".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225209 exactly. The next branch, 0x225206, is tested after this
                    // one, which has no effect on the result because the two codes differ.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_Complete, tempPersistMessage);
                }
                //22:52:06 System Test Automatic Test
                else if (eventCode == int.Parse("22:52:06".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225206 only.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_Automatic_Test, tempPersistMessage);
                }
                //22:52:0A System Test Acknowledged
                else if (eventCode == int.Parse("22:52:0A".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x22520A is matched here and 0x22520C in the next branch. 0x22520B has no
                    // branch, so it falls through the whole chain and is not journalled.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_Acknowledged, tempPersistMessage);
                }
                //22:52:0C System No Communication
                else if (eventCode == int.Parse("22:52:0C".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x22520C only.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_No_Communication, tempPersistMessage);
                }
                //System Test Fault
                //22:52:13 to 22:52:16 System Test Fault
                else if (eventCode >= int.Parse("22:52:13".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:52:16".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Subtracts the start of the test fault range. For example, eventCode 0x225215
                    // minus 0x225213 gives 2.
                    Int32 testFaultNumber = eventCode - int.Parse("22:52:13".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the number one-based: 2 becomes 3. Across the range 0x225213 to
                    // 0x225216 the fault number runs from 1 to 4.
                    testFaultNumber++;
                    // Uses the journal overload that takes the computed number between the enum
                    // value and the persist message.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_Fault, testFaultNumber, tempPersistMessage);


                }
                //22:52:0D System Test System Not Tested 
                else if (eventCode == int.Parse("22:52:0D".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x22520D; no partition check applies here.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Test_System_Not_Tested, tempPersistMessage);
                }
                //22:52:0E User Partial Test Initiated Acknowledgment
                else if (eventCode == int.Parse("22:52:0E".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Journals only when the partition is 0, and other partitions are dropped
                    // without any log. "Partition" is read only in this branch and the next two,
                    // so notifications with other codes do not need that key.
                    if ((Int32)values["Partition"] == 0)
                    {
                        // Reached only for code 0x22520E with partition 0.
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.User_Partial_Test_Initiated_Acknowledgment, tempPersistMessage);
                    }
                }
                //22:52:0F User Test Initiated Acknowledgment
                else if (eventCode == int.Parse("22:52:0F".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Journalled only for partition 0. This branch passes the filter result,
                    // like its sibling branches.
                    if ((Int32)values["Partition"] == 0)
                    {
                        // Uses the same index-free overload as the single-code branches; a
                        // non-zero partition skips the call and the method returns normally.
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.User_Test_Initiated_Acknowledgment, tempPersistMessage);
                    }
                }
                //22:52:10 User Auto Test Initiated Acknowledgment
                else if (eventCode == int.Parse("22:52:10".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Applies the same partition-0 rule as 0x22520E and 0x22520F. A missing or
                    // wrongly typed "Partition" value fails only when this code actually arrives.
                    if ((Int32)values["Partition"] == 0)
                    {
                        // Reached only for code 0x225210 with partition 0.
                        Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.User_Auto_Test_Initiated_Acknowledgment, tempPersistMessage);
                    }
                }
                //22:52:11 User Remote Test Requested
                else if (eventCode == int.Parse("22:52:11".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Unlike the three user test codes before it, 0x225211 is journalled whatever
                    // the partition is and never reads the "Partition" entry.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.User_Remote_Test_Requested, tempPersistMessage);
                }
                //22:52:60 Delay in Arming Cancel Time
                else if (eventCode == int.Parse("22:52:60".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225260 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Delay_in_Arming_Cancel_Time, tempPersistMessage);
                }
                //22:52:7E Arming Task Condition Mismatch
                else if (eventCode == int.Parse("22:52:7E".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x22527E exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Arming_Task_Condition_Mismatch, tempPersistMessage);
                }
                //Task Execution Failure:22:00:01 to 22:02:00
                else if (eventCode >= int.Parse("22:00:01".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:02:00".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {

                    // The failure range runs from 0x220001 to 0x220200, so this subtraction gives
                    // 0 to 0x1FF.
                    Int32 tempTaskID = eventCode - int.Parse("22:00:01".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the ID one-based: 0x220001 gives 1 and 0x220200 gives 0x1FF + 1 = 512.
                    tempTaskID++;
                    // Passes the computed task ID through the index-taking overload.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Task_Execution_Failure, tempTaskID, tempPersistMessage);
                }
                //Task Execution Complete:22:02:01 to 22:04:00
                else if (eventCode >= int.Parse("22:02:01".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:04:00".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // The completion range starts right after the failure range ends. 0x220201
                    // gives 0 here before the increment.
                    Int32 tempTaskIDCompl = eventCode - int.Parse("22:02:01".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // 0x220400 gives 0x1FF + 1 = 512, so failure and completion events share the
                    // same task ID numbering from 1 to 512.
                    tempTaskIDCompl++;
                    // Only the enum value tells the two task ranges apart in the journal; the ID
                    // numbering is the same for both.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Task_Execution_Complete, tempTaskIDCompl, tempPersistMessage);
                }
                //22:52:6E Delay Arming Force Arm Time
                else if (eventCode == int.Parse("22:52:6E".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x22526E exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Delay_Arming_Force_Arm_Time, tempPersistMessage);
                }
                //22:52:70 Feature Event Task Failure: Output On
                else if (eventCode == int.Parse("22:52:70".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // The feature event task failures 0x225270 to 0x225277 are single equality
                    // branches, each with its own enum member and no index.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Output_On, tempPersistMessage);
                }
                //22:52:71 Feature Event Task Failure: Output Off
                else if (eventCode == int.Parse("22:52:71".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225271 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Output_Off, tempPersistMessage);
                }
                //22:52:72 Feature Event Task Failure: Protected Output Mode ON at Start Time
                else if (eventCode == int.Parse("22:52:72".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225272 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Protected_Output_Mode_ON_at_Start_Time, tempPersistMessage);
                }
                //22:52:73 Feature Event Task Failure: Protected Output Mode OFF at Start Time
                else if (eventCode == int.Parse("22:52:73".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225273 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Protected_Output_Mode_OFF_at_Start_Time, tempPersistMessage);
                }
                //22:52:74 Feature Event Task Failure: Protected Output Mode ON when panel is Arming on Program No Time
                else if (eventCode == int.Parse("22:52:74".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225274 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Protected_Output_Mode_ON_when_panel_is_Arming_on_Program_No_Time, tempPersistMessage);
                }
                //22:52:75  Feature Event Task Failure: Protected Output Mode OFF when panel is Arming on Program No Time
                else if (eventCode == int.Parse("22:52:75".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225275 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Protected_Output_Mode_OFF_when_panel_is_Arming_on_Program_No_Time, tempPersistMessage);
                }
                //22:52:76 Feature Event Task Failure: Disarming Partition
                else if (eventCode == int.Parse("22:52:76".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225276 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Disarming_Partition, tempPersistMessage);
                }
                //22:52:77 Feature Event Task Failure: Disarming Station
                else if (eventCode == int.Parse("22:52:77".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225277 exactly, the last code in the feature event task failure
                    // group.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Feature_Event_Task_Failure_Disarming_Station, tempPersistMessage);
                }
                //22:52:C2 Devolve Disarm at on schedule
                else if (eventCode == int.Parse("22:52:C2".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x2252C2 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Devolve_Disarm_at_on_schedule, tempPersistMessage);
                }
                //22:52:C3 Devolve Arm At Task
                else if (eventCode == int.Parse("22:52:C3".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x2252C3 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Devolve_Arm_At_Task, tempPersistMessage);
                }
                //22:52:C4 Devolve Arming At Task Fail
                else if (eventCode == int.Parse("22:52:C4".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x2252C4 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Devolve_Arming_At_Task_Fail, tempPersistMessage);
                }
                //22:52:84  Core ICC Devolve Timeout
                else if (eventCode == int.Parse("22:52:84".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x225284 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Core_ICC_Devolve_Timeout, tempPersistMessage);
                }
                //22:4C:5A Transient Duress Alert
                else if (eventCode == int.Parse("224C5A", NumberStyles.HexNumber))
                {
                    // The 0x224Cxx codes from here on are written without colons, so they are
                    // parsed directly with no Replace step.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Transient_Duress_Alert, tempPersistMessage);
                }
                //22:4C:71 PSTN Link Down
                else if (eventCode == int.Parse("224C71", NumberStyles.HexNumber))
                {
                    // Matches 0x224C71 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.PSTN_Link_Down, tempPersistMessage);
                }
                //22:4C:72 PSTN Test Failed
                else if (eventCode == int.Parse("224C72", NumberStyles.HexNumber))
                {
                    // Matches 0x224C72 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.PSTN_Test_Failed, tempPersistMessage);
                }
                //22:4C:73 PSTN Ringing Detection Failed
                else if (eventCode == int.Parse("224C73", NumberStyles.HexNumber))
                {
                    // Matches 0x224C73 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.PSTN_Ringing_Detection_Failed, tempPersistMessage);
                }
                //22:4C:74 PSTN Line Polarity 
                else if (eventCode == int.Parse("224C74", NumberStyles.HexNumber))
                {
                    // Matches 0x224C74 exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.PSTN_Line_Polarity, tempPersistMessage);
                }
                //22:52:8B Digital (GSM) Test Failed 
                else if (eventCode == int.Parse("22:52:8B".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Matches 0x22528B and journals it as Digital_Test_Failed.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Digital_Test_Failed, tempPersistMessage);
                }
                //22:4C:7A GSM Low field strength
                else if (eventCode == int.Parse("224C7A", NumberStyles.HexNumber))
                {
                    // Matches 0x224C7A exactly.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.GSM_Low_field_strength, tempPersistMessage);
                }
                //22:52:12 System Powered Up From Battery 
                else if (eventCode == int.Parse("22:52:12".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // 0x225212 lies just below the test fault range start 0x225213. It is caught
                    // by this equality test and does not fall into that range.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.System_Powered_Up_From_Battery, tempPersistMessage);
                }
                //22:50:26 to 22:50:45  Unvoted Panel 1 Zone
                else if (eventCode >= int.Parse("22:50:26".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:50:45".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Gives the offset into 0x225026 to 0x225045. For example, 0x225030 minus
                    // 0x225026 gives 0xA.
                    Int32 tempOptionID = eventCode - int.Parse("22:50:26".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the value one-based: 0x225026 gives 1 and 0x225045 gives 0x1F + 1 =
                    // 32.
                    tempOptionID++;
                    // Passes the option number with the Unvoted_Panel_1_Zone enum value.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Unvoted_Panel_1_Zone, tempOptionID, tempPersistMessage);
                }
                //22:51:34 to 22:51:3B Unvoted Other Status Information
                else if (eventCode >= int.Parse("22:51:34".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:51:3B".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Gives the offset into 0x225134 to 0x22513B, which is 0 to 7.
                    Int32 tempOptionID = eventCode - int.Parse("22:51:34".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the value one-based, so the number passed runs from 1 to 8.
                    tempOptionID++;
                    // Passes the option number with the Unvoted_Other_Status_Information enum
                    // value.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Unvoted_Other_Status_Information, tempOptionID, tempPersistMessage);
                }
                //22:51:44 to 22:51:63 Voted Panel 1 Zone
                else if (eventCode >= int.Parse("22:51:44".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:51:63".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Gives the offset into 0x225144 to 0x225163, which is 0 to 0x1F.
                    Int32 tempOptionID = eventCode - int.Parse("22:51:44".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the value one-based, 1 to 32, the same spread as the unvoted panel 1
                    // zone range.
                    tempOptionID++;
                    // Passes the option number with the Voted_Panel_1_Zone enum value.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Voted_Panel_1_Zone, tempOptionID, tempPersistMessage);
                }
                //22:60:01 to 22:62:00 Unvoted Panel 2 Zone
                else if (eventCode >= int.Parse("22:60:01".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:62:00".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Gives the offset into 0x226001 to 0x226200, which is 0 to 0x1FF.
                    Int32 tempPanel2OptionID = eventCode - int.Parse("22:60:01".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the value one-based: 0x226001 gives 1 and 0x226200 gives 512.
                    tempPanel2OptionID++;
                    // Passes the option number with the Unvoted_Panel_2_Zone enum value.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Unvoted_Panel_2_Zone, tempPanel2OptionID, tempPersistMessage);
                }
                //22:62:30 to 22:62:4F  Unvoted Fire  Panel 1 Zone 0 to 31
                else if (eventCode >= int.Parse("22:62:30".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:62:4F".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Gives the offset into 0x226230 to 0x22624F, which is 0 to 0x1F.
                    Int32 tempZoneNumber = eventCode - int.Parse("22:62:30".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // After the increment, the zone number passed runs from 1 to 32. For example,
                    // 0x226231 gives 2.
                    tempZoneNumber++;
                    // Passes the zone number with the Unvoted_Fire enum value.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Unvoted_Fire, tempZoneNumber, tempPersistMessage);
                }
                //22:62:50 to 22:62:6F  Unvoted Fire  Panel 2 Zone 0 to 31
                else if (eventCode >= int.Parse("22:62:50".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:62:6F".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Gives the offset into 0x226250 to 0x22626F, which directly follows the panel
                    // 1 fire range.
                    Int32 tempPanel2ZoneNumber = eventCode - int.Parse("22:62:50".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the value one-based, 1 to 32, the same numbering as the panel 1 fire
                    // range.
                    tempPanel2ZoneNumber++;
                    // Only the enum value Unvoted_Fire_Panel_2 separates these zones from the
                    // panel 1 fire zones in the journal.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Unvoted_Fire_Panel_2, tempPanel2ZoneNumber, tempPersistMessage);
                }
                //22:62:70 to 22:62:77  Unvoted Fire other 1 Panel 1
                else if (eventCode >= int.Parse("22:62:70".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:62:77".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // Gives the offset into 0x226270 to 0x226277, which is 0 to 7.
                    Int32 tempPanel1Zone = eventCode - int.Parse("22:62:70".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the value one-based, so the number passed runs from 1 to 8.
                    tempPanel1Zone++;
                    // Passes the number with the Unvoted_Fire_other_1 enum value.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Unvoted_Fire_other_1, tempPanel1Zone, tempPersistMessage);
                }
                //22:63:00 to 22:6E:B7  Voted Fire
                else if (eventCode >= int.Parse("22:63:00".Replace(":", ""), System.Globalization.NumberStyles.HexNumber) && eventCode <= int.Parse("22:6E:B7".Replace(":", ""), System.Globalization.NumberStyles.HexNumber))
                {
                    // This is the widest range, 0x226300 to 0x226EB7. The subtraction gives up to
                    // 0xBB7, which is 2999.
                    Int32 tempVotedFireZoneNumber = eventCode - int.Parse("22:63:00".Replace(":", ""), System.Globalization.NumberStyles.HexNumber);
                    // Makes the value one-based, so the zone number passed runs from 1 to 3000.
                    // For example, 0x226EB7 gives 3000.
                    tempVotedFireZoneNumber++;
                    // This is the last branch. A code above 0x226EB7, or in any gap between the
                    // ranges above, leaves the method without journalling.
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalLogOnlyEventRestoreNotificationActivity(tempPanel, LogOnlyEventRestoreJournalEnum.Voted_Fire, tempVotedFireZoneNumber, tempPersistMessage);
                }
            }
            catch (Exception ex)
            {
                // Logs the exception with the method name and panel.Name, then returns normally
                // without rethrowing. The caller cannot tell a failed notification from one that
                // was journalled or simply ignored.
                ServerComponentHelpers.Utility.LogException(ex, "LogOnlyEventRestoreHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
