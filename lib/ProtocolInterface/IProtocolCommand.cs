using System.Collections.Generic;

namespace ProtocolInterface
{
    /// <summary>
    /// A command of a protocol: the messages that carry it, in the order they are sent.
    /// </summary>
    public interface IProtocolCommand
    {
        /// <summary>The messages to send for this command, in order.</summary>
        List<IProtocolMessage> GetMessageSequence();

        /// <summary>Runs the command directly, for protocol layers that need no transport.</summary>
        byte[] Execute();

        /// <summary>The values the command (and its messages) are built from.</summary>
        object Parameter { get; set; }
    }
}
