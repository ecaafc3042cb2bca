/*
 * Queue work item that parses a block of bytes received from a panel. Process trims the buffer to
 * the count actually read and takes the controller's protocol-layer context, or a new
 * ProtocolLayerContext when the controller returns none. It lets the protocol layer split the
 * bytes into messages, then has each message parse the buffer with that same context. Exceptions
 * go to the trace log, and ProcessingCompleted is raised from the finally block in every case,
 * including an empty buffer.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using GalaxyProtocolLibrary.Common;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.GalaxyCommands
{
    /// <summary>
    /// Receive  Queue Command Object. This class is used to enqueue data into Receive Queue.
    /// </summary>
    internal class ReceiveQueueCommand : ICommand
    {
        #region Private Member Variables
        
        private readonly ProtocolInterface.IProtocolLayer _protocolLayer;
        private readonly GalaxyLocalPanel                 _galaxyLocalPanel;
        private readonly CommandType                      _cmdType;
        /// <summary>
        /// Not readonly because Process replaces it with a resized array.
        /// </summary>
        private byte[]                                    _packetData;
        private readonly GalaxyPanelController _controller;
        /// <summary>
        /// Count of valid bytes in _packetData; zero or less leaves the buffer length unchanged.
        /// </summary>
        private int _byteToRead;
        #endregion

        #region ICommand Implementation
        /// <summary>
        /// For IComand member QueueIdentifier
        /// </summary>
        public int QueueIdentifier { get; set; }

        /// <summary>
        /// For IComand member Timeout
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// For IComand member RetryCount
        /// </summary>
        public int RetryCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        #endregion

        #region Internal Constructor
        /// <summary>
        /// Constructor function for ReceiveQueueCommand Class
        /// Assign the class variable with the ref values passed in the arguments
        /// </summary>
        /// <param name="localPanel"></param>
        /// <param name="protocolLayer"></param>
        /// <param name="commandType"></param>
        /// <param name="packetData"></param>
        /// <param name="byteToRead"></param>
        /// <param name="controller"></param>
        internal ReceiveQueueCommand(GalaxyLocalPanel localPanel,ProtocolInterface.IProtocolLayer protocolLayer, CommandType commandType,byte[] packetData, int byteToRead, GalaxyPanelController controller)
        {
            this._galaxyLocalPanel = localPanel;
            this._protocolLayer = protocolLayer;
            this._cmdType      = commandType;
            this._packetData = packetData;
            this._byteToRead = byteToRead;
            this._controller = controller;
        }
        #endregion

        #region Processing 
        /// <summary>
        /// For IComand member Process
        /// </summary>
        public void Process()
        {
            try
            {
                // A null or empty buffer is only traced and skipped; completion is still
                // signalled.
                if(_packetData != null && _packetData.Length >0)
                {
                    if (_byteToRead > 0)
                    {
                        // Array.Resize allocates a new array of this length and copies into it. A
                        // 256-byte read buffer with 40 bytes read becomes 40 bytes, and a count
                        // larger than the buffer pads with zero bytes.
                        Array.Resize(ref _packetData, _byteToRead);
                    }
                    // The context is passed by ref below, so the parser may replace it. A null
                    // from the controller starts parsing with a fresh context.
                    object context = _controller.GetProtocolLayerContext();
                    if(context == null)
                    {
                        context = new GalaxyProtocolLibrary.ProtocolLayerContext();
                    }
                    IList<ProtocolInterface.IProtocolMessage> protocolMessages;
                    byte[] remainingData;
                    // The messages found here drive the loop below.
                    _protocolLayer.ParseData(_packetData, ref context, out protocolMessages, out remainingData);
                    foreach(var protocolMessage in protocolMessages)
                    {
                        GalaxyServerHelper.WriteTraceLog(string.Format("Processing receive queue message: {0} and cmd: {1}", protocolMessage, _cmdType));
                        // Each message parses the whole trimmed buffer, not just its own slice,
                        // and all of them share one context by ref, so state one message leaves in
                        // it is seen by the next.
                        protocolMessage.ParseData(_packetData, ref context);
                    }
                }
                else
                {
                    GalaxyServerHelper.WriteTraceLog(string.Format("received packet data is null for message: {0}", _cmdType));
                }
            }
            catch (Exception exception)
            {
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                              "Exception: BusinessLogicCommand : Process().  Exception Details: {0}",
                              exception.Message));
            }
            finally
            {
                //called on processing complete to signal the QueueProcessor internal threads
                if (ProcessingCompleted != null)
                {
                    ProcessingCompleted(this, new CommandEventArguments(false, 0, 0, 
                        this.QueueIdentifier));
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Forwards straight to the business layer's ProcessData, without the logging, exception
        /// handling or completion event of the public Process.
        /// </summary>
        private void Process(CommandType _commandIdentifier,
                            GalaxyLocalPanel _panel, 
                            Dictionary<string, object> _values)
        {
            ServerComponentKnownObjects.Instance.GalaxyBusinesslayerProvider.ProcessData(_commandIdentifier,
                            _panel,
                            _values);
        }
        #endregion

    }
}
