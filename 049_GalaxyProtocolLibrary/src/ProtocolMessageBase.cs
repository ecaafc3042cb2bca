using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using ProtocolInterface;

namespace GalaxyProtocolLibrary
{
    /// <summary>
    /// protocol message base class
    /// </summary>
    public abstract class ProtocolMessageBase : IProtocolMessage
    {
        /// <summary>
        /// Prepare Data method
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public virtual byte[] PrepareData(ref Object context)
        {
            // Subclasses that send must override this; the base always throws.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Parse Data method
        /// </summary>
        /// <param name="actualData"></param>
        /// <param name="protocolLayerContext"></param>
        /// <returns></returns>
        public virtual Dictionary<string, object> ParseData(byte[] actualData, ref Object protocolLayerContext) { throw new NotImplementedException(); }

        /// <summary>
        /// Is ACK needed field
        /// </summary>
        public virtual bool IsAckNeeded
        {
            get { return true; }
        }

        /// <summary>
        /// Parameter
        /// </summary>
        public virtual object Parameter { get; set; }

        /// <summary>
        /// Timeout duration for sending message. 
        /// </summary>
        public virtual Int32 TimeOut
        {
            // Milliseconds per attempt, with RetryCount attempts, unless a subclass overrides
            // these.
            get { return 500; }
        }

        /// <summary>
        /// Number of retries
        /// </summary>
        public virtual Int32 RetryCount
        {
            get { return 5; }
        }
    }
}
