/*
 * Builds and decodes a command-output activation message. FillCommandAndCommandData checks the
 * parameter dictionary for a partition bit mask, an output number and an output status. It then
 * writes command bytes 0x02 0x44 and a payload made of a length-prefixed mask, the output number
 * in variable-length form and one status byte. ParseData reads the same layout back: it expands
 * the mask into one-based partition numbers, reads the output number and takes the final byte as
 * the status. A null extraction result, or any exception thrown while parsing, makes ParseData
 * return null.
 */
namespace ITV2ProtocolLibrary.Messages.V202
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Represents Command Output Activation Message for ITv2.2
    /// </summary>
    public class CommandOutputActivationMessage : BaseItv2ProtocolMessage
    {
        #region Private

        /// <summary>
        /// Holds _parameter
        /// </summary>
        private Dictionary<string, object> _parameter;

        #endregion Private

        #region Virtual Functions

        /// <inheritdoc/>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        #endregion Virtual Functions

        #region Virtual Functions

        /// <inheritdoc/>
        protected override void FillCommandAndCommandData()
        {
            // Command is assigned before validation, so it is already set even when a check below
            // throws.
            Command = new byte[2] { 0x02, 0x44 };
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!_parameter.ContainsKey("PartitionBitMask"))
            {
                throw new InvalidProtocolDataException("Partition Bit Mask is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("OutputNumber"))
            {
                throw new InvalidProtocolDataException("Output number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("OutputStatus"))
            {
                throw new InvalidProtocolDataException("Output status is mandatory but not provided.");
            }

            // Converting through ToString and TryParse accepts both a boxed number and numeric
            // text; text that does not parse as an int throws InvalidProtocolDataException.
            if (!int.TryParse(_parameter["OutputNumber"].ToString(), out int outputNumber))
            {
                throw new InvalidProtocolDataException("Invalid Output number provided.");
            }

            // byte.TryParse only accepts 0 to 255, so a status of 256 fails here and throws.
            if (!byte.TryParse(_parameter["OutputStatus"].ToString(), out byte outputStatus))
            {
                throw new InvalidProtocolDataException("Invalid Output status value provided.");
            }

            var byteList = new List<byte>();

            // The mask must be stored as a byte array; any other type makes this cast throw
            // InvalidCastException, which this method does not catch.
            byte[] partitionBitMask = (byte[])_parameter["PartitionBitMask"];

            byte[] outputNumberArray = Helper.VariableBytesFromNumericValue(outputNumber);

            // The mask length goes first as a single byte, which ParseData reads back as
            // partitionBitLength; a two-byte mask {0x05, 0x00} is written as 0x02 0x05 0x00.
            byteList.Add((byte)partitionBitMask.Length);
            byteList.AddRange(partitionBitMask);
            byteList.AddRange(outputNumberArray);
            byteList.Add(outputStatus);

            CommandData = byteList.ToArray();

            IsAppSequence = false;
        }

        /// <inheritdoc/>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            // intindex walks through messageData; after the mask has been skipped it points at the
            // output number.
            int intindex = 0;
            try
            {
                var partitionList = new List<int>();

                byte[] messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);

                if (messageData == null)
                {
                    return null;
                }

                // The first byte gives the number of mask bytes that follow it.
                var partitionBitLength = messageData[intindex++];
                var partitionBitMask = new byte[partitionBitLength];
                // The copy runs only when the data is at least as long as the mask count;
                // otherwise the mask stays all zero and no partitions are listed.
                if (messageData.Length >= partitionBitLength)
                {
                    Array.Copy(messageData, intindex, partitionBitMask, 0, partitionBitLength);
                }

                intindex = intindex + partitionBitLength;

                // Each set bit in the mask contributes one partition number, one-based, counted
                // across all mask bytes with eight partitions per byte.
                for (int byteIndex = 0; byteIndex < partitionBitMask.Length; byteIndex++)
                {
                    for (int bit = 0; bit < 8; bit++)
                    {
                        if ((partitionBitMask[byteIndex] & (1 << bit)) != 0)
                        {
                            // For example, bit 2 of mask byte 1 gives partition 1 * 8 + 2 + 1 =
                            // 11.
                            partitionList.Add((byteIndex * 8) + bit + 1);
                        }
                    }
                }

                int outPutNumber = 0;
                // If intindex has already passed the end of the data, the output number stays 0.
                if (messageData.Length >= intindex)
                {
                    outPutNumber = Helper.GetFirstVariableBytesAsIntFromByteArray(messageData, ref intindex);
                }

                // The status is always the last byte of the message, whatever length the output
                // number field had.
                var status = (OutputStatus)messageData[messageData.Length - 1];

                var result = new Dictionary<string, object>
                {
                    { "Partitions", partitionList },
                    { "OutputNumber", outPutNumber },
                    { "Status", status },
                };

                Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref result);

                LogHelper.PrintParseValues(GetType().Name, result);

                return result;
            }
            catch (Exception ex)
            {
                // Any exception, such as an index out of range on short data, is logged and
                // reported as a null result rather than thrown.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        #endregion Virtual Functions

        #region Public Properties

        /// <inheritdoc/>
        public override Object Parameter
        {
            get { return _parameter; }
            // The as cast leaves the field null for any value that is not a Dictionary<string,
            // object>, so FillCommandAndCommandData then throws ArgumentNullException.
            set { _parameter = value as Dictionary<string, object>; }
        }

        #endregion Public Properties
    }
}
