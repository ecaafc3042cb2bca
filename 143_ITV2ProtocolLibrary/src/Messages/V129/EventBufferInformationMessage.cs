/*
 * Decodes the panel's event buffer information reply into a dictionary of fixed single-byte
 * fields: the buffer id, the oldest and latest event numbers split into high and low bytes,
 * percent full, and extended data length. The payload comes from MessageHelper.ExtractMessageData.
 * A null payload, or any exception while reading, yields null, and only the exception is
 * trace-logged.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class EventBufferInformationMessage : BaseItv2ProtocolMessage
    {
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                // The layout is fixed: byte 0 is the buffer id (cast to BufferId), bytes 1-2 the
                // oldest event number high then low, bytes 3-4 the latest event number high then
                // low, byte 5 percent full and byte 6 extended data length. Any payload shorter
                // than 7 bytes ends in the catch. The halves are not combined; a caller rebuilds
                // 0x01, 0x02 into 258.
                Dictionary<string, object> parseValues = new Dictionary<string, object>
                                                             {
                                                                 {KeyConstants.BufferId, (BufferId)messageData[0]},
                                                                 {KeyConstants.PercentFull, messageData[5]},
                                                                 {KeyConstants.HiOldestEventNo, messageData[1]},
                                                                 {KeyConstants.LoOldestEventNo, messageData[2]},
                                                                 {
                                                                     KeyConstants.HiLatestEventNo,
                                                                     messageData[3]
                                                                 },
                                                                 {
                                                                     KeyConstants.LoLatestEventNo,
                                                                     messageData[4]
                                                                 },
                                                                 {
                                                                     KeyConstants.ExtendedDataLength, messageData[6]
                                                                 }
                                                             };

                // The helper gets the finished dictionary by ref so it can add to it before
                // logging.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext,ref parseValues);
                LogHelper.PrintParseValues(GetType().Name, parseValues);

                return parseValues;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
    }
}
