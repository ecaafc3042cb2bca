/*
 * Queued command that runs the scheduled panel action through
 * ITV2ActionObject.DoAction4ScheduleOnPanel. That call takes no arguments, so neither the panel
 * nor the controller is passed to it. The controller only supplies the panel name when an
 * exception is logged. The exception is swallowed, and ProcessingCompleted is always raised with
 * no response expected and this command's QueueIdentifier.
 */
using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands.ScheduledActionCommands
{
    internal class PanelScheduledActionCommand:ICommand
    {
        private readonly Itv2PanelController _controller;

        internal PanelScheduledActionCommand(Itv2PanelController controller)
        {
            _controller = controller;
        }

        public void Process()
        {
            try
            {
                ITV2ActionObject.DoAction4ScheduleOnPanel();
            }

            catch (Exception ex)
            {
                Utility.LogException(ex, "PanelScheduledActionCommand : Process()", _controller.LocalPanel.Name);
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
