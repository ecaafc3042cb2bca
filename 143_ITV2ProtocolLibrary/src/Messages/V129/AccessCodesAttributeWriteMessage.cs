/*
 * Builds the outgoing payload for command 0x07 0x47, which writes attributes for a run of users
 * taken from the Parameter dictionary. The payload is the encoded start user number, then the
 * encoded user count, then one attribute-length byte, then the raw attribute bytes. When no
 * UserAttributes entry is supplied, CommandData is left null.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class AccessCodesAttributeWriteMessage : BaseItv2ProtocolMessage
    {

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x07, 0x47 };
            CommandData = null;
            int index = 0;
            int userNumberStart = 0;
            int numberOfUsers=0;
            int attributeLength=0;
            byte[] userAttributes = null;
            // Parameter must be a Dictionary<string, object>, and each value is unboxed by a
            // direct cast. UserNumberStart, NumberOfUsers and AttributeLength must therefore be
            // boxed ints, and UserAttributes must be a List<byte>. A missing key falls back to
            // zero or null.
            Dictionary<string, object> parameters = (Dictionary<string, object>)Parameter;

            if (parameters.ContainsKey("UserNumberStart"))
            {
                userNumberStart = (int) parameters["UserNumberStart"];
            }

            if (parameters.ContainsKey("NumberOfUsers"))
            {
                numberOfUsers = (int)parameters["NumberOfUsers"];
            }
            
            if (parameters.ContainsKey("AttributeLength"))
            {
                attributeLength = (int)parameters["AttributeLength"];
            }

            if (parameters.ContainsKey("UserAttributes"))
            {
                userAttributes = ((List<byte>)parameters["UserAttributes"]).ToArray();
            }

            var userNumberStartInByte = Helper.Helper.VariableBytesFromNumericValue(userNumberStart);
            var noOfUsersInByte = Helper.Helper.VariableBytesFromNumericValue(numberOfUsers);
            
            if (userAttributes != null)
            {
                // The size is both encoded numbers plus one length byte plus the attributes. For
                // example, if each number encodes to one byte and six attribute bytes are given,
                // the size is 1 + 1 + 1 + 6 = 9.
                CommandData = new byte[userNumberStartInByte.Length
                                       + noOfUsersInByte.Length
                                       + 1
                                       + userAttributes.Length];

                //userNumberStart
                Array.Copy(userNumberStartInByte, 0, CommandData, index, userNumberStartInByte.Length);
                index += userNumberStartInByte.Length;

                //numberOfUsers
                Array.Copy(noOfUsersInByte, 0, CommandData, index,
                    noOfUsersInByte.Length);
                index += noOfUsersInByte.Length;

                //attributeLength
                CommandData[index++] = (byte)(attributeLength);

                Array.Copy(userAttributes, 0, CommandData, index, userAttributes.Length);
            }
            
        }
    }
}
