/*
 * Builds an outgoing request message. Its command data is a two-byte selector chosen by the
 * MessageType entry, followed by any bytes held under ExtraData. For zone status and partition
 * status, the method first encodes the zone or partition arguments and writes them back into the
 * same parameter dictionary as ExtraData; the common tail then reads ExtraData from there. This
 * means the caller's dictionary is changed and keeps that key after the call, so a later build
 * with the same dictionary appends those bytes too.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class CommandRequestMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// To say whether this message is an ack
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Backing store for Parameter. A value that is not a Dictionary&lt;string, object&gt; is
        /// stored as null, and FillCommandAndCommandData then fails on its first ContainsKey call.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        /// <summary>
        /// To set the parameters of this message
        /// </summary>
        public override object Parameter
        {
            set
            {
                _dictionaryParameter = value as Dictionary<string, object>;
            }
            get
            {
                return _dictionaryParameter;
            }
        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 8, 0 };
            // Stays empty when MessageType is absent or matches no case, so the command data is
            // then just ExtraData.
            byte[] commandSpecificBytes = new byte[0];
            byte[] extraData = null;
            if (_dictionaryParameter.ContainsKey("MessageType"))
            {
                var messageType = (Itv2ProtocolCommonDefinition)_dictionaryParameter["MessageType"];
                switch (messageType)
                {
                    case Itv2ProtocolCommonDefinition.SystemCapabilitiesCommand:
                        commandSpecificBytes = new byte[] { 6, 19 };
                        break;
                    case Itv2ProtocolCommonDefinition.GlobalStatusResponseCommand:
                        commandSpecificBytes = new byte[] { 8, 16 };
                        break;
                    case Itv2ProtocolCommonDefinition.ZoneStatusResponseCommand:
                        commandSpecificBytes = new byte[] { 8, 17 };
                        List<byte> zoneNumbers = new List<byte>();
                        // ZoneNumber and NoOfZones must be boxed ints. Each is turned into a
                        // variable-length byte run by VariableBytesFromNumericValue, and the two
                        // runs are joined in that order.
                        byte[] zoneNumber = Helper.Helper.VariableBytesFromNumericValue((int)_dictionaryParameter["ZoneNumber"]);
                        zoneNumbers.AddRange(zoneNumber);
                        byte[] noOfZones = Helper.Helper.VariableBytesFromNumericValue((int)_dictionaryParameter["NoOfZones"]);
                        zoneNumbers.AddRange(noOfZones);
                        if (_dictionaryParameter.ContainsKey("ExtraData"))
                        {
                            _dictionaryParameter["ExtraData"] = zoneNumbers.ToArray();
                        }
                        else
                        {
                            _dictionaryParameter.Add("ExtraData", zoneNumbers.ToArray());
                        }

                        break;
                    case Itv2ProtocolCommonDefinition.SystemTroubleStatusResponseCommandV202:
                        commandSpecificBytes = new byte[] { 8, 34 };
                        break;
                    case Itv2ProtocolCommonDefinition.SwVersionResponseCommand :
                        commandSpecificBytes = new byte[] { 6, 13 };
                        break;
                    case Itv2ProtocolCommonDefinition.PartitionStatus:
                        List<byte> partitionBytes = new List<byte>();
                        commandSpecificBytes = new byte[] { 8, 18 };
                        // A long partition value is sent as a count byte followed by its non-zero
                        // bytes in BitConverter order, which is the machine's byte order. Zero
                        // bytes are dropped wherever they occur. Example on a little-endian
                        // machine: Partition 0x0102L gives bytes {0x02, 0x01, 0, 0, 0, 0, 0, 0},
                        // so partitionBytes becomes {2, 0x02, 0x01}.
                        if (_dictionaryParameter["Partition"] is long)
                        {
                            partitionBytes = new List<byte>() 
                            { 
                                4, 
                            };
                            var partitionByteArray = BitConverter.GetBytes((long)_dictionaryParameter["Partition"]);
                            var partitionNumber = 0;
                            foreach (var partitionByte in partitionByteArray)
                            {
                                if(partitionByte == 0)
                                {
                                    continue;
                                }
                                partitionBytes.Add(partitionByte);
                                partitionNumber++;
                            }

                            // Overwrites the placeholder first byte with the number of non-zero
                            // bytes kept.
                            partitionBytes[0] = Convert.ToByte(partitionNumber);
                        }
                        else
                        {
                            // Otherwise PartitionLength and Partition are each converted to one
                            // byte, so both must fit in 0–255 or Convert.ToByte throws
                            // OverflowException.
                            partitionBytes = new List<byte>()
                            {
                                Convert.ToByte(_dictionaryParameter["PartitionLength"]), Convert.ToByte(_dictionaryParameter["Partition"])
                            };
                        }

                        if (_dictionaryParameter.ContainsKey("ExtraData"))
                        {
                            _dictionaryParameter["ExtraData"] = partitionBytes.ToArray();
                        }
                        else
                        {
                            _dictionaryParameter.Add("ExtraData", partitionBytes.ToArray());
                        }
                        break;
                    case Itv2ProtocolCommonDefinition.ZoneLabelResponseCommand:
                        commandSpecificBytes = new byte[] { 0x07, 0x71 };
                        byte[] unknownExtraData = new byte[] { 0x01, 0xD1, 0x01, 0x01, 0x01, 0x03 };
                        // Add throws ArgumentException if ExtraData is already in the dictionary,
                        // so the dictionary must not hold that key when this type is built.
                        _dictionaryParameter.Add("ExtraData", unknownExtraData);
                        break;
                }
            }

            if (_dictionaryParameter.ContainsKey("ExtraData"))
            {
                // ExtraData must be a byte[]; any other type makes the cast throw.
                extraData = (byte[])_dictionaryParameter["ExtraData"];
            }

            // The output is the selector bytes followed by the extra bytes. Example:
            // GlobalStatusResponseCommand with no ExtraData gives {8, 16}, while
            // ZoneStatusResponseCommand places the encoded zone arguments after {8, 17}.
            var dataToSend = extraData != null ? new byte[extraData.Length + commandSpecificBytes.Length] : new byte[commandSpecificBytes.Length];
            Array.Copy(commandSpecificBytes, dataToSend, commandSpecificBytes.Length);
            if (extraData != null)
            {
                Array.Copy(extraData, 0, dataToSend, commandSpecificBytes.Length, extraData.Length);
            }

            CommandData = dataToSend;
        }
    }
}
