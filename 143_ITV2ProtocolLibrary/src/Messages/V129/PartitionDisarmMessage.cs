namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to create message for Partition disarm
    /// </summary>
    public class PartitionDisarmMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Parameter who is needed to make message
        /// </summary>
        private Dictionary<string, object> _parameter;

        /// <summary>
        /// Gets a value indicating whether this message needs acknowledgement
        /// </summary>
        public override bool IsAckNeeded
        {
            get 
            {
                return false;
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets parameter to build message
        /// </summary>
        public override object Parameter
        {
            get
            {
                return this._parameter;
            }

            set
            {
                this._parameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Used to Fill command and command data based on the given user request along with command
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            // Command bytes select partition disarm; the body is the partition followed by the
            // access code, which, unlike the arm message, is mandatory.
            this.Command = new byte[2] { 9, 1 };

            int cmdDataLen = 0;

            if (this._parameter == null)
            {
                throw new System.ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!this._parameter.ContainsKey(ITV2ProtocolRequestKeyConstants.Partition))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!this._parameter.ContainsKey(ITV2ProtocolRequestKeyConstants.AccessCode))
            {
                throw new InvalidProtocolDataException("Access code is mandatory but not provided.");
            }

            int partition = 0;
            // The partition is parsed from its text form, so both numbers and numeric strings are
            // accepted.
            if (!int.TryParse(this._parameter[ITV2ProtocolRequestKeyConstants.Partition].ToString(), out partition))
            {
                throw new InvalidProtocolDataException("Invalid partition value provided.");
            }

            // Set partition
            byte[] partitionBytes = Helper.VariableBytesFromNumericValue(partition);
            cmdDataLen += partitionBytes.Length;

            // Set Access code
            byte[] accessCode = MessageHelper.GetAccessCodeBytes(this._parameter[ITV2ProtocolRequestKeyConstants.AccessCode].ToString(), false);
            
            // Length is the partition bytes plus the access code bytes, with no mode byte between
            // them.
            byte[] cmdData = new byte[cmdDataLen + accessCode.Length];

            System.Array.Copy(partitionBytes, cmdData, partitionBytes.Length);
            System.Array.Copy(accessCode, 0, cmdData, partitionBytes.Length, accessCode.Length);

            this.CommandData = cmdData;
        }
        #endregion
    }
}
