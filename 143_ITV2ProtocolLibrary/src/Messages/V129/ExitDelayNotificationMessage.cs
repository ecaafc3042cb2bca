/*
 * Decodes a panel exit delay notification into partition, status text and duration, and sends no
 * acknowledgement. The layout matches the entry delay notification: a length-prefixed big-endian
 * partition, one status byte, then a length-prefixed big-endian duration. Here, though, the status
 * byte is a bit field that gets reduced to a single Itv2ProtocolExitDelay value. A null payload,
 * or any exception while parsing, yields null.
 */
using System;
using System.Collections.Generic;

using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Exit Delay Notification Message.
    /// </summary>
    public class ExitDelayNotificationMessage : BaseItv2ProtocolMessage
    {
        #region Public Methods

        /// <summary>
        /// Gets a value indicating whether is acknowledgement required for 
        /// message or not.
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Prepare data for Exit Delay notification message.
        /// </summary>
        /// <param name="data">
        /// Data received from panel.
        /// </param>
        /// <param name="protocolLayerContext">
        /// Protocol layer context
        /// </param>
        /// <returns>
        /// Dictionary with partition, exit delay status and duration.
        /// </returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                byte noOfPartitionBytes = messageData[Itv2ProtocolMessageDefaultOffset.LengthOfPartition];
                int partition = messageData[Itv2ProtocolMessageDefaultOffset.Partition];

                for (int i = 1; i < noOfPartitionBytes; i++)
                {
                    partition <<= 8;
                    partition += messageData[i + Itv2ProtocolMessageDefaultOffset.Partition];
                }
                // The status byte sits directly after the partition bytes.
                byte exitDelayStatus = messageData[Itv2ProtocolMessageDefaultOffset.Partition + noOfPartitionBytes];
                Itv2ProtocolExitDelay itv2ProtocolExitDelay;
                
                // Bit 7 gates the other bits; when it is clear, the status is ExitDelayHasStopped
                // whatever the low bits hold.
                if (((byte)(exitDelayStatus >> 7)) == 1)
                {
                    // Shifting left by 7 and casting to byte keeps only bit 0, now at the top;
                    // shifting back right by 7 gives that bit. Bit 0 set means started, and clear
                    // means stopped.
                    itv2ProtocolExitDelay = (((byte)(exitDelayStatus << 7) >> 7) == 1)
                        ? Itv2ProtocolExitDelay.ExitDelayHasStarted
                        : Itv2ProtocolExitDelay.ExitDelayHasStopped;

                    // The same shift trick isolates bit 1, and when it is set the status becomes
                    // restarted, whatever bit 0 said.
                    if ((((byte)(exitDelayStatus << 6) >> 7) == 1))
                        itv2ProtocolExitDelay = Itv2ProtocolExitDelay.ExitDelayHasRestarted;

                    // Bit 2 is tested last, so urgency overrides every other state. For example,
                    // 0x81 gives ExitDelayHasStarted, 0x83 gives ExitDelayHasRestarted, 0x85 gives
                    // ExitDelayUrgency and 0x05 gives ExitDelayHasStopped.
                    if ((((byte)(exitDelayStatus << 5) >> 7) == 1))
                        itv2ProtocolExitDelay = Itv2ProtocolExitDelay.ExitDelayUrgency;
                }
                else
                    itv2ProtocolExitDelay = Itv2ProtocolExitDelay.ExitDelayHasStopped;

                // The duration's count byte follows the status, and its value bytes start one
                // position later.
                byte noOfexitDelayBytes = messageData[Itv2ProtocolMessageDefaultOffset.Partition + noOfPartitionBytes + 1];
                int exitDelay = messageData[Itv2ProtocolMessageDefaultOffset.Partition + noOfPartitionBytes + 2];

                // The duration bytes accumulate big-endian; a count of 2 with bytes 0x00 0x3C
                // gives 60.
                for (int i = 1; i < noOfexitDelayBytes; i++)
                {
                    exitDelay <<= 8;
                    exitDelay += messageData[Itv2ProtocolMessageDefaultOffset.Partition + noOfPartitionBytes + 2 + i];
                }

                var parseValues = new Dictionary<string, object>
                                                             {
                                                                 { KeyConstants.Partition, partition},
                                                                 { KeyConstants.Status, itv2ProtocolExitDelay.ToString()},
                                                                 { KeyConstants.Duration, exitDelay}
                                                             };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parseValues);
                LogHelper.PrintParseValues(GetType().Name, parseValues);

                return parseValues;
            }
            catch (Exception ex)
            {
                // A payload shorter than its announced counts throws an index exception that lands
                // here; it is logged and null is returned.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
        #endregion
    }
}
