/*
 * Builds a user-programming request. The CommandType hex is followed by the hex that
 * Helper.FormSynchronizationCommand makes from the "SynchronizationCommand" parameter, and then by
 * a checksum over both parts. PrepareData stores the resulting CommonMessages on the context and
 * marks the send as a synchronization command. Unlike the zone and output requests, the parameter
 * is passed whole, with no "/index" split and no index kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class UserInformationProgramming : ProtocolMessageBase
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

            // command
            string userInformationProgrammingCommandInHexBuffer = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("UserInformationProgramming"));
            sb.Append(userInformationProgrammingCommandInHexBuffer);

            // The whole "SynchronizationCommand" value is used as is; a missing key throws, and so
            // does a value that is not a string.
            string strSyncCommandInHexString = Helper.FormSynchronizationCommand((string)dictionaryParameter["SynchronizationCommand"]);

            sb.Append(strSyncCommandInHexString);

            // The checksum covers the command hex and the synchronization hex, not itself, and it
            // is appended last, so the frame order is command, data, checksum.
            sb.Append(Helper.GenerateChecksum(userInformationProgrammingCommandInHexBuffer + strSyncCommandInHexString));

            CommonMessages commonMessages = new CommonMessages
            {
                MessageType = MessageType.UserInformationProgramming,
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
            }

            // Only the returned copy is upper-cased; the MessageString kept on the context keeps
            // the case produced by the helpers.
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
