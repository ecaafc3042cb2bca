using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the Delete Personnel
    /// </summary>
    public class DeletePersonnel : IMessage
    {
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public MessageHeader MessageHeader { get; set; }
        
        /// <summary>
        /// Database ID
        /// </summary>
        public string PersonnelID { get; set; }
 
        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public DeletePersonnel()
        {
            // Sent with DeletePersonWithNack (8); the replies come back as DeletePersonAck (5) or
            // DeleteNack (9).
            MessageHeader = new MessageHeader(FunctionTypes.DeletePersonWithNack);
        }

        #region IMessage

        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] messageHeader = MessageHeader.Serialize();
            // The body is just the ID followed by a pipe, e.g. "123|". A null ID sends only "|".
            return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(PersonnelID + "|"));
        }

        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            MessageHeader.DeSerialize(byteMsg);
        }

        #endregion IMessage
    }
}
