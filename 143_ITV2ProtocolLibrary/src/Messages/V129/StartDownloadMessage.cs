/*
 * Builds and parses a start-download message whose payload is two bytes: a high length byte and a
 * low length byte. FillCommandAndCommandData requires both keys and writes them in hi, lo order
 * after command bytes 3, 1. ParseData reads them back from the first two payload bytes under the
 * same keys, as boxed bytes, so a parsed dictionary satisfies the build side's casts.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// This message class  contains the Start Download request/ Acknowledge response messages.
    /// </summary>
    public class StartDownloadMessage : BaseItv2ProtocolMessage
    {
        #region Variable declaration
        /// <summary>
        /// Parameter store; a value that is not a dictionary becomes null here and is then rejected
        /// when the data is built.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;
        #endregion

        #region Overridden Property Of BaseItv2ProtocolMessage Class

        /// <summary>
        /// Gets or sets Parameter
        /// </summary>
        public override object Parameter
        {
            get => _dictionaryParameter;
            set => _dictionaryParameter = value as Dictionary<string, object>;
        }
        #endregion


        #region Overridden Method Of BaseItv2ProtocolMessage Class

        protected override void FillCommandAndCommandData()
        {
            // This null check also covers a Parameter that was not a dictionary, because the
            // setter stores null for those.
            if (this._dictionaryParameter == null) throw new ArgumentNullException("Parameter", "Parameter should not be null.");

            if (!this._dictionaryParameter.ContainsKey("LengthHi")) throw new InvalidProtocolDataException("LengthHi is mandatory but not provided.");
            if (!this._dictionaryParameter.ContainsKey("LengthLo")) throw new InvalidProtocolDataException("LengthLo is mandatory but not provided.");

            this.Command = new byte[2] { 3, 1 };
            // Both values must be boxed bytes. A boxed int such as 5 fails the unboxing cast with
            // InvalidCastException.
            this.CommandData = new byte[2]
            {
                        (byte)this._dictionaryParameter["LengthHi"],
                        (byte)this._dictionaryParameter["LengthLo"]
            };
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                // A payload shorter than two bytes throws inside the try, and ParseData returns
                // null, the same result as when the helper yields no data.
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);

                if (messageData == null)
                    return null;

                var parameters = new Dictionary<string, object>
                {
                    { "LengthHi", messageData[0] },
                    { "LengthLo", messageData[1] }
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parameters);
                LogHelper.PrintParseValues(this.GetType().Name, parameters);
                return parameters;
            }
            catch (Exception e)
            {
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, e);
                return null;
            }
        }
        #endregion
    }
}
