/*
 * Defines journal message 10031, logged when elevator direct access server D goes offline. It
 * passes the changed object and two values to BuildJournalMessage. Its overridden properties
 * describe the id, key, fallback text and value tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString31 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// No call to BuildJournalMessage, so the entry stays empty.
        /// </summary>
        public JournalVeldadexMessageFormatString31() { }

        public JournalVeldadexMessageFormatString31(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // One-element object list; objectName precedes enumState, matching the two tags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 + 31, paired with 10030 for server D.
        /// </summary>
        public override int MessageId { get { return 10031; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString31"; } }

        /// <summary>
        /// {0} takes objectName, the first value.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server D is Offline"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A new array is returned each time, in the same order as the constructor's
                // values.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
