namespace BRAVEBEX.Enterprise.Server.ElevatorServerComponent
{
    /// <summary>
    /// Enum for subcode of journal.
    /// </summary>
    public enum JounalLogActionSubCode
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Synchronize
        /// </summary>
        Synchronize = 1,

        /// <summary>
        /// Bypassed
        /// </summary>
        Bypass = 2,

        /// <summary>
        /// Reset
        /// </summary>
        Reset = 3,

        /// <summary>
        /// Activate
        /// </summary>
        Activate = 4,

        /// <summary>
        /// Deactivate
        /// </summary>
        Deactivate = 5,

        /// <summary>
        /// Disarm
        /// </summary>
        Disarm = 6,

        /// <summary>
        /// Arm
        /// </summary>
        Arm = 7,

        // members the Veldadex (063) and BelreRen (064) drivers name
        Manual = 8,
        Automatic = 9,
        // members the OTIS driver (117) names
        ManualActionGainControlNone = 10,
        ManualActionGainControlSecure = 11,
        ManualActionGainControlUnsecureNone = 12,
        ManualActionGainControlUnsecureNoAccess = 13
    }
}
