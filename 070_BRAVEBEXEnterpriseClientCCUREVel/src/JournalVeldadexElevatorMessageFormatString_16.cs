/*
 * Maps one elevator journal message to its id, format key and fallback format string. It also
 * lists the two tags that go with it, user then object.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_16 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            VeldadexTransportationResponseMessageId;

        public override string FormatKey =>
            VeldadexTransportationResponseMessage;

        public override string DefaultFormatString =>
            VeldadexTransportationResponseFormatMessage;

        /// <summary>
        /// Each read creates a fresh two-element array. Each tag ORs NONE with ANY_PIVOTS_TO_USERS,
        /// so the pivot flag is set on both.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_User, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
                new FormatTagData(TAG_Object, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
