/*
 * Ties one elevator server message to its id, format key and default format string for the base
 * journal format, and attaches a single object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_23 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorServerDOnlineMessageId;

        public override string FormatKey =>
            ElevatorServerDOnline;

        public override string DefaultFormatString =>
            ElevatorServerDOnlineFormat;

        /// <summary>
        /// Each get builds a new list and copies it, so the returned one-element array is never
        /// shared between callers.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
