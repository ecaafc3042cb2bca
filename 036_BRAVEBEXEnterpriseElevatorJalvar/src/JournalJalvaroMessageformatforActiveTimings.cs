/*
 * Defines the active timings journal message from inherited id, key and format constants and three
 * tags.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageformatforActiveTimings:JournalJalvaroMessageFormat
    {
        public override int MessageId => ActiveTimimngsID;
        public override string FormatKey => MessageFormatforActiveTimings;

        public override string DefaultFormatString => ActiveTimingsTypeFormat;

        /// <summary>
        /// This has the same shape as the emergency command message: the literal "Object" first,
        /// then the timing tag, then the primary object name. Here the timing tag is Translatable
        /// too.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData("Object", LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagActiveTiming, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.DefaultTranslation),
        }.ToArray();
    }
}
