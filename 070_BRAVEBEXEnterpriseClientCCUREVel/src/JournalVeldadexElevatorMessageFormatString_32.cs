/*
 * Hands the base journal format the id, format key and default format string for one direct-access
 * elevator server message, and its lone object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_32 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorDirectAccessServerEOfflineMessageId;

        public override string FormatKey =>
            ElevatorDirectAccessServerEOffline;

        public override string DefaultFormatString =>
            ElevatorDirectAccessServerEOfflineFormat;

        /// <summary>
        /// Each read makes a new array holding just the object tag, whose flags OR NONE with
        /// ANY_PIVOTS_TO_USERS.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
