using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    /// <summary>
    /// Format 1007 records a stopped exit delay, using the same parameters as 1005.
    /// </summary>
    public class JournalITV2MessageFormatString1007 : ITV2MessageFormat
    {
        public JournalITV2MessageFormatString1007()
        {
        }

        /// <summary>
        /// The second DSO is the panel, and its name fills {1}.
        /// </summary>
        public JournalITV2MessageFormatString1007(CoreDSO objectThatChanged, CoreDSO objectThatCausingDSOChange, object objectName, object objectName2)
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
            // The partition and panel order here must match the order of the tags.
            BuildJournalMessage(
                        new List<CoreDSO> { objectThatChanged, objectThatCausingDSOChange },
                        new List<object> { objectName, objectName2 });
        }

        /// <summary>
        /// Starting ID for the format string. Can be used to order the given format strings if sever can overlap
        /// </summary>
        public override int MessageId
        {
            // This id must stay unique among the ITv2 formats.
            get { return 1007; }
        }

        /// <summary>
        /// Key to this format string. This is what will identify the language translation for "Common.Journal" domain
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalITV2MessageFormatString1007"; }
        }

        /// <summary>
        /// The message that will be used if no other translation can be found.
        /// </summary>
        public override string DefaultFormatString
        {
            // This needs two placeholders and two tags.
            get { return "Exit Delay for Partition '{0}' of Panel '{1}' stopped"; }
        }

        /// <summary>
        ///  Returns the tags needed to complete the journal message.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Both names are translated as object names.
                return new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.Translate | LogFormatTranslationOptions.ObjectName)
                }.ToArray();
            }
        }
    }
}
