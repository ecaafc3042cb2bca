/*
 * Decodes a panel notification about programming lead-in or lead-out. ParseData walks the
 * extracted payload with one running index through a length-prefixed partition, the programming
 * type, a length-prefixed user code, the access and mode bytes and a four-byte timestamp. It
 * returns these values in a dictionary. Any read past the end of the data is caught, and the
 * method then returns null.
 */
namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class information for panel programming lead in and lead out
    /// </summary>
    public class PanelProgrammingLeadInOutMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Gets a value indicating whether to ack this message or not
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Parse panel programming lead in and lead out message
        /// </summary>
        /// <param name="data">Array of byte to parse</param>
        /// <param name="protocolLayerContext">Protocol layer context reference</param>
        /// <returns>Dictionary containing Programming type, User and access</returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] responseData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);

                if (responseData == null)
                {
                    return null;
                }

                int responseDataIndex = 0;

                // Partition is a length-prefixed big-endian number: length 2 followed by 0x01,
                // 0x02 gives 258.
                byte partitionDataLength = responseData[responseDataIndex++];
                int partition = responseData[responseDataIndex++];

                for (int index = 1; index < partitionDataLength; index++)
                {
                    partition <<= 8;
                    partition += responseData[responseDataIndex++];
                }

                var programmingType =
                    (Itv2PanelProgrammingTypeEnum)responseData[responseDataIndex++];

                // A user code length of 0 means no code bytes follow, and UserCode is reported as
                // 0.
                var usercodeLength = responseData[responseDataIndex++];
                int userCode = 0;
                if (usercodeLength > 0)
                {
                    userCode = responseData[responseDataIndex++];
                    for (int index = 1; index < usercodeLength; index++)
                    {
                        userCode <<= 8;
                        userCode += responseData[responseDataIndex++];
                    }
                }

                // Access and mode are cast from single bytes without a range check, so a byte with
                // no matching member is kept as its numeric value.
                var access =
                    (Itv2PanelProgrammingLeadInOutAccessEnum)responseData[responseDataIndex++];
                var mode =
                    (Itv2PanelProgrammingModeEnum)responseData[responseDataIndex++];

                byte[] timeStampByteArray = new byte[4];

                // The timestamp is the four bytes right after the mode byte; if fewer than four
                // remain, Array.Copy throws ArgumentException and the method returns null.
                Array.Copy(responseData, responseDataIndex, timeStampByteArray, 0, 4);
                var timeStamp = MessageHelper.HexByteArrayToDateTime(timeStampByteArray, Itv2ProtocolDateTimeType.DateAndTime);

                Dictionary<string, object> response = new Dictionary<string, object>
                {
                    { Itv2ProtocolResponseKeyConstants.Partition, partition },
                    { Itv2ProtocolResponseKeyConstants.PanelProgrammingType, programmingType },
                    { Itv2ProtocolResponseKeyConstants.UserCode, userCode },
                    { Itv2ProtocolResponseKeyConstants.Access, access },
                    { Itv2ProtocolResponseKeyConstants.Mode, mode },
                    { Itv2ProtocolResponseKeyConstants.TimeStamp, timeStamp }
                };
                // The reset key is added before logging, so the logged values match what the
                // caller receives.
                Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref response);

                LogHelper.PrintParseValues(this.GetType().Name, response);

                return response;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, ex);
                return null;
            }
        }
    }
}
