using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1009 records a numbered state event on a panel, for example "Zone Alarm 5 on Panel
    /// 'Lobby'".
    /// </summary>
    public class JournalITV2MessageFormatString1009 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1009()
        {
        }

        /// <summary>
        /// number fills {1} without translation, and the panel name fills {2}.
        /// </summary>
        public JournalITV2MessageFormatString1009(CoreDSO objectThatChanged, object stateEnum, object number, object objectName)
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
            // There are three values in tag order: state, number, then panel name.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged },
                        new List<object> { stateEnum, number, objectName });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1009; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1009"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // The state and the number are separated only by a space in this text.
            get { return "{0} {1} on Panel '{2}'"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The number tag uses None, so the value is written as supplied.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.Enumeration),
                    new FormatTagData(TAG_Number, LogFormatTranslationOptions.None),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                }.ToArray();
            }
        }
    }
}
