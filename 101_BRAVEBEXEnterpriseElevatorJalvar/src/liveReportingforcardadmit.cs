namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// LIVE reporting format for Card admit.
    /// </summary>
    public class LiveReportingforCardAdmit
    {
        /// <summary>
        /// Action
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Card type.
        /// </summary>
        public string cardType { get; set; }

        /// <summary>
        /// Card Number
        /// </summary>
        public string cardNumber { get; set; }

        /// <summary>
        /// Reader/panel address.
        /// </summary>
        public string tid { get; set; }

        /// <summary>
        /// Department
        /// </summary>
        public string dept { get; set; }

        /// <summary>
        /// Reason for Alarm.
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Personnel ID
        /// </summary>
        public string PersonalNo { get; set; }

        /// <summary>
        /// Last Name
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// first Name
        /// </summary>
        public string firstname { get; set; }

        /// <summary>
        /// ID 
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// From
        /// </summary>
        public string from { get; set; }

        /// <summary>
        /// To
        /// </summary>
        public string to { get; set; }

        /// <summary>
        /// Date
        /// </summary>
        public string date { get; set; }

        /// <summary>
        /// Time
        /// </summary>
        public string time { get; set; }
    }
}
