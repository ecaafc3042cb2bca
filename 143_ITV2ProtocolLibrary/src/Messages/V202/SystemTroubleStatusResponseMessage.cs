/*
 * Carries system trouble status with command 0x08 0x22. When building, the caller supplies the
 * payload already encoded, and it is sent unchanged. ParseData decodes a sequence of records. Each
 * record holds a length-prefixed variable-length module type, a count byte and that many
 * length-prefixed trouble types. The result has one "Data" entry that maps each module type, as a
 * string, to its list of trouble types. Any exception while parsing makes the whole result null.
 */
namespace ITV2ProtocolLibrary.Messages.V202
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Represents SystemTroubleStatusResponseMessage
    /// </summary>
    public class SystemTroubleStatusResponseMessage : BaseItv2ProtocolMessage
    {
        #region Private

        /// <summary>
        /// Holds Parameter
        /// </summary>
        private Dictionary<string, object> _parameter;

        #endregion Private

        #region Virtual Functions

        /// <inheritdoc/>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        #endregion Virtual Functions

        #region Virtual Functions

        /// <inheritdoc/>
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[2] { 0x08, 0x22 };
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (!_parameter.ContainsKey("DeviceModulesAndTroubleTypes"))
            {
                throw new InvalidProtocolDataException("DeviceModuleAnd TroubleTypes is mandatory but not provided.");
            }

            // The bytes must already be encoded and stored as a byte array; their content is not
            // checked here.
            CommandData = (byte[])_parameter["DeviceModulesAndTroubleTypes"];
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

                var result = new Dictionary<string, object>();
                var moduleTypes = new Dictionary<string, object>();

                int length = messageData.Length;
                int index = 0;

                // Records are read back to back until the index reaches the end of the data; a
                // truncated record throws, and the whole parse yields null.
                while (index < length)
                {
                    // Each number starts with a byte that gives how many bytes follow it. The
                    // prefix and those bytes are copied together, so a prefix of 2 copies 3 bytes
                    // and moves index on by 3.
                    var arraySize = Convert.ToInt32(messageData[index]);
                    var moduleTypeArray = new byte[arraySize + 1];

                    Array.Copy(messageData, index, moduleTypeArray, 0, arraySize + 1);
                    var moduleTypeUsedBytes = 0;
                    int moduleType = Helper.ConvertVariableBytesToInt(moduleTypeArray, out moduleTypeUsedBytes);

                    index = index + arraySize + 1;

                    // This single byte gives how many trouble type numbers follow for this module.
                    int troubleTypeCount = messageData[index];
                    index++;

                    var troubleTypes = new List<int>();

                    for (int i = 0; i < troubleTypeCount; i++)
                    {
                        var troubleTypeBytesLength = Convert.ToInt32(messageData[index]);
                        var troubleTypeByteArray = new byte[troubleTypeBytesLength + 1];

                        Array.Copy(messageData, index, troubleTypeByteArray, 0, troubleTypeBytesLength + 1);
                        var troubleTypeUsedBytes = 0;
                        int troubletype = Helper.ConvertVariableBytesToInt(troubleTypeByteArray, out troubleTypeUsedBytes);

                        index = index + troubleTypeBytesLength + 1;

                        troubleTypes.Add(troubletype);
                    }

                    // A module type that appears twice makes Add throw, so the whole result
                    // becomes null.
                    moduleTypes.Add(moduleType.ToString(), troubleTypes);
                }

                result.Add("Data", moduleTypes);
                Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref result);
                LogHelper.PrintParseValues(GetType().Name, result);
                return result;
            }
            catch (Exception ex)
            {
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
