/*
 * Builds and parses the session-opening exchange with the panel. FillCommandAndCommandData packs a
 * fixed 14-byte payload from an optional parameter dictionary, filling defaults for most missing
 * fields, and sets the IsOpenSession flag. ParseData reads the same 14-byte layout from the reply
 * and returns it as a dictionary. It also writes the device ID, buffer sizes, encryption type and,
 * for the two recognised encryption types, the protocol version into the shared
 * Itv2ProtocolLayerContext, so these values stay with the connection rather than with this
 * message.
 */
namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ITV2ProtocolLibrary.Exceptions;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to open message session
    /// </summary>
    public class OpenSessionMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Fill command and command data based on the given user request along with command
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[2] { 6, 10 };
            // The payload is 14 bytes: device type, then two bytes each for device ID, software
            // version, protocol version, Tx buffer and Rx buffer, then two fixed bytes, then the
            // encryption type byte. When Parameter is null all 14 bytes stay zero.
            this.CommandData = new byte[14];

            int index = 0;
            Dictionary<string, object> param = (Dictionary<string, object>)this.Parameter;
            // IsOpenSession is true by default and is cleared only when the dictionary's
            // DeviceSource equals the string "Simulator".
            this.IsOpenSession = true;

            if (param != null && param.ContainsKey("DeviceSource") && param["DeviceSource"].Equals("Simulator"))
            {
                this.IsOpenSession = false;
            }

            // Unlike the other fields, EncryptionType has no default, so a dictionary without that
            // key throws KeyNotFoundException at the last assignment of this block.
            if (param != null)
            {
                Itv2PanelDeviceTypeEnum deviceType = Itv2PanelDeviceTypeEnum.MotionLevel2Device;
                if (param.ContainsKey("DeviceType"))
                {
                    // The stored value must be boxed as Itv2PanelDeviceTypeEnum or its underlying
                    // type, otherwise the unboxing cast throws InvalidCastException.
                    deviceType = (Itv2PanelDeviceTypeEnum)param["DeviceType"];
                }

                this.CommandData[index++] = (byte)deviceType;

                // Each two-byte field must be supplied as a byte array with at least two elements;
                // only its first two bytes are copied.
                byte[] deviceId = param.ContainsKey("DeviceID") ? (byte[])param["DeviceID"] : new byte[2];
                this.CommandData[index++] = deviceId[0];
                this.CommandData[index++] = deviceId[1];

                byte[] swversion = param.ContainsKey("SWVersion") ? (byte[])param["SWVersion"] : new byte[2] { 1, 0 };

                this.CommandData[index++] = swversion[0];
                this.CommandData[index++] = swversion[1];

                byte[] protocolversion = param.ContainsKey("ProtocolVersion") ? (byte[])param["ProtocolVersion"] : new byte[2] { 1, 14 };
                this.CommandData[index++] = protocolversion[0];
                this.CommandData[index++] = protocolversion[1];

                byte[] txBuffer = param.ContainsKey("TxBuffer") ? (byte[])param["TxBuffer"] : new byte[2] { 8, 0 };
                this.CommandData[index++] = txBuffer[0];
                this.CommandData[index++] = txBuffer[1];

                byte[] rxBuffer = param.ContainsKey("RxBuffer") ? (byte[])param["RxBuffer"] : new byte[2] { 4, 0 };
                this.CommandData[index++] = rxBuffer[0];
                this.CommandData[index++] = rxBuffer[1];
                
                ////added byte for AllowEncMode = 1, AppMaxMsgSize = 0 and 1, indicating AppMaxMsgSize = 64
                this.CommandData[index++] = 0;
                this.CommandData[index++] = 1;

                ////byte for enc mode
                this.CommandData[index] = Convert.ToByte(param["EncryptionType"]);
            }
        }

        /// <summary>
        /// Parse the input byte array according to Access message format and get the response values in dictionary
        /// </summary>
        /// <param name="data">Byte array to parse</param>
        /// <param name="protocolLayerContext">protocol Layer Context reference</param>
        /// <returns>Dictionary of key,value pair which contains parser values</returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] responseData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);

                if (responseData == null)
                {
                    return null;
                }

                Itv2PanelDeviceTypeEnum deviceType;
                // The byte is turned into decimal text and parsed; a numeric string parses even
                // when no enum member has that value, and then Enum.GetName returns null, so
                // DeviceType is reported as null.
                Enum.TryParse<Itv2PanelDeviceTypeEnum>(responseData[0].ToString(CultureInfo.InvariantCulture), out deviceType);
                var deviceTypeStr = Enum.GetName(deviceType.GetType(), deviceType);

                // Device ID is big-endian: bytes 0x12, 0x34 give 0x1234 = 4660.
                int deviceId = (int)((responseData[1] << 8) + responseData[2]);

                string swVersionString = string.Format(
                    "{0}.{1}",
                    MessageHelper.ConvertToBCDinText(responseData[3]),
                    MessageHelper.ConvertToBCDinText(responseData[4]));
                // The "{0}.{1}" text is parsed with the invariant culture and reformatted to two
                // decimals, so "1.2" becomes "1.20"; the version string comparisons below depend
                // on this normalised form. Text that is not a number throws FormatException and
                // the method returns null.
                double dswVersion = Convert.ToDouble(swVersionString, CultureInfo.InvariantCulture);
                swVersionString = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", dswVersion);

                string protocolVersionString = string.Format(
                    "{0}.{1}",
                    MessageHelper.ConvertToBCDinText(responseData[5]),
                    MessageHelper.ConvertToBCDinText(responseData[6]));
                double dprotocolVersion = Convert.ToDouble(protocolVersionString, CultureInfo.InvariantCulture);
                protocolVersionString = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", dprotocolVersion);

                // Buffer sizes are big-endian as well; the send defaults {8, 0} and {4, 0} would
                // read back as 2048 and 1024.
                int txBufferSize = (int)((responseData[7] << 8) + responseData[8]);
                int rxBufferSize = (int)((responseData[9] << 8) + responseData[10]);

                // Index 13 is the last byte of the 14-byte layout, the same position where
                // FillCommandAndCommandData writes the encryption type.
                byte encryptionFlag = responseData[13];

                Dictionary<string, object> response = new Dictionary<string, object>
                {
                    {Itv2ProtocolResponseKeyConstants.DeviceType, deviceTypeStr},
                    {Itv2ProtocolResponseKeyConstants.DeviceID, deviceId},
                    {Itv2ProtocolResponseKeyConstants.SWVersion, swVersionString},
                    {Itv2ProtocolResponseKeyConstants.ProtocolVersion, protocolVersionString},
                    {Itv2ProtocolResponseKeyConstants.TxBuffer, txBufferSize},
                    {Itv2ProtocolResponseKeyConstants.RxBuffer, rxBufferSize},
                    {"EncryptionType", encryptionFlag}
                };
                Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref response);

                Itv2ProtocolLayerContext layerConext = protocolLayerContext as Itv2ProtocolLayerContext;

                // When the context is not an Itv2ProtocolLayerContext, the response is returned
                // without ReceivedSequenceNoAllZero and nothing is stored in the context.
                if (layerConext != null)
                {
                    response.Add("ReceivedSequenceNoAllZero", layerConext.IsReceivedSeqNumberZero);

                    layerConext.DeviceID = deviceId;
                    layerConext.EncyrptionType = Convert.ToInt32(encryptionFlag);
                    layerConext.TxBufferSize = txBufferSize;
                    layerConext.RxBufferSize = rxBufferSize;

                    // ProtocolVersion is assigned only for the two encryption types checked here;
                    // any other encryption byte leaves the context's earlier version in place.
                    // Under Type1, "2.02" selects V202 and every other string, including "1.28",
                    // selects V129.
                    if (layerConext.EncyrptionType == (int)EncryptionType.Type1)
                    {
                        if (protocolVersionString == "1.29")
                        {
                            layerConext.ProtocolVersion = Itv2ProtocolVersion.V129;
                        }
                        else if (protocolVersionString == "2.02")
                        {
                            layerConext.ProtocolVersion = Itv2ProtocolVersion.V202;
                        }
                        else if (protocolVersionString == "1.28")
                        {
                            layerConext.ProtocolVersion = Itv2ProtocolVersion.V129;
                        }
                        else
                        {
                            layerConext.ProtocolVersion = Itv2ProtocolVersion.V129;
                        }
                    }
                    else if (layerConext.EncyrptionType == (int)EncryptionType.Type2)
                    {
                        //// reply message 40 10 00 11 c3 14 02 02 01 01 02 32 43 00 d2 07 07 02 00 00 00 00 02 2c 60
                        //// does indicate PI V2.02 has ECB 128-bit encryption
                        layerConext.ProtocolVersion = Itv2ProtocolVersion.V223;
                    }
                }

                LogHelper.PrintParseValues(this.GetType().Name, response);

                return response;
            }
            catch (Exception ex)
            {
                // Exceptions from short data or non-numeric version text end here, so callers see
                // null, the same as when ExtractMessageData rejects the frame.
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, ex);

                // Return null on parsing failed
                return null;
            }
        }
    }
}
