using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.GalaxyCommands
{
    /// <summary>
    /// Queue command whose only job is to place another command onto the controller's queue
    /// processor, keyed by that inner command's own queue identifier.
    /// </summary>
    internal class EnQueueCommand : ICommand
    {
        #region Private Member Variables

        private readonly GalaxyPanelController _controller;

        #endregion

        #region Interna Constructor

        internal EnQueueCommand(GalaxyPanelController controller,ICommand command)
        {
            // Command is settable, so Process enqueues whatever command is set when it runs, not
            // necessarily the one passed in.
            this._controller= controller;
            Command = command;
        }

        #endregion

        #region ICommand Members

        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        /// <summary>
        /// For IComand member QueueIdentifier
        /// </summary>
        public int QueueIdentifier { get; set; }

        /// <summary>
        /// For IComand member Command
        /// </summary>
        public ICommand Command { get; set; }


        /// <summary>
        /// For IComand member RetryCount
        /// </summary>
        public int RetryCount { get; set; }


        /// <summary>
        /// For IComand member Timeout
        /// </summary>
        public int Timeout { get; set; }


        /// <summary>
        /// For IComand member Process
        /// </summary>
        public void Process()
        {
            try
            {
                // The inner command goes to the queue named by its own QueueIdentifier, not this
                // wrapper's; a null Command throws here and is only traced.
                this._controller.QueueProcessor.Enqueue(Command.QueueIdentifier, Command);
            }
            catch (Exception exception)
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                              "Exception: EnQueueCommand : Process().  Exception Details: {0}",
                              exception.Message));
            }
            finally
            {
                //called on processing complete to signal the QueueProcessor internal threads
                if (ProcessingCompleted != null)
                {
                    // Completion is reported under this wrapper's QueueIdentifier, which can
                    // differ from the queue the inner command was placed on.
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, 
                        this.QueueIdentifier));
                }
            }
        }

        #endregion
    }
}
