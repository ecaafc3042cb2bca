/*
 * Defines journal message 10016, which reports an elevator direct access reply for a user. The
 * data constructor passes the changed object and two values to BuildJournalMessage, inherited from
 * JournalVeldadexMessageFormat. The overridden properties supply the id, lookup key, fallback text
 * and tag list that describe those values.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    /// <summary>
    /// Journal entry for a response from VELDADEX Elevator Direct Access to a user.
    /// </summary>
    public class JournalVeldadexMessageFormatString16 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Does not call BuildJournalMessage, so no object or values are attached here.
        /// </summary>
        public JournalVeldadexMessageFormatString16() { }

        public JournalVeldadexMessageFormatString16(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // The changed object goes in a one-element list, and the values keep the order
            // objectName then enumState, matching MessageItemTags.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// 10000 plus the class suffix: 10000 + 16 = 10016.
        /// </summary>
        public override int MessageId { get { return 10016; } }

        /// <summary>
        /// Same text as the class name.
        /// </summary>
        public override string FormatKey { get { return "JournalVeldadexMessageFormatString16"; } }

        /// <summary>
        /// {0} takes objectName for the user and {1} takes enumState for the response.
        /// </summary>
        public override string DefaultFormatString { get { return "Response from VELDADEX Elevator Direct Access for User '{0}': {1}."; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A new array is built on every read, so changing one does not affect later reads.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
