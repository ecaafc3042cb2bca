using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the Elevator Emegency Command
    /// </summary>
    public class EmergencyCommand : IMessage
    {
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public CallTypeMessageHeader MessageHeader { get; set; }

        /// <summary>
        /// Represents a message for the Emergency Command
        /// </summary>
        public string EmergencyCmd { get; set; }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public EmergencyCommand()
        {
            // Uses the same function code as a call by ID (14), so only the body tells the two
            // telegrams apart.
            MessageHeader = new CallTypeMessageHeader(CallByTypes.CallbyIDWithNack);
        }

        #region IMessage
        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            MessageHeader.DeSerialize(byteMsg);
        }
        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] messageHeader = MessageHeader.Serialize();
            // A leading pipe is added, which leaves the first field empty, e.g. "|CMD|".
            string bodyText = "|" + EmergencyCmd + "|";
            return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(bodyText));
        }

        #endregion IMessage
    }
}
