namespace CommunicationManager
{
    /// <summary>
    /// Messages to be handled by the Local and CS Communication layers
    /// </summary>
    public enum MessageState
    {
        /// <summary>
        /// Message is ready to be sent . Assumption is all pre-checks and operations are complete before the Message is in this state
        /// </summary>
        READY,

        /// <summary>
        /// Message is sent and we are waiting for Ack
        /// </summary>
        WAITING_FOR_ACK,

        /// <summary>
        /// Success message 
        /// </summary>
        SUCCESS,

        /// <summary>
        /// Failure message
        /// </summary>
        FAILURE,

        /// <summary>
        /// Message was not sent out within the time-out period
        /// </summary>
        TIMED_OUT
    };
}
