using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1012 records a rejected access code assignment for a user on a panel.
    /// </summary>
    public class JournalITV2MessageFormatString1012 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1012()
        {
        }

        /// <summary>
        /// The values are passed as message, then objectName.
        /// </summary>
        public JournalITV2MessageFormatString1012(CoreDSO objectThatChanged, object message, object objectName)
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
            // Values are paired with tags by position.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged },
                        new List<object> { objectName, message });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1012; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            // The key must equal the class name.
            get { return "JournalITV2MessageFormatString1012"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // {0} is the panel and {1} is the user.
            get { return "Invalid access code assignment restricted on Panel '{0}' for user '{1}'"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The tag order is the panel name first, then the user as untranslated text.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_Message, LogFormatTranslationOptions.None)
                }.ToArray();
            }
        }
    }
}
