namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// LIVE reporting format for availability.
    /// </summary>
    public class LiveReportingAvailability
    {
        /// <summary>
        /// Car
        /// </summary>
        public string car { get; set; }

        /// <summary>
        /// State
        /// </summary>
        public string state { get; set; }

        /// <summary>
        /// SOM Code
        /// </summary>
        public string Som_code { get; set; }

        /// <summary>
        /// SOM Name
        /// </summary>
        public string Som_name { get; set; }
    }
}
