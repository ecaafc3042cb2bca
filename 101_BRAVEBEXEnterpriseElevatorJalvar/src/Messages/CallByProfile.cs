using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the Elevator Request Car by Profile
    /// </summary>
    public class CallbyProfile : IMessage
    {
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public CallTypeMessageHeader MessageHeader { get; set; }

        /// <summary>
        /// Represents a message for the Terminal ID
        /// </summary>
        public string TerminalID { get; set; }

        /// <summary>
        /// Represents a message for the Profile Name
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Represents a message for the User Number
        /// </summary>
        public string UserNumber { get; set; }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public CallbyProfile()
        {
            // The header always carries CallByProfileWithNack (12); the reply is expected to carry
            // an ack (3) or nack (13) type.
            MessageHeader = new CallTypeMessageHeader(CallByTypes.CallByProfileWithNack);
        }

        #region IMessage

        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] messageHeader = MessageHeader.Serialize();
            // The body fields are in the order terminal, profile, user, each ending with a pipe. A
            // null field becomes an empty field, e.g. "T1||5|".
            string bodyText = TerminalID + "|" + ProfileName + "|" + UserNumber + "|";
            return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(bodyText));
        }

        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            // Only the header, with any error code and message, is read from the reply; the body
            // properties are not filled in.
            MessageHeader.DeSerialize(byteMsg);
        }

        #endregion IMessage
    }
}
