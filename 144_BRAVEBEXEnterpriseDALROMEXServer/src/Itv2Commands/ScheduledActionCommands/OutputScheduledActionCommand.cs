/*
 * Queued command that loads every output stored for one panel, found by the panel GUID given at
 * construction, and applies scheduled actions to them through
 * ITV2ActionObject.DoAction4ScheduleOnOutputs. The controller is used only for the panel name in
 * the exception log. Errors are logged and swallowed, and ProcessingCompleted is always raised
 * with no response expected.
 */
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands.ScheduledActionCommands
{
    internal class OutputScheduledActionCommand :ICommand
    {
        private readonly Itv2PanelController _controller;
        private Guid _panelGuid;
        internal OutputScheduledActionCommand(Itv2PanelController controller, Guid panelGuid)
        {
            _controller = controller;
            _panelGuid = panelGuid;
        }

        public void Process()
        {
            try
            {
                var outputs =
                    ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Output.FindOutputsByPanelGuid(_panelGuid);

                // A null or empty lookup result skips the action call entirely, so
                // DoAction4ScheduleOnOutputs never receives an empty array from here.
                if(outputs!=null && outputs.Length!=0)
                    ITV2ActionObject.DoAction4ScheduleOnOutputs(outputs);
            }

            catch (Exception ex)
            {
                Utility.LogException(ex, "OutputScheduledActionCommand : Process()", _controller.LocalPanel.Name);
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
