/*
 * Turns raw ITV2 frames from the transport into protocol message objects, and checks incoming
 * frames before acknowledging them. CheckHealthOfPacketAndSendAck needs a 0x7e start byte and a
 * 0x7f end byte, validates the remote sequence byte against the caller's context and builds the
 * simple ack to send. ParseData strips any simple ack, takes out the transport data and reads the
 * command word. It asks Itv2ProtocolMessageFactory for the matching message and classifies the
 * frame as Normal, Response, Error or Invalid. Both methods update the same context object passed
 * by reference, and ParseData also overwrites the instance's protocol version, which later acks
 * and GetCommandFactory read.
 */
using System.Diagnostics;
using System.IO;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary
{
    /// <summary>
    /// Each instance holds one protocol version in a field that is read by GetCommandFactory and by
    /// the ack building in CheckHealthOfPacketAndSendAck, and is rewritten by ParseData.
    /// </summary>
    public class Itv2ProtocolLayer : IProtocolLayer
    {
        /// <summary>
        /// Starts as the constructor's value but is replaced by every ParseData call that gets past
        /// the early returns, so it follows the version found in the frame context rather than the
        /// one first configured.
        /// </summary>
        private Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;

        public Itv2ProtocolLayer(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        public bool IsTransportLayerNeeded => true;


        /// <summary>
        /// Each call builds a new factory from the version held at that moment, so calling it after
        /// ParseData has changed _protocolVersion passes the new version.
        /// </summary>
        public IProtocolCommandFactory GetCommandFactory() => new Itv2ProtocolCommandFactory(_protocolVersion);


        /// <summary>
        /// Classifies one frame and fills messages with at most one message object, chosen by
        /// command word. Returns Invalid for null or empty input, for transport data shorter than
        /// two bytes and for unknown commands. Returns Response for a frame that was only a simple
        /// ack, for a two-byte simple ack and for a command response, Error for a command error,
        /// and Normal for every other listed command.
        /// </summary>
        public ProtocolMessageType ParseData(byte[] data, ref object context,
                    out IList<IProtocolMessage> messages, out byte[] nextMessage)
        {

            // Both out values are set before any return, so every exit gives a non-null list and a
            // null nextMessage.
            messages = new List<IProtocolMessage>();
            nextMessage = null;
            if (data == null || data.Length == 0)
            {
                return ProtocolMessageType.Invalid;
            }

            // The helpers are given a copy, so the caller's array is never passed to them.
            byte[] dataCopy = new byte[data.Length];
            Buffer.BlockCopy(data, 0, dataCopy, 0, data.Length);

            byte[] strippedData = MessageHelper.StripSimpleAckFromMessage(dataCopy);
            // When nothing remains after the simple ack is removed, the call reports Response with
            // an empty messages list.
            if (strippedData == null || strippedData.Length == 0)
            {
                return ProtocolMessageType.Response;
            }

            byte[] extractedData = MessageHelper.ExtractTransportData(strippedData);

            // Fewer than two bytes of transport data cannot hold a sequence byte and a command, so
            // the frame is treated as invalid. Exactly two are the sequence numbers of a simple ack
            // (no command word), parsed below as ACK.
            if (extractedData != null && extractedData.Length < 2)
            {
                return ProtocolMessageType.Invalid;
            }

            // The first transport byte is the sequence number. ParseProtocolLayerContext receives
            // it, and its return value replaces the caller's context, which is what the cast below
            // reads.
            if (extractedData != null)
            {
                context = MessageHelper.ParseProtocolLayerContext(ref context, extractedData[0]);
            }

            // The cast maps the helper's integer onto the enum, so a value with no named member
            // falls through to the default case.
            Itv2ProtocolCommonDefinition command =
                (Itv2ProtocolCommonDefinition)MessageHelper.ParseCommandIdentifier(extractedData, 0);


            // A context of any other type than Itv2ProtocolLayerContext makes this explicit cast
            // throw InvalidCastException.
            Itv2ProtocolLayerContext protocolContext = (Itv2ProtocolLayerContext)context;

            // An Unknown version in the context falls back to V129, and any other version is
            // copied into the field. The messages built below and the ack built later in
            // CheckHealthOfPacketAndSendAck then use it.
            if (protocolContext != null && protocolContext.ProtocolVersion == Itv2ProtocolVersion.Unknown)
            {
                _protocolVersion = Itv2ProtocolVersion.V129;
            }
            else
            {
                _protocolVersion = protocolContext.ProtocolVersion;

            }

            switch (command)
            {
                // A simple ack: no command word, so ParseCommandIdentifier gives -1 (ACK). It is a
                // Response carrying the simple ack message, so the acknowledgement reaches whoever
                // waits for it (144 waits for it as ACK).
                case Itv2ProtocolCommonDefinition.ACK when extractedData?.Length == 2:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SimpleAckMessage,
                        _protocolVersion));
                    return ProtocolMessageType.Response;

                case Itv2ProtocolCommonDefinition.OpenSessionCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.OpenSessionMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.RequestAccessCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.RequestAccessMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PollCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PollMessage,
                        _protocolVersion));
                    break;

                // Command responses leave the switch at once as Response and command errors as
                // Error, while every other listed command breaks out and ends as Normal.
                case Itv2ProtocolCommonDefinition.CommandResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.CommandResponseMessage,
                        _protocolVersion));
                    return ProtocolMessageType.Response;

                case Itv2ProtocolCommonDefinition.CommandErrorCommand:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.CommandErrorMessage, _protocolVersion));
                    return ProtocolMessageType.Error;

                case Itv2ProtocolCommonDefinition.SystemCapabilitiesCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SystemCapbilitiesMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.GlobalStatusResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.GlobalStatusMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.SwVersionResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.SwVersionResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.TimeAndDateResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.TimeDateReadResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.LateToOpenControlResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.LateToOpenControlReadResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.ZoneStatusResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.ZoneStatusResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.SystemTroubleStatusResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.SystemTroubleStatusResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.BypassZoneReadCommand:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.BypassZonesReadResponse, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.SectionReadResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.SectionReadResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.ArmDisarmNotificationCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.ArmDisarmNotification,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.SingleZoneBypassStatus:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SingleZoneBypassStatus,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.UserReadLateToOpenTimeResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LateToOpenReadTimeResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.DoorChimeStatus:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.DoorChimeStatus, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.EntryDelayNotification:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.EntryDelayNotification, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.LifeStyleZoneStatus:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LifeStyleZoneStatusMessage,
                        _protocolVersion));
                    break;


                case Itv2ProtocolCommonDefinition.ExitDelayNotification:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.ExitDelayNotificationMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.TimeDateBroadcastNotification:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.TimeDateBroadcastNotificationMessage,
                            _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PartitionStatus:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PartitionStatus,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.LateToOpenControlUserWrite:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LateToOpenControlUserWrite,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.EventBufferInformation:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.EventBufferInformation,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PanelProgrammingLeadInOut:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PanelProgrammingLeadInOutMessage,
                            _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.StartDownloadCommand:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.StartDownloadMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PanelEventBufferNotification:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(
                            Itv2ProtocolMessage.PanelEventBufferNotificationMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.EventBufferReadResponse:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(
                            Itv2ProtocolMessage.EventBufferReadResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.CancelDownloadCommand:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.CancelDownloadMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.UserReadAccessCodesResponse:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.UserReadAccessCodesMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.UserReadAccCodesAssignmentResponse:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.UserReadAccessCodeAssignmentMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.UserReadAccessCodesAttributesResponse:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(
                        Itv2ProtocolMessage.UserReadAccessCodesAttributesMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.LcdUpdateNotification:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LcdUpdateNotificationMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.LcdCursorNotification:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LcdCursorNotificationMessage,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.LedStatusNotification:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.LedStatusNotificationMessage,
                     _protocolVersion));
                    break;

                // The V202 trouble status command is decoded with the same message type as the
                // older SystemTroubleStatusResponseCommand.
                case Itv2ProtocolCommonDefinition.SystemTroubleStatusResponseCommandV202:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SystemTroubleStatusResponseMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.TroubleDetailNotificationCommand:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.TroubleDetailNotification,
                            _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.CommandOutputActivation:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.CommandOutputActivation,
                        _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.FirmwareDataPacket:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.FirmwareDataPacketMessage,
                            _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.FirmwareAvailable:
                    messages.Add(
                        Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.FirmwareAvailableMessage,
                            _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PartitionReadyStatusNotificationMessage:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PartitionReadyStatusNotificationMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PartitionAlarmInMemoryNotificationMessage:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PartitionAlarmInMemoryNotificationMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PartitionTroubleStatusNotificationMessage:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PartitionTroubleStatusNotificationMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.PassThroughItv2:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PassThroughItv2Message, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.VirtualZoneStatusCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.VirtualZoneStatusMessage, _protocolVersion));
                    break;

                case Itv2ProtocolCommonDefinition.EventConfigurationResponseCommand:
                    messages.Add(Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.EventReportingConfigurationReadResponseMessage, _protocolVersion));
                    break;

                // An unlisted command adds no message, writes only a trace line and yields
                // Invalid.
                default:
                    LogHelper.WriteTraceLog("Command not supported");
                    return ProtocolMessageType.Invalid;
            }
            return ProtocolMessageType.Normal;
        }

        /// <summary>
        /// Checks that receivedData starts with a framed packet, validates its sequence byte
        /// against the context and returns how many bytes were consumed, together with a simple ack
        /// to send. Returns 0 with no ack for empty input, or when no 0x7f end byte has arrived
        /// yet, so the caller can wait for more data. Throws InvalidDataException for a bad start
        /// byte or an out-of-order sequence number.
        /// </summary>
        public int CheckHealthOfPacketAndSendAck(byte[] receivedData, int numberOfBytes,
            out byte[] ackToSend, out bool sendAckIsNeeded, ref object protocolLayerContext)
        {
            if (receivedData == null || receivedData.Length == 0)
            {
                ackToSend = null;
                sendAckIsNeeded = false;
                return 0;
            }

            // A buffer must begin with the 0x7e start byte; any other first byte throws rather
            // than waiting for more data.
            if (receivedData[0] != 0x7e)
            {
                throw new InvalidDataException("Invalid frame. The data packet is not proper");
            }

            // The first 0x7f in the buffer marks the end of the first frame.
            int endFrameIndex = Array.IndexOf(receivedData, (byte)0x7f);
            if (endFrameIndex == -1)
            {
                // incomplete packet send empty bytes
                ackToSend = null;
                sendAckIsNeeded = false;
                return 0;
            }

            // A buffer that ends in 0x7f is one frame, as a decoded frame may hold 0x7f inside it.
            // Otherwise the bytes after the first 0x7f are the start of the next frame: only the
            // first frame is checked and consumed, and the rest is left for the next call.
            if (receivedData[receivedData.Length - 1] != 0x7f)
            {
                // Example: a 15-byte buffer whose first 0x7f is at index 9 and whose last byte is
                // not 0x7f is cut to bytes 0 to 9, and 10 is returned. Resize puts a new array
                // into the local parameter only, so the caller's buffer keeps all 15 bytes.
                Array.Resize(ref receivedData, endFrameIndex + 1);
            }

            byte[] strippedData = MessageHelper.StripSimpleAckFromMessage(receivedData);
            byte[] extractedData = MessageHelper.ExtractTransportData(strippedData);

            if (extractedData != null)
            {
                // RemoteSequenceNumber on this context is used as the previous remote sequence
                // byte that the new one is compared with.
                Itv2ProtocolLayerContext context = protocolLayerContext as Itv2ProtocolLayerContext;
                uint lastReceivedSequenceNumber = context.RemoteSequenceNumber;
                uint receivedSequenceNumber = Convert.ToUInt32(extractedData[0]);

                // A byte value never exceeds 0xff, so this test only excludes 0. A sequence byte
                // of 0 skips both the check and the context update.
                if (receivedSequenceNumber >= 0x01 && receivedSequenceNumber <= 0xff)
                {
                    bool isValid = false;
                    // The next number and a repeat of the last one are accepted, with 0 left out
                    // of the cycle, so 0x01 follows 0xff. Examples: after 0x05, both 0x05 and 0x06
                    // pass but 0x07 fails. After 0xff or 0x00, 0x01 passes. 0xff passes only after
                    // 0xfe or 0xff.
                    switch (receivedSequenceNumber)
                    {
                        case 0x01:
                            switch (lastReceivedSequenceNumber)
                            {
                                // 0x00 is accepted as a predecessor of 0x01, so a context holding
                                // 0 takes a first frame numbered 0x01.
                                case 0x01:
                                case 0xff:
                                case 0x00:
                                    isValid = true;
                                    break;
                            }
                            break;

                        case 0xff:
                            if (lastReceivedSequenceNumber == 0xff || lastReceivedSequenceNumber == 0xfe)
                            {
                                isValid = true;
                            }
                            break;

                        default:
                            // In this branch the received value lies between 2 and 0xfe, so
                            // subtracting 1 cannot wrap the unsigned value.
                            if (lastReceivedSequenceNumber == receivedSequenceNumber - 1 ||
                                lastReceivedSequenceNumber == receivedSequenceNumber)
                            {
                                isValid = true;
                            }
                            break;
                    }

                    if (!isValid)
                    {
                        LogHelper.WriteTraceLog(
                            $"ITV2Driver  Recieved Invalid RemoteSequence Number - Host Sequence No = {context.HostSequenceNumber.ToString()} - Remote Sequence No = {context.RemoteSequenceNumber.ToString()} - Current Remote Sequenceno {receivedSequenceNumber} ");
                        // Both counters go back to 0 before the throw, so a following frame
                        // numbered 0x01 passes the check against a last value of 0x00.
                        context.HostSequenceNumber = 0x00;
                        context.RemoteSequenceNumber = 0x00;
                        throw new InvalidDataException(
                            "Invalid Sequence Number. The data packet remote sequence number is not proper: Remote Sequence Number is reset to 0");
                    }

                    // Only an accepted sequence byte is handed to ParseProtocolLayerContext,
                    // through the ref context. Unlike in ParseData, its return value is not used
                    // here.
                    MessageHelper.ParseProtocolLayerContext(ref protocolLayerContext, extractedData[0]);
                }
            }

            // The byte at offset 6 of the ack-stripped frame goes to UpdateAppSequence only when
            // the frame has at least seven bytes. This runs even when no transport data was
            // extracted.
            if (strippedData != null && strippedData.Length > 6)
            {
                MessageHelper.UpdateAppSequence(ref protocolLayerContext, strippedData[6]);
            }

            // The ack is prepared after the context updates above, so PrepareData is given the
            // updated context. It is built with the version ParseData last set, or with the
            // constructor's version if ParseData has not run yet.
            ackToSend = Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SimpleAckMessage, _protocolVersion)
                .PrepareData(ref protocolLayerContext);
            sendAckIsNeeded = true;

            // Only the checked frame is reported as consumed.
            return receivedData.Length;
        }

        /// <summary>
        /// A single static switch shared by all instances, created with the display name ITV2
        /// Protocol Library and the description below.
        /// </summary>
        public static readonly TraceSwitch Itv2ProtocolLibTraceSwitch = new TraceSwitch(
            "ITV2 Protocol Library",
            "ITV2 Protocol Library Trace switch"
        );
    }
}
