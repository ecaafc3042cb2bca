/*
 * Wraps a payload in command 0x06 0x12, sent without application sequencing and without needing an
 * acknowledgement. FillCommandAndCommandData writes the fixed bytes 0x80 0x01, then a preset body
 * chosen by MessageType, then any ExtraData bytes. ParseData only checks that the frame can be
 * extracted, and returns a dictionary with no payload fields of its own.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class PassThroughItv2Message : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Holds Parameter only when it was set to a Dictionary&lt;string, object&gt;; any other
        /// value stores null. FillCommandAndCommandData calls ContainsKey on this field directly,
        /// so it needs a dictionary here.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        public override bool IsAckNeeded => false;

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x06, 0x12 };
            IsAppSequence = false;
            IsAppSequenceIncrement = false;
            byte[] commandData = new byte[0];
            byte[] extraData = null;

            if (_dictionaryParameter.ContainsKey("MessageType"))
            {
                Itv2ProtocolCommonDefinition cmdType = (Itv2ProtocolCommonDefinition)_dictionaryParameter["MessageType"];
                // Only SwVersionResponseCommand has a preset body. Any other MessageType, or a
                // missing key, leaves the body empty.
                switch (cmdType)
                {
                    case Itv2ProtocolCommonDefinition.SwVersionResponseCommand:
                        commandData = new byte[] { 0x08, 0x00, 0xC5, 0x06, 0x0D };
                        break;
                }
            }
            

            if (_dictionaryParameter.ContainsKey("ExtraData"))
            {
                // ExtraData must be a byte[], because it is cast directly.
                extraData = (byte[])_dictionaryParameter["ExtraData"];
            }

            // Two header bytes come before the body. For example, no preset body and a 3-byte
            // ExtraData give 5 bytes: 0x80, 0x01, then the three extra bytes.
            byte[] mutableCommandData = extraData != null ? new byte[extraData.Length + commandData.Length + 2] : new byte[commandData.Length + 2];

            mutableCommandData[0] = 0x80;
            mutableCommandData[1] = 0x01;
            Array.Copy(commandData, 0, mutableCommandData, 2, commandData.Length);
  
            if (extraData != null)
            {
                // The extra bytes start right after the header and the preset body.
                Array.Copy(extraData, 0, mutableCommandData, commandData.Length + 2, extraData.Length);
            }

            CommandData = mutableCommandData;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] bytesForParsing = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (bytesForParsing == null)
                {
                    return null;
                }

                var protocolParameter = new Dictionary<string, object>();

                // Apart from anything AddResetKeyIfPanelResets adds, the result is empty.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref protocolParameter);
                LogHelper.PrintParseValues(GetType().Name, protocolParameter);
                return protocolParameter;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

        public override object Parameter { get => _dictionaryParameter;
            set => _dictionaryParameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null; }
    }
}
