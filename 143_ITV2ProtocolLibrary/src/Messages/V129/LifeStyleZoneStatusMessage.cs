namespace ITV2ProtocolLibrary.Messages.V129
{
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Helper;
    using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;

    /// <summary>
    /// Class to report high defense Zone state value change, while monitoring via arm by pressing keys from network keypad
    /// </summary>
    public class LifeStyleZoneStatusMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// This function will parse data,extract response Dictionary from byte Array
        /// </summary>
        /// <param name="data">Byte array from panel or cloud to parse</param>
        /// <param name="protocolLayerContext">protocol Layer Context reference</param>
        /// <returns>Return Dictionary with key value pair</returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] responseData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);

                if (responseData == null)
                {
                    return null;
                }

                // The first byte gives how many bytes the zone number takes, most significant byte
                // first; for example a length of 2 with bytes 1 and 4 gives zone 260.
                int zoneNumber = responseData[1];
                int zoneStatusStartIndex = 0;

                // The status byte follows the zone number, at offset length + 1.
                zoneStatusStartIndex += responseData[0];

                for (int index = 1; index < responseData[0]; index++)
                {
                    zoneNumber <<= 8;
                    zoneNumber += responseData[index + 1];
                }

                // The cast does not check the value, so an undefined status byte yields its number
                // as text from ToString.
                Itv2LifeStyleZoneStatusEnum zoneStatus = (Itv2LifeStyleZoneStatusEnum)responseData[zoneStatusStartIndex + 1];

                Dictionary<string, object> response = new Dictionary<string, object>
                {
                    { Itv2ProtocolResponseKeyConstants.ZoneNumber, zoneNumber },
                    { Itv2ProtocolResponseKeyConstants.Status, zoneStatus.ToString() },
                };
                Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref response);
                LogHelper.PrintParseValues(this.GetType().Name, response);

                return response;
            }
            catch (System.Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, ex);
                // Any short or malformed frame ends here, and the caller receives null rather than
                // an exception.
                return null;
            }
        }
    }
}
