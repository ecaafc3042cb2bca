/*
 * Defines a journal message with the same literal default string and FormatKey constant as
 * JournalJalvaroMessageFormatFCAwithPersonnelNameandZone. The two classes differ in their
 * MessageId constant and their tag order.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatFCAwithPersonnelandZone : JournalJalvaroMessageFormat
    {
        public override int MessageId => FCAwithPersonnelandZoneTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatFCAwithPersonnelandZone;

        public override string DefaultFormatString => "Failed Car Allocation '{0}', at '{1}',Origin:'{2}', Destination:'{3}',('{3}')";

        /// <summary>
        /// This list leads with PrimaryObjectName and then TagElavatorname, where the
        /// personnel-name variant puts TagPersonnelName first. Both classes have five tags, and
        /// this one builds a new array on every read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagElavatorname, LogFormatTranslationOptions.Translatable),//Elevator
            new FormatTagData(TagOrigin, LogFormatTranslationOptions.Translatable),
            new FormatTagData("SecondaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
        }.ToArray();  
    }
}
