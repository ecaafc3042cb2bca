/*
 * Handles the zone status message, command 0x08 0x11. For a "Simulator" device source it sends
 * caller-supplied, already-encoded fields; otherwise it sends an empty payload. ParseData reads a
 * length-prefixed zone start, a length-prefixed zone count and a status length. It then reads one
 * status block per zone until the count or the data runs out, expanding the first byte of each
 * block into eight named flags. The HardwareReset flag is added from the context.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class ZoneStatusResponseMessage : BaseItv2ProtocolMessage
    {
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        protected override void FillCommandAndCommandData()
        {
            // A null Parameter casts to null without error, so the null check after the cast still
            // catches it.
            var parameters = (Dictionary<string, object>)Parameter;
            if (Parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (parameters == null)
            {
                throw new InvalidCastException("Unable to cast Parameter to type Dictionary<string, object>");
            }

            var returnList = new List<byte>();
            // Each field is optional and is copied in a fixed order. The byte-array entries must
            // already be encoded, and "ZoneStatusLength" must hold a boxed byte, since an unboxed
            // int throws InvalidCastException.
            if (parameters.ContainsKey("DeviceSource") && parameters["DeviceSource"].Equals("Simulator"))
            {
                if (parameters.ContainsKey("ZoneStartIndex"))
                {
                    returnList.AddRange((byte[])parameters["ZoneStartIndex"]);
                }
                if (parameters.ContainsKey("Length"))
                {
                    returnList.AddRange((byte[])parameters["Length"]);
                }
                if (parameters.ContainsKey("ZoneStatusLength"))
                {
                    returnList.Add((byte)parameters["ZoneStatusLength"]);
                }

                if (parameters.ContainsKey("ByteStreamOfZoneStatus"))
                {
                    returnList.AddRange((byte[])parameters["ByteStreamOfZoneStatus"]);
                }
            }
            IsAppSequence = false;
            Command = new byte[] { 0x08, 0x11 };
            CommandData = returnList.ToArray();
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] extractedMessageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (extractedMessageData == null)
                {
                    return null;
                }

                int indexByteArray = 0;
                var zoneStartIndex = ParseZoneData(extractedMessageData, ref indexByteArray);
                var zoneCount = ParseZoneData(extractedMessageData, ref indexByteArray);
                // Every zone's status block has this many bytes.
                int lengthOfStatusByte = extractedMessageData[indexByteArray++];

                var returnDictionary = new Dictionary<string, object>();
                
                // Stops at the declared zone count or at the end of the payload, whichever comes
                // first.
                for (var zoneSize = zoneStartIndex; zoneSize < zoneStartIndex + zoneCount && indexByteArray < extractedMessageData.Length; zoneSize++)
                {
                    var stausByteArray = new byte[lengthOfStatusByte];
                    // BlockCopy throws if the last block is shorter than lengthOfStatusByte, and
                    // the catch below then returns null for the whole message.
                    Buffer.BlockCopy(extractedMessageData, indexByteArray, stausByteArray, 0, lengthOfStatusByte);
                    indexByteArray += lengthOfStatusByte;

                    // Only the first byte of each block is decoded, and any further bytes are
                    // skipped.
                    returnDictionary = GetZoneStatus(lengthOfStatusByte, zoneSize, stausByteArray[0], ref returnDictionary);
                }
                // Called after ExtractMessageData has updated protocolLayerContext, so the flag
                // reflects this message.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref returnDictionary);

                LogHelper.PrintParseValues(GetType().Name, returnDictionary);
                return returnDictionary;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        /// <summary>
        /// Reads the length byte and then always at least one value byte, leaving indexByteArray
        /// just past the field. Example: 02 01 2C returns 300 and advances the index by 3.
        /// </summary>
        private static int ParseZoneData(byte[] messageData, ref int indexByteArray)
        {
            var variableByteLength = messageData[indexByteArray++];
            int variableBytesZoneStart = messageData[indexByteArray++];

            for (var indexOfZoneStart = 1; indexOfZoneStart < variableByteLength; indexOfZoneStart++)
            {
                variableBytesZoneStart = variableBytesZoneStart << 8;
                variableBytesZoneStart += messageData[indexByteArray++];
            }
            return variableBytesZoneStart;
        }

        /// <summary>
        /// Adds eight entries keyed "zone-Name", e.g. "5-AlarmStatus", each taken from a fixed
        /// index of the bit mask. A zone number that appears twice makes Add throw, and the catch
        /// in ParseData then returns null.
        /// </summary>
        private static Dictionary<string,  object> GetZoneStatus(int lengthStatusByte,int zone, byte status, ref Dictionary<string,  object> returnDictionary)
        {
            bool[] zoneStatus = MessageHelper.ConvertByteToBitMask(status);

            returnDictionary.Add($"{zone}-OpenCloseStatus", zoneStatus[0]);
            returnDictionary.Add($"{zone}-TamperStatus", zoneStatus[1]);
            returnDictionary.Add($"{zone}-FaultStatus", zoneStatus[2]);
            returnDictionary.Add($"{zone}-LowBatteryStatus", zoneStatus[3]);
            returnDictionary.Add($"{zone}-DelinquencyStatus", zoneStatus[4]);
            returnDictionary.Add($"{zone}-AlarmStatus", zoneStatus[5]);
            returnDictionary.Add($"{zone}-AlarmInMemoryStatus", zoneStatus[6]);
            returnDictionary.Add($"{zone}-BypassStatus", zoneStatus[7]);

            return returnDictionary;
        }
    }
}
