/*
 * Writes a set of panel properties to the persistence layer as a queued command. Process passes
 * the paired name and value arrays to UpdatePanel, calls the controller's OperationComplete, and
 * writes a trace line. It always raises ProcessingCompleted from finally, after logging any
 * exception against the controller's local panel name.
 */
using ITV2ProtocolLibrary;
using System;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    internal class Itv2StatusUpdateCommand : ICommand
    {
        private readonly Itv2IntrusionPanel _panel;
        /// <summary>
        /// Property names paired by index with _values. Both arrays need at least one element
        /// because the trace line reads index 0.
        /// </summary>
        private readonly string[] _properties;
        private readonly object[] _values;
        private readonly Itv2PanelController _controller;

        internal Itv2StatusUpdateCommand(Itv2IntrusionPanel panel, string[] properties, object[] values, Itv2PanelController controller)
        {
            _panel = panel;
            _properties = properties;
            _values = values;
            _controller = controller;
        }

        public void Process()
        {
            try
            {
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.UpdatePanel(_panel, _properties, _values);
                // Reached only after UpdatePanel returns, so a failed write never calls
                // OperationComplete.
                _controller.OperationComplete();
                // An empty array throws here after the update and OperationComplete have already
                // run. The catch only logs it.
                ITV2ServerHelper.WriteTraceLog(string.Format("Status Update done for: {0}, property : {1}, value: {2}", _panel.Name, _properties[0], _values[0]));
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "StatusUpdateCommand : Process()",_controller.LocalPanel.Name);
            }
            finally
            {
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, QueueIdentifier));
                }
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
