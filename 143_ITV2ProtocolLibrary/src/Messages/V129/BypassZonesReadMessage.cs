/*
 * Builds the bypass-zones read request, which needs no acknowledgement and defines no reply
 * parsing. The payload is only the Partition number, encoded by VariableBytesFromNumericValue
 * under fixed command bytes. A missing Partition key throws KeyNotFoundException, and a value that
 * is not a boxed int throws InvalidCastException.
 */
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// BypassZones Read Message.
    /// </summary>
    public class BypassZonesReadMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _dictionaryParameter;
        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }

        public override object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                _dictionaryParameter = value as Dictionary<string, object>;
            }

        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x07, 0x35 };
            var partitionNo = (int)_dictionaryParameter["Partition"];
            CommandData = Helper.Helper.VariableBytesFromNumericValue(partitionNo);
        }
    }
}
