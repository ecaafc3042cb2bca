using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Late To Open Time message is to Late To Open Control Window for Specific Partitions.
    /// </summary>
    public class LateToOpenTimeReadMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _dictionaryParameter;
        #region Public Properties

        /// <summary>
        /// Get Value indicating Acknowledgment of Message sent to Panel.
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Formation of the Late To Open Time command and command data
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            //Set Command
            Command = new byte[] { 0x07, 0x33 };
            
            //Getting Variable Bytes of Partition Number
            byte[] cDataPartition =
                Helper.Helper.VariableBytesFromNumericValue(
                    Convert.ToInt32(_dictionaryParameter[KeyConstants.Partition]));

            byte[] cPartitionData = new byte[cDataPartition.Length];

            //Copying Variable Bytes of Partition Information to Command Data
            Array.Copy(cDataPartition, 0, cPartitionData, 0, cDataPartition.Length);
            
            CommandData = cPartitionData;
        }

        /// <summary>
        /// Parameter to Send to Alarm System
        /// </summary>
        public override object Parameter
        {
            get { return this._dictionaryParameter; }
            set { this._dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
        }
    }
}
