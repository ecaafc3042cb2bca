/*
 * Builds the 0x03 0x00 request announcing a firmware image, whose data is only the Size value from
 * the parameter dictionary in variable byte form.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class FirmwareAvailableMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Null unless Parameter was given a Dictionary&lt;string, object&gt;. Size is read with
        /// Convert.ToInt32, so any convertible numeric value or numeric string is accepted.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        public override object Parameter
        {
            get { return _dictionaryParameter; }
            set { _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
        }

        protected override void FillCommandAndCommandData()
        {
            //Set Command
            Command = new byte[] { 0x03, 0x00 };

            //Byte[] constructor from MPD size
            byte[] cMpdSize = Helper.Helper.VariableBytesFromNumericValue(
                    Convert.ToInt32(_dictionaryParameter[KeyConstants.Size]));
            // Copying into a new array keeps CommandData apart from the array the helper returned.
            byte[] cData = new byte[cMpdSize.Length];

            Array.Copy(cMpdSize, 0, cData, 0, cMpdSize.Length);
            CommandData = cData;
        }
    }
}
