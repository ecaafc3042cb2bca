namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Class denoting unrestricted zone access.
    /// </summary>
    public class UnrestrictedZoneAccess
    {
        /// <summary>
        /// Packet Id
        /// </summary>
        public int PacketID { get; set; }

        /// <summary>
        /// TerminalId
        /// </summary>
        public int TerminalID { get; set; }

        /// <summary>
        /// Access Allow Template
        /// </summary>
        public string AccessAllowTemplate { get; set; }

        /// <summary>
        /// Unrestricted Call Type
        /// </summary>
        public int JalvaroUnrestrictedCallType { get; set; }
    }
}
