/*
 * Builds a silence-troubles request under command bytes 9, 18. The payload is a variable-length
 * partition number, then one user activity type byte, then the access code bytes when they are
 * given, in that order.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Protocol message class for Silence Troubles
    /// </summary>
    public class SilenceTroublesMessage : BaseItv2ProtocolMessage
    {
        #region Variable declaration
        /// <summary>
        /// Parameter store; a value that is not a dictionary is stored as null, which
        /// FillCommandAndCommandData rejects with ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;
        #endregion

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
            this.Command = new byte[] { 9, 18 };

            Dictionary<string, object> parameter = this._dictionaryParameter;
            int index = 0;
            byte[] accessBytes = null;
            byte[] partitionNoBytes = null;
            int accessCodeLength = 0;

            if (parameter == null) throw new ArgumentNullException("Parameter", "Parameter should not be null.");

            if (!parameter.ContainsKey("PartitionNumber")) throw new InvalidProtocolDataException("Partition number is mandatory but not provided.");
            if (!parameter.ContainsKey("UserActivityType")) throw new InvalidProtocolDataException("User Activity Type is mandatory but not provided.");

            // UserActivityType must be a boxed int. The double cast first unboxes it and then
            // keeps only the low byte, so 300 is sent as 44.
            byte activityType = (byte)(int)parameter["UserActivityType"];
            if (this._dictionaryParameter.ContainsKey("AccessCode"))
            {
                // The access code is turned into text before it is encoded, so a value of any type
                // is accepted as long as its string form suits GetAccessCodeBytes.
                accessBytes = MessageHelper.GetAccessCodeBytes(this._dictionaryParameter["AccessCode"].ToString(), false);
                accessCodeLength = accessBytes.Length;
            }

            // Convert.ToInt32 accepts any convertible numeric value or numeric string, unlike the
            // strict unboxing cast used for the activity type.
            partitionNoBytes = Helper.Helper.VariableBytesFromNumericValue(Convert.ToInt32(parameter["PartitionNumber"]));

            // The buffer length is the partition bytes, plus one activity byte, plus the access
            // code length. The access code length stays 0 when no code is given, so the buffer
            // then ends at the activity byte.
            this.CommandData = new byte[partitionNoBytes.Length + 1 + accessCodeLength];
            
            Array.Copy(partitionNoBytes, 0, this.CommandData, index, partitionNoBytes.Length);

            index += partitionNoBytes.Length;
            this.CommandData[index++] = activityType;

            if (accessBytes != null)
                Array.Copy(accessBytes, 0, this.CommandData, index, accessBytes.Length);
        }

        #endregion
    }
}
