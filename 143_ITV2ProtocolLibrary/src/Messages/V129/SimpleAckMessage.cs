using ITV2ProtocolLibrary.Helper;
using System;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// This class contains the simple ACK request/ ACK response messages.
    /// </summary>
    public class SimpleAckMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Indicates if NACK or other response is expected from the handler device
        /// </summary>
        public override bool IsAckNeeded => false;

        /// <summary>
        /// Method for message data prepare
        /// </summary>
        /// <param name="context"></param>
        public override byte[] PrepareData(ref object context)
        {
            // Any failure is logged and reported as null rather than thrown, so callers must check
            // for null.
            try
            {
                // This message has an empty command and empty command data; only the framing
                // around them is sent.
                this.Command = new byte[0];
                this.CommandData = new byte[0];
                // The context is updated before framing, and the result is passed to
                // CreateMessageData as the protocol layer context.
                context = ContextHelper.SetContext(context, true);

                var data = MessageHelper.CreateMessageData(this.Command, this.CommandData, false, false, context as Itv2ProtocolLayerContext, false);
                LogHelper.PrintPrepareValue(this.GetType().Name, data);
                return data;
            }
            catch (Exception e)
            {
                LogHelper.WriteTraceLogOnPrepareFailed(this.GetType().Name, e);

                return null;
            }
        }

        /// <summary>
        /// A simple ack carries only its sequence numbers (the protocol layer's health check takes
        /// them), so it parses to no values.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            return new System.Collections.Generic.Dictionary<string, object>();
        }

        #region Not applicable items

        /// <summary>
        /// Gets or sets Parameter
        /// </summary>
        public override object Parameter
        {
            get => null;
            set
            {
                // No value to be stored
            }
        }
        #endregion
    }
}
