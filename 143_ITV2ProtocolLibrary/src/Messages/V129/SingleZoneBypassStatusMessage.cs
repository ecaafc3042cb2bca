/*
 * Builds and parses a single-zone bypass status message. Building writes the zone number in
 * variable-length form, followed by a control byte that may only be 0 or 1. Parsing reads a
 * length-prefixed big-endian zone number and reports bypass as true when the final payload byte
 * equals 1. Both methods catch their own failures, log them and fall back to null instead of
 * throwing.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Protocol message class for Single Zone Bypass Status
    /// </summary>
    public class SingleZoneBypassStatusMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Parameter store; the setter keeps null for any value that is not a Dictionary&lt;string,
        /// object&gt;.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        /// <summary>
        /// Gets or sets Parameter
        /// </summary>
        public override object Parameter
        {
            get => _dictionaryParameter;
            set => _dictionaryParameter = value as Dictionary<string, object>;
        }

        /// <summary>
        /// Prepares command and command data
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[2] { 8, 32 };
            int index = 0;
            try
            {
                // With no parameters, the command data is left null and no exception is raised.
                if (this._dictionaryParameter != null)
                {
                    if (!this._dictionaryParameter.ContainsKey("Zone")) throw new InvalidProtocolDataException("Zone information is not provided");
                    if (!this._dictionaryParameter.ContainsKey("ControlByte")) throw new InvalidProtocolDataException("Control byte information is not provided");
                    // Zone and ControlByte must be stored as boxed bytes. Unboxing any other type,
                    // such as an int, throws InvalidCastException, which the catch below turns
                    // into null command data. Because Zone is unboxed as a byte, it cannot exceed
                    // 255 here.
                    if ((byte)this._dictionaryParameter["ControlByte"] > 1) throw new InvalidProtocolDataException("Control byte information is not valid");

                    byte[] zoneNumber = Helper.Helper.VariableBytesFromNumericValue((byte)this._dictionaryParameter["Zone"]);
                    byte flagValue = (byte)this._dictionaryParameter["ControlByte"];
                    byte[] data = new byte[zoneNumber.Length + 1];

                    Array.Copy(zoneNumber, 0, data, index, zoneNumber.Length);
                    data[zoneNumber.Length] = flagValue;
                    this.CommandData = data;
                    // IsAppSequence is cleared only when the data has been built successfully.
                    this.IsAppSequence = false;
                }
                else
                    this.CommandData = null;
            }
            catch (Exception e)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, e);
                this.CommandData = null;
            }
        }

        /// <summary>
        /// Parses the zone number and bypass status from command data
        /// </summary>
        /// <param name="data"></param>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                // The first byte gives how many bytes the zone number spans, and each following
                // byte is shifted in big-endian. Example: 2, 0x01, 0x02, 0x01 gives zone 0x0102 =
                // 258 and BypassStatus true.
                int len = messageData[0];
                int zoneno = messageData[1];
                for (int i = 1; i < len; i++)
                {
                    zoneno <<= 8;
                    zoneno += messageData[i + 1];
                }

                // The control byte is taken from the end of the payload, not from a position
                // computed after the zone bytes.
                var controlByte = messageData[messageData.Length - 1] == 0x01;

                var parameters = new Dictionary<string, object>
                {
                    { "Zone", zoneno},
                    { "BypassStatus", controlByte }
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parameters);
                LogHelper.PrintParseValues(this.GetType().Name, parameters);
                return parameters;
            }
            catch (Exception e)
            {
                // Any failure, including a payload too short for its length byte, is logged and
                // returns null.
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, e);
                return null;
            }
        }
    }
}
