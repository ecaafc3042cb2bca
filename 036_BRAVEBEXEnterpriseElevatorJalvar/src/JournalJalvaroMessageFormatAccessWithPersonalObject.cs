/*
 * Defines the access journal message that names a personal object, built from inherited id, key
 * and format-string constants plus an eight-tag list. It matches the with-personal-details variant
 * except that TagSecondaryObjectName replaces TagPersonnelName and TagCompanyName is added at the
 * end.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatAccessWithPersonalObject : JournalJalvaroMessageFormat
    {
        public override int MessageId => AccessWithPersonalObjectTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatAccessWithPersonalObject;

        public override string DefaultFormatString => AccessWithPersonalObjectTypeFormat;

        /// <summary>
        /// Two tags are Translatable: the primary and secondary object names. Every read builds a
        /// new eight-element array, with entries kept in the listed order.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagDateTime, LogFormatTranslationOptions.DefaultTranslation),// time
            new FormatTagData(TagOrigin, LogFormatTranslationOptions.DefaultTranslation), // Origin
            new FormatTagData(TagDestination, LogFormatTranslationOptions.DefaultTranslation), // destination
            new FormatTagData(TagSecondaryObjectName, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagAction, LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagBankName, LogFormatTranslationOptions.DefaultTranslation), //service group no
            new FormatTagData(TagCompanyName, LogFormatTranslationOptions.DefaultTranslation), //company name
        }.ToArray();
    }
}
