/*
 * Decodes a panel reply that carries an area name, and builds short fixed-header replies for area
 * commands. AreaInformationProgrammingResponse.ParseData turns the reply bytes into hex text and
 * reads a length byte. It converts the bytes that follow into name characters and takes the area
 * number from the command text kept on the ProtocolLayerContext. So that context must already hold
 * CommandAreaInfo when the reply is parsed. Both PrepareData methods put the same two header bytes
 * in front of their payload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class AreaInformationProgrammingResponse : ProtocolMessageBase
    {
        private Dictionary<string, Object> dictionaryParameter;

        /// <summary>
        /// The setter casts whatever it is given, so any value that is not a Dictionary&lt;string,
        /// Object&gt; (or null) throws InvalidCastException.
        /// </summary>
        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }

            set
            {
                dictionaryParameter = (Dictionary<string, Object>)value;
            }
        }

        public override bool IsAckNeeded => false;

        public override Dictionary<string, Object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            dictionaryParameter = new Dictionary<string, Object>();
            // The Substring keeps two characters per input byte, and the rest of the method reads
            // the text as hex pairs.
            string dataHexString = Helper.ToString(data, data.Length).Substring(0, data.Length * 2).ProcessResponseMessageString();
            var areaName = string.Empty;

            // The first hex pair is a length that counts the name bytes plus one. The loop
            // therefore reads byteReadLength - 1 characters. A length of 0 skips the block and
            // returns an empty dictionary.
            int byteReadLength = int.Parse(dataHexString.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);

            if (byteReadLength > 0)
            {
                // Example: a length of 05 gives 4 name bytes, taken from hex characters 2 to 9. A
                // length of 01 gives an empty name.
                string areaNameHex = dataHexString.Substring(2, ((byteReadLength - 1) * 2));
                for (var i = 0; i < byteReadLength - 1; i++)
                {
                    areaName += Convert.ToString(Convert.ToChar(int.Parse(areaNameHex.Substring(i * 2, 2), NumberStyles.HexNumber)));
                }

                string areaAddress=null;
                // The area number is not in the reply itself. It is read from hex characters 4–5
                // of the command recorded on the context. Without a ProtocolLayerContext,
                // areaAddress stays null and int.Parse below throws.
                if (protocolLayerContext is ProtocolLayerContext context)
                {
                    areaAddress = context.CommandAreaInfo.Substring(4, 2);
                }

                var iArea = int.Parse(areaAddress, NumberStyles.HexNumber);
                // Each array holds a single element, so the result uses the same list-shaped keys
                // as multi-area data. An address of "0A" becomes "10".
                string[] areaNumberList = new[] { iArea.ToString(CultureInfo.InvariantCulture) };
                string[] areaNameList = new[] { areaName };

                dictionaryParameter.Add("MessageType", Common.MessageType.AreaInformationProgramming);
                dictionaryParameter.Add("AreaNumberList", areaNumberList);
                dictionaryParameter.Add("AreaNameList", areaNameList);               
            }

            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            var header = new byte[] { 0x11, 0x85 };

            // Requires an "AreaInfo" byte[] set through Parameter. The dictionary built by
            // ParseData has no such key.
            byte[] area = (byte[])dictionaryParameter["AreaInfo"];
            return (Helper.Combine(header, area.EncodeDecodeData()));
        }
    }

    /// <summary>
    /// Reply handler for area commands. ParseData returns a new, empty dictionary.
    /// </summary>
    public class AreaCommandResponse : ProtocolMessageBase
    {
        private Dictionary<string, Object> dictionaryParameter;

        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }

            set
            {
                dictionaryParameter = (Dictionary<string, Object>)value;
            }
        }

        public override bool IsAckNeeded => false;

        public override Dictionary<string, Object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            dictionaryParameter = new Dictionary<string, Object>();
            string dataFromPanel = System.Text.Encoding.ASCII.GetString(data);
            if (!string.IsNullOrWhiteSpace(dataFromPanel))
            {
                dataFromPanel.ProcessResponseMessageString();
            }

            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            var header = new byte[] { 0x11, 0x85 };
            var iResponse = new byte[1];

            // The reply is three bytes: the two header bytes followed by one zero byte.
            return (Helper.Combine(header, iResponse));
        }
    }
}
