namespace ITV2ProtocolLibrary
{
    /// <summary>
    /// Which packed form MessageHelper reads or writes: 4 bytes date and time, 2 bytes date, or
    /// 2-3 bytes time.
    /// </summary>
    public enum Itv2ProtocolDateTimeType
    {
        DateAndTime = 0,
        Date = 1,
        Time = 2
    }

    /// <summary>
    /// Encryption mode the panel reports in Open Session (its last data byte).
    /// </summary>
    public enum EncryptionType
    {
        None = 0,
        Type1 = 1,
        Type2 = 2
    }

    /// <summary>
    /// Device type byte of Open Session (its first data byte).
    /// </summary>
    public enum Itv2PanelDeviceTypeEnum : byte
    {
        MotionLevel2Device = 0,
        CrossFire = 1
    }

    public enum Itv2ProtocolCommunicationStatusEnum
    {
        ConnectionEstablished = 1
    }

    /// <summary>
    /// Zone definition codes of section 001, one byte per zone; parsed values are reported by
    /// name, so the names are the ones the server's zone definition enum uses, with the same numbers
    /// (a null zone, the panel's unused zone, is the server's Disabled, which a synchronization
    /// creates no zone for). A code not named here is not stored by the server, nor written back.
    /// </summary>
    public enum ZoneDefinitions
    {
        Disabled = 0x00
    }

    /// <summary>
    /// Event buffer ids (1 to 3) of the event buffer requests.
    /// </summary>
    public enum BufferId : byte
    {
        LifeStyleBufferEvent = 0x02
    }

    /// <summary>
    /// Response code byte of a Command Response (0x0502).
    /// </summary>
    public enum CommandResponseCode
    {
        Success = 0x00,
        CanNotExitConfiguration = 0x01,
        InvalidProgrammingType = 0x02,
        IncorrectProgrammingMode = 0x03,
        InvalidAccessCode = 0x04,
        AccessCodeRequired = 0x05,
        SystemPartitionBusy = 0x06,
        InvalidPartition = 0x07,
        FunctionNotAvailable = 0x08,
        UnsupportedModule = 0x09,
        InternalError = 0x0A,
        InvalidSignalType = 0x0B,
        NoTroublesPresentForRequestedType = 0x0C,
        NoRequestedAlarmsFound = 0x0D,
        InvalidDeviceModule = 0x0E,
        InvalidTroubleType = 0x0F,
        CommandTimeOut = 0x10
    }

    /// <summary>
    /// Error code byte of a Command Error (0x0501).
    /// </summary>
    public enum CommandErrorCode
    {
        CommandLengthWrong = 0x01,
        UnknownUnsupported = 0x02,
        WrongSequenceNumber = 0x03,
        NonResponsivePanel = 0x04,
        InvalidPassThroughCommand = 0x05,
        InvalidDestination = 0x06,
        InvalidInactiveSession = 0x07,
        InsufficientBuffSize = 0x08,
        SystemLockedOut = 0x09,
        UnknownUnsupportedSubCommand = 0x0A,
        PowerUpShuntInEffect = 0x0B
    }

    /// <summary>
    /// Communication troubles reported in the system trouble bits (names are the dictionary keys).
    /// </summary>
    public enum CommunicationTroubleEnum
    {
        TelephoneLineMonitoringTrouble,
        SimLockTrouble,
        GsmTrouble,
        EthernetTrouble,
        AllReceiverNotAvailableStatus
    }

    /// <summary>
    /// Arm type byte of the Arm/Disarm notification; the names are what the server compares.
    /// </summary>
    public enum Itv2ProtocolArmTypes : byte
    {
        DISARM = 0x00,
        STAY = 0x01,
        AWAY = 0x02,
        FORCED_STAY = 0x03,
        FORCED_AWAY = 0x04,
        ANY_STAY = 0x05,
        USER_CLOSING = 0x06,
        EXIT_DELAY = 0x07,
        EXIT_DELAYPLUSSTAY = 0x08,
        ARM_AND_SPECIAL_1 = 0x09,
        ARM_AND_SPECIAL_2 = 0x0A,
        UNKNOWN1 = 0x0B,
        UNKNOWN2 = 0x0C
    }

    /// <summary>
    /// Method byte of the Arm/Disarm notification, reported as it arrives.
    /// </summary>
    public enum Itv2ProtocolArmDisarmMethod : byte
    {
    }

    public enum Itv2LifeStyleZoneStatusEnum : byte
    {
        ZoneClosed = 0x00,
        ZoneOpen = 0x01
    }

    /// <summary>
    /// Event reporting (ELS) type of the event reporting configuration: 1 zone open/close,
    /// 2 life style events.
    /// </summary>
    public enum EventType : byte
    {
        ZoneOpenClose = 0x01,
        LifeStyleEvents = 0x02
    }

    /// <summary>
    /// Panel programming lead in/out fields, reported as they arrive.
    /// </summary>
    public enum Itv2PanelProgrammingTypeEnum : byte
    {
    }

    public enum Itv2PanelProgrammingModeEnum : byte
    {
    }

    public enum Itv2PanelProgrammingLeadInOutAccessEnum : byte
    {
    }

    /// <summary>
    /// Category of a panel event buffer notification. The parser takes the first byte of the
    /// event code and looks it up by its hex text (0x14 -> "14"), so each value is the decimal
    /// reading of that text. The bytes are the ones 144's event handlers expect at the top of
    /// their event codes (zone alarm 0x01xxxx, its restore 0x02xxxx, tamper 0x05xxxx, ...).
    /// TestEventRestore has no code in the tree; it takes the byte after TestEvent's.
    /// </summary>
    public enum EventsCategoryEnum
    {
        AlarmNotification = 1,
        AlarmRestore = 2,
        TamperNotification = 5,
        TamperRestore = 6,
        FaultNotification = 7,
        FaultRestore = 8,
        DeviceBatteryLow = 9,
        DeviceBatteryLowRestore = 10,
        PanelTrouble = 14,
        PanelTroubleRestore = 15,
        ModuleTrouble = 16,
        ModuleTroubleRestore = 17,
        ProgramChange = 21,
        ProgramChangeRestore = 22,
        TestEvent = 23,
        TestEventRestore = 24
    }

    /// <summary>
    /// Cursor type byte of the LCD cursor notification, reported as it arrives.
    /// </summary>
    public enum CursorType : byte
    {
    }

    /// <summary>
    /// Zone attribute "audible": like PulsedOrSteady, a non-zero value sets the bit.
    /// </summary>
    public enum AudibleOrSilent
    {
        Silent = 0,
        Audible = 1
    }

    /// <summary>
    /// Activation type byte of the command output message, reported as it arrives.
    /// </summary>
    public enum ActivationType : byte
    {
    }

    public static class Constants
    {
        /// <summary>
        /// DeviceSource value of a request made by the panel simulator.
        /// </summary>
        public const string Simulator = "Simulator";
    }

    /// <summary>
    /// Byte offsets in a message payload that starts with a length-prefixed partition, and in a
    /// firmware data packet (block hi/lo, length hi/lo, then data).
    /// </summary>
    public static class Itv2ProtocolMessageDefaultOffset
    {
        public const int LengthOfPartition = 0;
        public const int Partition = 1;
        public const int FirmwareBlockInfoOffset1 = 0;
        public const int FirmwareBlockInfoOffset2 = 1;
        public const int FirmwareBlockInfoOffset3 = 2;
        public const int FirmwareBlockInfoOffset4 = 3;
    }

    /// <summary>
    /// Offset of the next field: right after a field of the given length (default one byte).
    /// </summary>
    public static class FixedOffset
    {
        public static int Index(int offset, int length = 1)
        {
            return offset + length;
        }
    }

    /// <summary>
    /// Keys of the dictionaries the messages return; each key is its member name.
    /// </summary>
    public static class Itv2ProtocolResponseKeyConstants
    {
        public const string Access = "Access";
        public const string Category = "Category";
        public const string CommunicationStatus = "CommunicationStatus";
        public const string Count = "Count";
        public const string DeviceID = "DeviceID";
        public const string DeviceMacAddress = "DeviceMacAddress";
        public const string DeviceType = "DeviceType";
        public const string EventCode = "EventCode";
        public const string Flags = "Flags";
        public const string Index = "Index";
        public const string KeyUsedTODecrypt = "KeyUsedTODecrypt";
        public const string Mode = "Mode";
        public const string ModuleNumber = "ModuleNumber";
        public const string NewRemoteKeyReceived = "NewRemoteKeyReceived";
        public const string PanelProgrammingType = "PanelProgrammingType";
        public const string Partition = "Partition";
        public const string PostDecruptionReceivedData = "PostDecruptionReceivedData";
        public const string PreDecryptionReceivedData = "PreDecryptionReceivedData";
        public const string ProtocolVersion = "ProtocolVersion";
        public const string RxBuffer = "RxBuffer";
        public const string SWVersion = "SWVersion";
        public const string Status = "Status";
        public const string TimeStamp = "TimeStamp";
        public const string TxBuffer = "TxBuffer";
        public const string UserCode = "UserCode";
        public const string ZoneNumber = "ZoneNumber";
    }

    /// <summary>
    /// Keys of the parameter dictionaries callers give the messages.
    /// </summary>
    public static class ITV2ProtocolRequestKeyConstants
    {
        public const string AccessCode = "AccessCode";
        public const string ArmMode = "ArmMode";
        public const string Partition = "Partition";
        public const string PartitionNumber = "PartitionNumber";
        public const string SubSection = "SubSection";
    }

    /// <summary>
    /// Keys of the section read/write parameter dictionaries.
    /// </summary>
    public static class ITv2ProtocolSectionRWKeyConstants
    {
        public const string SectionNumber = "SectionNumber";
        public const string Index = "Index";
        public const string Count = "Count";
    }
}
