namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Live reporting format for failed car allocation.
    /// </summary>
    public class LiveReportingFailedCarAllocation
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
        /// Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Reader/Panel address
        /// </summary>
        public string TiD { get; set; }

        /// <summary>
        /// Zone
        /// </summary>
        public string Zone { get; set; }

        /// <summary>
        /// Floor
        /// </summary>
        public string Floor { get; set; }

        /// <summary>
        /// SOM
        /// </summary>
        public string SOM { get; set; }

        /// <summary>
        /// Reason
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Card type.
        /// </summary>
        public string CardType { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// Personal Identification Number
        /// </summary>
        public string PIN { get; set; }

        /// <summary>
        /// Card Number
        /// </summary>
        public string CardNumber { get; set; }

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
    }
}
