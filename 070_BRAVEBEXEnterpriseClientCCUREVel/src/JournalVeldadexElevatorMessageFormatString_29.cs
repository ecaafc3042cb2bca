/*
 * Gives the base journal format the id, format key and default format string for one direct-access
 * elevator server message, along with one object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_29 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorDirectAccessServerDOnlineMessageId;

        public override string FormatKey =>
            ElevatorDirectAccessServerDOnline;

        public override string DefaultFormatString =>
            ElevatorDirectAccessServerDOnlineFormat;

        /// <summary>
        /// Rebuilt on every read into a new array of length one, so a caller changing it does not
        /// affect any later read.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
