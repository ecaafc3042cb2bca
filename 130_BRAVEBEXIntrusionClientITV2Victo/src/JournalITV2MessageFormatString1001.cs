using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1001 records a whole-panel state change, for example "Panel 'Lobby' is Armed".
    /// </summary>
    public class JournalITV2MessageFormatString1001 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1001()
        {
        }

        /// <summary>
        /// The values list is positional and lines up with MessageItemTags: objectName goes into
        /// {0}, and stateEnum is translated as an enumeration into {1}.
        /// </summary>
        public JournalITV2MessageFormatString1001(CoreDSO objectThatChanged, object objectName, object stateEnum)
        {
            string name = string.Empty;
            // A null objectThatChanged fails here, before any message is built.
            if (objectThatChanged.ContainsKey("Name"))
            {
                name = (string)objectThatChanged["Name"];
            }
            else if (objectThatChanged.ContainsKey("GUID"))
            {
                string guid = objectThatChanged["GUID"].ToString();
            }
            // The single DSO is the panel that the primary object name refers to.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged },
                        new List<object> { objectName, stateEnum });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must not be reused by any other format in this log type.
            get { return 1001; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            // The key must equal the class name to keep the translation lookup consistent.
            // Renaming the class without changing the key leaves the message untranslated.
            get { return "JournalITV2MessageFormatString1001"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            get { return "Panel '{0}' is {1}"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The tag order must match the placeholder order: tag 0 fills {0} and tag 1 fills
                // {1}.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.Enumeration)
                }.ToArray();
            }
        }
    }
}
