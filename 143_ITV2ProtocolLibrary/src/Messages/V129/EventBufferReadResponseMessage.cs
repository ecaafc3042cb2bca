/*
 * Decodes the panel's reply to an event buffer read. The extracted payload goes to
 * EventBufferReadResponseParser, and its result struct converts implicitly to a dictionary, which
 * then passes through the reset-key helper and logging. A null payload or any exception gives
 * null.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class EventBufferReadResponseMessage : BaseItv2ProtocolMessage
    {
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                Dictionary<string, object> parseValues;
                // A new parser is made for each message because the parser advances its own read
                // index as it goes.
                EventBufferReadResponseParser eventBufferReadResponseMessage = new EventBufferReadResponseParser(messageData);

                // The cast relies on the struct's implicit conversion, whose dictionary leaves out
                // the buffer id.
                parseValues = (Dictionary<string, object>)eventBufferReadResponseMessage.Parse();

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parseValues);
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
