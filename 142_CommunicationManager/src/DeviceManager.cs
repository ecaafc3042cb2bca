/*
 * Creates and tracks the communication channels for one device and routes commands and messages to
 * them. CreateChannel builds a TCP client or serial channel, attaches the caller's callbacks,
 * starts it on a transport connection and stores it under the identifier that Start returns. The
 * other public methods find a channel through the Guid stored under "ChannelId" in a command
 * context or passed directly, then run an action, send a message, switch blocking mode or drop the
 * channel. ExecuteAction asks the channel's protocol layer for a command by name, and
 * ExecuteCommand either queues it, dispatches it at once or runs it locally. A channel must be
 * created before any lookup for it can succeed, and a dropped channel can no longer be found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtocolInterface;
using TransportLibrary.v2;

namespace CommunicationManager
{
    /// <summary>
    /// Device Manager class creates and manages multiple communication channels , pushes commands and data to the appropriate communication channel
    /// </summary>
    internal sealed class DeviceManager
    {
        /// <summary>
        /// Communication channels managed by this device manager, keyed by channel identifier
        /// </summary>
        private readonly Dictionary<String, CommunicationChannel> _communicationChannels;

        /// <summary>
        /// The identifier for the current device
        /// </summary>
        private readonly Guid _currentDeviceGuid;

        /// <summary>
        /// Protocol layer context.
        /// </summary>
        public object ProtocolLayerContext { get; set; }

        /// <summary>
        /// Constructor. Initializes internal state , channels, and current device identifier
        /// </summary>
        /// <param name="settings">Device settings containing the device identifier</param>
        public DeviceManager(DeviceSettings settings)
        {
            // Keys are Guid.ToString() strings; CreateChannel, FindChannel and DropChannel all
            // build keys the same way, so lookups match what was stored.
            _communicationChannels = new Dictionary<String, CommunicationChannel>();
            // Each channel created by this manager receives this device identifier in its
            // constructor.
            _currentDeviceGuid = settings.DeviceId;
        }

        /// <summary>
        /// Execute a command on the communication channel
        /// </summary>
        /// <param name="channel">Reference to Communication Channel which will execute the command </param>
        /// <param name="protocolLayer"></param>
        /// <param name="command"></param>
        private static void ExecuteCommand(CommunicationChannel channel, IProtocolLayer protocolLayer, IProtocolCommand command)
        {
            // Stops before any channel or command work is done when no protocol layer is supplied.
            if (protocolLayer == null)
            {
                throw new ArgumentNullException(
                   String.Format(
                       "No valid protocol layer was passed. Please call Start before executing any commands"));
            }

            // When the protocol needs the transport, a channel in normal mode queues the command
            // behind earlier ones, and a channel in blocking mode sends it right away. Protocols
            // that need no transport run the command in place without touching the channel.
            if (protocolLayer.IsTransportLayerNeeded)
            {
                //
                // All protocol transactions are typically asynchronous so 
                // use channel blocking mode only when needed
                if (!channel.IsChannelInBlockingMode)
                    channel.QueueCommand(command);
                else
                {
                    // Blocking mode is switched on and off through EnterBlockingMode and
                    // ExitBlockingMode below.
                    channel.DispatchCommand(command);
                }
            }
            else
                command.Execute();
        }

        /// <summary>
        /// Find communication channel for the given command
        /// </summary>
        /// <param name="commandContext">Command Context sent across to device manager </param>
        /// <returns>Channel corresponding to the command</returns>
        private CommunicationChannel FindChannel(IDictionary<String, object> commandContext)
        {
            // The value under "ChannelId" must be a boxed Guid, because the cast below throws
            // InvalidCastException for a string such as the Guid's text form.
            if (commandContext != null && commandContext.ContainsKey("ChannelId"))
            {
                return FindChannel((Guid)commandContext["ChannelId"]);
            }
            // Reached when the context is null or has no "ChannelId" entry.
            throw new CommunicationManagerException("Unable to find the channel. Command context does not contain ChannelId key");
        }

        /// <summary>
        /// Find communication channel with given channel Identifier
        /// </summary>
        /// <param name="channelId">Channel Identifier to search</param>
        /// <returns>Channel corresponding to the channel identifier specified</returns>
        private CommunicationChannel FindChannel(Guid channelId)
        {
            // Looks up the string form of the Guid, matching the key built in CreateChannel.
            if (_communicationChannels.ContainsKey(channelId.ToString()))
            {
                return _communicationChannels[channelId.ToString()];
            }
            // An identifier that was never created, or has been dropped, ends here with a
            // CommunicationManagerException.
            throw new CommunicationManagerException("Unable to find the channel. Command context does not contain ChannelId key");
        }

        /// <summary>
        /// Only TcpClient and SerialPort produce a channel. Each branch attaches callbacks, checks
        /// the transport parameters, opens a connection, starts the channel and registers it. The
        /// returned Guid is the value callers later put under "ChannelId". A null
        /// TransportParameters dictionary fails at its first ContainsKey call.
        /// </summary>
        public Guid CreateChannel(CommunicationChannelSettings channelSettings, IProtocolLayer protocolLayer)
        {
            switch (channelSettings.ConnectionType)
            {
                case ConnectionType.TcpClient:
                    {
                        CommunicationChannel newChannel = new CommunicationChannel(_currentDeviceGuid)
                        {
                            ProtocolLayer = protocolLayer,
                        };
                        // Adding a null callback to an event leaves the event unchanged, so any
                        // callback in the settings may be left unset.
                        newChannel.DataReceivedEvent += channelSettings.DataReceivedCallback;
                        newChannel.CommandExecutionStateChanged += channelSettings.CommandExecutionStateChanged;
                        newChannel.ErrorOccurred += channelSettings.ErrorCallback;
                        newChannel.ConnectionChanged += channelSettings.ChannelConnectionChangedCallback;

                        // Both the address and the port are required. The check runs after the
                        // callbacks are attached but before any connection is requested, so on
                        // failure the new channel is just discarded.
                        if (!channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.IPADDRESS) || !channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.IPPORT))
                            throw new ArgumentException(
                                String.Format(
                                    "Invalid settings provided to Device Manager for creating TCP/IP client. IPAddress and Port should be specified."));

                        // The address is turned into a string, but the port object is passed on
                        // exactly as the caller stored it.
                        ClientConnection clientConnection =
                            ClientConnection.GetClientConnection(new Dictionary<string, object>()
                                                                     {
                                                                         { ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.TcpClient},
                                                                         { ConnectionParamsNames.IP_ADDRESS,channelSettings.TransportParameters[TransportLayerConstants.IPADDRESS].ToString()},
                                                                         {ConnectionParamsNames.PORT,channelSettings.TransportParameters[TransportLayerConstants.IPPORT]}
                                                                     });

                        // A null connection leaves the channel unregistered and ends in an
                        // exception.
                        if (clientConnection != null)
                        {
                            Guid newChannelId = newChannel.Start(clientConnection);
                            // Dictionary.Add throws ArgumentException if Start returns an
                            // identifier that is already registered.
                            _communicationChannels.Add(newChannelId.ToString(), newChannel);
                            return newChannelId;
                        }
                        throw new CommunicationManagerException(
                            String.Format(
                                "Device Manager is not able to create a TCP Client channel"));
                    }

                case ConnectionType.SerialPort:
                    {
                        CommunicationChannel newChannel = new CommunicationChannel(_currentDeviceGuid)
                        {
                            ProtocolLayer = protocolLayer,
                        };
                        newChannel.DataReceivedEvent += channelSettings.DataReceivedCallback;
                        newChannel.CommandExecutionStateChanged += channelSettings.CommandExecutionStateChanged;
                        newChannel.ErrorOccurred += channelSettings.ErrorCallback;
                        newChannel.ConnectionChanged += channelSettings.ChannelConnectionChangedCallback;

                        //
                        // set default port parameters
                        SerialCommParams.BaudRateEnum baudRate = SerialCommParams.BaudRateEnum.BAUD_RATE_115200;
                        SerialCommParams.DataBitsEnum dataBits = SerialCommParams.DataBitsEnum.DATA_BITS_8;
                        SerialCommParams.FlowControlEnum flowControl = SerialCommParams.FlowControlEnum.FLOW_CONTROL_NONE;
                        System.IO.Ports.Handshake handShake = System.IO.Ports.Handshake.None;
                        System.IO.Ports.StopBits stopBits = System.IO.Ports.StopBits.One;
                        System.IO.Ports.Parity parity = System.IO.Ports.Parity.None;

                        // Baud rate, data bits and flow control go through ToString and
                        // Enum.TryParse, so either an enum member name such as "BAUD_RATE_115200"
                        // or the enum value itself works. If parsing fails, TryParse sets the
                        // variable to the enum's zero value, replacing the default assigned above.
                        if (channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.BAUDRATE))
                            Enum.TryParse(channelSettings.TransportParameters[TransportLayerConstants.BAUDRATE].ToString(), out baudRate);
                        if (channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.DATABITS))
                            Enum.TryParse(channelSettings.TransportParameters[TransportLayerConstants.DATABITS].ToString(), out dataBits);
                        if (channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.FLOWCONTROL))
                            Enum.TryParse(channelSettings.TransportParameters[TransportLayerConstants.FLOWCONTROL].ToString(), out flowControl);
                        // Parity, stop bits and handshake are unboxed directly, so the stored
                        // object must be the enum value or its underlying integer. A string here
                        // throws InvalidCastException.
                        if (channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.PARITY))
                            parity = (System.IO.Ports.Parity)channelSettings.TransportParameters[TransportLayerConstants.PARITY];
                        if (channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.STOPBITS))
                            stopBits = (System.IO.Ports.StopBits)channelSettings.TransportParameters[TransportLayerConstants.STOPBITS];

                        // The port name is the only required serial parameter. It is checked after
                        // the optional ones have been read.
                        if (!channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.SERIALPORT))
                            throw new ArgumentException(
                                String.Format(
                                    "Serial Port should be specified in channel settings to device manager to create a serial port channel."));

                        if (channelSettings.TransportParameters.ContainsKey(TransportLayerConstants.HANDSHAKE))
                            handShake = (System.IO.Ports.Handshake)channelSettings.TransportParameters[TransportLayerConstants.HANDSHAKE];

                        // Connect to serial port

                        ClientConnection clientConnection =
                            ClientConnection.GetClientConnection(new Dictionary<string, object>()
                                                                     {
                                                                         { ConnectionParamsNames.CONNECTION_TYPE,ConnectionType.SerialPort},
                                                                          { ConnectionParamsNames.COM_PORT_NAME,channelSettings.TransportParameters[TransportLayerConstants.SERIALPORT].ToString()},
                                                                          { ConnectionParamsNames.BAUD_RATE,baudRate},
                                                                          { ConnectionParamsNames.DATA_BIT,dataBits},
                                                                          { ConnectionParamsNames.PARITY_BIT,parity},
                                                                          { ConnectionParamsNames.STOP_BIT,stopBits},
                                                                          { ConnectionParamsNames.FLOW_CONTROL,flowControl},
                                                                          { ConnectionParamsNames.HAND_SHAKE,handShake}
                                                                     });
                        // As with TCP, a channel is registered only when a connection object was
                        // obtained.
                        if (clientConnection != null)
                        {
                            Guid newChannelId = newChannel.Start(clientConnection);
                            _communicationChannels.Add(newChannelId.ToString(), newChannel);
                            return newChannelId;
                        }
                        throw new CommunicationManagerException(
                            String.Format(
                                "Device manager could not create a serial channel to the device"));
                    }

                // All UDP and TCP server types fail before any channel object is created.
                case ConnectionType.UdpServer:
                    throw new NotSupportedException("Communication Layer does not support UDP connections yet.");
                case ConnectionType.TcpServer:
                    throw new NotSupportedException("Communication Layer does not support TCP Server connections yet.");

                case ConnectionType.UdpClient:
                    throw new NotSupportedException("Communication Layer does not support UDP connections yet.");

                case ConnectionType.UdpMulticast:
                    throw new NotSupportedException("Communication Layer does not support UDP connections yet.");

                default:
                    throw new NotSupportedException("Unrecognized Connection Type specified");
            }
        }

        /// <summary>
        /// The action string is the name handed to the channel's command factory. The whole context
        /// becomes the command's Parameter, so the command sees the ChannelId and any other entries
        /// the caller added.
        /// </summary>
        public void ExecuteAction(String action, IDictionary<String, object> commandContext)
        {
            CommunicationChannel channel = FindChannel(commandContext);
            IProtocolCommand command = channel.ProtocolLayer.GetCommandFactory().GetCommand(action);
            command.Parameter = commandContext;
            ExecuteCommand(channel, channel.ProtocolLayer, command);
        }

        /// <summary>
        /// Dispatch Message to a communication channel using the channel identifier
        /// </summary>
        /// <param name="message">Protocol Message </param>
        /// <param name="channelId">Channel Identifier</param>
        public void DispatchMessage(IProtocolMessage message, Guid channelId)
        {
            // Throws CommunicationManagerException for an unknown channel identifier, so the
            // message is never sent.
            FindChannel(channelId).DispatchMessage(message);
        }

        /// <summary>
        /// Drop all channels
        /// </summary>
        internal void DropAllChannels()
        {
            // ToList takes a snapshot, because DropChannel removes entries, and changing a
            // dictionary while iterating over it throws InvalidOperationException.
            foreach (var c in _communicationChannels.Values.ToList())
            {
                DropChannel(c);
            }
        }

        /// <summary>
        /// Drop the particular Channel , disconnect it and then remove it from the communication channels dictionary
        /// </summary>
        /// <param name="channel"></param>
        private void DropChannel(CommunicationChannel channel)
        {
            // Disconnect and removal failures are caught here, so dropping every channel keeps
            // going after one channel fails.
            try
            {
                if (channel != null)
                {
                    // Removal happens only after Disconnect returns. If Disconnect throws, the
                    // channel stays registered and can still be found.
                    channel.TransportLayerInstance.Disconnect();
                    //
                    // Remove once disconnect is done successfully
                    _communicationChannels.Remove(channel.ChannelId.ToString());
                }
            }
            catch (Exception ex)
            {
                // Logger.Log writes only when tracing is enabled, so a failed drop can pass with
                // no output at all.
                Logger.Log(String.Format("Drop Channel Error: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Drop a channel
        /// </summary>
        /// <param name="commandContext">Command context containing a dictionary of parameters corresponding to the command. Typically contains the Channel Identifier for the communication channel whose channel needs to be dropped</param>
        internal void DropChannel(IDictionary<String, object> commandContext)
        {
            // FindChannel runs outside the try block in DropChannel, so a missing or unknown
            // identifier reaches the caller as an exception instead of being logged.
            DropChannel(FindChannel(commandContext));
        }

        /// <summary>
        /// Returns the channel's result for entering blocking mode. While the channel is in that
        /// mode, ExecuteCommand dispatches commands directly instead of queueing them.
        /// </summary>
        public bool EnterBlockingMode(IDictionary<String, object> commandContext)
        {
            return FindChannel(commandContext).BeginBlockingTransmitMode();
        }

        /// <summary>
        /// Ends the blocking mode that EnterBlockingMode started, so later commands are queued
        /// again.
        /// </summary>
        public void ExitBlockingMode(IDictionary<String, object> commandContext)
        {
            FindChannel(commandContext).EndBlockingTransmitMode();
        }
    }
}
