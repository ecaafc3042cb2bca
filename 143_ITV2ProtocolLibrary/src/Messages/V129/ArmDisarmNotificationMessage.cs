/*
 * Encodes and decodes the arm/disarm notification, and asks for an acknowledgement.
 * FillCommandAndCommandData requires the Partition, ArmMode, Method and UserNumber keys, then
 * writes them in that order. Partition and UserNumber are copied as already-encoded byte arrays;
 * ArmMode and Method go in as single bytes. ParseData reads the same order back: a length-prefixed
 * partition, two single bytes turned into enum names, and a length-prefixed user number.
 * Multi-byte numbers are assembled most-significant byte first.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class ArmDisarmNotificationMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _parameter;

        public override bool IsAckNeeded
        {
            get
            {
                return true;
            }
        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x02, 0x32 };

            // The null and key checks run before any payload is built, so a missing key throws
            // instead of producing a partial CommandData.
            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (_parameter.ContainsKey("Partition") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (_parameter.ContainsKey("ArmMode") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Arm Mode is mandatory but not provided.");
            }

            if (_parameter.ContainsKey("Method") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (_parameter.ContainsKey("UserNumber") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("User number is mandatory but not provided.");
            }

            if (_parameter != null)
            {
                var commandData = new List<byte>();

                if (_parameter.ContainsKey("Partition"))
                {
                    // Partition and UserNumber must be byte[] and are sent unchanged. ArmMode and
                    // Method must be boxed bytes; a boxed int fails the unboxing cast.
                    var tempData = (byte[])_parameter["Partition"];

                    commandData.AddRange(tempData);
                }

                if (_parameter.ContainsKey("ArmMode"))
                {
                    var tempData = (byte)_parameter["ArmMode"];
                    commandData.Add(tempData);
                }

                if (_parameter.ContainsKey("Method"))
                {
                    var tempData = (byte)_parameter["Method"];
                    commandData.Add(tempData);
                }

                if (_parameter.ContainsKey("UserNumber"))
                {
                    var tempData = (byte[])_parameter["UserNumber"];
                    commandData.AddRange(tempData);
                }

                CommandData = commandData.ToArray();
                // IsAppSequence is cleared only after CommandData has been assigned.
                IsAppSequence = false;

            }
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var dataBytes = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (dataBytes == null)
                {
                    return null;
                }

                // Reply layout: [partition length][partition bytes][arm type][method][user
                // length][user bytes]. For example, a partition length of 1 puts the arm type at
                // 2, the method at 3, the user length at 4 and the user number from 5.
                byte PartitionLength = dataBytes[0];
                int ArmTypeByteIndex = PartitionLength + 1;
                int MethodByteIndex = PartitionLength + 2;
                int UserInfoByteIndex = PartitionLength + 3;
                int UserNumberStartIndex = PartitionLength + 4;

                // Bytes are combined big-endian. For example, a length of 2 with bytes 0x01 0x02
                // gives 258.
                int partition = dataBytes[1];
                for (int byteIndex = 1; byteIndex < PartitionLength; byteIndex++)
                {
                    partition = partition << 8;
                    partition = partition + dataBytes[byteIndex + 1];
                }

                // Byte values with no matching enum member still cast, and ToString then returns
                // the number as text.
                Itv2ProtocolArmTypes ArmType = (Itv2ProtocolArmTypes)dataBytes[ArmTypeByteIndex];
                Itv2ProtocolArmDisarmMethod Method = (Itv2ProtocolArmDisarmMethod)dataBytes[MethodByteIndex];

                int userInfoLength = dataBytes[UserInfoByteIndex];
                // The user number is rebuilt big-endian from the bytes after its length byte, the
                // same way as the partition.
                int userNumber = dataBytes[UserNumberStartIndex];
                for (int byteIndex = 1; byteIndex < userInfoLength; byteIndex++)
                {
                    userNumber = userNumber << 8;
                    userNumber = userNumber + dataBytes[UserNumberStartIndex + byteIndex];
                }

                var parsedDictionary = new Dictionary<string, object>
                {
                    { "Partition", partition },
                    { "ArmDisarmType", ArmType.ToString() },
                    { "Method", Method.ToString()},
                    { "UserNumber", userNumber }
                };

                // The dictionary is passed by ref so the helper can add to it based on
                // protocolLayerContext before it is logged and returned.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parsedDictionary);

                LogHelper.PrintParseValues(GetType().Name, parsedDictionary);
                return parsedDictionary;
            }
            catch (Exception e)
            {
                // Any decoding exception, such as reading past the end of a short reply, is logged
                // and reported as a null result.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, e);
                return null;
            }


        }

        public override object Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                _parameter = value as Dictionary<string, object>;
            }

        }

      

    }
}
