/*
 * Decodes partition status blocks from a received message. GetAllPartitionStatus reads, from the
 * shared index, a mask length, the mask bytes and a per-partition status byte count. For each set
 * mask bit it then reads that many status bytes and expands them into a 24-slot status array keyed
 * by partition number. The three byte helpers each turn one status byte into eight statuses,
 * writing them into the array at a position they advance by ref. The index is left just past the
 * last byte read, so the caller can continue parsing after the block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.CommonCodeHelpers
{
    public static class PartitionStatusHelper
    {
        public static Dictionary<int, Itv2ProtocolPartitionStatus[]> GetAllPartitionStatus(byte[] messageData, ref int index)
        {
            Dictionary<int, Itv2ProtocolPartitionStatus[]> dictAreaStatus = new Dictionary<int, Itv2ProtocolPartitionStatus[]>();
            // With null data, or fewer than two bytes left from index, nothing is read, index is
            // unchanged and the dictionary is empty.
            if (messageData != null && messageData.Length > index + 1)
            {
                // Layout from index: [mask byte count][mask bytes][status bytes per partition],
                // followed by that many status bytes for each partition in ascending order.
                var partitionByteCount = messageData[index++];

                byte[] partitionBytes = null;
                partitionBytes = new byte[partitionByteCount];
                Array.Copy(messageData, index, partitionBytes, 0, partitionByteCount);
                index = index + partitionByteCount;

                // A single count applies to every partition present in the mask.
                var readcount = messageData[index++];

                // get partition numbers
                var part = -1;
                // BitArray numbers bits from the least significant bit of the first byte, so bit i
                // of the whole mask is partition i + 1.
                var bitArray = new BitArray(partitionBytes);

                for (var i = 0; i < bitArray.Length; i++)
                {
                    part = i + 1;
                    // Example: with mask byte 0x05, i = 0 and i = 2 match, giving partitions 1 and
                    // 3; bit 0 of a second mask byte gives partition 9.
                    if (!bitArray[i])
                        continue;

                    // Starts at 0 for each partition and is advanced by the byte helpers through
                    // ref, so the second byte continues where the first stopped.
                    var enumIndex = 0;
                    // 24 slots hold 8 statuses each for bytes 1 to 3. Byte 4 is consumed but
                    // writes nothing. A fifth byte or later is consumed and writes only into
                    // slots that remain free.
                    var partitionStatusEnumArray = new Itv2ProtocolPartitionStatus[24];

                    for (var j = 0; j < readcount; j++)
                    {
                        // A status byte is read only while at least two bytes remain from index.
                        // When one is not read, its slots keep the enum's zero value and the index
                        // does not move.
                        if (messageData.Length > index + 1)
                        {
                            var statusByte = messageData[index++];

                            // The position j of the byte within the partition's block, not its
                            // value, picks the decoder.
                            switch (j)
                            {
                                case 0:
                                    GetByte1ProtocolPartitionStatus(statusByte, ref partitionStatusEnumArray, ref enumIndex);
                                    break;
                                case 1:
                                    GetByte2ProtocolPartitionStatus(statusByte, ref partitionStatusEnumArray, ref enumIndex);
                                    break;
                                case 2:
                                    GetByte3ProtocolPartitionStatus(statusByte, ref partitionStatusEnumArray, ref enumIndex);
                                    break;
                                case 3:
                                    break;
                                default:
                                    // For a fifth or later byte, the byte's value is ignored and
                                    // only Unknown is written.
                                    for (var k = 0; k < 8 && enumIndex < partitionStatusEnumArray.Length; k++)
                                    {
                                        partitionStatusEnumArray[enumIndex++] = Itv2ProtocolPartitionStatus.Unknown;
                                    }
                                    break;
                            }
                        }
                    }

                    // Partition numbers come from distinct bit positions, so Add never meets a
                    // duplicate key.
                    dictAreaStatus.Add(part, partitionStatusEnumArray);
                }
            }
            return dictAreaStatus;
        }

        /// <summary>
        /// Slot order follows bitsArray index 0 to 7. Bit 0 decides armed or not. Bits 1 to 4 then
        /// mean an armed mode when armed and a readiness state when not, and a clear bit gives
        /// Unknown. Bits 5 to 7 give their flag only when armed and Default otherwise. Example:
        /// bits 0 and 2 set give Armed, Unknown, AwayArmed, Unknown, Unknown, Default, Default,
        /// Default. Bit 1 alone gives NotArmed, ReadyToArm, Unknown, Unknown, Unknown, Default,
        /// Default, Default. Only the value for bit 7 is returned.
        /// </summary>
        public static Itv2ProtocolPartitionStatus GetByte1ProtocolPartitionStatus(byte partitionByte, ref Itv2ProtocolPartitionStatus[] partitionStatusEnumArray, ref int enumArrayIndex)
        {
            var bitsArray = MessageHelper.ConvertByteToItv2Bool(partitionByte);
            var partitionState = Itv2ProtocolPartitionStatus.Unknown;
            // Set only by bit 0, which the loop reaches first, so every later bit sees it.
            var isOn = false;

            // Each pass yields one status, so one status byte fills up to eight consecutive slots.
            for (int i = 0; i < 8; i++)
            {
                switch (i)
                {
                    case 0:
                        if (bitsArray[i])
                        {
                            partitionState = Itv2ProtocolPartitionStatus.Armed;
                            isOn = true;
                        }
                        else
                        {
                            partitionState = Itv2ProtocolPartitionStatus.NotArmed;
                        }
                        break;
                    case 1:
                        if (bitsArray[i] && isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.StayArmed;
                        }
                        else if (bitsArray[i] && !isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.ReadyToArm;
                        }
                        else
                        {
                            partitionState = Itv2ProtocolPartitionStatus.Unknown;
                        }
                        break;
                    case 2:
                        if (bitsArray[i] && isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.AwayArmed;
                        }
                        else if (bitsArray[i] && !isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.ReadyToForceArm;
                        }
                        else
                        {
                            partitionState = Itv2ProtocolPartitionStatus.Unknown;
                        }
                        break;
                    case 3:
                        if (bitsArray[i] && isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.NightArmed;
                        }
                        else if (bitsArray[i] && !isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.NotReadyToArm;
                        }
                        else
                        {
                            partitionState = Itv2ProtocolPartitionStatus.Unknown;
                        }
                        break;
                    case 4:
                        if (bitsArray[i] && isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.ArmedWithNoEntryDelay;
                        }
                        else if (bitsArray[i] && !isOn)
                        {
                            partitionState = Itv2ProtocolPartitionStatus.WalkTestMode;
                        }
                        else
                        {
                            partitionState = Itv2ProtocolPartitionStatus.Unknown;
                        }
                        break;
                    case 5:
                        partitionState = bitsArray[i] && isOn ? Itv2ProtocolPartitionStatus.ArmedWithBypass : Itv2ProtocolPartitionStatus.Default;
                        break;
                    case 6:
                        partitionState = bitsArray[i] && isOn ? Itv2ProtocolPartitionStatus.ForceArmed : Itv2ProtocolPartitionStatus.Default;
                        break;
                    case 7:
                        partitionState = bitsArray[i] && isOn ? Itv2ProtocolPartitionStatus.InstantArmed : Itv2ProtocolPartitionStatus.Default;
                        break;
                }

                // A status is stored only while enumArrayIndex + 1 is still inside the array, and
                // the index advances only when a value is stored.
                if (partitionStatusEnumArray != null && partitionStatusEnumArray.Length > enumArrayIndex + 1)
                {
                    partitionStatusEnumArray[enumArrayIndex++] = partitionState;
                }
            }
            return partitionState;
        }

        /// <summary>
        /// Every bit maps to a fixed On or NotOn pair, so each of the eight slots gets a definite
        /// value whatever the byte holds. As with the first byte, only the value for bit 7 is
        /// returned.
        /// </summary>
        public static Itv2ProtocolPartitionStatus GetByte2ProtocolPartitionStatus(byte partitionByte, ref Itv2ProtocolPartitionStatus[] partitionStatusEnumArray, ref int enumArrayIndex)
        {
            var bitsArray = MessageHelper.ConvertByteToItv2Bool(partitionByte);
            var partitionState = Itv2ProtocolPartitionStatus.Unknown;

            for (int i = 0; i < 8; i++)
            {
                switch (i)
                {
                    case 0:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.ReadyToArmalertOn : Itv2ProtocolPartitionStatus.ReadyToArmalertNotOn;
                        break;
                    case 1:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.NotReadyToArmalertOn : Itv2ProtocolPartitionStatus.NotReadyToArmalertNotOn;
                        break;
                    case 2:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.ReadyToForceArmalertOn : Itv2ProtocolPartitionStatus.ReadyToForceArmalertNotOn;
                        break;
                    case 3:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.FaultAlarmsInMemoryOn : Itv2ProtocolPartitionStatus.FaultAlarmsInMemoryNotOn;
                        break;
                    case 4:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.ArmingTimerOn : Itv2ProtocolPartitionStatus.ArmingTimerNotOn;
                        break;
                    case 5:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.EntryDelayTimerOn : Itv2ProtocolPartitionStatus.EntryDelayTimerNotOn;
                        break;
                    case 6:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.ExitDelayOn : Itv2ProtocolPartitionStatus.ExitDelayNotOn;
                        break;
                    case 7:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.SummeryBlockOn : Itv2ProtocolPartitionStatus.SummeryBlockNotOn;
                        break;
                }

                if (partitionStatusEnumArray != null && partitionStatusEnumArray.Length > enumArrayIndex + 1)
                {
                    partitionStatusEnumArray[enumArrayIndex++] = partitionState;
                }
            }
            return partitionState;
        }

        /// <summary>
        /// Only bit 0 carries meaning here, giving ZoneTestOn or Default; bits 1 to 7 always yield
        /// Unknown. Nothing is returned.
        /// </summary>
        public static void GetByte3ProtocolPartitionStatus(byte partitionByte, ref Itv2ProtocolPartitionStatus[] partitionStatusEnumArray, ref int enumArrayIndex)
        {
            var bitsArray = MessageHelper.ConvertByteToItv2Bool(partitionByte);
            var partitionState = Itv2ProtocolPartitionStatus.Unknown ;

            for (int i = 0; i < 8; i++)
            {
                switch (i)
                {
                    case 0:
                        partitionState = bitsArray[i] ? Itv2ProtocolPartitionStatus.ZoneTestOn : Itv2ProtocolPartitionStatus.Default;
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    default:
                        partitionState = Itv2ProtocolPartitionStatus.Unknown;
                        break;
                }

                if (partitionStatusEnumArray != null && partitionStatusEnumArray.Length > enumArrayIndex + 1)
                {
                    partitionStatusEnumArray[enumArrayIndex++] = partitionState;
                }
            }
        }
    }
}
