/*
 * Defines the availability journal message without SOM tags, using inherited constants for the id,
 * the key and the default text.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageformatforAvailabilitywithoutSOM:JournalJalvaroMessageFormat
    {
        public override int MessageId => AvailabilityWithoutSOMTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageformatforAvailabilitywithoutSOM;

        public override string DefaultFormatString => AvailabilityWithoutSOMTypeFormat;

        /// <summary>
        /// There are five tags: numbers and action attributes are Translatable, while
        /// PrimaryObjectName (a literal), date-time and bank name use DefaultTranslation. Each read
        /// makes a new list and array, so that cost repeats on every access.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagNumbers, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation), //Elevator  
            new FormatTagData(TagDateTime, LogFormatTranslationOptions.DefaultTranslation),// time
            new FormatTagData(TagBankName, LogFormatTranslationOptions.DefaultTranslation), //service group no
        }.ToArray();
        
    }
}
