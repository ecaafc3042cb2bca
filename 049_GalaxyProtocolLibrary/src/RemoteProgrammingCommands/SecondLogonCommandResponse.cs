/*
 * Supplies a fixed reply for the second logon step. PrepareData ignores context and parameters and
 * returns {0x11, 0x86} and {0x42} passed through Helper.Combine, the same frame the first and
 * third logon responses and TxCommandResponse send.
 */
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class SecondLogonCommandResponse : ProtocolMessageBase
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
