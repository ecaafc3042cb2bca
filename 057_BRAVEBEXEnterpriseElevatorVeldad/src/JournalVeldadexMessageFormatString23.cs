/*
 * Defines journal message 10023, logged when destination dispatch server C goes offline. The
 * changed object and two values go to BuildJournalMessage. The overridden properties supply the
 * id, key, fallback text and tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString23 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Does not call BuildJournalMessage, so the entry stays empty.
        /// </summary>
        public JournalVeldadexMessageFormatString23() { }

        public JournalVeldadexMessageFormatString23(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // One-element object list; objectName precedes enumState to match MessageItemTags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 + 23 = 10023, pairing with 10022 for server C.
        /// </summary>
        public override int MessageId { get { return 10023; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString23"; } }

        /// <summary>
        /// {0} takes objectName.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server C is Offline"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Tag order mirrors the value order from the constructor.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
