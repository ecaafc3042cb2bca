/*
 * Builds and decodes an output command that carries a partition number, an output number, an
 * activation type and an optional access code. FillCommandAndCommandData writes command 0x09 0x02.
 * The partition and output numbers go first in variable-length form, then the activation type
 * byte, then the access code bytes when an "AccessCode" entry exists. Unlike the other builders
 * alongside it, this one catches its own failures: a missing key or a bad conversion is logged and
 * leaves CommandData null instead of throwing. ParseData reads the partition number, output number
 * and activation type in the same order and does not read an access code.
 */
namespace ITV2ProtocolLibrary.Messages.V202
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Represents Command Output Message for ITv2.2
    /// </summary>
    public class CommandOutputMessage : BaseItv2ProtocolMessage
    {
        #region Private

        /// <summary>
        /// Holds dictionaryParameter
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        #endregion Private

        #region Virtual Functions

        /// <inheritdoc/>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <inheritdoc/>
        public override Object Parameter
        {
            get { return _dictionaryParameter; }
            // A value of any other type leaves the field null; the ContainsKey call at the start
            // of FillCommandAndCommandData then throws, and the catch there clears CommandData.
            set { _dictionaryParameter = value as Dictionary<string, object>; }
        }

        #endregion Virtual Functions

        /// <inheritdoc/>
        protected override void FillCommandAndCommandData()
        {
            try
            {
                int index = 0;
                // When no access code is supplied, accesscode stays null and its length stays 0,
                // so the buffer reserves no room for it.
                byte[] accesscode = null;
                int accessCodeLength = 0;
                Command = new byte[2] { 0x09, 0x02 };
                var dictionary = _dictionaryParameter;

                if (!_dictionaryParameter.ContainsKey("PartitionNumber"))
                {
                    throw new InvalidProtocolDataException("Partition is not provided");
                }

                if (!_dictionaryParameter.ContainsKey("OutputNumber"))
                {
                    throw new InvalidProtocolDataException("Output Number is not provided");
                }

                if (!_dictionaryParameter.ContainsKey("ActivationType"))
                {
                    throw new InvalidProtocolDataException("Activation Type is not provided");
                }

                // Convert.ToInt32 accepts numeric types and numeric text; a value that cannot be
                // converted throws, and the catch below turns that into a null CommandData.
                int partitionNumber = Convert.ToInt32(dictionary["PartitionNumber"]);

                int outputNumber = Convert.ToInt32(dictionary["OutputNumber"]);

                // Convert.ToByte throws OverflowException for values above 255, which also ends in
                // a null CommandData.
                byte activationType = Convert.ToByte(dictionary["ActivationType"]);

                byte[] bPartitionNumber = Helper.VariableBytesFromNumericValue(partitionNumber);

                byte[] bOutputNumber = Helper.VariableBytesFromNumericValue(outputNumber);

                if (_dictionaryParameter.ContainsKey("AccessCode"))
                {
                    accesscode = MessageHelper.GetAccessCodeBytes(_dictionaryParameter["AccessCode"].ToString(), false);
                    accessCodeLength = accesscode.Length;
                }

                // The size is the partition bytes plus the output bytes plus one activation byte
                // plus the access code; for example, 2 + 2 + 1 + 3 = 8 bytes.
                CommandData = new byte[bPartitionNumber.Length + bOutputNumber.Length + 1 + accessCodeLength];

                foreach (byte b in bPartitionNumber)
                {
                    CommandData[index++] = b;
                }

                foreach (byte b in bOutputNumber)
                {
                    CommandData[index++] = b;
                }

                CommandData[index++] = activationType;

                if (accesscode != null)
                {
                    // At this point index sits right after the activation byte, so the access code
                    // fills the tail of the buffer exactly.
                    Array.Copy(accesscode, 0, CommandData, index, accesscode.Length);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and CommandData is cleared, so a caller sees a null
                // payload instead of an exception.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                CommandData = null;
            }
        }

        /// <inheritdoc/>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);

                if (messageData == null)
                {
                    return null;
                }

                int index = 0;
                // The helper advances index past each variable-length value, so the output number
                // is read directly after the partition number.
                int partitionNumber = Helper.GetFirstVariableBytesAsIntFromByteArray(messageData, ref index);

                int outputNumber = Helper.GetFirstVariableBytesAsIntFromByteArray(messageData, ref index);

                // The activation type is the byte right after the output number; any bytes after
                // it are not read.
                var status = (ActivationType)messageData[index];

                var result = new Dictionary<string, object>
                              {
                                { "PartitionNumber", partitionNumber },
                                { "OutputNumber", outputNumber },
                                { "ActivationType", status },
                              };

                Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref result);
                LogHelper.PrintParseValues(GetType().Name, result);

                return result;
            }
            catch (Exception ex)
            {
                // Truncated data or any other exception is logged, and the result is null.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
    }
}
