using ITV2ProtocolLibrary;
using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Caching;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    /// <summary>
    /// Work item that writes a partition system-activity journal entry, marked as an added item.
    /// </summary>
    internal class Itv2SystemTestCompletedJournal : ICommand
    {
        private readonly Itv2IntrusionPanel _panel;
        private readonly Itv2IntrusionPartition _partition;

        public Itv2SystemTestCompletedJournal(Itv2IntrusionPanel panel, Itv2IntrusionPartition partition)
        {
            _panel = panel;
            _partition = partition;
        }

        /// <summary>
        /// sends the system activity journal for the partition
        /// </summary>
        void ICommand.Process()
        {
            Itv2ServerComponent.IntrusionFrameworkJournalHelper.JournalPartitionSystemActivity(_partition, _panel, PersistMessage.ItemAdded);
            if (ProcessingCompleted != null)
            {
                ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, QueueIdentifier));
            }
        }

        /// <summary>
        /// Started event of the worker thread. Worker thread continues background process and will notify
        /// the controller that the process competition is over.
        /// After the event, the command will be removed from the handling queue
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        #region ICommand Members

        public int QueueIdentifier { get; set; }
        public int RetryCount { get; set; }
        public int Timeout { get; set; }

        #endregion
    }
}
