/*
 * Defines journal message 10022, logged when destination dispatch server C comes online. The
 * constructor passes the changed object and two values to BuildJournalMessage. The properties give
 * the id, key, fallback text and the tags for those values.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString22 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// No object or values are attached by this constructor.
        /// </summary>
        public JournalVeldadexMessageFormatString22() { }

        public JournalVeldadexMessageFormatString22(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Values go in as objectName then enumState, the order the tags below expect.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 plus suffix 22.
        /// </summary>
        public override int MessageId { get { return 10022; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString22"; } }

        /// <summary>
        /// {0} is filled from objectName, the first value.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server C is Online"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // New array on each read; ObjectName translation first, Enumerations second.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
