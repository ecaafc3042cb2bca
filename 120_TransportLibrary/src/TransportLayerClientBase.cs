using System;
using System.Net;

namespace TransportLibrary
{
    /// <summary>
    /// This class implements the functionality of a client enabled communication.
    /// Send and Recv methods are defined as abstract as they must be implemented the object 
    /// that provides the mechanism to communicate. i.e serial or networking or wireless etc
    /// </summary>
    public abstract class TransportLayerClientBase : TransportLayerBase
    {
        #region Overridable Methods

        /// <summary>
        /// Method to send data on a connection
        /// </summary>
        /// <param name="dataToWrite"></param>
        /// <returns></returns>
        public abstract int SendData(byte[] dataToWrite);

        /// <summary>
        /// Method to receive data on a connection
        /// </summary>
        /// <param name="aLength"></param>
        /// <returns></returns>
        public abstract byte[] RecvData(int aLength);

        /// <summary>
        /// Method to receive data from a given remote endpoint
        /// </summary>
        /// <param name="aLength"></param>
        /// <param name="remoteIpAddress"></param>
        /// <param name="remotePortNumber"></param>
        /// <returns></returns>
        public abstract byte[] RecvData(int aLength, string remoteIpAddress, int remotePortNumber);

        /// <summary>
        /// Method to send data to a given remote endpoint
        /// </summary>
        /// <param name="dataToWrite"></param>
        /// <param name="remoteIpAddress"></param>
        /// <param name="remotePortNumber"></param>
        /// <returns></returns>
        public abstract int SendData(byte[] dataToWrite, string remoteIpAddress, int remotePortNumber);

        #endregion

        #region Delegates/Events

        /// <summary>
        /// TCP/Serial Port delegate - to fire an event when receiving data on a connection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="readBytes"></param>
        /// <param name="numberOfBytes"></param>
        public delegate void ProcessDataDelegate(object sender, byte[] readBytes, int numberOfBytes);

        /// <summary>
        /// UDP delegate - to fire an event when receiving data on a UDP connection
        /// Used by UDP Client and UDP Server classes - to avoid confusion in clients/servers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="readBytes"></param>
        /// <param name="numberOfBytes"></param>
        /// <param name="remoteEndPoint"></param>
        public delegate void UdpProcessDataDelegate(object sender, byte[] readBytes, int numberOfBytes, EndPoint remoteEndPoint);

        /// <summary>
        /// Delegate to fire an event when the connection status has changed (on/off)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="connectionStatus"></param>
        public delegate void ConnectionStatusDelegate(object sender, DeviceStatus connectionStatus);

        /// <summary>
        /// Receive functionality implementation - Callback delegate
        /// </summary>
        public event ProcessDataDelegate ProcessDataCallBackEvent;

        /// <summary>
        /// UDP implementation of a callback event
        /// </summary>
        public event UdpProcessDataDelegate UdpProcessDataCallBackEvent;

        /// <summary>
        /// Event to notify the users on change in connection status
        /// </summary>
        public event ConnectionStatusDelegate ConnectionStatusCallBackEvent;

        /// <summary>
        /// Raised by OnClientConnectionDeleted so an owning server can drop its reference to this
        /// client.
        /// </summary>
        public delegate void ConnectionObjectDeleted(object sender);

        public event ConnectionObjectDeleted ConnectionObjectDeletedCallbackEvent;

        #endregion

        #region Public Methods

        public virtual bool IsReceiveEnabled { get; set; }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Specific functionality implementation for data received parsing - a virtual function that 
        /// does the actual firing of the corresponding event
        /// </summary>
        /// <param name="readBytes">byte[]</param>
        /// <param name="numberOfBytes">length of the string/byte array</param>
        /// <param name="remoteEndPoint"></param>
        public virtual void ProcessClientData(byte[] readBytes, int numberOfBytes, EndPoint remoteEndPoint)
        {
            // Subclasses can override this to parse data before events fire; the base only
            // forwards.
            FireProcessDataEvent(readBytes, numberOfBytes, remoteEndPoint);
        }

        /// <summary>
        /// This function is to ensure when new data is received on the client connection,
        /// we want to utilize the event to be fired so the GUI can know when a TCP client/UDP multicast has been received on the port
        /// </summary>
        /// <param name="readBytes"></param>
        /// <param name="numberOfBytes"></param>
        /// <param name="remoteEndPoint"></param>
        public virtual void FireProcessDataEvent(byte[] readBytes, int numberOfBytes, EndPoint remoteEndPoint)
        {
            // Fire TCP/Serial port Port event
            ProcessDataDelegate processDataDelegate = ProcessDataCallBackEvent;
            // Both events fire for every packet; a subscriber to either receives all data, and TCP
            // or serial passes a null endpoint to UDP subscribers.
            processDataDelegate?.Invoke(this, readBytes, numberOfBytes);

            // Fire UDP Port event
            UdpProcessDataDelegate udpProcessDataDelegate = UdpProcessDataCallBackEvent;
            udpProcessDataDelegate?.Invoke(this, readBytes, numberOfBytes, remoteEndPoint);
        }

        /// <summary>
        /// Generic Connection Status Event firing function
        /// </summary>
        /// <param name="currentStatus"></param>
        public virtual void FireConnectionStatusChangedEvent(DeviceStatus currentStatus)
        {
            ConnectionStatusDelegate connectionStatusDelegate = ConnectionStatusCallBackEvent;
            connectionStatusDelegate?.Invoke(this, currentStatus);
        }

        public virtual void OnClientConnectionDeleted()
        {
            // Copied to a local first so an unsubscribe on another thread between the check and
            // the call cannot null it.
            ConnectionObjectDeleted deleteConnectionObject = ConnectionObjectDeletedCallbackEvent;
            if (deleteConnectionObject != null)
                deleteConnectionObject(this);
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Strips all subscribers so handlers do not keep the owner alive, then disposes the base.
        /// </summary>
        public override void Dispose()
        {
            if (ProcessDataCallBackEvent != null)
            {
                Delegate[] clientObjects = ProcessDataCallBackEvent.GetInvocationList();
                foreach (Delegate clientObject in clientObjects)
                {
                    // Subtracting the event from itself removes the whole invocation list at once;
                    // the loop just repeats that.
                    ProcessDataCallBackEvent -= ProcessDataCallBackEvent;
                }
            }

            if (ConnectionStatusCallBackEvent != null)
            {
                Delegate[] clientEvents = ConnectionStatusCallBackEvent.GetInvocationList();
                foreach (Delegate clientEvent in clientEvents)
                {
                    ConnectionStatusCallBackEvent -= ConnectionStatusCallBackEvent;
                }
            }
            if (UdpProcessDataCallBackEvent != null)
            {
                Delegate[] clientObjects = UdpProcessDataCallBackEvent.GetInvocationList();
                foreach (Delegate clientObject in clientObjects)
                {
                    UdpProcessDataCallBackEvent -= UdpProcessDataCallBackEvent;
                }
            }

            if (ConnectionObjectDeletedCallbackEvent != null)
            {
                Delegate[] clientObjects = ConnectionObjectDeletedCallbackEvent.GetInvocationList();
                foreach (Delegate clientObject in clientObjects)
                {
                    ConnectionObjectDeletedCallbackEvent -= ConnectionObjectDeletedCallbackEvent;
                }
            }

            // Disposes the base transport layer class
            base.Dispose();
        }

        #endregion

    }
}
