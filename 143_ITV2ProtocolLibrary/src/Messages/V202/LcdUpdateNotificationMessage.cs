/*
 * Builds and decodes an LCD update message with command 0x0F 0x02. FillCommandAndCommandData
 * requires eight parameter entries. It writes the partition and keypad numbers in variable-length
 * form, then the display type bytes exactly as given, then the line, column, data length and data
 * format bytes, and finally the data. ParseData reads the same order back. There the display type
 * is taken as a count byte followed by that many bytes, and the returned DisplayType array keeps
 * the count byte, so a parsed value can be handed back to the builder unchanged. A null extraction
 * result, or any exception thrown while parsing, makes ParseData return null.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Exceptions;

namespace ITV2ProtocolLibrary.Messages.V202
{
    /// <summary>
    /// Represents LcdUpdateNotificationMessage for ITv2.2
    /// </summary>
    public class LcdUpdateNotificationMessage : BaseItv2ProtocolMessage
    {
        #region Fields

        /// <summary>
        /// Holds Parameter
        /// </summary>
        private Dictionary<string, object> _parameter;

        #endregion Fields

        #region Properties

        /// <inheritdoc/>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        #endregion Properties

        #region Methods

        /// <inheritdoc/>
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[2] { 0x0F, 0x02 };
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!_parameter.ContainsKey("PartitionNumber"))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("KeyPadNumber"))
            {
                throw new InvalidProtocolDataException("Key pad number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("DisplayType"))
            {
                throw new InvalidProtocolDataException("Display Type is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("LineNumber"))
            {
                throw new InvalidProtocolDataException("Line number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("ColumnNumber"))
            {
                throw new InvalidProtocolDataException("Column number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("DataLength"))
            {
                throw new InvalidProtocolDataException("Data length is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("DataFormat"))
            {
                throw new InvalidProtocolDataException("Data format is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("Data"))
            {
                throw new InvalidProtocolDataException("Data is mandatory but not provided.");
            }

            // Partition and keypad numbers are accepted as a boxed number or as numeric text;
            // anything that does not parse as an int throws InvalidProtocolDataException.
            if (!int.TryParse(_parameter["PartitionNumber"].ToString(), out int partitionNumber))
            {
                throw new InvalidProtocolDataException("Invalid Partition number value provided.");
            }

            if (!int.TryParse(_parameter["KeyPadNumber"].ToString(), out int keyPadNumber))
            {
                throw new InvalidProtocolDataException("Invalid Key pad number provided.");
            }

            // Line, column, data length and data format must each parse to 0 to 255; a value such
            // as 300 is rejected.
            if (!byte.TryParse(_parameter["LineNumber"].ToString(), out byte lineNumber))
            {
                throw new InvalidProtocolDataException("Invalid Line number value provided.");
            }

            if (!byte.TryParse(_parameter["ColumnNumber"].ToString(), out byte columnNumber))
            {
                throw new InvalidProtocolDataException("Invalid Column number value provided.");
            }

            if (!byte.TryParse(_parameter["DataLength"].ToString(), out byte dataLength))
            {
                throw new InvalidProtocolDataException("Invalid data length value provided.");
            }

            if (!byte.TryParse(_parameter["DataFormat"].ToString(), out byte dataFormat))
            {
                throw new InvalidProtocolDataException("Invalid data format value provided.");
            }

            // The as casts give null for values that are not byte arrays, and the checks below
            // then throw InvalidProtocolDataException instead of InvalidCastException.
            byte[] displayType = _parameter["DisplayType"] as byte[];
            byte[] dataValue = _parameter["Data"] as byte[];

            if (displayType == null)
            {
                throw new InvalidProtocolDataException("Invalid display type value provided.");
            }

            if (dataValue == null)
            {
                throw new InvalidProtocolDataException("Invalid data value provided.");
            }

            byte[] bPartitionNumber = Helper.Helper.VariableBytesFromNumericValue(partitionNumber);
            byte[] bKeyPadNumber = Helper.Helper.VariableBytesFromNumericValue(keyPadNumber);

            // keyPadPosition is the offset right after the partition and keypad bytes, where the
            // display type is copied.
            int keyPadPosition = bPartitionNumber.Length + bKeyPadNumber.Length;
            int dataValuePosition = bPartitionNumber.Length + bKeyPadNumber.Length + displayType.Length;
            // The total is the partition, keypad and display type lengths, plus four single bytes,
            // plus the data; for example, 1 + 1 + 3 + 4 + 16 = 25.
            int dataValueLength = bPartitionNumber.Length + bKeyPadNumber.Length + displayType.Length + 1 + 1 + 1 + 1 + dataValue.Length;

            byte[] commandDataValue = new byte[dataValueLength];

            Array.Copy(bPartitionNumber, commandDataValue, bPartitionNumber.Length);
            Array.Copy(bKeyPadNumber, 0, commandDataValue, bPartitionNumber.Length, bKeyPadNumber.Length);
            Array.Copy(displayType, 0, commandDataValue, keyPadPosition, displayType.Length);
            // The four single-byte fields follow the display type in this order: line, column,
            // data length, data format.
            commandDataValue[dataValuePosition] = lineNumber;
            dataValuePosition += 1;
            commandDataValue[dataValuePosition] = columnNumber;
            dataValuePosition += 1;
            // dataLength is written as supplied and is not compared with the actual length of the
            // data array.
            commandDataValue[dataValuePosition] = dataLength;
            dataValuePosition += 1;
            commandDataValue[dataValuePosition] = dataFormat;

            // The data goes at the tail of the buffer; in the example, 25 - 16 = 9, which is the
            // slot right after the data format byte.
            int copyDataValue = dataValueLength - dataValue.Length;
            Array.Copy(dataValue, 0, commandDataValue, copyDataValue, dataValue.Length);
            CommandData = commandDataValue;

            IsAppSequence = false;
        }

        /// <inheritdoc/>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);

                if (messageData == null)
                {
                    return null;
                }

                int intIndex = 0;
                int partitionNumber = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(messageData, ref intIndex);

                int keyPadNumber = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(messageData, ref intIndex);
                
                // This first display-type byte is a count; keyPadTypeValue holds the count and
                // then that many bytes, so a count of 2 gives a 3-byte array.
                byte keyPadType = messageData[intIndex++];

                byte[] keyPadTypeValue = new byte[keyPadType + 1];
                keyPadTypeValue[0] = keyPadType;
                Array.Copy(messageData, intIndex, keyPadTypeValue, 1, keyPadType);
                intIndex += keyPadType;

                byte lineNumber = messageData[intIndex++];

                byte columnNumber = messageData[intIndex++];

                byte dataLength = messageData[intIndex++];

                byte dataFormat = messageData[intIndex++];

                // data1 is sized to all remaining bytes, but only dataLength bytes are copied into
                // it, so any extra slots stay zero. A dataLength larger than what remains makes
                // Array.Copy throw, and the result is null.
                byte[] data1 = new byte[messageData.Length - intIndex];
                Array.Copy(messageData, intIndex, data1, 0, dataLength);

               var result = new Dictionary<string, object>
                      {
                       { "PartitionNumber", partitionNumber },
                       { "KeyPadNumber", keyPadNumber },
                       { "DisplayType", keyPadTypeValue },
                       { "LineNumber", lineNumber },
                       { "ColumnNumber", columnNumber },
                       { "DataLength", dataLength },
                       { "DataFormat", dataFormat },
                       { "Data", data1 },
                      };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref result);
                LogHelper.PrintParseValues(GetType().Name, result);
                return result;
            }
            catch (Exception ex)
            {
                // Short or malformed data is logged, and the result is null instead of an
                // exception.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        #endregion Methods

        #region Public Properties

        /// <summary>
        /// Property Parameter
        /// </summary>
        public override Object Parameter
        {
            get { return _parameter; }
            // A value that is not a Dictionary<string, object> leaves the field null, and building
            // then throws ArgumentNullException.
            set { _parameter = value as Dictionary<string, object>; }
        }
        #endregion Public Properties
    }
}
