/*
 * Defines journal message 10027, logged when destination dispatch server E goes offline. It hands
 * the changed object and two values to BuildJournalMessage. Its properties describe the id, key,
 * fallback text and tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString27 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// No object or values are attached here.
        /// </summary>
        public JournalVeldadexMessageFormatString27() { }

        public JournalVeldadexMessageFormatString27(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Single-object list; values in the order objectName, enumState, matching the tag
            // list.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 + 27, paired with 10026 for server E.
        /// </summary>
        public override int MessageId { get { return 10027; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString27"; } }

        /// <summary>
        /// {0} is taken from objectName.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server E is Offline"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A new array per read, ordered like the constructor's values.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
