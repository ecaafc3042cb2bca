/*
 * Builds the payload for command 0x07 0x46, which writes access codes for a run of users. The code
 * bytes come from one of two keys. DefaultUserProgramming fills numberOfUsers codes of
 * accessCodeLength bytes with 0xAA. AccessCodeList is checked second, so it replaces the default
 * fill when both keys exist. The payload is the encoded start user, the encoded user count, one
 * code-length byte and then the code bytes; with neither key present, CommandData stays null.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class AccessCodesWriteMessage : BaseItv2ProtocolMessage
    {
        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x07, 0x46 };
            CommandData = null;
            int index = 0;
            int userNumberStart = 0;
            int numberOfUsers = 0;
            // Each code takes two bytes unless AccessCodeLength overrides it. The same value sizes
            // the code buffers below and is also written into the payload as its own byte.
            int accessCodeLength = 2;
            byte[] accessCodeArray = null;
            // Parameter must be a Dictionary<string, object>. The numeric values are unboxed by a
            // direct cast to int, and AccessCodeList must be an int[].
            Dictionary<string, object> parameter = (Dictionary<string, object>)Parameter;

            if (parameter.ContainsKey("UserNumberStart"))
            {
                userNumberStart = (int)parameter["UserNumberStart"];
            }

            if (parameter.ContainsKey("NumberOfUsers"))
            {
                numberOfUsers = (int)parameter["NumberOfUsers"];
            }

            if (parameter.ContainsKey("AccessCodeLength"))
            {
                accessCodeLength = (int)parameter["AccessCodeLength"];
            }

            var userNumberStartInByte = Helper.Helper.VariableBytesFromNumericValue(userNumberStart);
            var noOfUsersInByte = Helper.Helper.VariableBytesFromNumericValue(numberOfUsers);

            
            //Default Programming
            if (parameter.ContainsKey("DefaultUserProgramming"))
            {
                // Only the presence of the key matters, not its value. For example, 3 users with
                // code length 2 give six 0xAA bytes.
                accessCodeArray = new byte[numberOfUsers * accessCodeLength];
                var currentIndex = 0;
                // Each pass of the inner loop writes exactly accessCodeLength bytes, so the outer
                // loop ends after numberOfUsers passes. A zero product skips the loop and leaves
                // an empty, non-null array, so a header is still built.
                while (currentIndex < numberOfUsers * accessCodeLength) {
                    for (var i = 0; i < accessCodeLength; i++)
                    {
                        accessCodeArray[currentIndex] = 0xAA;
                        currentIndex++;
                    }
                }
            }

            if (parameter.ContainsKey("AccessCodeList")) {
                // This buffer is sized from the list length, not from NumberOfUsers, so the count
                // written in the header can differ from the number of codes sent.
                accessCodeArray = new byte[((int[])parameter["AccessCodeList"]).Length * accessCodeLength];
                var currentIndex = 0;
                foreach (var accessCode in (int[]) parameter["AccessCodeList"]) {
                    // Each helper result is right-aligned in its slot. With accessCodeLength 2 and
                    // a one-byte result, a zero byte is written first and then that byte.
                    var accessCodeBcdBytes = MessageHelper.BcdVariableBytesFromNumericAccessCode(accessCode, false);
                    // If Bcd Bytes are less than accessCodeLength then pad zero in front.
                    if (accessCodeBcdBytes.Length < accessCodeLength) {
                        var noOfPadding = accessCodeLength - accessCodeBcdBytes.Length;
                        for (int i = 0; i < noOfPadding; i++) {
                            accessCodeArray[currentIndex++] = 0;
                        }
                    }

                    foreach (var accessCodeBcd in accessCodeBcdBytes) {
                        accessCodeArray[currentIndex++] = accessCodeBcd;
                    }
                }
            }

            if (accessCodeArray != null)
            {
                // Layout: encoded start user, encoded user count, one length byte, then all code
                // bytes back to back in list order.
                CommandData = new byte[userNumberStartInByte.Length
                                       + noOfUsersInByte.Length                                      
                                       + 1
                                       + accessCodeArray.Length];

                //userNumberStart
                Array.Copy(userNumberStartInByte, 0, CommandData, index, userNumberStartInByte.Length);
                index += userNumberStartInByte.Length;

                //numberOfUsers
                Array.Copy( noOfUsersInByte, 0, CommandData, index,
                    noOfUsersInByte.Length);
                index += noOfUsersInByte.Length;

                //accessCodeLength
                CommandData[index++] = (byte)(accessCodeLength);

                Array.Copy(accessCodeArray, 0, CommandData, index, accessCodeArray.Length);
            }
        }

    }
}
