namespace BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary
{
    /// <summary>
    /// Named priorities for <see cref="QueuedTaskScheduler.ActivateNewQueue(QueuePriority)"/>;
    /// the value is the queue priority, lower runs first.
    /// </summary>
    public enum QueuePriority
    {
        High = 0,
        AboveNormal = 1
    }
}
