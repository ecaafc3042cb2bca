/*
 * Runs one received ITV2 message through the business layer as a queued command. Process hands the
 * command identifier, local panel and value dictionary to the business-layer provider's
 * ProcessData, then passes the result and the identifier to the controller's
 * OnBusinessLogicCompleted. ProcessingCompleted is raised from finally, so the queue hears of
 * completion whether or not a step threw.
 */
using ITV2ProtocolLibrary;
using System;
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    internal class Itv2BusinessLogicQueueCommand : ICommand
    {
        private readonly Itv2ProtocolCommonDefinition _commandIdentifier;
        private readonly Itv2LocalPanel _itv2Panel;
        /// <summary>
        /// Decoded message values keyed by name. The caller's dictionary is held by reference, so
        /// changes it makes before Process runs are what ProcessData sees.
        /// </summary>
        private readonly Dictionary<string, object> _values;
        private readonly Itv2PanelController _controller;

        internal Itv2BusinessLogicQueueCommand(Itv2ProtocolCommonDefinition commandIdentifier, Itv2LocalPanel panel, Dictionary<string, object> values, Itv2PanelController controller)
        {
            _commandIdentifier = commandIdentifier;
            _itv2Panel = panel;
            _values = values;
            _controller = controller;
        }

        public void Process()
        {
            try
            {
                var result = ServerComponentKnownObjects.Instance.Itv2BusinesslayerProvider.ProcessData(_commandIdentifier, _itv2Panel, _values);
                // Runs only if ProcessData returns. If ProcessData throws, the controller is not
                // told and the exception is only logged below.
                _controller.OnBusinessLogicCompleted(result, _commandIdentifier);
            }
            catch (Exception exception)
            {
                Utility.LogException(exception, "BusinessLogicCommand : Process()",_controller.LocalPanel.Name);
            }
            finally
            {
                if (ProcessingCompleted != null)
                {
                    // The arguments carry only this command's QueueIdentifier; the other fields
                    // are false and zero.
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

        /// <summary>
        /// Never assigned in this class: whoever queues the command sets it, and it is echoed back
        /// in ProcessingCompleted.
        /// </summary>
        public int QueueIdentifier { get; set; }
        public int RetryCount { get; set; }
        public int Timeout { get; set; }

        #endregion
    }
}
