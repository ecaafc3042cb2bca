/*
 * Builds and parses a command-error message. On send, FillCommandAndCommandData packs a two-byte
 * command code and a one-byte error code from the Parameter dictionary behind the fixed command
 * bytes. On receive, ParseData extracts the payload and GetErrorCode pulls out a combined command
 * code and the error code. GetErrorDescription then maps the error code to text, and the three
 * values are returned in a dictionary under ErrorCode, CommandCode and ErrorDescription. Parse
 * failures are logged and yield null instead of throwing.
 */
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class CommandErrorMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// To say whether this message is an ack
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }
        
        /// <summary>
        /// Backing store for Parameter. The setter's as-cast turns any value that is not a
        /// Dictionary&lt;string, object&gt; into null, which FillCommandAndCommandData then rejects
        /// with ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> _parameter;

        /// <summary>
        /// To set the parameters of this message
        /// </summary>
        public override object Parameter
        {
            set
            {
                _parameter = value as Dictionary<string, object>;
            }
            get
            {
                return _parameter;
            }
        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 5, 1 };

            if (Parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            var parameter = (Dictionary<string, object>)Parameter;

            if (parameter != null)
            {
                // Always three bytes: the command code's two bytes, then the error code. A missing
                // key leaves its bytes at zero.
                CommandData = new byte[3];

                if (parameter.ContainsKey("CommandCode"))
                {
                    // CommandCode must be a byte[] of at least two bytes, or the cast or the
                    // indexing throws. Bytes past the second are ignored.
                    byte[] commandcode = (byte[])parameter["CommandCode"];
                    CommandData[0] = commandcode[0];
                    CommandData[1] = commandcode[1];
                }
                if (parameter.ContainsKey("ErrorCode"))
                {
                    // This is an unboxing cast, so the stored value must be a boxed byte. An int
                    // stored here throws InvalidCastException.
                    CommandData[2] = (byte)parameter["ErrorCode"];
                }
            }

            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                // A null payload from ExtractMessageData is passed on as a null result.
                if (messageData == null)
                {
                    return null;
                }

                string errorDescText;
                int errorCode;
                var commandCode = GetErrorCode(messageData, out errorDescText, out errorCode);

                // errorDescText comes back empty from GetErrorCode, so an error code with no case
                // in the switch keeps an empty description.
                errorDescText = GetErrorDescription(errorCode, errorDescText);

                var parameter = new Dictionary<string, object>
                {
                    {"ErrorCode", errorCode},

                    {"CommandCode",  commandCode},

                    {"ErrorDescription", errorDescText}
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parameter);

                LogHelper.PrintParseValues(GetType().Name, parameter);

                return parameter;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        /// <summary>
        /// Returns a command code built from the first payload byte shifted left 8 plus a second
        /// byte, and outputs the error code. When the first byte is 0x7e, 0x7d or 0x7f, the second
        /// byte is read one position later, and if that byte is also one of the three, the error
        /// code moves one further too. Example: payload {0x05, 0x02, 0x03} gives byteValue 0x02,
        /// errorCode 0x03 and command code 0x0502 = 1282. Payload {0x7e, 0x00, 0x02, 0x03} gives
        /// byteValue 0x02, errorCode 0x03 and command code 0x7e02. A short payload throws
        /// IndexOutOfRangeException, which ParseData catches.
        /// </summary>
        private static int GetErrorCode(byte[] messageData, out string errorDescText, out int errorCode)
        {
            int commandCode = messageData[0];
            errorDescText = string.Empty;

            int byteValue;

            if (commandCode == 0x7e || commandCode == 0x7d || commandCode == 0x7f)
            {
                byteValue = messageData[2];

                errorCode = byteValue == 0x7e || byteValue == 0x7d || byteValue == 0x7f ? messageData[4] : messageData[3];
            }
            else
            {
                byteValue = messageData[1];

                errorCode = byteValue == 0x7e || byteValue == 0x7d || byteValue == 0x7f ? messageData[3] : messageData[2];
            }

            commandCode = commandCode << 8;
            commandCode += byteValue;
            return commandCode;
        }

        /// <summary>
        /// Replaces the passed-in text only when the error code matches a CommandErrorCode case;
        /// otherwise the incoming text is returned unchanged.
        /// </summary>
        private static string GetErrorDescription(int errorCode, string errorDescText)
        {
            switch ((CommandErrorCode)errorCode)
            {
                case CommandErrorCode.CommandLengthWrong:
                    errorDescText = "Command Length wrong";
                    break;
                case CommandErrorCode.UnknownUnsupported:
                    errorDescText = "Unknown/Unsupported command";
                    break;
                case CommandErrorCode.WrongSequenceNumber:
                    errorDescText = "Wrong sequence number";
                    break;
                case CommandErrorCode.NonResponsivePanel:
                    errorDescText = "Panel is Not Responsive";
                    break;
                case CommandErrorCode.InvalidPassThroughCommand:
                    errorDescText = "Invalid Pass Through Command";
                    break;
                case CommandErrorCode.InvalidDestination:
                    errorDescText = "Invalid Destination";
                    break;
                case CommandErrorCode.InvalidInactiveSession:
                    errorDescText = "Invalid or Inactive Session";
                    break;
                case CommandErrorCode.InsufficientBuffSize:
                    errorDescText = "Insufficient Buffer Size";
                    break;
                case CommandErrorCode.SystemLockedOut:
                    errorDescText = "System is Locked Out";
                    break;
                case CommandErrorCode.UnknownUnsupportedSubCommand:
                    errorDescText = "Unknown/Unsupported sub command (used by wrapper commands which do not have App Sequence #)";
                    break;
                case CommandErrorCode.PowerUpShuntInEffect:
                    errorDescText = "Power up Shunt in Effect";
                    break;
            }
            return errorDescText;
        }
    }
}
