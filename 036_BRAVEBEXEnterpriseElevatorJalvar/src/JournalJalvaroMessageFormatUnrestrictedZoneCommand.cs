/*
 * Defines the unrestricted zone command journal message. FormatKey returns the inherited
 * UnrestrictedZoneCommand constant and the default text is
 * JalvaroMessageFormatUnrestrictedZoneCommand.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatUnrestrictedZoneCommand : JournalJalvaroMessageFormat
    {
        public override int MessageId => JalvaroMessageFormatUnrestrictedZoneCommandID;
        public override string FormatKey => UnrestrictedZoneCommand;

        public override string DefaultFormatString => JalvaroMessageFormatUnrestrictedZoneCommand;

        /// <summary>
        /// The five tags run in this order: command, port type, port number, call type, primary
        /// object name. Only TagCommand is Translatable, and a fresh array is made on every read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
             new FormatTagData(TagCommand, LogFormatTranslationOptions.Translatable),
             new FormatTagData(TagPortType, LogFormatTranslationOptions.DefaultTranslation),
             new FormatTagData(TagPortNumber, LogFormatTranslationOptions.DefaultTranslation),
             new FormatTagData(TagCallType, LogFormatTranslationOptions.DefaultTranslation),
             new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.DefaultTranslation),
        }.ToArray(); 
    }
}
