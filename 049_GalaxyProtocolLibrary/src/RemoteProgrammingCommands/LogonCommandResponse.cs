/*
 * Answers a logon command with a fixed frame. PrepareData combines {0x11, 0x85} with {0x41}, and
 * ParseData returns no data.
 */
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class LogonCommandResponse : ProtocolMessageBase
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

        /// <summary>
        /// Returns null rather than an empty dictionary, so a caller reading the result must check
        /// for null before looking up keys.
        /// </summary>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            return null;
        }

        public override byte[] PrepareData(ref object context)
        {
            byte[] logonSuccess = { 0x11, 0x85 };
            byte[] passwordCheck = { 0x41 };

            return Helper.Combine(logonSuccess, passwordCheck);
        }
    }
}
