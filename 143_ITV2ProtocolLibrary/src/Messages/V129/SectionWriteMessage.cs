/*
 * Builds the command data for a section write request from a parameter dictionary.
 * FillCommandAndCommandData first sizes a buffer from the optional keys that are present. It then
 * writes a flag byte, a two-byte section number, any two-byte subsection numbers, optional index
 * and count bytes, and finally the section bytes that SectionReadWriteHelper decodes from the same
 * dictionary for the given section and partition.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;
using System;
using System.Collections.Generic;



namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Protocol message class for Section Write
    /// </summary>
    public class SectionWriteMessage : BaseItv2ProtocolMessage
    {
          /// <summary>
          /// Holds the caller's parameters; the Parameter setter stores null when it is handed
          /// anything other than a Dictionary&lt;string, object&gt;.
          /// </summary>
          private Dictionary<string, object> _dictionaryParameter;

        #region Overridden Property Of BaseItv2ProtocolMessage Class

        /// <summary>
        /// Indicates if NACK or other response is expected from the handler device
        /// </summary>
        public override bool IsAckNeeded => false;

        /// <summary>
        /// Gets or sets Parameter
        /// </summary>
        public override object Parameter
        {
            get => _dictionaryParameter;
            set => _dictionaryParameter = value as Dictionary<string, object>;
        }

        #endregion

        #region Overridden Method Of BaseItv2ProtocolMessage Class

        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[] { 7, 34 };

            Dictionary<string, object> dictionarySectionWriteParameter = this._dictionaryParameter;
            // SectionNumber must be present and stored as a boxed int. The dictionary indexer
            // throws KeyNotFoundException when the key is missing, and the unboxing cast throws
            // InvalidCastException for any other type.
            int sectionNumber = (int)dictionarySectionWriteParameter["SectionNumber"];

            // Flag, section number, index and count
            int commandDataLength = 5;
            // Optional parameters
            int indexOfStartingByte = -1;
            // A value of -1 marks an absent index or count. Later, only values of zero or more are
            // written, which matches the length decrements below.
            int numberOfByte = -1;
            byte flagValue = SectionReadWriteHelper.GetFlagValue(dictionarySectionWriteParameter);
            int[] subSectionNumbers = null;
            // The base length of 5 is the flag (1), the section number (2), the index (1) and the
            // count (1). Each absent optional key removes its one byte.
            if (!dictionarySectionWriteParameter.ContainsKey("Index"))
            {
                commandDataLength--;
            }
            else
            {
                indexOfStartingByte = (int)dictionarySectionWriteParameter["Index"];
            }

            if (!dictionarySectionWriteParameter.ContainsKey("Count"))
            {
                commandDataLength--;
            }
            else
            {
                numberOfByte = (int)dictionarySectionWriteParameter["Count"];
            }

            if (dictionarySectionWriteParameter.ContainsKey("SubSection"))
            {
                subSectionNumbers = (int[])dictionarySectionWriteParameter["SubSection"];
                if (subSectionNumbers != null)
                {
                    // Each subsection number takes two bytes, written big-endian straight after
                    // the section number.
                    commandDataLength += subSectionNumbers.Length * 2;
                }
            }

            if (!dictionarySectionWriteParameter.ContainsKey("SectionWriteData"))
            {
                throw new InvalidProtocolDataException("The data for section write does not exist");
            }

            // Partition is read with the indexer, so it must be present as a boxed int. A null
            // result from the decoder becomes an empty array, and the message then carries only
            // the header. Example: section 300, index 4, count 2 and two data bytes give seven
            // bytes: flag, 0x01, 0x2C, 4, 2, then the two data bytes.
            byte[] dataToWrite = SectionReadWriteHelper.DecodeSectionWriteDataToByteArray(dictionarySectionWriteParameter, sectionNumber, (int)dictionarySectionWriteParameter["Partition"]) ?? new byte[0];
            this.CommandData = new byte[commandDataLength + dataToWrite.Length];
            int index = 0;
            // Section Data
            this.CommandData[index++] = flagValue;
            // The section number is split big-endian into a high and a low byte; 300 = 0x012C
            // becomes 0x01, 0x2C.
            this.CommandData[index++] = (byte)(sectionNumber >> 8);
            this.CommandData[index++] = (byte)(sectionNumber & 0xff);
            if (subSectionNumbers != null)
            {
                foreach (int subSectionNumber in subSectionNumbers)
                {
                    this.CommandData[index++] = (byte)(subSectionNumber >> 8); 
                    this.CommandData[index++] = (byte)(subSectionNumber & 0xff);
                }
            }

            if (indexOfStartingByte >= 0)
            {
                // Index and count are cast to byte, so only their low eight bits are sent.
                this.CommandData[index++] = (byte)indexOfStartingByte;
            }

            if (numberOfByte >= 0)
            {
                this.CommandData[index++] = (byte)numberOfByte;
            }

            // The section data is copied from the position just past the last header byte written.
            Array.Copy(dataToWrite, 0, this.CommandData, index, dataToWrite.Length);
        }

        #endregion
    }
}
