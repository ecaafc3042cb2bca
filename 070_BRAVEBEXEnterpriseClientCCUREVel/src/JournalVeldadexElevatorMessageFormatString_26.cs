/*
 * Fills in the id, format key and default format string the base journal format expects for one
 * elevator server message, and names one object tag.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_26 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            ElevatorServerEOfflineMessageId;

        public override string FormatKey =>
            ElevatorServerEOffline;

        public override string DefaultFormatString =>
            ElevatorServerEOfflineFormat;

        /// <summary>
        /// The list holds one entry, so each read returns a new array of length one carrying the
        /// object tag.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
