/*
 * Handles the RIO switch programming reply. ParseData converts the bytes to hex text and processes
 * it, but returns an empty dictionary. PrepareData returns the fixed arrays {0x11, 0x85} and
 * {0x41} combined by Helper.Combine.
 */
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class RioSwitchInformationProgrammingResponse : ProtocolMessageBase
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

            string rioSwitchInformation = Helper.ToString(data, data.Length).Substring(0, data.Length * 2);
            rioSwitchInformation = Helper.ProcessResponseMessageString(rioSwitchInformation);

            // Drops the first four and last two hex characters: a 12-character string keeps
            // characters 4 to 9. Text under six characters makes Substring throw.
            string rioSwitchInfoString = rioSwitchInformation.Substring(4, rioSwitchInformation.Length - 6);

            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            byte[] logonSuccess = { 0x11, 0x85 };
            byte[] rioSwitchInfo = { 0x41 };

            return Helper.Combine(logonSuccess, rioSwitchInfo);
        }
    }
}
