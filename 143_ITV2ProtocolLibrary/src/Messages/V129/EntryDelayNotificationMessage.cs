/*
 * Decodes a panel entry delay notification into partition, status and duration values, and sends
 * no acknowledgement. ParseData takes the payload from MessageHelper, reads a length-prefixed
 * big-endian partition number, casts one status byte to Itv2ProtocolEntryDelay, and then reads a
 * length-prefixed big-endian duration. The dictionary then goes to Helper.AddResetKeyIfPanelResets
 * with the protocol context and is logged. Any exception is trace-logged and turns into a null
 * result.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Entry Delay Notification Messsage
    /// </summary>
    public class EntryDelayNotificationMessage : BaseItv2ProtocolMessage
    {
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                // A null payload from extraction gives a null result with nothing logged here.
                if (messageData == null)
                    return null;

                byte noOfPartitionBytes = messageData[Itv2ProtocolMessageDefaultOffset.LengthOfPartition];
                int partition = messageData[Itv2ProtocolMessageDefaultOffset.Partition];

                // Each further partition byte is shifted in below the earlier ones, most
                // significant first. A length of 2 with bytes 0x01 0x02 gives 0x0102 = 258, and a
                // length of 0 or 1 keeps just the first byte.
                for (int i = 1; i < noOfPartitionBytes; i++)
                {
                    partition <<= 8;
                    partition += messageData[i + Itv2ProtocolMessageDefaultOffset.Partition];
                }

                // The status index comes from the partition offset and its byte count, so the
                // status and every later field move when the partition is longer.
                int indexOfEntryDelayStatus = FixedOffset.Index(Itv2ProtocolMessageDefaultOffset.Partition, noOfPartitionBytes);
                Itv2ProtocolEntryDelay itv2ProtocolEntryDelay  = (Itv2ProtocolEntryDelay)messageData[indexOfEntryDelayStatus];

                // The duration is laid out like the partition: a count byte right after the
                // status, followed by that many value bytes.
                int indexOfNoOfEntryDelayBytes = FixedOffset.Index(indexOfEntryDelayStatus);
                int indexOfEntryDelay = FixedOffset.Index(indexOfNoOfEntryDelayBytes);
                byte noOfEntryDelayBytes = messageData[indexOfNoOfEntryDelayBytes];
                int entryDelay = messageData[indexOfEntryDelay];

                // Duration bytes accumulate the same big-endian way; a count of 2 with 0x00 0x1E
                // gives 30.
                for (int i = 1; i < noOfEntryDelayBytes; i++)
                {
                    entryDelay <<= 8;
                    entryDelay += messageData[indexOfEntryDelay + i];
                }

                Dictionary<string, object> parseValues = new Dictionary<string, object>
                                                             {
                                                                 {KeyConstants.Partition, partition},
                                                                 {KeyConstants.Status, itv2ProtocolEntryDelay.ToString()},
                                                                 {KeyConstants.Duration, entryDelay}
                                                             };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parseValues);
                LogHelper.PrintParseValues(GetType().Name, parseValues);

                return parseValues;
            }
            catch (Exception ex)
            {
                // A payload too short for the counts it announces throws an index exception that
                // ends here; it is logged and the caller gets null.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
    }
}
