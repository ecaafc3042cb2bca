/*
 * Sends a cancel-download command with an empty payload. ParseData ignores the incoming bytes and
 * returns a fixed one-entry dictionary, so parsing a reply never yields null.
 */
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Message to cancel a download.
    /// </summary>
    public class CancelDownloadMessage : BaseItv2ProtocolMessage
    {
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x03, 0x02 };
            CommandData = new byte[0];
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            return new Dictionary<string, object> { { "UnusedKey", 0 } };
        }
    }
}
