/*
 * Shared enumerations for input, device, panel and queue kinds, arm modes, operations and journal
 * entries, plus a parameterless Signal delegate.
 */
namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    public enum GalaxyInputTypes
    {
        /// <summary>
        /// Later members count up from 1, so Wireless is 8.
        /// </summary>
        BatteryLow = 1, 
        PowerFail , 
        Tamper, 
        AuxTamper, 
        WallTamper, 
        TelephoneLine, 
        CommFail, 
        Wireless
    }

    public enum GalaxyDeviceTypes
    {
        /// <summary>
        /// RIO starts at 0, so RFRIO is 1 and MainBoard is 2.
        /// </summary>
        RIO = 0,
        RFRIO,
        MainBoard
    }

    public enum PanelTypeLiteEnum
    {
        /// <summary>
        /// Unknown is 0, which is also the default of an uninitialised field of this type.
        /// </summary>
        Unknown = 0,
        GD48 = 1,
        GD96 = 2,
        GD264 = 3,
        GD520 = 4
    }

    public enum ArmMode
    {
        Arm = 0,
        ForceArm = 1,
        DisArm = 2
    }

    public enum OperationEnums
    {
        Synchronization = 1,
        Communication = 2,
        FirmwareDownload = 3,
        ImportConfiguration = 4,
        Unknown = 5
    }

    public enum ComOperationEnums
    {
        Communication = 1,
        Unknown = 2
    }

    public enum QueueIdentifierEnum
    {
        SendQueue = 1,
        RecceiveQueue = 2,
        DatabaseQueue = 3,
        AlarmSendQueue = 4,
        AlarmReceiveQueue = 5,
        ZoneQueue = 6
    }

    public enum JournalType
    {
        Zone = 1,
        Partition =2,
        Output = 3,
        Panel = 4,
        SecondaryDevice = 5
    }
    /// <summary>
    /// A parameterless callback with no return value.
    /// </summary>
    public delegate void Signal();
}
