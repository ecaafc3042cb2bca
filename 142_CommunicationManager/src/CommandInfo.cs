namespace CommunicationManager
{
    /// <summary>
    /// Possible command processing states
    /// </summary>
    public enum CommandProcessingState
    {
        /// <summary>
        /// Command is initialized and queued for processing subsequent to any in-process/queued commands
        /// </summary>
        READY,

        /// <summary>
        /// Command is being processed
        /// </summary>
        IN_PROGRESS,

        /// <summary>
        /// Command has been processed succesfully
        /// </summary>
        PROCESSED,

        /// <summary>
        /// Command processing was aborted.
        /// </summary>
        ABORTED
    }

    /// <summary>
    /// Message with State - class to hold the state and references Message related to a Command
    /// </summary>
    public class MessageWithState
    {
        /// <summary>
        /// Command Identifier with which the Message is associated
        /// </summary>
        public System.Guid CommandId { get; set; }

        /// <summary>
        /// Message Identifier 
        /// </summary>
        public System.Guid MessageId { get; set; }

        /// <summary>
        /// <para> Protocol Message to be tracked from this point for timeout/retry handling
        /// </summary>
        public ProtocolInterface.IProtocolMessage ProtocolMessage { get; set; }

        /// <summary>
        /// <para> Current State of the messageBase
        /// </summary>
        public MessageState State { get; set; }
    }

    /// <summary>
    /// Command Instance class which tracks an instance of a command. This is used by the CommState Machine.
    /// </summary>
    public class CommandInstance
    {
        /// <summary>
        /// Command Instance Identifier
        /// </summary>
        public System.Guid CommandInstanceId { get; set; }

        /// <summary>
        /// Protocol Command which is associated with this command instance
        /// </summary>
        public ProtocolInterface.IProtocolCommand ProtocolCommand { get; set; }

        /// <summary>
        /// Current State of the command instance
        /// <para> it will be either READY or IN_PROGRESS or PROCESSED</para>
        /// <para> <see cref="CommandProcessingState"/> for more details</para>
        /// </summary>
        public CommandProcessingState State { get; set; }
    }
}
