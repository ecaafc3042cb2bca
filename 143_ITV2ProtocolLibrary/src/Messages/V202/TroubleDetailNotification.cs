/*
 * Decodes trouble detail notifications; no outgoing payload is built here. The message data is a
 * sequence of records. Each record holds a module type, a trouble type and a device module number,
 * each as a length-prefixed variable-length number, followed by one status byte. The result has
 * one "Data" entry listing a dictionary per record. A null extraction result, or any exception
 * thrown while parsing, makes ParseData return null.
 */
using System;
using System.Collections.Generic;

using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V202
{
    /// <summary>
    /// Represents TroubleDetail notification
    /// </summary>
    public class TroubleDetailNotification : BaseItv2ProtocolMessage
    {
        #region Private

        /// <summary>
        /// Holds Parameter
        /// </summary>
        private Dictionary<string, object> _parameter;

        #endregion Private

        #region Virtual Functions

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
                var troubleDetails = new List<Dictionary<string, int>>();

                int length = messageData.Length;
                int index = 0;

                // Records are read back to back until all the data has been used.
                while (index < length)
                {
                    Dictionary<string, int> troubleDetail = new Dictionary<string, int>();

                    // The prefix byte gives how many value bytes follow; a prefix of 1 copies 2
                    // bytes and moves index on by 2.
                    var moduleTypeBytesLength = Convert.ToInt32(messageData[index]);
                    var moduleTypeByteArray = new byte[moduleTypeBytesLength + 1];

                    Array.Copy(messageData, index, moduleTypeByteArray, 0, moduleTypeBytesLength + 1);
                    var moduleTypeUsedBytes = 0;
                    int moduleType = Helper.Helper.ConvertVariableBytesToInt(moduleTypeByteArray, out moduleTypeUsedBytes);

                    index = index + moduleTypeBytesLength + 1;

                    troubleDetail.Add("ModuleType", moduleType);

                    var troubleTypeBytesLength = Convert.ToInt32(messageData[index]);
                    var troubleTypeByteArray = new byte[troubleTypeBytesLength + 1];

                    Array.Copy(messageData, index, troubleTypeByteArray, 0, troubleTypeBytesLength + 1);
                    var troubleTypeUsedBytes = 0;
                    int troubleType = Helper.Helper.ConvertVariableBytesToInt(troubleTypeByteArray, out troubleTypeUsedBytes);

                    index = index + troubleTypeBytesLength + 1;

                    troubleDetail.Add("TroubleType", troubleType);

                    var deviceModuleNumberBytesLength = Convert.ToInt32(messageData[index]);
                    var deviceModuleNumberArray = new byte[deviceModuleNumberBytesLength + 1];

                    Array.Copy(messageData, index, deviceModuleNumberArray, 0, deviceModuleNumberBytesLength + 1);
                    var deviceModuleNumberUsedBytes = 0;
                    int deviceModuleNumber = Helper.Helper.ConvertVariableBytesToInt(deviceModuleNumberArray, out deviceModuleNumberUsedBytes);

                    index = index + deviceModuleNumberBytesLength + 1;

                    troubleDetail.Add("DeviceModuleNumber", deviceModuleNumber);

                    // The status byte is widened to int when it is stored in the
                    // Dictionary<string, int>.
                    var status = messageData[index];
                    troubleDetail.Add("Status", status);
                    index++;
                    // A record is added only after all four of its fields have been read; a
                    // truncated last record throws, and the whole result is null.
                    troubleDetails.Add(troubleDetail);
                }

                result.Add("Data", troubleDetails);
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref result);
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
            // The value is kept only if it is a Dictionary<string, object>; ParseData does not
            // read it.
            set { _parameter = value as Dictionary<string, object>; }
        }

        #endregion Public Properties
    }
}
