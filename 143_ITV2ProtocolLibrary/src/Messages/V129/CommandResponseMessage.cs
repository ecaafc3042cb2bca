/*
 * Builds and parses a command-response message. On send, FillCommandAndCommandData writes the
 * fixed command bytes and a single response-code byte from the Parameter dictionary, and turns off
 * IsAppSequenceIncrement. On receive, ParseData reads the first payload byte as the command
 * sequence and lets GetResponseDescription read and describe the response code. A result
 * dictionary is built only when a non-empty description comes back. Parse exceptions are logged
 * and return null.
 */
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class CommandResponseMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Backing store for Parameter. Non-dictionary values become null through the as-cast and
        /// cause the ArgumentNullException in FillCommandAndCommandData.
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
            Command = new byte[] { 5, 2 };

            if (Parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            var parameter = (Dictionary<string, object>)Parameter;

            if (parameter != null)
            {
                // Always one byte; if ResponseCode is absent it stays zero.
                CommandData = new byte[1];
                if (parameter.ContainsKey("ResponseCode"))
                {
                    // ResponseCode must be a boxed byte; an int value makes the unboxing cast
                    // throw InvalidCastException.
                    CommandData[0] = (byte)parameter["ResponseCode"];
                }
            }

            IsAppSequenceIncrement = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (messageData == null)
                {
                    return null;
                }

                // The first byte is read before GetResponseDescription checks the length, so an
                // empty payload throws here and is caught below.
                int sequenceNumber = messageData[0];

                int responseCode;

                var responseDescription = GetResponseDescription(messageData, out responseCode);

                // Stays null when the payload is not exactly two bytes or the response code has no
                // case in the switch. That null still passes through the reset helper and the
                // logger, and the method returns whatever the ref call leaves in parameter.
                Dictionary<string, object> parameter = null;

                if (!string.IsNullOrEmpty(responseDescription))
                {
                    parameter = new Dictionary<string, object>
                    {
                        {"CommandSequence", sequenceNumber},

                        {"ResponseDescription", responseDescription},

                        {"ResponseCode", responseCode}
                    };
                }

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
        /// Only a two-byte payload is decoded: byte 1 becomes responseCode and selects the text.
        /// Example: {0x07, 0x03} gives responseCode 3 and the text of the matching
        /// CommandResponseCode case, if there is one. Any other length returns an empty string with
        /// responseCode -1.
        /// </summary>
        private static string GetResponseDescription(byte[] messageData, out int responseCode)
        {
            responseCode = -1;
            string responseDesc = string.Empty;
            if (messageData.Length != 2)
                return responseDesc;

            responseCode = messageData[1];
            // Codes with no case leave responseDesc empty, which ParseData treats as no result.
            switch ((CommandResponseCode)responseCode)
            {
                case CommandResponseCode.Success:
                    responseDesc = "Success";
                    break;
                case CommandResponseCode.CanNotExitConfiguration:
                    responseDesc = "Cannot Exit Configuration/Ignore Firmware (No Firmware Available)/ Block out of range/ Command Output is not defined/System cannot be put in the specified test mode/ Unsupported Buffer ID/ Enabled Late To Open/ Invalid Type";
                    break;
                case CommandResponseCode.InvalidProgrammingType:
                    responseDesc = "Invalid programming Type/ Packet Length cannot be supported/ Ignore Firmware (No Firmware Available)/ Invalid Output Number/ Invalid Unsupported Test Type";
                    break;
                case CommandResponseCode.IncorrectProgrammingMode:
                    responseDesc = "Not in correct Programming Mode/ WalkTestActive";
                    break;
                case CommandResponseCode.InvalidAccessCode:
                    responseDesc = "Invalid Access Code";
                    break;
                case CommandResponseCode.AccessCodeRequired:
                    responseDesc = "Access Code is Required";
                    break;
                case CommandResponseCode.SystemPartitionBusy:
                    responseDesc = "System/Partition is Busy";
                    break;
                case CommandResponseCode.InvalidPartition:
                    responseDesc = "Invalid Partition";
                    break;
                case CommandResponseCode.FunctionNotAvailable:
                    responseDesc = "Function Not Available";
                    break;
                case CommandResponseCode.UnsupportedModule:
                    responseDesc = "Unsupported module/No new information in the specified buffer";
                    break;
                case CommandResponseCode.InternalError:
                    responseDesc = "Internal Error (For example, memory access failure)";
                    break;
                case CommandResponseCode.InvalidSignalType:
                    responseDesc = "Invalid Signal Type/ Some Or All Partition Failed To Arm";
                    break;
                case CommandResponseCode.NoTroublesPresentForRequestedType:
                    responseDesc = "No Troubles Present For Requested Type";
                    break;
                case CommandResponseCode.NoRequestedAlarmsFound:
                    responseDesc = "No Requested Alarms Found";
                    break;
                case CommandResponseCode.InvalidDeviceModule:
                    responseDesc = "Invalid Device Module";
                    break;
                case CommandResponseCode.InvalidTroubleType:
                    responseDesc = "Invalid Trouble Type";
                    break;
                case CommandResponseCode.CommandTimeOut:
                    responseDesc = "Command TimeOut";
                    break;
            }
            return responseDesc;
        }
    }
}
