/*
 * Holds a dictionary parameter for the poll-data reply and requests no acknowledgement. It
 * overrides neither ParseData nor PrepareData, so both come from ProtocolMessageBase.
 */
using System.Collections.Generic;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class PollDataCommandResponse : ProtocolMessageBase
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
            { return false; }
        }
    }
}
