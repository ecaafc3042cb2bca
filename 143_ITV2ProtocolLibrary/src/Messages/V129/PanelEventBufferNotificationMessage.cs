namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to parse the Panel Event Buffer Notification Message
    /// </summary>
    public class PanelEventBufferNotificationMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Gets a value indicating whether to ack this message or not
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return true; }
        }

        /// <summary>
        /// Parse panel event buffer notification message
        /// </summary>
        /// <param name="data">Array of byte to parse</param>
        /// <param name="protocolLayerContext">Protocol layer context reference</param>
        /// <returns>Dictionary containing category and event code</returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] responseData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);

                if (responseData == null)
                {
                    return null;
                }

                int index = 0;
                // Reads the variable-length partition and moves index past it.
                int partition = Helper.GetFirstVariableBytesAsIntFromByteArray(responseData, ref index);
                int indexOfEventCode = index;

                // The byte just after the event code's length byte is taken as the category.
                int category = responseData[indexOfEventCode + 1];
                // The category is looked up by its hex text, so the enum member names must match
                // the hex form; an unknown category throws and the parse returns null.
                var panelEventCategory = Enum.Parse(typeof(EventsCategoryEnum), category.ToString("X"));

                // Continues from the same index, so the event code is read after the partition.
                int eventCode = Helper.GetFirstVariableBytesAsIntFromByteArray(responseData, ref index);

                Dictionary<string, object> response = new Dictionary<string, object>
                {
                    { Itv2ProtocolResponseKeyConstants.Partition, partition },
                    { Itv2ProtocolResponseKeyConstants.EventCode, eventCode },
                    { Itv2ProtocolResponseKeyConstants.Category, panelEventCategory }
                };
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
