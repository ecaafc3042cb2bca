using System;
using System.Net;
namespace TransportLibrary
{
    /// <summary>
    /// Common base for the transports: start and stop contract, error event and handler cleanup on
    /// Dispose.
    /// </summary>
    public abstract class TransportLayerBase : IDisposable
    {
        /// <summary>
        /// Start the connection and if required to start the thread that handles the connection
        /// </summary>
        /// <param name="aStartThread">True - The connection to the remote endpoint should happen and also the thread should be started. 
        /// False - Connect without starting the thread</param>
        public abstract void Start(bool aStartThread = true);
        /// <summary>
        /// Start the connection
        /// </summary>
        public abstract void Start();
        /// <summary>
        /// Stop the connection
        /// </summary>
        public abstract void Stop();

        public event ErrorHandlerDelegate ErrorHandlerCallBackEvent;
        /// <summary>
        /// To indicate an error event in this instance
        /// </summary>
        /// <param name="exception">Error information</param>
        public virtual void OnError(Exception exception)
        {
            // Handlers run on the calling thread, often the connection thread, and an exception
            // they throw propagates into it.
            if (this.ErrorHandlerCallBackEvent != null)
            {
                this.ErrorHandlerCallBackEvent(this, exception);
            }
        }
        // This delegate needs to be defined to avoid ambiguous references with other derived classes
        public delegate void ErrorHandlerDelegate(object sender, Exception exception);

        /// <summary>
        /// Get/Set the remote endpoint . This is mainly used in UDP where the remote endpoint information has to be passed everytime for send and recieve
        /// </summary>
        public virtual EndPoint RemoteEndPoint {get;set;}

        /// <summary>
        /// Clears every error handler so the transport no longer holds references to its
        /// subscribers.
        /// </summary>
        public virtual void Dispose()
        {
            //This is good practice that unused Delegates SHOULD be removed.
            if (this.ErrorHandlerCallBackEvent != null)
            {
                foreach (Delegate del in this.ErrorHandlerCallBackEvent.GetInvocationList())
                {
                    // Removing the whole combined delegate clears all handlers on the first pass;
                    // later passes remove nothing.
                    this.ErrorHandlerCallBackEvent -= this.ErrorHandlerCallBackEvent;
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}
