/*
 * Sends one protocol command to a panel. Each message in ProtocolCommand's sequence receives the
 * request parameters, is prepared into bytes using the protocol context, is sent through the
 * controller and is traced. The context is read once from the controller, threaded by reference
 * through every PrepareData call in sequence order, and written back to the controller after each
 * message. ProtocolCommand must be set before Process runs. Completion is signalled whatever
 * happens and carries IsResponseNeeded.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary;
using ProtocolInterface;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2Commands
{
    /// <summary>
    /// Queued command to send data to hardware
    /// </summary>
    internal class Itv2SendQueueCommand : ICommand
    {
        #region Fields

        private readonly Itv2PanelController _controller;
        private readonly Dictionary<string, object> _parameters;

        #endregion

        #region Public Properties

        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        public int QueueIdentifier { get; set; }

        public bool IsSent { get; set; }

        public IProtocolCommand ProtocolCommand { get; set; }

        public bool IsResponseNeeded { get; set; }

        public string PanelName { get; set; }

        public string RemoteIp { get; set; }

        public int RetryCount { get; set; }

        public int Timeout { get; set; }

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">Itv2 Panel Controller</param>
        /// <param name="parameters">Dictionary values for request from server</param>
        internal Itv2SendQueueCommand(Itv2PanelController controller, Dictionary<string, object> parameters)
        {
            _controller = controller;
            // A null parameter dictionary is replaced by an empty one, so the key lookups in
            // Process need no null check.
            _parameters = parameters ?? new Dictionary<string, object>();
        }

        #endregion

        #region Public Methods

        public void Process()
        {
            try
            {
                // With no transport, nothing is sent, IsSent keeps its current value, and
                // completion is still raised.
                if (_controller.TransportLayer != null)
                {
                    object context = _controller.ProtocolLayerContext;
                    foreach (var msg in ProtocolCommand.GetMessageSequence())
                    {
                        if (msg != null)
                        {
                            // Every message in the sequence gets the same dictionary instance.
                            msg.Parameter = _parameters;

                            string parameterType = string.Empty;
                            if (_parameters.ContainsKey("CommandType"))
                            {
                                // Adds a dash-prefixed suffix to the trace text; for example,
                                // CommandType 5 gives "-5" and the line reads "...: msg---5 ,
                                // Panel : ...". A null value gives just "-".
                                parameterType = "-" + _parameters["CommandType"]?.ToString();
                            }

                            var traceMessage = string.Format("Message Sent to hardware: {0}--{1} , Panel : {2}",msg, parameterType, _controller.LocalPanel.Name);
                            byte[] preparedData = msg.PrepareData(ref context);
                            _controller.UpdateProtocolLayerContext(context as Itv2ProtocolLayerContext, "Sent: " + msg);
                            _controller.SendDataToHardware(preparedData);
                            // Set after the first message is handed to the controller and never
                            // reset here, so true means at least one message went out.
                            IsSent = true;
                            ITV2ServerHelper.WriteTraceLog(traceMessage);

                            // When the static raw-log switch is on, this prints the context's
                            // PreEncryptionData after the send. It is skipped when the context is
                            // not an Itv2ProtocolLayerContext.
                            if (Itv2ServerComponent.enableRawDataLogsKeyValue)
                            {
                                var layerContext = context as Itv2ProtocolLayerContext;
                                if (layerContext != null)
                                {
                                    ITV2ServerHelper.WriteTraceLog(string.Format("RAW data sent to hardware: {0} - {1}",
                                        _controller.LocalPanel.Name,
                                        Utility.PrintByteArrayAsString(layerContext.PreEncryptionData, 0, layerContext.PreEncryptionData.Length)));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, "SendQueueCommand : Send()", _controller.LocalPanel.Name);
            }
            finally
            {
                // Runs even after an exception; passing IsResponseNeeded tells the completion
                // handler whether this send expects a reply.
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this,
                        new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
                }
            }
        }

        #endregion
    }
}
