using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using ProtocolInterface;

// The commands the Galaxy server component (109) asks the factory for by its own names: the command
// channel handshake (SystemInfoCommand), the status polls (SystemControlCommand, SystemStatusCommand)
// and the alarm channel exchange (DummyCommand, OEMIdentifierCommand, NewEventsCommand).
// Where a request of this library already exists for the same purpose its frame is reused; the
// message only records the server component's name for it as the last sent message, which is what
// the component's reply handling switches on. The component takes the name of the reply handler
// from the message's class name, so a status message is named after the status request it carries.
namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    /// <summary>
    /// First step of the command channel handshake: the panel identity request (RequestForPanelId's
    /// frame), recorded as SystemInfoCommand.
    /// </summary>
    public class SystemInfoCommand : RequestForPanelId
    {
        public override byte[] PrepareData(ref object context)
        {
            byte[] frame = base.PrepareData(ref context);
            var protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.LastSentMsg = CommandType.SystemInfoCommand;
            }
            return frame;
        }
    }

    /// <summary>
    /// Last step of the command channel handshake: opens the keypad session. The frame is the keypad
    /// command with no keys (a plain choice: no source in the tree gives a wire value of its own).
    /// The panel answers with the keypad display text.
    /// </summary>
    public class KeypadInitiateCommand : KeypadCommand
    {
        public override byte[] PrepareData(ref object context)
        {
            var parameters = new Dictionary<string, object>((Dictionary<string, object>)Parameter);
            if (!parameters.ContainsKey("SendKeyPadCommand"))
            {
                parameters.Add("SendKeyPadCommand", string.Empty);
            }
            Parameter = parameters;
            byte[] frame = base.PrepareData(ref context);
            var protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.LastSentMsg = CommandType.KeypadInitiateCommand;
            }
            return frame;
        }
    }

    /// <summary>
    /// The status poll sent as SystemControlCommand: StatusRequest's frame. The reply lists zone,
    /// output and area states (StatusRequestResponse).
    /// </summary>
    public class GetExtendedStatusRequest : StatusRequest
    {
        public override byte[] PrepareData(ref object context)
        {
            byte[] frame = base.PrepareData(ref context);
            var protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.LastSentMsg = CommandType.SystemControlCommand;
            }
            return frame;
        }
    }

    /// <summary>
    /// The system status request sent as SystemStatusCommand: RequestForPanelId's frame. The reply
    /// gives the panel model and firmware version (RequestForPanelIdResponse).
    /// </summary>
    public class GetExtendedStatusRequest_WithRIOSupport_SlotFormat : RequestForPanelId
    {
        public override byte[] PrepareData(ref object context)
        {
            byte[] frame = base.PrepareData(ref context);
            var protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.LastSentMsg = CommandType.SystemStatusCommand;
            }
            return frame;
        }
    }

    /// <summary>
    /// A fixed alarm channel frame: the command type's description followed by its checksum. The
    /// descriptions of DummyCommand, OEMIdentifierCommand and NewEventsCommand are plain choices (no
    /// source in the tree gives their wire values).
    /// </summary>
    public abstract class AlarmChannelCommand : ProtocolMessageBase
    {
        private Dictionary<string, object> dictionaryParameter;

        public override object Parameter
        {
            get { return dictionaryParameter; }
            set { dictionaryParameter = (Dictionary<string, object>)value; }
        }

        public override bool IsAckNeeded => false;

        protected abstract CommandType Command { get; }

        public override byte[] PrepareData(ref object context)
        {
            string command = Helper.GetDescriptionString(Command);
            var commonMessages = new CommonMessages
            {
                MessageType = MessageType.RequestEvents,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = System.DateTime.Now,
                MessageString = command + Helper.GenerateChecksum(command)
            };

            var protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commonMessages;
                protocolLayerContext.LastSentMsg = Command;
            }
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }

    /// <summary>
    /// Opens the alarm channel exchange; the panel answers 81 when it is ready.
    /// </summary>
    public class DummyCommand : AlarmChannelCommand
    {
        protected override CommandType Command => CommandType.DummyCommand;
    }

    /// <summary>
    /// Asks the panel for its identification on the alarm channel; the panel answers 90.
    /// </summary>
    public class OEMIdentifierCommand : AlarmChannelCommand
    {
        protected override CommandType Command => CommandType.OEMIdentifierCommand;
    }

    /// <summary>
    /// Asks the panel for its next event line; a 90 reply carries the line, read as PollCommand's
    /// replies are (DataAckResponse).
    /// </summary>
    public class NewEventsCommand : AlarmChannelCommand
    {
        protected override CommandType Command => CommandType.NewEventsCommand;
    }

    /// <summary>
    /// A command made of the given messages, in order; Execute always returns null, so the message
    /// sequence carries the bytes.
    /// </summary>
    public abstract class MessageSequencecmd : IProtocolCommand
    {
        private Dictionary<string, object> dictionaryParameter = null;

        public abstract List<IProtocolMessage> GetMessageSequence();

        public object Parameter
        {
            get { return dictionaryParameter; }
            set { dictionaryParameter = (Dictionary<string, object>)value; }
        }

        public byte[] Execute()
        {
            return null;
        }
    }

    /// <summary>
    /// The command channel handshake: the panel identity, then the keypad session. The server
    /// component sets the channel Online on a data-bearing reply to the last one.
    /// </summary>
    public class SystemInfocmd : MessageSequencecmd
    {
        public override List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { new SystemInfoCommand(), new KeypadInitiateCommand() };
        }
    }

    public class SystemControlcmd : MessageSequencecmd
    {
        public override List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { new GetExtendedStatusRequest() };
        }
    }

    public class SystemStatuscmd : MessageSequencecmd
    {
        public override List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { new GetExtendedStatusRequest_WithRIOSupport_SlotFormat() };
        }
    }

    public class Dummycmd : MessageSequencecmd
    {
        public override List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { new DummyCommand() };
        }
    }

    public class OEMIdentifiercmd : MessageSequencecmd
    {
        public override List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { new OEMIdentifierCommand() };
        }
    }

    public class NewEventscmd : MessageSequencecmd
    {
        public override List<IProtocolMessage> GetMessageSequence()
        {
            return new List<IProtocolMessage> { new NewEventsCommand() };
        }
    }
}
