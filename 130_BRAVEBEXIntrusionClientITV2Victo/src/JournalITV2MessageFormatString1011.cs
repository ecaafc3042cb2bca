using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1011 records a panel command that received no response.
    /// </summary>
    public class JournalITV2MessageFormatString1011 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1011()
        {
        }

        /// <summary>
        /// message carries the command text, which fills {0} unchanged.
        /// </summary>
        public JournalITV2MessageFormatString1011(CoreDSO objectThatChanged, object message, object objectName)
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
            // The value order is command, then panel name.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged },
                        new List<object> { message, objectName });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1011; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1011"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // The command name is quoted as given and is not translated.
            get { return "System did not receive response for command '{0}' on Panel '{1}'"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The command uses None, so it stays in the language it was sent in.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Message, LogFormatTranslationOptions.None),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName)
                }.ToArray();
            }
        }
    }
}
