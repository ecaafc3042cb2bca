using System.Collections.Generic;

using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    /// <summary>
    ///     The Jalvaro Journal Message Format - Failed Allocation No Lift
    ///     message formatter for [Database].[JournalMessages] table.
    /// </summary>
    public class JournalJalvaroMessageFormatFailedAllocationNoLift : JournalJalvaroMessageFormat
    {
        /// <summary>
        /// Gets the Id of the journal message.
        /// </summary>
        public override int MessageId => FailedAllocationNoLiftTypeID;

        /// <summary>
        /// Gets the unique Key for the message format.
        /// </summary>
        public override string FormatKey => JournalJalvaroMessageFormatFailedAllocationNoLift;

        /// <summary>
        /// Gets the default format of the message.
        /// </summary>
        public override string DefaultFormatString => FailedAllocationNoLiftTypeFormat;

        /// <summary>
        /// Gets all of the tags that can used within the message format string.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.Description),
             new FormatTagData(TagTerminalID, LogFormatTranslationOptions.None),
             new FormatTagData(TagDateTime, LogFormatTranslationOptions.None),
             new FormatTagData(TagOrigin, LogFormatTranslationOptions.None),
             new FormatTagData(TagDestination, LogFormatTranslationOptions.None),
             new FormatTagData(TagReason, LogFormatTranslationOptions.None),
             new FormatTagData(TagPersonnelName, LogFormatTranslationOptions.None),
             new FormatTagData(TagBankName, LogFormatTranslationOptions.None),
             new FormatTagData(TagCompanyName, LogFormatTranslationOptions.None),
        }.ToArray();
    }
}
