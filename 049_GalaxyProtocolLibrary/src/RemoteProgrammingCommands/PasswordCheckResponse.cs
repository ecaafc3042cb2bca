/*
 * Returns a fixed frame for the password-check step. PrepareData ignores its inputs and combines
 * {0x11, 0x85} with {0xB4, 0xF5} through Helper.Combine, and no acknowledgement is requested.
 */
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class PasswordCheckResponse : ProtocolMessageBase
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
            byte[] logonSuccess = { 0x11, 0x85 };
            byte[] passwordCheck = { 0xB4, 0xF5 };

            return Helper.Combine(logonSuccess, passwordCheck);
        }
    }
}
