using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1003 is the same as 1002 but also names the user who caused the change.
    /// </summary>
    public class JournalITV2MessageFormatString1003 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1003()
        {
        }

        /// <summary>
        /// userName is a fourth positional value and fills {3}.
        /// </summary>
        public JournalITV2MessageFormatString1003(CoreDSO objectThatChanged, CoreDSO parentObject, object objectName, object stateEnum, object objectName2, object userName)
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
            // The user name is not tied to a DSO. Only the partition and the panel are passed as
            // objects.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged, parentObject },
                        new List<object> { objectName, stateEnum, objectName2, userName });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1003; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1003"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // The fourth placeholder needs the fourth tag, TAG_UserName.
            get { return "Partition '{0}' is {1} on Panel '{2}' by '{3}'"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The user name has no translation options, so it is written exactly as supplied.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.Enumeration),
                    new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_UserName, LogFormatTranslationOptions.None)
                }.ToArray();
            }
        }
    }
}
