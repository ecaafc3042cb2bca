/*
 * Defines journal message 10019, logged when a floor returns to normal. The constructor passes the
 * changed object and two values to BuildJournalMessage, and the properties give the id, key,
 * fallback text and tag list.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString19 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Attaches no object or values to the entry.
        /// </summary>
        public JournalVeldadexMessageFormatString19() { }

        public JournalVeldadexMessageFormatString19(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Order objectName then enumState must stay aligned with the tag order below.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// Built as 10000 plus suffix 19.
        /// </summary>
        public override int MessageId { get { return 10019; } }

        /// <summary>
        /// Same string as the class name.
        /// </summary>
        public override string FormatKey { get { return "JournalVeldadexMessageFormatString19"; } }

        /// <summary>
        /// {0} is taken from objectName.
        /// </summary>
        public override string DefaultFormatString { get { return "Floor '{0}' is normal"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Fresh array per read; ObjectName translation for the first value, Enumerations
                // for the second.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
