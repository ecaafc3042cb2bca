/*
 * Builds the acknowledged 0x07 0x04 request, which carries the partition, programming type and
 * access code like the plain configuration-mode request plus one trailing read/write access byte.
 * Here the access code is taken as a string through ToString and encoded by
 * MessageHelper.GetAccessCodeBytes.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class EnterConfigurationModeReadWriteMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _dictionaryParameter;

        public override bool IsAckNeeded
        {
            get { return true; }
        }

        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[] { 0x07, 0x04 };
            int iIndex = 0;
            Dictionary<string, object> parameter = this._dictionaryParameter;
            byte[] cPartition = Helper.Helper.VariableBytesFromNumericValue(Convert.ToInt32(parameter[KeyConstants.Partition]));
            byte[] cAccessCode = MessageHelper.GetAccessCodeBytes(parameter["ProgrammingAccessCode"].ToString(), true);
            // The two extra bytes are the ProgrammingType byte and the final ReadWriteAccess byte.
            // For example, a one-byte partition and a two-byte access code give 2 + 2 + 1 = 5
            // bytes.
            byte[] cCommandData = new byte[2 + cAccessCode.Length + cPartition.Length];

            Array.Copy(cPartition, 0, cCommandData, iIndex, cPartition.Length);
            iIndex += cPartition.Length;
            cCommandData[iIndex++] = (byte)(int)parameter["ProgrammingType"];
            Array.Copy(cAccessCode, 0, cCommandData, iIndex, cAccessCode.Length);
            // Moving past the access code leaves the index on the last slot, which the access mode
            // byte fills. ReadWriteAccess must also be stored as a boxed int.
            iIndex += cAccessCode.Length;

            //Access Mode Params
            cCommandData[iIndex] = (byte)(int)parameter[KeyConstants.ReadWriteAccess];

            this.CommandData = cCommandData;
        }

        public override object Parameter
        {
            get { return this._dictionaryParameter; }
            set { _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
        }
    }
}
