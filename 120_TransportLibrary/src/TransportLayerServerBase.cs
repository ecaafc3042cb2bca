using System;
using System.Net;

namespace TransportLibrary
{
    /// <summary>
    /// This class implements the functionality of a server enabled communication
    /// </summary>
    public abstract class TransportLayerServerBase : TransportLayerBase
    {
        #region Overridable Methods

        /// <summary>
        /// Empty by default; servers that keep a client table override it.
        /// </summary>
        public virtual void DiscardConnectionObject(TransportLayerClientBase connectionObject)
        {
        }

        #endregion

        #region Delegate(s)/Event(s)

        /// <summary>
        /// Delegate to fire an event when a new client connection has been created
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="connectionObject"></param>
        /// <param name="connectionEndPoint"></param>
        /// <param name="readBytes"></param>
        /// <param name="numberOfBytes"></param>
        public delegate void NewConnectionDelegate(object sender, TransportLayerClientBase connectionObject, EndPoint connectionEndPoint, byte[] readBytes, int numberOfBytes);

        /// <summary>
        /// Raised once per new client; handlers must subscribe before Start to see the first
        /// connection.
        /// </summary>
        public event NewConnectionDelegate ClientConnectionObjectCreatedCallBackEvent;

        #endregion

        #region Protected Methods

        /// <summary>
        /// Method to fire an new connection event when a new connection is received on
        /// a server object
        /// </summary>
        /// <param name="connectionObject">client-end connection object</param>
        /// <param name="connectionEndPoint">client-end connection endpoint</param>
        /// <param name="readBytes"></param>
        /// <param name="numberOfBytes"></param>
        protected virtual void OnNewConnectionCreated(TransportLayerClientBase connectionObject, EndPoint connectionEndPoint, byte[] readBytes, int numberOfBytes)
        {
            NewConnectionDelegate newConnectionDelegate = ClientConnectionObjectCreatedCallBackEvent;
            // The handler receives the server as sender and the new client as connectionObject.
            newConnectionDelegate?.Invoke(this, connectionObject, connectionEndPoint, readBytes, numberOfBytes);
        }
     
        #endregion

        #region Public Methods

        public override void Dispose()
        {
            if (ClientConnectionObjectCreatedCallBackEvent != null)
            {
                Delegate[] serverClientEvents = ClientConnectionObjectCreatedCallBackEvent.GetInvocationList();
                foreach (Delegate serverClientEvent in serverClientEvents)
                {
                    // Subtracting the whole list from itself empties it on the first pass.
                    ClientConnectionObjectCreatedCallBackEvent -= ClientConnectionObjectCreatedCallBackEvent;
                }
            }

            // Disposes the base transport layer class
            base.Dispose();
        }

        #endregion
    }
}
