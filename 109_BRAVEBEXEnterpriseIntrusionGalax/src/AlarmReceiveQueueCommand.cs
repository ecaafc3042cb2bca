/*
 * Handles one raw packet read from a panel's alarm port. It parses the packet into protocol
 * messages using the controller's alarm protocol context and passes each message's parameters,
 * together with the command type and the panel, to the business layer provider. Once every message
 * has been dispatched it releases the alarm send queue so that queue's next command can run.
 * ProcessingCompleted is raised on every path, including empty input and exceptions, so the queue
 * processor is never left waiting on this command.
 */
using GalaxyProtocolLibrary.Common;
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// This class will process a data received by driver from the Alarm port of panel
    /// </summary>
    internal class AlarmReceiveQueueCommand : ICommand
    {
        #region Fields

        private readonly  ProtocolInterface.IProtocolLayer _protocolLayer;
        private readonly GalaxyLocalPanel _galaxyLocalPanel;
        private readonly CommandType _cmdType;
        /// <summary>
        /// Raw bytes captured at construction. The same array is handed both to the protocol
        /// layer's split and to each message's own ParseData.
        /// </summary>
        private readonly byte[] _packetData;
        private readonly GalaxyPanelController _controller;

        #endregion

        #region ICommand Implementation

        /// <summary>
        /// Command's Queue Identifier
        /// </summary>
        public int QueueIdentifier { get; set; }

        /// <summary>
        /// Command Timeout
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Retry Count
        /// </summary>
        public int RetryCount { get; set; }

        /// <summary>
        /// Process Command Completed Event Handler.  Notifies the Queue Manager that the Command is completed
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        #endregion

        #region Constructor

        internal AlarmReceiveQueueCommand(GalaxyLocalPanel localPanel,  ProtocolInterface.IProtocolLayer protocolLayer,
                                          CommandType commandType, byte[] packetData, GalaxyPanelController controller)
        {
            _galaxyLocalPanel = localPanel;
            _protocolLayer = protocolLayer;
            _cmdType = commandType;
            _packetData = packetData;
            _controller = controller;
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// Processes the specific Command
        /// </summary>
        public void Process()
        {
            try
            {
                // A null or empty packet skips parsing and also skips releasing the alarm send
                // queue. The finally block still reports completion.
                if (_packetData != null && _packetData.Length > 0)
                {
                    //Get Protocol Layer Context
                    var protocolLayerContext = _controller.GetAlarmProtocolLayerContext();
                    // If the controller has no alarm context yet, a fresh library context is used.
                    // Because it is passed by ref, the parse may replace it, and this method does
                    // not hand it back to the controller.
                    if (protocolLayerContext == null)
                    {
                        protocolLayerContext = new GalaxyProtocolLibrary.ProtocolLayerContext();
                      
                    }
                    System.Collections.Generic.IList<ProtocolInterface.IProtocolMessage> receiveProtocolMessages;
                    byte[] nextPacket;

                    // Splits the packet into protocol messages. The context carries parser state,
                    // and the same reference is then reused for every message below.
                    _protocolLayer.ParseData(_packetData, ref protocolLayerContext, out receiveProtocolMessages, out nextPacket);

                    System.Collections.Generic.Dictionary<string, object> parameters = null;

                    //Iterate through responses
                    foreach (var receiveMessage in receiveProtocolMessages)
                    {
                        // Each message extracts its parameter dictionary from the packet using the
                        // shared context. The business layer then processes it under this
                        // command's type and panel.
                        parameters = receiveMessage.ParseData(_packetData, ref protocolLayerContext);
                        ServerComponentKnownObjects.Instance.GalaxyBusinesslayerProvider.ProcessData(_cmdType, _galaxyLocalPanel, parameters);
                    }

                    // Runs only after parsing and every dispatch succeed. An exception jumps to
                    // the catch block, and the alarm send queue is not resumed by this command.
                    _controller.QueueProcessor.ResumeNextInQueue((Convert.ToInt32(QueueIdentifierEnum.AlarmSendQueue)));
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteTraceLog(
                    string.Format(CultureInfo.InvariantCulture,
                                  "Exception: BusinessLogicCommand : Process().  Exception Details: {0}",
                                  ex.Message));
            }
            finally
            {
                // Raised whether processing succeeded, failed or was skipped. The first argument
                // is always false and both numeric arguments are 0.
                if (ProcessingCompleted != null)
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, QueueIdentifier));
            }
        }

        #endregion
    }
}
