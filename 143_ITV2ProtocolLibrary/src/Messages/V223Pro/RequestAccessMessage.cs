/*
 * Builds and parses the access request. FillCommandAndCommandData sends a length byte and an
 * identifier, which is 16 random bytes unless Parameter supplies others. The base PrepareData
 * sends this message unencrypted and, under Type2 encryption, derives Type2EncryptionKey from it.
 * ParseData reads the peer's request, where the length-prefixed field becomes the device MAC
 * string. Under Type2 encryption, the peer's 16 bytes encrypted with LocalInitEncryptionKey become
 * the context's RemoteInitEncryptionKey.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary.Messages.V223Pro
{
    public class RequestAccessMessage : BaseItv2ProtocolMessage
    {

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x06, 0x0E };
            var identifierLength = (byte)16;
            var index = 0;
            var identifier = new byte[16];
            // Random bytes from the platform's cryptographic generator, replaced below if
            // Parameter carries an identifier.
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(identifier);
            }

            var reqParams = (Dictionary<string, object>) Parameter;

            if (reqParams != null)
            {
                if (reqParams.ContainsKey("IdentifierLength"))
                {
                    // Requires a boxed int. Values above 255 are truncated, so 300 becomes 44.
                    identifierLength = (byte)(Int32)reqParams["IdentifierLength"];
                }

                if (reqParams.ContainsKey("Identifier"))
                {
                    // The supplied array must hold at least identifierLength bytes, or Array.Copy
                    // throws and PrepareData returns null.
                    identifier = (byte[])reqParams["Identifier"];
                }
            }
            
            // Payload is [length][identifier]. The default gives 17 bytes, which is the minimum
            // the base class needs to derive the Type2 key.
            CommandData = new byte[identifierLength + 1];
            CommandData[index++] = identifierLength;
            Array.Copy(identifier, 0, CommandData, index, identifierLength);

            LogHelper.WriteTraceLog("AccessRequest FillCommandandCommandData");
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                //If Data Is Encrypted we need to extract key for further decryption
                var isEncryptionEnabled = ((Itv2ProtocolLayerContext)protocolLayerContext).IsEncryptionEnabled;

                //Extraction of Init Key
                var encyrptionType = ((Itv2ProtocolLayerContext)protocolLayerContext).EncyrptionType;
                

                var deviceMacString = string.Empty;
                var dict = new Dictionary<string, object>();

                // Both values above come from direct casts, so a context of another type throws
                // there, and the catch turns that into null.
                if (isEncryptionEnabled && encyrptionType == (int)EncryptionType.Type2)
                {
                    var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);
                    if (messageData == null) //if extracted message data is null
                        return null;

                    var requestKeyArray = new byte[16];
                    // Bytes 1 to 16 are taken whatever the length byte says, so messageData needs
                    // at least 17 bytes; a shorter one throws and yields null.
                    Buffer.BlockCopy(messageData, 1, requestKeyArray, 0, 16);
                    var initKeyReceived = ((Itv2ProtocolLayerContext)protocolLayerContext).LocalInitEncryptionKey;
                    // This is the same derivation PrepareData uses for the outgoing request, so
                    // both keys are derived with the local init key.
                    var keydata = EncryptionUtil.Encrypt(requestKeyArray, initKeyReceived);
                    var remoteInitEncryptionKey = EncryptionUtil.GetRijndaelKey(keydata);
                    var itv2ProtocolLayerContext = protocolLayerContext as Itv2ProtocolLayerContext;
                    if (itv2ProtocolLayerContext != null) itv2ProtocolLayerContext.RemoteInitEncryptionKey = remoteInitEncryptionKey;
                    deviceMacString = Helper.Helper.PrintByteArrayAsString(messageData, 1, messageData[0]);
                    dict = new Dictionary<string, object>()
                               {
                                   {"DeviceMacAddress", deviceMacString},
                                   {"NewRemoteKeyReceived", requestKeyArray},
                                   {"PreDecryptionReceivedData", data},
                                   {"PostDecruptionReceivedData", data},
                                   {"KeyUsedTODecrypt", remoteInitEncryptionKey.Key},
                                   
                               };
                    Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref dict);
                    LogHelper.PrintParseValues(GetType().Name, dict);
                    LogHelper.WriteTraceLog("AccessRequest ParseData");
                    return dict;
                }
                else
                {
                    // Without Type2 encryption, only the MAC string is returned and no key is
                    // stored.
                    var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, true);
                    if (messageData == null) //if extracted message data is null
                        return null;
                    deviceMacString = Helper.Helper.PrintByteArrayAsString(messageData, 1, messageData[0]);
                    dict = new Dictionary<string, object>()
                               {
                                   {"DeviceMacAddress", deviceMacString},
                               };
                    Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref dict);
                    LogHelper.PrintParseValues(GetType().Name, dict);
                    return dict;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteTraceLogOnParseFailed(GetType().Name, ex);
                return null;
            }
        }
        /// <summary>
        /// Produces lower-case hex with two digits per byte, so {0x0A, 0xFF} gives "0aff". A null
        /// array throws.
        /// </summary>
        public String ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (var b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }
    }


}
