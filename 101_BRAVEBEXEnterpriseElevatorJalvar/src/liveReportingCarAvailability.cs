namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Live reporting format for car availability.
    /// </summary>
    public class LiveReportingCarAvailability
    {
        /// <summary>
        /// Bank Name
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// Date And time
        /// </summary>
        public string DateAndTime { get; set; }

        /// <summary>
        /// Car
        /// </summary>
        public string Car { get; set; }

        /// <summary>
        /// State
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// SOM Code
        /// </summary>
        public string SOM_Code { get; set; }

        /// <summary>
        /// SOM Name
        /// </summary>
        public string SOM_Name { get; set; }
    }
}
