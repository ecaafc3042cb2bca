/*
 * Defines the access journal message without personal details by pointing MessageId, FormatKey and
 * DefaultFormatString at inherited constants. Its six tags are the with-personal-details list
 * without TagPersonnelName, in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatAccessWithoutPersonalDetails : JournalJalvaroMessageFormat
    {
        public override int MessageId => AccessWithoutPersonalDetailsTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatAccessWithoutPersonalDetails;

        public override string DefaultFormatString => AccessWithoutPersonalDetailsTypeFormat;

        /// <summary>
        /// Only TagPrimaryObjectName is Translatable here. The list and the array are rebuilt on
        /// every read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagDateTime, LogFormatTranslationOptions.DefaultTranslation),// time
            new FormatTagData(TagOrigin, LogFormatTranslationOptions.DefaultTranslation), // Origin
            new FormatTagData(TagDestination, LogFormatTranslationOptions.DefaultTranslation), // destination
            new FormatTagData(TagAction, LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagBankName, LogFormatTranslationOptions.DefaultTranslation), //service group no
        }.ToArray();
    }
}
