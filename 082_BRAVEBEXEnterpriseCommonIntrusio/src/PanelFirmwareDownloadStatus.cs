namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Panel Firmware Download Status
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public enum PanelFirmwareDownloadStatus
    {
        /// <summary>
        /// Panel elegible to download firmware
        /// </summary>
        [EnumMember]
        NotStarted = 0,

        /// <summary>
        /// Firmware Download initiation
        /// </summary>
        [EnumMember]
        Initiate,

        /// <summary>
        /// Downloading Firmware
        /// </summary>
        [EnumMember]
        Download,

        /// <summary>
        /// Download Firmware fail due file lost
        /// </summary>
        [EnumMember]
        FileLost,

        /// <summary>
        /// Download Firmware fail due to time out
        /// </summary>
        [EnumMember]
        Timeout,

        /// <summary>
        /// Firmware Download Success.
        /// </summary>
        [EnumMember]
        Success,

        /// <summary>
        /// Download Firmware failed.
        /// </summary>
        [EnumMember]
        Failure,

        /// <summary>
        /// Firmware may have aborted due to channel disconnected.
        /// </summary>
        [EnumMember]
        Aborted,

        /// <summary>
        /// Sending SMS failed while downloading
        /// </summary>
        [EnumMember]
        SendSmsFail,

        /// <summary>
        /// Panel Firmware may be successful in the legacy way
        /// </summary>
        [EnumMember]
        LegacySuccess,

        /// <summary>
        /// Panel retired
        /// </summary>
        [EnumMember]
        Retire
    }
}
