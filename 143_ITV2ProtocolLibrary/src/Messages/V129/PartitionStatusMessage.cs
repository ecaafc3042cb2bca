/*
 * Requests and decodes partition status. For a normal request FillCommandAndCommandData sends an
 * empty payload. Only when DeviceSource is "Simulator" does it build the payload from bitmask and
 * status fields supplied by the caller. ParseData hands the extracted payload to
 * PartitionStatusHelper.GetAllPartitionStatus and returns the per-partition result under the
 * "PartitionStatus" key.
 */
namespace ITV2ProtocolLibrary.Messages.V129
{
    using System;
    using System.Collections.Generic;
    using ITV2ProtocolLibrary.Helper;
    using ITV2ProtocolLibrary.Messages.CommonCodeHelpers;
    
    /// <summary>
    /// Partition Status Message
    /// </summary> 
    public class PartitionStatusMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Gets a value indicating whether to Ack this message or not
        /// </summary>
        public override bool IsAckNeeded
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// Fill command and command data based 
        /// on the given user request along with command
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            // The cast runs before the null checks: a null Parameter casts to null and reaches the
            // ArgumentNullException, while a value that is not a dictionary throws
            // InvalidCastException on this line.
            var parameter = (Dictionary<string, object>)this.Parameter;
            if (this.Parameter == null)
            {
                throw new System.ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (parameter == null)
            {
                throw new InvalidCastException("Unable to cast Parameter to type Dictionary<string, object>");
            }

            List<byte> cmddata = new List<byte>();
            bool deviceSoruceSimulator = false;
            if (parameter.ContainsKey("DeviceSource") && parameter["DeviceSource"].Equals("Simulator"))
            {
                deviceSoruceSimulator = true;
            }

            if (deviceSoruceSimulator)
            {
                if (parameter.ContainsKey("PartitionBitMaskLength"))
                {
                    // These values are unboxed with direct casts, so PartitionBitMaskLength and
                    // BytesOfPartitionStatus must be stored as byte and the mask and status as
                    // byte[]; an int under these keys throws InvalidCastException. Absent keys are
                    // skipped, so the fields that are present keep this fixed order.
                    cmddata.Add((byte)parameter["PartitionBitMaskLength"]);
                }
                if (parameter.ContainsKey("PartitionBitMask"))
                {
                    cmddata.AddRange((byte[])parameter["PartitionBitMask"]);
                }
                if (parameter.ContainsKey("BytesOfPartitionStatus"))
                {
                    cmddata.Add((byte)parameter["BytesOfPartitionStatus"]);
                }
                if (parameter.ContainsKey("PartitionStatus"))
                {
                    cmddata.AddRange((byte[])parameter["PartitionStatus"]);
                }
            }
            // IsAppSequence is cleared on every build, for simulator and normal requests alike.
            this.IsAppSequence = false;
            this.Command = new byte[2] { 8, 18 };
            this.CommandData = cmddata.ToArray();
        }

        /// <summary>
        /// Parse PartitionStatus Messages, extract Dictionary for partition status from byte Array
        /// </summary>
        /// <param name="data">Byte Array to parse</param>
        /// <param name="protocolLayerContext">protocol Layer Context parameter</param>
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

                int dataIndex = 0;
                // dataIndex is passed by reference so the helper can advance it; its final value
                // is not used after the call.
                Dictionary<int, Itv2ProtocolPartitionStatus[]> partitionWisePartitionStatus = PartitionStatusHelper.GetAllPartitionStatus(responseData, ref dataIndex);

                Dictionary<string, object> response = new Dictionary<string, object>
                {
                    { "PartitionStatus", partitionWisePartitionStatus }
                };
                Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref response);

                LogHelper.PrintParseValues(this.GetType().Name, response);

                return response;
            }
            catch (Exception ex)
            {
                // On failure only the exception message is written, through WriteTraceLog, and
                // null is returned.
                LogHelper.WriteTraceLog(string.Format("Parse data of {0} : Exception: {1}", this.GetType().Name, ex.Message));
                return null;
            }
        }
    }
}
