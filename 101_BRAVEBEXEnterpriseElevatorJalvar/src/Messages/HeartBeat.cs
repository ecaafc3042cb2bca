namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents the HeartBeat Message
    /// </summary>
    public class HeartBeat : IMessage
    {
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public MessageHeader MessageHeader { get; set; }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public HeartBeat()
        {
            // IamAlive is code 0, so a heartbeat is only the five-character header, e.g. "00100".
            MessageHeader = new MessageHeader(FunctionTypes.IamAlive);
        }

        #region IMessage
        
        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            // A heartbeat has no body, so the header bytes alone are the whole telegram.
            return MessageHeader.Serialize();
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
