/*
 * Queued command that asks the shared ManualActionController to process active event schedules.
 * The controller passed in is used only to name the panel when an exception is logged. The
 * exception is swallowed, and ProcessingCompleted is always raised with no response expected and
 * this command's QueueIdentifier.
 */
using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands.ScheduledActionCommands
{
    internal class ActiveEventSchedulesCommand : ICommand
    {
        private readonly Itv2PanelController _controller;

        internal ActiveEventSchedulesCommand(Itv2PanelController controller)
        {
            _controller = controller;
        }

        public void Process()
        {
            try
            {
                // No panel information is passed to this call; it goes through the
                // ServerComponentKnownObjects singleton.
                ServerComponentKnownObjects.Instance.ManualActionController.ProcessActiveEventSchedules();
            }

            catch (Exception ex)
            {
                Utility.LogException(ex, "ActiveEventSchedulesCommand : Process()", _controller.LocalPanel.Name);
            }
            finally
            {
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this,
                                        new CommandEventArguments(false, 0, 0, QueueIdentifier));
                }
            }
        }

        public int QueueIdentifier { get; set; }
        public int Timeout { get; set; }
        public int RetryCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;
    }
}
