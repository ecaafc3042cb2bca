/*
 * Builds the outgoing 0x07 0x00 request from a string-keyed parameter dictionary that holds a
 * partition number, a programming type and a numeric programming access code, and marks it as
 * needing an acknowledgement.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class EnterConfigurationModeMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Set only through Parameter, and left null for anything that is not a
        /// Dictionary&lt;string, object&gt;. It must hold the Partition, ProgrammingType and
        /// ProgrammingAccessCode keys before the command is filled.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        public override bool IsAckNeeded
        {
            get { return true; }
        }

        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[] { 0x07, 0x00 };
            int iIndex = 0;
            Dictionary<string, object> parameter = this._dictionaryParameter;
            byte[] cPartition = Helper.Helper.VariableBytesFromNumericValue(Convert.ToInt32(parameter[KeyConstants.Partition]));
            byte[] cAccessCode = MessageHelper.BcdVariableBytesFromNumericAccessCode(Convert.ToInt32(parameter["ProgrammingAccessCode"]), true);
            // The one extra byte holds ProgrammingType. The layout is partition bytes, then the
            // type byte, then the BCD access code bytes.
            byte[] cCommandData = new byte[1 + cAccessCode.Length + cPartition.Length];

            Array.Copy(cPartition, 0, cCommandData, iIndex, cPartition.Length);
            iIndex += cPartition.Length;
            // (byte)(int) requires the stored value to be a boxed int; unboxing any other numeric
            // type throws InvalidCastException.
            cCommandData[iIndex++] = (byte)(int)parameter["ProgrammingType"];
            Array.Copy(cAccessCode, 0, cCommandData, iIndex, cAccessCode.Length);

            this.CommandData = cCommandData;
        }

        public override object Parameter
        {
            get { return this._dictionaryParameter; }
            set { _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
        }
    }
}
