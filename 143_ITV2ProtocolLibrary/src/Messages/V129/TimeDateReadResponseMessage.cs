/*
 * Builds and parses a time-and-date message. The send side converts the DateTime parameter to
 * bytes with MessageHelper.DateTimeToHexByteArray in DateAndTime form, and the parse side converts
 * the payload back with HexByteArrayToDateTime and returns it under DateTime.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class TimeDateReadResponseMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// To say whether this message is an ack
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        protected override void FillCommandAndCommandData()
        {
            var parameter = Parameter as Dictionary<string, object>;
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!parameter.ContainsKey("DateTime"))
            {
                throw new InvalidProtocolDataException("Date Time is mandatory but not provided.");
            }

            Command = new byte[] { 0x47, 0x31 };
            // DateTime may be any value Convert.ToDateTime accepts, such as a DateTime or a
            // parsable string; anything else throws here.
            CommandData = MessageHelper.DateTimeToHexByteArray(Convert.ToDateTime(parameter["DateTime"]), Itv2ProtocolDateTimeType.DateAndTime);
            IsAppSequence = false;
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

                var currentDateTime = MessageHelper.HexByteArrayToDateTime(messageData, Itv2ProtocolDateTimeType.DateAndTime);
                // A DateTime.MinValue from the converter is treated as a failed decode and gives a
                // null result instead of a dictionary.
                if (DateTime.MinValue != currentDateTime)
                {
                    var parameter = new Dictionary<string, object> {{"DateTime", currentDateTime}};
                    
                    Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parameter);
                    
                    LogHelper.PrintParseValues(GetType().Name, parameter);

                    return parameter;
                }

                return null;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
    }
}
