/*
 * Defines the car allocation journal message that carries a personnel object; its id, key and
 * default format come from inherited constants. The seven tags begin with the secondary and then
 * the primary object name, both Translatable, followed by time, origin, destination, bank and
 * company name tags that use DefaultTranslation.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelObject : JournalJalvaroMessageFormat
    {
        public override int MessageId => CarAllocationMsgWithPersonnelObjectTypeID;
        public override string FormatKey => JournalJalvaroMessageFormat.JournalJalvaroMessageFormatCarAllocationMsgWithPersonnelObject;

        public override string DefaultFormatString => CarAllocationMsgWithPersonnelObjectTypeFormat;

        /// <summary>
        /// The secondary object comes before the primary here, the reverse of the access messages.
        /// A new array is built on each read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData(TagSecondaryObjectName, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagDateTime, LogFormatTranslationOptions.DefaultTranslation),// time
            new FormatTagData(TagOrigin, LogFormatTranslationOptions.DefaultTranslation), // Origin
            new FormatTagData(TagDestination, LogFormatTranslationOptions.DefaultTranslation), // destination
            new FormatTagData(TagBankName, LogFormatTranslationOptions.DefaultTranslation), //service group no
            new FormatTagData(TagCompanyName, LogFormatTranslationOptions.DefaultTranslation), //company name
        }.ToArray();
    }
}
