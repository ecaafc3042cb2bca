using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the Elevator Car Request By ID
    /// </summary>
    public class CallbyID : IMessage
    {
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public CallTypeMessageHeader MessageHeader { get; set; }

        /// <summary>
        /// Represents the TerminalID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// It represents the ID 
        /// </summary>
        public string PersonID { get; set; }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public CallbyID()
        {
            // The header always carries CallbyIDWithNack (14); the matching ack is 5 and the nack
            // is 15.
            MessageHeader = new CallTypeMessageHeader(CallByTypes.CallbyIDWithNack);
        }

        #region IMessage

        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] messageHeader = MessageHeader.Serialize();
            // The body is terminal then person ID, each ending with a pipe, e.g. "T1|123|". A null
            // value gives an empty field.
            string bodyText = TerminalID + "|" + PersonID + "|";
            return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(bodyText));
        }

        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            // Only header fields are updated from the reply; TerminalID and PersonID keep their
            // previous values.
            MessageHeader.DeSerialize(byteMsg);
        }

        #endregion IMessage
    }
}
