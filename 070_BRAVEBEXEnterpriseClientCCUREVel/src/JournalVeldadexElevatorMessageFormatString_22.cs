/*
 * Supplies the id, format key and default format string of one elevator server message to the base
 * journal format, together with one object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_22 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorSeverCOfflineMessageId;

        public override string FormatKey =>
            ElevatorServerCOffline;

        public override string DefaultFormatString =>
            ElevatorSeverCOfflineFormat;

        /// <summary>
        /// A fresh one-element array is made per read, and its object tag has ANY_PIVOTS_TO_USERS
        /// set through the OR with NONE.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
