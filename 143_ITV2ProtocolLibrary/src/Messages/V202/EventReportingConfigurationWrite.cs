/*
 * Builds the outgoing payload for an event reporting configuration write with command 0x07 0x62.
 * The payload is a flag byte for the reporting type, an event type byte, a length byte and then
 * the data for that event type. Event type 0x01 carries zone bit masks produced by
 * GetZoneBitMasks. Event type 0x02 carries a panel event buffer byte whose bit 0 is replaced by
 * the enable flag. CommandData stays null when no event-type data is produced, for example for any
 * other event type or for an empty zone dictionary.
 */
namespace ITV2ProtocolLibrary.Messages.V202
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Represents EventReportingConfigurationWrite message for ITv2.2
    /// </summary>
    public class EventReportingConfigurationWrite : BaseItv2ProtocolMessage
    {
        /// <inheritdoc/>
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[2] { 0x07, 0x62 };
            // CommandData is cleared first so that it stays null unless event-type data is built
            // below.
            CommandData = null;

            Dictionary<string, object> parameters = (Dictionary<string, object>)Parameter;
            if (parameters == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!parameters.ContainsKey("EventReportingType"))
            {
                throw new InvalidProtocolDataException("EventReportingType is mandatory but not provided.");
            }

            if (!parameters.ContainsKey("EventType"))
            {
                throw new InvalidProtocolDataException("EventType is mandatory but not provided.");
            }

            // The value must be a Dictionary<string, bool>; any other type makes this cast throw
            // InvalidCastException.
            Dictionary<string, bool> eventReportinngTypeData = (Dictionary<string, bool>)parameters["EventReportingType"];

            if (eventReportinngTypeData == null)
            {
                throw new InvalidProtocolDataException("Event reporting type parameter values can not be null.");
            }

            // The eight bits are copied into one byte with index 0 as the lowest bit: notification
            // alone gives 0x01, log events alone gives 0x02, and both give 0x03.
            BitArray reportinngTypeBits = new BitArray(8);
            if (eventReportinngTypeData.ContainsKey("ReportingTypeNotification") && eventReportinngTypeData["ReportingTypeNotification"])
            {
                reportinngTypeBits[0] = true;
            }

            if (eventReportinngTypeData.ContainsKey("ReportingTypeLogEvents") && eventReportinngTypeData["ReportingTypeLogEvents"])
            {
                reportinngTypeBits[1] = true;
            }

            var reportingTypeByte = new byte[1];

            reportinngTypeBits.CopyTo(reportingTypeByte, 0);

            // This unboxing cast needs a boxed byte; a boxed int throws InvalidCastException.
            byte eventTypeData = (byte)parameters["EventType"];
            // The starting count of 3 covers the reporting type, event type and length header
            // bytes.
            int commandDataLength = 3;
            byte[] commandData = null;

            if (eventTypeData == 0x01)
            {
                if (!parameters.ContainsKey("Zones"))
                {
                    throw new InvalidProtocolDataException("Array of zones can not be null.");
                }

                if (!parameters.ContainsKey("MaxZones"))
                {
                    throw new InvalidProtocolDataException("Max zones parameter can not be null.");
                }

                Dictionary<int, bool> zonesEventConfig = (Dictionary<int, bool>)parameters["Zones"];
                // MaxZones must be stored as a boxed int for this cast.
                var maxZone = (int)parameters["MaxZones"];

                // A null or empty zone dictionary leaves commandData null, so no CommandData is
                // produced.
                if (zonesEventConfig != null && zonesEventConfig.Count > 0)
                {
                    commandData = GetZoneBitMasks(zonesEventConfig, maxZone);
                }
            }
            else if (eventTypeData == 0x02)
            {
                if (!parameters.ContainsKey("EnableEventBuffer"))
                {
                    throw new InvalidProtocolDataException("EnableEventBuffer parameter can not be null.");
                }

                if (!parameters.ContainsKey("PanelEventBufferByte"))
                {
                    throw new InvalidProtocolDataException("PanelEventBufferByte parameter can not be null.");
                }

                bool enableEventBufferData = (bool)parameters["EnableEventBuffer"];

                commandDataLength++;
                byte[] panelEventBuffer = ((byte[])parameters["PanelEventBufferByte"]);

                // Only the first byte of the supplied panel buffer is used.
                var panelEventBufferBits = MessageHelper.ConvertByteToBitMask(panelEventBuffer[0]);
                commandData = new byte[1];
                // Bit 0 takes the enable flag, and the other seven bits come from the panel byte.
                panelEventBufferBits[0] = enableEventBufferData;

                BitArray bits = new BitArray(8);
                for (int i = 0; i < 8; i++)
                {
                    bits[i] = panelEventBufferBits[i];
                }

                bits.CopyTo(commandData, 0);
            }

            if (commandData != null)
            {
                // The length header byte equals the number of event-type data bytes that follow.
                var lengthOfEventTypeData = (byte)commandData.Length;
                commandDataLength += lengthOfEventTypeData;
                CommandData = new byte[commandDataLength];

                int commandIndex = 0;
                CommandData[commandIndex++] = reportingTypeByte[0];
                CommandData[commandIndex++] = eventTypeData;
                CommandData[commandIndex++] = lengthOfEventTypeData;

                // The event-type data starts right after the three header bytes.
                Array.Copy(commandData, 0, CommandData, commandIndex, commandData.Length);
            }
        }

        /// <summary>
        ///  Gets the zone bit masks
        /// </summary>
        /// <param name="zones">Collection of zones</param>
        /// <param name="maxZones">maximum zones</param>
        /// <returns>Zone bit mask</returns>
        private byte[] GetZoneBitMasks(Dictionary<int, bool> zones, int maxZones)
        {
            // Integer division drops any remainder; maxZones 20 gives 2 mask bytes, which cover
            // only zones 1 to 16.
            var length = maxZones / 8;
            var maskList = new byte[length];

            // x is the first zone number covered by mask byte i: 1, 9, 17 and so on.
            for (int i = 0, x = 1; i < length; i++, x += 8)
            {
                var sequence = Enumerable.Range(x, 8);
                // Only zones that fall in this byte's eight-zone range are taken; keys outside
                // every range are ignored.
                var keyArray = zones.Keys.Intersect(sequence).ToArray();
                var ba = new BitArray(8);
                for (int j = 0; j < keyArray.Length; j++)
                {
                    var key = keyArray[j];
                    var remainder = key % 8;
                    // Zone 9 gives 9 % 8 = 1, which is bit 0; zone 16 gives remainder 0, treated
                    // as 8, which is bit 7. Zones missing from the dictionary stay 0.
                    var bitIndex = (remainder == 0 ? 8 : remainder) - 1;
                    ba[bitIndex] = zones[key];
                }

                var maskByte = new byte[1];
                ba.CopyTo(maskByte, 0);
                maskList[i] = maskByte[0];
            }
            return maskList;
        }
    }
}
