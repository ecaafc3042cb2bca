using System.Collections.Generic;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.VictorIntrusionResourceObjects
{
    /// <summary>
    /// This is the base class for building message format classes
    /// </summary>
    public class JournalIntrusionMessageFormat : CoreMessageFormatBase
    {
        #region Standard Tag Types and Descriptions these can be extended for any journal logging types

        /// <summary>
        /// Message Tags.
        /// To enable translation for journal messages,you need to implement the following.<br></br>
        /// 1. Define a constant format tag in JournalMessageFormat class where tag name should be where tag name should be the same as defined in the database
        /// 2. Build the message in proper format for eg:'{0} on {1}'
        /// 3. Fill MessageItemTags with tag in your class for eg:new FormatTagData(TAG_ObjectName,LogFormatTranslationOptions.TranslateString)
        /// 4. Pass all the required tag in the constructor which calls BuilJournalMessage for e.g constructor JournalIntrusionMessageFormatString1001(tag1,tag2)
        /// 5. Send the object &lt;you message type&gt;2("TAG_OBJECTNAME","Object name Message") from the module
        /// <br></br>
        /// NOTE: The object will be translated only once on the database before it goes for send.
        /// </summary>

        /// <summary>
        /// JournalIntrusion Message Format format tag DateTime 
        /// </summary>
        public const string TAG_DateTime = "DateTime";

        /// <summary>
        /// JournalIntrusion Message Format format tag Message 
        /// </summary>
        public const string TAG_Message = "Message";

        /// <summary>
        /// JournalIntrusion Message Format format tag Object Type
        /// </summary>
        public const string TAG_ObjectType = "ObjectType";

        /// <summary>
        /// JournalIntrusion Message Format format tag primary object type
        /// </summary>
        public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";

        /// <summary>
        /// JournalIntrusion Message Format format tag Secondary object type
        /// </summary>
        public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";

        /// <summary>
        /// Duration of bypass
        /// </summary>
        public const string TAG_Duration = "Duration";

        /// <summary>
        /// Thermostat Type
        /// </summary>
        public const string TAG_ThermostatType = "ThermostatType";

        /// <summary>
        /// Temperature Unit
        /// </summary>
        public const string TAG_TempUnit = "TempUnit";

        /// <summary>
        /// Thermostat  number
        /// </summary>
        public const string TAG_ThermostatNumber = "ThermostatNumber";

        /// <summary>
        /// High Temperature Type
        /// </summary>
        public const string TAG_HighTempType = "HighTempType";

        /// <summary>
        /// Low temperatureType
        /// </summary>
        public const string TAG_LowTempType = "LowTempType";

        /// <summary>
        /// High Temperature
        /// </summary>
        public const string TAG_HiTemp = "HiTemp";

        /// <summary>
        /// Low Temperature
        /// </summary>
        public const string TAG_LowTemp = "LowTemp";

        /// <summary>
        /// Partition List
        /// </summary>
        public const string TAG_PartitionList = "Partitions";

        /// <summary>
        /// Output Number
        /// </summary>
        public const string TAG_Output = "OutputNumber";

        /// <summary>
        /// Chime Pattern List
        /// </summary>
        public const string TAG_ChimePatternList = "ChimePatterns";

        /// <summary>
        /// Arm Type
        /// </summary>
        public const string TAG_ArmType = "ArmType";

        /// <summary>
        /// Enum Type
        /// </summary>
        public const string TAG_EnumType = "State";

        /// <summary>
        /// New State Change
        /// </summary>
        public const string TAG_New_State_Change = "NewStateChange";

        /// <summary>
        /// Number
        /// </summary>
        public const string TAG_Number = "Number";

        /// <summary>
        /// User Name
        /// </summary>
        public const string TAG_UserName = "UserName";
        #endregion Standard Tag Types and Descriptions these can be extended for any journal logging types
    }
}
