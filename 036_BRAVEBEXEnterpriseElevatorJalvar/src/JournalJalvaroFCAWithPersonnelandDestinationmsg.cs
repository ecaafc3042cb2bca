/*
 * Defines a journal message type whose id, key, default text and tag order come from overrides of
 * JournalJalvaroMessageFormat. The class stores nothing.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroFCAWithPersonnelandDestinationmsg : JournalJalvaroMessageFormat
    {
        public override int MessageId => JournalJalvaroFCAWithPersonnelandDestinationTypeID;

        /// <summary>
        /// JournalJalvaroFCAWithPersonnelNameandDestinationmsg returns this same key constant, but
        /// it reads a different MessageId constant.
        /// </summary>
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroFCAWithPersonnelandDestinationmsg;

        public override string DefaultFormatString => "Failed Car Allocation '{0}'  at '{1}',Origin: '{2}', ('{3}')";

        /// <summary>
        /// Unlike the personnel-name variant, this list starts with the object name and puts
        /// TagElavatorname second. The array is rebuilt on each read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagElavatorname, LogFormatTranslationOptions.Translatable),
            new FormatTagData("SecondaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
        }.ToArray();  
    }
}
