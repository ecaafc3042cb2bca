/*
 * Builds a time and date write request with command 0x07 0x41 and no acknowledgement required. The
 * payload is the "TimeStamp" entry of the dictionary parameter, encoded by
 * MessageHelper.DateTimeToHexByteArray.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class TimeDateWriteMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _dictionaryParameter;
        public override bool IsAckNeeded
        {
            get { return false; }
        }
        public override object Parameter
        {
            get
            {
                return _dictionaryParameter; 
            }
            set 
            { 
                // A value that is not a Dictionary<string, object> is stored as null.
                _dictionaryParameter = value as Dictionary<string, object>; 
            }
        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x07, 0x41 };
            var dictionaryParameter = _dictionaryParameter;
            // "TimeStamp" is required. A missing key throws KeyNotFoundException, and a null
            // parameter throws NullReferenceException.
            var dateTime = (DateTime)dictionaryParameter["TimeStamp"];
            
            // "TimeStampType" is optional and selects the encoding; without it, the full date and
            // time are sent.
            if (dictionaryParameter.ContainsKey("TimeStampType"))
            {
                var dateTimeType = (Itv2ProtocolDateTimeType)dictionaryParameter["TimeStampType"];
                CommandData = MessageHelper.DateTimeToHexByteArray(dateTime, dateTimeType);
            }
            else
            {
                CommandData = MessageHelper.DateTimeToHexByteArray(dateTime, Itv2ProtocolDateTimeType.DateAndTime);
            }
        }
    }
}
