/*
 * Declares data-contract enums for firmware download status, communication trouble, connection
 * type and import status, all serialized under the IntrusionLiteObjects namespace. Members marked
 * EnumMember take part in data-contract serialization. Their numbers come from declaration order,
 * except in the communication-trouble and connection-type enums, which set values explicitly.
 */
using System.Runtime.Serialization;
using JALBERIO.Unified.Client.Core.Misc;

namespace IntrusionLiteObjects
{
    /// <summary>
    /// Intrusion panel/firmware copy status enum
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum FirmwareDownloadStatusLiteEnum : int
    {
        [EnumMember]
        NotStarted,

        [EnumMember]
        Initiate,

        [EnumMember]
        Download,

        [EnumMember]
        FileLost,

        [EnumMember]
        Timeout,

        [EnumMember]
        Success,

        [EnumMember]
        Failure,

        [EnumMember]
        Aborted,

        [EnumMember]
        SendSmsFail,

        [EnumMember]
        LegacySuccess,

        /// <summary>
        /// Retire is last, so declaration order gives it the value 10. Inserting a member earlier
        /// would shift the values of every member after it.
        /// </summary>
        [EnumMember]
        Retire
    }

    /// <summary>
    /// Communication trouble enum
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum CommunicationTroubleLiteEnum : int
    {
        [EnumMember]
        Unknown = 0,

        [EnumMember]
        CommunicationTrouble = 1,

        /// <summary>
        /// Explicit numbers make a value independent of its position. Telco1Fault is 15 although it
        /// is declared third.
        /// </summary>
        [EnumMember]
        Telco1Fault = 15,

        [EnumMember]
        Telco2Fault = 14,

        [EnumMember]
        LongRangeRadio = 13,

        [EnumMember]
        FailToCommunicate = 2,

        [EnumMember]
        LossOfRadioSupervision = 12,

        [EnumMember]
        LossOfCentralPolling = 11,

        [EnumMember]
        GsipReceiverTrouble = 7,

        [EnumMember]
        TelephoneLineMonitoringTrouble = 6,

        [EnumMember]
        PrinterOffline = 5,

        [EnumMember]
        GsmTrouble = 4,

        [EnumMember]
        EthernetTrouble = 3,

        [EnumMember]
        SimLockTrouble = 8,

        [EnumMember]
        AllReceiverNotAvailableStatus = 9,

        [EnumMember]
        AllReceiverSupervisionTrouble = 10,

        [EnumMember]
        Normal = 16,
        // named by the panel add-in (127) in its health maps; the panel reports none of them, so they take values outside its range
        MissingArcReceiver1 = 1000,
        /// <summary>
        /// Has no EnumMember attribute, like the other members numbered from 1000. It is therefore
        /// outside the data contract, and the data-contract serializer rejects such a value.
        /// </summary>
        MissingArcReceiver2 = 1001,
        IpPath2Trouble = 1002,
        GprsPath = 1003,
        GsmNetwork = 1004,
        IpPath1Trouble = 1005,
        PhonePath1 = 1006,
        PhonePath2 = 1007,
        RadioPath = 1008
    }
    /// <summary>
    /// Connection type enum
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ConnectionTypeLiteEnum : int
    {
        /// <summary>
        /// TCP is fixed at 0, and None and Serial follow as 1 and 2.
        /// </summary>
        [EnumMember]
        TCP = 0,

        [EnumMember]
        None,

        [EnumMember]
        Serial,
    }

    #region ImportStatusRecordLite enums

    /// <summary>
    /// ImportStatusRecord lite enum
    /// </summary>
    [DataContract(Namespace = "IntrusionLiteObjects")]
    public enum ImportStatusLiteEnum : int
    {
        /// <summary>
        /// Unknown takes 0, which is also what an unset field of this type holds.
        /// </summary>
        [EnumMember]
        Unknown,

        [EnumMember]
        ImportStarted,

        [EnumMember]
        ImportInProgress,

        [EnumMember]
        ImportFailed,

        [EnumMember]
        ImportCompleted
    }
    #endregion
}
