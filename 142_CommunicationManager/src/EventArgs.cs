using System;
using System.Collections.Generic;
using ProtocolInterface;

namespace CommunicationManager
{
    /// <summary>
    /// Enclosure of CommunicationManagerException
    /// </summary>
    public class CommunicationManagerExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Encapsulates CommunicationManagerException
        /// </summary>
        public CommunicationManagerException Exception { get; set; }
    }

    /// <summary>
    /// Encapsulates all the event parameters required for command execution events
    /// </summary>
    public class CommandExecutionEventArgs : EventArgs
    {
        /// <summary>
        /// Encapsulates the command for which the state change occured
        /// </summary>
        public IProtocolCommand Command { get; set; }

        /// <summary>
        /// Command Id for the command for which the state change occured
        /// </summary>
        public Guid CommandId { get; set; }

        /// <summary>
        /// Encapsulates the command processing state
        /// </summary>
        public CommandProcessingState State { get; set; }
    }

    /// <summary>
    /// Encapsulates all the event parameters required for data received event
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Encapsulates the Guid of the device for which the data was received
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Encapsulates the Guid of the channel for which the data was received
        /// </summary>
        public Guid ChannelId { get; set; }

        /// <summary>
        /// Encapsulates the parsed data received from the device in required format
        /// </summary>
        public Dictionary <string,object> Values { get; set; }
    }

    /// <summary>
    /// Encapsulates all the event parameters required for connection status changed event
    /// </summary>
    public class ConnectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Encapsulates the Guid of the device for which the connection status changed
        /// </summary>
        public Guid DeviceId { get; set; }

        /// <summary>
        /// Encapsulates the Guid of the channel for which the connection status changed
        /// </summary>
        public Guid ChannelId { get; set; }

        /// <summary>
        /// indicates if the connection is the connection status or not
        /// </summary>
        public bool IsConnected { get; set; }
    }
}
