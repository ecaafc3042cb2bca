using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1010 records free message text for a panel.
    /// </summary>
    public class JournalITV2MessageFormatString1010 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1010()
        {
        }

        /// <summary>
        /// message is passed as parameterised text and fills {0}.
        /// </summary>
        public JournalITV2MessageFormatString1010(CoreDSO objectThatChanged, object message, object objectName)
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
            // The value order is message, then panel name.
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
            get { return 1010; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1010"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // This text is the same as format 1008. The difference is the tag options.
            get { return "{0} on Panel '{1}'"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // ParameterisedText handles the message differently from the plain None text used
                // in 1011.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Message, LogFormatTranslationOptions.ParameterisedText),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName)
                }.ToArray();
            }
        }
    }
}
