namespace GalaxyProtocolLibrary
{
    /// <summary>
    /// ConnectToPanel Parameters class
    /// </summary>
    public abstract class ConnectToPanelParameters
    {
        /// <summary>
        /// Account Number
        /// </summary>
        public const string AccountNumber = "AccountNumber";

        /// <summary>
        /// Message Category
        /// </summary>
        public const string MessageCategory = "MessageCategory";

        /// <summary>
        /// Message Type
        /// </summary>
        public const string MessageType = "MessageType";

        /// <summary>
        /// Panel ID
        /// </summary>
        public const string PanelId = "PanelId";

        /// <summary>
        /// Reserved
        /// </summary>
        public const string Reserved = "Reserved";

        /// <summary>
        /// First Version Digit
        /// </summary>
        public const string FirstVersiondigit = "FirstVersiondigit";

        /// <summary>
        /// Second Version Digit
        /// </summary>
        public const string SecondVersiondigit = "SecondVersiondigit";

        /// <summary>
        /// Third Version Digit
        /// </summary>
        public const string ThirdVersiondigit = "ThirdVersiondigit";

        /// <summary>
        /// Software Version
        /// </summary>
        public const string SoftwareVersion = "SoftwareVersion";

        /// <summary>
        /// Panel Model number
        /// </summary>
        public const string PanelModelnumber = "PanelModelnumber";
    }

    /// <summary>
    /// Remote Command Parameters class
    /// </summary>
    public abstract class RemoteCommandParameters
    {
        /// <summary>
        /// Zone Number List
        /// </summary>
        public const string ZoneNumberList = "ZoneNumberList";

        /// <summary>
        /// Zone Status List
        /// </summary>
        public const string ZoneStatusList = "ZoneStatusList";

        /// <summary>
        /// Zone Number List Line0
        /// </summary>
        public const string ZoneNumberListLine0 = "ZoneNumberListLine0";

        /// <summary>
        /// Zone Status List Line0
        /// </summary>
        public const string ZoneStatusListLine0 = "ZoneStatusListLine0";

        /// <summary>
        /// Area Number List
        /// </summary>
        public const string AreaNumberList = "AreaNumberList";

        /// <summary>
        /// Area Status List
        /// </summary>
        public const string AreaStatusList = "AreaStatusList";

        /// <summary>
        /// Output Number List
        /// </summary>
        public const string OutputNumberList = "OutputNumberList";

        /// <summary>
        /// Output Status List
        /// </summary>
        public const string OutputStatusList = "OutputStatusList";

        /// <summary>
        /// Output Number List0
        /// </summary>
        public const string OutputNumberListLine0 = "OutputNumberListLine0";

        /// <summary>
        /// Output Status List0
        /// </summary>
        public const string OutputStatusListline0 = "OutputStatusListline0";

        /// <summary>
        /// RIO Number List
        /// </summary>
        public const string RioNumberList = "RioNumberList";

        /// <summary>
        /// RIO Status List
        /// </summary>
        public const string RioStatusList = "RioStatusList";

        /// <summary>
        /// RIO Number List
        /// </summary>
        public const string RioNumberList0 = "RioNumberList0";

        /// <summary>
        /// RIO Status List
        /// </summary>
        public const string RioStatusList0 = "RioStatusList0";

        /// <summary>
        /// Zone Count
        /// </summary>
        public const string ZoneCount = "ZoneCount";

        /// <summary>
        /// Zone Count
        /// </summary>
        public const string ZoneCountLine0 = "ZoneCountLine0";

        /// <summary>
        /// Output Count
        /// </summary>
        public const string OutputCount = "OutputCount";

        /// <summary>
        /// Output Count
        /// </summary>
        public const string OutputCountLine0 = "OutputCountLine0";

        /// <summary>
        /// Area Count
        /// </summary>
        public const string AreaCount = "AreaCount";

        /// <summary>
        /// RIO Count
        /// </summary>
        public const string RIOCount = "RIOCount";

        /// <summary>
        /// Rio Count
        /// </summary>
        public const string RIOCountLine0 = "RIOCountLine0";
    }

    /// <summary>
    /// Synchronization Command Parameters class
    /// </summary>
    public abstract class SynchronizationCommandParameters
    {
        /// <summary>
        /// Synchronization Command
        /// </summary>
        public const string SynchronizationCommand = "SynchronizationCommand";
    }
    /// <summary>
    /// Area Command Parameters class
    /// </summary>
    public abstract class AreaCommandParameters
    {
        /// <summary>
        /// Area Info
        /// </summary>
        public const string AreaInfo = "AreaInfo";

        /// <summary>
        /// Area Number List
        /// </summary>
        public const string AreaNumberList = "AreaNumberList";

        /// <summary>
        /// Area Name List
        /// </summary>
        public const string AreaNameList = "AreaNameList";

        /// <summary>
        /// Message Type
        /// </summary>
        public const string MessageType = "MessageType";
    }
    /// <summary>
    /// Zone Command Parameters class
    /// </summary>
    public abstract class ZoneCommandParameters
    {
        /// <summary>
        /// Zone Info
        /// </summary>
        public const string ZoneInfo = "ZoneInfo";

        /// <summary>
        /// Zone Supervised Info
        /// </summary>
        public const string ZoneSupervisedInfo = "ZoneSupervisedInfo";

        /// <summary>
        /// ZoneType list
        /// </summary>
        public const string ZoneTypeList = "ZoneTypeList";

        /// <summary>
        /// Area Number List
        /// </summary>
        public const string AreaNumberList = "AreaNumberList";

        /// <summary>
        /// Zone Name List
        /// </summary>
        public const string ZoneNameList = "ZoneNameList";

        /// <summary>
        /// Message Type
        /// </summary>
        public const string MessageType = "MessageType";

        /// <summary>
        /// Zone Number List
        /// </summary>
        public const string ZoneNumberList = "ZoneNumberList";
    }
    /// <summary>
    /// Output Command Parameters class
    /// </summary>
    public abstract class OutputCommandParameters
    {

        /// <summary>
        /// Output Info
        /// </summary>
        public const string OutputInfo = "OutputInfo";

        /// <summary>
        /// Output Number List
        /// </summary>
        public const string OutputNumberList = "OutputNumberList";

        /// <summary>
        /// Output Name List
        /// </summary>
        public const string OutputNameList = "OutputNameList";

        /// <summary>
        /// Message Type
        /// </summary>
        public const string MessageType = "MessageType";

        /// <summary>
        /// Output Function
        /// </summary>
        public const string OutputFunction = "OutputFunction";
    }

    /// <summary>
    /// User Command Parameters class
    /// </summary>
    public abstract class UserCommandParameters
    {

        /// <summary>
        /// User Info
        /// </summary>
        public const string UserInfo = "UserInfo";

        /// <summary>
        /// Message Type
        /// </summary>
        public const string MessageType = "MessageType";

        /// <summary>
        /// User PIN code List
        /// </summary>
        public const string UserPINCodeList = "UserPINCodeList";

        /// <summary>
        /// User Name List
        /// </summary>
        public const string UserNameList = "UserNameList";
    }

    /// <summary>
    /// Alarm Response Parameters class
    /// </summary>
    public abstract class AlarmResponseParameters
    {

        /// <summary>
        /// Galaxy Event Info
        /// </summary>
        public const string GalaxyEventInfo = "GalaxyEventInfo";
    }

    /// <summary>
    /// SendKeyPad Command Parameters class
    /// </summary>
    public abstract class SendKeyPadCommandParameters
    {

        /// <summary>
        /// SendKeyPad Command
        /// </summary>
        public const string SendKeyPadCommand = "SendKeyPadCommand";
    }


}
