/*
 * Processes one raw packet received from a panel. It checks the packet's health, sends any
 * acknowledgment straight back over the controller's transport and, if the whole packet is
 * accepted, parses it into protocol messages and hands each parsed value set to the controller.
 * The protocol layer and the controller's ProtocolLayerContext are shared state; every health
 * check and parse passes that context by reference so the layer can update it in place.
 * OpenSession and RequestAccess packets also drive the controller's handshake and encryption state
 * before their data is passed on. ProcessingCompleted is raised after every run, even after an
 * exception.
 */
using ITV2ProtocolLibrary;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    internal class Itv2ReceiveQueueCommand : ICommand
    {
        #region Fields

        private readonly IProtocolLayer _protocolLayer;

        private readonly byte[] _packetData;
        /// <summary>
        /// Supplies the shared ProtocolLayerContext and the transport used for acks, and receives
        /// the parsed data.
        /// </summary>
        private Itv2PanelController _controller;
        #endregion

        #region Internal Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="protocolLayer">Protocol layer of Itv2</param>
        /// <param name="packetData">Actual packet that has been received from hardware unit</param>
        /// <param name="controller"></param>
        internal Itv2ReceiveQueueCommand(IProtocolLayer protocolLayer, byte[] packetData, Itv2PanelController controller)
        {
            _protocolLayer = protocolLayer;
            _packetData = packetData;
            _controller = controller;
        }

        #endregion

        #region Method

        /// <summary>
        /// Process the queued command
        /// </summary>
        public void Process()
        {
            try
            {
                if (_protocolLayer != null)
                {
                    byte[] ackData = null;
                    bool IsAckNeeded;
                    // acceptedLength is the number of bytes the layer accepted; ackData and
                    // IsAckNeeded are also copied into every parsed value set further down.
                    var acceptedLength = _protocolLayer.CheckHealthOfPacketAndSendAck(_packetData, _packetData.Length,
                                                                                      out ackData, out IsAckNeeded,
                                                                                      ref _controller.ProtocolLayerContext);
                    // The acknowledgment goes out before any parsing, whether or not the packet
                    // turns out to be fully accepted.
                    if (ackData != null)
                    {
                        ITV2ServerHelper.WriteTraceLog("Simple acknowledgment sent to Hardware");
                        if (_controller != null && _controller.TransportLayer != null)
                            _controller.TransportLayer.SendData(ackData);
                    }

                    // Only a packet accepted in full is parsed; for example, if 20 bytes arrive
                    // and 14 are accepted, nothing happens after the ack.
                    if (acceptedLength == _packetData.Length && _packetData != null && _packetData.Length != 0)
                    {
                        var transportData = MessageHelper.ExtractTransportData(_packetData);
                        // At least two bytes are required because both the first and the second
                        // byte are read below.
                        if (transportData != null && transportData.Length >= 2)
                        {
                            uint firstByte = transportData[0];
                            uint secondByte = transportData[1];
                            var commandIdentifier =
                                (Itv2ProtocolCommonDefinition)MessageHelper.ParseCommandIdentifier(transportData, 0);

                            IList<IProtocolMessage> commands = null;
                            byte[] remainingData = null;

                            _protocolLayer.ParseData(_packetData, ref _controller.ProtocolLayerContext, out commands, out remainingData);
                            if (commands != null && commands.Count > 0)
                            {
                                foreach (var command in commands)
                                {
                                    var parsed = command.ParseData(_packetData, ref _controller.ProtocolLayerContext);
                                    if (parsed != null)
                                    {
                                        parsed.Add("Type", command.GetType().FullName);
                                        parsed.Add("IsAckNeeded", IsAckNeeded);
                                        parsed.Add("AckData", ackData);
                                        parsed.Add("CommandIdentifier", commandIdentifier);
                                        _controller.UpdateProtocolLayerContext(_controller.ProtocolLayerContext, "Received:" + command);

                                        // An OpenSession whose transport data starts with two zero
                                        // bytes makes the controller send its handshake commands
                                        // and returns at once. Its parsed data and any later
                                        // commands in the list are therefore not passed on. Any
                                        // other OpenSession first updates the context with
                                        // encryption details.
                                        if (commandIdentifier == Itv2ProtocolCommonDefinition.OpenSession)
                                        {
                                            if (firstByte == 0 && secondByte == 0)
                                            {
                                                _controller.SendHandshakeCommands();
                                                return;
                                            }
                                            _controller.UpdateContextWithEncryptionDetails();
                                        }
                                        else if (commandIdentifier == Itv2ProtocolCommonDefinition.RequestAccess)
                                        {
                                            // RequestAccess marks the handshake as complete in the
                                            // context before its data is handed on.
                                            _controller.UpdateContextForHandShakeCompletion();
                                        }

                                        _controller.OnUnpackDataCompleted(parsed);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "ReceiveQueueCommand : Process()", _controller.LocalPanel.Name);
            }
            finally
            {
                // Runs on every path, including the early return after the handshake and a logged
                // exception. It reports false (no response awaited) together with this command's
                // QueueIdentifier.
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this,
                                        new CommandEventArguments(false, 0, 0, QueueIdentifier));
                }
            }
        }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        public int QueueIdentifier { get; set; }

        public int RetryCount { get; set; }

        public int Timeout { get; set; }

        #endregion

    }
}
