/*
 * Hands the base journal format the id, format key and fallback format string for one elevator
 * server message, plus a single object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_24 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorServerDOfflineMessageId;

        public override string FormatKey =>
            ElevatorServerDOffline;

        public override string DefaultFormatString =>
            ElevatorServerDOfflineFormat;

        /// <summary>
        /// One object tag with NONE ORed with ANY_PIVOTS_TO_USERS, returned in a new array on every
        /// read.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
