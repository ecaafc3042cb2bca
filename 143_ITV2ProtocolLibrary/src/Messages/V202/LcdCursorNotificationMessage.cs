/*
 * Four keypad messages share one scheme: LcdCursorNotificationMessage (15 3), KeyPressedMessage
 * (15 1), LedStatusNotificationMessage (15 4) and VirtualKeypadControlMessage (15 0). To send,
 * each requires a dictionary Parameter holding all its keys and parses every value from its
 * ToString text. It encodes partition and keypad number as variable-length bytes, appends
 * single-byte fields, and then clears IsAppSequence. To receive, ParseData reads the two
 * variable-length numbers with a shared offset, casts the bytes that follow to enums or bytes, and
 * returns them under the same key names. None of the four asks for an acknowledgement.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V202
{
    public class LcdCursorNotificationMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Holds Parameter only when a Dictionary&lt;string, object&gt; was assigned. Anything else
        /// becomes null, which FillCommandAndCommandData rejects with ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> _parameter;

        public override bool IsAckNeeded => false;

        protected override void FillCommandAndCommandData()
        {
            // Command is assigned before validation, so it is already set even when a check below
            // throws.
            Command = new byte[] { 15, 3 };
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            // All keys are checked before any value is parsed. When several keys are missing, the
            // first one in this order is reported: partition, keypad, cursor type, line, column.
            if (!_parameter.ContainsKey("PartitionNumber"))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("KeyPadNumber"))
            {
                throw new InvalidProtocolDataException("Key pad number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("CursorType"))
            {
                throw new InvalidProtocolDataException("Cursor Type is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("LineNumber"))
            {
                throw new InvalidProtocolDataException("Line number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("ColumnNumber"))
            {
                throw new InvalidProtocolDataException("Column number is mandatory but not provided.");
            }

            int partition = 0;

            // Values go through ToString and then TryParse, so a boxed int and a numeric string
            // such as "2" are both accepted. Text such as "2.5" or "abc" fails.
            if (!int.TryParse(_parameter["PartitionNumber"].ToString(), out partition))
            {
                throw new InvalidProtocolDataException("Invalid Partition number value provided.");
            }

            int keyPadnumber = 0;

            if (!int.TryParse(_parameter["KeyPadNumber"].ToString(), out keyPadnumber))
            {
                throw new InvalidProtocolDataException("Invalid Key pad number provided.");
            }

            byte cursorType;

            // byte.TryParse also fails for numbers outside 0 to 255, such as "256" or "-1", which
            // report the same error.
            if (!byte.TryParse(_parameter["CursorType"].ToString(), out cursorType))
            {
                throw new InvalidProtocolDataException("Invalid Cursor type value provided.");
            }

            // After parsing, cursor type is further limited to 0 through 3, so 4 is rejected even
            // though it fits in a byte.
            if (cursorType > 3)
            {
                throw new InvalidProtocolDataException("Invalid Cursor type value provided.");
            }

            byte lineNumber;

            // Line and column accept any value from 0 to 255; no further range is enforced.
            if (!byte.TryParse(_parameter["LineNumber"].ToString(), out lineNumber))
            {
                throw new InvalidProtocolDataException("Invalid Line number value provided.");
            }

            byte columnNumber;

            if (!byte.TryParse(_parameter["ColumnNumber"].ToString(), out columnNumber))
            {
                throw new InvalidProtocolDataException("Invalid Column number value provided.");
            }

            var partitionInByte = Helper.Helper.VariableBytesFromNumericValue(partition);
            var keyPadNumberInByte = Helper.Helper.VariableBytesFromNumericValue(keyPadnumber);

            // One byte each for cursor type, line and column follows the two encoded numbers. If
            // each number encodes to two bytes, the length is 7, and cursor type, line and column
            // sit at indexes 4, 5 and 6.
            var commandDataLength = partitionInByte.Length + keyPadNumberInByte.Length + 1 + 1 + 1;

            var cursorTypeArrayPosition = partitionInByte.Length + keyPadNumberInByte.Length;

            var mutableCommandData = new byte[commandDataLength];

            // This overload copies from the start of the source into the start of the destination,
            // so the partition bytes lead the payload.
            Array.Copy(partitionInByte, mutableCommandData, partitionInByte.Length);
            Array.Copy(keyPadNumberInByte, 0, mutableCommandData, partitionInByte.Length, keyPadNumberInByte.Length);
            mutableCommandData[cursorTypeArrayPosition] = cursorType;
            cursorTypeArrayPosition++;
            mutableCommandData[cursorTypeArrayPosition] = lineNumber;
            cursorTypeArrayPosition++;
            mutableCommandData[cursorTypeArrayPosition] = columnNumber;

            CommandData = mutableCommandData;

            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] bytesForParsing = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (bytesForParsing == null)
                {
                    return null;
                }

                // Each GetFirstVariableBytesAsIntFromByteArray call advances offset by ref. The
                // keypad number is therefore read right after the partition bytes, and the fixed
                // fields follow from there.
                var offset = 0;
                var partition = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                var keyPadNumber = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                // Casting a byte to CursorType does not check for a defined member, so an
                // out-of-range value is kept as a raw number.
                var cursorType = (CursorType)bytesForParsing[offset++];
                var lineNumber = bytesForParsing[offset++];
                // Column is read at the current offset without advancing. A payload too short for
                // any field throws IndexOutOfRangeException, which the catch turns into a logged
                // null.
                var columnNumber = bytesForParsing[offset];

                var protocolParameter = new Dictionary<string, object>
                {
                    { "PartitionNumber",  partition },
                    { "KeyPadNumber",  keyPadNumber },
                    { "CursorType", cursorType },
                    { "LineNumber", lineNumber },
                    { "ColumnNumber", columnNumber },
                };

                // The dictionary is passed by ref, so the returned reference is whatever
                // AddResetKeyIfPanelResets leaves there.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref protocolParameter);
                LogHelper.PrintParseValues(GetType().Name, protocolParameter);
                return protocolParameter;
            }
            catch (Exception ex)
            {
                // Any failure, including a short payload, is logged and reported as null, the same
                // as a frame that ExtractMessageData could not extract.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        public override object Parameter { get => _parameter;
            set => _parameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
    }

    /// <summary>
    /// Sends or parses a single key press for a partition and keypad. The payload is the two
    /// encoded numbers followed by one key-code byte, which is parsed back into the Key enum.
    /// </summary>
    public class KeyPressedMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Holds Parameter only when a Dictionary&lt;string, object&gt; was assigned; anything else
        /// becomes null and is rejected when the payload is built.
        /// </summary>
        private Dictionary<string, object> _parameter;

        public override bool IsAckNeeded => false;

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[]{ 15, 1 };
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            // Keys are checked in the order partition, keypad, key, and the first one missing is
            // reported.
            if (!_parameter.ContainsKey("PartitionNumber"))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("KeyPadNumber"))
            {
                throw new InvalidProtocolDataException("Key pad number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("Key"))
            {
                throw new InvalidProtocolDataException("Key is mandatory but not provided.");
            }

            int partition = 0;

            if (!int.TryParse(_parameter["PartitionNumber"].ToString(), out partition))
            {
                throw new InvalidProtocolDataException("Invalid Partition number value provided.");
            }

            int keyPadnumber = 0;

            if (!int.TryParse(_parameter["KeyPadNumber"].ToString(), out keyPadnumber))
            {
                throw new InvalidProtocolDataException("Invalid Key pad number provided.");
            }

            byte keyCode;

            // The key code must parse as a byte from 0 to 255. Unlike cursor type, no further
            // range check is made.
            if (!byte.TryParse(_parameter["Key"].ToString(), out keyCode))
            {
                throw new InvalidProtocolDataException("Invalid Key provided.");
            }

            var partitionInByte = Helper.Helper.VariableBytesFromNumericValue(partition);
            var keyPadNumberInByte = Helper.Helper.VariableBytesFromNumericValue(keyPadnumber);

            // For example, if both numbers encode to one byte, the length is 3 and the key code
            // lands at index 2, the last byte.
            var commandDataLength = partitionInByte.Length + keyPadNumberInByte.Length + 1;

            var mutableCommandData = new byte[commandDataLength];

            Array.Copy(partitionInByte, mutableCommandData, partitionInByte.Length);
            Array.Copy(keyPadNumberInByte, 0, mutableCommandData, partitionInByte.Length, keyPadNumberInByte.Length);
            mutableCommandData[commandDataLength - 1] = keyCode;

            CommandData = mutableCommandData;

            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] bytesForParsing = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (bytesForParsing == null)
                {
                    return null;
                }

                var offset = 0;
                var partition = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                var keyPadNumber = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                // The key is read at the offset left after the two numbers and cast to Key without
                // checking that it names a defined member.
                var pressedKeyCode = (Key)bytesForParsing[offset];

                var protocolParameter = new Dictionary<string, object>
                {
                    { "PartitionNumber",  partition },
                    { "KeyPadNumber",  keyPadNumber },
                    { "Key", pressedKeyCode }
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref protocolParameter);
                LogHelper.PrintParseValues(GetType().Name, protocolParameter);
                return protocolParameter;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        public override object Parameter
        {
            get => _parameter;
            set => _parameter = value is Dictionary<string, object>
                ? (Dictionary<string, object>)value : null;
        }
    }

    /// <summary>
    /// Carries an LED number and its status for a partition and keypad. The payload is the two
    /// encoded numbers, then the LED byte, then the status byte.
    /// </summary>
    public class LedStatusNotificationMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Holds Parameter only when a Dictionary&lt;string, object&gt; was assigned; anything else
        /// becomes null and is rejected when the payload is built.
        /// </summary>
        private Dictionary<string, object> _parameter;

        public override bool IsAckNeeded => false;

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[]{15, 4};
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            // Keys are checked in the order partition, keypad, LED number, status, and the first
            // one missing is reported.
            if (!_parameter.ContainsKey("PartitionNumber"))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("KeyPadNumber"))
            {
                throw new InvalidProtocolDataException("Key pad number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("LedNumber"))
            {
                throw new InvalidProtocolDataException("Led number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("Status"))
            {
                throw new InvalidProtocolDataException("Status is mandatory but not provided.");
            }

            int partition = 0;

            if (!int.TryParse(_parameter["PartitionNumber"].ToString(), out partition))
            {
                throw new InvalidProtocolDataException("Invalid Partition number value provided.");
            }

            int keyPadnumber = 0;

            if (!int.TryParse(_parameter["KeyPadNumber"].ToString(), out keyPadnumber))
            {
                throw new InvalidProtocolDataException("Invalid Key pad number provided.");
            }

            byte ledNumber;

            if (!byte.TryParse(_parameter["LedNumber"].ToString(), out ledNumber))
            {
                throw new InvalidProtocolDataException("Invalid Led Number value provided.");
            }

            byte ledStatus;

            // Status accepts any byte value from 0 to 255; no narrower range is checked.
            if (!byte.TryParse(_parameter["Status"].ToString(), out ledStatus))
            {
                throw new InvalidProtocolDataException("Invalid Status value provided.");
            }

            var partitionInByte = Helper.Helper.VariableBytesFromNumericValue(partition);
            var keyPadNumberInByte = Helper.Helper.VariableBytesFromNumericValue(keyPadnumber);

            // For example, if each number encodes to one byte, the length is 4, with the LED
            // number at index 2 and the status at index 3.
            var commandDataLength = partitionInByte.Length + keyPadNumberInByte.Length + 1 + 1;

            var ledNumberArrayPosition = partitionInByte.Length + keyPadNumberInByte.Length;

            var mutableCommandData = new byte[commandDataLength];

            Array.Copy(partitionInByte, mutableCommandData, partitionInByte.Length);
            Array.Copy(keyPadNumberInByte, 0, mutableCommandData, partitionInByte.Length, keyPadNumberInByte.Length);
            mutableCommandData[ledNumberArrayPosition] = ledNumber;
            ledNumberArrayPosition++;
            mutableCommandData[ledNumberArrayPosition] = ledStatus;

            CommandData = mutableCommandData;

            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] bytesForParsing = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (bytesForParsing == null)
                {
                    return null;
                }

                var offset = 0;
                var partition = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                var keyPadNumber = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                // offset++ steps past the LED byte, so the status comes from the next byte.
                // Neither enum cast checks for a defined member.
                var ledNumber = (LedCode)bytesForParsing[offset++];
                var ledStatus = (LedStatus)bytesForParsing[offset];

                var protocolParameter = new Dictionary<string, object>
                {
                    { "PartitionNumber",  partition },
                    { "KeyPadNumber",  keyPadNumber },
                    { "LedNumber", ledNumber },
                    { "Status", ledStatus },
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref protocolParameter);
                LogHelper.PrintParseValues(GetType().Name, protocolParameter);
                return protocolParameter;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        public override object Parameter
        {
            get => _parameter;
            set => _parameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
        }
    }

    /// <summary>
    /// Sets a keypad mode for a partition and keypad. The payload is the two encoded numbers
    /// followed by one mode byte, which ParseData casts to KeypadMode.
    /// </summary>
    public class VirtualKeypadControlMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Holds Parameter only when a Dictionary&lt;string, object&gt; was assigned; anything else
        /// becomes null and is rejected when the payload is built.
        /// </summary>
        private Dictionary<string, object> _parameter;

        public override bool IsAckNeeded => false;

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] {15, 0};
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            // Keys are checked in the order partition, keypad, mode, and the first one missing is
            // reported.
            if (!_parameter.ContainsKey("PartitionNumber"))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("KeyPadNumber"))
            {
                throw new InvalidProtocolDataException("Key pad number is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("KeyPadMode"))
            {
                throw new InvalidProtocolDataException("Key pad mode is mandatory but not provided.");
            }

            int partition = 0;

            if (!int.TryParse(_parameter["PartitionNumber"].ToString(), out partition))
            {
                throw new InvalidProtocolDataException("Invalid Partition number value provided.");
            }

            int keyPadnumber = 0;

            if (!int.TryParse(_parameter["KeyPadNumber"].ToString(), out keyPadnumber))
            {
                throw new InvalidProtocolDataException("Invalid Key pad number provided.");
            }

            byte keyPadMode;

            // The mode must parse as a byte from 0 to 255; no narrower range is checked.
            if (!byte.TryParse(_parameter["KeyPadMode"].ToString(), out keyPadMode))
            {
                throw new InvalidProtocolDataException("Invalid Key pad mode value provided.");
            }

            var partitionInByte = Helper.Helper.VariableBytesFromNumericValue(partition);
            var keyPadNumberInByte = Helper.Helper.VariableBytesFromNumericValue(keyPadnumber);

            var commandDataLength = partitionInByte.Length + keyPadNumberInByte.Length + 1;

            var mutableCommandData = new byte[commandDataLength];

            Array.Copy(partitionInByte, mutableCommandData, partitionInByte.Length);
            Array.Copy(keyPadNumberInByte, 0, mutableCommandData, partitionInByte.Length, keyPadNumberInByte.Length);
            // The mode always occupies the final byte, however many bytes the two numbers take.
            mutableCommandData[commandDataLength - 1] = keyPadMode;

            CommandData = mutableCommandData;

            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] bytesForParsing = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (bytesForParsing == null)
                {
                    return null;
                }

                var offset = 0;
                var partition = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                var keyPadNumber = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(bytesForParsing, ref offset);
                // The byte right after the two numbers is the mode, cast without checking for a
                // defined KeypadMode member.
                var keyPadMode = (KeypadMode)bytesForParsing[offset];

                var protocolParameter = new Dictionary<string, object>
                {
                    { "PartitionNumber",  partition },
                    { "KeyPadNumber",  keyPadNumber },
                    { "KeyPadMode", keyPadMode }
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref protocolParameter);
                LogHelper.PrintParseValues(GetType().Name, protocolParameter);
                return protocolParameter;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        public override object Parameter
        {
            get =>
                _parameter;
            set
            {
                _parameter = value is Dictionary<string, object>
                    ? (Dictionary<string, object>)value
                    : null;
            }
        }
    }
}
