/*
 * Decodes an output-programming reply into a dictionary and builds the frame that answers it.
 * ParseData turns the bytes into hex text and reads the name-length byte at character offset 38.
 * It then decodes the name that follows, and adds the function byte from offset 0 and the output
 * index saved on the context by OutputInformationProgramming. PrepareData prefixes {0x11, 0x85} to
 * the encoded "OutputInfo" bytes.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class OutputInformationProgrammingResponse : ProtocolMessageBase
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

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            dictionaryParameter = new Dictionary<string, object>();


            // Helper.ToString output is cut to two characters per byte before further processing,
            // so the offsets below count hex characters, not bytes.
            string outputInformation = Helper.ToString(data, data.Length).Substring(0, data.Length * 2);
            outputInformation = Helper.ProcessResponseMessageString(outputInformation);

            string strOutputName = string.Empty;


            // The byte at hex characters 38–39 is the name length, and it counts one more than the
            // characters read. For example, "04" makes the loop read three hex pairs, characters
            // 40 to 45, and turn each into one character.
            string outputNameLength = outputInformation.Substring(38, 2);

            // With a length of zero, no name, message type or function is added, and the
            // dictionary may hold only "OutputInfo" or nothing.
            if (int.Parse(outputNameLength, System.Globalization.NumberStyles.HexNumber) > 0)
            {
                // A length of 1 reads zero characters and yields an empty name that is still added
                // as a one-item list.
                string outputNameHex = outputInformation.Substring(40, (int.Parse(outputNameLength, System.Globalization.NumberStyles.HexNumber) - 1) * 2);
                for (int i = 0; i < int.Parse(outputNameLength, System.Globalization.NumberStyles.HexNumber) - 1; i++)
                {
                    strOutputName += Convert.ToString(Convert.ToChar(int.Parse(
                                                   outputNameHex.Substring(i * 2, 2),
                                                   System.Globalization.NumberStyles.HexNumber)));
                }

                string[] outputNameList = { strOutputName };
                dictionaryParameter.Add("MessageType", MessageType.OutputInformationProgramming);
                dictionaryParameter.Add("OutputNameList", outputNameList);
                // The function is the first reply byte, parsed as hex, so "0A" is stored as 10.
                dictionaryParameter.Add("OutputFunction", int.Parse(outputInformation.Substring(0, 2), System.Globalization.NumberStyles.HexNumber));
            }

            ProtocolLayerContext plContext = protocolLayerContext as ProtocolLayerContext;
            if (plContext != null)
            {
                // "OutputInfo" holds the int index saved by
                // OutputInformationProgramming.PrepareData, not bytes from this reply; with no
                // context the key is absent.
                dictionaryParameter.Add("OutputInfo", plContext.OutputIndex);
            }

            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            byte[] logonSuccess = { 0x11, 0x85 };
            // "OutputInfo" must be present in Parameter and hold a byte array at this point, or
            // the lookup or cast throws.
            byte[] outputInformationBytes = (byte[])dictionaryParameter["OutputInfo"];

            return Helper.Combine(logonSuccess, Helper.EncodeDecodeData(outputInformationBytes));
        }
    }
}
