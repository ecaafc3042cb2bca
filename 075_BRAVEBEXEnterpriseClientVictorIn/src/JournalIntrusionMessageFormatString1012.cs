using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects
{
    /// <summary>
    /// Journal message format for Journal Intruson type - Unit is {0} and State is {1}
    /// </summary>
    public class JournalIntrusionMessageFormatString1012 : JournalIntrusionMessageFormat
    {
        /// <summary>
        /// Constructor for JournalIntrusionMessageFormatString1012 with default parameters
        /// </summary>
        public JournalIntrusionMessageFormatString1012() { }

        /// <summary>
        /// Constructor for JournalIntrusionMessageFormatString1012
        /// </summary>
        /// <param name="objectThatChanged"></param>
        /// <param name="parentObject"></param>
        /// <param name="objectName"></param>
        /// <param name="stateEnum"></param>
        /// <param name="objectName2"></param>
        /// <param name="userName"></param>
        public JournalIntrusionMessageFormatString1012(CoreDSO objectThatChanged, CoreDSO parentObject, object objectName, object stateEnum, object objectName2, object userName)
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

            // Four values fill {0} through {3} in order: partition, state, panel and user. The
            // user name must stay last so that it lines up with the TranslateNone tag.
            BuildJournalMessage(new List<CoreDSO> { objectThatChanged, parentObject }, new List<object> { objectName, stateEnum, objectName2, userName });
        }

        /// <summary>
        /// MessageId 
        /// </summary>
        public override int MessageId { get { return 1012; } }

        /// <summary>
        /// Format key for this string - must match the name of the class!!!
        /// </summary>
        public override string FormatKey { get { return "JournalIntrusionMessageFormatString1012"; } }

        /// <summary>
        /// The default format string build the message from the journal message and the display type
        /// </summary>
        public override string DefaultFormatString { get { return "Partition '{0}' is {1} on Panel '{2}' by User '{3}'"; } }

        /// <summary>
        /// Message Item Tags.
        /// To enable translation for journal messages,you need to implement the following.<br></br>
        /// 1. Define a constant format tag in JournalMessageFormat class where tag name should be where tag name should be the same as defined in the database
        /// 2. Build the message in proper format for eg:'{0} on {1}'
        /// 3. Fill MessageItemTags with tag in your class for eg:new FormatTagData(TAG_ObjectName,LogFormatTranslationOptions.TranslateString)
        /// 4. Pass all the required tag in the constructor which calls BuilJournalMessage for e.g constructor JournalIntrusionMessageFormatString1012(tag1,tag2)
        /// 5. Send the object &lt;you message type&gt;2("TAG_OBJECTNAME","Object name Message") from the module
        /// <br></br>
        /// NOTE: The object will be translated only once on the database before it goes for send.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The user name uses TranslateNone, so it is written as given. The other three
                // tags follow the same pattern as the partition state format.
                var taglist = new List<FormatTagData>
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.TranslateString),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.TranslateEnums),
                    new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.TranslateString),
                    new FormatTagData(TAG_UserName, LogFormatTranslationOptions.TranslateNone),
                };

                // A fresh array is returned on each read.
                return taglist.ToArray();
            }
        }
    }
}
