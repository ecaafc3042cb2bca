/*
 * Defines the emergency command journal message. FormatKey returns the inherited EmergencyCmd
 * constant and the default text is JalvaroMessageFormatEmergencyCmd.
 */
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.JournalMessageType
{
    public class JournalJalvaroMessageFormatEmergencyCmd : JournalJalvaroMessageFormat
    {
        public override int MessageId => JalvaroMessageFormatEmergencyCmdID;
        public override string FormatKey => EmergencyCmd;
        public override string DefaultFormatString => JalvaroMessageFormatEmergencyCmd;

        /// <summary>
        /// The first tag is the literal "Object" and is the only Translatable one. The list is
        /// turned into a new array on each read.
        /// </summary>
        public override FormatTagData[] MessageItemTags => new List<FormatTagData>
        {
            new FormatTagData("Object", LogFormatTranslationOptions.Translatable),
            new FormatTagData(TagEmergencyCmd, LogFormatTranslationOptions.DefaultTranslation),
            new FormatTagData(TagPrimaryObjectName, LogFormatTranslationOptions.DefaultTranslation),
            
        }.ToArray();
    }
}
