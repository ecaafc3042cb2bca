/*
 * Builds the outgoing frame that disarms the areas named in the Parameter dictionary and records
 * it in the shared ProtocolLayerContext. PrepareData reads AreaNumberList and AccountNumber from
 * the dictionary, so Parameter must be set before it is called. It joins the address command, the
 * area data from Helper.FormArmOrDisarmSystemCommand and a checksum over both into one hex string,
 * and returns that string as bytes. When a context is given, it also stores the message, the last
 * command sent and an area number derived from the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;


namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    #region Public Classes

    public class DisarmSystemCommand : ProtocolMessageBase
    {
        #region Fields

        private Dictionary<string, object> dictionaryParameter;

        #endregion

        #region Properties

        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                dictionaryParameter = (Dictionary<string, object>) value;
            }
        }

        public override bool IsAckNeeded => false;

        #endregion

        #region Methods

        public override byte[] PrepareData(ref object context)
        {
            // This is the default sync byte. It is replaced by the context's value when that value
            // is not blank.
            string Syncbyte = "10";
           

            ProtocolLayerContext protocolLayerContext = context as ProtocolLayerContext;
            if (protocolLayerContext != null && !string.IsNullOrWhiteSpace(protocolLayerContext.Syncbyte))
            {
                Syncbyte = protocolLayerContext.Syncbyte;
            }

            // Both keys must be present, and AccountNumber must be a boxed int. Otherwise the
            // lookup or the cast throws.
            string AreaNumberList = (string) dictionaryParameter["AreaNumberList"];
            StringBuilder msgString = new StringBuilder();
            string AddressCommand = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("AddressCommand"));
            
            // The data starts with the description of CommandType.ArmSystemCommand, then the sync
            // byte, then the fixed text "0108".
            string Data = Helper.GetDescriptionString(Helper.StringToEnum<CommandType>("ArmSystemCommand")) + Syncbyte +
                "0108";
          
            string MsgData = Helper.FormArmOrDisarmSystemCommand(AreaNumberList, MessageType.DisarmSystemCommand, Data);
            msgString.Append(AddressCommand + MsgData);
            // The checksum covers only the address and data text and is appended after them.
            msgString.Append(Helper.GenerateChecksum(AddressCommand + MsgData));
            CommonMessages message = new CommonMessages
                                         {
                                             MessageType = MessageType.DisarmSystemCommand,
                                             AccountNumber = (int) dictionaryParameter["AccountNumber"],
                                             MessageTime = DateTime.Now,
                                             MessageString = msgString.ToString()
                                         };
            if (protocolLayerContext != null)
            {
                protocolLayerContext.CommonMessages = message;
                protocolLayerContext.LastSentMsg = CommandType.DisarmSystemCommand;
                // AreaNumberList must contain '/'. Without it, IndexOf returns -1 and Substring
                // throws. The text before the '/' is read as a number and stored plus one. For
                // example, "2/..." gives { 3 }.
                int iIndexed = AreaNumberList.IndexOf('/');
                string sAreaIndex = AreaNumberList.Substring(0, iIndexed);
                //maintain the area with zero based index in lower block.
                protocolLayerContext.AreaNumberList = new int[]
                                                          {
                                                              Convert.ToInt32(sAreaIndex) + 1
                                                          };
            }

            // The bytes returned come from the same MessageString that was stored in the context,
            // converted to upper case first.
            return Helper.HexString2Bytes(message.MessageString.ToUpper());
        }

        #endregion
    }

    #endregion
 }
