/*
 * Parses a status reply from the panel into numbered lists of zones, outputs, areas and RIOs with
 * their raw status bytes, and builds a fixed reply of three bytes. ParseData checks the second
 * byte for the success code 85, then walks the processed hex string entry by entry. A full entry's
 * 16-bit address range picks the device kind, and a short entry extends the kind seen last. A
 * second pass rewrites the raw numbers as running totals turned into event-style numbers or
 * reserved codes. The arrays and per-kind counts are returned under fixed keys.
 */
namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    using System.Collections.Generic;
    using GalaxyProtocolLibrary.Common;

    /// <summary>
    /// The parsed result lives in the same field that Parameter reads and writes. A call to
    /// ParseData therefore replaces whatever a caller set before.
    /// </summary>
    public class StatusRequestResponse : ProtocolMessageBase
    {
        /// <summary>
        /// Panel model code read only by the RIO passes. It decides whether the first RIO number
        /// gets a base of 100 or 200. Any value other than 2, 3 or 4 keeps the base at 100. It must
        /// be set before ParseData runs.
        /// </summary>
        public int PanelModelnumber = 1;

        const int ZonesPerLine = 128;
        const int RiosPerLine = 16;
        /// <summary>
        /// Eight zones per RIO. A zone's RIO index is nZone / 8 and its position within the RIO is
        /// nZone % 8, so zone 20 sits on RIO 2 at position 4.
        /// </summary>
        const int ZonesPerRio = 8;
        /// <summary>
        /// Four outputs per RIO, used the same way for outputs. Output 5 sits on RIO 1 at position
        /// 1.
        /// </summary>
        const int OutputsPerRio = 4;
        const int OutputsPerLine = 64;


        /// <summary>
        /// Holds whatever Parameter was given until ParseData runs. ParseData overwrites it with a
        /// fresh dictionary on every call.
        /// </summary>
        private Dictionary<string, object> dictionaryParameter;
        
        public override object Parameter
        {
            get
            {
                return this.dictionaryParameter;
            }

            set
            {
                // Only a Dictionary<string, object> or null can be assigned. Any other object
                // throws InvalidCastException here.
                this.dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        public override bool IsAckNeeded => false;
        
        /// <summary>
        /// Returns one of three shapes, and callers must handle all three. An empty dictionary
        /// comes back when the input is null, shorter than three bytes, not a success reply, or has
        /// fewer than four bytes between header and last byte. Null comes back when the processed
        /// string is under 10 characters, the first address is above 4095, a list fills its array,
        /// or a full entry lacks its status byte. Otherwise the filled dictionary is returned.
        /// </summary>
        public override Dictionary<string, object> ParseData(byte[] receivedData, ref object protocolLayerContext)
        {
            // A new dictionary on every call, so the Add calls at the end never meet a key left
            // over from an earlier parse.
            this.dictionaryParameter = new Dictionary<string, object>();
            // Fewer than three bytes cannot hold the two header bytes plus the trailing byte that
            // the slicing below drops. Two bytes would make the Substring length negative and
            // throw, so an empty result is returned instead.
            if (receivedData == null || receivedData.Length < 3)
            {
                return this.dictionaryParameter;
            }
            string rawData = Helper.ToString(receivedData, receivedData.Length);

            // Keeps exactly two characters per received byte. From here on, offsets count hex
            // digits, and byte n starts at character 2n.
            rawData = rawData.Substring(0, receivedData.Length * 2);
            string commandType = rawData.Substring(2, 2);
            // Everything after the first two bytes, minus the last byte. A 6-byte reply has 12
            // characters, so this takes Substring(4, 6): the middle three bytes.
            string commandTypeResult = rawData.Substring(4, rawData.Length - 6);

            // commandType != "85" means failure.
            // Command success = "11 85"
            // Command failed = "11 00"
            // We enter the if-block only if the command was successful.
            if ((commandType == "85") && (!commandTypeResult.Equals(string.Empty)))
            {
                // A success reply whose middle part is shorter than 8 characters (four bytes)
                // skips all parsing and returns the empty dictionary.
                if ((commandType == "85") && (!string.IsNullOrEmpty(commandTypeResult)) && (commandTypeResult.Length >= 8))
                {
                    // String data = 1100 85 04 04 40 38 56 20 4108012000080 4108793000010 4108150700010 4109020100080 4153590000050 4153590800040 4153586000040 2008500000040 2009900000040 0000016067070020102246
                    string strData = Helper.ProcessResponseMessageString(rawData);
                    // Helper.ProcessResponseMessageString is given the whole raw reply. The first
                    // full entry needs 10 characters (a 4-character prefix, a 4-digit address and
                    // a 2-digit status), so anything shorter returns null before any index is
                    // read.
                    if (strData == null || strData.Length < 10)
                    {
                        return null;
                    }

                    // "0000000000000000000000000000000000000000000000000000000000000000"
                    string message = strData.Substring(0, 4);
                    // Remembers the kind of the last full entry. A short entry later in the string
                    // is filed under this kind, so it must be set before any short entry is read.
                    string device = string.Empty;
                    string result = string.Empty;

                    // zone;
                    int nZoneCount = 0;
                    // Each device kind keeps a number array and a status array, filled in order
                    // from index 0 with no gaps. The count beside them is the next free slot. A
                    // count reaching the array length makes ParseData return null instead of
                    // writing past the end.
                    string[] ZoneNumber = new string[525];
                    string[] ZoneNumberCheckFirstZone = new string[525];
                    string[] ZoneStatus = new string[525];

                    // line 0 zone;
                    int nZoneCountOfLine0 = 0;
                    string[] ZoneNumberOfLine0 = new string[525];
                    string[] ZoneNumberCheckFirstZoneOfLine0 = new string[525];
                    string[] ZoneStatusOfLine0 = new string[525];

                    // area;
                    int nAreaCount = 0;
                    string[] AreaNumber = new string[35];
                    string[] AreaNumberCheckFirstArea = new string[35];
                    string[] AreaStatus = new string[35];

                    // output;
                    int nOutputCount = 0;
                    string[] OutputNumber = new string[265];
                    string[] OutputNumberCheckFirstOutput = new string[265];
                    string[] OutputStatus = new string[265];

                    // output;
                    int nOutputCountOfLine0 = 0;
                    string[] OutputNumberOfLine0 = new string[265];
                    string[] OutputNumberCheckFirstOutputOfLine0 = new string[265];
                    string[] OutputStatusOfLine0 = new string[265];

                    // rio;
                    int nRIOCount = 0;
                    string[] RIONumber = new string[520];
                    string[] RIONumberCheckFirstRIO = new string[520];
                    string[] RIOStatus = new string[520];

                    // rio;
                    int nRIOCountOfLine0 = 0;
                    string[] RIONumberOflLine0 = new string[520];
                    string[] RIONumberCheckFirstRIOOfLine0 = new string[520];
                    string[] RIOStatusOfLine0 = new string[520];
                    // max door;
                    int nMAXDoor = 0;
                    string[] MaxDoor = new string[520];
                    string[] MaxDoorCheckFirstMaxDoor = new string[520];
                    string[] MaxDoorStatus = new string[520];
                    // dcm door;
                    int nDCMDoorCount = 0;
                    string[] DCMDoor = new string[520];
                    string[] DCMDoorNumberCheckFirstDCMDoor = new string[520];
                    string[] DCMDoorStatus = new string[520];
                    #region process response data
                    // The cursor i counts hex characters into strData. After each entry it rests
                    // on that entry's status byte, and the next pass steps over it before reading.
                    // The condition i < Length - 2 ends the loop once the status just read is the
                    // last byte, or when only a fragment remains.
                    for (int i = 0; i < strData.Length - 2;)
                    {
                        // first
                        if (i == 0)
                        {
                            int nAddress = System.Convert.ToInt32(strData.Substring(4 + i, 4), 16);

                            // zone
                            if ((nAddress >= 0) && (nAddress <= 1023))
                            {
                                message += "00";
                                device = "Zone";
                                // The overflow guard runs before the write, so a full array ends
                                // the parse with null instead of throwing
                                // IndexOutOfRangeException.
                                if (nZoneCount >= ZoneNumber.Length)
                                {
                                    return null;
                                }
                                // Zones keep all four address digits. The zone pass reads these as
                                // the absolute starting zone number.
                                ZoneNumber[nZoneCount] = strData.Substring(4 + i, 4);
                                message += strData.Substring(4 + i, 4);
                                ZoneStatus[nZoneCount] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                // Leaves i on the status byte at character 8. The recurring branch
                                // then adds 2, so the next entry is read from character 10.
                                i += 8;
                                nZoneCount++;
                            }

                            // output
                            else if ((nAddress >= 1024) && (nAddress <= 2047))
                            {
                                message += "04";
                                device = "Output";
                                if (nOutputCount >= OutputNumber.Length)
                                {
                                    return null;
                                }
                                // Outputs also keep all four digits. The output pass subtracts
                                // 1024 from them to get an output number.
                                OutputNumber[nOutputCount] = strData.Substring(4 + i, 4);
                                message += strData.Substring(4 + i, 4);

                                OutputStatus[nOutputCount] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nOutputCount++;
                            }

                            // area
                            else if ((nAddress >= 2048) && (nAddress <= 3071))
                            {
                                message += "08";
                                device = "Area";
                                if (nAreaCount >= AreaNumber.Length)
                                {
                                    return null;
                                }
                                // Areas keep only the low byte of the address (characters 6–7), so
                                // address 0x0805 stores "05". The area pass adds this to its base
                                // of 1.
                                AreaNumber[nAreaCount] = strData.Substring(6 + i, 2);
                                message += strData.Substring(6 + i, 2);

                                AreaStatus[nAreaCount] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nAreaCount++;
                            }

                            // rio
                            else if ((nAddress >= 3072) && (nAddress <= 3583))
                            {
                                message += "0C";
                                device = "RIO";
                                if (nRIOCount >= RIONumber.Length)
                                {
                                    return null;
                                }
                                // RIOs likewise keep only the low byte, so 0x0C0F stores "0F" =
                                // 15. The RIO pass later lifts this into the 100 or 200 range.
                                RIONumber[nRIOCount] = strData.Substring(6 + i, 2);
                                message += strData.Substring(6 + i, 2);

                                RIOStatus[nRIOCount] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nRIOCount++;
                            }

                            // zone line 0
                            else if ((nAddress >= 3584) && (nAddress <= 3711))
                            {
                                message += "0E";
                                device = "ZoneLine0";
                                if (nZoneCountOfLine0 >= ZoneNumberOfLine0.Length)
                                {
                                    return null;
                                }
                                ZoneNumberOfLine0[nZoneCountOfLine0] = strData.Substring(4 + i, 4);
                                message += strData.Substring(4 + i, 4);

                                ZoneStatusOfLine0[nZoneCountOfLine0] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nZoneCountOfLine0++;
                            }

                            // output line 0
                            else if ((nAddress >= 3712) && (nAddress <= 3775))
                            {
                                message += "0E";
                                device = "OutputLine0";
                                if (nOutputCountOfLine0 >= OutputNumberOfLine0.Length)
                                {
                                    return null;
                                }
                                OutputNumberOfLine0[nOutputCountOfLine0] = strData.Substring(4 + i, 4);
                                message += strData.Substring(4 + i, 4);

                                OutputStatusOfLine0[nOutputCountOfLine0] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nOutputCountOfLine0++;
                            }

                            // rio line 0
                            else if ((nAddress >= 3776) && (nAddress <= 3791))
                            {
                                message += "0E";
                                device = "RIOLine0";
                                if (nRIOCountOfLine0 >= RIONumberOflLine0.Length)
                                {
                                    return null;
                                }
                                RIONumberOflLine0[nRIOCountOfLine0] = strData.Substring(6 + i, 2);
                                message += strData.Substring(6 + i, 2);

                                RIOStatusOfLine0[nRIOCountOfLine0] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nRIOCountOfLine0++;
                            }
                            else if ((nAddress >= 3792) && (nAddress <= 3839))
                            {
                                message += "0E";
                                device = "MAXDoor";
                                if (nMAXDoor >= MaxDoor.Length)
                                {
                                    return null;
                                }
                                MaxDoor[nMAXDoor] = strData.Substring(6 + i, 2);
                                message += strData.Substring(6 + i, 2);

                                MaxDoorStatus[nMAXDoor] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nMAXDoor++;
                            }
                            else if ((nAddress >= 3840) && (nAddress <= 4095))
                            {
                                message += "0F";
                                device = "DCMDoor";
                                if (nDCMDoorCount >= DCMDoor.Length)
                                {
                                    return null;
                                }
                                DCMDoor[nDCMDoorCount] = strData.Substring(6 + i, 2);
                                message += strData.Substring(6 + i, 2);

                                DCMDoorStatus[nDCMDoorCount] = strData.Substring(8 + i, 2);
                                message += strData.Substring(8 + i, 2);

                                i += 8;
                                nDCMDoorCount++;
                            }
                            else
                            {
                                // An address above 4095 in the very first entry has no earlier
                                // kind to extend, so the whole reply is rejected with null.
                                return null;
                            }
                        }

                        // recurring
                        else
                        {
                            // Steps over the status byte of the previous entry, so i lands on the
                            // first character of the next entry.
                            i += 2;

                            if (i == strData.Length)
                            {
                                return null;
                            }

                            // A trailing fragment shorter than four characters is not read at all.
                            // The loop then ends on a later pass once i passes Length - 2.
                            if (strData.Length >= (i + 4))
                            {
                                // A value of 4095 or less is a full address. Anything above (a
                                // first byte of 0x10 or more) is treated as a short entry: one
                                // number byte and one status byte for the kind in device,
                                // advancing i by only 2. After a zone, "8206" stores number "82"
                                // and status "06".
                                int nAddress = System.Convert.ToInt32(strData.Substring(i, 4), 16);
                                // A full entry needs two more characters for its status byte.
                                // Without them the reply is rejected with null. Short entries need
                                // no check because they read only the four characters already
                                // known to exist.
                                if ((nAddress <= 4095) && (strData.Length < i + 6))
                                {
                                    return null;
                                }
                                // Mid-string full entries start right at i: the address occupies
                                // i..i+3 and the status i+4..i+5. Advancing i by 4 leaves it on
                                // the status byte again.
                                if ((nAddress >= 0) && (nAddress <= 1023))
                                {
                                    message += "00";
                                    device = "Zone";
                                    if (nZoneCount >= ZoneNumber.Length)
                                    {
                                        return null;
                                    }
                                    ZoneNumber[nZoneCount] = strData.Substring(i, 4);
                                    message += strData.Substring(i, 4);

                                    ZoneStatus[nZoneCount] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(4 + i, 2);

                                    i += 4;
                                    nZoneCount++;
                                }

                                // output
                                else if ((nAddress >= 1024) && (nAddress <= 2047))
                                {
                                    message += "04";
                                    device = "Output";
                                    if (nOutputCount >= OutputNumber.Length)
                                    {
                                        return null;
                                    }
                                    OutputNumber[nOutputCount] = strData.Substring(i, 4);
                                    message += strData.Substring(i, 4);

                                    OutputStatus[nOutputCount] = strData.Substring(i + 4, 2);
                                    message += strData.Substring(i + 4, 2);

                                    i += 4;
                                    nOutputCount++;
                                }

                                // area
                                else if ((nAddress >= 2048) && (nAddress <= 3071))
                                {
                                    message += "08";
                                    device = "Area";
                                    if (nAreaCount >= AreaNumber.Length)
                                    {
                                        return null;
                                    }
                                    // As in the first entry, areas keep only the low address byte,
                                    // now found at i+2.
                                    AreaNumber[nAreaCount] = strData.Substring(i + 2, 2);
                                    message += strData.Substring(i + 2, 2);

                                    AreaStatus[nAreaCount] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(4 + i, 2);

                                    i += 4;
                                    nAreaCount++;
                                }

                                // rio
                                else if ((nAddress >= 3072) && (nAddress <= 3583))
                                {
                                    message += "0C";
                                    device = "RIO";
                                    if (nRIOCount >= RIONumber.Length)
                                    {
                                        return null;
                                    }
                                    // RIOs keep the low address byte at i+2, so the RIO pass sees
                                    // values 00 to FF from every full RIO entry.
                                    RIONumber[nRIOCount] = strData.Substring(i + 2, 2);
                                    message += strData.Substring(i + 2, 2);

                                    RIOStatus[nRIOCount] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(4 + i, 2);

                                    i += 4;
                                    nRIOCount++;
                                }

                                // zone line 0
                                else if ((nAddress >= 3584) && (nAddress <= 3711))
                                {
                                    message += "0E";
                                    device = "ZoneLine0";
                                    if (nZoneCountOfLine0 >= ZoneNumberOfLine0.Length)
                                    {
                                        return null;
                                    }
                                    ZoneNumberOfLine0[nZoneCountOfLine0] = strData.Substring(i, 4);
                                    message += strData.Substring(i, 4);

                                    ZoneStatusOfLine0[nZoneCountOfLine0] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(4 + i, 2);

                                    i += 4;
                                    nZoneCountOfLine0++;
                                }

                                // output line 0
                                else if ((nAddress >= 3712) && (nAddress <= 3775))
                                {
                                    message += "0E";
                                    device = "OutputLine0";
                                    if (nOutputCountOfLine0 >= OutputNumberOfLine0.Length)
                                    {
                                        return null;
                                    }

                                    OutputNumberOfLine0[nOutputCountOfLine0] = strData.Substring(i, 4);
                                    message += strData.Substring(i, 4);

                                    OutputStatusOfLine0[nOutputCountOfLine0] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(i + 4, 2);

                                    i += 4;
                                    nOutputCountOfLine0++;
                                }

                                // rio line 0
                                else if ((nAddress >= 3776) && (nAddress <= 3791))
                                {
                                    message += "0E";
                                    device = "RIOLine0";
                                    if (nRIOCountOfLine0 >= RIONumberOflLine0.Length)
                                    {
                                        return null;
                                    }

                                    RIONumberOflLine0[nRIOCountOfLine0] = strData.Substring(i + 2, 2);
                                    message += strData.Substring(i + 2, 2);

                                    RIOStatusOfLine0[nRIOCountOfLine0] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(4 + i, 2);

                                    i += 4;
                                    nRIOCountOfLine0++;
                                }
                                // max door
                                else if ((nAddress >= 3792) && (nAddress <= 3839))
                                {
                                    message += "0E";
                                    device = "MAXDoor";
                                    if (nMAXDoor >= MaxDoor.Length)
                                    {
                                        return null;
                                    }

                                    MaxDoor[nMAXDoor] = strData.Substring(i + 2, 2);
                                    message += strData.Substring(i + 2, 2);

                                    MaxDoorStatus[nMAXDoor] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(4 + i, 2);

                                    i += 4;
                                    nMAXDoor++;
                                }
                                // dcm door
                                else if ((nAddress >= 3840) && (nAddress <= 4095))
                                {
                                    message += "0F";
                                    device = "DCMDoor";
                                    if (nDCMDoorCount >= DCMDoor.Length)
                                    {
                                        return null;
                                    }

                                    DCMDoor[nDCMDoorCount] = strData.Substring(i + 2, 2);
                                    message += strData.Substring(i + 2, 2);

                                    DCMDoorStatus[nDCMDoorCount] = strData.Substring(4 + i, 2);
                                    message += strData.Substring(4 + i, 2);

                                    i += 4;
                                    nDCMDoorCount++;
                                }

                                // output
                                else if (device == "Output")
                                {
                                    // The chain below tests device in order. device is only set by
                                    // full entries, so index 0 of every list always holds a full
                                    // entry and short entries only ever follow one.
                                    if (nOutputCount >= OutputNumber.Length)
                                    {
                                        return null;
                                    }
                                    // A short entry stores just its one number byte. The output
                                    // pass adds the byte's second hex digit to the running output
                                    // number.
                                    OutputNumber[nOutputCount] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    OutputStatus[nOutputCount] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(i + 2, 2);

                                    i += 2;
                                    nOutputCount++;
                                }

                                // zone
                                else if (device == "Zone")
                                {
                                    if (nZoneCount >= ZoneNumber.Length)
                                    {
                                        return null;
                                    }
                                    // For zones, a short byte counts as a step only when its top
                                    // bit is set. Otherwise the zone pass treats it as a new value
                                    // (see the zone pass below).
                                    ZoneNumber[nZoneCount] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    ZoneStatus[nZoneCount] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(2 + i, 2);

                                    i += 2;
                                    nZoneCount++;
                                }

                                // area
                                else if (device == "Area")
                                {
                                    if (nAreaCount >= AreaNumber.Length)
                                    {
                                        return null;
                                    }
                                    // A short area byte later contributes only its second hex
                                    // digit to the area total.
                                    AreaNumber[nAreaCount] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    AreaStatus[nAreaCount] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(2 + i, 2);

                                    i += 2;
                                    nAreaCount++;
                                }

                                // rio
                                else if (device == "RIO")
                                {
                                    if (nRIOCount >= RIONumber.Length)
                                    {
                                        return null;
                                    }
                                    // A short RIO byte adds its second hex digit to the running
                                    // RIO value, which can trigger the 200 rollover for models 3
                                    // and 4.
                                    RIONumber[nRIOCount] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    RIOStatus[nRIOCount] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(2 + i, 2);

                                    i += 2;
                                    nRIOCount++;
                                }

                                // zone line 0
                                else if (device == "ZoneLine0")
                                {
                                    if (nZoneCountOfLine0 >= ZoneNumberOfLine0.Length)
                                    {
                                        return null;
                                    }
                                    ZoneNumberOfLine0[nZoneCountOfLine0] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    ZoneStatusOfLine0[nZoneCountOfLine0] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(2 + i, 2);

                                    i += 2;
                                    nZoneCountOfLine0++;
                                }

                                // output line 0
                                else if (device == "OutputLine0")
                                {
                                    if (nOutputCountOfLine0 >= OutputNumberOfLine0.Length)
                                    {
                                        return null;
                                    }
                                    OutputNumberOfLine0[nOutputCountOfLine0] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    OutputStatusOfLine0[nOutputCountOfLine0] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(i + 2, 2);

                                    i += 2;
                                    nOutputCountOfLine0++;
                                }

                                // rio line 0
                                else if (device == "RIOLine0")
                                {
                                    if (nRIOCountOfLine0 >= RIONumberOflLine0.Length)
                                    {
                                        return null;
                                    }
                                    RIONumberOflLine0[nRIOCountOfLine0] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    RIOStatusOfLine0[nRIOCountOfLine0] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(2 + i, 2);

                                    i += 2;
                                    nRIOCountOfLine0++;
                                }
                                else if (device == "MAXDoor")
                                {
                                    if (nMAXDoor >= MaxDoor.Length)
                                    {
                                        return null;
                                    }
                                    MaxDoor[nMAXDoor] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    MaxDoorStatus[nMAXDoor] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(2 + i, 2);

                                    i += 2;
                                    nMAXDoor++;
                                }
                                else if (device == "DCMDoor")
                                {
                                    if (nDCMDoorCount >= DCMDoor.Length)
                                    {
                                        return null;
                                    }
                                    DCMDoor[nDCMDoorCount] = strData.Substring(i, 2);
                                    message += strData.Substring(i, 2);

                                    DCMDoorStatus[nDCMDoorCount] = strData.Substring(2 + i, 2);
                                    message += strData.Substring(2 + i, 2);

                                    i += 2;
                                    nDCMDoorCount++;
                                }
                            }
                        }
                    }

                    // result zone;
                    int nZone = 0;
                    // Rewrites the collected zone numbers in place, carrying nZone as a running
                    // value. The first entry sets it from all four digits. A later entry whose
                    // first byte has bit 0x80 set adds its low seven bits, and any other entry
                    // replaces it. So "0012" then "82" gives 18, then 20.
                    for (int i = 0; i < ZoneNumber.Length; i++)
                    {
                        string strZone = string.Empty;
                        if (ZoneNumber[i] != null)
                        {
                            int byte_location;
                            if (i == 0)
                            {
                                // Index 0 always holds a full four-digit zone address, so the
                                // whole value is the starting zone.
                                nZone = System.Convert.ToInt32(ZoneNumber[i], 16);
                            }
                            else if ((System.Convert.ToByte((ZoneNumber[i]).Substring(0, 2), 16) & 0x80) > 0)
                            {
                                // ToInt16 of the two-digit byte masked with 0x7F gives the step.
                                // For 0x82 the step is 2, and for 0x8A it is 10.
                                nZone += System.Convert.ToInt16(ZoneNumber[i], 16) & 0x7f;
                            }
                            else
                            {
                                // Substring(1) drops the first hex digit and the rest replaces the
                                // running value. "0123" becomes 0x123 = 291, and a short byte "12"
                                // becomes 2.
                                byte_location = System.Convert.ToInt32(ZoneNumber[i].Substring(1), 16);
                                nZone = byte_location;
                            }

                            // Eight reserved running values map to the fixed codes "0011" to
                            // "0018" instead of an event number. These are 0xE08–0xE0F, or 0xFFF7
                            // counting down to 0xFFF0.
                            if ((nZone == 0xe08) || (nZone == 0xfff7))
                            {
                                // state0
                                strZone = "0011";
                            }
                            else if ((nZone == 0xe09) || (nZone == 0xfff6))
                            {
                                // state1
                                strZone = "0012";
                            }
                            else if ((nZone == 0xe0a) || (nZone == 0xfff5))
                            {
                                // state2
                                strZone = "0013";
                            }
                            else if ((nZone == 0xe0b) || (nZone == 0xfff4))
                            {
                                // state3
                                strZone = "0014";
                            }
                            else if ((nZone == 0xe0c) || (nZone == 0xfff3))
                            {
                                // state4
                                strZone = "0015";
                            }
                            else if ((nZone == 0xe0d) || (nZone == 0xfff2))
                            {
                                // state5
                                strZone = "0016";
                            }
                            else if ((nZone == 0xe0e) || (nZone == 0xfff1))
                            {
                                // state6
                                strZone = "0017";
                            }
                            else if ((nZone == 0xe0f) || (nZone == 0xfff0))
                            {
                                // state7
                                strZone = "0018";
                            }
                            else
                            {
                                int nEvent;
                                int nRioIndex = this.GetRioIndexFromZoneIndex(nZone);
                                nEvent = (1000 * (this.GetLineIndexFromRioIndex(nRioIndex))) + (10 * (nRioIndex % RiosPerLine)) + (nZone % ZonesPerRio) + 1;
                                strZone = System.Convert.ToString(nEvent);
                            }

                            // The raw hex is replaced in place, so ZoneNumber ends up holding
                            // decimal strings or reserved codes, index-aligned with the untouched
                            // raw values in ZoneStatus.
                            ZoneNumber[i] = strZone;
                        }
                    }

                    // result zone of line0
                    int nZoneOfLine0 = 0;
                    for (int i = 0; i < ZoneNumberOfLine0.Length; i++)
                    {
                        string strZoneOfLine0 = string.Empty;
                        if (ZoneNumberOfLine0[i] != null)
                        {
                            if (i == 0 || ZoneNumberOfLine0[i].Length == 4)
                            {
                                nZoneOfLine0 = System.Convert.ToInt32(ZoneNumberOfLine0[i], 16);
                            }
                            else
                            {
                                // Later line 0 delta entries add their second hex digit to the
                                // running value.
                                nZoneOfLine0 += System.Convert.ToInt32(ZoneNumberOfLine0[i].Substring(1, 1), 16);
                            }

                            if ((nZoneOfLine0 == 0xe08) || (nZone == 0xfff7))
                            {
                                // state0
                                ZoneNumberOfLine0[i] = "0011";
                            }
                            else if ((nZoneOfLine0 == 0xe09) || (nZone == 0xfff6))
                            {
                                // state1
                                ZoneNumberOfLine0[i] = "0012";
                            }
                            else if ((nZoneOfLine0 == 0xe0a) || (nZone == 0xfff5))
                            {
                                // state2
                                ZoneNumberOfLine0[i] = "0013";
                            }
                            else if ((nZoneOfLine0 == 0xe0b) || (nZone == 0xfff4))
                            {
                                // state3
                                ZoneNumberOfLine0[i] = "0014";
                            }
                            else if ((nZoneOfLine0 == 0xe0c) || (nZone == 0xfff3))
                            {
                                // state4
                                ZoneNumberOfLine0[i] = "0015";
                            }
                            else if ((nZoneOfLine0 == 0xe0d) || (nZone == 0xfff2))
                            {
                                // state5
                                ZoneNumberOfLine0[i] = "0016";
                            }
                            else if ((nZoneOfLine0 == 0xe0e) || (nZone == 0xfff1))
                            {
                                // state6
                                ZoneNumberOfLine0[i] = "0017";
                            }
                            else if ((nZoneOfLine0 == 0xe0f) || (nZone == 0xfff0))
                            {
                                // state7
                                ZoneNumberOfLine0[i] = "0018";
                            }
                            else
                            {
                                int nEventOfLine0;
                                int nRioIndex = this.GetRioIndexFromZoneIndex(nZoneOfLine0);
                                nEventOfLine0 = (1000 * (this.GetLineIndexFromRioIndex(nRioIndex))) + (10 * (nRioIndex % RiosPerLine)) + (nZoneOfLine0 % ZonesPerRio) + 1;
                                strZoneOfLine0 = System.Convert.ToString(nEventOfLine0);
                                ZoneNumberOfLine0[i] = strZoneOfLine0;
                            }
                        }
                    }


                    // result area;
                    // area not have state
                    uint nArea = 1;
                    // nArea starts at 1. The first entry adds its full low byte and each later
                    // entry adds only its second hex digit. The total is then written back as a
                    // decimal string, so "05" then "12" give 6 and then 8.
                    for (int i = 0; i < AreaNumber.Length; i++)
                    {
                        if (AreaNumber[i] != null)
                        {
                            if (i == 0)
                            {
                                // Index 0 is always a full entry's low byte, so the first area
                                // number is that byte plus one.
                                nArea += System.Convert.ToUInt32(AreaNumber[i], 16);
                            }
                            else
                            {
                                nArea += System.Convert.ToUInt32(AreaNumber[i].Substring(1, 1), 16);
                            }

                            AreaNumber[i] = System.Convert.ToString(nArea);
                        }
                    }

                    // result output;
                    int nOutput = 0;
                    // Output numbers are offsets from address 1024. The first entry gives value −
                    // 1024 when above 1024 and 1024 − value otherwise, so 1024 itself gives 0
                    // either way. Later four-digit entries subtract 1024, and short entries add
                    // their second hex digit. For example, "0405" = 1029 gives output 5.
                    for (int i = 0; i < OutputNumber.Length; i++)
                    {
                        string strOutput = string.Empty;
                        if (OutputNumber[i] != null)
                        {
                            if (i == 0)
                            {
                                if (System.Convert.ToInt32(OutputNumber[i], 16) > 1024)
                                {
                                    nOutput = System.Convert.ToInt32(OutputNumber[i], 16) - 1024;
                                }
                                else
                                {
                                    nOutput = 1024 - System.Convert.ToInt32(OutputNumber[i], 16);
                                }
                            }
                            else if (OutputNumber[i].Length == 4)
                            {
                                nOutput = System.Convert.ToInt32(OutputNumber[i], 16) - 1024;
                            }
                            else
                            {
                                nOutput += System.Convert.ToInt32(OutputNumber[i].Substring(1, 1), 16);
                            }

                            // Four reserved values become the codes "0011" to "0014": 0xE84–0xE87,
                            // or 0xFFFB counting down to 0xFFF8.
                            if ((nOutput == 0xe84) || (nOutput == 0xfffb))
                            {
                                // output0
                                OutputNumber[i] = "0011";
                            }
                            else if ((nOutput == 0xe85) || (nOutput == 0xfffa))
                            {
                                // output1
                                OutputNumber[i] = "0012";
                            }
                            else if ((nOutput == 0xe86) || (nOutput == 0xfff9))
                            {
                                // output2
                                OutputNumber[i] = "0013";
                            }
                            else if ((nOutput == 0xe87) || (nOutput == 0xfff8))
                            {
                                // output3
                                OutputNumber[i] = "0014";
                            }
                            else
                            {
                                int nEvent;
                                int nRioIndex = this.GetRioIndexFromOutputIndex(nOutput);
                                nEvent = (1000 * (this.GetLineIndexFromRioIndex(nRioIndex))) + (10 * (nRioIndex % RiosPerLine)) + (nOutput % OutputsPerRio) + 1;
                                OutputNumber[i] = System.Convert.ToString(nEvent);
                            }
                        }
                    }

                    // result output of line0;
                    int nOutputOfLine0 = 0;
                    for (int i = 0; i < OutputNumberOfLine0.Length; i++)
                    {
                        string strOutputOfLine0 = string.Empty;
                        if (OutputNumberOfLine0[i] != null)
                        {
                            if (i == 0 || OutputNumberOfLine0[i].Length == 4)
                            {
                                nOutputOfLine0 = System.Convert.ToInt32(OutputNumberOfLine0[i], 16);
                            }
                            else
                            {
                                nOutputOfLine0 += System.Convert.ToInt32(OutputNumberOfLine0[i].Substring(1, 1), 16);
                            }

                            if ((nOutputOfLine0 == 0xe84) || (nOutput == 0xfffb))
                            {
                                // output0
                                OutputNumberOfLine0[i] = "0011";
                            }
                            else if ((nOutputOfLine0 == 0xe85) || (nOutput == 0xfffa))
                            {
                                // output1
                                OutputNumberOfLine0[i] = "0012";
                            }
                            else if ((nOutputOfLine0 == 0xe86) || (nOutput == 0xfff9))
                            {
                                // output2
                                OutputNumberOfLine0[i] = "0013";
                            }
                            else if ((nOutputOfLine0 == 0xe87) || (nOutput == 0xfff8))
                            {
                                // output3
                                OutputNumberOfLine0[i] = "0014";
                            }
                            else
                            {
                                int nEventOfLine0;
                                int nRioIndex = this.GetRioIndexFromOutputIndex(nOutputOfLine0);
                                nEventOfLine0 = (1000 * (this.GetLineIndexFromRioIndex(nRioIndex))) + (10 * (nRioIndex % RiosPerLine)) + (nOutputOfLine0 % OutputsPerRio) + 1;
                                strOutputOfLine0 = System.Convert.ToString(nEventOfLine0);
                                OutputNumberOfLine0[i] = strOutputOfLine0;
                            }
                        }
                    }


                    // result rio;
                    // rio not have state
                    int nRIO2 = 100;
                    int nRIO = 0;
                    // RIO numbers use a running value. The first entry's low byte sets it, and
                    // each later entry adds its second hex digit. Only the first entry adds a
                    // hundreds base taken from PanelModelnumber, so every later number builds on
                    // that base.
                    for (int i = 0; i < RIONumber.Length; i++)
                    {
                        if (RIONumber[i] != null)
                        {
                            if (i == 0)
                            {
                                // Index 0 always holds a full RIO entry's low byte, between 0 and
                                // 255.
                                nRIO = System.Convert.ToInt32(RIONumber[i], 16);
                            }
                            else
                            {
                                nRIO += System.Convert.ToInt32(RIONumber[i].Substring(1, 1), 16);
                            }
                            if (i == 0)
                            {
                                // Base for the first RIO: model 1 gives 100. Model 2 gives 100 up
                                // to 5 and 200 above. Models 3 and 4 give 100 up to 16 and 200
                                // above, and any other model keeps the initial 100. Model 3 with
                                // "0F" (15) therefore gives 115, and with "12" (18) it gives 218.
                                if (this.PanelModelnumber == 1)
                                {
                                    nRIO2 = 100;
                                }

                                if (this.PanelModelnumber == 2)
                                {
                                    if (nRIO <= 5)
                                    {
                                        nRIO2 = 100;
                                    }

                                    if (nRIO > 5)
                                    {
                                        nRIO2 = 200;
                                    }
                                }

                                if (this.PanelModelnumber == 3)
                                {
                                    if (nRIO <= 16)
                                    {
                                        nRIO2 = 100;
                                    }

                                    if (nRIO > 16)
                                    {
                                        nRIO2 = 200;
                                    }
                                }

                                if (this.PanelModelnumber == 4)
                                {
                                    if (nRIO <= 16)
                                    {
                                        nRIO2 = 100;
                                    }

                                    if (nRIO > 16)
                                    {
                                        nRIO2 = 200;
                                    }
                                }

                                // The base is added once. Model 1 with "03" followed by a short
                                // "12" yields 103 and then 105.
                                nRIO = nRIO2 + nRIO;
                            }
                            else
                            {
                                // For models 3 and 4, values on the 100 base roll over: once the
                                // total passes 115, it restarts at 200 plus the entry's second hex
                                // digit. Model 3 at 115 with a short "13" reaches 118, which
                                // becomes 203, and later entries add to 203.
                                if (nRIO.ToString().StartsWith("1"))
                                {
                                    if (this.PanelModelnumber == 3)
                                    {
                                        if (nRIO > (100 + 15))
                                        {
                                            nRIO2 = 200;
                                            nRIO = nRIO2
                                                + System.Convert.ToInt32(
                                                    RIONumber[i].Substring(1, 1),
                                                    16);
                                        }
                                    }
                                    else if (this.PanelModelnumber == 4)
                                    {
                                        if (nRIO > (100 + 15))
                                        {
                                            nRIO2 = 200;
                                            nRIO = nRIO2
                                                + System.Convert.ToInt32(
                                                    RIONumber[i].Substring(1, 1),
                                                    16);
                                        }
                                    }
                                }
                            }

                            // Written back in place as a decimal string. RIOStatus keeps the raw
                            // status byte at the same index.
                            RIONumber[i] = System.Convert.ToString(nRIO);
                        }
                    }
                    // result rio of line0;
                    int nRIO2OfLine0 = 100;
                    int nRIOOfLine0 = 0;
                    for (int i = 0; i < RIONumberOflLine0.Length; i++)
                    {
                        if (RIONumberOflLine0[i] != null)
                        {
                            if (i == 0)
                            {
                                nRIOOfLine0 = System.Convert.ToInt32(RIONumberOflLine0[i], 16);
                            }
                            else
                            {
                                nRIOOfLine0 += System.Convert.ToInt32(
                                                RIONumberOflLine0[i].Substring(1, 1),
                                                16);
                            }
                            if (i == 0)
                            {
                                if (this.PanelModelnumber == 1)
                                {
                                    nRIO2OfLine0 = 100;
                                }

                                if (this.PanelModelnumber == 2)
                                {
                                    if (nRIOOfLine0 <= 5)
                                    {
                                        nRIO2OfLine0 = 100;
                                    }

                                    if (nRIOOfLine0 > 5)
                                    {
                                        nRIO2OfLine0 = 200;
                                    }
                                }

                                if (this.PanelModelnumber == 3)
                                {
                                    if (nRIOOfLine0 <= 15)
                                    {
                                        nRIO2OfLine0 = 100;
                                    }

                                    if (nRIOOfLine0 > 15)
                                    {
                                        nRIO2OfLine0 = 200;
                                    }
                                }

                                if (this.PanelModelnumber == 4)
                                {
                                    if (nRIOOfLine0 <= 15)
                                    {
                                        nRIO2OfLine0 = 100;
                                    }

                                    if (nRIOOfLine0 > 15)
                                    {
                                        nRIO2OfLine0 = 200;
                                    }
                                }

                                nRIOOfLine0 = nRIO2OfLine0 + nRIOOfLine0;
                            }
                            else
                            {
                                if (nRIOOfLine0.ToString().StartsWith("1"))
                                {
                                    if (this.PanelModelnumber == 3)
                                    {
                                        if (nRIOOfLine0 > (100 + 15))
                                        {
                                            nRIO2OfLine0 = 200;
                                            nRIOOfLine0 = nRIO2
                                                + System.Convert.ToInt32(
                                                    RIONumberOflLine0[i].Substring(1, 1),
                                                    16);
                                        }
                                    }
                                    else if (this.PanelModelnumber == 4)
                                    {
                                        if (nRIOOfLine0 > (100 + 15))
                                        {
                                            nRIO2OfLine0 = 200;
                                            nRIOOfLine0 = nRIO2
                                                + System.Convert.ToInt32(
                                                    RIONumberOflLine0[i].Substring(1, 1),
                                                    16);
                                        }
                                    }
                                }
                            }

                            RIONumberOflLine0[i] = System.Convert.ToString(nRIOOfLine0);
                        }
                    }
                    #endregion
                    #region assign value
                    // Each list is stored at its full fixed length, with nulls after the filled
                    // slots. Readers should use the matching count, not the array length. Key
                    // spellings vary between lists, for example "OutputStatusListline0" and
                    // "RioNumberList0", and must be matched exactly.
                    dictionaryParameter.Add("ZoneNumberList", ZoneNumber);
                    dictionaryParameter.Add("ZoneStatusList", ZoneStatus);
                    dictionaryParameter.Add("ZoneNumberListLine0", ZoneNumberOfLine0);
                    dictionaryParameter.Add("ZoneStatusListLine0", ZoneStatusOfLine0);
                    dictionaryParameter.Add("AreaNumberList", AreaNumber);
                    dictionaryParameter.Add("AreaStatusList", AreaStatus);
                    dictionaryParameter.Add("OutputNumberList", OutputNumber);
                    dictionaryParameter.Add("OutputStatusList", OutputStatus);
                    dictionaryParameter.Add("OutputNumberListLine0", OutputNumberOfLine0);
                    dictionaryParameter.Add("OutputStatusListline0", OutputStatusOfLine0);
                    dictionaryParameter.Add("RioNumberList", RIONumber);
                    dictionaryParameter.Add("RioStatusList", RIOStatus);
                    dictionaryParameter.Add("RioNumberList0", RIONumberOflLine0);
                    dictionaryParameter.Add("RioStatusList0", RIOStatusOfLine0);
                    // Counts come from the scan and include short entries, so each equals the
                    // number of non-null slots in its lists.
                    dictionaryParameter.Add("ZoneCount", nZoneCount);
                    dictionaryParameter.Add("ZoneCountLine0", nZoneCountOfLine0);
                    dictionaryParameter.Add("OutputCount", nOutputCount);
                    dictionaryParameter.Add("OutputCountLine0", nOutputCountOfLine0);
                    dictionaryParameter.Add("AreaCount", nAreaCount);
                    dictionaryParameter.Add("RIOCount", nRIOCount);
                    dictionaryParameter.Add("RIOCountLine0", nRIOCountOfLine0);
                    #endregion
                }
            }

            // Reached with the empty dictionary for any reply that fails the success or length
            // checks.
            return dictionaryParameter;
        }

        /// <summary>
        /// Builds the fixed reply 0x11 0x85 followed by 0x00 through Helper.Combine. It reads
        /// neither the context nor the parsed dictionary, so it works before or after ParseData.
        /// </summary>
        public override byte[] PrepareData(ref object context)
        {
            // 0x85 is message response code
            byte[] responseCode = { 0x11, 0x85 };

            // we don't follow any request command as this messages is coming from the panel
            byte[] requestingMessageType = { 0x00 };
            return Helper.Combine(responseCode, requestingMessageType);
        }

        private int GetRioIndexFromZoneIndex(int nZone)
        {
            // Integer division, so zone 20 / 8 gives RIO index 2.
            return nZone / ZonesPerRio;
        }

        private int GetLineIndexFromRioIndex(int nRio)
        {
            int nLine = (nRio / RiosPerLine) + 1;
            return nLine <= 4 ? nLine : 0;
        }

        private int GetRioIndexFromOutputIndex(int nOutput)
        {
            // Integer division, so output 5 / 4 gives RIO index 1.
            return nOutput / OutputsPerRio;
        }
    }
}
