/*
 * Keeps the sequence numbers stored in an Itv2ProtocolLayerContext, which callers pass around as a
 * plain object. SetContext steps the host's outgoing number, and ParseProtocolLayerContext records
 * the highest number received from the panel. Both methods create a fresh context when the object
 * passed in is null or of another type. They return the context so the caller can store it back.
 */
namespace ITV2ProtocolLibrary.Helper
{
    public static class ContextHelper
    {
        public static object SetContext(object context, bool isSimpleAck = false)
        {
            var itv2Context = context as Itv2ProtocolLayerContext;
            if (itv2Context != null)
            {
                if (!isSimpleAck)
                {
                    // The number wraps from 255 to 1 and skips 0, so 254 becomes 255 and 255
                    // becomes 1. Simple acks leave the number unchanged.
                    itv2Context.HostSequenceNumber = itv2Context.HostSequenceNumber == 255 ? 1 : itv2Context.HostSequenceNumber + 1;
                }
            }
            else
            {
                itv2Context = new Itv2ProtocolLayerContext();
            }

            return itv2Context;
        }

        public static object ParseProtocolLayerContext(object protocolLayerContext, uint panelSequenceNumber)
        {
            var itv2Context = protocolLayerContext as Itv2ProtocolLayerContext;
            if (itv2Context != null)
            {
                // The number only moves forward, so a repeated or older panel number is ignored.
                if (panelSequenceNumber > itv2Context.RemoteSequenceNumber)
                {
                    itv2Context.RemoteSequenceNumber = panelSequenceNumber;
                }
                // Accepts the panel's wrap from 255 back to 1, which the greater-than test above
                // would reject.
                if ((panelSequenceNumber == 1) && (itv2Context.RemoteSequenceNumber == 255))
                {
                    itv2Context.RemoteSequenceNumber = panelSequenceNumber;
                }
            }
            else
            {
                itv2Context = new Itv2ProtocolLayerContext();
            }

            return itv2Context;
        }
    }
}
