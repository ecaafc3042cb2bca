namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to create message for late to open time write
    /// </summary>
    public class LateToOpenTimeWriteMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Parameter who is needed to make message
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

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

        /// <summary>
        /// Gets or sets parameter to build message
        /// </summary>
        public override object Parameter
        {
            get
            {
                return this._dictionaryParameter;
            }

            set
            {
                this._dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }


        #region Protected Methods

        /// <summary>
        /// Used to Fill command and command data based on the given user request along with command
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            // Command bytes select the late-to-open time write; the body is the variable-length
            // partition followed by fourteen bytes, one hour and one minute for each day.
            this.Command = new byte[2] { 7, 67 };
            Dictionary<string, object> parameters = this._dictionaryParameter;

            // A missing key throws KeyNotFoundException and a non-int value throws
            // InvalidCastException, since the value is unboxed directly as int.
            byte[] partition = Helper.VariableBytesFromNumericValue((int)parameters["Partition"]);
            // 14 is seven days times an hour byte and a minute byte; a one-byte partition gives 15
            // bytes of command data.
            int commandDataLength = partition.Length + 14;

            this.CommandData = new byte[commandDataLength];
            System.Array.Copy(partition, 0, this.CommandData, 0, partition.Length);
            int index = partition.Length;
            // Days run Sunday to Saturday, hour before minute; the panel reads the bytes by
            // position, so this order must not change.
            this.CommandData[index++] = this.GetHour(parameters["SundayHour"]);
            this.CommandData[index++] = this.GetMinute(parameters["SundayMinute"]);
            this.CommandData[index++] = this.GetHour(parameters["MondayHour"]);
            this.CommandData[index++] = this.GetMinute(parameters["MondayMinute"]);
            this.CommandData[index++] = this.GetHour(parameters["TuesdayHour"]);
            this.CommandData[index++] = this.GetMinute(parameters["TuesdayMinute"]);
            this.CommandData[index++] = this.GetHour(parameters["WednesdayHour"]);
            this.CommandData[index++] = this.GetMinute(parameters["WednesdayMinute"]);
            this.CommandData[index++] = this.GetHour(parameters["ThursdayHour"]);
            this.CommandData[index++] = this.GetMinute(parameters["ThursdayMinute"]);
            this.CommandData[index++] = this.GetHour(parameters["FridayHour"]);
            this.CommandData[index++] = this.GetMinute(parameters["FridayMinute"]);
            this.CommandData[index++] = this.GetHour(parameters["SaturdayHour"]);
            // Last byte, so the index is not advanced; it ends at commandDataLength - 1.
            this.CommandData[index] = this.GetMinute(parameters["SaturdayMinute"]);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Function to get byte value for hour field from input
        /// </summary>
        /// <param name="input">hour field value</param>
        /// <returns>Hour byte value</returns>
        private byte GetHour(object input)
        {
            // Convert.ToByte throws OverflowException for values outside 0 to 255, before the
            // range check is reached.
            byte output = Convert.ToByte(input);
            // Valid hours are 0 to 23.
            if (output > 23)
            {
                throw new InvalidProtocolDataException("The value for hour field is not valid");
            }

            return output;
        }

        /// <summary>
        /// Function to get byte value for minute field from input
        /// </summary>
        /// <param name="input">minute field value</param>
        /// <returns>minute byte value</returns>
        private byte GetMinute(object input)
        {
            byte output = Convert.ToByte(input);
            // Valid minutes are 0 to 59.
            if (output > 59)
            {
                throw new InvalidProtocolDataException("The value for minute field is not valid");
            }

            return output;
        }

        #endregion
    }
}
