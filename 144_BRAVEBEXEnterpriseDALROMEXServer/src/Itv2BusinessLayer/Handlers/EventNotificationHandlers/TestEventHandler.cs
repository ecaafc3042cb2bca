/*
 * Journals four specific test-event codes for a panel. It looks up the stored panel and, when the
 * values include a partition number, that partition. It then compares the integer EventCode
 * against four exact hex codes, and each match runs the alarm filter and writes a test-event
 * journal entry. Only the automatic-test code also journals partition activity. Other codes do
 * nothing, and exceptions are logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers
{
    internal class TestEventHandler
    {
        /// <summary>
        /// values must contain a boxed int "EventCode". "Partition" is optional and, when present,
        /// must also be a boxed int, or the cast throws and the catch logs it.
        /// </summary>
        public void HandleNotification(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            { 
                // Left unassigned here because each matching branch fills it from its own filter
                // call.
                PersistMessage intruMessageObject;
                NotificationUtility notificationUtility = new NotificationUtility();
                var ncpPanel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectId);
                Itv2Partition ncpPartition = null;
                if (values.ContainsKey("Partition"))
                {
                    // The partition lookup runs before the event code is checked, so it happens
                    // even for codes that match no branch. ncpPartition stays null when the key is
                    // absent.
                    ncpPartition = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Partition.FindPartitionByPartitionNumberAndPanelId((int)values["Partition"], panel.ObjectId);
                }
                var eventCode = (int)values["EventCode"];

                // Each branch compares for exact equality. For example, only 0x235214 reaches this
                // branch.
                if (eventCode == int.Parse("235214", NumberStyles.HexNumber))
                {
                    // Each branch checks the filter under SiaProtocol rather than a test-specific
                    // alarm type. The resulting message goes only to the journal calls in the same
                    // branch.
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SiaProtocol, out intruMessageObject);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTestEventNotificationActivity(ncpPanel, TestEventJournalEnum.UnknownUserTestRequestListenIn, intruMessageObject);
                }
                else if (eventCode == int.Parse("235215", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SiaProtocol, out intruMessageObject);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTestEventNotificationActivity(ncpPanel, TestEventJournalEnum.UnknownUserTestRequestDoNotListenIn, intruMessageObject);
                }
                else if (eventCode == int.Parse("235216", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SiaProtocol, out intruMessageObject);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTestEventNotificationActivity(ncpPanel, TestEventJournalEnum.UnknownUserExitTest, intruMessageObject);
                }
                else if (eventCode == int.Parse("235217", NumberStyles.HexNumber))
                {
                    notificationUtility.CheckAlarmFilter(panel.ObjectId, SupportedAlarms.SiaProtocol, out intruMessageObject);
                    Itv2ServerComponent.Itv2JournalHelperObject.JournalTestEventNotificationActivity(ncpPanel, TestEventJournalEnum.AutomaticTestEventEnabled, intruMessageObject);
                    // The partition journal is written only after the test-event entry, and only
                    // when a partition was named in values, was found and is enabled. In every
                    // other case only the test-event entry is written.
                    if (ncpPartition != null && ncpPartition.Enabled == true)
                    {
                        //Raise a journal 
                        Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPartitionSystemActivity(ncpPartition, ncpPanel, intruMessageObject);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with the panel's Name and swallowed, so the caller never sees the
                // exception.
                Utility.LogException(ex, "TestEventHandler.HandleNotification().", panel.Name);
            }
        }
    }
}
