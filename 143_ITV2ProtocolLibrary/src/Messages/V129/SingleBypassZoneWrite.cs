/*
 * Builds a single-zone bypass write: the partition number, the zone number (each encoded by
 * VariableBytesFromNumericValue), then one bypass-state byte that must be 0 or 1. Validation and
 * casting run inside a try, so a missing key or bad value is logged and leaves CommandData null
 * instead of throwing. A null Parameter also leaves CommandData null.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// SingleBypassZoneWrite Message.
    /// </summary>
    public class SingleBypassZoneWrite : BaseItv2ProtocolMessage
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
            Command = new byte[] { 0x07, 0x4A };
            var dataIndex = 0;

            try
            {
                if (_dictionaryParameter != null)
                {
                    if (!_dictionaryParameter.ContainsKey("Partition"))
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("Partition is not provided");
                    }

                    if (!_dictionaryParameter.ContainsKey("Zone"))
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("Zone information is not provided");
                    }

                    if (!_dictionaryParameter.ContainsKey("BypassState"))
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("bypass state information is not provided");
                    }

                    // BypassState must be a boxed int of 0 or 1; other values are rejected, and a
                    // non-int value throws InvalidCastException, which the catch handles.
                    if ((int)_dictionaryParameter["BypassState"] < 0 || (int)_dictionaryParameter["BypassState"] > 1)
                    {
                        throw new ITV2ProtocolLibrary.Exceptions.InvalidProtocolDataException("BypassState information is not valid");
                    }

                    byte[] partition = Helper.Helper.VariableBytesFromNumericValue((int)_dictionaryParameter["Partition"]);
                    // The zone is sent as a single encoded number, not as a bit mask, so one
                    // message covers exactly one zone.
                    byte[] zoneData = Helper.Helper.VariableBytesFromNumericValue((int)_dictionaryParameter["Zone"]);

                    // Size is the partition bytes, the zone bytes, and one state byte. For
                    // example, 1 + 1 + 1 gives 3 bytes when both numbers encode to one byte.
                    byte[] commandData = new byte[partition.Length + zoneData.Length + 1];

                    Array.Copy(partition, 0, commandData, dataIndex, partition.Length);
                    dataIndex += partition.Length;

                    Array.Copy(zoneData, 0, commandData, dataIndex, zoneData.Length);
                    dataIndex += zoneData.Length;

                    byte customByte = (byte)(int)_dictionaryParameter["BypassState"];
                    commandData[dataIndex++] = customByte;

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
    }
}
