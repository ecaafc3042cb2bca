/*
 * Gives the base journal format the id, format key and default format string of one
 * server-component-initialized message, which carries no tags.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_18 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            VeldadexServerComponentInitializedMessageId;

        public override string FormatKey =>
            VeldadexServerComponentInitializedMessage;

        public override string DefaultFormatString =>
            VeldadexServerComponentInitializedFormatMessage;

        /// <summary>
        /// Each read returns a new zero-length array rather than null, so callers can enumerate it
        /// without a null check.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>().ToArray();
    }
}
