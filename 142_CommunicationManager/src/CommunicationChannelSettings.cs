using System;
using System.Collections.Generic;
using ProtocolInterface;

namespace CommunicationManager
{
    /// <summary>
    /// Settings for a particular channel in the CommBase.
    /// </summary>
    public class CommunicationChannelSettings
    {
        /// <summary>
        /// Unique Identifier of the channel
        /// </summary>
        public Guid ChannelId { get; set; }

        /// <summary>
        /// <para> ConnectionType indicates the protocol being used (SerialPort, TcpClient) 
        /// </summary>
        public TransportLibrary.v2.ConnectionType ConnectionType { get; set; }

        /// <summary>
        /// <para> Indicates whether to enable to receive on the channel
        /// </summary>
        public bool IsReceiveEnabled { get; set; }

        ///<summary>
        ///<para> Time in seconds for connection attempt / automatic disconnect.
        ///</summary>
        public int ConnectionTimeout { get; set; }

        ///<summary>
        ///<para> Time in seconds after which a receive timeout error will be reported if there is no response
        ///</summary>
        public int ReceiveTimeout { get; set; }

        ///<summary>
        ///<para> Port parameters are name-value pairs, similar to dictionary object.
        /// Value can be of any type. 
        /// The channel will look for the appropriate pair, based on the port type being opened.
        ///</summary>
        ///<remarks>Please see documentation to list the mandatory parameters
        public Dictionary<string, object> TransportParameters { get; set; }

        /// <summary>
        /// Data received callback
        /// </summary>
        public EventHandler<DataReceivedEventArgs> DataReceivedCallback { get; set; }

        /// <summary>
        /// Connection changed callback
        /// </summary>
        public EventHandler<ConnectionChangedEventArgs> ChannelConnectionChangedCallback { get; set; }

        /// <summary>
        /// Error callback
        /// </summary>
        public EventHandler<CommunicationManagerExceptionEventArgs> ErrorCallback { get; set; }

        /// <summary>
        /// Command Execution/Message state changed callback
        /// </summary>
        public EventHandler<CommandExecutionEventArgs> CommandExecutionStateChanged { get; set; }

        /// <summary>
        /// Logging Callback to be called when the CommManager has something to log
        /// </summary>
        public EventHandler LoggingCallback { get; set; }
    }
}
