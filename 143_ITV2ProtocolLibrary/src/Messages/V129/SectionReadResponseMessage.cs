/*
 * Builds and parses a section-read response whose layout is controlled by flag bits in its first
 * byte: 0x04 adds a module number, 0x01 an index byte and 0x02 a count byte.
 * FillCommandAndCommandData writes the flags, the optional module, each section as two bytes, the
 * optional index and count, then the data bytes. ParseData reads the same fields back and takes
 * the number of additional sections from bits 4–6 of the flags. It then hands the sections and raw
 * data to SectionReadWriteHelper.DecodeSectionData to build the Data entry.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class SectionReadResponseMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// To say whether this message is an ack
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return true; }
        }

        protected override void FillCommandAndCommandData()
        {
            if (Parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            var parameter = Parameter as Dictionary<string, object>;
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!parameter.ContainsKey("Flags"))
            {
                throw new InvalidProtocolDataException("Flags is mandatory but not provided.");
            }

            if (!parameter.ContainsKey("ModuleNumber"))
            {
                throw new InvalidProtocolDataException("Module Number is mandatory but not provided.");
            }

            if (!parameter.ContainsKey("Sections"))
            {
                throw new InvalidProtocolDataException("Sections is mandatory but not provided.");
            }

            if (!parameter.ContainsKey("Index"))
            {
                throw new InvalidProtocolDataException("Index is mandatory but not provided.");
            }

            if (!parameter.ContainsKey("Count"))
            {
                throw new InvalidProtocolDataException("Count is mandatory but not provided.");
            }

            if (!parameter.ContainsKey("Data"))
            {
                throw new InvalidProtocolDataException("Data is mandatory but not provided.");
            }

            Command = new byte[] { 0x47, 0x21 };

            // Flags, ModuleNumber, Index and Count go through Convert.ToByte, so they may be any
            // numeric type in 0–255. Sections and Data must be byte[].
            var flagValue = Convert.ToByte(parameter["Flags"]);
            var moduleNumber = Convert.ToByte(parameter["ModuleNumber"]);
            var sections = (byte[])parameter["Sections"];
            var index = Convert.ToByte(parameter["Index"]);
            var count = Convert.ToByte(parameter["Count"]);
            var data = (byte[])parameter["Data"];

            List<byte> dataToSend = null;

            if ((flagValue & 0x04) != 0)
            {
                dataToSend = new List<byte> { flagValue, moduleNumber };
            }
            else
            {
                dataToSend = new List<byte> { flagValue };
            }

            // Each section is written as a zero high byte followed by the given low byte, so only
            // sections 0–255 can be sent this way.
            for (int i = 0; i < sections.Length; i++)
            {
                dataToSend.Add(0x00);
                dataToSend.Add(sections[i]);
            }

            if ((flagValue & 0x01) != 0)
            {
                dataToSend.Add(index);
            }

            if ((flagValue & 0x02) != 0)
            {
                dataToSend.Add(count);
            }

            dataToSend.AddRange(data);

            CommandData = dataToSend.ToArray();
            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (messageData == null)
                {
                    return null;
                }

                //Flags(1) - n * Sections(2) + Index(1) +  Count(1) + Datan
                int index = 0;
                // Worked example: payload {0x15, 0x03, 0x00, 0x0A, 0x00, 0x0B, 0x02, 0xFF} gives
                // flags 0x15, module 3 and cycle 1. It then gives a first section of 10 and one
                // further section of 11, index 2 (bit 0x01 is set), count 1 (bit 0x02 is clear)
                // and data {0xFF}.
                int flags = messageData[index++];

                //Extract Module #
                int moduleNumber = (flags & 0x04) == 0x04 ? messageData[index++] : 0x00;

                //Remove unnecessary bits
                var flagValue = flags & ~0x1;
                // Clearing bits 0–3 and bit 7 leaves only bits 4–6, so the shift below gives a
                // value from 0 to 7.
                flagValue = flagValue & ~0x2;
                flagValue = flagValue & ~0x4;
                flagValue = flagValue & ~0x8;
                flagValue = flagValue & ~0x80;

                //calculate Number of sections
                var cycle = flagValue >> 4;

                //section array length to extract
                var sectionArray = new int[1];

                //Copy section bytes to array
                var sectionIndex = index;
                // The first section is always read into sectionArray, whose length is fixed at
                // one, and it is what the Sections entry returns. The cycle sections after it go
                // into a separate array. Each section is a big-endian 16-bit value.
                for (int i = 0; i < sectionArray.Length; i++)
                {
                    sectionArray[i] = messageData[sectionIndex] * 256 + messageData[sectionIndex + 1];
                    sectionIndex += 2;
                    index += 2;
                }

                sectionIndex = index;
                var sections = new int[cycle];
                for (int i = 0; i < sections.Length; i++)
                {
                    sections[i] = messageData[sectionIndex] * 256 + messageData[sectionIndex + 1];
                    sectionIndex += 2;
                    index += 2;
                }

                // When the optional fields are absent, index defaults to 0 and count to 1.
                int peekIndex = (flags & 0x01) == 0x01 ? messageData[index++] : 0x00;
                int count = (flags & 0x02) == 0x02 ? messageData[index++] : 0x01;

                // All remaining bytes are data. If the sections or optional fields run past the
                // end of the payload, indexing throws and the catch returns null.
                var dataToDevices = new byte[messageData.Length - index];
                Array.Copy(messageData, index, dataToDevices, 0, dataToDevices.Length);

                var parameters = new Dictionary<string, object>
                                    {
                                        {"Flags", flags},

                                        {"ModuleNumber", moduleNumber},

                                        {"Sections", sectionArray},

                                        {"Index", peekIndex},

                                        {"Count", count},

                                        {"Data", SectionReadWriteHelper.DecodeSectionData(sectionArray, sections, count, peekIndex, dataToDevices)}
                                    };

                return parameters;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
    }
}
