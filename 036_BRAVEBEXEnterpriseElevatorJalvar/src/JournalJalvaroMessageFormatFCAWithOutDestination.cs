/*
 * Defines a journal message whose key and default text come from the
 * FaildCarAllocationWithOutDestination constants, paired with a five-tag list.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatFCAWithOutDestination : JournalJalvaroMessageFormat
    {
        public override int MessageId => FaildCarAllocationWithOutDestinationTypeID;
        public override string FormatKey => FaildCarAllocationWithOutDestinationmsg;
        public override string DefaultFormatString => FaildCarAllocationWithOutDestinationTypeFormat;

        /// <summary>
        /// Three tags are Translatable: TagCredential, TagElavatorname and TagActionattributes. The
        /// two object names are literals with DefaultTranslation. The array is rebuilt on each
        /// read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagCredential, LogFormatTranslationOptions.Translatable),
            new FormatTagData("SecondaryObjectName", LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagElavatorname, LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagActionattributes, LogFormatTranslationOptions.Translatable),
        }.ToArray();        
    }
}
