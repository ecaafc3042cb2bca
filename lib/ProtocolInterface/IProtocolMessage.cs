using System.Collections.Generic;

namespace ProtocolInterface
{
    /// <summary>
    /// One message of a protocol: builds the bytes to send and parses the bytes received for it.
    /// </summary>
    public interface IProtocolMessage
    {
        /// <summary>Builds the frame to send; the protocol layer context may be updated or replaced.</summary>
        byte[] PrepareData(ref object context);

        /// <summary>Parses received bytes into named values.</summary>
        Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext);

        /// <summary>Whether the sender waits for an acknowledgement of this message.</summary>
        bool IsAckNeeded { get; }

        /// <summary>The values the message is built from (a Dictionary&lt;string, object&gt; in the implementations).</summary>
        object Parameter { get; set; }

        /// <summary>Milliseconds to wait for the acknowledgement before a retry.</summary>
        int TimeOut { get; }

        /// <summary>How many times the message is sent while no acknowledgement comes.</summary>
        int RetryCount { get; }
    }
}
