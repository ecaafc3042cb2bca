/*
 * Builds and parses system capability messages covering zones, users, partitions, FOBs, prox tags
 * and outputs. Building joins caller-supplied byte arrays in that fixed order under command bytes
 * 0x06, 0x13. Parsing hands the payload to GetSystemCapabilities, which reads six length-prefixed
 * big-endian counts in the same order. Parse failures are logged and yield null.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Protocol message class for System Capabilities
    /// </summary>
    public class SystemCapabilitiesMessage : BaseItv2ProtocolMessage
    {
        #region Overridden Property Of BaseItv2ProtocolMessage Class

        /// <summary>
        /// Indicates if NACK or other response is expected from the handler device
        /// </summary>
        public override bool IsAckNeeded => false;

        #endregion

        #region Overridden Method Of BaseItv2ProtocolMessage Class

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x06, 0x13 };
            // Parameter is the base class property here, because this class does not override it.
            if (Parameter == null)
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");

            // A Parameter that is not a dictionary makes this cast throw InvalidCastException.
            var cmddata = (Dictionary<string, object>)Parameter;
            if (cmddata != null)
            {
                // Each capability key is optional, and its value must be a byte[] already in wire
                // form. A missing key adds nothing. The output order is always zones, users,
                // partitions, FOBs, prox tags, outputs, whatever order the keys were inserted in.
                var requestdata = new List<byte>();

                if (cmddata.ContainsKey("MaxZones"))
                {
                    var maxzones = (byte[])cmddata["MaxZones"];
                    requestdata.AddRange(maxzones);
                }

                if (cmddata.ContainsKey("MaxUsers"))
                {
                    var maxusers = (byte[])cmddata["MaxUsers"];
                    requestdata.AddRange(maxusers);
                }

                if (cmddata.ContainsKey("MaxPartitions"))
                {
                    var maxpartitions = (byte[])cmddata["MaxPartitions"];
                    requestdata.AddRange(maxpartitions);
                }

                if (cmddata.ContainsKey("MaxFOBs"))
                {
                    var maxfobs = (byte[])cmddata["MaxFOBs"];
                    requestdata.AddRange(maxfobs);
                }

                if (cmddata.ContainsKey("MaxProxTags"))
                {
                    var maxproxtags = (byte[])cmddata["MaxProxTags"];
                    requestdata.AddRange(maxproxtags);
                }

                if (cmddata.ContainsKey("MaxOutputs"))
                {
                    var maxoutputs = (byte[])cmddata["MaxOutputs"];
                    requestdata.AddRange(maxoutputs);
                }

                // When none of the six keys is present, the command data is an empty array rather
                // than null.
                CommandData = requestdata.ToArray();
                IsAppSequence = false;
            }
        }

        /// <summary>
        /// Parses the System Capabilities from command data
        /// </summary>
        /// <param name="data"></param>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                // GetSystemCapabilities returns the counts as ints under the same key names that
                // the build side uses for its byte arrays.
                var systemCapabilities = GetSystemCapabilities(messageData);
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref systemCapabilities);
                LogHelper.PrintParseValues(this.GetType().Name, systemCapabilities);
                return systemCapabilities;
            }
            catch (Exception e)
            {
                LogHelper.WriteTraceLogOnPrepareFailed(this.GetType().Name, e);
                return null;
            }
        }
        #endregion

        #region Method Declaration

        /// <summary>
        /// Indicates Max count of Zones, Users, Partitions, FOBs, ProxTags and Outputs on the panel
        /// </summary>
        /// <param name="messageData"></param>
        /// <returns>Panel Capabilities</returns>
        private Dictionary<string, object> GetSystemCapabilities(byte[] messageData)
        {
            try
            {
                var currentIndex = 0;
                // Each field is a length byte followed by that many value bytes, big-endian.
                // Example: 1, 64, 2, 0x01, 0x00 gives 64 zones and 256 users. A length of 0 still
                // consumes one value byte, the same as a length of 1. Lengths above 4 shift the
                // earliest bytes out of the 32-bit int.
                int len = messageData[currentIndex++];
                int zoneCount = messageData[currentIndex++];
                for (int i = 1; i < len; i++)
                {
                    zoneCount <<= 8;
                    zoneCount += messageData[currentIndex++];
                }

                // currentIndex carries on from where the zone field ended, so each field's length
                // byte decides where every later field starts.
                len = messageData[currentIndex++];
                int userCount = messageData[currentIndex++];
                for (int i = 1; i < len; i++)
                {
                    userCount <<= 8;
                    userCount += messageData[currentIndex++];
                }

                // Partitions use the same layout and continue from the end of the user field.
                len = messageData[currentIndex++];
                int partitionCount = messageData[currentIndex++];
                for (int i = 1; i < len; i++)
                {
                    partitionCount <<= 8;
                    partitionCount += messageData[currentIndex++];
                }


                // FOBs use the same layout and continue from the end of the partition field.
                len = messageData[currentIndex++];
                int fobCount = messageData[currentIndex++];
                for (int i = 1; i < len; i++)
                {
                    fobCount <<= 8;
                    fobCount += messageData[currentIndex++];
                }

                // Prox tags use the same layout and continue from the end of the FOB field.
                len = messageData[currentIndex++];
                int proxCount = messageData[currentIndex++];
                for (int i = 1; i < len; i++)
                {
                    proxCount <<= 8;
                    proxCount += messageData[currentIndex++];
                }

                // Outputs are the last field; any payload bytes after them are ignored.
                len = messageData[currentIndex++];
                int outputCount = messageData[currentIndex++];
                for (int i = 1; i < len; i++)
                {
                    outputCount <<= 8;
                    outputCount += messageData[currentIndex++];
                }

                return new Dictionary<string, object>
                {
                    { "MaxZones", zoneCount},
                    { "MaxUsers", userCount },
                    { "MaxPartitions", partitionCount},
                    { "MaxFOBs", fobCount },
                    { "MaxProxTags", proxCount },
                    { "MaxOutputs", outputCount }
                };
            }
            catch (Exception e)
            {
                // Running off the end of the payload throws IndexOutOfRangeException, which is
                // logged here, and the method returns null.
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, e);
                return null;

            }
        }
        #endregion
    }
}
