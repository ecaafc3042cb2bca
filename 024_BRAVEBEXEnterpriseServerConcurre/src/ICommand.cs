/*
 * Contract for a queued unit of work: Process runs it, and raising ProcessingCompleted lets
 * QueueProcessor decide whether to advance the command's queue.
 */
using System;

namespace BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor
{
    public interface ICommand
    {
        int QueueIdentifier { get; set; }
        int Timeout { get; set; }
        int RetryCount { get; set; }

        event EventHandler<CommandEventArguments> ProcessingCompleted;

        void Process();
    }
}
