/*
 * Builds the acknowledged 0x07 0x01 request, whose only data is the partition number from the
 * parameter dictionary in its variable byte form.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class ExitConfigurationModeMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Left null when Parameter is given anything but a Dictionary&lt;string, object&gt;. The
        /// Partition key must be present before the command is filled.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        public override bool IsAckNeeded
        {
            get { return true; }
        }

        /// <summary>
        /// Formation of the Event command and command data
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            //Set Command  
            Command = new byte[] { 0x07, 0x01 };

            byte[] cDataPartition =
                Helper.Helper.VariableBytesFromNumericValue(
                    Convert.ToInt32(_dictionaryParameter[KeyConstants.Partition]));

            // The encoded partition is copied into a new array of the same length, so CommandData
            // holds its own array, not the one the helper returned.
            byte[] cParititionData = new byte[cDataPartition.Length];

            Array.Copy(cDataPartition, 0, cParititionData, 0, cDataPartition.Length);
            CommandData = cParititionData;
        }

        public override object Parameter
        {
            get { return _dictionaryParameter; }
            set { _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
        }
    }
}
