/*
 * Carries the outcome of a processed command to its completion handlers; QueueProcessor moves on
 * to the next command in the queue named by QueueIdentifier only when IsResponseNeeded is false.
 */
using System;
namespace BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor
{
    public class CommandEventArguments : EventArgs
    {
        public bool IsResponseNeeded { get; private set; }
        public int NumberOfAttempts { get; private set; }
        public int CommandTimeout { get; private set; }
        /// <summary>
        /// Unlike the other properties, this one can also be set from inside the assembly after
        /// construction.
        /// </summary>
        public int QueueIdentifier { get; internal set; }

        public CommandEventArguments(bool isResponseNeeded, int numberOfAttempts, int commandTimeout, int queueId)
        {
            IsResponseNeeded = isResponseNeeded;
            NumberOfAttempts = numberOfAttempts;
            CommandTimeout = commandTimeout;
            QueueIdentifier = queueId;
        }
    }
}
