/*
 * Parses a door-chime status message into a dictionary under DoorChimeStatus that maps Partition-n
 * keys to enabled flags. Each payload byte is turned into a bit mask, and only the bit at the
 * position OnBitPosition reports for that byte is read. The message asks for an acknowledgement.
 */
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class DoorChimeStatusMessage : BaseItv2ProtocolMessage
    {
        public override bool IsAckNeeded => true;

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (messageData == null)
                {
                    return null;
                }
                var result = new Dictionary<string, object>();
                var doorChimeStatus = new Dictionary<string, object>();
                foreach (var dataByte in messageData)
                {
                    var maskArray = MessageHelper.ConvertByteToBitMask(dataByte);
                    if (maskArray != null)
                    {
                        var bitPosition = MessageHelper.OnBitPosition(dataByte);
                        // Bytes for which OnBitPosition returns -1 add nothing. If two bytes
                        // report the same position, Add throws ArgumentException, which the catch
                        // turns into a null result.
                        if (bitPosition != -1)
                        {
                            var isEnabled = Convert.ToBoolean(maskArray[bitPosition]);
                            doorChimeStatus.Add($"Partition-{bitPosition + 1}", isEnabled);
                        }
                    }
                }
                result.Add("DoorChimeStatus", doorChimeStatus);

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref result);

                LogHelper.PrintParseValues(GetType().Name, result);

                return result;
                
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
    }
}
