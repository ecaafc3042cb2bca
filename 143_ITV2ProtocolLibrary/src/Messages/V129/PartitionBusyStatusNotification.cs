/*
 * Parses an incoming partition busy-status notification into a dictionary holding Partition and
 * Status. A null extraction result and any exception both produce null; exceptions are logged
 * first.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class PartitionBusyStatusNotification : BaseItv2ProtocolMessage
    {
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
                int length = System.Convert.ToInt32(bytesForParsing[0]);
                // The first byte counts the partition bytes that follow. For payload [1, P, S],
                // only [1, P] reaches ConvertVariableBytesToInt.
                byte[] byteArray = new byte[length + 1];
                Array.Copy(bytesForParsing, 0, byteArray, 0, length + 1);
                int posPartArray;
                int partition = Helper.Helper.ConvertVariableBytesToInt(byteArray, out posPartArray);
                protocolParameter.Add("Partition", partition);
                // Status comes from the last byte whatever the partition length is. A numeric
                // string makes Enum.Parse accept even unnamed values.
                object status = Enum.Parse(typeof(PartitionBusyStatusProtocolEnum), bytesForParsing[bytesForParsing.Length - 1].ToString());
                protocolParameter.Add("Status", status);

                // The dictionary is passed by ref, so the returned reference is whatever
                // AddResetKeyIfPanelResets leaves there.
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
    }
}
