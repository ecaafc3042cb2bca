using System.Collections.Generic;

using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    /// <summary>
    ///     The Jalvaro Journal Message Format - Car Allocation with personnel details
    ///     message formatter for [Database].[JournalMessages] table.
    /// </summary>
    public class JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelDetails : JournalJalvaroMessageFormat
    {
        /// <summary>
        /// Gets the Id of the journal message.
        /// </summary>
        public override int MessageId => CarAllocationMsgWithPersonnelDetailsTypeID;

        /// <summary>
        /// Gets the unique Key for the message format.
        /// </summary>
        public override string FormatKey => JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelDetails;

        /// <summary>
        /// Gets the default format of the message.
        /// </summary>
        public override string DefaultFormatString => CarAllocationMsgWithPersonnelDetailsTypeFormat;

        /// <summary>
        /// Gets all of the tags that can used within the message format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(TagPersonnelName, LogFormatTranslationOptions.None),
             new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.Description),
             new FormatTagData(TagDateTime, LogFormatTranslationOptions.None),
             new FormatTagData(TagOrigin, LogFormatTranslationOptions.None),
             new FormatTagData(TagDestination, LogFormatTranslationOptions.None),
             new FormatTagData(TagBankName, LogFormatTranslationOptions.None),
        }.ToArray();
    }
}
