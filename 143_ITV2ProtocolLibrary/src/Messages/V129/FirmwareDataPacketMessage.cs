using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Firmware Data Packet Message.
    /// </summary>
    public class FirmwareDataPacketMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Field to hold parameter value
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        #region Public Properties

        /// <summary>
        /// Parameter to Send to Alarm System
        /// </summary>
        public override object Parameter
        {
            get { return _dictionaryParameter; }
            // A direct cast, unlike the sibling messages: a non-dictionary value throws
            // InvalidCastException here instead of becoming null.
            set { _dictionaryParameter = (Dictionary<string, object>)value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        ///  Formation of the Fireware Data Packet command and command data. 
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            //Set Command
            Command = new byte[] { 0x03, 0x04 };

            //Byte[] constructor from Block Number
            var block = new byte[2];
            // Block and length are written as 2 bytes big-endian, for example block 300 gives 0x01
            // 0x2C. Values above 65535 lose their high bits.
            var iBlockValue = Convert.ToInt32(_dictionaryParameter[KeyConstants.Block]);

            block[1] = (byte)(iBlockValue & 0xFF);
            block[0] = (byte)(iBlockValue >> 8);

            //Byte[] constructor from DataPacket length
            var length = new byte[2];
            var iLengthPacket = Convert.ToInt32(_dictionaryParameter[KeyConstants.Length]);

            length[1] = (byte)(iLengthPacket & 0xFF);
            length[0] = (byte)(iLengthPacket >> 8);

            //Byte[] constructor of the whole DataPacket
            var data = (byte[])_dictionaryParameter[KeyConstants.Data];

            // The layout is block(2), length(2), then the payload, so the payload starts at offset
            // 4.
            CommandData = new byte[block.Length + length.Length + data.Length];

            for (var i = 0; i < block.Length; i++)
            {
                CommandData[i] = block[i];
            }
            for (var i = 0; i < length.Length; i++)
            {
                CommandData[i + 2] = length[i];
            }
            for (var i = 0; i < data.Length; i++)
            {
                CommandData[i + 2 + 2] = data[i];
            }
        }

        /// <summary>
        /// Prepares Firmware data packet received from panel. 
        /// </summary>
        /// <param name="data">
        /// Firmware Block Response Message Data.
        /// </param>
        /// <param name="protocolLayerContext">
        /// Protocol layer context
        /// </param>
        /// <returns>
        /// Dictionary with key as param and value as param's value.
        /// </returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                // The third argument is passed only here and not by the sibling parsers. Its
                // effect is defined by ExtractMessageData.
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);

                if (messageData == null)
                    return null;

                var block = new byte[2];
                var length = new byte[2];

                // A message shorter than 4 bytes gives a negative size. The OverflowException is
                // caught and turns into null.
                var dataPacket = new byte[messageData.Length - 4];

                block[0] = messageData[Itv2ProtocolMessageDefaultOffset.FirmwareBlockInfoOffset1];
                block[1] = messageData[Itv2ProtocolMessageDefaultOffset.FirmwareBlockInfoOffset2];
                length[0] = messageData[Itv2ProtocolMessageDefaultOffset.FirmwareBlockInfoOffset3];
                length[1] = messageData[Itv2ProtocolMessageDefaultOffset.FirmwareBlockInfoOffset4];

                // Block and length are returned as raw 2-byte arrays, not as numbers.
                Array.Copy(messageData, 4, dataPacket, 0, dataPacket.Length);

                var parseValues = new Dictionary<string, object>
                                                             { 
                                                                 { KeyConstants.Block, block },
                                                                 { KeyConstants.Length, length },
                                                                 { KeyConstants.Data, dataPacket }
                                                             };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parseValues);

                //Print variable data  
                LogHelper.PrintParseValues(GetType().Name, parseValues);
                return parseValues;
            }
            catch (Exception ex)
            {
                // Failures are logged with WriteTraceLog and only the exception message, unlike
                // the other parsers.
                LogHelper.WriteTraceLog(string.Format("Prepare data of {0} : Exception: {1}", GetType().Name, ex.Message));
                return null;
            }
        }
        #endregion
    }
}
