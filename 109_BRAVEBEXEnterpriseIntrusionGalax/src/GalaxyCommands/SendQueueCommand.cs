/*
 * Runs one queued outbound step for a Galaxy panel controller. A panel-summary command transmits
 * nothing: it queues an event record for object creation, signals the first creation event handle,
 * and resumes the send queue. Any other command takes the controller's protocol context and has
 * the attached message build a byte buffer from the parameters. It then registers the expected
 * reply and writes the buffer to the hardware. Completion is raised in the finally block, so an
 * attached handler is notified even after an exception.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using GalaxyProtocolLibrary;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using ProtocolInterface;
using GalaxyProtocolLibrary.Common;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.GalaxyCommands
{
    internal class SendQueueCommand : ICommand
    {
        private readonly GalaxyPanelController _controller;
        private readonly Dictionary<string, object> _parameters;

        public int QueueIdentifier { get; set; }
        public int Timeout { get; set; }
        public int RetryCount { get; set; }
        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        public CommandType commandName { get; set; }
        public bool IsResponseNeeded { get; set; }
        public Panel localpanel { get; set; }
        public IProtocolMessage ProtocolMessage { get; set; }

        internal SendQueueCommand(GalaxyPanelController controller, Dictionary<string, object> parameters)
        {
            _controller = controller;
            // Null parameters become an empty dictionary, so the message is never given a null
            // parameter set.
            _parameters = parameters ?? new Dictionary<string, object>();
        }

        public void Process()
        {
            try
            {
                if (commandName == CommandType.PanelSummarycommand)
                {
                    var objgalaxyEventArgs = new GalaxyEventArgs()
                    {
                        id = commandName,
                        controller = _controller,
                        panel = localpanel

                    };

                    // The record is enqueued before the handle is set, so a consumer woken by the
                    // signal finds it already queued.
                    _controller._QSyncObjectCreation.Enqueue(objgalaxyEventArgs);
                    _controller._ObjectCreationEvent[0].Set();

                    var keyQueue = Convert.ToInt32(QueueIdentifierEnum.SendQueue);
                    // Only this branch resumes the send queue here, keyed by the enum's integer
                    // value.
                    _controller.QueueProcessor.ResumeNextInQueue(keyQueue);
                }
                else
                {
                    var isyncbyte = _controller.GetProtocolLayerContext();

                    if (ProtocolMessage != null)
                    {
                        ProtocolMessage.Parameter = _parameters;
                        // The context is passed by ref, so the cast below inspects whatever object
                        // PrepareData leaves in it.
                        var buffer = ProtocolMessage
                        .PrepareData(ref isyncbyte);

                        // If the context is not a ProtocolLayerContext, no reply is registered and
                        // no sync byte is logged, but the buffer is still sent.
                        var protocolcontext = isyncbyte as ProtocolLayerContext;
                        if (protocolcontext != null)
                        {
                            GalaxyServerHelper.WriteTraceLog(string.Format("Panel: {0} Sync Byte : {1}", _controller.PanelName,
                                protocolcontext.Syncbyte));
                            // The expected reply is registered before the send, so the entry
                            // exists by the time the buffer leaves.
                            _controller.EnqueueReceiveResponse(protocolcontext.LastSentMsg);
                        }
                        _controller.SendDataToHardware(buffer);
                        _controller.LastMessage = buffer;
                        GalaxyServerHelper.WriteTraceLog(string.Format("Message sent to galaxy panel: {0} command port : {1}",
                            _controller.PanelName
                            , ProtocolMessage));
                    }

                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; control then falls through to the finally
                // block.
                GalaxyServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture,
                    "Exception: SendQueueCommand : Send().  Exception Details: {0}", ex.Message));
            }
            finally
            {
                if (ProcessingCompleted != null)
                {
                    // Passes the command's own response flag and queue identifier, with zeros for
                    // the middle arguments, whether or not the send succeeded.
                    ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
                }
            }
        }
    }
}
