using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1002 records a partition state change on its panel, for example "Partition 'P1' is
    /// Disarmed on Panel 'Lobby'".
    /// </summary>
    public class JournalITV2MessageFormatString1002 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1002()
        {
        }

        /// <summary>
        /// The DSO order is the partition first and then the panel. The value order is partition
        /// name, state, then panel name.
        /// </summary>
        public JournalITV2MessageFormatString1002(CoreDSO objectThatChanged, CoreDSO parentObject, object objectName, object stateEnum, object objectName2)
        {
            string name = string.Empty;
            if (objectThatChanged.ContainsKey("Name"))
            {
                name = (string)objectThatChanged["Name"];
            }
            else if (objectThatChanged.ContainsKey("GUID"))
            {
                string guid = objectThatChanged["GUID"].ToString();
            }
            // If the two DSO entries are swapped, the partition and panel names trade places in
            // the message.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged, parentObject },
                        new List<object> { objectName, stateEnum, objectName2 });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1002; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1002"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // There are three placeholders, so MessageItemTags must return exactly three tags in
            // the same order.
            get { return "Partition '{0}' is {1} on Panel '{2}'"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The secondary object name holds the parent panel, and it fills {2}.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.Enumeration),
                    new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName)
                }.ToArray();
            }
        }
    }
}
