using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the SetZoneAccess
    /// </summary>
    public class SetZoneAccess : IMessage
    {
        /// <summary>
        /// Keyword for always zone access.
        /// </summary>
        private const string Always = "Always";

        /// <summary>
        /// Keyword for no zone access.
        /// </summary>
        private const string None = "None";

        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public MessageHeader MessageHeader { get; set; }

        /// <summary>
        /// Represents a message for the Access Profile.
        /// </summary>
        public ZoneAccess zone { get; set; }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public SetZoneAccess()
        {
            // Sent with SetZoneAccess (10); the replies are SetZoneAccessAck (11) or
            // SetZoneAccessNack (12).
            this.MessageHeader = new MessageHeader(FunctionTypes.SetZoneAccess);

            zone = new ZoneAccess();
        }

        #region IMessage

        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] messageHeader = this.MessageHeader.Serialize();

            // Each zone list is followed by its own keyword, e.g. "123|A1|Always|B2|None|". Null
            // lists leave the field empty but the keyword is still sent.
            string bodyText = zone.PersonID + "|" + zone.Always + "|" + Always + "|" + zone.None + "|" + None + "|";

            return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(bodyText));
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
