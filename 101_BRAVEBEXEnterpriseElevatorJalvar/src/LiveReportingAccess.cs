namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Live reporting format for access.
    /// </summary>
    public class LiveReportingAccess
    {
        /// <summary>
        /// Bank Name
        /// </summary>
        public string BankName { get; set; }

        /// <summary>
        /// Action
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Date And time
        /// </summary>
        public string DateAndTime { get; set; }

        /// <summary>
        /// Origin
        /// </summary>
        public string Origin { get; set; }

        /// <summary>
        /// Destination
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// First Name
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Last Name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Department
        /// </summary>
        public string Dept { get; set; }

        /// <summary>
        /// Personnel ID
        /// </summary>
        public string PersonalNo { get; set; }

        /// <summary>
        /// Individual ID
        /// </summary>
        public string IndividualID { get; set; }
    }
}
