using System;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects
{
    #region CardFormatTypeEnum
    /// <summary>
    /// Contains the Format Type for the card
    /// </summary>
    public enum CardFormatTypeEnum
    {
        /// <summary>
        /// Pure WIEGAND Card
        /// </summary>
        [EnumMember]PureWiegand = 1,
        /// <summary>
        /// Generic WIEGAND Card
        /// </summary>
        [EnumMember]GenericWiegand = 2, 
        /// <summary>
        /// Decimal Card
        /// </summary>
        [EnumMember]Decimal = 3,
        // Members named by 048, 100, 102 and 073 (one enum with every member its callers name).
        [EnumMember]Bit26 = 4,
        [EnumMember]Bit26VHID = 5,
        [EnumMember]BitCustom = 6,
        [EnumMember]FixedWieg56 = 7,
        [EnumMember]FixedWieg64 = 8,
        [EnumMember]FormatA = 9,
        [EnumMember]FormatB = 10,
        [EnumMember]Proprietary = 11,
        [EnumMember]Standard = 12,
        [EnumMember]Wiegand40Bit = 13,
    }
    #endregion

    #region RiseTypeEnum
    /// <summary>
    /// Contains the Rise Type
    /// </summary>
    public enum RiseTypeEnum
    {
        /// <summary>
        /// Low Rise
        /// </summary>
        [EnumMember]Low = 1,
        /// <summary>
        /// Middle Rise
        /// </summary>
        [EnumMember]Mid = 2,
        /// <summary>
        /// High Rise
        /// </summary>
        [EnumMember]High = 3,
        /// <summary>
        /// Sky Rise
        /// </summary>
        [EnumMember]Sky = 4,
        /// <summary>
        /// Shuttle
        /// </summary>
        [EnumMember]Shuttle = 5,
    }
    #endregion

    #region ProtocolVersionEnum
    /// <summary>
    /// ProtocolVersionEnum
    /// </summary>
    public enum ProtocolVersionEnum
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        [EnumMember]Unknown = 0, 
        /// <summary>
        /// Old System.
        /// </summary>
        [EnumMember]Old = 1, 
        /// <summary>
        /// New System.
        /// </summary>
        [EnumMember]New = 2,
        // Versions named by 101, 102 and 073.
        [EnumMember]v10 = 3,
        [EnumMember]SAE = 4,
        [EnumMember]XML = 5,
        [EnumMember]OneHundredTwenty = 6,
        [EnumMember]TwoHundredTwenty = 7,
        [EnumMember]Version_2 = 8
    }
    #endregion

    #region LiveReportingStatusEnum

    /// <summary>
    ///LiveReportingStatusEnum
    /// </summary>
    public enum LiveReportingStatusEnum
    {
        /// <summary>
        /// Live Reporting status is Unknown
        /// </summary>
        [EnumMember]Unknown = 0,

        /// <summary>
        /// Live Reporting status is Offline
        /// </summary>
        [EnumMember]Offline = 1,
        /// <summary>
        /// Live Reporting status is Online
        /// </summary>
        [EnumMember]Online = 2,
        // Members named by 048, 100, 102 and 073 (one enum with every member its callers name).
        [EnumMember]Registered = 3,
    }

    #endregion

    #region CallTypeStatusEnum

    /// <summary>
    ///CallTypeStatusEnum
    /// </summary>
    public enum CallTypeStatusEnum
    {
        /// <summary>
        /// UnRestricted Call type Port is Unknown
        /// </summary>
        [EnumMember]Unknown = 0,

        /// <summary>
        /// UnRestricted Call type Port is Offline
        /// </summary>
        [EnumMember]Offline = 1,
        /// <summary>
        /// UnRestricted Call type Port is Online
        /// </summary>
        [EnumMember]Online = 2,
        // Members named by 048, 100, 102 and 073 (one enum with every member its callers name).
        [EnumMember]OFFLINE = Offline,
        [EnumMember]ONLINE = Online,
        [EnumMember]Default = 3,
        [EnumMember]NotRegistered = 4,
    }

    #endregion

    #region CallTypeMsg

    /// <summary>
    /// <see cref="CallTypeMsg"/>
    /// </summary>
    public enum CallTypeMsg
    {
        /// <summary>
        /// Unknown 
        /// </summary>
        [EnumMember]Unknown = 0,

        /// <summary>
        /// CallByProfile
        /// </summary>
        [EnumMember]CallByProfile = 1,

        /// <summary>
        /// CallByID
        /// </summary>
        [EnumMember]CallByID = 2,

        /// <summary>
        /// DirectCall
        /// </summary>
        [EnumMember]DirectCall = 3,

        /// <summary>
        /// UnrestrictedZone_Matrix Message
        /// </summary>
        [EnumMember]UnrestrictedZoneMatrix = 4,
        // Members named by 048, 100, 102 and 073 (one enum with every member its callers name).
        [EnumMember]CallbyID = CallByID,
    }

    #endregion

    #region PersonnelSyncState
    /// <summary>
    /// <see cref="PersonnelSyncState"/>
    /// </summary>
    public enum PersonnelSyncState
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        [EnumMember]Unknown = 0, 

        /// <summary>
        /// Start synchronization.
        /// </summary>
        [EnumMember]StartSynchronization = 1, 

        /// <summary>
        ///Synchronizing.
        /// </summary>
        [EnumMember]Synchronizing = 2, 

        /// <summary>
        /// Finished synchronization.
        /// </summary>
        [EnumMember]FinishedSynchronization = 3, 

        /// <summary>
        /// Synchronization fault.
        /// </summary>
        [EnumMember]SynchronizationFault = 4,
        // Members named by 048, 100, 102 and 073 (one enum with every member its callers name).
        [EnumMember]InProgress = Synchronizing,
        [EnumMember]SyncCompleted = FinishedSynchronization,
        [EnumMember]SyncDone = FinishedSynchronization,
        [EnumMember]Successful = FinishedSynchronization,
        [EnumMember]Failed = SynchronizationFault,
        [EnumMember]SyncFailed = SynchronizationFault,
        [EnumMember]None = 5,
        [EnumMember]NotAvailable = 6,
        [EnumMember]NotSynced = 7,
        [EnumMember]NoEvent = 8,
        [EnumMember]SynchronizingFull = 9,
        [EnumMember]SynchronizingDelta = 10,
        [EnumMember]GetSchedule = 11,
        [EnumMember]SendSchedule = 12,
        [EnumMember]AbortSchedule = 13,
        // 073 hides Synchronize while an elevator is Completed, as while it is Synchronizing: not a finished synchronization.
        [EnumMember]Completed = 14,
    }
    #endregion

    #region CardSwipe
    /// <summary>
    /// <see cref="CardSwipe"/>
    /// </summary>
    public enum CardSwipe
    {
        /// <summary>
        /// The card was accepted by the system.
        /// </summary>
        [EnumMember]CardAdmitted = 0,

        /// <summary>
        /// The card was rejected by the system.
        /// </summary>
        [EnumMember]CardRejected = 1,

        /// <summary>
        /// An invalid card was presented to the system.
        /// </summary>
        [EnumMember]InvalidCard = 2,

        /// <summary>
        /// DoubleSwip
        /// </summary>
        [EnumMember]DoubleSwipe = 3,
        // Named by 102 (the event server's card-swipe validation message).
        [EnumMember]CardSwipeValidationResult = 4,
    }
    #endregion

    #region EmergencyReCallStateEnum
    /// <summary>
    /// Contains the Emergency ReCall state
    /// </summary>
    public enum EmergencyReCallStateEnum
    {
        /// <summary>
        /// Off Emergency Recall state.
        /// </summary>
        [EnumMember]Off = 0, 
        
        /// <summary>
        /// On Emergency Recall state.
        /// </summary>
        [EnumMember]On = 1, 

        /// <summary>
        /// Emergency Recall State is Unknown.
        /// </summary>
        [EnumMember]Unknown = 2,
        // Members named by 048, 100, 102 and 073 (one enum with every member its callers name).
        [EnumMember]Activated = On,
        [EnumMember]EmergencyRecallIsON = On,
        [EnumMember]DeActivated = Off,
        [EnumMember]Failed = 3,
        [EnumMember]Failure = Failed,
    }
    #endregion

    #region CardRejectAction
    /// <summary>
    /// <see cref="CardRejectAction"/>
    /// <remarks>
    /// The names in that enum type are specified in the documentation 
    /// by Jalvaro we follow their convention.
    /// </remarks>
    /// </summary>
    public enum CardRejectAction
    {
        /// <summary>
        /// The first action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_1 = 0,

        /// <summary>
        /// The second action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_2 = 1,

        /// <summary>
        /// The third action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_3 = 2,

        /// <summary>
        /// The fourth action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_4 = 3,

        /// <summary>
        /// The fifth action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_5 = 4,

        /// <summary>
        /// The sixth action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_6 = 5,

        /// <summary>
        /// The seventh action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_7 = 6,

        /// <summary>
        /// The eigth action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_8 = 7,

        /// <summary>
        /// The ninth action attribute.
        /// </summary>
        [EnumMember]ActionAttribute_9 = 8,
    }
    #endregion
}
