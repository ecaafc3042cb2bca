/*
 * Defines journal message 10025, logged when destination dispatch server D goes offline. The
 * changed object and two values are passed to BuildJournalMessage. The properties give the id,
 * key, fallback text and value tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString25 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// No message content is built by this constructor.
        /// </summary>
        public JournalVeldadexMessageFormatString25() { }

        public JournalVeldadexMessageFormatString25(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Wraps the object in a list; values ordered to match the tags, objectName before
            // enumState.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 + 25, following 10024 for the same server.
        /// </summary>
        public override int MessageId { get { return 10025; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString25"; } }

        /// <summary>
        /// objectName fills {0}.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server D is Offline"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Each read returns a new array, so callers cannot alter the tags seen later.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
