/*
 * Defines journal message 10029, logged when elevator direct access server C goes offline. The
 * changed object and two values go to BuildJournalMessage. The overridden properties give the id,
 * key, fallback text and the tags for those values.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString29 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// This constructor builds no message content.
        /// </summary>
        public JournalVeldadexMessageFormatString29() { }

        public JournalVeldadexMessageFormatString29(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // The object is wrapped in a one-element list; values follow tag order, objectName
            // then enumState.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 + 29, following 10028 for the same server.
        /// </summary>
        public override int MessageId { get { return 10029; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString29"; } }

        /// <summary>
        /// objectName fills the {0} slot.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server C is Offline"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Each read yields a new array whose order matches the values passed in the
                // constructor.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
