/*
 * Defines a journal message with a literal default string beginning 'Failed Car Allocation' and a
 * five-tag list led by TagPersonnelName. FormatKey reads the same constant as
 * JournalJalvaroMessageFormatFCAwithPersonnelandZone.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatFCAwithPersonnelNameandZone:JournalJalvaroMessageFormat
    {
        public override int MessageId => FCAwithPersonnelNameandZoneTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatFCAwithPersonnelandZone;

        public override string DefaultFormatString => "Failed Car Allocation '{0}', at '{1}',Origin:'{2}', Destination:'{3}',('{3}')";

        /// <summary>
        /// TagPersonnelName, TagOrigin and TagActionattributes are Translatable, while the object
        /// names, written as literals, use DefaultTranslation. Moving an entry changes the order of
        /// the array that callers receive.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(TagPersonnelName, LogFormatTranslationOptions.Translatable),
             new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
             new FormatTagData(TagOrigin, LogFormatTranslationOptions.Translatable),
             new FormatTagData("SecondaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
             new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
        }.ToArray(); 
    }
}
