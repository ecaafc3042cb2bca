using System;
using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.RemoteProgrammingCommands;
using ProtocolInterface;

namespace GalaxyProtocolLibrary
{
    public class ProtocolLayer : IProtocolLayer
    {
        /// <summary>
        /// Returns the the protocol specific command protocolCommandFactory
        /// </summary>
        /// <returns>Protocol specific Command protocolCommandFactory</returns>
        public IProtocolCommandFactory GetCommandFactory()
        {
            return protocolCommandFactory;
        }

        /// <summary>
        /// This method is used to parse the data and prepare the Protocol Message objects.
        /// </summary>
        /// <param name="data">Data to be parsed</param>
        /// <param name="context">protocol context object</param>
        /// <param name="messages">out parameter, returns the list of ProtocolMessages from data</param>
        /// <param name="nextMessage">next bytes to be concatenated before sending to Parsedata</param>
        /// <returns>The protocol message type</returns>
        public ProtocolMessageType ParseData(byte[] data, ref Object context, out IList<IProtocolMessage> messages, out byte[] nextMessage)
        {
            ProtocolMessageType messageType = ProtocolMessageType.Transaction;
            nextMessage = null;
            messages = new List<IProtocolMessage>();
            var lastSend = context as ProtocolLayerContext;
            try
            {
                // Replies are matched only through the last command recorded in the context, not
                // by content; with no context the message list stays empty.
                if (lastSend != null)
                    switch (lastSend.LastSentMsg)
                    {
                        case CommandType.None:
                            break;
                        case CommandType.RequestForPanelId:
                            messages.Add(new RequestForPanelIdResponse());
                            break;
                        case CommandType.StatusRequest:
                        case CommandType.SystemStatusRequest:
                            messages.Add(new StatusRequestResponse());
                            break;
                        case CommandType.RioSwitchInformationProgramming:
                            messages.Add(new RioSwitchInformationProgrammingResponse());
                            break;
                        case CommandType.AreaInformationProgramming:
                            messages.Add(new AreaInformationProgrammingResponse());
                            break;
                        case CommandType.ZoneInformationProgramming:
                            messages.Add(new ZoneInformationProgrammingResponse());
                            break;
                        case CommandType.OutputInformationProgramming:
                            messages.Add(new OutputInformationProgrammingResponse());
                            break;
                        case CommandType.UserInformationProgramming:
                            messages.Add(new UserInformationProgrammingResponse());
                            break;

                        case CommandType.PollDataCommand:
                        case CommandType.PollCommand:
                        case CommandType.DataAck:
                        // Event lines on the alarm channel come as replies to these.
                        case CommandType.NewEventsCommand:
                        case CommandType.OEMIdentifierCommand:
                            messages.Add(new DataAckResponse());
                            break;
                        // The server component's status polls (ServerComponentCommands.cs).
                        case CommandType.SystemControlCommand:
                            messages.Add(new StatusRequestResponse());
                            break;
                        case CommandType.SystemStatusCommand:
                            messages.Add(new RequestForPanelIdResponse());
                            break;
                        // The information programming requests are sent as synchronization
                        // commands; the request's message type tells which reply it is.
                        case CommandType.SynchronizationCommand:
                            switch (lastSend.CommonMessages != null ? lastSend.CommonMessages.MessageType : MessageType.None)
                            {
                                case MessageType.RioSwitchInformationProgramming:
                                    messages.Add(new RioSwitchInformationProgrammingResponse());
                                    break;
                                case MessageType.AreaInformationProgramming:
                                    messages.Add(new AreaInformationProgrammingResponse());
                                    break;
                                case MessageType.ZoneInformationProgramming:
                                    messages.Add(new ZoneInformationProgrammingResponse());
                                    break;
                                case MessageType.OutputInformationProgramming:
                                    messages.Add(new OutputInformationProgrammingResponse());
                                    break;
                                case MessageType.UserInformationProgramming:
                                    messages.Add(new UserInformationProgrammingResponse());
                                    break;
                            }
                            break;
                        // All arm, bypass and output commands are answered by a status reply, so
                        // they share the status response parser.
                        case CommandType.ArmSystemCommand:
                        case CommandType.GroupArmSystemCommand:
                        case CommandType.DisarmSystemCommand:
                        case CommandType.GroupDisarmSystemCommand:
                        case CommandType.BypassZoneCommand:
                        case CommandType.GroupBypassZoneCommand:
                        case CommandType.ResetBypassedZoneCommand:
                        case CommandType.GroupResetBypassedZoneCommand:
                        case CommandType.OutputActiveCommand:
                        case CommandType.GroupOutputActiveCommand:
                        case CommandType.OutputInActiveCommand:
                        case CommandType.GroupOutputInActiveCommand:
                            messages.Add(new StatusRequestResponse());
                            break;
                    }
            }
            catch (Exception)
            {
            }
            return messageType;
        }
        /// <summary>
        /// Verifies the integrity of the received data by checking the message type byte of the packet.
        /// </summary>
        /// <param name="receivedData">received data, which would be processed for the presence of complete message</param>
        /// <param name="numberOfBytes">The length of the received data that is valid to be processed</param>
        /// <param name="ackToSend">ack to be sent</param>
        /// <param name="sendAckIsNeeded">to send ack or not</param>
        /// <param name="protocolLayerContext">Context for the protocol, which the implementer can store data that is persistent across multiple calls.</param>
        /// <returns>
        /// The length of the received data if it holds a recognised message type, otherwise 0.
        /// </returns>
        public int CheckHealthOfPacketAndSendAck(Byte[] receivedData, int numberOfBytes, out byte[] ackToSend, out bool sendAckIsNeeded, ref Object protocolLayerContext)
        {
            // The buffer is treated as ASCII hex text; the message type is the second byte,
            // characters 2 and 3. Data shorter than four characters is treated as incomplete.
            var data = Encoding.ASCII.GetString(receivedData, 0, numberOfBytes);
            data = data.Length < 4 ? string.Empty : data.Substring(2, 2);
            ackToSend = null;
            sendAckIsNeeded = false;
            // Only types 84, 85 and 86 count as a complete packet; numberOfBytes is
            // returned, and no ack is ever requested.
            if (data.Equals("84", StringComparison.InvariantCultureIgnoreCase) || data.Equals("85", StringComparison.InvariantCultureIgnoreCase) || data.Equals("86", StringComparison.InvariantCultureIgnoreCase))
            {
                return numberOfBytes;
            }
            return 0;
        }
        /// <summary>
        /// Whether the transport layer is needed.
        /// </summary>
        public bool IsTransportLayerNeeded
        {
            get { return true; }
        }

        /// <summary>
        /// All layers share the single factory instance.
        /// </summary>
        private readonly CommandFactory protocolCommandFactory = CommandFactory.Instance;
    }
}
