using System.Globalization;
using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the SetZoneAccess
    /// </summary>
    public class SetUnrestrictedZoneAccess : IMessage
    {
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public CallTypeMessageHeader MessageHeader { get; set; }

        /// <summary>
        /// Represents a messgae fro the unrestricted zone.
        /// </summary>
        public UnrestrictedZoneAccess Unrestrictedzone { get; set; }

       /// <summary>
       /// Represents the types of call.
       /// </summary>
        public CallByTypes JalvaroCallByTypes { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="SetUnrestrictedZoneAccess"/> class.
        /// </summary>
        public SetUnrestrictedZoneAccess()
        {
            // JalvaroCallByTypes is still at its default here, IamAlive (0), so the header code
            // is 0 unless the other constructor is used. Setting the property afterwards does not
            // change the header.
            this.MessageHeader = new CallTypeMessageHeader(this.JalvaroCallByTypes);
            this.Unrestrictedzone = new UnrestrictedZoneAccess();
        }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public SetUnrestrictedZoneAccess(CallByTypes callByTypes)
        {
            this.JalvaroCallByTypes = callByTypes;
            this.MessageHeader = new CallTypeMessageHeader(callByTypes);
            this.Unrestrictedzone = new UnrestrictedZoneAccess();
        }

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
            string checkCondition = "";
            // The trailing padding depends on the call type: call by ID adds "|", call by profile
            // adds "||", and any other type adds nothing. This fills out the empty fields those
            // call telegrams expect.
            checkCondition = JalvaroCallByTypes == CallByTypes.CallbyIDWithNack
                ? "|"
                : JalvaroCallByTypes == CallByTypes.CallByProfileWithNack ? "||" : "";         
                // This gives, for example, "5|ALL|" for a call by ID. TerminalID is an int, so a
                // zero terminal is sent as "0" rather than as an empty field.
                string bodyText = Unrestrictedzone.TerminalID.ToString(CultureInfo.InvariantCulture) + "|" + this.Unrestrictedzone.AccessAllowTemplate + checkCondition;
                return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(bodyText));
            
        }
    }
}
