/*
 * Defines journal message 10024, logged when destination dispatch server D comes online. The
 * constructor hands the changed object and two values to BuildJournalMessage. The properties
 * describe the id, key, fallback text and tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString24 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Attaches nothing; no call to BuildJournalMessage.
        /// </summary>
        public JournalVeldadexMessageFormatString24() { }

        public JournalVeldadexMessageFormatString24(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // The order objectName, enumState lines up with the two tags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// Suffix 24 added to 10000.
        /// </summary>
        public override int MessageId { get { return 10024; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString24"; } }

        /// <summary>
        /// {0} receives objectName.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server D is Online"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Rebuilt on every read; ObjectName translation for the first value, Enumerations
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
