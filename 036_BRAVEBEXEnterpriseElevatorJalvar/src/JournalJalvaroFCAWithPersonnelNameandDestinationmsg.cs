/*
 * Defines one journal message type by overriding four members of JournalJalvaroMessageFormat: a
 * numeric id, a format key, a default format string and an ordered list of value tags. All four
 * are expression-bodied getters, so the class holds no state of its own.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroFCAWithPersonnelNameandDestinationmsg : JournalJalvaroMessageFormat
    {
        public override int MessageId => JournalJalvaroFCAWithPersonnelNameandDestinationTypeID;

        /// <summary>
        /// This returns the same key constant that JournalJalvaroFCAWithPersonnelandDestinationmsg
        /// returns.
        /// </summary>
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroFCAWithPersonnelandDestinationmsg;

        public override string DefaultFormatString => "Failed Car Allocation '{0}'  at '{1}',Origin: '{2}', ('{3}')";

        /// <summary>
        /// Every read builds a new list and copies it to a new array, so no caller shares an array
        /// with another.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagPersonnelName, LogFormatTranslationOptions.Translatable),
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData("SecondaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
        }.ToArray();  
    }
}
