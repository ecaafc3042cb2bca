namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
    /// <summary>
    /// This TK floor status defines floor as Normal/Secure/Unsecure.
    /// </summary>
    public enum FloorStatus
    {
        /// <summary>
        /// Members take implicit values from 0, so Normal is what an unset field holds.
        /// </summary>
        Normal,
        Secure,
        Unsecure,
        // the monitor states LanlaVelFloor.MonitorState names
        AccessAndEgress,
        AccessOnly,
        Disabled
    }

    /// <summary>
    /// This TK kiosk position defines a kiosk floor as SIDE_NONE/FRONT/REAR
    /// </summary>
    public enum KIOSK_SIDE
    {
        /// <summary>
        /// SIDE_NONE is 0 and is the default side.
        /// </summary>
        SIDE_NONE,
        FRONT,
        REAR
    }

    /// <summary>
    /// Kiosk state Unknown/Online/Offline
    /// </summary>
    public enum KioskState
    {
        /// <summary>
        /// Unknown is 0, so a state never set reads as Unknown.
        /// </summary>
        Unknown,
        Online,
        Offline
    }

    /// <summary>
    /// The ES Monitor state indicating Communication status.
    /// </summary>
    public enum DRATENEXMonitorState
    {
        Unknown,
        Online,
        Offline
    }
}
