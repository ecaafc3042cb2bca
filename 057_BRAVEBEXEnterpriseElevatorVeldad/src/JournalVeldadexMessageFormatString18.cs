/*
 * Defines journal message 10018, logged when a floor is reported unsecured. The changed object and
 * two values go to BuildJournalMessage, and the overridden properties describe the id, key,
 * fallback text and value tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString18 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// No message content is built by this constructor.
        /// </summary>
        public JournalVeldadexMessageFormatString18() { }

        public JournalVeldadexMessageFormatString18(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // One-element object list; values ordered objectName, enumState to line up with
            // MessageItemTags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 + 18 gives 10018.
        /// </summary>
        public override int MessageId { get { return 10018; } }

        /// <summary>
        /// Key text equals the class name.
        /// </summary>
        public override string FormatKey { get { return "JournalVeldadexMessageFormatString18"; } }

        /// <summary>
        /// Only {0} appears, filled from objectName.
        /// </summary>
        public override string DefaultFormatString { get { return "Floor '{0}' is unsecured"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A new array on each read; first tag is the object name, second the enumeration.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
