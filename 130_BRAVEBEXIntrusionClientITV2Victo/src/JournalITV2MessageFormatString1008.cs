using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1008 records a panel event where the translated state makes up the whole message
    /// text.
    /// </summary>
    public class JournalITV2MessageFormatString1008 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1008()
        {
        }

        /// <summary>
        /// The state comes before the name here, unlike 1001, because the text starts with {0}.
        /// </summary>
        public JournalITV2MessageFormatString1008(CoreDSO objectThatChanged, object stateEnum, object objectName)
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
            // The value order is state, then panel name, matching the tag order.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged },
                        new List<object> { stateEnum, objectName });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1008; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1008"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // The text is the same as format 1010, but {0} here is an enumeration instead of free
            // text.
            get { return "{0} on Panel '{1}'"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The enumeration tag is first so that it fills {0}.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.Enumeration),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName)
                }.ToArray();
            }
        }
    }
}
