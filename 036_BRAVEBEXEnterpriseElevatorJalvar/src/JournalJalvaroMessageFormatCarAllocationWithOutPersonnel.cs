/*
 * Defines the car allocation journal message without personnel, using inherited id, key and
 * format-string constants and a three-tag list.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatCarAllocationWithOutPersonnel : JournalJalvaroMessageFormat
    {
        public override int MessageId => CarAllocationWithOutPersonnelTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatCarAllocationWithOutPersonnel;

        public override string DefaultFormatString => CarAllocationWithOutPersonnelTypeFormat;

        /// <summary>
        /// The two object-name tags are string literals rather than inherited tag constants, and
        /// only TagOrigin is Translatable. Each read returns a new array.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagOrigin, LogFormatTranslationOptions.Translatable),
            new FormatTagData("SecondaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
        }.ToArray();  
    }
}
