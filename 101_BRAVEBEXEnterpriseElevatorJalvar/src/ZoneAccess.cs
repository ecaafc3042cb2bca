namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Class to denote the zone access.
    /// </summary>
    public class ZoneAccess
    {
        /// <summary>
        /// Personnel ID.
        /// </summary>
        public string PersonID { get; set; }

        /// <summary>
        /// Always zone access.
        /// </summary>
        public string Always { get; set; }

        /// <summary>
        /// No zone access.
        /// </summary>
        public string None { get; set; }
    }
}
