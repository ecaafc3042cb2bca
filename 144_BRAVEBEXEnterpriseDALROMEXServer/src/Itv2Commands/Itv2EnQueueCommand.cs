using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    /// <summary>
    /// Work item whose only job is to put another command onto the controller's queue processor.
    /// </summary>
    internal class Itv2EnQueueCommand : ICommand
    {
        private readonly Itv2PanelController _controller;
 
        /// <summary>
        /// Started event of the worker thread. Worker thread continues background process and will notify
        /// the controller that the process competition is over.
        /// After the event, the command will be removed from the handling queue
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        #region ICommand Members

        public int QueueIdentifier { get; set; }

        #endregion

        public ICommand Command { get; set; }
        public int RetryCount { get; set; }
        public int Timeout { get; set; }

        internal Itv2EnQueueCommand(Itv2PanelController controller, ICommand command)
        {
            _controller = controller;
            Command = command;
        }

        /// <summary>
        /// The wrapped command goes onto the queue named by its own QueueIdentifier, not this
        /// wrapper's.
        /// </summary>
        public void Process()
        {
            try
            {
                // A null Command throws here, and the catch logs it and lets completion still
                // fire.
                _controller.QueueProcessor.Enqueue(Command.QueueIdentifier, Command);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "EnQueueCommand : Process()",_controller.LocalPanel.Name);
            }
            finally
            {
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, QueueIdentifier));
                }
            }
        }
    }
}
