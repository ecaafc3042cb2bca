namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to create message for Partition arm
    /// </summary>
    public class PartitionArmMessage : BaseItv2ProtocolMessage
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
            // Command bytes select partition arm; the body is the partition, one arm-mode byte,
            // then an optional access code.
            this.Command = new byte[2] { 9 , 0 };

            int cmdDataLen = 0;
            int partition = 0;
            byte[] accessCode = null;

            if (this._parameter == null)
            {
                throw new System.ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!this._parameter.ContainsKey(ITV2ProtocolRequestKeyConstants.Partition))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!this._parameter.ContainsKey(ITV2ProtocolRequestKeyConstants.ArmMode))
            {
                throw new InvalidProtocolDataException("Arm Mode is mandatory but not provided.");
            }

            // The partition is parsed from its text form, so both numbers and numeric strings are
            // accepted.
            if (!int.TryParse(this._parameter[ITV2ProtocolRequestKeyConstants.Partition].ToString(), out partition))
            {
                throw new InvalidProtocolDataException("Invalid partition value provided.");
            }

            // Set partition
            byte[] partitionBytes = Helper.VariableBytesFromNumericValue(partition);
            cmdDataLen += partitionBytes.Length;

            // Set Arm Mode
            byte armMode = Convert.ToByte(this._parameter[ITV2ProtocolRequestKeyConstants.ArmMode]);
            cmdDataLen += 1;

            // Check access code and add it
            if (this._parameter.ContainsKey(ITV2ProtocolRequestKeyConstants.AccessCode))
            {
                accessCode = MessageHelper.GetAccessCodeBytes(this._parameter[ITV2ProtocolRequestKeyConstants.AccessCode].ToString(), false);
                cmdDataLen += accessCode.Length;
            }

            byte[] cmdData = new byte[cmdDataLen];

            System.Array.Copy(partitionBytes, cmdData, partitionBytes.Length);
            // The arm mode always sits right after the partition bytes, and the access code
            // follows at partitionBytes.Length + 1.
            cmdData[partitionBytes.Length] = armMode;

            if (accessCode != null)
            {
                System.Array.Copy(accessCode, 0, cmdData, partitionBytes.Length + 1, accessCode.Length);
            }

            this.CommandData = cmdData;
        }
        #endregion
    }
}
