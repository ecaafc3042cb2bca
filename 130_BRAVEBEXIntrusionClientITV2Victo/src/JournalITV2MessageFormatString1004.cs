using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1004 records an exit delay that is running, for example "... in progress for 30
    /// seconds".
    /// </summary>
    public class JournalITV2MessageFormatString1004 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1004()
        {
        }

        /// <summary>
        /// The duration is shown as given and is read as seconds. It takes no unit conversion or
        /// translation.
        /// </summary>
        public JournalITV2MessageFormatString1004(CoreDSO objectThatChanged, CoreDSO parentObject, object objectName, object secondaryObjectName, object duration)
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
            // The partition DSO comes first and the parent panel second, matching {0} and {1}.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged, parentObject },
                        new List<object> { objectName, secondaryObjectName, duration });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1004; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1004"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // The text is the same as format 1006. Only the id and key set the two formats apart.
            get { return "Exit Delay for Partition '{0}' of Panel '{1}' in progress for {2} seconds"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The duration tag uses None, so a value of 0 or a negative number is printed
                // exactly as passed.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_Duration, LogFormatTranslationOptions.None)
                }.ToArray();
            }
        }
    }
}
