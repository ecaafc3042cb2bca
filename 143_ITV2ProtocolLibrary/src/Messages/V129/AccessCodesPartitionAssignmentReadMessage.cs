/*
 * Builds and parses the access-code partition-assignment read exchange. FillCommandAndCommandData
 * turns the Parameter dictionary into a request, and ParseData turns a reply into a map from user
 * number to per-partition flags. The request has two layouts. When DeviceSource equals
 * "Simulator", it carries a start index, a user count, a one-byte mask length and raw mask bytes
 * under its own command bytes. Otherwise it carries only the start index and the count. ParseData
 * reads two length-prefixed numbers and a mask length byte, then walks mask slots and numbers
 * users upward from the decoded start index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// AccessCodesPartitionAssignmentRead Message.
    /// </summary>
    public class AccessCodesPartitionAssignmentReadMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// Backing store for Parameter. The setter's `as` cast leaves it null when given anything
        /// other than a Dictionary&lt;string, object&gt;, and the builder then throws on its first
        /// ContainsKey call.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }

        public override object Parameter
        {
            get
            {
                return _dictionaryParameter;
            }
            set
            {
                _dictionaryParameter = value as Dictionary<string, object>;
            }

        }

        protected override void FillCommandAndCommandData()
        {
            // Missing keys throw KeyNotFoundException from the indexer. Unboxing a value that is
            // not an int throws InvalidCastException, so callers must supply boxed ints for the
            // numeric keys.
            var body = (Dictionary<string, object>)this.Parameter;

            //Check if the requested device source is the simulator
            if (body.ContainsKey("DeviceSource") && body["DeviceSource"].Equals("Simulator"))
            {
                Command = new byte[] { 0x47, 0x38 };
                var userStartIndex = (int)body["UserCodeStartIndex"];
                // The simulator layout takes its count from NumberOfUsers, while the other layout
                // reads UserCodeCount; callers must set the key that matches the chosen path.
                var userCodeCount = (int)body["NumberOfUsers"];
                var userStartIndexBytes = Helper.Helper.VariableBytesFromNumericValue(userStartIndex);
                var userCodeCountBytes = Helper.Helper.VariableBytesFromNumericValue(userCodeCount);

                var partitionBitMaskLength = (int)(body["PartitionBitMaskLength"]);
                // Only the low 8 bits of PartitionBitMaskLength survive the cast; for example, 4
                // becomes the single byte 0x04. The value is written as given and is not compared
                // with the length of PartitionBitMask.
                var partitonBitMaskLengthBytes = new byte[] { (byte)partitionBitMaskLength };

                var partitionBitMaskArray = (byte[])body["PartitionBitMask"];

                // Buffer layout: start-index bytes, count bytes, one mask-length byte, then the
                // mask bytes. The sizes add up exactly, so the four copies below fill consecutive
                // ranges with no gap.
                var commandData = new byte[userCodeCountBytes.Length + userStartIndexBytes.Length + 1 + partitionBitMaskArray.Length];

                Array.ConstrainedCopy(userStartIndexBytes, 0, commandData, 0, userStartIndexBytes.Length);
                Array.ConstrainedCopy(userCodeCountBytes, 0, commandData, userStartIndexBytes.Length, userCodeCountBytes.Length);
                Array.ConstrainedCopy(partitonBitMaskLengthBytes, 0, commandData, userStartIndexBytes.Length + userCodeCountBytes.Length, 1);
                Array.ConstrainedCopy(partitionBitMaskArray, 0, commandData, userStartIndexBytes.Length + userCodeCountBytes.Length + 1, partitionBitMaskArray.Length);

                // Only the simulator branch sets IsAppSequence; the other branch leaves it at
                // whatever value it already had.
                IsAppSequence = false;

                CommandData = commandData;
                return;
            }

            // The non-simulator request has no mask section, just the encoded start index followed
            // by the encoded count.
            Command = new byte[] { 0x07, 0x38 };
            var index = (int)body["UserCodeStartIndex"];
            var userCount = (int)body["UserCodeCount"];
            var userIndex = Helper.Helper.VariableBytesFromNumericValue(index);
            var userCountBytes = Helper.Helper.VariableBytesFromNumericValue(userCount);
            var commandData2 = new byte[userCountBytes.Length + userIndex.Length];
            Array.ConstrainedCopy(userIndex, 0, commandData2, 0, userIndex.Length);
            Array.ConstrainedCopy(userCountBytes, 0, commandData2, userIndex.Length, userCountBytes.Length);

            CommandData = commandData2;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] dataBytes = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);

                // A null result from ExtractMessageData is passed back to the caller as a null
                // parse result.
                if (dataBytes == null)
                {
                    return null;
                }

                // The first byte is used as a length prefix: prefix plus that many bytes are
                // copied and decoded as the starting user number. For example, a leading 0x01
                // copies two bytes. The out value is used as the number of bytes consumed, which,
                // starting at 0, is also the next field's offset.
                var userCodeCountSizeByte = dataBytes[0];

                var userCodeCountSize = new byte[userCodeCountSizeByte + 1];
                Array.Copy(dataBytes, 0, userCodeCountSize, 0, (userCodeCountSizeByte) + 1);

                var userStartIndex = Helper.Helper.ConvertVariableBytesToInt(userCodeCountSize, out int NoOfUserCodesIndex);

                // The second length-prefixed number is decoded the same way from that offset. Its
                // value is discarded; only its consumed-byte count is added, so that index lands
                // on the mask-length byte.
                var userBitMaskSizeByte = dataBytes[NoOfUserCodesIndex];

                var userBitMaskSize = new byte[userBitMaskSizeByte + 1];
                Array.Copy(dataBytes, NoOfUserCodesIndex, userBitMaskSize, 0, (userBitMaskSizeByte) + 1);
                Helper.Helper.ConvertVariableBytesToInt(userBitMaskSize, out int BitMaskCountIndex);

                int index = NoOfUserCodesIndex + BitMaskCountIndex;

                // Reads the per-user mask length and moves index past it, so the first user's mask
                // starts at the next byte.
                byte partitionBitMaskCount = dataBytes[index++];
                var userPartitionAssignmentMappingData = new Dictionary<int, Dictionary<int, bool>>();
                // With 4-byte masks, each slot becomes a 32-bit BitArray, where bit 0 is the
                // lowest bit of the slot's first byte. If fewer than 4 bytes remain for a slot,
                // Array.Copy throws and the catch returns null.
                if (partitionBitMaskCount == 4)
                {
                    while (index <= dataBytes.Length - 1)
                    {
                        byte[] partitionData = null;
                        partitionData = new byte[partitionBitMaskCount];
                        Array.Copy(dataBytes, index, partitionData, 0, partitionBitMaskCount);
                        var bitArray = new BitArray(partitionData);

                        var partitionsDictionary = new Dictionary<int, bool>();
                        // Partition numbers are 1-based, so bitArray[0] is reported as partition 1
                        // and bitArray[31] as partition 32.
                        for (int PartNo = 1; PartNo <= bitArray.Length; PartNo++)
                        {
                            partitionsDictionary.Add(PartNo, bitArray[PartNo - 1]);
                        }
                        // Users are keyed consecutively from the decoded start index. For example,
                        // start 5 with three slots yields keys 5, 6 and 7, so no key repeats.
                        userPartitionAssignmentMappingData.Add(userStartIndex++, partitionsDictionary);
                        index += partitionBitMaskCount;
                    }
                }
                else
                {
                    // For any other mask length, only the first byte of each slot is decoded
                    // through ConvertByteToItv2Bool. The step of partitionBitMaskCount then skips
                    // the rest of the slot.
                    while (index <= dataBytes.Length - 1)
                    {
                        var partitionData = Helper.MessageHelper.ConvertByteToItv2Bool(dataBytes[index]);
                        var partitionsDictionary = new Dictionary<int, bool>();
                        for (int PartNo = 1; PartNo <= partitionData.Length; PartNo++)
                        {
                            partitionsDictionary.Add(PartNo, partitionData[PartNo - 1]);
                        }
                        userPartitionAssignmentMappingData.Add(userStartIndex++, partitionsDictionary);
                        index += partitionBitMaskCount;
                    }
                }
                // The result holds a single entry, the user-to-partition map; the decoded start
                // index and count are not returned separately.
                var parsedDictionary = new Dictionary<string, object>
                {
                    {"UserPartitionAssignmentMappingData", userPartitionAssignmentMappingData }

                };
                LogHelper.PrintParseValues(GetType().Name, parsedDictionary);
                return parsedDictionary;
            }
            catch (Exception e)
            {
                // Any exception during decoding, such as an index past the end of a short reply,
                // is logged and turned into a null result, matching the no-data case.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, e);
                return null;
            }
        }
    }
}
