using System;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    /// <summary>
    /// Queued command that journals the end of a panel synchronization, then signals its queue so
    /// the next command for that queue can proceed.
    /// </summary>
    internal class Itv2SyncCompletedJournal : Server.ConcurrentQueueProcessor.ICommand
    {
        private readonly Itv2IntrusionPanel _panel;
        public Itv2SyncCompletedJournal(Itv2IntrusionPanel panel)
        {
            _panel = panel;
        }

        void Server.ConcurrentQueueProcessor.ICommand.Process()
        {
            // Journal the sync actvity as the last thing that happens from a panel's perspective
            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPanelSynchronizationStatusActivity(_panel,
                PanelSynchronizeStatus.Unknown); //synchronizationStatusSet = Idle so pass it as Idle even though it's really complete

            // The null check stops a command with no subscriber from throwing; if the journal call
            // throws, no completion is raised.
            if (ProcessingCompleted != null)
            {
                // Completion carries QueueIdentifier so the processor can match it to the right
                // queue.
                ProcessingCompleted(this, new Server.ConcurrentQueueProcessor.CommandEventArguments(false, 0, 0, QueueIdentifier));
            }
        }

        public event EventHandler<Server.ConcurrentQueueProcessor.CommandEventArguments> ProcessingCompleted;
        public int QueueIdentifier { get; set; }
        public int RetryCount { get; set; }
        public int Timeout { get; set; }
    }
}
