/*
 * Handles the event reporting configuration reply. ParseData decodes a flag byte, an ELS type byte
 * and a length-prefixed ELS block into a dictionary. Type 1 adds a zone list and type 2 adds event
 * buffer state. FillCommandAndCommandData builds a fixed six-byte payload that is sent without an
 * app sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages
{
    public class EventReportingConfigurationReadResponse : BaseItv2ProtocolMessage
    {
        public override bool IsAckNeeded => true;

        protected override void FillCommandAndCommandData()
        {
            // The payload is always CMD1, CMD2 and SEls followed by three fixed bytes, giving 01
            // 01 03 12 10 08; no Parameter is read.
            Command = new byte[] { 0x47, 0x61 };
            byte CMD1, CMD2, SEls;
            CMD1 = 0x01;
            CMD2 = 0x01;
            SEls = 0x03;
            List<byte> elsConfigList = new List<byte>();

            elsConfigList.Add(CMD1);
            elsConfigList.Add(CMD2);
            elsConfigList.Add(SEls);

            elsConfigList.AddRange(
                new List<byte>()
                {
                    0x12,
                    0x10,
                    0x08
                });

            CommandData = elsConfigList.ToArray();
            // Overrides the true value that PrepareData sets before calling this method.
            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (messageData == null)//if extracted message data is null
                    return null;

                int messageIndex = 0;
                var dict = new Dictionary<string, object>();

                // Byte 0 of Command Data - Notification and logging enable
                bool[] eventReportType = MessageHelper.ConvertByteToBitMask(messageData[messageIndex++]);
                // Each flag that is set is reported.
                if (eventReportType[0])
                    dict.Add("ReportingTypeNotification", true);
                // A clear flag adds no key, so readers must test ContainsKey rather than expect a
                // false entry.
                if (eventReportType[1])
                    dict.Add("ReportingTypeLogEvents", true);

                // Byte 1 of Command Data - The ELS type;
                var elsType = messageData[messageIndex++];

                // Byte 2 of Command Data - Length of the ELS data
                var elsDataLength = messageData[messageIndex++];
                // Data shorter than the stated length makes Array.Copy throw, which is caught and
                // returns null.
                var elsData = new byte[elsDataLength];
                Array.Copy(messageData, messageIndex, elsData, 0, elsDataLength);

                // Any ELS type other than 1 or 2 yields only the flag entries, with no EventType
                // key.
                if (elsType == 0x01)
                {
                    dict.Add("EventType", EventType.ZoneOpenClose);
                    var zonse = MessageHelper.BytesArrayFromBitMaskArray(elsData);
                    dict.Add("Zones", zonse);
                }

                else if (elsType == 0x02)
                {

                    dict.Add("EventType", EventType.LifeStyleEvents);
                    // Empty ELS data gives EventType alone. Otherwise the raw bytes are kept, and
                    // bitMask index 0 of the first byte sets EnableEventBuffer.
                    if (elsData.Length > 0)
                    {
                        bool[] bitMask = MessageHelper.ConvertByteToBitMask(elsData[0]);

                        dict.Add("PanelEventBufferByte", elsData);

                        if (bitMask[0])
                        {
                            dict.Add("EnableEventBuffer", true);
                        }
                        else
                        {
                            dict.Add("EnableEventBuffer", false);
                        }
                    }

                }

                return dict;
            }
            catch (Exception ex)
            {
                // Truncated input reaches this point as an index exception, so callers get null.
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, ex);
                return null;
            }
        }



        public List<int> GetZonesFromBitMask(byte bitMaskData, int index)
        {
            index++;
            List<int> zonesupported = new List<int>();

            return zonesupported;
        }

    }
}
