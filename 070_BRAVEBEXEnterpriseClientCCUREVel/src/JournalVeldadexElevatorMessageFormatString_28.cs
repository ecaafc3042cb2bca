/*
 * Binds one direct-access elevator server message to its id, format key and fallback format string
 * for the base journal format, and attaches a single object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_28 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorDirectAccessServerCOfflineMessageId;

        public override string FormatKey =>
            ElevatorDirectAccessServerCOffline;

        public override string DefaultFormatString =>
            ElevatorDirectAccessServerCOfflineFormat;

        /// <summary>
        /// Each get builds and copies a fresh list, so the one-element array handed out is never
        /// shared between callers or reads.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
