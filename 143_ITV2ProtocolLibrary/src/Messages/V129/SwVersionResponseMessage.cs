/*
 * Parses a software version response into eleven named byte values taken in a fixed order from the
 * payload. It adds the reset key when the panel reset, logs the values and returns them.
 */
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Software version response message class
    /// </summary>
    public class SwVersionResponseMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Indicates if NACK or other response is expected from the handler device
        /// </summary>
        public override bool IsAckNeeded => false;

        /// <summary>
        /// Parses SW Version response message
        /// </summary>
        /// <param name="data"></param>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                // Payload positions 0 to 10 map one byte to each key, stored as boxed bytes. Bytes
                // after position 10 are ignored. Fewer than eleven bytes throw
                // IndexOutOfRangeException, which is caught below, and the method returns null.
                var parameters = new Dictionary<string, object>
                {
                    { "SWVersion", messageData[0] },
                    { "SubVersion", messageData[1] },
                    { "BuildNumber", messageData[2] },
                    { "ReleaseNumber", messageData[3] },
                    { "ProtocolVersion_Major", messageData[4] },
                    { "ProtocolVersion_Minor", messageData[5] },
                    { "ProductID_1", messageData[6] },
                    { "ProductID_2", messageData[7] },
                    { "MarketID", messageData[8] },
                    { "CustomerID", messageData[9] },
                    { "ApprovalID", messageData[10] }
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parameters);
                LogHelper.PrintParseValues(this.GetType().Name, parameters);
                return parameters;
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as null rather than rethrown.
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, e);
                return null;
            }
        }
    }
}
