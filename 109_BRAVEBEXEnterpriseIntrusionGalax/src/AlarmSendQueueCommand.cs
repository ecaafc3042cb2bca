/*
 * Builds one outgoing message for a panel's alarm port and writes it to the hardware. Before
 * Process runs, the creator sets ProtocolMessage and IsResponseNeeded. Process then attaches the
 * stored parameter dictionary to the message and has it prepare bytes using the controller's alarm
 * protocol context. When that context is the library's ProtocolLayerContext, it passes the
 * context's last sent message to EnqueueAlarmReceiveResponse and then sends the bytes.
 * ProcessingCompleted is always raised and reports IsResponseNeeded, even when nothing was sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using GalaxyProtocolLibrary;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// This class will prepare data to send on Alarm Port.
    /// </summary>
    internal class AlarmSendQueueCommand : ICommand
    {
        #region Fields

        private readonly GalaxyPanelController _controller;
        /// <summary>
        /// Never null after construction, because a null argument is replaced by an empty
        /// dictionary.
        /// </summary>
        private readonly Dictionary<string, object> _parameters;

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

        internal AlarmSendQueueCommand(GalaxyPanelController controller, Dictionary<string, object> parameters)
        {
            _controller = controller;
            // Ensures the protocol message always receives a non-null Parameter, even when the
            // caller had nothing to pass.
            _parameters = parameters ?? new Dictionary<string, object>();
        }

        #endregion

        #region ICommand Members

        /// <summary>
        /// Sends the Command to the panel
        /// </summary>
        public void Process()
        {
            try
            {                
                // With no controller nothing is prepared or sent, but completion is still raised
                // in the finally block.
                if (_controller != null)
                {
                    var myProtocolLayerContext = _controller.GetAlarmProtocolLayerContext();
                    GalaxyServerHelper.WriteTraceLog(string.Format("Message sent to galaxy alarm port : {0}", ProtocolMessage));
                    //Prepare data to send to panel
                    if (ProtocolMessage != null)
                    {
                        (ProtocolMessage).Parameter = this._parameters;
                        // Parameter must be assigned before this call so the prepared bytes
                        // reflect this command's parameters. The context is passed by ref and may
                        // be replaced by the message.
                        byte[] commandOut = ProtocolMessage.PrepareData(ref myProtocolLayerContext);
                        // Only the library's concrete context exposes LastSentMsg. Any other
                        // context type skips the enqueue below, but the bytes are still sent.
                        var libraryContext = myProtocolLayerContext as ProtocolLayerContext;
                        if (libraryContext != null)
                        {
                            // The last sent message is handed to the controller before the bytes
                            // go out on the port.
                            _controller.EnqueueAlarmReceiveResponse(libraryContext.LastSentMsg);  
                        }
                        // Send prepared data on the designated port.
                        _controller.SendDataToAlarmHardware(commandOut);
                    }
                   
                }
            }
            catch (Exception ex)
            {
                GalaxyServerHelper.WriteTraceLog(String.Format(CultureInfo.InvariantCulture,
                                                       "Exception: AlarmSendQueueCommand : Send().  Exception Details: {0}",
                                                       ex.Message));
            }
            finally
            {
                // IsResponseNeeded is reported as given, even if preparing or sending threw.
                if (ProcessingCompleted != null)
                    ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
            }
        }

        /// <summary>
        /// Set by the creator. It is only passed through to the completion event.
        /// </summary>
        public bool IsResponseNeeded { get; set; }

        /// <summary>
        /// Set by the creator before Process. If it is null, nothing is prepared or sent.
        /// </summary>
        public ProtocolInterface.IProtocolMessage ProtocolMessage { get; set; }

        #endregion
    }
}
