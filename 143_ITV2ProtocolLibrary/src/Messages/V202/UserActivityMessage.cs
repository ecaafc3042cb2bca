/*
 * Builds and decodes a user activity message, and this message asks for an acknowledgement.
 * Building writes command 0x09 0x12 with the partition number in variable-length form, one
 * activity type byte and a BCD-encoded access code; all three parameter entries are required.
 * ParseData reads the partition number and the single byte after it. It casts that byte to
 * UserActivityType, which is a different enum from the TypeOfUserActivity used when building. A
 * null extraction result, or any exception thrown while parsing, makes ParseData return null.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V202
{
    /// <summary>
    /// Represents user activity message
    /// </summary>
    public class UserActivityMessage : BaseItv2ProtocolMessage
    {
        #region Private

        /// <summary>
        /// Holds _paremeter
        /// </summary>
        private Dictionary<string, object> _parameter;

        #endregion Private

        #region Virtual Functions

        /// <inheritdoc/>
        public override bool IsAckNeeded
        {
            get { return true; }
        }

        /// <inheritdoc/>
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[2] { 0x09, 0x12 };
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!_parameter.ContainsKey("PartitionNumber"))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("TypeOfUserActivity"))
            {
                throw new InvalidProtocolDataException("Type Of user activity is mandatory but not provided.");
            }

            if (!_parameter.ContainsKey("AccessCode"))
            {
                throw new InvalidProtocolDataException("Access Code is mandatory but not provided.");
            }

            int length = 0;

            // Convert.ToInt32 accepts numeric types and numeric text; a value it cannot convert
            // throws, and nothing here catches it.
            byte[] partitionNumber = Helper.Helper.VariableBytesFromNumericValue(Convert.ToInt32(_parameter["PartitionNumber"]));

            // Since length is 0, the activity type offset is simply the partition byte count.
            int typeOfUserActivityIndex = length + partitionNumber.Length;

            // The value must be boxed as TypeOfUserActivity or as its underlying integral type; it
            // is written as a single byte.
            var typeUserActivity = (TypeOfUserActivity)_parameter["TypeOfUserActivity"];

            int accessCodeIndex = typeOfUserActivityIndex + 1;

            // Convert.ToInt16 limits the access code to -32768 to 32767; a code such as 123456
            // throws OverflowException.
            byte[] accessCode = MessageHelper.BcdVariableBytesFromNumericAccessCode(Convert.ToInt16(_parameter["AccessCode"]), false);

            // For example, a 1-byte partition and a 2-byte access code give 1 + 1 + 2 = 4 bytes.
            int dataLength = accessCodeIndex + accessCode.Length;

            int index = 0;
            byte[] data = new byte[dataLength];
            Array.Copy(partitionNumber, 0, data, index, partitionNumber.Length);
            index += partitionNumber.Length;
            data[index] = (byte)typeUserActivity;
            index++;
            Array.Copy(accessCode, 0, data, index, accessCode.Length);

            CommandData = data;
        }

        /// <inheritdoc/>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);

                if (messageData == null)
                {
                    return null;
                }

                int intIndex = 0;
                var partitionNumber = Helper.Helper.GetFirstVariableBytesAsIntFromByteArray(messageData, ref intIndex);

                // Only the one byte after the partition number is read; any bytes after it are
                // ignored.
                var type = (UserActivityType)messageData[intIndex];

                var result = new Dictionary<string, object>
                              {
                               { "PartitionNumber", partitionNumber },
                               { "Type", type },
                              };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref result);
                LogHelper.PrintParseValues(GetType().Name, result);
                return result;
            }
            catch (Exception ex)
            {
                // Data that ends before the type byte makes the indexing throw; that is logged,
                // and the result is null.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        #endregion Virtual Functions

        #region Public Properties

        /// <inheritdoc/>
        public override Object Parameter
        {
            get { return _parameter; }
            set { _parameter = value as Dictionary<string, object>; }
        }

        #endregion Public Properties
    }
}
