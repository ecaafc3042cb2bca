/*
 * Handles the request-access exchange. FillCommandAndCommandData sends a length-prefixed
 * identifier, which is a built-in 16-byte table unless the parameter supplies one. ParseData
 * reports the reply's length-prefixed identifier as the DeviceMacAddress string. When the shared
 * context has encryption enabled with Type1, it also decrypts a 32-byte field with the context's
 * current RemoteInitEncryptionKey. From the odd-indexed decrypted bytes it builds a new key and
 * stores it back in RemoteInitEncryptionKey, replacing the key held there.
 */
namespace ITV2ProtocolLibrary.Messages.V129
{
    using System.Collections.Generic;
    using System.Text;
    using ITV2ProtocolLibrary.Helper;

    /// <summary>
    /// Class to Parse the Response data for Request Access Message
    /// </summary>
    /// <seealso cref="ITV2ProtocolLibrary.Messages.V129.BaseItv2ProtocolMessage" />
    public class RequestAccessMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// This function will create command and command data to be send to panel.
        /// </summary>
        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[2] { 6, 14 };

            int length = 16;
            int index = 0;
            byte[] identifier = new byte[16]
            {
                0,
                3,
                79,
                8,
                0,
                3,
                79,
                8,
                0,
                3,
                79,
                8,
                0,
                3,
                79,
                8,
            };

            Dictionary<string, object> parameter = (Dictionary<string, object>)this.Parameter;

            if (parameter != null)
            {
                if (parameter.ContainsKey("IdentifierLength"))
                {
                    // IdentifierLength is unboxed as int and truncated to a byte, so the length is
                    // 0 to 255; a value of 300 becomes 44.
                    length = (byte)((int)parameter["IdentifierLength"]);
                }

                if (parameter.ContainsKey("Identifier"))
                {
                    identifier = (byte[])parameter["Identifier"];
                }
            }

            // The payload is one length byte followed by that many identifier bytes, 17 bytes with
            // the defaults. Array.Copy throws ArgumentException if the identifier holds fewer
            // bytes than the length.
            this.CommandData = new byte[length + 1];

            this.CommandData[index++] = (byte)length;

            System.Array.Copy(identifier, 0, this.CommandData, index, length);
        }

        /// <summary>
        /// Parse the input byte array according to Access message format and get the response values in dictionary
        /// </summary>
        /// <param name="data">Byte array to parse</param>
        /// <param name="protocolLayerContext">ProtocolStateObject</param>
        /// <returns>Dictionary of key,value pair which contains parser values</returns>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            // The context is cast without a null check, so a context of another type raises
            // NullReferenceException in the condition below, which is caught and turned into a
            // null result.
            try
            {
                // When CBC Rijndael encryption is active, the response carries a new remote key
                if ((protocolLayerContext as Itv2ProtocolLayerContext).IsEncryptionEnabled && (protocolLayerContext as Itv2ProtocolLayerContext).EncyrptionType == (int)EncryptionType.Type1)
                {
                    byte[] data_to_parse = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);

                    if (data_to_parse == null)
                    {
                        return null;
                    }

                    byte[] oldRemoteKey = new byte[16];
                    // The encrypted branch reads fixed offsets, 16 bytes from index 1 and 32 bytes
                    // from index 17, so the payload must be at least 49 bytes long; shorter data
                    // throws and null is returned.
                    System.Buffer.BlockCopy(data_to_parse, 1, oldRemoteKey, 0, 16);
                    byte[] encyrptedNewRemoteKey = new byte[32];
                    System.Buffer.BlockCopy(data_to_parse, 17, encyrptedNewRemoteKey, 0, 32);

                    // 1. decrypt the new remote key field with the current remote key
                    System.Security.Cryptography.RijndaelManaged globalEncryptionKey = (protocolLayerContext as Itv2ProtocolLayerContext).RemoteInitEncryptionKey;
                    byte[] strDecrypt = EncryptionUtil.Decrypt(encyrptedNewRemoteKey, globalEncryptionKey);

                    // 2. split the decrypted data into its interleaved halves
                    byte[] firstHalfNewRemoteKey = new byte[16];
                    int offset = 0;
                    // The increment clause steps by two: firstHalfNewRemoteKey receives decrypted
                    // bytes 1, 3, ..., 31 and secondHalfNewRemoteKey receives bytes 0, 2, ..., 30,
                    // so the decrypted result must hold at least 32 bytes.
                    for (int i = 1; i < 32; i++, i++)
                    {
                        firstHalfNewRemoteKey[offset] = strDecrypt[i];
                        offset++;
                    }

                    byte[] secondHalfNewRemoteKey = new byte[16];
                    offset = 0;
                    for (int i = 0; i < 32; i++, i++)
                    {
                        secondHalfNewRemoteKey[offset] = strDecrypt[i];
                        offset++;
                    }

                    // 3. set NewRemoteKey as the new remote public key
                    System.Security.Cryptography.RijndaelManaged newRemoteEncryptionKey = EncryptionUtil.GetRijndaelKey(firstHalfNewRemoteKey);

                    (protocolLayerContext as Itv2ProtocolLayerContext).RemoteInitEncryptionKey = newRemoteEncryptionKey;

                    // The first payload byte gives the identifier length, and the string is built
                    // from the bytes that follow it.
                    string macAddress = Helper.PrintByteArrayAsString(data_to_parse, 1, data_to_parse[0]);

                    // Besides the identifier string, the response carries the raw frame, the
                    // decrypted bytes, the new key and the key that was used to decrypt.
                    Dictionary<string, object> response = new Dictionary<string, object>
                    {
                        { Itv2ProtocolResponseKeyConstants.DeviceMacAddress, macAddress },
                        { Itv2ProtocolResponseKeyConstants.NewRemoteKeyReceived, firstHalfNewRemoteKey },
                        { Itv2ProtocolResponseKeyConstants.PreDecryptionReceivedData, data },
                        { Itv2ProtocolResponseKeyConstants.PostDecruptionReceivedData, strDecrypt },
                        { Itv2ProtocolResponseKeyConstants.KeyUsedTODecrypt, globalEncryptionKey.Key }
                    };
                    Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref response);

                    // A copy of the response is logged with the new key, the decrypted data and
                    // the decryption key removed; the caller still receives all entries.
                    Dictionary<string, object> loggedValues = new Dictionary<string, object>(response);
                    loggedValues.Remove(Itv2ProtocolResponseKeyConstants.NewRemoteKeyReceived);
                    loggedValues.Remove(Itv2ProtocolResponseKeyConstants.PostDecruptionReceivedData);
                    loggedValues.Remove(Itv2ProtocolResponseKeyConstants.KeyUsedTODecrypt);

                    LogHelper.PrintParseValues(this.GetType().Name, loggedValues);

                    return response;
                }
                else
                {
                    // Without Type1 encryption the reply is read only for its identifier string,
                    // and the context key is left unchanged.
                    byte[] data_to_parse = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);

                    if (data_to_parse == null)
                    {
                        return null;
                    }

                    string macAddress = Helper.PrintByteArrayAsString(data_to_parse, 1, data_to_parse[0]);

                    Dictionary<string, object> response = new Dictionary<string, object>
                    {
                        { Itv2ProtocolResponseKeyConstants.DeviceMacAddress, macAddress }
                    };
                    Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref response);

                    LogHelper.PrintParseValues(this.GetType().Name, response);

                    return response;
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, ex);

                ////null is returned on parsing failed 
                return null;
            }
        }

        /// <summary>
        /// ByteArrayToString
        /// </summary>
        /// <param name="ba">byte data on input</param>
        /// <returns>output string</returns>
        public string ByteArrayToString(byte[] ba)
        {
            // Each byte becomes two lowercase hex digits, so {0x0A, 0xFF} gives "0aff" and an
            // empty array gives an empty string.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
            {
                hex.AppendFormat("{0:x2}", b);
            }

            return hex.ToString();
        }
    }
}
