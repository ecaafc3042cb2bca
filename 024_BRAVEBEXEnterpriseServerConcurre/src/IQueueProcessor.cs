/*
 * Public surface of a processor that holds numbered command queues: callers enqueue into a queue
 * id and then advance it with ResumeNextInQueue or clear it with DiscardQueue, while
 * SignalToProcess and OperationFailed report readiness and failed attempts.
 */
using System;
using BRAVEBEX.Enterprise.Server.RetryManagerLibrary;

namespace BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor
{
    public interface IQueueProcessor
    {
        void Process(int queueName);
        void Enqueue(int queueName, ICommand command);
        void ResumeNextInQueue(int queueIdentifier);
        void DiscardQueue(int queueIdentifier);

        event EventHandler SignalToProcess;
        event EventHandler OperationFailed;

        TimeOutWatcher TimeOutWatcher { get; set; }
        
    }
}
