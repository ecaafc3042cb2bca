/*
 * Static helpers that build outgoing hex-text command frames for the panel and read incoming ones.
 * Each command builder assembles a hex string from a command prefix and per-item fields. It then
 * turns the string into bytes with HexString2Bytes, passes them through EncodeDecodeData and
 * returns hex text. AreaInformationProgramming and ArmSystemCommand then append GenerateChecksum
 * over the same text and convert the whole string back to bytes. Incoming text goes the other way
 * through ProcessResponseMessageString, GetSyncByte and FetchSyncByte, and the enum helpers map
 * CommandType members to the Description text used as command prefixes. No state is kept between
 * calls, and the three constants only feed the index conversions.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary
{
    public static class Helper
    {

        /// <summary>
        /// Zones per Expander
        /// </summary>
        public const int ZonesPerRio = 8;

        /// <summary>
        /// Number of Expanders per line
        /// </summary>
        public const int RiosPerLine = 16;

        /// <summary>
        /// Number of outputs per Expander
        /// </summary>
        public const int OutputsPerRio = 4;

        #region StringToEnum
        /// <summary>
        /// Enum.Parse matches member names case-sensitively and throws ArgumentException when no
        /// member has the given name. The command classes use it to reach a CommandType member and
        /// then read that member's Description text.
        /// </summary>
        public static T StringToEnum<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }
        #endregion

        #region GetDescriptionString
        /// <summary>
        /// Returns the text of the member's first DescriptionAttribute, or the member name when the
        /// member has none.
        /// </summary>
        public static string GetDescriptionString(Enum value)
        {
            // GetField looks the field up by value.ToString(). A value that is not a single named
            // member, such as an undefined number or a combined flag value, has no matching field,
            // so GetField returns null and the next call throws NullReferenceException.
            DescriptionAttribute[] attributes =
                (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }
            return value.ToString();
        }
        #endregion

        #region GetEnumValueFromDescription
        /// <summary>
        /// Works in reverse of GetDescriptionString: it scans every public field of T that carries
        /// a DescriptionAttribute for an exact, case-sensitive text match.
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description)
        {
            Type type = typeof(T);
            // Rejects any non-enum T before the reflection scan, throwing ArgumentException with
            // no message.
            if (!type.IsEnum)
            {
                throw new ArgumentException();
            }
            // SingleOrDefault throws InvalidOperationException when two members share the
            // description, so descriptions must be unique for a lookup to succeed.
            var field = (from f in type.GetFields() from a in f.GetCustomAttributes(typeof(DescriptionAttribute), false) select new { Field = f, Att = a }).SingleOrDefault(a => ((DescriptionAttribute)a.Att).Description == description);
            // GetRawConstantValue returns the boxed underlying value of the constant, which the
            // cast unboxes to T.
            if (field != null)
                return (T)field.Field.GetRawConstantValue();

            // When nothing matches, the result is default(T), the enum's zero value, so a caller
            // cannot tell a miss from a member whose value is zero.
            return default(T);

        }

        #endregion

        #region HexString2Bytes
        /// <summary>
        /// Converts a Hex string into bytes
        /// </summary>
        /// <param name="hexString"></param>
        /// <returns></returns>
        public static byte[] HexString2Bytes(string hexString)
        {
            // A null input returns null, and so does any conversion failure, because the exception
            // is swallowed here.
            try
            {
                if (hexString != null)
                {
                    // The string is read as two hex digits per byte. With an odd length the last
                    // digit is dropped, so "0A1" gives the single byte 0x0A.
                    int length = hexString.Length / 2;
                    var returnBytes = new byte[length];
                    for (int i = 0; i < length; i++)
                    {
                        // Convert.ToByte with base 16 accepts both letter cases, so "ff" and "FF"
                        // both give 0xFF. A pair that is not hex throws, and the method then
                        // returns null.
                        returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
                    }
                    return returnBytes;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
        #endregion

        #region Bytes2HexString
        /// <summary>
        /// Writes the first size bytes as lowercase two-digit hex. A size larger than buffer.Length
        /// throws IndexOutOfRangeException, and a null buffer with a nonzero size throws
        /// NullReferenceException.
        /// </summary>
        public static string Bytes2HexString(byte[] buffer, int size)
        {
            // The capacity is exactly two characters per byte, so the builder never grows.
            var result = new StringBuilder(size * 2);

            for (int i = 0; i < size; i++)
                result.AppendFormat("{0:x2}", buffer[i]);

            return result.ToString();
        }

        #endregion

        #region EncodeDecodeData

        /// <summary>
        /// Encodes or Decodes the data using coder
        /// </summary>
        /// <param name="dataArray"></param>
        /// <returns></returns>
        public static byte[] EncodeDecodeData(this byte[] dataArray)
        {
            // Eight-byte key that is XORed over the data in a repeating cycle.
            var coder = new byte[8];
            coder[0] = 0x00;
            coder[1] = 0x00;
            coder[2] = 0x00;
            coder[3] = 0x00;
            coder[4] = 0x00;
            coder[5] = 0x00;
            coder[6] = 0x00;
            coder[7] = 0x00;

            // The output is a new array of the same length, and the input array is not written to.
            // A null input throws NullReferenceException.
            var encodedDecodedData = new byte[dataArray.Length];
            for (int i = 0; i < dataArray.Length; i++)
            {
                // Byte i is XORed with key byte i % 8, so data byte 9 uses key byte 1. Because XOR
                // undoes itself, running the output through again restores the input, which is why
                // one method serves for both encoding and decoding.
                encodedDecodedData[i] =
                    (byte)(Convert.ToUInt32(dataArray[i]) ^ Convert.ToUInt32(coder[i % 8]));
            }

            return encodedDecodedData;
        }

        #endregion

        #region GenerateChecksum

        /// <summary>
        /// Generates checksum for the given command.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string GenerateChecksum(string command)
        {

            // The running sum starts at 0xAA (170) before any byte of the command is added.
            int sum = Convert.ToInt32("AA", 16);
            // 0xFF (255) is the largest value a one-byte checksum can hold.
            int maxValue = Convert.ToInt32("FF", 16);

            // Upper-casing lets lowercase hex parse. The text must hold an even number of hex
            // digits, because each step reads positions index and index + 1; an odd count throws
            // IndexOutOfRangeException on the last step.
            char[] arr = command.ToUpper().ToCharArray();

            for (int index = 0; index < arr.Length; index += 2)
            {
                int result = 0;
                // Each pair of characters is parsed as one byte value in the range 0–255.
                result = Convert.ToInt32(arr[index].ToString(CultureInfo.InvariantCulture) + arr[index + 1].ToString(CultureInfo.InvariantCulture), 16);
                sum += result;
                // A sum above 255 folds its carry back into the low byte.
                if (sum > maxValue)
                {
                    // For example, a sum of 0xAA plus a byte 0x60 is 0x10A (266), and (266 + 1) %
                    // 256 gives 0x0B. The largest possible sum before folding is 255 + 255 = 510,
                    // and 511 % 256 = 255, so the sum always stays within 0–255.
                    sum = (sum + 1) % (maxValue + 1);
                }
            }

            // Returns two lowercase hex digits. ArmSystemCommand and AreaInformationProgramming
            // upper-case the whole message afterwards.
            return String.Format("{0:x2}", sum);
        }

        #endregion

        #region FormStatusCommand

        /// <summary>
        /// Forms an Galaxy Status Command that can be sent to the Galaxy for Status conversation.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string FormStatusCommand(string command)
        {
            // Encodes the hex-text command. A null result from HexString2Bytes, caused by bad hex,
            // makes EncodeDecodeData throw NullReferenceException.
            byte[] encodedBytes = EncodeDecodeData(HexString2Bytes(command));

            // Starts an empty lazy sequence; each Concat below wraps the previous sequence in one
            // more layer.
            var buffer = Enumerable.Empty<byte>();

            for (int i = 0; i < encodedBytes.Length; i++)
            {
                var data = encodedBytes[i].ToString(CultureInfo.InvariantCulture);
                // Each encoded byte is turned into decimal text, parsed back to a number,
                // formatted as two hex digits and parsed back to one byte. The buffer therefore
                // ends up holding the encoded bytes in their original order.
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            // Count() walks the whole chained Concat sequence once, and the foreach below walks it
            // a second time to copy it into the array.
            var bufferlen = buffer.Count();
            byte[] statuscommandBytes = new byte[bufferlen];
            int index = 0;
            foreach (var b in buffer)
            {
                statuscommandBytes[index++] = b;
            }
            // Returns the encoded bytes as uppercase hex text.
            return String.Concat(statuscommandBytes.Select(b => b.ToString("x2"))).ToUpper();


        }

        #endregion

        #region FetchSyncByte
        /// <summary>
        /// Fetches Sync Byte from the given message.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static string FetchSyncByte(string response)
        {
            // If GetSyncByte throws, for example on empty text or text that is not hex, the catch
            // below leaves this empty and the empty string is returned.
            string syncbyte = string.Empty;
            try
            {
                // Reads the first decoded byte of the response as uppercase hex.
                syncbyte = GetSyncByte(response);
                int convInt = int.Parse(syncbyte, NumberStyles.HexNumber);
                // The low nibble, named "quotient", is kept unchanged.
                int quotient = convInt & 0x0F;
                int remainder = convInt & 0xF0;
                // The high nibble, named "remainder", is advanced by one step of 0x10.
                remainder = remainder + 0x10;

                // The high nibble cycles from 1 through F and wraps back to 1, never to 0.
                if (remainder > 0xF0)
                {
                    // For example, 0x35 becomes 0x45, while 0xF5 reaches 0x100 and is reset here
                    // so the result is 0x15.
                    remainder = 0x10;
                }

                convInt = remainder | quotient;
                // Returns lowercase hex, unlike the uppercase output of GetSyncByte.
                syncbyte = String.Format("{0:x2}", convInt);
            }
            catch (Exception)
            {

            }
            return syncbyte;
        }

        #endregion


        #region GetSyncByte
        /// <summary>
        /// Returns Sync Byte from the given Data Buffer.
        /// </summary>
        /// <param name="actualData"></param>
        /// <returns></returns>
        public static string GetSyncByte(string actualData)
        {
            // Decodes the whole hex text but only the first byte is used. Empty text gives an
            // empty array, so data[0] throws IndexOutOfRangeException, and null text throws at
            // ToUpper.
            var data = Helper.EncodeDecodeData(Helper.HexString2Bytes(actualData.ToUpper()));
            // Returns two uppercase hex digits.
            return string.Format("{0:x2}", data[0]).ToUpper();
        }
        #endregion


        #region GetRioIndexFromZoneIndex
        /// <summary>
        /// Gets the Power Expander Index from zone index.
        /// </summary>
        /// <param name="nZone"></param>
        /// <returns></returns>
        public static int GetRioIndexFromZoneIndex(int nZone)
        {
            // Integer division by ZonesPerRio (8), so zones 0–7 map to 0 and zone 17 maps to 2.
            return nZone / Helper.ZonesPerRio;
        }
        #endregion

        #region GetLineIndexFromRioIndex
        /// <summary>
        /// Gets the line index by using given RioIndex
        /// </summary>
        /// <param name="nRio"></param>
        /// <returns></returns>
        public static int GetLineIndexFromRioIndex(int nRio)
        {
            int line = (nRio / Helper.RiosPerLine) + 1;

            // Any result above 4, which means a RIO index of 64 or more, is returned as 0.
            return line <= 4 ? line : 0;
        }
        #endregion

        #region GetRioIndexFromOutputIndex
        /// <summary>
        /// Gets the Power Expander Index from output index.
        /// </summary>
        /// <param name="nOutput"></param>
        /// <returns></returns>
        public static int GetRioIndexFromOutputIndex(int nOutput)
        {
            // Integer division by OutputsPerRio (4), so output 9 maps to 2.
            return nOutput / Helper.OutputsPerRio;
        }
        #endregion

        #region ProcessResponseMessageString

        /// <summary>
        /// Processes the raw message string and returns the submessage string.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static string ProcessResponseMessageString(this string message)
        {
            // Any failure returns null, including text shorter than six characters or content that
            // is not hex.
            try
            {
                var messageString = String.Empty;
                // Drops the first four and the last two characters, then decodes the rest. For
                // example, a 12-character input keeps characters 4–9, which is three bytes.
                byte[] data = EncodeDecodeData(HexString2Bytes(message.Substring(4, message.Length - 6).ToUpper()));
                for (int i = 0; i < data.Length; i++)
                {
                    // ToString("x") gives only one digit for values below 0x10.
                    var byteData = data[i].ToString("x").ToUpper();
                    // A single digit gets a leading zero, so every byte is written as two digits.
                    if (!byteData.Length.Equals(2))
                    {
                        messageString += "0";
                        messageString += byteData;
                    }
                    else
                    {
                        messageString += byteData;
                    }
                }
                // Returns the decoded body as uppercase hex.
                return messageString;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
        #region Combine

        /// <summary>
        /// Joins the arrays in argument order into one new array. A null element throws.
        /// </summary>
        public static byte[] Combine(params byte[][] arrays)
        {
            // The sum of the lengths sizes the result exactly.
            byte[] rv = new byte[arrays.Sum(a => a.Length)];
            int offset = 0;
            foreach (byte[] array in arrays)
            {
                // Each array is copied at the running offset, which then moves past it.
                System.Buffer.BlockCopy(array, 0, rv, offset, array.Length);
                offset += array.Length;
            }
            return rv;
        }
        #endregion
        #region FormSynchronizationCommand

        /// <summary>
        /// Forms an Galaxy Synchronization Command that can be sent to the Galaxy for Synchronization conversation.
        /// </summary>
        /// <param name="syncInfo"></param>
        /// <returns></returns>
        public static string FormSynchronizationCommand(string syncInfo)
        {
            // Follows the same encode and re-pack path as FormStatusCommand.
            byte[] encodedBytes = EncodeDecodeData(HexString2Bytes(syncInfo));

            var buffer = Enumerable.Empty<byte>();

            for (int i = 0; i < encodedBytes.Length; i++)
            {
                var data = encodedBytes[i].ToString(CultureInfo.InvariantCulture);
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            var bufferlen = buffer.Count();
            byte[] syncCommandBytes = new byte[bufferlen];
            int index = 0;
            foreach (var b in buffer)
            {
                syncCommandBytes[index++] = b;
            }
            // Unlike the other builders, this returns lowercase hex. AreaInformationProgramming
            // upper-cases its final message string, so it is unaffected.
            return String.Concat(syncCommandBytes.Select(b => b.ToString("x2")));
        }

        #endregion

        #region FormArmOrDisarmSystemCommand

        /// <summary>
        /// Forms an Galaxy CommonMessages. Command that can be sent to the Galaxy for Arm or Disarm the System conversation.
        /// </summary>
        /// <param name="areaNumber"></param>
        /// <param name="messageType"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string FormArmOrDisarmSystemCommand(string areaNumber, MessageType messageType, string command)
        {
            string commandString;
            // areaNumber must contain '/', and the decimal area number is the text before it.
            // Without a '/', IndexOf returns -1 and Substring throws ArgumentOutOfRangeException.
            int index = areaNumber.IndexOf('/');
            string area = areaNumber.Substring(0, index);
            // The area is written as two hex digits, so "12/…" gives "0c". Values of 256 or more
            // produce extra digits, and a negative number throws OverflowException in
            // Convert.ToUInt32.
            string areaNumberData = String.Format("{0:x2}", Convert.ToUInt32(area));
            // Only ArmSystemCommand appends "03"; every other messageType appends "00".
            if (messageType == MessageType.ArmSystemCommand)
            {
                commandString = command + areaNumberData + "03";
            }
            else
            {
                commandString = command + areaNumberData + "00";
            }
            // From this step on, the path is the same encode and re-pack as in FormStatusCommand.
            byte[] encodedBytes = EncodeDecodeData(HexString2Bytes(commandString));

            var buffer = Enumerable.Empty<byte>();

            for (int i = 0; i < encodedBytes.Length; i++)
            {
                string data = encodedBytes[i].ToString(CultureInfo.InvariantCulture);
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            var bufferlen = buffer.Count();
            byte[] armordisarmBytes = new byte[bufferlen];
            int index1 = 0;
            foreach (var b in buffer)
            {
                armordisarmBytes[index1++] = b;
            }
            // Returns uppercase hex.
            return String.Concat(armordisarmBytes.Select(b => b.ToString("x2"))).ToUpper();
        }

        #endregion
        #region FormGroupArmOrDisarmSystemCommand

        /// <summary>
        /// Forms an Galaxy CommonMessages. Command that can be sent to the Galaxy for Group Arm or Disarm the System conversation.
        /// </summary>
        /// <param name="areaNumberList"></param>
        /// <param name="messageType"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string FormGroupArmOrDisarmSystemCommand(int[] areaNumberList, MessageType messageType, string command)
        {
            string commandString;
            // The first entry is sent as its number minus one. An empty array throws
            // IndexOutOfRangeException here.
            int number = areaNumberList[0];
            // With GroupArmSystemCommand every entry carries "03"; any other type gives "00".
            if (messageType == MessageType.GroupArmSystemCommand)
            {
                commandString = String.Format("{0:x2}", Convert.ToUInt32(number - 1)) + "03";
            }
            else
            {
                commandString = String.Format("{0:x2}", Convert.ToUInt32(number - 1)) + "00";
            }

            // Each later entry is sent as its gap from the previous entry rather than as its own
            // number.
            for (int index = 1; index < areaNumberList.Length; index++)
            {
                // The gap is the difference minus one plus 129. For example, [1, 2, 5] with arming
                // gives "0003", "8103" and "8303". The list is expected in ascending order: a
                // repeated number gives 0x80, and a drop of more than 128 gives a negative value
                // that makes Convert.ToUInt32 throw OverflowException.
                int areafinal = areaNumberList[index] - areaNumberList[index - 1] - 1 + 129;
                if (messageType == MessageType.GroupArmSystemCommand)
                {
                    commandString = commandString + String.Format("{0:x2}", Convert.ToUInt32(areafinal)) + "03";
                }
                else
                {
                    commandString = commandString + String.Format("{0:x2}", Convert.ToUInt32(areafinal)) + "00";
                }
            }
            // The command prefix is placed in front only after all entries are joined.
            commandString = command + commandString;
            var encodedBytes = EncodeDecodeData(HexString2Bytes(commandString));

            var buffer = Enumerable.Empty<byte>();

            foreach (var b in encodedBytes)
            {
                var data = b.ToString(CultureInfo.InvariantCulture);
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            var bufferlen = buffer.Count();
            byte[] groupArmorDisarmBytes = new byte[bufferlen];
            int index1 = 0;
            foreach (var b in buffer)
            {
                groupArmorDisarmBytes[index1++] = b;
            }
            return String.Concat(groupArmorDisarmBytes.Select(b => b.ToString("x2"))).ToUpper();
        }
        #endregion
        #region FormBypassOrResetSystemCommand
        /// <summary>
        /// Forms an Galaxy CommonMessages. Command that can be sent to the Galaxy for Bypass or Reset a Zone conversation.
        /// </summary>
        /// <param name="zoneNumber"></param>
        /// <param name="messageType"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string FormBypassOrResetSystemCommand(int zoneNumber, MessageType messageType, string command)
        {
            string commandString, zone;
            // Numbers with more than two decimal digits (100 and up) take four hex digits. Smaller
            // numbers add "00" to the command and then two hex digits, so the zone field is two
            // bytes either way: zone 5 gives "0005" and zone 300 gives "012c".
            if (zoneNumber.ToString(CultureInfo.InvariantCulture).Length > 2)
            {
                zone = string.Format("{0:x4}", zoneNumber);
            }
            else
            {
                command += "00";
                zone = String.Format("{0:x2}", zoneNumber);
            }
            // BypassZoneCommand appends "01"; every other type appends "02".
            if (messageType == MessageType.BypassZoneCommand)
            {
                commandString = command + zone + "01";
            }
            else
            {
                commandString = command + zone + "02";
            }
            byte[] encodedBytes = EncodeDecodeData(HexString2Bytes(commandString));

            var buffer = Enumerable.Empty<byte>();

            for (int i = 0; i < encodedBytes.Length; i++)
            {
                var data = encodedBytes[i].ToString(CultureInfo.InvariantCulture);
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            var bufferlen = buffer.Count();
            byte[] bypassorresetBytes = new byte[bufferlen];
            int index1 = 0;
            foreach (var b in buffer)
            {
                bypassorresetBytes[index1++] = b;
            }
            return String.Concat(bypassorresetBytes.Select(b => b.ToString("x2"))).ToUpper();
        }
        #endregion

        #region FormGroupBypassOrResetSystemCommand
        /// <summary>
        /// Forms an Galaxy CommonMessages. Command that can be sent to the Galaxy for Group Bypass or Reset a Zone conversation.
        /// </summary>
        /// <param name="zoneNumber"></param>
        /// <param name="messageType"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string FormGroupBypassOrResetSystemCommand(int[] zoneNumber, MessageType messageType, string command)
        {
            string commandString, zone;
            int number = zoneNumber[0];
            // The width rule is judged on the first zone only, because later zones are sent as
            // gaps.
            if (zoneNumber[0].ToString(CultureInfo.InvariantCulture).Length > 2)
            {
                // Unlike the group area builder, the first zone number is sent as given, not minus
                // one.
                zone = String.Format("{0:x4}", Convert.ToUInt32(number));
            }
            else
            {
                command += "00";
                zone = String.Format("{0:x2}", Convert.ToUInt32(number));
            }
            // With GroupBypassZoneCommand every entry carries "01"; any other type gives "02".
            if (messageType == MessageType.GroupBypassZoneCommand)
            {
                commandString = zone + "01";
            }
            else
            {
                commandString = zone + "02";
            }
            for (int index = 1; index < zoneNumber.Length; index++)
            {
                // Uses the same gap coding as FormGroupArmOrDisarmSystemCommand. For [5, 6, 10]
                // with bypass, the text after the command reads 00 05 01 81 01 84 01.
                int zonefinal = zoneNumber[index] - zoneNumber[index - 1] - 1 + 129;
                if (messageType == MessageType.GroupBypassZoneCommand)
                {
                    commandString = commandString + String.Format("{0:x2}", Convert.ToUInt32(zonefinal)) + "01";
                }
                else
                {
                    commandString = commandString + String.Format("{0:x2}", Convert.ToUInt32(zonefinal)) + "02";
                }
            }
            // The command, which already carries any "00" padding, goes in front of the joined
            // entries.
            commandString = command + commandString;
            var encodedBytes = EncodeDecodeData(HexString2Bytes(commandString));

            var buffer = Enumerable.Empty<byte>();

            foreach (var b in encodedBytes)
            {
                var data = b.ToString(CultureInfo.InvariantCulture);
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            var bufferlen = buffer.Count();
            byte[] groupbpyassorresetbytes = new byte[bufferlen];
            int index1 = 0;
            foreach (var b in buffer)
            {
                groupbpyassorresetbytes[index1++] = b;
            }
            return String.Concat(groupbpyassorresetbytes.Select(b => b.ToString("x2"))).ToUpper();
        }
        #endregion

        #region FormActiveOrInActiveCommand

        /// <summary>
        /// Forms an Galaxy CommonMessages. Command that can be sent to the Galaxy for Active or In-Active the Output conversation.
        /// </summary>
        /// <param name="outputNumber"></param>
        /// <param name="messageType"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string FormActiveOrInActiveCommand(int outputNumber, MessageType messageType, string command)
        {
            string commandString, output;
            String stroutput = outputNumber.ToString(CultureInfo.InvariantCulture);

            // Uses the same width rule as the zone builders, but the short form puts "04" before
            // the two hex digits. Output 7 gives "0407" and output 150 gives "0096".
            if (stroutput.Length > 2)
            {
                output = String.Format("{0:x4}", Convert.ToUInt32(stroutput));
            }
            else
            {
                command += "04";
                output = String.Format("{0:x2}", Convert.ToUInt32(stroutput));
            }
            // OutputActiveCommand appends "01"; every other type appends "02".
            if (messageType == MessageType.OutputActiveCommand)
            {
                commandString = command + output + "01";
            }
            else
            {
                commandString = command + output + "02";
            }
            var encodedBytes = EncodeDecodeData(HexString2Bytes(commandString));

            var buffer = Enumerable.Empty<byte>();

            for (int i = 0; i < encodedBytes.Length; i++)
            {
                var data = encodedBytes[i].ToString(CultureInfo.InvariantCulture);
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            var bufferlen = buffer.Count();
            byte[] activeorinactiveBytes = new byte[bufferlen];
            int index1 = 0;
            foreach (var b in buffer)
            {
                activeorinactiveBytes[index1++] = b;
            }
            return String.Concat(activeorinactiveBytes.Select(b => b.ToString("x2"))).ToUpper();
        }

        #endregion

        #region FormGroupActiveOrInActiveCommand

        /// <summary>
        /// Forms an Galaxy CommonMessages. Command that can be sent to the Galaxy for Group Active or In-Active the Output conversation.
        /// </summary>
        /// <param name="outputNumber"></param>
        /// <param name="messageType"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        public static string FormGroupActiveOrInActiveCommand(int[] outputNumber, MessageType messageType, string command)
        {
            var msg = outputNumber[0].ToString(CultureInfo.InvariantCulture);
            string commandString, output; int number = outputNumber[0];
            // The width rule is judged on the first output only.
            if (msg.Length > 2)
            {
                output = String.Format("{0:x4}", Convert.ToUInt32(number));
            }
            else
            {
                command += "04";
                output = String.Format("{0:x2}", Convert.ToUInt32(number));
            }
            // With GroupOutputActiveCommand every entry carries "01"; any other type gives "02".
            if (messageType == MessageType.GroupOutputActiveCommand)
            {
                commandString = output + "01";
            }
            else
            {
                commandString = output + "02";
            }
            for (int index = 1; index < outputNumber.Length; index++)
            {
                // Uses the gap coding shown above. For example, [3, 4] with activation gives
                // command + "04" + "0301" + "8101".
                int outputfinal = outputNumber[index] - outputNumber[index - 1] - 1 + 129;
                if (messageType == MessageType.GroupOutputActiveCommand)
                {
                    commandString = commandString + String.Format("{0:x2}", Convert.ToUInt32(outputfinal)) + "01";
                }
                else
                {
                    commandString = commandString + String.Format("{0:x2}", Convert.ToUInt32(outputfinal)) + "02";
                }
            }
            commandString = command + commandString;
            var encodedBytes = EncodeDecodeData(HexString2Bytes(commandString));

            var buffer = Enumerable.Empty<byte>();

            foreach (var b in encodedBytes)
            {
                var data = b.ToString(CultureInfo.InvariantCulture);
                buffer = buffer.Concat(HexString2Bytes(String.Format("{0:x2}", Convert.ToUInt32(data))));
            }
            var bufferlen = buffer.Count();
            byte[] groupactiveinactivebytes = new byte[bufferlen];
            int index1 = 0;
            foreach (var b in buffer)
            {
                groupactiveinactivebytes[index1++] = b;
            }
            return String.Concat(groupactiveinactivebytes.Select(b => b.ToString("x2"))).ToUpper();
        }

        #endregion

        #region ToString

        /// <summary>
        /// Writes the first len bytes as uppercase hex, where Bytes2HexString writes lowercase. A
        /// len beyond the array length throws IndexOutOfRangeException.
        /// </summary>
        public static string ToString(byte[] bytes, int len)
        {
            var str = "";
            for (int i = 0; i < len; i++)
            {
                str += bytes[i].ToString("X2");
            }
            return str;
        }
        #endregion ToString
    }
}
