using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the Elevator direct odl Request
    /// </summary>
    public class DirectCall : IMessage
    {
        /// <summary>
        /// Length of the Component
        /// </summary>
        public const int MessageHeaderLength = 12;
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public CallTypeMessageHeader MessageHeader { get; set; }

        /// <summary>
        /// It represents the Terminal ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// It represents the Destination Floor
        /// </summary>
        public string DestinationFloor { get; set; }

        /// <summary>
        /// It represents the ID  
        /// </summary>
        public string PersonID { get; set; }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public DirectCall()
        {
            // The header always carries DirectCallWithNack (16); the matching ack is 7 and the
            // nack is 17.
            MessageHeader = new CallTypeMessageHeader(CallByTypes.DirectCallWithNack);
        }
        #region IMessage

        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] messageHeader = MessageHeader.Serialize();
            // Field order is terminal, destination floor, person ID, e.g. "T1|12|123|". The order
            // matters to the receiver, so keep it when adding fields.
            string bodyText = TerminalID + "|" + DestinationFloor + "|" + PersonID + "|";
            return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(bodyText));
        }
        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            // Only the header is read from the reply; DestinationFloor and the other body
            // properties are not changed.
            MessageHeader.DeSerialize(byteMsg);
        }

        #endregion IMessage
    }
}
