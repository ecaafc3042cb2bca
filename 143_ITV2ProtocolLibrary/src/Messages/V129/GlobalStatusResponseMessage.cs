using System;
using System.Collections.Generic;

using ITV2ProtocolLibrary.Helper;
using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Class will handle the Global Status Response Messages send by the Panel.in response to the
    /// command Global Status Request and other binary related commands.  
    /// </summary>
    public class GlobalStatusResponseMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Builds a global status response (0x08 0x10). Fields are filled only when DeviceSource
        /// equals Constants.Simulator; otherwise the command data is empty.
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            // The cast runs before the null check, so a non-dictionary Parameter throws
            // InvalidCastException here and never reaches the InvalidCastException branch below.
            Dictionary<string, object> parameter = (Dictionary<string, object>)Parameter;
            if (Parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }
            else if (parameter == null)
            {
                throw new InvalidCastException("Unable to cast Parameter to type Dictionary<string, object>");
            }

            //Scenario when the request has been sent from the panel.
            List<byte> commandData = new List<byte>();
            // The append order must match the wire layout that ParseData reads: date/time,
            // partition section, then zone bytes. Keys that are absent are simply skipped.
            if (parameter.ContainsKey(KeyConstants.DeviceSource) && parameter[KeyConstants.DeviceSource].Equals(Constants.Simulator))
            {

                //DateTime Field
                if (parameter.ContainsKey(KeyConstants.DateTime))
                    commandData.AddRange((byte[])parameter[KeyConstants.DateTime]);


                //PartitionBitMaskLength
                if (parameter.ContainsKey(KeyConstants.PartitionBitMaskLength))
                    commandData.Add((byte)parameter[KeyConstants.PartitionBitMaskLength]);

                //PartitionBitMask
                if (parameter.ContainsKey(KeyConstants.PartitionBitMask))
                    commandData.AddRange((byte[])parameter[KeyConstants.PartitionBitMask]);

                //BytesOfPartitionStatus Field
                if (parameter.ContainsKey(KeyConstants.BytesOfPartitionStatus))
                    commandData.Add((byte)parameter[KeyConstants.BytesOfPartitionStatus]);

                //PartitionStatus
                if (parameter.ContainsKey(KeyConstants.PartitionStatus))
                    commandData.AddRange((byte[])parameter[KeyConstants.PartitionStatus]);

                //ZoneStatus
                if (parameter.ContainsKey(KeyConstants.ZoneStatus))
                    commandData.AddRange((byte[])parameter[KeyConstants.ZoneStatus]);
            }

            // This message is marked as not being an app-originated sequence.
            IsAppSequence = false;
            Command = new byte[] { 0x08, 0x10 };
            CommandData = commandData.ToArray();
        }

        /// <summary>
        /// The method is responsible of getting 
        /// </summary>
        /// <param name="data">
        /// GetSensorStatus Response Data sent from panel.
        /// </param>
        /// <param name="protocolLayerContext">
        /// Protocol layer context
        /// </param>
        /// <returns>
        /// Dictionary containing pair of key ad value paired message parameters.
        /// </returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            // The layout is a 4-byte timestamp, then the partition status from offset 4, then zone
            // bitmap bytes to the end.
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                //[TimeDate] Get TimeDate
                var timeDate = GetGlobalStatusTimeDate(messageData);

                // The index is advanced by reference past the partition section, so the zone
                // parsing starts wherever it ends.
                var index = 4;
                //[PartitionStatus] Get Partition Status
                var partitionStatus = PartitionStatusHelper.GetAllPartitionStatus(messageData, ref index);

                //[ZoneStatus] Get Zone Status
                var zoneStatus = this.GetZoneStatus(messageData, index);

                Dictionary<string, object> parseValues = new Dictionary<string, object>
                                                             {
                                                                 { KeyConstants.PartitionStatus, partitionStatus},
                                                                 { KeyConstants.ZoneStatus, zoneStatus },
                                                                 { KeyConstants.TimeDate, timeDate}
                                                             };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parseValues);
                LogHelper.PrintParseValues(GetType().Name, parseValues);

                return parseValues;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
        
        /// <summary>
        /// Get global status time and date value.
        /// </summary>
        /// <param name="messageData">
        /// Whole message data.
        /// </param>
        /// <returns>
        /// Date time format.
        /// </returns>
        private static DateTime GetGlobalStatusTimeDate(byte[] messageData)
        {
            byte[] dateTimeinByte = new byte[4];
            // Copies the first 4 bytes. A shorter message throws, and the caller's catch turns
            // that into null.
            Array.Copy(messageData, dateTimeinByte, 4);
            return MessageHelper.ByteArrayToDateTime(dateTimeinByte);
        }
        #region Get Zone status
      
        /// <summary>
        /// Get Zone Status
        /// </summary>
        /// <param name="messageData">
        /// Message data received from panel.
        /// </param>
        /// <param name="index">
        /// Index to use.
        /// </param>
        /// <returns>
        /// Zone status is returned
        /// </returns>
        private Dictionary<int, Itv2ProtocolZoneStatus[]> GetZoneStatus(byte[] messageData, int index)
        {
            // Every zone gets an entry. Each remaining byte covers 8 zones, numbered from 1, for
            // example 2 bytes give zones 1 to 16.
            Dictionary<int, Itv2ProtocolZoneStatus[]> zoneStatusInDict = new Dictionary<int, Itv2ProtocolZoneStatus[]>();

            var noOfBytesToReadForZoneStatus = messageData.Length - index;
            int zoneNumber = 1;

            for (int i = 0; i < noOfBytesToReadForZoneStatus; i++)
            {
                //Bit 0
                var boolArrayForZoneStatus = MessageHelper.ConvertByteToItv2Bool(messageData[index++]);

                // zoneNumber keeps running across bytes, so bit j of byte i is zone i*8+j+1.
                for (int j = 0; j < 8; j++, zoneNumber++)
                {
                    Itv2ProtocolZoneStatus[] zoneStatus = new Itv2ProtocolZoneStatus[1];

                    if (boolArrayForZoneStatus[j])
                    {
                        zoneStatus[0] = Itv2ProtocolZoneStatus.ZoneInAlarm;
                        zoneStatusInDict.Add(zoneNumber, zoneStatus);
                    }
                    else
                    {
                        // Mark  Not In Alarm zones as well. 
                        zoneStatus[0] = Itv2ProtocolZoneStatus.ZoneNotInAlarm;
                        zoneStatusInDict.Add(zoneNumber, zoneStatus);
                    }
                        
                }
            }

            return zoneStatusInDict;
        }
        #endregion
    }
}
