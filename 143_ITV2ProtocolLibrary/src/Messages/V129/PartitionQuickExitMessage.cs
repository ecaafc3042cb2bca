namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to create message for PartitionQuickExit message
    /// </summary>
    public class PartitionQuickExitMessage : BaseItv2ProtocolMessage  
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

        #region Properties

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

        #endregion

        #region Protected Methods

        /// <summary>
        /// Used to Fill command and command data based on the given user request along with command
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            // Command bytes select quick exit; the body is only the variable-length partition
            // number.
            this.Command = new byte[2] { 9, 16 };

            Dictionary<string, object> parameters = this._dictionaryParameter;

            if (parameters == null)
            {
                throw new System.ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!parameters.ContainsKey(ITV2ProtocolRequestKeyConstants.PartitionNumber))
            {
                throw new InvalidProtocolDataException("Partition number is mandatory but not provided.");
            }
            
            // Partition number
            this.CommandData = Helper.VariableBytesFromNumericValue(Convert.ToInt32(parameters[ITV2ProtocolRequestKeyConstants.PartitionNumber]));
            
        }
        #endregion
    }
}
