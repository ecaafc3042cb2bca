using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1006 records an exit delay in progress, using the same parameters as 1004.
    /// </summary>
    public class JournalITV2MessageFormatString1006 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1006()
        {
        }

        /// <summary>
        /// The parameter order is the partition DSO, the panel DSO, the partition name, the panel
        /// name, then the duration in seconds.
        /// </summary>
        public JournalITV2MessageFormatString1006(CoreDSO objectThatChanged, CoreDSO parentObject, object objectName, object secondaryObjectName, object duration)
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
            // The value order must match the tag order below, or the names and the duration land
            // in the wrong placeholders.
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
            get { return 1006; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1006"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // The duration fills {2} exactly as given.
            get { return "Exit Delay for Partition '{0}' of Panel '{1}' in progress for {2} seconds"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Only the two object names are translated. The duration is left unchanged.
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
