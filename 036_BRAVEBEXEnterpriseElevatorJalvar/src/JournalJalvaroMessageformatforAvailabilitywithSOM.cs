/*
 * Defines the availability journal message that includes SOM tags, using inherited id, key and
 * format-string constants. Its seven tags are the without-SOM list with TagSOMName and TagSOMCode
 * inserted after TagActionattributes.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageformatforAvailabilitywithSOM:JournalJalvaroMessageFormat
    {
        public override int MessageId => AvailabilitywithSOMTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageformatforAvailabilitywithSOM;

        public override string DefaultFormatString => AvailabilitywithSOMTypeFormat;

        /// <summary>
        /// The first four tags are Translatable and the last three use DefaultTranslation. The
        /// array is rebuilt on each read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagNumbers, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagSOMName, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagSOMCode, LogFormatTranslationOptions.Translatable),
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation), //Elevator  
            new FormatTagData(TagDateTime, LogFormatTranslationOptions.DefaultTranslation),// time
            new FormatTagData(TagBankName, LogFormatTranslationOptions.DefaultTranslation), //service group no
        }.ToArray();
        
    }
}
