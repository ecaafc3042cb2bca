/*
 * Builds and parses a late-to-open control message. The send side passes the caller's Data bytes
 * through unchanged behind the fixed command bytes, and the parse side turns each payload byte
 * into a per-partition enabled flag under the LateToOpenControl key.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class LateToOpenControlReadResponseMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// To say whether this message is an ack
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        protected override void FillCommandAndCommandData()
        {
            var parameter = Parameter as Dictionary<string, object>;
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            // Data must be a byte[]; it becomes CommandData as is, with no length check.
            if (!parameter.ContainsKey("Data"))
            {
                throw new InvalidProtocolDataException("Date is mandatory but not provided.");
            }

            Command = new byte[] { 0x47, 0x32 };
            CommandData = (byte[])parameter["Data"];
            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
	        int partition = 0;
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (messageData == null)
                {
                    return null;
                }

                var lateToOpenInfo = new Dictionary<int, bool>();
                var parameter = new Dictionary<string, object>{{KeyConstants.LateToOpenControl, lateToOpenInfo}};
                
                // Partitions are numbered from 1 in payload order, and any non-zero byte counts as
                // true. Example: payload {1, 0, 5} gives {1: true, 2: false, 3: true}; an empty
                // payload gives an empty map.
                foreach (var messageByte in messageData)
                {
                    partition++;
                    lateToOpenInfo.Add(partition, Convert.ToBoolean(messageByte));
                }

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parameter);
                
                LogHelper.PrintParseValues(GetType().Name, parameter);

                return parameter;
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }

    }
}
