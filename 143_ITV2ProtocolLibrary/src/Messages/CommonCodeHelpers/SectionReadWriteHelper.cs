/*
 * Converts between raw section bytes and dictionaries for reads and writes of numbered panel
 * sections. Before a request, EncodeSectionData stores a flag byte from GetFlagValue under "Flag".
 * That byte comes from which of "Index", "Count", "SubsectionDepth" and "SubSection" the request
 * holds. On reads, DecodeSectionData picks a private parser from the first section number, and
 * most parsers return a "Type" string plus a "Data" payload keyed by zone, output, partition or
 * label number. On writes, DecodeSectionWriteDataToByteArray picks an encoder from the section
 * number and casts the "SectionWriteData" value to the type that section expects. All members are
 * static and share no state, so calls can come in any order.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ITV2ProtocolLibrary.Messages.CommonCodeHelpers
{
    internal class SectionReadWriteHelper
    {
        /// <summary>
        /// Returns null and leaves the dictionary untouched when it is null or lacks "CommandType"
        /// or "SectionNumber". Otherwise it writes the flag byte from GetFlagValue into the
        /// caller's own dictionary, adding "Flag" or overwriting an old value, and returns that
        /// same instance. The flag therefore always matches the keys present at call time.
        /// </summary>
        public static Dictionary<string, object> EncodeSectionData(Dictionary<string, object> dictionary)
        {
            if (dictionary == null || !(dictionary.ContainsKey("CommandType")) || !(dictionary.ContainsKey("SectionNumber")))
            {
                return null;
            }

            byte flag = GetFlagValue(dictionary);

            if (!dictionary.ContainsKey("Flag"))
            {
                dictionary.Add("Flag", flag);
            }
            else
            {
                dictionary["Flag"] = flag;
            }
            return dictionary;
        }

        /// <summary>
        /// Builds one byte from which keys are present: bit 0 for "Index", bit 1 for "Count", and
        /// bits 4 to 6 for the low three bits of "SubsectionDepth". Without a depth, a "SubSection"
        /// key sets bit 4 alone, the same as depth 1. Bits 2, 3 and 7 stay clear, and only key
        /// presence counts for "Index" and "Count", not their values.
        /// </summary>
        public static byte GetFlagValue(Dictionary<string, object> dictionary)
        {
            BitArray bits = new BitArray(8);
            if (dictionary.ContainsKey("Index"))
            {
                bits[0] = true;
            }
            if (dictionary.ContainsKey("Count"))
            {
                bits[1] = true;
            }

            if (dictionary.ContainsKey("SubsectionDepth"))
            {
                // Convert.ToInt16 accepts any convertible value, such as an int or a numeric
                // string; a value outside the short range throws OverflowException.
                short sDepth = Convert.ToInt16(dictionary["SubsectionDepth"]);
                // BitArray over an int exposes its bits from least significant upward, so
                // depth[0..2] are the low three bits and a depth of 8 or 9 wraps to 0 or 1.
                // Example: Index and Count present with depth 3 (binary 011) set bits 0, 1, 4 and
                // 5, giving 0x33.
                BitArray depth = new BitArray(new int[] { sDepth });
                bits[4] = depth[0];
                bits[5] = depth[1];
                bits[6] = depth[2];
            }
            else if (dictionary.ContainsKey("SubSection"))
            {
                bits[4] = true;
            }

            // BitArray.CopyTo puts bit 0 in the least significant position of the byte, so bits[4]
            // becomes 0x10.
            byte[] output = new byte[1];
            bits.CopyTo(output, 0);
            return output[0];
        }

        /// <summary>
        /// Chooses a parser from sections[0] only, so the array must hold at least one element and
        /// later section numbers are ignored. Section 200 is tested separately from the 201 to 232
        /// range, and count and index reach only the parsers that take them. Any section number not
        /// matched returns null, so callers must handle a null result.
        /// </summary>
        public static Dictionary<string, object> DecodeSectionData(int[] sections, int[] subsections, int count, int index, byte[] data)
        {
            int sectionNumber = sections[0];
            if (sectionNumber == 200)
            {
                return ParsePartitionEnableRead(data);
            }
            if ((sectionNumber >= 201 && sectionNumber <= 232))
            {
                return ParseZoneAssignmentsData(sectionNumber, subsections, data);
            }
            if (sectionNumber == 1)
            {
                return ParseZoneDefinitionData(sectionNumber, subsections, count, index, data);
            }
            if (sectionNumber == 560)
            {
                return ParseVirtualZoneDefinitionData(sectionNumber, subsections, count, index, data);
            }
            if (sectionNumber == 2)
            {
                return ParseZoneAttributesData(sectionNumber, subsections, count, index, data);
            }
            if (sectionNumber == 5)
            {
                return ParseSystemTimers(subsections, data);
            }
            if (sectionNumber == 0)
            {
                return ParseLabels(count, subsections, data);
            }
            if (sectionNumber == 7)
            {
                return ParseOutputAssignments(count, subsections, data);
            }
            if (sectionNumber == 9)
            {
                return ParseOutputTypes(sectionNumber, subsections, count, index, data);
            }
            if (sectionNumber == 10)
            {
                return ParseOutputAttributes(sectionNumber, subsections, count, index, data);
            }
            if (sectionNumber == 900)
            {
                return ParseFirmwareInformation(subsections, data);
            }
            if (sectionNumber == 851)
            {
                return ParseMacId(subsections, data);
            }
            return null;
        }

        /// <summary>
        /// Turns the payload into a map from 1-based position to bit state, eight entries per byte.
        /// Example: a single byte 0x05 gives 1=true, 2=false, 3=true and 4 to 8 false. With null or
        /// empty data only "Type" is returned, with no "Data" key.
        /// </summary>
        private static Dictionary<string, object> ParsePartitionEnableRead(byte[] data)
        {
            Dictionary<string, object> retVal = new Dictionary<string, object>();

            retVal.Add("Type", "PARTITIONREAD");

            if (data != null && data.Length >= 1)
            {
                Dictionary<int, bool> partitionInfo = new Dictionary<int, bool>();
                // BitArray reads each byte from its least significant bit first, and byte 0 before
                // byte 1, so key 9 is bit 0 of the second byte.
                BitArray bitArray = new BitArray(data);
                for (int i = 1; i <= bitArray.Length; i++)
                {
                    partitionInfo.Add(i, bitArray[i - 1]);
                }
                retVal.Add("Data", partitionInfo);
            }

            return retVal;
        }

        /// <summary>
        /// Chooses the payload form from subsections[0], which must exist. Subsection 998 gives a
        /// lowercase hex string with no separator, so {0x00, 0x1A, 0x2B} becomes "001a2b", while
        /// 1014 and 1015 hand back the raw bytes. Any other subsection gives an empty dictionary
        /// with no "Type".
        /// </summary>
        private static Dictionary<string, object> ParseMacId(int[] subsections, byte[] data)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            if (subsections[0] == 998)
            {
                dict.Add("Data", GetbytesinConcatenatedForm(data, string.Empty));
                dict.Add("Type", "MACADDRESS");
            }
            if (subsections[0] == 1014)
            {
                dict.Add("Data", data);
                dict.Add("Type", "IP");
            }
            if (subsections[0] == 1015)
            {
                dict.Add("Data", data);
                dict.Add("Type", "Port");
            }
            return dict;
        }

        /// <summary>
        /// Reads the pair (subsections[0], subsections[1]). The first value picks the device: 0 for
        /// the panel, 460 for the communicator and any other positive value for a keypad number.
        /// The second picks the item: 1 for a type string, 2 for a firmware version, 10 for a boot
        /// version, 11 for a language version on keypads only and 5 for a market value on the panel
        /// only. Anything else, including a subsection array whose length is not two, returns an
        /// empty dictionary.
        /// </summary>
        private static Dictionary<string, object> ParseFirmwareInformation(int[] subsections, byte[] data)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            if (subsections.Length == 2)
            {
                if (subsections[0] == 0)
                {
                    if (subsections[1] == 2)
                    {
                        dict.Add("Type", "PANELFIRMWARE");
                        dict.Add("Data", ConvertBytesToVersionFormat(data));
                    }
                    else if (subsections[1] == 1)
                    {
                        dict.Add("Type", "PANELTYPE");
                        dict.Add("Data", ConvertBytesToTypeFormat(data));
                    }
                    else if (subsections[1] == 5)
                    {
                        dict.Add("Data", GetbytesinConcatenatedForm(data, ""));
                        dict.Add("Type", "MARKETID");
                    }
                    else if (subsections[1] == 10)
                    {
                        dict.Add("Type", "PANELBOOTVERSION"); //Panel bootloader version
                        dict.Add("Data", ConvertBytesToVersionFormat(data));
                    }
                }
                else if (subsections[0] == 460)
                {
                    if (subsections[1] == 2)
                    {
                        dict.Add("Type", "COMMUNICATORFIRMWARE");
                        dict.Add("Data", ConvertBytesToVersionFormat(data));
                    }
                }
                else if (subsections[0] >= 1)
                {
                    // Value 460 is taken by the branch above, so it never reaches this keypad
                    // branch; the keypad number is returned as "KeyPadNumber" beside the data.
                    if (subsections[1] == 2)
                    {
                        dict.Add("Type", "KEYPADFIRMWARE");
                        dict.Add("Data", ConvertBytesToVersionFormat(data));
                        dict.Add("KeyPadNumber", subsections[0]); //Section 900 - Read KeyPad number.
                    }
                    else if (subsections[1] == 1)
                    {
                        dict.Add("Type", "KEYPADTYPE");
                        dict.Add("Data", ConvertBytesToTypeFormat(data));
                        dict.Add("KeyPadNumber", subsections[0]); //Section 900 - Read KeyPad number.
                    }
                    // The checks for 10 and 11 are separate if statements rather than else-if, but
                    // subsections[1] holds one value, so at most one entry set is added.
                    if (subsections[1] == 10)
                    {
                        dict.Add("Type", "KEYPADBOOTVERSION"); //Keypad bootloader version
                        dict.Add("Data", ConvertBytesToVersionFormat(data));
                        dict.Add("KeyPadNumber", subsections[0]);
                    }
                    if (subsections[1] == 11)
                    {
                        dict.Add("Type", "KEYPADLANGUAGEVERSION"); //Keypad language version
                        dict.Add("Data", ConvertBytesToVersionFormat(data));
                        dict.Add("KeyPadNumber", subsections[0]);
                    }
                }
            }
            return dict;
        }

        private static string ConvertBytesToVersionFormat(byte[] data)
        {
            if (data.Length == 4)
            {
                StringBuilder sb = new StringBuilder(data.Length * 2);
                for (int i = 0; i < data.Length; i++)
                {
                    // In Eg: 02400801
                    // first data is formatted to display only ('2')
                    // other datum are padded by zero
                    string first = i == 0 ? string.Format("{0:x}", data[i]) : string.Format("{0:x2}", data[i]);
                    //Last byte need to be formatted with 3 digits.
                    //Eg. 940 , 137
                    if (i == (data.Length - 1))
                    {
                        // The last byte is already two hex digits here, so PadLeft(3) always adds
                        // exactly one leading zero, as in "01" to "001".
                        first = first.PadLeft(3, '0');
                    }
                    sb.Append(first);

                    if (i < (data.Length - 1))
                    {
                        sb.Append(".");
                    }
                }

                return sb.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// Joins every byte as two lowercase hex digits with no separator, so {0x12, 0xAB} becomes
        /// "12ab"; an empty array gives an empty string.
        /// </summary>
        private static string ConvertBytesToTypeFormat(byte[] data)
        {
            string retVal = string.Empty;

            if (data.Length != 0)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    retVal += data[i].ToString("x2");
                }
            }
            return retVal;
        }
        /// <summary>
        /// Uses the same two-digit lowercase hex form as the type format but puts the given
        /// separator between bytes, so {0x0A, 0xFF} with ":" becomes "0a:ff" and an empty separator
        /// runs them together.
        /// </summary>
        private static string GetbytesinConcatenatedForm(byte[] data, string separator)
        {
            string[] byteInHexaReprentation = Array.ConvertAll(data, p => string.Format("{0:x2}", p));
            return string.Join(separator, byteInHexaReprentation);
        }

        /// <summary>
        /// Splits the payload into count labels of equal width, data.Length / count bytes each, so
        /// count must be positive and bytes past count times that width are ignored. More than one
        /// subsection means zone labels numbered from subSections[1]. Exactly one subsection means
        /// partition labels numbered from subSections[0] minus 100, so subsection 101 gives label
        /// 1. With no subsections no "Type" is set and numbering starts at 0.
        /// </summary>
        private static Dictionary<string, object> ParseLabels(int count, int[] subSections, byte[] data)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            if (subSections.Length > 1)
            {
                dict.Add("Type", "ZONELABELS");
            }
            else if (subSections.Length == 1)
            {
                dict.Add("Type", "PARTITIONLABELS");
            }
            Dictionary<int, object> labels = new Dictionary<int, object>();
            int startIndex = 0;
            if (subSections.Length > 1)
            {
                startIndex = subSections[1];
            }
            else if (subSections.Length == 1)
            {
                startIndex = subSections[0] - 100;
            }
            // Example: 56 bytes with count 2 give two 28-byte labels at offsets 0 and 28, keyed by
            // consecutive numbers from startIndex.
            int labelLength = data.Length / count;
            for (int i = 0; i < count; i++)
            {
                byte[] label = new byte[labelLength];
                int sourceIndex = i * labelLength;
                Array.Copy(data, sourceIndex, label, 0, labelLength);
                // The section 0 write path stores each character after a zero byte, so NUL
                // characters are stripped before trimming; Encoding.ASCII turns bytes above 0x7F
                // into '?'.
                string labelText = Encoding.ASCII.GetString(label).Replace("\0", string.Empty).Trim();
                labels.Add(startIndex, labelText);
                startIndex++;
            }
            dict.Add("Data", labels);
            return dict;
        }

        /// <summary>
        /// Builds a map from a number to a map of flags keyed 1 upward, with the numbers starting
        /// at subSections[0]. Without any subsection, the result carries an empty "Data" map.
        /// </summary>
        private static Dictionary<string, object> ParseOutputAssignments(int count, int[] subSections, byte[] data)
        {
            Dictionary<int, Dictionary<int, bool>> outputAssignments = new Dictionary<int, Dictionary<int, bool>>();
            Dictionary<string, object> dict = new Dictionary<string, object>();
            int frameLength = 4;

            if (subSections.Length > 0)
            {
                int firstSectionNumber = subSections[0];
                // A 164-byte payload is read as 41 frames of 4 bytes, each giving 32 flags. The
                // frame at offset i gets key firstSectionNumber + i / 4, because ((i + 4) / 4) - 1
                // equals i / 4. Example: with first number 5, offset 8 maps to key 7.
                if (data.Length == 164)
                {
                    //The panel sends an array with 4 bytes length in many times without subsection. So it needs to be split into sub-array and format correctly the output partition assignment.
                    for (int i = 0; i < data.Length; i += frameLength)
                    {
                        byte[] subarray = new byte[frameLength];
                        Array.Copy(data, i, subarray, 0, frameLength);
                        // BitArray takes the frame byte by byte from the least significant bit, so
                        // flag 9 is bit 0 of the frame's second byte.
                        BitArray bitArray = new BitArray(subarray);
                        Dictionary<int, bool> assignments = new Dictionary<int, bool>();
                        for (int j = 0; j < bitArray.Length; j++)
                        {
                            bool isAssigned = bitArray[j];
                            assignments.Add(j + 1, isAssigned);
                        }
                        outputAssignments.Add(firstSectionNumber + (((i + frameLength) / frameLength) - 1), assignments);
                    }
                }
                else
                {
                    // Any other length is read one byte per entry, keyed firstSectionNumber + i,
                    // with the flag order given by MessageHelper.ConvertByteToBitMask.
                    for (int i = 0; i < data.Length; i++)
                    {
                        bool[] byteArray = MessageHelper.ConvertByteToBitMask(data[i]);
                        Dictionary<int, bool> dataDuple = new Dictionary<int, bool>();
                        for (int j = 0; j < byteArray.Length; j++)
                        {
                            bool byteValue = byteArray[j];
                            dataDuple.Add(j + 1, byteValue);
                        }
                        outputAssignments.Add(firstSectionNumber + i, dataDuple);
                    }
                }
            }
            dict.Add("Type", "OUTPUTASSIGNMENT");
            dict.Add("Data", outputAssignments);
            return dict;
        }

        /// <summary>
        /// Maps each byte to an OutputTypes name. Keys come from the subsection list while it lasts
        /// and then count up from the last one, so subsections {3, 7} with four bytes give keys 3,
        /// 7, 8 and 9. A repeated key makes Dictionary.Add throw ArgumentException, and with no
        /// subsections "Data" is empty.
        /// </summary>
        private static Dictionary<string, object> ParseOutputTypes(int sectionNumber, int[] subsections, int count, int index, byte[] data)
        {
            if (data == null)
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing output types");
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            Dictionary<int, string> outputTypes = new Dictionary<int, string>();
            dict.Add("Type", "OUTPUTTYPE");
            int number = 0;
            if (subsections.Length > 0)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    number = i < subsections.Length ? subsections[i] : number + 1;
                    OutputTypes outputType = (OutputTypes)data[i];
                    outputTypes.Add(number, outputType.ToString());
                }
            }
            dict.Add("Data", outputTypes);
            return dict;
        }

        /// <summary>
        /// Reads an even-length payload as two bytes (16 flags) per output and an odd-length one as
        /// one byte (8 flags) per output, so six bytes give three outputs and five bytes give five.
        /// Keys follow the same subsection-then-count-up rule as output types. Each
        /// OutputAttributesIndex value is a 1-based position into the flag list, and values above
        /// the list length are left out, so odd-length data yields only attributes numbered 1 to 8.
        /// </summary>
        private static Dictionary<string, object> ParseOutputAttributes(int sectionNumber, int[] subsections, int count, int index, byte[] data)
        {
            if (data == null)
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing output types");
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            Dictionary<int, Dictionary<string, object>> outputAttributes = new Dictionary<int, Dictionary<string, object>>();
            dict.Add("Type", "OUTPUTATTRIBUTE");
            int number = 0;
            Dictionary<string, object> attributes = null;
            if (subsections.Length > 0)
            {

                bool isEven = (data.Length % 2) == 0;
                int arrayLength = isEven ? (data.Length / 2) : data.Length;
                for (int i = 0; i < arrayLength; i++)
                {
                    // Exceptions raised while building one output's flags are caught here, so they
                    // do not end the parse of the remaining outputs.
                    try
                    {
                        number = i < subsections.Length ? subsections[i] : number + 1;
                        List<bool> outputAttriArray = new List<bool>();
                        // For odd-length data, i indexes the byte directly; for even-length data,
                        // the output's two bytes sit at 2i and 2i + 1.
                        bool[] bitArray = MessageHelper.ConvertByteToBitMask(data[isEven ? i * 2 : i]);
                        outputAttriArray.AddRange(bitArray);
                        if (isEven)
                        {
                            bool[] bitArrayBackup = MessageHelper.ConvertByteToBitMask(data[i * 2 + 1]);
                            outputAttriArray.AddRange(bitArrayBackup);
                        }
                        attributes = new Dictionary<string, object>();
                        foreach (int attributeIndex in Enum.GetValues(typeof(OutputAttributesIndex)))
                        {
                            OutputAttributesIndex outputAttributesindex = (OutputAttributesIndex)attributeIndex;
                            if (attributeIndex <= outputAttriArray.Count)
                            {
                                attributes.Add(outputAttributesindex.ToString(), outputAttriArray[attributeIndex - 1]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string message = ex.Message;
                    }
                    if (attributes != null)
                    {
                        outputAttributes.Add(number, attributes);
                    }
                }
            }
            dict.Add("Data", outputAttributes);
            return dict;
        }

        private static Dictionary<string, object> ParsePartitionSelectionMaskData(byte[] data)
        {
            Dictionary<string, object> facpartitionMask = null;

            facpartitionMask = new Dictionary<string, object>();
            facpartitionMask.Add("Type", "PanelEnableMask");

            if (data == null || data.Length > 1)
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing partition selection mask");
            }

            List<int> partitions = new List<int>();
            for (int i = 0; i < 8; i++)
            {
                int mask = 1 << i;
                if ((data[0] & mask) == mask)
                {
                    partitions.Add(i + 1);
                }
            }
            facpartitionMask.Add("Data", partitions);
            return facpartitionMask;
        }

        /// <summary>
        /// Needs exactly three bytes, read in the fixed order entry delay 1, entry delay 2, exit
        /// delay 1, and throws InvalidProtocolDataException for null or any other length. Each
        /// delay stays a raw byte value, and the first subsection, when present, is reported as
        /// "Partition". SetSystemTimerData writes the same three-byte order.
        /// </summary>
        private static Dictionary<string, object> ParseSystemTimers(int[] subSections, byte[] data)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("Type", "SYSTEMTIMER");
            if (data == null || data.Length != 3)
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing system timers");
            }

            Dictionary<string, object> systemTimerInfo = new Dictionary<string, object>
            {
                { "EntryDelay1", data[0] },
                {"EntryDelay2", data[1] },
                { "ExitDelay1", data[2] }
            };

            if (subSections.Length != 0)
            {
                int partitionID = subSections[0];
                systemTimerInfo.Add("Partition", partitionID);
            }
            dict.Add("Data", systemTimerInfo);
            return dict;
        }

        /// <summary>
        /// Maps each byte to a ZoneDefinitions name. With subsections, zone keys follow the
        /// subsection list and then count up from its last entry, so subsections {4, 9} with three
        /// bytes give zones 4, 9 and 10. Without them, the first zone is ((sectionNumber - 1) * 16)
        /// + 1 + index. DecodeSectionData sends only section 1 here, so this is index + 1, and
        /// index 4 with three bytes gives zones 5, 6 and 7.
        /// </summary>
        private static Dictionary<string, object> ParseZoneDefinitionData(int sectionNumber, int[] subsections, int count, int index, byte[] data)
        {
            if (data == null)
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing zone definitions");
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            Dictionary<int, string> zoneDefinitions = new Dictionary<int, string>();
            dict.Add("Type", "ZONEDEFINITION");
            int number = 0;
            if (subsections.Length > 0)
            {
                // If Subsections are not null, we have to loop Subsections array and return only Zones(Subsection) and Definitions(Data) array that are returned from panel.
                for (int i = 0; i < data.Length; i++)
                {
                    number = i < subsections.Length ? subsections[i] : number + 1;
                    ZoneDefinitions zoneDefinition = (ZoneDefinitions)data[i];
                    zoneDefinitions.Add(number, zoneDefinition.ToString());
                }
            }
            else
            {
                //subsections will be null when call is made for General Enrollment operation, where all attribute of zone definition is needed.
                number = ((sectionNumber - 1) * 16) + 1 + index;
                foreach (byte converted in data)
                {
                    ZoneDefinitions zoneDefinition = (ZoneDefinitions)converted;
                    zoneDefinitions.Add(number, zoneDefinition.ToString());
                    number++;
                }
            }
            dict.Add("Data", zoneDefinitions);
            return dict;
        }

        /// <summary>
        /// With subsections, exactly 64 bytes and count 32, only every second byte starting at
        /// offset 1 is kept, keyed (i + 1) / 2, so offset 1 maps to 1 and offset 63 to 32. In every
        /// other case each byte is keyed by its 1-based position, and the subsection values
        /// themselves are never used as keys. Without subsections "Data" is empty. Values stay raw
        /// integers rather than enum names.
        /// </summary>
        private static Dictionary<string, object> ParseVirtualZoneDefinitionData(int sectionNumber, int[] subsections, int count, int index, byte[] data)
        {
            if (data == null)
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing virtual zone definitions");
            }
            Dictionary<string, object> dict = new Dictionary<string, object>();
            Dictionary<int, int> virtualZoneDefinitions = new Dictionary<int, int>();
            dict.Add("Type", "VIRTUALZONEDEFINITION");
            if (subsections.Length > 0)
            {
                //RUI VZ get command may return upto 64 bytes - get only the Virtual Zone Types(last 32 bytes).
                if (data.Length == 64 && count == 32)
                {
                    for (int i = 1; i < data.Length; i += 2)
                    {
                        virtualZoneDefinitions.Add((i + 1) / 2, data[i]);
                    }
                }
                else
                {
                    for (int i = 0; i < data.Length; i++)
                    {
                        virtualZoneDefinitions.Add(i + 1, data[i]);
                    }
                }
            }

            dict.Add("Data", virtualZoneDefinitions);
            return dict;
        }

        /// <summary>
        /// Requires at least count * 2 bytes and reads two bytes per zone, low byte first, as 16
        /// flags. Each ZoneAttributesIndex value is a 1-based position into those flags, so the
        /// values must stay between 1 and 16. With subsections, keys follow the usual
        /// subsection-then-count-up rule over data.Length / 2 zones.
        /// </summary>
        private static Dictionary<string, object> ParseZoneAttributesData(int sectionNumber, int[] subsections, int count, int index, byte[] data)
        {
            if (data == null || (data.Length < (count * 2)))
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing zone attributes");
            }

            Dictionary<string, object> dict = new Dictionary<string, object>();
            Dictionary<int, Dictionary<string, object>> zoneAttributes = new Dictionary<int, Dictionary<string, object>>();
            dict.Add("Type", "ZONEATTRIBUTE");
            int number = 0;
            if (subsections.Length > 0)
            {
                // If Subsections are not null, we have to loop Subsections array and return only Zones(Subsection) and Attributes(Data) array that are returned from panel.
                for (int i = 0; i < (data.Length / 2); i++)
                {
                    number = i < subsections.Length ? subsections[i] : number + 1;
                    bool[] byteArrayLowerBit = MessageHelper.ConvertByteToBitMask(data[i * 2]);
                    bool[] byteArrayHigherBit = MessageHelper.ConvertByteToBitMask(data[i * 2 + 1]);
                    List<bool> zoneAttriArray = new List<bool>();
                    zoneAttriArray.AddRange(byteArrayLowerBit);
                    zoneAttriArray.AddRange(byteArrayHigherBit);

                    Dictionary<string, object> attributes = new Dictionary<string, object>();
                    foreach (int attributeIndex in Enum.GetValues(typeof(ZoneAttributesIndex)))
                    {
                        ZoneAttributesIndex zoneAttributesindex = (ZoneAttributesIndex)attributeIndex;
                        attributes.Add(zoneAttributesindex.ToString(), zoneAttriArray[attributeIndex - 1]);
                    }
                    zoneAttributes.Add(number, attributes);
                }
            }
            else
            {
                //subsections will be null when call is made for General Enrollment operation, where all attribute of zone definition is needed.
                number = sectionNumber + index - 100;
                // Without subsections, only the first two bytes are read, for a single zone keyed
                // sectionNumber + index - 100. For section 2, the only section routed here, index
                // 103 gives zone 5.
                bool[] byteArrayLowerBit = MessageHelper.ConvertByteToBitMask(data[0]);
                bool[] byteArrayHigherBit = MessageHelper.ConvertByteToBitMask(data[1]);
                List<bool> zoneAttriArray = new List<bool>();
                zoneAttriArray.AddRange(byteArrayLowerBit);
                zoneAttriArray.AddRange(byteArrayHigherBit);

                Dictionary<string, object> attributes = new Dictionary<string, object>();
                foreach (int attributeIndex in Enum.GetValues(typeof(ZoneAttributesIndex)))
                {
                    ZoneAttributesIndex zoneAttributesindex = (ZoneAttributesIndex)attributeIndex;
                    attributes.Add(zoneAttributesindex.ToString(), zoneAttriArray[attributeIndex - 1]);
                }
                zoneAttributes.Add(number, attributes);
            }
            dict.Add("Data", zoneAttributes);
            return dict;
        }

        /// <summary>
        /// Partition is sectionNumber - 200 when subsections are present, so section 201 maps to
        /// partition 1 and 202 to partition 2; without subsections partition stays 1. Every flag
        /// from ConvertByteToBitMask takes the next zone number, so numbering runs on across bytes
        /// from the computed start zone.
        /// </summary>
        private static Dictionary<string, object> ParseZoneAssignmentsData(int sectionNumber, int[] subsections, byte[] data)
        {
            if (data == null)
            {
                throw new InvalidProtocolDataException("Invalid length of data for parsing zone attributes");
            }
            int zonenumber = 0;//always between 1-96
            int subsectionEquivalent = 0;
            int partition = 1;
            if (subsections.Length > 0)
            {
                //Hardcoded 201 to 232 are the sections to get zoneassignment for each 8 zones, ie section 201 for zones 1 to 8, 202 for 9 to 16 and so on.
                //Subsection numbers returned are equivalent to the zone numbers
                partition = sectionNumber - 201 + 1;
                subsectionEquivalent = 1;//subsection->zonenum translation.
                // With subsections, the start zone comes from the first subsection only:
                // subsection 3 gives (3 - 1) * 8 + 1 = 17, and later subsections are ignored.
                zonenumber = (subsections[0] - subsectionEquivalent) * 8 + 1;
            } 
            else
            {
                subsectionEquivalent = 201;//Assumed sectionNumber-> subsection-> zonenum translation.
                // Without subsections the start zone comes from the section. For example, section
                // 202 starts at zone 9.
                zonenumber = (sectionNumber - subsectionEquivalent) * 8 + 1;
            }
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("Type", "ZONEASSIGNMENTS");
            Dictionary<int, bool> dataDuple = new Dictionary<int, bool>();
            for (int i = 0; i < data.Length; i++)
            {
                bool[] array = MessageHelper.ConvertByteToBitMask(data[i]);
                foreach (bool isAssigned in array)
                {
                    dataDuple.Add(zonenumber, isAssigned);
                    zonenumber++;
                }
            }
            dict.Add("Partition", partition);
            dict.Add("Data", dataDuple);
            return dict;
        }

        /// <summary>
        /// Dispatches on the section number and casts dataDictionary["SectionWriteData"] to the
        /// type that section needs, so a value of another type throws InvalidCastException.
        /// Branches that index the key without a ContainsKey check throw KeyNotFoundException when
        /// it is missing. Sections 201 to 232 are handled before the switch. Sections with no
        /// matching case, and branches whose data is missing or of the wrong shape, return null.
        /// </summary>
        public static byte[] DecodeSectionWriteDataToByteArray(Dictionary<string, object> dataDictionary, int sectionNumber, int partition = 0)
        {
            byte[] data = null;
            //Section 201 - 232 - Always have to pass sub-sections to write Partition to Zone Assignments.
            //Each Sections denote Zonenumbers 1-8,9-16, etc till 233-240.
            if (sectionNumber > 200 && sectionNumber < 233)
            {
                // Expects a Dictionary<string, int[]> whose "Zones" entry lists zone positions 1
                // to 8 within the section's group of eight.
                return SetPartitionToZoneAssignmentData((Dictionary<string, int[]>)dataDictionary["SectionWriteData"]);
            }

            switch (sectionNumber)
            {
                case 1:
                    return SetZoneDefinitionData((ZoneDefinitions[])dataDictionary["SectionWriteData"]);
                case 2:
                    return SetZoneAttributesData((Dictionary<ZoneAttributesIndex, object>)dataDictionary["SectionWriteData"]);
                case 5:
                    return SetSystemTimerData((Dictionary<string, int>)dataDictionary["SectionWriteData"]);
                case 0:
                    // A present "IsPartitionLabel" key selects 14 characters whatever its value;
                    // otherwise 28 characters are written.
                    int labelLength = 0;
                    if (dataDictionary.ContainsKey("IsPartitionLabel"))
                    {
                        labelLength = 14;
                    }
                    else
                    {
                        labelLength = 28;
                    }

                    if (dataDictionary.ContainsKey("SectionWriteData"))
                    {
                        // Each character takes two bytes, a zero byte and then the character code,
                        // so a 14-character partition label fills 28 bytes. Example: "Hall" gives
                        // 0,'H',0,'a',0,'l',0,'l' followed by ten pairs of 0 and 32, a space. Text
                        // longer than the label is cut off, and a character above 255 makes
                        // Convert.ToByte throw OverflowException. Without "SectionWriteData" the
                        // result stays null.
                        byte[] labelData = new byte[labelLength * 2];
                        char[] chars = dataDictionary["SectionWriteData"].ToString().ToCharArray();

                        int m = 0;

                        for (int k = 0; k < labelLength; k++)
                        {
                            labelData[m++] = 0;

                            if (k < chars.Length)
                            {
                                labelData[m++] = Convert.ToByte(chars[k]);
                            }
                            else
                            {
                                labelData[m++] = 32;
                            }
                        }
                        data = labelData;
                    }
                    break;
                case 7:
                    // Casts to Dictionary<string, int[]> and passes its "Partitions" list to
                    // MessageHelper.BitMaskArrayFromIntegerArray for packing.
                    return MessageHelper.BitMaskArrayFromIntegerArray(((Dictionary<string, int[]>)dataDictionary["SectionWriteData"])["Partitions"]);
                case 9:
                    return SetOutputTypeData((OutputTypes[])dataDictionary["SectionWriteData"]);
                case 10:
                    return SetOutputAttributeData((Dictionary<OutputAttributesIndex, object>)dataDictionary["SectionWriteData"]);
                case 11:
                    if (dataDictionary.ContainsKey("SectionWriteData"))
                    {
                        // Only a single-element int array is written; a longer array or a
                        // non-array value leaves the result null. The byte cast keeps the low
                        // eight bits in an unchecked context, so 300 becomes 44.
                        int[] writeData = dataDictionary["SectionWriteData"] as int[];
                        if (writeData != null && writeData.Length == 1)
                        {
                            int keypadType = writeData[0];
                            data = new byte[1];
                            data[0] = (byte)keypadType;
                        }
                    }
                    break;
                case 310:
                    if (dataDictionary.ContainsKey("SectionWriteData"))
                    {
                        byte[] dataOutput = new byte[1];
                        // Convert.ToInt32 accepts boxed numbers and numeric strings alike; the
                        // byte cast then keeps only the low eight bits.
                        int holdoffTime = Convert.ToInt32(dataDictionary["SectionWriteData"]);
                        dataOutput[0] = (byte)holdoffTime;
                        return dataOutput;
                    }
                    break;
                case 560:
                    return SetVirtualZoneData((int[])dataDictionary["SectionWriteData"]);
                case 851:
                    // The subsection comes from dataDictionary["SubSection"], which must be an
                    // int[], and only its first element selects the field.
                    switch (((int[])dataDictionary["SubSection"])[0])
                    {
                        case 1014:
                            if (dataDictionary.ContainsKey("SectionWriteData"))//IP Data
                            {
                                string[] strIPDataArray = dataDictionary["SectionWriteData"].ToString().Split(Convert.ToChar("."));
                                byte[] byteIPArray = new byte[strIPDataArray.Length];
                                for (int n = 0; n < strIPDataArray.Length; n++)
                                {
                                    int intval;
                                    int.TryParse(strIPDataArray[n], out intval);
                                    byteIPArray[n] = (byte)intval;
                                }
                                return byteIPArray;
                            }
                            break;
                        case 1015:
                            if (dataDictionary.ContainsKey("SectionWriteData"))//Port Data
                            {
                                // Reads the text as hex digit pairs, so "1F90" gives {0x1F, 0x90}.
                                // Split drops a trailing odd digit, and a non-hex pair makes
                                // Convert.ToByte throw FormatException.
                                string[] strByteArray = Split(dataDictionary["SectionWriteData"].ToString(), 2).ToArray();//Convert 4 Bytes hex to ASCII hex representation
                                byte[] byteArray = new byte[strByteArray.Length];
                                for (int port = 0; port < strByteArray.Length; port++)
                                {
                                    byteArray[port] = Convert.ToByte(strByteArray[port], 16);//2 digit input hex to 2 byte ASCII representation.
                                }
                                return byteArray;
                            }
                            break;
                        case 1016:
                            if (dataDictionary.ContainsKey("SectionWriteData")) //CommType Data - Internal(1), GSM(2), GPRS(3) & Both(4)
                            {
                                // The value must be a boxed int, because unboxing with (int)
                                // throws InvalidCastException for any other boxed type, such as a
                                // long or a byte.
                                return new byte[] { (byte)(int)dataDictionary["SectionWriteData"] };
                            }
                            break;
                        case 1017:
                            if (dataDictionary.ContainsKey("SectionWriteData"))//PrimaryCommPath - CommTypePrimary(1), CommTypeBackup(2)
                            {
                                return new byte[] { (byte)(int)dataDictionary["SectionWriteData"] };
                            }
                            break;
                        default:
                            // Subsections 1061 to 1092 take a string that GetBytes turns into a
                            // fixed 32-byte field; any other subsection returns null.
                            if (((int[])dataDictionary["SubSection"])[0] >= 1061 && ((int[])dataDictionary["SubSection"])[0] <= 1092)
                            {
                                return GetBytes((string)dataDictionary["SectionWriteData"]);
                            }
                            break;
                    }
                    break;
                case 200:
                    if (dataDictionary.ContainsKey("SectionWriteData"))
                    {
                        // Section 200 passes the caller's byte array through as it is, with no
                        // length checks.
                        data = (byte[])dataDictionary["SectionWriteData"];
                    }
                    break;
            }
            return data;
        }

        /// <summary>
        /// Cuts the string into whole chunks only, because the count is str.Length / chunkSize, so
        /// "ABCDE" with size 2 gives "AB" and "CD" and drops "E". The sequence is lazy, so
        /// Substring runs when it is enumerated, as the ToArray call above does.
        /// </summary>
        private static IEnumerable<string> Split(string str, int chunkSize)
        {
            return Enumerable.Range(0, str.Length / chunkSize)
                .Select(i => str.Substring(i * chunkSize, chunkSize));
        }

        /// <summary>
        /// Copies the UTF-16 chars into a byte buffer and keeps every even-indexed byte, which on a
        /// little-endian host is the low byte of each char, so characters above 0xFF lose their
        /// high byte. The result is always 32 bytes, padded with 0x20 spaces: "AB" gives 0x41, 0x42
        /// and thirty 0x20 bytes. Text longer than 32 characters makes CopyTo throw
        /// ArgumentException.
        /// </summary>
        private static byte[] GetBytes(string str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            byte[] shrt = new byte[bytes.Length / 2];
            for (int i = 0; i < bytes.Length / 2; i++)
            {
                shrt[i] = bytes[2 * i];
            }

            byte[] result = new byte[32];
            shrt.CopyTo(result, 0);
            for (int i = shrt.Length; i < 32; i++)
            {
                result[i] = 0x20;
            }
            return result;
        }

        /// <summary>
        /// Sets bit zone - 1 of a single byte for each listed zone, so {1, 3} gives 0x05 and a
        /// repeated zone sets the same bit again. A null list returns null, and more than eight
        /// entries throw InvalidProtocolDataException.
        /// </summary>
        private static byte[] SetPartitionToZoneAssignmentData(Dictionary<string, int[]> dataDictionary)
        {
            int[] selectedZones = dataDictionary["Zones"];
            if (selectedZones == null)
            {
                return null;
            }
            if (selectedZones.Length > 8)
            {
                throw new InvalidProtocolDataException("Wrong number of zones");
            }
            byte[] data = new byte[1];
            foreach (int zone in selectedZones)
            {
                byte mask = 0x01;
                mask = (byte)(mask << (zone - 1));
                data[0] = (byte)(data[0] | mask);
            }
            return data;
        }

        /// <summary>
        /// Writes EntryDelay1, EntryDelay2 and ExitDelay1 in that fixed order, the same order
        /// ParseSystemTimers reads. A null or empty dictionary returns null, and one missing any of
        /// the three keys throws InvalidProtocolDataException naming the first key missing. Each
        /// int is cast to byte, keeping its low eight bits.
        /// </summary>
        private static byte[] SetSystemTimerData(Dictionary<string, int> systemTimerInfo)
        {
            if (systemTimerInfo == null || systemTimerInfo.Count <= 0)
            {
                return null;
            }
            int count = 0;
            byte[] data = new byte[systemTimerInfo.Count];
            if (systemTimerInfo.ContainsKey("EntryDelay1"))
            {
                data[count++] = (byte)systemTimerInfo["EntryDelay1"];
            }
            else
            {
                throw new InvalidProtocolDataException("EntryDelay1 value not available!");
            }
            if (systemTimerInfo.ContainsKey("EntryDelay2"))
            {
                data[count++] = (byte)systemTimerInfo["EntryDelay2"];
            }
            else
            {
                throw new InvalidProtocolDataException("EntryDelay2 value not available!");
            }
            if (systemTimerInfo.ContainsKey("ExitDelay1"))
            {
                data[count] = (byte)systemTimerInfo["ExitDelay1"];
            }
            else
            {
                throw new InvalidProtocolDataException("ExitDelay value not available!");
            }
            return data;
        }

        /// <summary>
        /// Writes one byte per zone definition in array order, taken from each enum's numeric
        /// value; an empty array returns null.
        /// </summary>
        private static byte[] SetZoneDefinitionData(ZoneDefinitions[] zoneDefinitions)
        {
            if (zoneDefinitions.Length == 0)
            {
                return null;
            }
            byte[] data = new byte[zoneDefinitions.Length];
            int counter = 0;
            int index = 0;
            foreach (ZoneDefinitions definition in zoneDefinitions)
            {
                data[index++] = (byte)definition;
                counter++;
            }
            if (counter < zoneDefinitions.Length)
            {
                throw new ArgumentOutOfRangeException(string.Format("Zone definitions are invalid"));
            }
            return data;
        }

        /// <summary>
        /// Writes each int as one byte in array order, keeping its low eight bits; an empty array
        /// returns null.
        /// </summary>
        private static byte[] SetVirtualZoneData(int[] virtualZoneData)
        {
            if (virtualZoneData.Length == 0)
            {
                return null;
            }
            byte[] data = new byte[virtualZoneData.Length];

            int index = 0;
            foreach (int zoneType in virtualZoneData)
            {
                data[index++] = (byte)zoneType;
            }
            return data;
        }

        /// <summary>
        /// Writes one byte per OutputTypes value in array order, the same way zone definitions are
        /// written, and returns null for an empty array.
        /// </summary>
        private static byte[] SetOutputTypeData(OutputTypes[] outputTypes)
        {
            if (outputTypes.Length == 0)
            {
                return null;
            }
            byte[] data = new byte[outputTypes.Length];
            int counter = 0;
            int index = 0;
            foreach (OutputTypes type in outputTypes)
            {
                data[index++] = (byte)type;
                counter++;
            }
            if (counter < outputTypes.Length)
            {
                throw new ArgumentOutOfRangeException(string.Format("Output types are invalid"));
            }
            return data;
        }

        /// <summary>
        /// Packs attributes into two bytes by their 1-based OutputAttributesIndex number. Numbers 1
        /// to 8 set bit number - 1 of the first byte, and 9 and above set bit number - 9 of the
        /// second. Example: key 3 true gives 0x04 in byte 0, and key 10 true gives 0x02 in byte 1.
        /// A false value sets nothing, so attributes left out of the dictionary are written as
        /// cleared. Convert.ToBoolean counts a bool, a nonzero number or the text "True" as set.
        /// </summary>
        private static byte[] SetOutputAttributeData(Dictionary<OutputAttributesIndex, object> outputAttributes)
        {
            if (outputAttributes == null || outputAttributes.Count <= 0)
            {
                return null;
            }
            byte[] data = new byte[2];
            data[0] = 0x00;
            data[1] = 0x00;
            int bit = 1;
            foreach (KeyValuePair<OutputAttributesIndex, object> dynamicOutputAttribIndex in outputAttributes)
            {
                if (Convert.ToBoolean(dynamicOutputAttribIndex.Value))
                {
                    bit = 1;
                }
                else
                {
                    bit = 0;
                }
                var keyValue = (int)dynamicOutputAttribIndex.Key;
                if (keyValue < 9)
                {
                    bit = bit << (keyValue - 1);
                    data[0] = (byte)(data[0] | bit);
                }
                else
                {
                    keyValue = keyValue - 8;
                    bit = bit << (keyValue - 1);
                    data[1] = (byte)(data[1] | bit);
                }
            }
            return data;
        }

        /// <summary>
        /// Packs zone attributes into two bytes the same way. ZoneAttributesIndex numbers 1 to 8
        /// map to bits 0 to 7 of the first byte, and numbers from 9 up map, less 8, to the second.
        /// Example: number 12 true gives 0x08 in byte 1. IsPulsedOrSteady and IsAudible must hold
        /// PulsedOrSteady and AudibleOrSilent values, which count as set when nonzero; other values
        /// go through Convert.ToBoolean.
        /// </summary>
        private static byte[] SetZoneAttributesData(Dictionary<ZoneAttributesIndex, object> zoneAttributes)
        {
            if (zoneAttributes == null || zoneAttributes.Count <= 0)
            {
                return null;
            }
            byte[] data = new byte[2];
            foreach (KeyValuePair<ZoneAttributesIndex, object> attribute in zoneAttributes)
            {
                int keyValue = (int)attribute.Key;
                bool isTrue;
                if (keyValue > 0 && keyValue < 9)
                {
                    if (attribute.Key == ZoneAttributesIndex.IsPulsedOrSteady)
                    {
                        // Unboxing to the enum needs the stored object to be that enum or its
                        // underlying type, so a boxed bool here throws InvalidCastException.
                        isTrue = (int)(PulsedOrSteady)zoneAttributes[attribute.Key] != 0;
                    }
                    else if (attribute.Key == ZoneAttributesIndex.IsAudible)
                    {
                        isTrue = (int)(AudibleOrSilent)zoneAttributes[attribute.Key] != 0;
                    }
                    else
                    {
                        isTrue = Convert.ToBoolean(zoneAttributes[attribute.Key]);
                    }
                    if (isTrue)
                    {
                        data[0] |= (byte)(1 << (keyValue - 1));
                    }
                    else
                    {
                        data[0] |= (byte)(0 << (keyValue - 1));
                    }
                }
                else
                {
                    keyValue = keyValue - 8;
                    isTrue = Convert.ToBoolean(zoneAttributes[attribute.Key]);
                    if (isTrue)
                    {
                        data[1] |= (byte)(1 << (keyValue - 1));
                    }
                    else
                    {
                        data[1] |= (byte)(0 << (keyValue - 1));
                    }
                }
            }
            return data;
        }
    }
}
