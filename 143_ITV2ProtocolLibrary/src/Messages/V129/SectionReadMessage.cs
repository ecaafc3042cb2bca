/*
 * Requests programming sections from the panel and decodes the header of the reply.
 * FillCommandAndCommandData passes the caller's dictionary through
 * SectionReadWriteHelper.EncodeSectionData. It then packs the flag, section number, optional
 * subsections, index and count into a payload whose length varies. ParseData decodes the reply's
 * flag byte, which tells whether a module number, extra section numbers, an index and a count
 * follow, and returns those fields in a dictionary.
 */
namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Helper;
    using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;
    using static ITV2ProtocolLibrary.KeyConstants;

    /// <summary>
    /// Class containing implementation of section read message
    /// </summary>
    public class SectionReadMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Gets a value indicating whether this message requires acknowledgement
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return true; }
        }

        /// <summary>
        /// Fill command and command data based 
        /// on the given user request along with command
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[2] { 7, 33 };

            // The starting length of 5 counts the flag, two section bytes, index and count; each
            // missing optional byte subtracts one and each subsection adds two.
            int cmddatalen = 5;
            // A value of -1 marks index and count as absent, so the writes at the end skip them.
            int index = -1;
            int count = -1;
            int[] subsection = null;

            Dictionary<string, object> encodedparam = SectionReadWriteHelper.EncodeSectionData((Dictionary<string, object>)this.Parameter);

            int section = (int)encodedparam[ITv2ProtocolSectionRWKeyConstants.SectionNumber];
            if (!encodedparam.ContainsKey(ITv2ProtocolSectionRWKeyConstants.Index))
            {
                cmddatalen--;
            }
            else
            {
                index = (int)encodedparam[ITv2ProtocolSectionRWKeyConstants.Index];
            }

            if (!encodedparam.ContainsKey(ITv2ProtocolSectionRWKeyConstants.Count))
            {
                cmddatalen--;
            }
            else
            {
                count = (int)encodedparam[ITv2ProtocolSectionRWKeyConstants.Count];
            }

            if (encodedparam.ContainsKey(ITV2ProtocolRequestKeyConstants.SubSection))
            {
                subsection = (int[])encodedparam[ITV2ProtocolRequestKeyConstants.SubSection];
                if (subsection != null)
                {
                    cmddatalen += (2 * subsection.Length);
                }
            }
            
            byte flag = 0;
            if (encodedparam.ContainsKey("Flag"))
            {
                // Flag must be stored as a boxed byte, or this unboxing cast throws
                // InvalidCastException.
                flag = (byte)encodedparam["Flag"];
            }

            // Example: section 0x0123, index 2, no count and no subsections give 4 bytes: flag,
            // 0x01, 0x23, 0x02.
            this.CommandData = new byte[cmddatalen];

            int cmddataIndex = 0;
            this.CommandData[cmddataIndex++] = flag;
            // Section and subsection numbers are written big-endian in two bytes each, so only
            // their low 16 bits are sent.
            this.CommandData[cmddataIndex++] = (byte)(section >> 8);
            this.CommandData[cmddataIndex++] = (byte)(section & 0x00FF);

            if (encodedparam.ContainsKey(ITV2ProtocolRequestKeyConstants.SubSection) && subsection != null)
            {
                foreach (int item in subsection)
                {
                    this.CommandData[cmddataIndex++] = (byte)(item >> 8);
                    this.CommandData[cmddataIndex++] = (byte)(item & 0x00FF);
                }
            }

            if (index >= 0)
            {
                // The byte casts keep only the low 8 bits, so an index or count above 255 wraps.
                this.CommandData[cmddataIndex++] = (byte)index;
            }

            if (count >= 0)
            {
                this.CommandData[cmddataIndex] = (byte)count;
            }
        }
        
        /// <summary>
        /// Parse section read response Data, extract Dictionary from byte Array
        /// </summary>
        /// <param name="data">Byte Array to parse</param>
        /// <param name="protocolLayerContext">protocol Layer Context parameter</param>
        /// <returns>Return Dictionary with key value pair</returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] responseData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);

                if (responseData == null)
                {
                    return null;
                }

                int dataIndex = 0;
                int flags = (int)responseData[dataIndex++];
                int moduleNumber = 0;
                // Flag bit 0x04 means a module number byte follows the flags; otherwise
                // ModuleNumber is reported as 0.
                if ((flags & 4) == 4)
                {
                    moduleNumber = (int)responseData[dataIndex++];
                }

                // Bits 0x70 hold the number of extra section numbers: flags 0x23 give (0x20 >> 4)
                // + 1 = 3 sections, and bits 0x01 and 0x02 then mean an index byte and a count
                // byte follow.
                byte maskValue = (byte)(flags & 0x70);
                maskValue = (byte)(maskValue >> 4);
                int sectionCount = 1 + maskValue;
                int[] sectiondata = new int[sectionCount];

                int offset = dataIndex;
                for (int itr = 0; itr < sectiondata.Length; itr++)
                {
                    // Each section number is two bytes, big-endian.
                    sectiondata[itr] = (responseData[offset] << 8) + responseData[offset + 1];
                    offset += 2;
                }

                dataIndex = offset;
                int index = 0;
                if ((flags & 1) == 1)
                {
                    index = (int)responseData[dataIndex++];
                }

                // Count defaults to 1 and is read only when flag bit 0x02 is set and a byte
                // remains; index defaults to 0 when bit 0x01 is clear.
                int count = 1;
                if ((flags & 2) == 2 && dataIndex < responseData.Length)
                {
                    count = (int)responseData[dataIndex];
                }

                Dictionary<string, object> response = new Dictionary<string, object>()
                {
                    { Itv2ProtocolResponseKeyConstants.Flags, flags },
                    { Itv2ProtocolResponseKeyConstants.ModuleNumber, moduleNumber },
                    { "Sections", sectiondata },
                    { Itv2ProtocolResponseKeyConstants.Index, index },
                    { Itv2ProtocolResponseKeyConstants.Count, count }
                };

                // The dictionary is returned as built here, without the reset key and without
                // logging the parsed values.
                return response;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, ex);
                return null;
            }
        }
    }
}
