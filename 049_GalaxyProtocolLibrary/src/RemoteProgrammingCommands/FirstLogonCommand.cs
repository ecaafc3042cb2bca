/*
 * Builds the outgoing first logon command. PrepareData turns the description text of the
 * CommandType member into a CommonMessages record carrying the account number and the current
 * time. It copies that record and the command into the shared ProtocolLayerContext and returns the
 * upper-cased hex text as bytes.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class FirstLogonCommand : ProtocolMessageBase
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
            // The enum name passed to StringToEnum is spelled "FirstLogonComamnd", matching the
            // member used below, so both must change together; "AccountNumber" must be a boxed
            // int.
            CommonMessages commonMessages = new CommonMessages
            {
                MessageType = MessageType.FirstLogonComamnd,
                AccountNumber = (int)dictionaryParameter["AccountNumber"],
                MessageTime = DateTime.Now,
                MessageString = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("FirstLogonComamnd"))
            };

            // A context of any other type, or null, makes the cast yield null, so the bytes are
            // still returned but no send state is recorded.
            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = commonMessages;
                protocolLayerContext.LastSentMsg = CommandType.FirstLogonComamnd;
            }
            return Helper.HexString2Bytes(commonMessages.MessageString.ToUpper());
        }
    }
}
