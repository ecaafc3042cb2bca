using System.Collections.Generic;

namespace ProtocolInterface
{
    /// <summary>
    /// A protocol: its command factory, the framing check of received bytes and the classification of packets.
    /// </summary>
    public interface IProtocolLayer
    {
        /// <summary>The factory of this protocol's commands.</summary>
        IProtocolCommandFactory GetCommandFactory();

        /// <summary>
        /// Classifies a received packet, gives the messages that parse it and, where one is due, a packet to send back.
        /// </summary>
        ProtocolMessageType ParseData(byte[] data, ref object context, out IList<IProtocolMessage> messages, out byte[] nextMessage);

        /// <summary>
        /// Checks the first numberOfBytes of receivedData and returns how many leading bytes form a whole, valid packet;
        /// ackToSend/sendAckIsNeeded say whether and what to acknowledge.
        /// </summary>
        int CheckHealthOfPacketAndSendAck(byte[] receivedData, int numberOfBytes, out byte[] ackToSend, out bool sendAckIsNeeded, ref object protocolLayerContext);

        /// <summary>Whether commands go through a transport (queued on a channel) rather than being executed directly.</summary>
        bool IsTransportLayerNeeded { get; }
    }
}
