/*
 * Holds the tag names that the ITv2 journal format strings use for their parameters; each
 * JournalITV2MessageFormatString class derives from it and lists these tags in MessageItemTags in
 * the same order as the values it passes to BuildJournalMessage and the placeholders in
 * DefaultFormatString.
 */
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Intrusion.Client.ITV2VictorResourceObjects
{
    public class ITV2MessageFormat : CoreMessageFormatBase
    {
        #region ITv2 journal message tags
        public const string TAG_DateTime = "DateTime";
        /// <summary>
        /// Used with ParameterisedText in format 1010, and with no translation in formats 1011 and
        /// 1012.
        /// </summary>
        public const string TAG_Message = "Message";
        public const string TAG_ObjectType = "ObjectType";
        public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";
        public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";
        public const string TAG_Duration = "Duration";
        public const string TAG_ThermostatType = "ThermostatType";
        public const string TAG_TempUnit = "TempUnit";
        public const string TAG_ThermostatNumber = "ThermostatNumber";
        public const string TAG_HighTempType = "HighTempType";
        public const string TAG_LowTempType = "LowTempType";
        public const string TAG_HiTemp = "HiTemp";
        public const string TAG_LowTemp = "LowTemp";
        public const string TAG_PartitionList = "Partitions";
        public const string TAG_Output = "OutputNumber";
        public const string TAG_ChimePatternList = "ChimePatterns";
        public const string TAG_ArmType = "ArmType";
        public const string TAG_EnumType = "State";
        /// <summary>
        /// Tags state values; formats 1001–1003, 1008 and 1009 pair it with enumeration
        /// translation.
        /// </summary>
        public const string TAG_New_State_Change = "NewStateChange";
        public const string TAG_Number = "Number";
        public const string TAG_UserName = "UserName";
        #endregion
    }
}
