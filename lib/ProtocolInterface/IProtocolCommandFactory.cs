namespace ProtocolInterface
{
    /// <summary>
    /// Turns a command name into the protocol's command object.
    /// </summary>
    public interface IProtocolCommandFactory
    {
        /// <summary>The command for the name, or null when the protocol has no such command.</summary>
        IProtocolCommand GetCommand(string commandName);
    }
}
