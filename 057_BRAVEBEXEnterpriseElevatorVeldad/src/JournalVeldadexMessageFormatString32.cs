/*
 * Defines journal message 10032, logged when elevator direct access server E comes online. The
 * constructor hands the changed object and two values to BuildJournalMessage. The properties give
 * the id, key, fallback text and tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString32 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// This constructor attaches nothing to the entry.
        /// </summary>
        public JournalVeldadexMessageFormatString32() { }

        public JournalVeldadexMessageFormatString32(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Keep objectName first and enumState second so the tags below describe them
            // correctly.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 plus suffix 32.
        /// </summary>
        public override int MessageId { get { return 10032; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString32"; } }

        /// <summary>
        /// objectName fills {0}.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server E is Online"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Rebuilt on every read; ObjectName translation first, Enumerations second.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
