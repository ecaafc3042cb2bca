/*
 * Builds and parses a bypass-zones write: a partition number, one control byte that must be 0 or
 * 1, then a bit mask built from the Zones int array. Validation and casting run inside a try, so a
 * missing key or bad value is logged and leaves CommandData null instead of throwing to the
 * caller. A null Parameter also yields null CommandData. ParseData reads the same layout back,
 * turning the mask into a zone list.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// BypassZonesWrite Message.
    /// </summary>
    public class BypassZonesWriteMessage : BaseItv2ProtocolMessage
    {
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
            Command = new byte[] { 0x07, 0x45 };
            var offset = 0;
            try
            {
                if (_dictionaryParameter != null)
                {
                    if (!_dictionaryParameter.ContainsKey("Partition"))
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("Partition is not provided");
                    }

                    if (!_dictionaryParameter.ContainsKey("Zones"))
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("Zone information is not provided");
                    }

                    if (!_dictionaryParameter.ContainsKey("Control"))
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("Control information is not provided");
                    }

                    // Control must be a boxed int of 0 or 1; for example, 2 is rejected. A non-int
                    // value throws InvalidCastException, which the catch below also handles.
                    if ((int)_dictionaryParameter["Control"] < 0 || (int)_dictionaryParameter["Control"] > 1)
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("Control information is not valid");
                    }

                    byte[] partition = Helper.Helper.VariableBytesFromNumericValue((int)_dictionaryParameter["Partition"]);
                    byte[] zoneListdata = MessageHelper.BitMaskArrayFromIntegerArray((int[])_dictionaryParameter["Zones"]);

                    // Size is the partition bytes, one control byte, and the zone mask, in that
                    // order.
                    byte[] commandData = new byte[partition.Length + 1 + zoneListdata.Length];

                    Array.Copy(partition, 0, commandData, offset, partition.Length);
                    offset += partition.Length;

                    byte customByte = (byte)(int)_dictionaryParameter["Control"];
                    commandData[offset++] = customByte;

                    Array.Copy(zoneListdata, 0, commandData, offset, zoneListdata.Length);

                    CommandData = commandData;

                }
                else
                {
                    CommandData = null;
                }
            }
            catch (Exception e)
            {
                // Build errors go through the parse-failure logger, and the caller only sees a
                // null CommandData.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, e);
                CommandData = null;
            }
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var dataBytes = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);
                // At least the length byte and one more byte must be present before any field is
                // read.
                if (dataBytes == null || dataBytes.Length < 2)
                {
                    return null;
                }

                byte PartitionLength = dataBytes[0];
                // Requires room for the prefix, the partition bytes and the control byte. For
                // example, a length of 1 needs at least 3 bytes.
                if (PartitionLength + 2 > dataBytes.Length)
                {
                    return null;
                }

                byte partition = dataBytes[1];
                for (int byteIndex = 1; byteIndex < PartitionLength; byteIndex++)
                {
                    partition <<= 8;
                    partition += dataBytes[byteIndex + 1];
                }

                byte controlByte = dataBytes[PartitionLength + 1];
                // The zone mask is everything after the control byte. For example, a length of 1
                // puts the control byte at 2 and the mask from 3; if nothing follows, the mask is
                // empty.
                int OffSet = PartitionLength + 1 + 1;
                var packedZones = new byte[dataBytes.Length - OffSet];
                Array.Copy(dataBytes, OffSet, packedZones, 0, packedZones.Length);
                var zones = MessageHelper.BytesArrayFromBitMaskArray(packedZones);

                var parsedDictionary = new Dictionary<string, object>
                {
                    { "Partition", partition },
                    {"ControlByte", controlByte},
                    {"Zones", zones}
                };

                // The dictionary is passed by ref so the helper can add to it from
                // protocolLayerContext before logging.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parsedDictionary);

                LogHelper.PrintParseValues(GetType().Name, parsedDictionary);
                return parsedDictionary;
            }
            catch (Exception e)
            {
                // Any decoding exception is logged and returned as null, the same result as a
                // too-short reply.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, e);
                return null;
            }
        }
    }
}
