/*
 * Builds a set-partition-mode command and asks for an acknowledgement. It requires the Partition,
 * TypeOfMode, ModeControl and AccessCode keys. The payload is partition bytes, a mode-type byte, a
 * mode-control byte, then the access code bytes. The code works in two passes: the first converts
 * each field and adds its size into index, and the second allocates that size and copies the
 * fields in the same order.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class SetPartitionModeMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _parameter;

        public override bool IsAckNeeded
        {
            get
            {
                return true;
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
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x09, 0x16 };

            if (_parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            if (_parameter.ContainsKey("Partition") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Partition is mandatory but not provided.");
            }

            if (_parameter.ContainsKey("TypeOfMode") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Type Of Test is mandatory but not provided.");
            }

            if (_parameter.ContainsKey("ModeControl") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Test Control is mandatory but not provided.");
            }

            if (_parameter.ContainsKey("AccessCode") == false)
            {
                throw new Exceptions.InvalidProtocolDataException("Access Code is mandatory but not provided.");
            }
            
            //build command data
            int index = 0;
            // Convert.ToInt32 accepts any convertible value, such as a string or a long, while the
            // other fields need exact types.
            byte[] partition = Helper.Helper.VariableBytesFromNumericValue(Convert.ToInt32(_parameter["Partition"]));
            index += partition.Length;

            // The value must be a boxed TypeOfMode or its underlying integer type, otherwise the
            // unboxing cast throws. The same rule applies to ModeControl below.
            TypeOfMode modetype = (TypeOfMode)_parameter["TypeOfMode"];
            index ++;

            ModeControl modeControl = (ModeControl)_parameter["ModeControl"];
            index ++;

            // AccessCode is taken through ToString, so a number or a string both reach
            // GetAccessCodeBytes as text.
            byte[] accessCode = MessageHelper.GetAccessCodeBytes(_parameter["AccessCode"].ToString(), false);
            index += accessCode.Length;
            
            int commandIndex = 0;
            // Sized from the first pass. For example, a 1-byte partition and a 3-byte access code
            // give 1 + 1 + 1 + 3 = 6 bytes.
            byte[] commandData = new byte[index];
            Array.Copy(partition, 0, commandData, commandIndex, partition.Length);
            commandIndex += partition.Length;

            commandData[commandIndex] = (byte)modetype;
            commandIndex++;

            commandData[commandIndex] = (byte)modeControl;
            commandIndex++;

            Array.Copy(accessCode, 0, commandData, commandIndex, accessCode.Length);
           
            CommandData = commandData;

        }
    }
}
