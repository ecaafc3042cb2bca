namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// An interface for the messages
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// Serializes the Message
        /// </summary>
        /// <returns></returns>
        byte[] Serialize();

        /// <summary>
        /// De serializes the Message
        /// </summary>
        /// <param name="byteMsg"></param>
        void DeSerialize(byte[] byteMsg);
    }
}
