/*
 * Byte-level utilities shared by the message classes: hex dumps for logging, a hardware-reset flag
 * read from the protocol context, and a length-prefixed, most-significant-first integer encoding.
 * VariableBytesFromNumericValue writes a count byte followed by the value's significant bytes.
 * ConvertVariableBytesToInt reads that layout back from a slice holding exactly one field.
 * GetFirstVariableBytesAsIntFromByteArray reads it directly from a message and advances a shared
 * index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Text;

namespace ITV2ProtocolLibrary.Helper
{
    public static class Helper
    {
        public static string PrintByteArrayAsString(byte[] messageData, int offset, int count)
        {
            if (messageData == null)
            {
                throw new ArgumentNullException("messageData");
            }

            // Returns null rather than throwing when offset or count is negative or the range runs
            // past the array. Each byte becomes a space plus two lowercase hex digits, so {0x0A,
            // 0xFF} prints " 0a ff".
            if (offset >= 0 && count >= 0 && messageData.Length >= (offset + count))
            {
                var sb = new StringBuilder(count);
                for (var i = offset; i < offset + count; i++)
                {
                    sb.AppendFormat("{0}{1:x2}", " ", messageData[i]);
                }
                return sb.ToString();
            }

            return null;
        }

        public static void AddResetKeyIfPanelResets(object protocoLayerContext, ref Dictionary<string, object> dictionary)
        {
            if (protocoLayerContext is Itv2ProtocolLayerContext)
            {
                var lastContext = (Itv2ProtocolLayerContext) protocoLayerContext;
                if (dictionary != null)
                {
                    // HardwareReset is true exactly when RemoteSequenceNumber is 0. Nothing is
                    // added for another context type or a null dictionary, and Add throws if the
                    // key already exists.
                    dictionary.Add("HardwareReset", (lastContext.RemoteSequenceNumber == 0));
                }
            }
        }

        public static byte[] VariableBytesFromNumericValue(int val)
        {
            try
            {
                // Zero is special-cased because the scan below would find no non-zero byte and
                // emit a zero count with no value bytes.
                if (val == 0)
                {
                    return new byte[] { 0x01, 0x00 };
                }
                // HostToNetworkOrder followed by GetBytes yields the four bytes most significant
                // first on either host byte order, and leading zero bytes are then dropped.
                // Example: 300 gives 00 00 01 2C, the first non-zero index is 2, so the result is
                // {0x02, 0x01, 0x2C}. A negative value keeps all four bytes.
                byte[] byteSwapedData = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(val));
                int firstNonZeroIndex;
                for (firstNonZeroIndex = 0; firstNonZeroIndex < byteSwapedData.Length; firstNonZeroIndex++)
                {
                    if (byteSwapedData[firstNonZeroIndex] > 0)
                    {
                        break;
                    }
                }
                int byteCount = byteSwapedData.Length - firstNonZeroIndex;
                var returnByteArray = new byte[byteCount + 1];

                returnByteArray[0] = (byte) byteCount;
                Array.Copy(byteSwapedData, firstNonZeroIndex, returnByteArray, 1, byteCount);
               
                return returnByteArray;

            }
            catch (Exception ex)
            {
                // Any exception is written to the Windows event log, and an empty array is
                // returned instead of a field.
                EventLog.WriteEntry("VariableBytesFromNumericValue", ex.Message);
            }

            return new byte[] { };

        }

        /// <summary>
        /// The first byte, the declared length, is read but not used. Every following byte is
        /// folded in most significant first, and usedBytes is the whole array length. Example:
        /// {0x02, 0x01, 0x2C} gives 300 with usedBytes 3, and an empty array gives 0 with usedBytes
        /// 0.
        /// </summary>
        public static int ConvertVariableBytesToInt(byte[] data, out int usedBytes)
        {
            int usedByteCount = 0;
            int firstElement = 0;
            int returnValue = 0;
            for (var index = 0; index < data.Length; index++)
            {
                if (index == 0)
                {
                    firstElement = data[index];
                }
                else
                {
                    returnValue = ((returnValue << (8)) | data[index]);
                }
                usedByteCount++;
            }

            usedBytes = usedByteCount;
            return returnValue;
        }

        public static int GetFirstVariableBytesAsIntFromByteArray(byte[] messageData, ref int indexByteArray)
        {
            // Reads the length byte and then always at least one value byte, even when the length
            // is 0, leaving indexByteArray just past the field. Example: at 02 01 2C it returns
            // 300 and advances the index by 3.
            var variableByteLength = messageData[indexByteArray++];
            int variableBytesZoneStart = messageData[indexByteArray++];

            for (var indexOfZoneStart = 1; indexOfZoneStart < variableByteLength; indexOfZoneStart++)
            {
                variableBytesZoneStart = variableBytesZoneStart << 8;
                variableBytesZoneStart += messageData[indexByteArray++];
            }
            return variableBytesZoneStart;
        }
    }
}
