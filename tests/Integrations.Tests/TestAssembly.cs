// The stand-ins keep process-wide state (one in-memory data service, one journal), so test classes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
