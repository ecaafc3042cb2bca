using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects
{
    /// <summary>
    /// Journal message format for Journal Intruson type
    /// </summary>
    public class JournalIntrusionMessageFormatString1015 : JournalIntrusionMessageFormat
    {
        /// <summary>
        /// Constructor for JournalIntrusionMessageFormatString1015 with default parameters
        /// </summary>
        public JournalIntrusionMessageFormatString1015() { }

        /// <summary>
        /// Constructor for JournalIntrusionMessageFormatString1015
        /// </summary>
        /// <param name="objectThatChanged"></param>
        /// <param name="objectName"></param>
        public JournalIntrusionMessageFormatString1015(CoreDSO objectThatChanged, object objectName)
        {
            string tempObjectName = string.Empty;
            if (objectThatChanged.ContainsKey("Name"))
            {
                tempObjectName = (string)objectThatChanged["Name"];
            }
            else if (objectThatChanged.ContainsKey("GUID"))
            {
                tempObjectName = objectThatChanged["GUID"].ToString();
            }
            else
            {
                tempObjectName = "***";
            }

            // There is a single value, the panel name, which fills {0}. Only the changed object is
            // passed, with no parent.
            BuildJournalMessage(new List<CoreDSO> { objectThatChanged }, new List<object> { objectName });
        }

        /// <summary>
        /// MessageId 
        /// </summary>
        public override int MessageId { get { return 1015; } }

        /// <summary>
        /// Format key for this string - must match the name of the class!!!
        /// </summary>
        public override string FormatKey { get { return "JournalIntrusionMessageFormatString1015"; } }

        /// <summary>
        /// The default format string build the message from the journal message and the display type
        /// </summary>
        public override string DefaultFormatString { get { return "Synchronizing to panel  on Panel '{0}'"; } }

        /// <summary>
        /// Message Item Tags.
        /// To enable translation for journal messages,you need to implement the following.<br></br>
        /// 1. Define a constant format tag in JournalMessageFormat class where tag name should be where tag name should be the same as defined in the database
        /// 2. Build the message in proper format for eg:'{0} on {1}'
        /// 3. Fill MessageItemTags with tag in your class for eg:new FormatTagData(TAG_ObjectName,LogFormatTranslationOptions.TranslateString)
        /// 4. Pass all the required tag in the constructor which calls BuilJournalMessage for e.g constructor JournalIntrusionMessageFormatString1015(tag1,tag2)
        /// 5. Send the object &lt;you message type&gt;2("TAG_OBJECTNAME","Object name Message") from the module
        /// <br></br>
        /// NOTE: The object will be translated only once on the database before it goes for send.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A single tag is listed to match the single placeholder and value.
                var taglist = new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.TranslateString),
                };

                // A fresh array is returned on each read.
                return taglist.ToArray();
            }
        }
    }
}
