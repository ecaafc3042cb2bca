/*
 * Describes the access journal entry that carries personal details. MessageId, FormatKey and
 * DefaultFormatString each return an inherited constant, and MessageItemTags lists the seven tags
 * that go with the message. The without-details and personal-object access classes follow the same
 * shape, with six and eight tags.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatAccessWithPersonalDetails : JournalJalvaroMessageFormat
    {
        public override int MessageId => AccessWithPersonalDetailsTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatAccessWithPersonalDetails;

        public override string DefaultFormatString => AccessWithPersonalDetailsTypeFormat;

        /// <summary>
        /// Only the primary object name is Translatable; the other six tags use DefaultTranslation.
        /// Each access returns a fresh array.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagDateTime, LogFormatTranslationOptions.DefaultTranslation),// time
            new FormatTagData(TagOrigin, LogFormatTranslationOptions.DefaultTranslation), // Origin
            new FormatTagData(TagDestination, LogFormatTranslationOptions.DefaultTranslation), // destination
            new FormatTagData(TagPersonnelName, LogFormatTranslationOptions.DefaultTranslation), //Personnel name
            new FormatTagData(TagAction, LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagBankName, LogFormatTranslationOptions.DefaultTranslation), //service group no
        }.ToArray(); 
    }
}
