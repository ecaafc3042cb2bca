/*
 * Provides the base journal format with the id, format key and default format string of one
 * elevator server message and its sole object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_25 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorServerEOnlineMessageId;

        public override string FormatKey =>
            ElevatorServerEOnline;

        public override string DefaultFormatString =>
            ElevatorServerEOnlineFormat;

        /// <summary>
        /// Rebuilt per read. The single-element result can be altered by a caller without changing
        /// what the next read returns.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
