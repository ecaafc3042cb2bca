/*
 * Reads user access codes in two directions. FillCommandAndCommandData builds the outgoing
 * message. For a "Simulator" device source this is command 0x47 0x36, which carries start index,
 * count, code length and BCD-encoded codes in fixed-size slots. Otherwise it is a request, command
 * 0x07 0x36, carrying just start index and count. ParseData reads the response layout. It caps the
 * user count to the code slots actually present, then maps each user number to its code slot
 * rendered as uppercase hex text, and adds the start index under "UserCodeStartIndex".
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class UserReadAccessCodesMessage : BaseItv2ProtocolMessage
    {
        public override bool IsAckNeeded
        {
            get { return false; }
        }
        private Dictionary<string, object> _dictionaryParameter;
        public override object Parameter
        {
            get { return _dictionaryParameter;  }
            
            // A value that is not a Dictionary<string, object> is stored as null, and the cast in
            // FillCommandAndCommandData then yields null.
            set { _dictionaryParameter = value as Dictionary<string, object>; }
        }

        protected override void FillCommandAndCommandData()
        {
            var parameters = (Dictionary<string, object>)Parameter;
            // Only an entry equal to the string "Simulator" selects the response-style layout; any
            // other value, or no entry, sends a request.
            if (parameters.ContainsKey("DeviceSource") && parameters["DeviceSource"].Equals("Simulator"))
            {
                Command = new byte[] { 0x47, 0x36 };
                var userCodeStartIndex = (int)parameters["UserCodeStartIndex"];
                int userCodeCount = (int)parameters["UserCodeCount"];

                byte[] userCodeStartIndexByte = Helper.Helper.VariableBytesFromNumericValue(userCodeStartIndex);
                byte[] userCodeCountByte = Helper.Helper.VariableBytesFromNumericValue(userCodeCount);

                var accessCodeByteLength = (int)parameters["AccessCodeLength"];
                // The cast keeps only the low byte, so code lengths above 255 wrap.
                var accessCodeByteLengthBytes = new byte[1] { (byte)accessCodeByteLength };

                // Each byte of the list is one user's code value, and the list order is the user
                // order.
                var accessCodeList = (byte[])parameters["AccessCodeList"];
                // The buffer is sized for accessCodeByteLength bytes per code; a zero code leaves
                // its slot zero, and shorter codes leave trailing bytes zero.
                byte[] accessCodeListByte = new byte[accessCodeList.Length * accessCodeByteLength];

                int index = 0;
                foreach (var accessCodeByte in accessCodeList)
                {
                    // A zero code only moves the index forward, so its slot stays all zeros.
                    if (accessCodeByte == 0)
                    {
                        index += accessCodeByteLength;
                        continue;
                    }
                    // The BCD bytes are written from the start of the slot.
                    var bytes = MessageHelper.BcdVariableBytesFromNumericAccessCode(accessCodeByte, false);
                    var slotStart = index;
                    foreach (var bits in bytes)
                    {
                        accessCodeListByte[index++] = bits;
                    }
                    // The index jumps to the next slot's start however many bytes were written, so
                    // code n always begins at n times accessCodeByteLength. Example: length 2 and
                    // list {a, 0, b} put a at 0, leave bytes 2 to 3 zero, and put b at 4.
                    index = slotStart + accessCodeByteLength;
                }


                // Layout: start index field, count field, one code-length byte, then every slot
                // back to back.
                byte[] commandData = new byte[userCodeCountByte.Length + userCodeStartIndexByte.Length + 1 + accessCodeListByte.Length];
                System.Array.ConstrainedCopy(userCodeStartIndexByte, 0, commandData, 0, userCodeStartIndexByte.Length);
                System.Array.ConstrainedCopy(userCodeCountByte, 0, commandData, userCodeStartIndexByte.Length, userCodeCountByte.Length);
                System.Array.ConstrainedCopy(accessCodeByteLengthBytes, 0, commandData, (userCodeStartIndexByte.Length + userCodeCountByte.Length), 1);
                System.Array.ConstrainedCopy(accessCodeListByte, 0, commandData, userCodeStartIndexByte.Length + userCodeCountByte.Length + 1,
                                             accessCodeListByte.Length);
                IsAppSequence = false;
                CommandData =  commandData;
            }
            else
            {
                // The request carries only the two length-prefixed fields.
                Command = new byte[] { 0x07, 0x36 };
                var userCodeStartIndex = (int)parameters["UserCodeStartIndex"];
                int userCodeCount = (int)parameters["UserCodeCount"];

                byte[] userCodeStartIndexByte = Helper.Helper.VariableBytesFromNumericValue(userCodeStartIndex);
                byte[] userCodeCountByte = Helper.Helper.VariableBytesFromNumericValue(userCodeCount);
                byte[] commandData = new byte[userCodeCountByte.Length + userCodeStartIndexByte.Length];
                System.Array.ConstrainedCopy(userCodeStartIndexByte, 0, commandData, 0, userCodeStartIndexByte.Length);
                System.Array.ConstrainedCopy(userCodeCountByte, 0, commandData, userCodeStartIndexByte.Length, userCodeCountByte.Length);
                CommandData = commandData;
            }
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                byte[] extractedMessageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (extractedMessageData == null)
                {
                    return null;
                }

                int indexByteArray = 0;
                // The first byte is the length of the start index field, so the slice copied below
                // holds that byte plus the value bytes.
                int variableByteLength = extractedMessageData[indexByteArray];
                
                byte[] variableBytesUserStartIndex = new byte[variableByteLength + 1];
                Array.Copy(extractedMessageData, 0, variableBytesUserStartIndex, 0, variableByteLength + 1);
                int usedBytesuserStartIndex;
                // usedBytes equals the slice length, which is the field length plus one. Example:
                // 01 05 gives start index 5 and usedBytes 2.
                int userStartIndex = Helper.Helper.ConvertVariableBytesToInt(variableBytesUserStartIndex, out usedBytesuserStartIndex);
                indexByteArray += usedBytesuserStartIndex;

                // The byte at the new index is the length of the user count field, which is sliced
                // and converted the same way.
                var lengthOfAccessCode = extractedMessageData[indexByteArray];

                byte[] variableBytesUserCount = new byte[lengthOfAccessCode + 1];
                Array.Copy(extractedMessageData, indexByteArray, variableBytesUserCount, 0, lengthOfAccessCode + 1);
                int usedBytesuserCount;
                int userCount = Helper.Helper.ConvertVariableBytesToInt(variableBytesUserCount, out usedBytesuserCount);

                // The byte after the count field is the size of one code slot in bytes.
                int axSCLength = extractedMessageData[indexByteArray + usedBytesuserCount];

                int accessCodeDataOffset = 1 + indexByteArray + usedBytesuserCount;
                // Ceiling division of the remaining bytes by the slot size. Example: 7 bytes left
                // with slots of 3 gives (7 + 2) / 3 = 3. A slot size of 0 yields 0 users.
                int availableCodes = axSCLength > 0
                    ? (extractedMessageData.Length - accessCodeDataOffset + axSCLength - 1) / axSCLength
                    : 0;
                // A count larger than the payload can hold is reduced, so no user beyond the data
                // gets an entry.
                if (userCount > availableCodes)
                {
                    userCount = availableCodes;
                }

                var returnDictionary = new Dictionary<string, object>();
                
                int additionalIndex = 0;
                for (var userNumber = userStartIndex ; userNumber <= userCount+userStartIndex-1; userNumber++)
                {
                    // Each byte of the slot is appended as two uppercase hex digits. Example: 12
                    // 34 becomes "1234", and bytes past the payload are left out, so the last code
                    // may be shorter.
                    string codeByteArray = "";
                    for (var axSCIndex = 0; axSCIndex < axSCLength; axSCIndex++)
                    {
                       
                        if ((1 + indexByteArray + usedBytesuserCount + additionalIndex) < extractedMessageData.Length)
                        {
                            codeByteArray += extractedMessageData[1 + indexByteArray +usedBytesuserCount + additionalIndex].ToString("X2");
                        }
                        
                       // Advances even for skipped bytes, so every user's slot starts at a fixed
                       // multiple of the slot size.
                       additionalIndex++;
                    }
                    
                    var convertToStringAccessCode = $"{codeByteArray}";
                    // The key is the user number as a decimal string, e.g. "12".
                    returnDictionary.Add(userNumber.ToString(),convertToStringAccessCode);
                }
                returnDictionary.Add("UserCodeStartIndex",userStartIndex);

                LogHelper.PrintParseValues(GetType().Name, returnDictionary);
                return returnDictionary;
            }
            catch (Exception ex)
            {
                // Short or malformed payloads throw while indexing or copying, and the exception
                // is turned into a null result here.
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
    }
}
