/*
 * Broadcasts the current date and time as command 0x02 0x20 and parses the same broadcast arriving
 * from the panel. The outgoing side requires a "DateTime" entry in the dictionary parameter. The
 * incoming side unwraps the payload through MessageHelper.ExtractMessageData and decodes its first
 * four bytes into a "TimeStamp" entry. It adds the HardwareReset flag from the updated protocol
 * context, and returns null on any failure.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class TimeDateBroadcastNotificationMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _dictionaryParameter;
        public override object Parameter
        {
            get { return _dictionaryParameter; }
            // A value that is not a Dictionary<string, object> is stored as null, which
            // FillCommandAndCommandData then rejects.
            set { _dictionaryParameter = value as Dictionary<string, object>; }
        }

        protected override void FillCommandAndCommandData()
        {
            if (_dictionaryParameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }
            if (!_dictionaryParameter.ContainsKey("DateTime"))
            {
                throw new InvalidProtocolDataException("Date time is mandatory but not provided.");
            }

            Command = new byte[] { 0x02, 0x20 };
            // The cast throws InvalidCastException if the "DateTime" entry is not a DateTime.
            var dateTime = (DateTime)_dictionaryParameter["DateTime"];
            CommandData = MessageHelper.DateTimeToHexByteArray(dateTime, Itv2ProtocolDateTimeType.DateAndTime);
            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                // Only the first four bytes are decoded. A payload shorter than four bytes makes
                // Array.Copy throw, and the catch below turns that into null.
                var messageData = new byte[4];
                var extractedMessageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (extractedMessageData == null)
                {
                    return null;
                }
                Array.Copy(extractedMessageData, 0, messageData, 0, 4);
                DateTime parsedTime = MessageHelper.HexByteArrayToDateTime(messageData, Itv2ProtocolDateTimeType.DateAndTime);
                // DateTime.MinValue is treated as a failed decode, and no dictionary is returned.
                if (parsedTime == DateTime.MinValue)
                {
                    return null;
                }
                var returnDictionary = new Dictionary<string, object>
                    {
                        {"TimeStamp", parsedTime}
                    };

                // Called after ExtractMessageData has updated protocolLayerContext, so the flag
                // reflects this message.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref returnDictionary);

                LogHelper.PrintParseValues(GetType().Name, returnDictionary);
                return returnDictionary;
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the caller receives null rather than a partial
                // result.
                LogHelper.WriteTraceLog(string.Format("Prepare data of {0} : Exception: {1}", GetType().Name, ex.Message));
                return null;
            }
        }
    }
}
