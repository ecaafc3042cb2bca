using System;
using System.Linq;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.AlarmFWObjects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers.EventNotificationHandlers {
    /// <summary>
    /// Stateless helper: each call queries the data service afresh and caches nothing.
    /// </summary>
    public class NotificationUtility {
        /// <summary>
        /// This method will check for the alarm filter based on  panel id and group
        /// </summary>
        /// <param name="panelId">ID of the Panel (Sensor ID)</param>
        /// <param name="alarmGroup">Alarm Group (e.g. Line Fail, Tamper etc)</param>
        /// <param name="journalOption">PersistMessage result as output</param>
        public void CheckAlarmFilter(int panelId, SupportedAlarms alarmGroup, out PersistMessage journalOption) {
            // Defaults to saving to both journal and database, and that result stands when no
            // mapping exists, the filter is missing or disabled, or no alarm type matches.
            journalOption = PersistMessage.ALARM_FILTER_IS_SAVE_JOURNAL_AND_SAVE_DB;

            // Check Alarm Filter based on the panel
            string predicataformat = "DeviceID = ?";
            object[] values = new object[] { panelId };
            DataServiceCollection coll = ClientServerConnection.Instance.FindCollection(typeof(AlarmFilterMapping), predicataformat, values) as DataServiceCollection;

            // Only the first mapping for the panel is used; any further filters mapped to the same
            // device are ignored.
            if (coll != null && coll.Count > 0) {
                // Check alarm filter
                AlarmFilterMapping afm = (AlarmFilterMapping)coll.First();

                predicataformat = "ObjectID = ?";
                values = new object[] { afm.AlarmFilterID };
                AlarmFilter alarmfilter = ClientServerConnection.Instance.FindObject(typeof(AlarmFilter), predicataformat, values) as AlarmFilter;

                // get first alarm filter linked with the panel
                if (alarmfilter != null && alarmfilter.Enabled) {
                    // if alarm filter is enabled, check if filter contains
                    // any alarm type complies with this panel 

                    // get all alarm type associated with the alarm filter
                    predicataformat = "AlarmFilterID = ?";
                    values = new object[] { afm.AlarmFilterID };
                    // When no alarm types are linked to the filter, the loop never runs and the
                    // default to save to both is kept.
                    DataServiceCollection collAt = ClientServerConnection.Instance.FindCollection(typeof(AlarmType), predicataformat, values) as DataServiceCollection;
                    if (collAt != null) {
                        // Entries that are not AlarmType objects are skipped silently.
                        foreach (var item in collAt) {
                            AlarmType alarmType = item as AlarmType;
                            // Check if alarm type matches the alarm group
                            if (alarmType != null) {
                                // Spaces are stripped from the description before it is compared,
                                // case-sensitively, with the enum name, so a type described as
                                // "Line Fail" matches the value LineFail.
                                if (alarmType.AlarmDescription.Replace(" ", "") == alarmGroup.ToString()) {
                                    // The loop does not stop at a match. Every matching type
                                    // writes an option computed from the same two filter flags, so
                                    // repeated matches leave the result unchanged.
                                    if (alarmfilter.SendToJournal && alarmfilter.SendToDB)
                                        journalOption = PersistMessage.ALARM_FILTER_IS_SAVE_JOURNAL_AND_SAVE_DB;
                                    else if (alarmfilter.SendToJournal && !alarmfilter.SendToDB)
                                        journalOption = PersistMessage.ALARM_FILTER_IS_SAVE_JOURNAL_ONLY;
                                    else if (alarmfilter.SendToDB && !alarmfilter.SendToJournal)
                                        journalOption = PersistMessage.ALARM_FILTER_IS_SAVE_DB_ONLY;
                                    else if (!alarmfilter.SendToJournal && !alarmfilter.SendToDB)
                                        journalOption = PersistMessage.ALARM_FILTER_IS_NONE;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
