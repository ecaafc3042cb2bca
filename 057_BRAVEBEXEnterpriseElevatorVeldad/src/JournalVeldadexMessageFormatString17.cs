/*
 * Defines journal message 10017, logged when a floor is reported secured. The constructor wraps
 * the changed object and two values for BuildJournalMessage, and the properties give the id,
 * lookup key, fallback text and tags for those values.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    public class JournalVeldadexMessageFormatString17 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Leaves the entry empty because BuildJournalMessage is not called.
        /// </summary>
        public JournalVeldadexMessageFormatString17() { }

        public JournalVeldadexMessageFormatString17(CoreDSO objectThatChanged, object objectName, object enumState)
        {
            string activeRecordName = string.Empty;
            if (objectThatChanged.ContainsKey("Name")) activeRecordName = (string)objectThatChanged["Name"];
            else if (objectThatChanged.ContainsKey("GUID")) objectThatChanged["GUID"].ToString();
            // Values are passed as objectName then enumState, the same order as the two tags
            // below.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, enumState });
        }

        /// <summary>
        /// Suffix 17 added to 10000.
        /// </summary>
        public override int MessageId { get { return 10017; } }

        /// <summary>
        /// Matches the class name exactly.
        /// </summary>
        public override string FormatKey { get { return "JournalVeldadexMessageFormatString17"; } }

        /// <summary>
        /// {0} receives objectName, the first value.
        /// </summary>
        public override string DefaultFormatString { get { return "Floor '{0}' is secured"; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Tag order pairs objectName with ObjectName translation and enumState with
                // Enumerations translation.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
                    new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.Enumerations)
                }.ToArray();
            }
        }
    }
}
