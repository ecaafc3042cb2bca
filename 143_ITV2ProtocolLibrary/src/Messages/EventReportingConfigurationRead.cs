/*
 * Builds the request for the event reporting configuration: two command bytes, then a one-byte
 * reporting-type bit field built from the "EventReportingType" flags, then the "EventType" byte.
 * Missing keys throw, and the base PrepareData turns that into a null result.
 */
using ITV2ProtocolLibrary.Exceptions;
using System;
using System.Collections;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages
{
    public class EventReportingConfigurationRead : BaseItv2ProtocolMessage
    {
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x07, 0x61 };
            CommandData = null;
            // Parameter must be a Dictionary<string, object>; any other type throws
            // InvalidCastException here.
            var reqParams = (Dictionary<string, object>)Parameter;
            if (reqParams == null)
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            if (!reqParams.ContainsKey("EventReportingType"))
                throw new InvalidProtocolDataException("EventReportingType is mandatory but not provided.");
            if (!reqParams.ContainsKey("EventType"))
                throw new InvalidProtocolDataException("EventType is mandatory but not provided.");
            byte reportertype;
            byte eventtype;
            var parameterValue = (Dictionary<string, bool>)reqParams["EventReportingType"];
            if (parameterValue == null)
                throw new InvalidProtocolDataException("Event reporting type parameter values can not be null.");

            // BitArray.CopyTo puts index 0 in the lowest bit. Both flags set give 0x03, only
            // ReportingTypeLogEvents gives 0x02, and no flags or false values give 0x00.
            var reportingTypeBits = new BitArray(8);
            
            if (parameterValue.ContainsKey("ReportingTypeNotification") && parameterValue["ReportingTypeNotification"])
                reportingTypeBits[0] = true;
            if (parameterValue.ContainsKey("ReportingTypeLogEvents") && parameterValue["ReportingTypeLogEvents"])
                reportingTypeBits[1] = true;
            
            var bytesDisplayingSetBitField = new byte[1];
            reportingTypeBits.CopyTo(bytesDisplayingSetBitField, 0);

            reportertype = bytesDisplayingSetBitField[0];
            // The value must be a boxed byte; a boxed int fails this unboxing cast.
            eventtype = (byte)reqParams["EventType"];
            
            // Payload is [reporting type][event type].
            var dataLength = 1 + 1;
            CommandData = new byte[dataLength];
            var dataindex = 0;
            CommandData[dataindex++] = reportertype;
            CommandData[dataindex] = eventtype;

        }
    }
}
