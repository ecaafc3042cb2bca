/*
 * Defines a journal message with its own id and key constants and a literal default string that
 * begins 'Failed Car Allocation  Number'.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones : JournalJalvaroMessageFormat
    {
        public override int MessageId => FCAwithoutPersonneandWithZoneslTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatFCAwithoutPersonnelandWithZones;

        public override string DefaultFormatString => "Failed Car Allocation  Number '{0}' at '{1}',('{2}')";

        /// <summary>
        /// The list has four tags. TagOrigin and TagActionattributes are Translatable, and the
        /// object names are string literals with DefaultTranslation. Each access builds a fresh
        /// array.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagOrigin, LogFormatTranslationOptions.Translatable),
            new FormatTagData("SecondaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
        }.ToArray(); 
    }
}
