/*
 * Returns a fixed frame for the Tx command. PrepareData ignores its context and Parameter and
 * combines {0x11, 0x86} with {0x42} through Helper.Combine, the same frame the three logon
 * responses produce.
 */
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class TxCommandResponse : ProtocolMessageBase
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
            byte[] logonSuccess = { 0x11, 0x86 };
            byte[] txResponse = { 0x42 };


            return Helper.Combine(logonSuccess, txResponse);
        }
    }
}
