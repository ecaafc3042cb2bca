/*
 * Defines journal message 10033, logged when elevator direct access server E goes offline. The
 * changed object and two values go to BuildJournalMessage. The overridden properties supply the
 * id, key, fallback text and the tags for those values.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString33 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Builds no message content because BuildJournalMessage is not called.
        /// </summary>
        public JournalVeldadexMessageFormatString33() { }

        public JournalVeldadexMessageFormatString33(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Single-object list; values ordered objectName then enumState to match
            // MessageItemTags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 + 33, following 10032 for server E.
        /// </summary>
        public override int MessageId { get { return 10033; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString33"; } }

        /// <summary>
        /// {0} receives objectName, the first value.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server E is Offline"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Each read creates a new array whose tag order follows the constructor's value
                // order.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
