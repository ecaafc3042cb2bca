using System;
using System.Globalization;
using System.Text;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// The Message Header is the Message that will be send at the beginning 
    /// of each Message
    /// </summary>
    public class MessageHeader : IMessage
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
        public FunctionTypes TelegramType { get; set; }
        
        /// <summary>
        /// Check for the Function Type
        /// </summary>
        public FunctionTypes FunctionTypes
        {
            get
            {
                return functionType;
            }
        }
        
        /// <summary>
        /// The Error Code.
        /// </summary> 
        public ErrorCodes ErrorCode { get; set; }
        
        /// <summary>
        /// The Error Message.
        /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;

        /// <summary>
        /// The Function TYpe is a readonly value
        /// </summary>
        readonly FunctionTypes functionType;
        
        /// <summary>
        /// The Class constructor is used for the initilaization purpose
        /// </summary>
        /// <param name="functionTypes">Tyope of function</param>
        public MessageHeader(FunctionTypes functionTypes)
        {
            this.functionType = functionTypes;
        }
        
        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            string byteMessage = null;
            // Pads the packet ID to three digits, e.g. "5" becomes "005". An ID longer than three
            // characters matches no branch, so nothing is written for it.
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
            // Appends the function code as two decimal digits, e.g. SetZoneAccess (0x0A) is
            // written as "10" and IamAlive as "00".
            byteMessage += ((int)functionType).ToString(CultureInfo.InvariantCulture).Length == 1 ? "0" + ((int)functionType).ToString(CultureInfo.InvariantCulture) : ((int)functionType).ToString(CultureInfo.InvariantCulture);

            return Encoding.ASCII.GetBytes(byteMessage);
        }

        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            string message = Encoding.ASCII.GetString(byteMsg);
            // The packet ID and type are taken before NUL characters are stripped, so a NUL inside
            // the first five bytes stays in PacketID or makes the type fail to parse.
            PacketID = message.Substring(0, 3);
            TelegramType = (FunctionTypes)int.Parse(message.Substring(3, 2), CultureInfo.InvariantCulture);
            // Strips NUL padding so that trailing zero bytes in a receive buffer are not read as
            // body text.
            message = message.Replace("\0", string.Empty);
            if (message != null && message.Length > HeaderLength)
            {
                // A body is only read when it contains a pipe. It is split as "code|message|",
                // e.g. "00215|Timeout|" gives ErrorCode 15 and ErrorMessage "Timeout". Empty
                // entries are dropped, so "0021||x|" reads "x" as the code and fails to parse.
                if (message.Contains("|"))
                {
                    string[] headerMessages = message.Substring(HeaderLength, message.Length - HeaderLength).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    if (headerMessages != null && headerMessages.Length == 0)
                    {
                        // A body of nothing but pipes leaves ErrorCode at NoError and ErrorMessage
                        // empty.
                        return;
                    }
                    ErrorCode = (ErrorCodes)int.Parse(headerMessages[0], CultureInfo.InvariantCulture);
                    if (headerMessages.Length > 1)
                    {
                        ErrorMessage = headerMessages[1];
                    }
                }
            }
        }
    }
}
