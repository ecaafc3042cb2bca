/*
 * Journals that an intrusion panel's import has completed, then raises ProcessingCompleted with
 * the command's QueueIdentifier, when the queue processor calls Process.
 */
using System;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    internal class Itv2ImportCompletedJournal : Server.ConcurrentQueueProcessor.ICommand
    {
        /// <summary>
        /// The panel given at construction; every Process call journals against this same panel.
        /// </summary>
        private readonly Itv2IntrusionPanel _panel;
        public Itv2ImportCompletedJournal(Itv2IntrusionPanel panel)
        {
            _panel = panel;
        }

        void Server.ConcurrentQueueProcessor.ICommand.Process()
        {
            Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelImportStatusActivity(_panel, ImportStatusEnum.ImportStatusComplete);

            // Raised only after the journal call returns; with no subscribers the completion goes
            // unreported.
            if (ProcessingCompleted != null)
            {
                ProcessingCompleted(this, new Server.ConcurrentQueueProcessor.CommandEventArguments(false, 0, 0, QueueIdentifier));
            }
        }

        public event EventHandler<Server.ConcurrentQueueProcessor.CommandEventArguments> ProcessingCompleted;
        public int QueueIdentifier { get; set; }
        public int RetryCount { get; set; }
        public int Timeout { get; set; }
    }
}
