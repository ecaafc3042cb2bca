/*
 * Defines journal message 10030, logged when elevator direct access server D comes online. The
 * constructor passes the changed object and two values to BuildJournalMessage. The properties
 * supply the id, key, fallback text and tags.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString30 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Attaches no object or values to the entry.
        /// </summary>
        public JournalVeldadexMessageFormatString30() { }

        public JournalVeldadexMessageFormatString30(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Values stay in the order objectName, enumState to line up with MessageItemTags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// Suffix 30 added to 10000.
        /// </summary>
        public override int MessageId { get { return 10030; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString30"; } }

        /// <summary>
        /// {0} is filled from objectName.
        /// </summary>
        public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server D is Online"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Fresh array per read; first tag ObjectName, second Enumerations.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
