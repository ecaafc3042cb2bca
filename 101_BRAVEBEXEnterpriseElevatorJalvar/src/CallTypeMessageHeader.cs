using System;
using System.Globalization;
using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// The Call Type Message Header
    /// </summary>
    public class CallTypeMessageHeader : IMessage
    {
        /// <summary>
        /// The Fixed Length for the header is 3 For Telegram ID + 2 For Function 
        /// </summary>
        public const int HeaderLength = 3 + 2;

        /// <summary>
        /// The Packet ID which should be a incremental Number
        /// </summary>
        public string PacketID { get; set; }

        /// <summary>
        /// It is the Telegram Type
        /// </summary>
        public CallByTypes TelegramType { get; set; }

        /// <summary>
        /// Check for the Function Type
        /// </summary>
        public CallByTypes FunctionTypes
        {
            get
            {
                return this.functionType;
            }
        }

        /// <summary>
        /// The Function TYpe is a readonly value
        /// </summary>
        readonly CallByTypes functionType;

        /// <summary>
        /// The Class constructor is used for the initilaization purpose
        /// </summary>
        /// <param name="functionTypes">Tyope of function</param>
        public CallTypeMessageHeader(CallByTypes functionTypes)
        { 
            // The function code set here is the one Serialize writes; TelegramType is only filled
            // in by DeSerialize.
            this.functionType = functionTypes;
        }

        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            string byteMessage = null;

            // Pads the packet ID to three digits, e.g. "7" becomes "007" and "42" becomes "042".
            // An ID longer than three characters matches none of the branches, so nothing is
            // written for it.
            if (PacketID.ToString(CultureInfo.InvariantCulture).Length.Equals(1))
            {
                byteMessage = "00" + PacketID.ToString(CultureInfo.InvariantCulture);
            }
            if (PacketID.ToString(CultureInfo.InvariantCulture).Length.Equals(2))
            {
                byteMessage = "0" + PacketID.ToString(CultureInfo.InvariantCulture);
            }
            if (PacketID.ToString(CultureInfo.InvariantCulture).Length.Equals(3))
            {
                byteMessage = PacketID.ToString(CultureInfo.InvariantCulture);
            }

            // Appends the function code as two decimal digits, e.g. 14 becomes "14" and 3 becomes
            // "03". The code written is the one fixed in the constructor, not TelegramType.
            byteMessage += ((int)this.functionType).ToString(CultureInfo.InvariantCulture).Length == 1 ? "0" + ((int)this.functionType).ToString(CultureInfo.InvariantCulture) : ((int)this.functionType).ToString(CultureInfo.InvariantCulture);
            return Encoding.ASCII.GetBytes(byteMessage);
        }

        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            // Expects at least five ASCII characters: three for the packet ID, then two decimal
            // digits for the telegram type. Shorter input throws, and non-numeric type digits make
            // int.Parse throw.
            string message = Encoding.ASCII.GetString(byteMsg);

            // Only the header is read here; any body after the fifth character is ignored.
            this.PacketID = message.Substring(0, 3);
            this.TelegramType = (CallByTypes)int.Parse(message.Substring(3, 2), CultureInfo.InvariantCulture);
        }
    }
}
