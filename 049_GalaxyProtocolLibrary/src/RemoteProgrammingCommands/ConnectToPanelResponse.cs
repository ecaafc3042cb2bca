using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// Connect to panel response class
    /// </summary>
    public class ConnectToPanelResponse : ProtocolMessageBase
    {
        private Dictionary<string, object> dictionaryParameter;

        /// <summary>
        /// Parameter
        /// </summary>
        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        /// <summary>
        /// Is Ack Needed property
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Parse Data method
        /// </summary>
        /// <param name="data"></param>
        /// <param name="protocolLayerContext"></param>
        /// <returns></returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Prepare Data method
        /// </summary>
        /// <param name="context">protocol context object</param>
        /// <returns></returns>
        public override byte[] PrepareData(ref object context)
        {
            // A fixed reply with no checksum; the context is neither read nor updated.
            var syncbyte = new byte[] { 0x11, 0x86 };
            var confirmation = new byte[] { 0x42 };
            return Helper.Combine(syncbyte, confirmation);
        }
    }
}
