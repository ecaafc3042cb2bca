/*
 * Defines journal message 10028, logged when elevator direct access server C comes online. The
 * constructor passes the changed object and two values to BuildJournalMessage. The properties
 * supply the id, key, fallback text and tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString28 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Does not call BuildJournalMessage, so nothing is attached.
        /// </summary>
        public JournalVeldadexMessageFormatString28() { }

        public JournalVeldadexMessageFormatString28(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // objectName comes before enumState, the same order as MessageItemTags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 plus suffix 28.
        /// </summary>
        public override int MessageId { get { return 10028; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString28"; } }

        /// <summary>
        /// {0} receives objectName.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server C is Online"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Rebuilt on each read; ObjectName translation, then Enumerations translation.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
