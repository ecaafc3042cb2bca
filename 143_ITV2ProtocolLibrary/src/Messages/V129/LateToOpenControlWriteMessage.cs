using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Late To Open Control message is to Late To Open Control Window for Specific Partitions.
    /// </summary>
    public class LateToOpenControlWriteMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Sends the late-to-open control setting (0x07 0x42) for a set of partitions.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;
        #region Public Properties

        /// <summary>
        /// Get Value indicating Acknowledgment of Message sent to Panel.
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Parameter to Send to Alarm System
        /// </summary>
        public override object Parameter
        {
            get { return this._dictionaryParameter; }
            set { this._dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Formation of the set Late To Open Control command and command data
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            //Set Command
            Command = new byte[] { 0x07, 0x42 };

            //Extracting out nouseful parameter
            Dictionary<string, object> currentDictionaryParameter = _dictionaryParameter;

            // LateToOpenControl is read before the Partitions check and must be a boxed int. If it
            // is missing, KeyNotFoundException is thrown first.
            byte changeStatusSetting = (byte)(int)currentDictionaryParameter[KeyConstants.LateToOpenControl];

            if (!currentDictionaryParameter.ContainsKey("Partitions"))
            {
                throw new ArgumentException("Partition key is missing in dictionary");
            }

            // Partitions must be an int[]. It is encoded as a bitmask whose length is set by the
            // helper.
            byte[] nPartitionList = MessageHelper.BitMaskArrayFromIntegerArray((int[])currentDictionaryParameter["Partitions"]);

            // The layout is one setting byte followed by the partition bitmask.
            this.CommandData = new byte[nPartitionList.Length + 1];             
            int iIter = 0;
            // Starting fresh stream         
            this.CommandData[iIter++] = changeStatusSetting;

            Array.Copy(nPartitionList, 0, CommandData, iIter, nPartitionList.Length);
        }
        #endregion
    }
}
