/*
 * Gives the base journal format the id, format key and default format string of one
 * server-component message that carries no tags.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_17 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            VeldadexServerComponentMessageId;

        public override string FormatKey =>
            VeldadexServerComponentMessage;

        public override string DefaultFormatString =>
            VeldadexServerComponentFormatMessage;

        /// <summary>
        /// Each read yields an empty array, not null.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>().ToArray();
    }
}
