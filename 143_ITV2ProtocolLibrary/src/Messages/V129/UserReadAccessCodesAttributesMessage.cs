/*
 * Reads user access code attributes in two directions. FillCommandAndCommandData builds the
 * outgoing message. For a "Simulator" device source this is command 0x47 0x37, which carries start
 * index, count, attribute length and raw attribute bytes. Otherwise it is a request, command 0x07
 * 0x37, carrying just start index and count. ParseData reads that same response layout. It caps
 * the user count to the attribute blocks actually present, then maps each user number to the flags
 * decoded from one byte of its block.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class UserReadAccessCodesAttributesMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _dictionaryParameter;

        public override bool IsAckNeeded
        {
            get { return false; }
        }

        public override object Parameter
        {
            get { return _dictionaryParameter; }

            set { _dictionaryParameter = value as Dictionary<string, object>; }
        }

        protected override void FillCommandAndCommandData()
        {
            var parameters = (Dictionary<string, object>)Parameter;
            // Only an entry equal to the string "Simulator" selects the response-style layout; any
            // other value, or no entry, sends a request.
            if (parameters.ContainsKey("DeviceSource") && parameters["DeviceSource"].Equals("Simulator"))
            {
                Command = new byte[] { 0x47, 0x37 };
                var userCodeStartIndex = (int)parameters["UserCodeStartIndex"];
                // This branch reads the count from "NumberOfUsers", while the request branch reads
                // "UserCodeCount".
                int userCodeCount = (int)parameters["NumberOfUsers"];

                byte[] userCodeStartIndexByte = Helper.Helper.VariableBytesFromNumericValue(userCodeStartIndex);
                byte[] userCodeCountByte = Helper.Helper.VariableBytesFromNumericValue(userCodeCount);

                var attributeLength = (int)parameters["AttributeLength"];
                // The cast keeps only the low byte, so attribute lengths above 255 wrap.
                var accessCodeAttributesLengthBytes = new byte[1] { (byte)attributeLength };

                var userAttributes = (byte[])parameters["UserAttributes"];

                // Layout: start index field, count field, one attribute-length byte, then the
                // attribute bytes as given. Example: start 1 and count 2 give 01 01 01 02, then
                // the length byte, then the attributes.
                byte[] commandData = new byte[userCodeCountByte.Length + userCodeStartIndexByte.Length + 1 + userAttributes.Length];
                System.Array.ConstrainedCopy(userCodeStartIndexByte, 0, commandData, 0, userCodeStartIndexByte.Length);
                System.Array.ConstrainedCopy(userCodeCountByte, 0, commandData, userCodeStartIndexByte.Length, userCodeCountByte.Length);
                System.Array.ConstrainedCopy(accessCodeAttributesLengthBytes, 0, commandData, (userCodeStartIndexByte.Length + userCodeCountByte.Length), 1);
                System.Array.ConstrainedCopy(userAttributes, 0, commandData, (userCodeStartIndexByte.Length + userCodeCountByte.Length + 1),
                                             userAttributes.Length);
                IsAppSequence = false;
                CommandData = commandData;
            }
            else
            {
                Command = new byte[] { 0x07, 0x37 };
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

                // The byte after the count field is the number of attribute bytes per user.
                int axSCLength = extractedMessageData[indexByteArray + usedBytesuserCount];

                int attributeDataOffset = 1 + indexByteArray + usedBytesuserCount;
                // Ceiling division of the remaining bytes by the block size. Example: 5 bytes left
                // with blocks of 2 gives (5 + 1) / 2 = 3. A block size of 0 yields 0 users.
                int availableAttributes = axSCLength > 0
                    ? (extractedMessageData.Length - attributeDataOffset + axSCLength - 1) / axSCLength
                    : 0;
                // A count larger than the payload can hold is reduced, so no user beyond the data
                // gets an entry.
                if (userCount > availableAttributes)
                {
                    userCount = availableAttributes;
                }

                var returnDictionary = new Dictionary<string, object>();
                
                int additionalIndex = 0;
                for (int userNumber = userStartIndex; userNumber <= userCount + userStartIndex - 1; userNumber++)
                {
                    // Reset for each user. It ends up holding the last in-range byte of that
                    // user's block, or 0 if none is in range.
                    byte stausByteArray = 0;

                 
                   
                    for (var axSCIndex = 0; axSCIndex < axSCLength; axSCIndex++)
                    {
                        // The bounds test skips bytes past the payload, which only the last,
                        // partial block can hit.
                        if ((1 + indexByteArray + usedBytesuserCount + additionalIndex) < extractedMessageData.Length)
                        {
                           stausByteArray = extractedMessageData[1 + indexByteArray + usedBytesuserCount + additionalIndex];
                           
                        }
                        
                        // Advances even for skipped bytes, so every user's block starts at a fixed
                        // multiple of the block size.
                        additionalIndex++;
                    }
                    // The key is the user number as a decimal string, e.g. "5", and the value is
                    // the flag array decoded from the status byte.
                    returnDictionary.Add(userNumber.ToString(), MessageHelper.EnumArrayFromBitMask<Itv2UserAttributesEnum>(stausByteArray));
                }
                // Added after the user entries. Its non-numeric key cannot clash with a user
                // number.
                returnDictionary.Add("UserCodeStartIndex", userStartIndex);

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
