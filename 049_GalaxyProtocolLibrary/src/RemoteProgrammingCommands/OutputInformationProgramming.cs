/*
 * Builds an output-programming request from a "command/index" parameter. The part before the slash
 * becomes a synchronization command in hex, placed after the CommandType hex and followed by a
 * checksum over both. The part after the slash is the output index. PrepareData records the
 * message, the command text and the index on the ProtocolLayerContext.
 * OutputInformationProgrammingResponse.ParseData later reads the index back and reports it as
 * "OutputInfo" next to the decoded output name.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;
using System.Text;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class OutputInformationProgramming : ProtocolMessageBase
    {
        Dictionary<string, object> dictionaryParameter;
        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }

        public override byte[] PrepareData(ref object context)
        {
            StringBuilder sb = new StringBuilder();

            // Command
            string commandInHexBuffer = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("OutputInformationProgramming"));
            sb.Append(commandInHexBuffer);

            // Precondition: the value contains a '/'. Without one, IndexOf returns -1 and
            // Substring(0, -1) throws; a non-numeric tail makes Convert.ToInt32 throw.
            string synchronizationCommand = (string)dictionaryParameter["SynchronizationCommand"];

            // Example: "ABC/5" gives command "ABC" and outputIndex 5. Only the first slash splits,
            // so "A/B/5" leaves "B/5" for ToInt32, which throws.
            int index = synchronizationCommand.IndexOf('/');
            string command = synchronizationCommand.Substring(0, index);
            int outputIndex = Convert.ToInt32(synchronizationCommand.Substring(index + 1));

            string strSyncCommandInHexString = Helper.FormSynchronizationCommand(command);
            sb.Append(strSyncCommandInHexString);

            // Checksum
            sb.Append(Helper.GenerateChecksum(commandInHexBuffer + strSyncCommandInHexString));

            // MessageString is the full frame: command hex, then synchronization hex, then
            // checksum. It is upper-cased only when converted to bytes, so the stored copy keeps
            // its original case.
            CommonMessages commonMessages = new CommonMessages
            {
                MessageType = MessageType.OutputInformationProgramming,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = sb.ToString()
            };

            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;

            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commonMessages;
                // Sent as a synchronization command (the server component reads its reply under that
                // name); ProtocolLayer.ParseData picks the reply by the message type.
                protocolLayerContext.LastSentMsg = CommandType.SynchronizationCommand;
                // The command text and the output index are kept on the context because the reply
                // itself is not read for them. The response parser takes OutputIndex from here.
                protocolLayerContext.CommandOutputInfo = command;
                protocolLayerContext.OutputIndex = outputIndex;
            }

            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
