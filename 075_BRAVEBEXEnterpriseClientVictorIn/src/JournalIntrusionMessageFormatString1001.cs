using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects
{
    /// <summary>
    /// Journal message format for Journal Intruson type - Unit is {0} and State is {1}
    /// </summary>
    public class JournalIntrusionMessageFormatString1001 : JournalIntrusionMessageFormat
    {
        /// <summary>
        /// Constructor for JournalIntrusionMessageFormatString1001 with default parameters
        /// </summary>
        public JournalIntrusionMessageFormatString1001() { }

        /// <summary>
        /// Constructor for JournalIntrusionMessageFormatString1001
        /// </summary>
        /// <param name="objectThatChanged"></param>
        /// <param name="objectName"></param>
        /// <param name="stateEnum"></param>
        public JournalIntrusionMessageFormatString1001(CoreDSO objectThatChanged, object objectName, object stateEnum)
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

            // The value order must follow the format placeholders: objectName fills {0} (the
            // panel) and stateEnum fills {1}. objectThatChanged is the only object passed.
            BuildJournalMessage(new List<CoreDSO> { objectThatChanged }, new List<object> { objectName, stateEnum });
        }

        /// <summary>
        /// MessageId 
        /// </summary>
        public override int MessageId { get { return 1001; } }

        /// <summary>
        /// Format key for this string - must match the name of the class!!!
        /// </summary>
        public override string FormatKey { get { return "JournalIntrusionMessageFormatString1001"; } }

        /// <summary>
        /// The default format string build the message from the journal message and the display type
        /// </summary>
        public override string DefaultFormatString { get { return "Panel '{0}' is {1}"; } }

        /// <summary>
        /// Message Item Tags.
        /// To enable translation for journal messages,you need to implement the following.<br></br>
        /// 1. Define a constant format tag in JournalMessageFormat class where tag name should be where tag name should be the same as defined in the database
        /// 2. Build the message in proper format for eg:'{0} on {1}'
        /// 3. Fill MessageItemTags with tag in your class for eg:new FormatTagData(TAG_ObjectName,LogFormatTranslationOptions.TranslateString)
        /// 4. Pass all the required tag in the constructor which calls BuilJournalMessage for e.g constructor JournalIntrusionMessageFormatString1001(tag1,tag2)
        /// 5. Send the object &lt;you message type&gt;2("TAG_OBJECTNAME","Object name Message") from the module
        /// <br></br>
        /// NOTE: The object will be translated only once on the database before it goes for send.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The tag order matches the value order passed to BuildJournalMessage. The panel
                // name is translated as a string and the state is translated as an enum.
                var taglist = new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.TranslateString),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.TranslateEnums),
                };

                // A new array is built on every read, so callers cannot change a shared tag list.
                return taglist.ToArray();
            }
        }
    }
}
