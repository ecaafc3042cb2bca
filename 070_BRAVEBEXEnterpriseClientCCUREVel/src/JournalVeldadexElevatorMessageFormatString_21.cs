/*
 * Binds one elevator server message to the id, format key and default format string that the base
 * journal format reads, with a single object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_21 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorServerCOnlineMessageId;

        public override string FormatKey =>
            ElevatorServerCOnline;

        public override string DefaultFormatString =>
            ElevatorServerCOnlineFormat;

        /// <summary>
        /// Rebuilt on each get, giving a one-element array that a caller may change without
        /// affecting later reads.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
