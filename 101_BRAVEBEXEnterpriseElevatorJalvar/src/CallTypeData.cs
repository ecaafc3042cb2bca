using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Represents a message for the call types
    /// </summary>
    public class CallTypeData
    {
        /// <summary>
        /// Terminal ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// Call Type
        /// </summary>
        public CallType CallType { get; set; }

        /// <summary>
        /// User Number
        /// </summary>
        public string UserNumber { get; set; }

        /// <summary>
        /// Person ID
        /// </summary>
        public string PersonID { get; set; }

        /// <summary>
        /// Profile Name
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Destination Floor
        /// </summary>
        public string DestinationFloor { get; set; }
    }
}
