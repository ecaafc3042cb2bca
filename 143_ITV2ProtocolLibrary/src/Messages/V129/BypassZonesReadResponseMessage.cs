/*
 * Encodes and decodes the bypass-zones read response. FillCommandAndCommandData checks that
 * Partition, ByPassInfo and PartitionAssignmentInfo exist and concatenates them as already-encoded
 * byte arrays. ParseData skips the length-prefixed partition and splits the remaining bytes into
 * two equal halves. The first half is read as per-zone bypass bits and the second as per-partition
 * assignment bits, each numbered from 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// BypassZonesRead Response Message.
    /// </summary>
    public class BypassZonesReadResponseMessage : BaseItv2ProtocolMessage
    {
        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }

        protected override void FillCommandAndCommandData()
        {
            // No backing field here; the base Parameter is cast and a non-dictionary value is
            // treated like null.
            var parameters = Parameter as Dictionary<string, object>;
            if (parameters == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (parameters.ContainsKey("Partition") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (parameters.ContainsKey("ByPassInfo") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("By Pass Info is mandatory but not provided.");
            }

            if (parameters.ContainsKey("PartitionAssignmentInfo") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Partition Assignment Info is mandatory but not provided.");
            }

            Command = new byte[] { 0x47, 0x35 };
            var list = new List<byte>();
            list.AddRange((byte[])parameters["Partition"]);
            list.AddRange((byte[])parameters["ByPassInfo"]);
            list.AddRange((byte[])parameters["PartitionAssignmentInfo"]);
            CommandData = list.ToArray();
            // IsAppSequence is cleared only after CommandData has been assigned.
            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            var parsedDictionary = new Dictionary<int, Itv2ZoneBypassUnbypassedEnum>();
            var partitionDictionary = new Dictionary<string, object>();
            int i = 0;
            try
            {
                var dataBytes = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (dataBytes == null)
                {
                    return null;
                }

                // The first byte is the partition length, so data after the partition starts one
                // byte past it; a first byte of 1 starts it at 2. The rest is halved with integer
                // division, so with 9 bytes left each half gets 4 and the last byte is ignored.
                int partitionIndex = Convert.ToInt32(dataBytes[0]) + 1;
                int bitMaskLength = dataBytes.Length - partitionIndex;

                var infoArray = new byte[bitMaskLength / 2];
                var infoArrayPartition = new byte[bitMaskLength / 2];

                Array.Copy(dataBytes, partitionIndex, infoArray, 0, infoArray.Length);
                Array.Copy(dataBytes, infoArray.Length + partitionIndex, infoArrayPartition, 0, infoArrayPartition.Length);
                foreach (byte item in infoArray)
                {
                    // Zone numbers run upward across the bytes, in the bit order
                    // ConvertByteToBitMask yields. A set bit maps to enum value 1 and a clear bit
                    // to 0.
                    foreach (bool bypassValue in MessageHelper.ConvertByteToBitMask(item))
                    {
                        i = i + 1;
                        parsedDictionary.Add(i, (Itv2ZoneBypassUnbypassedEnum)(bypassValue == true ? 1 : 0));
                    }
                }

                // The counter restarts so partition numbers also begin at 1. Their keys are
                // invariant-culture strings, and the values are the text Assigned or NotAssigned.
                i = 0;
                foreach (byte item in infoArrayPartition)
                {
                    foreach (bool bypassValue in MessageHelper.ConvertByteToBitMask(item))
                    {
                        i = i + 1;
                        partitionDictionary.Add(i.ToString(CultureInfo.InvariantCulture), bypassValue == true ? "Assigned" : "NotAssigned");
                    }
                }

                var finalDictionary = new Dictionary<string, object>
                {
                    {"Partition", (int) dataBytes[1]},
                    {"ZoneData", parsedDictionary},
                    {"PartitionData", partitionDictionary}
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref finalDictionary);

                LogHelper.PrintParseValues(GetType().Name, finalDictionary);
                return finalDictionary;
            }
            catch (Exception e)
            {
                // Any decoding exception, for example on a reply too short for the halves, is
                // logged and returned as null.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, e);
                return null;
            }
        }

    }
}
