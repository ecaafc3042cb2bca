/*
 * Builds outgoing ITV2 packets and unpacks incoming ones, with helpers for the compact date/time,
 * BCD access-code and bit-mask fields those packets carry. Outgoing, CreateMessageData writes the
 * length header, two sequence bytes, the command, an optional application sequence byte and the
 * payload. It then appends a checksum, optionally encrypts, adds the 0x7E/0x7F frame markers and
 * escapes interior bytes through ReplaceBytes. Incoming, ExtractMessageData strips a leading short
 * frame, cuts out the bytes between header and checksum, updates the sequence counters and hands
 * the rest to ParseMessageData. An Itv2ProtocolLayerContext passed between calls is the shared
 * state: it holds sequence numbers and encryption keys and keeps copies of packets before and
 * after encryption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using ITV2ProtocolLibrary.Exceptions;

namespace ITV2ProtocolLibrary.Helper
{
    /*
     * Every message should terminate with frame. 
     * CRC end that frame. 
     * Only message that goes under Frame and CRC is Request Communication and Encrypted Data packet.
     */
    public static class MessageHelper
    {
        /// <summary>
        /// Parse the itv2 message command identifier
        /// </summary>
        /// <param name="transportData">current message data received</param>
        /// <param name="index">message start index in transport data</param>
        /// <returns></returns>
        public static int ParseCommandIdentifier(byte[] transportData, int index)
        {
            // Stays -1 when the buffer is null, empty or too short, so callers can tell a missing
            // command from a real one.
            int cmdIdentifier = -1;
            if (transportData != null && transportData.Length != 0)
            {
                // Both command bytes sit at index+2 and index+3, so the buffer must reach index+3;
                // for example index 0 needs at least four bytes.
                if (index + 3 > 0 && transportData.Length > index + 3)
                {
                    // Big-endian read: the post-increment moves the second read to 3+index, so
                    // bytes {h, r, 0x06, 0x01} at index 0 give 0x0601.
                    cmdIdentifier = transportData[2 + index++] << 8;
                    cmdIdentifier += transportData[2 + index];
                }

            }

            return cmdIdentifier;
        }

        /// <summary>
        /// Parse the itv2 message data
        /// </summary>
        /// <param name="transportData">current message data received</param>
        /// <param name="index">message start index in transport data</param>
        /// <param name="protocolLayerContext">protocol context</param>
        /// <returns></returns>
        public static byte[] ParseMessageData(byte[] transportData, int index, ref object protocolLayerContext, bool hasAppSeq = true)
        {
            // A null buffer is treated as a caller error, unlike an empty one, which just yields
            // null.
            if (transportData == null)
            {
                throw new ArgumentNullException("transportData");
            }

            // If the caller's object is not an Itv2ProtocolLayerContext, a new context is used; it
            // is written back through the ref only in the app-sequence branch, so with hasAppSeq
            // false such a new context is dropped.
            var context = protocolLayerContext != null
                              ? protocolLayerContext as Itv2ProtocolLayerContext ?? new Itv2ProtocolLayerContext()
                              : new Itv2ProtocolLayerContext();
            if (transportData.Length != 0)
            {
                if (index >= 0 && index < transportData.Length)
                {
                    // The application sequence byte is read at 2+index; with ExtractMessageData
                    // passing 2 this is transport byte 4, right after two sequence bytes and two
                    // command bytes.
                    if (hasAppSeq && transportData.Length > 2 + index)
                    {
                        //Get AppSequence Number
                        context.AppSequenceNumber = transportData[2 + index];
                        // Shifts the payload start one byte on, past the application sequence byte
                        // just consumed.
                        index++;
                        protocolLayerContext = context;
                    }
                    if (2 + index < transportData.Length)
                    {
                        // Copies everything from 2+index to the end; for an 8-byte buffer, index 2
                        // and hasAppSeq true, index becomes 3 and bytes 5 to 7 are returned.
                        var parsedData = new byte[transportData.Length - (2 + index)];
                        if (transportData.Length >= 2 + index)
                        {
                            Array.Copy(transportData, 2 + index, parsedData, 0, transportData.Length - (2 + index));
                        }

                        return parsedData;
                    }

                }
            }

            // Null also covers an index out of range and a message with no bytes left after the
            // header.
            return null;
        }

        /// <summary>
        /// Replaces byte sequences as per ITV2 protocol. Extracts frame start and frame end from the data and 
        /// then does the transparency byte replacment.
        /// </summary>
        /// <param name="data">unstuffed data buffer</param>
        /// <summary>
        /// To decode the byte objects for Te module from the panel. When 125,1 is the consecutive byte sequence, decoded first to 126,
        /// when 125, 2 is the consecutive byte sequence, decoded seconds as 127 and when 125, 0 is the consecutive byte sequence,
        /// decoded byte as 125.</summary>
        /// <returns>decoded byte array</returns>
        public static byte[] ReplaceBytes(byte[] data)
        {
            // Null or empty input gives null rather than an empty frame.
            if (data == null || data.Length == 0)
            {
                return null;
            }

            // The output always starts with 0x7E and ends with 0x7F whatever the input's first and
            // last bytes are; only the bytes between them are examined.
            var bytes = new List<byte> { 126 };
            byte[] oneTwoSix = { 125, 1 };
            byte[] oneTwoSeven = { 125, 2 };
            byte[] oneTwoFive = { 125, 0 };
            // A one-byte input skips the loop and yields just {0x7E, 0x7F}.
            for (var i = 1; i < data.Length - 1; i++)
            {
                switch (data[i])
                {
                    // Each interior marker byte becomes a two-byte pair starting 0x7D, so {7E, 01,
                    // 7E, 7F} comes out as {7E, 01, 7D, 01, 7F}; 0x7D itself must also be escaped,
                    // or DecodeBytes would read a literal 0x7D followed by 0, 1 or 2 as an escape.
                    case 0x7e:
                        bytes.AddRange(oneTwoSix);
                        break;
                    case 0x7f:
                        bytes.AddRange(oneTwoSeven);
                        break;
                    case 0x7d:
                        bytes.AddRange(oneTwoFive);
                        break;
                    default:
                        bytes.Add(data[i]);
                        break;
                }
            }

            // The closing marker is added after the loop so it is never escaped.
            bytes.Add(0x7f);
            return bytes.ToArray();
        }

        /// <summary>
        /// To decode the byte objects from the panel. When 125,1 is the consecutive byte sequence, decoded first to 126,
        /// when 125, 2 is the consecutive byte sequence, decoded seconds as 127 and when 125, 0 is the consecutive byte sequence,
        /// decoded byte as 125.</summary>
        /// <param name="data">source byte array</param>
        /// <returns>decoded byte array</returns>
        public static byte[] DecodeBytes(byte[] data)
        {
            if ((data == null) || (data.Length == 0))
            {
                return null;
            }

            // Input without 0x7E at the start and 0x7F at the end is rejected as a whole, not
            // partly decoded.
            if ((data[0] != 126) || (data[data.Length - 1] != 127))
            {
                return null;
            }

            var bytes = new List<byte> { data[0] };
            // The loop stops before the last byte, so data[i + 1] is always in range; the final
            // 0x7F is never consumed as the second half of a pair.
            for (var i = 1; i < data.Length - 1; i++)
            {
                // Each recognised pair consumes two bytes through the extra i++; a 0x7D followed
                // by any other value is copied unchanged, so {7E, 05, 7D, 01, 7F} decodes to {7E,
                // 05, 7E, 7F}.
                if ((data[i] == 125) && (data[i + 1] == 1))
                {
                    bytes.Add(126);
                    i++;
                }
                else if ((data[i] == 125) && (data[i + 1] == 2))
                {
                    bytes.Add(127);
                    i++;
                }
                else if ((data[i] == 125) && (data[i + 1] == 0))
                {
                    bytes.Add(125);
                    i++;
                }
                else
                {
                    bytes.Add(data[i]);
                }
            }

            // Restores the closing marker skipped by the loop.
            bytes.Add(data[data.Length - 1]);

            return bytes.ToArray();
        }


        /// <summary>
        /// Creates message data including header and data.
        /// </summary>
        /// <param name="command">command identifier.</param>
        /// <param name="commandData">data to be included in the message.</param>
        /// <returns>message data</returns>
        public static byte[] CreateMessageData(byte[] command, byte[] commandData, bool isAppSeqence, bool isAppSeqIncrement, Itv2ProtocolLayerContext context, bool isPartialEncryption = false)
        {
            // Exactly one argument null is not an error here; it falls through and returns null at
            // the end.
            if (commandData == null && command == null)
            {
                throw new ArgumentNullException("command and commandData are null");
            }
            if (commandData != null && command != null)
            {

                // The length value counts everything after the length field: two sequence bytes,
                // the command, the optional application sequence byte, the payload and two
                // checksum bytes, which is why 5 or 4 is added to the command and payload lengths.
                int addLeng = isAppSeqence ? 5 : 4;
                // BitConverter gives least significant byte first on a little-endian host; the
                // reverse, skip and reverse trims high-order zero bytes, so a value of 17 becomes
                // {0x11} and 300 becomes {0x2C, 0x01}.
                var bytesToFollow = BitConverter.GetBytes(commandData.Length + command.Length + addLeng).Reverse().SkipWhile(bs => bs == 0x00).Reverse().ToArray();
                // Turns the trimmed bytes into the on-wire header form; for example 300 becomes
                // {0x81, 0x2C}.
                bytesToFollow = CalculateBytesToFollow(bytesToFollow);

                addLeng = isAppSeqence ? 3 : 2;
                // The buffer holds header, two sequence bytes, command, optional application
                // sequence and payload; the checksum is appended later.
                var byteData = new byte[commandData.Length + bytesToFollow.Length + command.Length + addLeng];

                Buffer.BlockCopy(bytesToFollow, 0, byteData, 0, bytesToFollow.Length);

                if (context != null)
                {
                    // Only the first byte of each sequence number is written, which is the low
                    // byte on a little-endian host; with a null context both bytes stay zero.
                    byteData[bytesToFollow.Length] = BitConverter.GetBytes(context.HostSequenceNumber)[0];
                    byteData[(bytesToFollow.Length) + 1] = BitConverter.GetBytes(context.RemoteSequenceNumber)[0];
                }

                // The command is written only when it is exactly two bytes; the following offsets
                // of 4 and 5 assume this size.
                if (command.Length == 2)
                {
                    byteData[bytesToFollow.Length + 2] = command[0];
                    byteData[bytesToFollow.Length + 3] = command[1];
                }
                int startIndex;
                if (isAppSeqence)
                {
                    if (context != null)
                    {
                        if (isAppSeqIncrement)
                        {
                            // The increment happens before the byte is written, so the packet
                            // carries the new value and the context keeps it for the next call.
                            context.AppSequenceNumber = context.AppSequenceNumber + 1;
                        }
                        var appSequence = BitConverter.GetBytes(context.AppSequenceNumber);
                        // The application sequence byte goes right after the two command bytes, at
                        // header length + 4.
                        if (byteData.Length > bytesToFollow.Length + 4)
                        {
                            if (appSequence.Length != 0)
                                byteData[bytesToFollow.Length + 4] = appSequence[0];
                        }


                    }
                    // startIndex is the payload offset after the header: sequence bytes, command
                    // and, when present, the application sequence byte.
                    startIndex = 5;
                }
                else
                {
                    startIndex = 4;
                }
                if (commandData.Length != 0)
                {
                    // The size check guards the copy against a command shorter than two bytes,
                    // where the buffer would be too small for the fixed offset.
                    if (byteData.Length >= bytesToFollow.Length + startIndex + commandData.Length)
                    {
                        Buffer.BlockCopy(commandData, 0, byteData, bytesToFollow.Length + startIndex, commandData.Length);
                    }
                }
                // This path returns early: GetEncryptedRequestAccess adds its own checksum, frame
                // and escaping, so none of the steps below run for it.
                if (context != null && context.IsEncryptionEnabled && context.EncyrptionType == (int)EncryptionType.Type1 && isPartialEncryption)
                {
                    return GetEncryptedRequestAccess(byteData, context);
                }

                // The checksum covers header through payload, before any encryption, and goes into
                // the two bytes reserved after byteData.
                var crc = CrcHelper.ComputeChecksumBytes(byteData);
                var resultBytes = new byte[byteData.Length + 2];
                Buffer.BlockCopy(byteData, 0, resultBytes, 0, byteData.Length);
                Buffer.BlockCopy(crc, 0, resultBytes, byteData.Length, crc.Length);
                if (context != null)
                {
                    // Keeps the unencrypted, unframed packet in the context before any encryption
                    // replaces resultBytes.
                    context.PreEncryptionData = resultBytes;
                }

                if (context != null && context.IsEncryptionEnabled)
                {
                    // Encryption applies only after request access has been sent; before that an
                    // encryption-enabled context still sends plain packets.
                    if (context.IsRequestAccessSent)
                    {
                        resultBytes = GetEncryptedData(resultBytes, context);
                    }
                }
                // The frame markers wrap the possibly encrypted bytes, so they are never encrypted
                // themselves.
                var framedPacket = new byte[resultBytes.Length + 2];
                framedPacket[0] = 0x7e;
                Buffer.BlockCopy(resultBytes, 0, framedPacket, 1, resultBytes.Length);
                framedPacket[framedPacket.Length - 1] = 0x7f;
                // Escaping is the last step, so any 0x7E, 0x7F or 0x7D inside the header, checksum
                // or ciphertext is replaced with a two-byte pair.
                return ReplaceBytes(framedPacket);
            }
            return null;
        }

        /// <summary>
        /// Get encrypted data
        /// </summary>
        /// <param name="protocolLayerContext"></param>
        /// <param name="unencyrptedPacket"></param>
        /// <returns></returns>
        private static byte[] GetEncryptedData(byte[] unencyrptedPacket, Itv2ProtocolLayerContext protocolLayerContext)
        {
            // Overwrites the same field CreateMessageData just set, with the same unpadded bytes.
            protocolLayerContext.PreEncryptionData = unencyrptedPacket;
            byte[] finalByteSequece = null;

            var packetLength = unencyrptedPacket.Length;

            // Pads with zero bytes to a multiple of 16, the block size of the encrypting key; for
            // example a 21-byte packet gets 11 zeros and becomes 32 bytes.
            if ((packetLength % 16) != 0)
            {
                int extraLength = 16 - ((packetLength) % 16);

                finalByteSequece = new byte[unencyrptedPacket.Length + extraLength];

                var paddingBytes = new byte[extraLength];
                for (int m = 0; m < extraLength; m++)
                {
                    paddingBytes[m] = 0;
                }

                System.Buffer.BlockCopy(unencyrptedPacket, 0, finalByteSequece, 0, unencyrptedPacket.Length);
                System.Buffer.BlockCopy(paddingBytes, 0, finalByteSequece, unencyrptedPacket.Length, paddingBytes.Length);
            }

            // Lengths already a multiple of 16 are copied unchanged, so the caller's array is
            // never handed to the encryptor directly.
            if (finalByteSequece == null)
            {
                finalByteSequece = new byte[unencyrptedPacket.Length];
                Array.Copy(unencyrptedPacket, finalByteSequece, unencyrptedPacket.Length);
            }

            // Records which key encrypted this packet; normal data uses the remote init key, while
            // request access uses the local one.
            protocolLayerContext.KeyUsedToSend = protocolLayerContext.RemoteInitEncryptionKey.Key;
            var rijndaelManaged = protocolLayerContext.RemoteInitEncryptionKey;
            // The returned ciphertext replaces the whole header-to-checksum block;
            // CreateMessageData frames and escapes it afterwards.
            return EncryptionUtil.Encrypt(finalByteSequece, rijndaelManaged);
        }

        /// <summary>
        /// Get encrypted data for request access command
        /// </summary>
        /// <param name="protocolLayerContext"></param>
        /// <param name="withoutFrameAndCrc"></param>
        /// <returns></returns>
        private static byte[] GetEncryptedRequestAccess(byte[] withoutFrameAndCrc, Itv2ProtocolLayerContext protocolLayerContext)
        {
            // Here the stored pre-encryption copy has no checksum, frame or escaping, unlike the
            // normal path.
            protocolLayerContext.PreEncryptionData = withoutFrameAndCrc;

            // This is the fixed message to synchronize.
            var firstPart = new byte[] { 0x00, 0x03, 0x4F, 0x08, 0x00, 0x03, 0x4F, 0x08, 0x00, 0x03, 0x4F, 0x08, 0x00, 0x03, 0x4F, 0x08 };
            // The local key must have at least 16 bytes, because the second loop reads lastPart[0]
            // to lastPart[15].
            var lastPart = protocolLayerContext.LocalInitEncryptionKey.Key;
            var dataPart = new byte[32];
            var counter = 0;
            // Fills the even positions 0, 2 up to 30 from firstPart in order; the extra i++ inside
            // the loop makes each pass step by two.
            for (int i = 0; i < 32; i++)
            {
                dataPart[i] = firstPart[counter];
                i++;
                counter++;
            }

            counter = 0;
            // Fills the odd positions 1, 3 up to 31 with the first 16 key bytes, so the 32-byte
            // block alternates one fixed byte with one key byte.
            for (int i = 1; i < 32; i++)
            {
                dataPart[i] = lastPart[counter];
                i++;
                counter++;
            }

            // Encrytp the key
            protocolLayerContext.KeyUsedToSend = protocolLayerContext.LocalInitEncryptionKey.Key;
            var rijndaelManaged = protocolLayerContext.LocalInitEncryptionKey;
            // The block is encrypted with the same local key whose bytes it contains.
            var encyrptedData = EncryptionUtil.Encrypt(dataPart, rijndaelManaged);

            // The ciphertext is appended after the unencrypted header and payload, not in place of
            // them.
            var packetWithoutStuffing = new byte[withoutFrameAndCrc.Length + encyrptedData.Length];

            Buffer.BlockCopy(withoutFrameAndCrc, 0, packetWithoutStuffing, 0, withoutFrameAndCrc.Length);
            Buffer.BlockCopy(encyrptedData, 0, packetWithoutStuffing, withoutFrameAndCrc.Length, encyrptedData.Length);

            // Change the command to encryption request
            packetWithoutStuffing[0] = 0x38;

            // change the total length
            packetWithoutStuffing[6] = 0x30;

            // Compute the crc
            var crc = CrcHelper.ComputeChecksumBytes(packetWithoutStuffing);

            // Padd the crc
            var paddedPacket = new byte[packetWithoutStuffing.Length + 2];
            // The checksum, computed after the two overwrites above so it covers the new values,
            // lands in the last two bytes; the packet copy fills the rest, so the order of these
            // two copies does not matter.
            Buffer.BlockCopy(crc, 0, paddedPacket, paddedPacket.Length - 2, crc.Length);
            Buffer.BlockCopy(packetWithoutStuffing, 0, paddedPacket, 0, packetWithoutStuffing.Length);

            // Add frame start and end
            var packet = new byte[paddedPacket.Length + 2];
            packet[0] = 0x7e;
            packet[packet.Length - 1] = 0x7F;

            Buffer.BlockCopy(paddedPacket, 0, packet, 1, paddedPacket.Length);

            // Do the byte replacement
            var stuffedPacket = ReplaceBytes(packet);

            // The returned packet is already framed and escaped, so CreateMessageData returns it
            // without further processing.
            protocolLayerContext.PostEncryptionData = stuffedPacket;

            return stuffedPacket;
        }

        /// <summary>
        /// Calculate byte to follow for message header
        /// </summary>
        /// <param name="bytesToFollow"> message length</param>
        /// <returns></returns>
        public static byte[] CalculateBytesToFollow(byte[] bytesToFollow)
        {
            // Null passes through, and a single byte below 0x80 is already a complete one-byte
            // length header.
            if ((bytesToFollow == null) || ((bytesToFollow.Length == 1) && ((bytesToFollow[0] >> 7) == 0)))
            {
                return bytesToFollow;
            }
            // A two-byte value arrives least significant byte first; the swap makes it big-endian
            // and bit 7 of the first byte flags a two-byte header, so {0x2C, 0x01} becomes {0x81,
            // 0x2C}; note that the caller's array is changed in place.
            if (bytesToFollow.Length == 2)
            {
                var firstByte = bytesToFollow[0];
                bytesToFollow[0] = bytesToFollow[1];
                bytesToFollow[1] = firstByte;
                bytesToFollow[0] = (byte)(bytesToFollow[0] | 0x80);
                return bytesToFollow;
            }
            // Any other shape, such as a single byte of 0x80 or more, becomes 0x80 followed by
            // that byte; 200 gives {0x80, 0xC8}, and an empty array gives {0x80, 0x00}.
            var result = new byte[2];
            result[0] = 0x80;
            if (bytesToFollow.Length > 0)
            {
                result[1] = bytesToFollow[0];
            }
            return result;
        }

        /// <summary>
        /// @Function  ValidateTransportData
        /// @brief     check whether the ITV2 Packet is valid or not
        /// @Return value          : 			   TRUE/FALSE 
        /// @ Parameters           : src           : pointer to the buffer holding extracted data
        ///                          len      : Length of the source
        /// @  Revision_histroy    :This function checks whether the Itv2 packet is valid or not .
        /// 
        ///@
        /// </summary>
        public static bool ValidateTransportData(byte[] data)
        {
            // Starts true, so null, too-short or unframed input, and packets whose length is too
            // small to check, all count as valid; only a framed packet with a mismatched length
            // returns false.
            bool returnValue = true;
            int hdrSize = 0;
            int bytesToFollow;

            if ((data != null) && (data.Length > 1))
            {
                int frmStrt = data[0];
                if (data.Length >= data.Length - 1)
                {

                    int frmEnd = data[data.Length - 1];
                    if ((frmStrt == 0x7e) && (frmEnd == 0x7F))
                    {
                        // The header is one length byte unless bit 7 of it is set, in which case
                        // it is two bytes and only the second byte is compared below.
                        hdrSize = 1;
                        bytesToFollow = data[1];
                        if ((data.Length > 2) && ((data[1] & 0x80) == 0x80))
                        {
                            hdrSize = hdrSize + 1;
                            bytesToFollow = data[2];
                        }
                        // Payload length excludes the two frame markers, two checksum bytes and
                        // the header; it is counted on the packet as given, so escape pairs still
                        // present make it larger than the header value.
                        int dataLen = data.Length - 2 - 2 - hdrSize;

                        // The header counts the checksum and the body, so 2 is removed before
                        // comparing; for 7E 06 h r c1 c2 k1 k2 7F, dataLen is 9-4-1 = 4 and 6-2 =
                        // 4 matches.
                        if ((dataLen > 0) && (bytesToFollow > 2))
                        {
                            bytesToFollow -= 2;
                            if (bytesToFollow != dataLen)
                            {
                                returnValue = false;
                            }
                        }
                    }
                }
            }
            return returnValue;
        }


        /// <summary>
        /// @Function    :	ExtractTransportData
        /// @brief       : This function Extract data from Itv2 Packet.
        /// @  Revision_histroy    : Added Support for Extracting Data from a received Packet
        ///@
        /// </summary>
        ///

        public static byte[] ExtractTransportData(byte[] data)
        {
            if ((data != null) && (data.Length > 1))
            {
                int frmStrt = data[0];
                if (data.Length >= data.Length - 1)
                {

                    int frmEnd = data[data.Length - 1];
                    if ((frmStrt == 0x7e) && (frmEnd == 0x7F))
                    {
                        // A set bit 7 in the first length byte means a two-byte length header, as
                        // CalculateBytesToFollow writes it.
                        int hdrSize = 1;
                        if ((data.Length > 2) && ((data[1] & 0x80) == 0x80))
                        {
                            hdrSize = hdrSize + 1;
                        }
                        int dataLen = data.Length - 2 - 2 - hdrSize; // data.Length - framestart - CRC1 - CRC2 - hdrSize

                        if (dataLen > 0)
                        {
                            var parsedData = new byte[dataLen];
                            // Copies the bytes just after the header up to the checksum; for 7E 06
                            // h r c1 c2 k1 k2 7F this returns {h, r, c1, c2}.
                            Array.Copy(data, (1 + hdrSize), parsedData, 0, parsedData.Length);
                            return parsedData;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Strips simple ack if it exists
        /// </summary>
        /// <param name="data">Itv2 packet</param>
        /// <returns></returns>
        public static byte[] StripSimpleAckFromMessage(byte[] data)
        {
            byte[] actualData;
            // Matches a leading 7-byte frame, 7E then a length byte of 4 (two sequence bytes plus
            // two checksum bytes, no command), ending at index 6, directly followed by another
            // frame start at index 7.
            if (data != null && data.Length > 7 && data[1] == 0x04 && data[6] == 0x7f && data[7] == 0x7e &&
                data[data.Length - 1] == 0x7f)
            {
                // Only that one leading frame is removed; anything else, including null, is
                // returned as the same reference.
                actualData = new byte[data.Length - 7];
                Array.Copy(data, 7, actualData, 0, data.Length - 7);
            }
            else
            {
                actualData = data;
            }
            return actualData;
        }

        /// <summary>
        /// Update the protocol receive sequence number.
        /// </summary>
        /// <param name="context">protocol context.</param>
        /// <param name="remoteSequenceNumber">receive sequence number to set.</param>
        /// <returns></returns>
        public static object ParseProtocolLayerContext(ref object context, uint remoteSequenceNumber)
        {
            // Returns null when the object is not an Itv2ProtocolLayerContext; the ref argument
            // itself is never reassigned.
            var protocolcontext = context as Itv2ProtocolLayerContext;
            if (protocolcontext != null)
            {
                //update the received sequence number only if the value is 
                //greater that what is already there in the context.
                if (remoteSequenceNumber > protocolcontext.RemoteSequenceNumber)
                {
                    protocolcontext.RemoteSequenceNumber = remoteSequenceNumber;
                }

                // Handles the counter wrapping: once it reaches 0xFF, an incoming 1 is not
                // greater, so this second check is what lets it restart; any other lower value is
                // ignored.
                if (remoteSequenceNumber == 0x01 && protocolcontext.RemoteSequenceNumber == 0xff)
                {
                    protocolcontext.RemoteSequenceNumber = remoteSequenceNumber;
                }
            }
            // The first check runs before the wrap check, so when the stored value is 0xFF an
            // incoming 1 is set only by the second one.
            return protocolcontext;
        }

        /// <summary>
        /// Update the protocol app sequence number.
        /// </summary>
        /// <param name="context">protocol context.</param>
        /// <param name="appSequenceNumber">receive application number to set.</param>
        /// <returns></returns>
        public static object UpdateAppSequence(ref object context, uint appSequenceNumber)
        {
            // Same rule as ParseProtocolLayerContext, applied to the application sequence number
            // instead of the remote sequence number.
            var protocolcontext = context as Itv2ProtocolLayerContext;
            if (protocolcontext != null)
            {
                //update the received app sequence number only if the value is 
                //greater that what is already there in the context.
                if (appSequenceNumber > protocolcontext.AppSequenceNumber)
                {
                    protocolcontext.AppSequenceNumber = appSequenceNumber;
                }

                // From 0xFF only an incoming 1 lowers the value; for example a stored 0xFF with an
                // incoming 5 keeps 0xFF.
                if (appSequenceNumber == 0x01 && protocolcontext.AppSequenceNumber == 0xff)
                {
                    protocolcontext.AppSequenceNumber = appSequenceNumber;
                }
            }
            return protocolcontext;
        }

        /// <summary>
        /// Convert the byte code to its equal BCD in text.
        /// </summary>
        /// <param name="input">byte that needs to be converted to BCD in text.</param>
        /// <returns>String representing BCDvalue</returns>
        public static string ConvertToBCDinText(byte input)
        {
            // Prints the two hex digits, so a BCD byte 0x42 reads as "42"; a byte with a nibble
            // above 9, such as 0x0A, gives "0A" rather than a decimal.
            return input.ToString("X2");
        }

        /// <summary>
        /// Converts Hex byte array to Date Time object
        /// </summary>
        /// <param name="datetime">Date time in byte array format</param>
        /// <returns>Date Time</returns>
        /// @fn			DateTime ByteArrayToDateTime(byte[] datetime)
        /// @brief 		This Method Converts byte Array to Date Time Object 
        /// @param 	datetime : This gives data in a byte array
        /// @return		datetime : Hex to byte Value to Date Time object
        ///

        public static DateTime ByteArrayToDateTime(byte[] datetime)
        {
            byte[] actualArray;
            // Four bytes are always read, so the input must have at least four elements; an
            // all-zero value is rejected before any decoding.
            if ((datetime[0] == 0) && (datetime[1] == 0) && (datetime[2] == 0) && (datetime[3] == 0))
            {
                throw new InvalidProtocolDataException("Invalid DateTime parameter !");
            }
            Itv2ProtocolDateTimeType dateType;
            // A zero first byte selects the two-byte date layout taken from bytes 2 and 3; a
            // nonzero first byte with a zero fourth byte selects a time.
            if (datetime[0] == 0)
            {
                dateType = Itv2ProtocolDateTimeType.Date;
                actualArray = new byte[2] { datetime[2], datetime[3] };
            }
            else if (datetime[3] == 0)
            {
                // aux is a byte, so the shift left by 3 drops the top three bits; after the shift
                // right by 2 it holds the low five bits of byte 1 moved up by one.
                var aux = datetime[1];
                aux <<= 3;
                aux >>= 2;
                // time1 joins those five bits with the top bit of byte 2, which is exactly the
                // six-bit seconds field of the three-byte time layout.
                var time1 = (byte)((datetime[2] >> 7) | aux);
                // If the last 6 bits of the third byte and the 2 bits of second byte is zero,
                // then it corresponds to the following minute. Becasue we omit the seconds.
                if (0 == time1)
                {
                    dateType = Itv2ProtocolDateTimeType.Time;
                    // With zero seconds the two-byte time layout applies; hour and minute sit at
                    // the same bit positions in both layouts, so dropping byte 2 loses nothing.
                    actualArray = new[] { datetime[0], datetime[1] };
                }
                else
                {
                    dateType = Itv2ProtocolDateTimeType.Time;
                    actualArray = new byte[3];
                    actualArray[0] = datetime[0];
                    actualArray[1] = datetime[1];
                    actualArray[2] = datetime[2];
                }
            }
            else
            {
                // Any other nonzero pattern is decoded as the full four-byte date and time.
                dateType = Itv2ProtocolDateTimeType.DateAndTime;
                actualArray = new byte[4] { datetime[0], datetime[1], datetime[2], datetime[3] };
            }
            return HexByteArrayToDateTime(actualArray, dateType);
        }

        /// <summary>
        /// Packs a DateTime into the bit layout that HexByteArrayToDateTime reads back; an
        /// unrecognised type value returns null.
        /// </summary>
        public static byte[] DateTimeToHexByteArray(DateTime datetime, Itv2ProtocolDateTimeType type = Itv2ProtocolDateTimeType.DateAndTime)
        {
            uint hexresult;
            byte[] hexarray = null;
            var yy = (uint)(datetime.Year);
            var mm = (uint)(datetime.Month);
            var dd = (uint)(datetime.Day);
            var hr = (uint)(datetime.Hour);
            var mn = (uint)(datetime.Minute);
            var ss = (uint)(datetime.Second);

            // Years past 2063 are rejected because the year is stored as a six-bit offset from
            // 2000, at most 63.
            if ((type == Itv2ProtocolDateTimeType.DateAndTime)
                 && ((hr > 23) || (mn > 59) || (ss > 59) || (yy > 2063) || (mm > 12) || (dd > 31)))
            {
                throw new ArgumentException("Invalid DateTime parameter !");
            }

            if ((type == Itv2ProtocolDateTimeType.Date)
                 && ((yy > 2063) || (mm > 12) || (dd > 31)))
            {
                throw new ArgumentException("Invalid DateTime parameter !"); ;
            }

            if ((type == Itv2ProtocolDateTimeType.Time)
                 && ((hr > 23) || (mn > 59) || (ss > 59)))
            {
                throw new ArgumentException("Invalid DateTime parameter !"); ;
            }

            if (type == Itv2ProtocolDateTimeType.DateAndTime)
            {
                // Bit layout, most significant first: hour 5 bits (31-27), minute 6 (26-21),
                // second 6 (20-15), year offset 6 (14-9), month 4 (8-5), day 5 (4-0).
                var timestring = ((((hr << 6) + mn) << 6) + ss) << 6;
                yy -= 2000;
                // The shift-and-add chain places each field under the previous one; at 10:30:45
                // the top three bytes are 0x53, 0xD6 and 0x80 plus the top year bit, which is why
                // the three-byte time form shares the same positions.
                var result = ((((timestring + yy) << 4) + mm) << 5) + dd;
                hexarray = new byte[4];

                // Each shift pair isolates one byte: shifting left discards the higher bytes and
                // shifting right by 24 drops the lower ones, so the array comes out big-endian.
                hexresult = (result << 24);
                hexresult >>= 24;
                hexarray[3] = (byte)(hexresult);

                hexresult = (result << 16);
                hexresult >>= 24;
                hexarray[2] = (byte)(hexresult);

                hexresult = (result << 8);
                hexresult >>= 24;
                hexarray[1] = (byte)(hexresult);

                hexresult = (result);
                hexresult >>= 24;
                hexarray[0] = (byte)(hexresult);
            }

            if (type == Itv2ProtocolDateTimeType.Date)
            {
                yy -= 2000;
                // The date form is year offset in bits 15-9, month in 8-5 and day in 4-0, the same
                // low 16 bits as the date-and-time form.
                var result = ((((yy) << 4) + mm) << 5) + dd;
                hexarray = new byte[2];

                hexresult = (result << 24);
                hexresult >>= 24;
                hexarray[1] = (byte)(hexresult);

                hexresult = (result << 16);
                hexresult >>= 24;
                hexarray[0] = (byte)(hexresult);
            }

            if (type == Itv2ProtocolDateTimeType.Time)
            {
                if (0 != ss)
                {
                    // Shifting by 15 then back by 8 puts the time fields in bits 23-7 of a
                    // three-byte value; 10:30:45 encodes as {0x53, 0xD6, 0x80}.
                    var result = ((((hr << 6) + mn) << 6) + ss) << 15;
                    result >>= 8;
                    hexarray = new byte[3];

                    hexresult = (result << 24);
                    hexresult >>= 24;
                    hexarray[2] = (byte)(hexresult);

                    hexresult = (result << 16);
                    hexresult >>= 24;
                    hexarray[1] = (byte)(hexresult);

                    hexresult = (result << 8);
                    hexresult >>= 24;
                    hexarray[0] = (byte)(hexresult);
                }
                else
                {
                    // With zero seconds only hour and minute are packed, into bits 15-5 of two
                    // bytes; 10:30 gives ((10 << 6) + 30) << 5 = 0x53C0, so {0x53, 0xC0}, and
                    // ByteArrayToDateTime picks this shorter form back out by the zero seconds.
                    var result = ((hr << 6) + mn) << 21;
                    result >>= 16;
                    hexarray = new byte[2];

                    hexresult = (result << 24);
                    hexresult >>= 24;
                    hexarray[1] = (byte)(hexresult);

                    hexresult = (result << 16);
                    hexresult >>= 24;
                    hexarray[0] = (byte)(hexresult);
                }
            }
            // Stays null when type matches none of the three branches.
            return hexarray;
        }

        /// <summary>
        /// Method to return the position of the bit that is set
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int OnBitPosition(byte data)
        {
            // @function : OnbitPosn
            // @remarks	  : To return the bit position for the DateTime validation
            for (var i = 0; i < 8; i++)
            {
                // Shifting right until exactly 1 remains finds the highest set bit, not the
                // lowest: 0x05 gives 2, 0x80 gives 7, and 0 gives -1.
                if ((byte)(data >> i) == 0x01)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Method to convert byte array of size 4 containing Hex byte data of date and time
        /// to a date and time object.
        /// Ref: ITv2 Protocol document section "Date and Time" for int details
        /// </summary>
        /// <param name="directBytes">array of size 4 containing data of date and time in Hex byte format</param>
        /// <returns>DateTime Object</returns>
        /// @fn			 DateTime HexByteArrayToDateTime(byte[] directBytes)
        /// @brief 		 This method converts the Hex byte array of size 4 to a DateTime Object
        /// @param directBytes	array of size 4 containing data of date and time in Hex byte format
        /// @return     DateTime object 

        public static DateTime HexByteArrayToDateTime(byte[] datetime, Itv2ProtocolDateTimeType type = Itv2ProtocolDateTimeType.DateAndTime)
        {
            uint year;
            uint month;
            uint day;
            uint hour;
            uint minute;
            uint second;
            uint concatenatedByte = 0;
            if (type == Itv2ProtocolDateTimeType.DateAndTime)
            {
                if (datetime.Length < 4)
                {
                    throw new InvalidProtocolDataException("Date and time parameter is not proper");
                }
                // Bytes are joined big-endian into one 32-bit value before the fields are cut out.
                concatenatedByte = datetime[0];
                concatenatedByte <<= 8;
                concatenatedByte += datetime[1];
                concatenatedByte <<= 8;
                concatenatedByte += datetime[2];
                concatenatedByte <<= 8;
                concatenatedByte += datetime[3];
                // Each left shift removes the bits above a field and the right shift removes those
                // below, matching the layout DateTimeToHexByteArray writes; out-of-range fields
                // such as month 0 make the DateTime constructor throw.
                hour = concatenatedByte >> 27;
                minute = (concatenatedByte << 5) >> 26;
                second = (concatenatedByte << 11) >> 26;
                year = (concatenatedByte << 17) >> 26;
                year = 2000 + year;
                month = (concatenatedByte << 23) >> 28;
                day = (concatenatedByte << 27) >> 27;

                var dateVal = new DateTime((int)year, (int)month, (int)day, (int)hour, (int)minute, (int)second);
                return dateVal;
            }
            else if (type == Itv2ProtocolDateTimeType.Date)
            {
                if (datetime.Length < 2)
                {
                    throw new InvalidProtocolDataException("Date and time parameter is not proper");
                }
                concatenatedByte = datetime[0];
                concatenatedByte <<= 8;
                concatenatedByte += datetime[1];
                // The date form reads the year offset from bits 15-9 and adds it to 2000.
                year = (concatenatedByte) >> 9;
                year = 2000 + year;
                month = (concatenatedByte << 23) >> 28;
                day = (concatenatedByte << 27) >> 27;

                var dateVal = new DateTime((int)year, (int)month, (int)day);
                return dateVal;
            }
            else if (type == Itv2ProtocolDateTimeType.Time)
            {
                if (datetime.Length < 2)
                {
                    throw new InvalidProtocolDataException("Date and time parameter is not proper");
                }
                // Exactly three bytes selects the layout with seconds; any other length of two or
                // more, including four, is read as two-byte hour and minute.
                if (datetime.Length == 3) // hh, mm, ss
                {
                    concatenatedByte += datetime[0];
                    concatenatedByte <<= 8;
                    concatenatedByte += datetime[1];
                    concatenatedByte <<= 8;
                    concatenatedByte += datetime[2];

                    // Hour is in bits 23-19, minute in 18-13 and seconds in 12-7 of the 24-bit
                    // value, so {0x53, 0xD6, 0x80} decodes to 10:30:45.
                    hour = concatenatedByte >> 19;
                    minute = (concatenatedByte << 13) >> 26;
                    second = (concatenatedByte << 19) >> 26;

                    var dateVal = new DateTime(1900, 1, 1, (int)hour, (int)minute, (int)second);
                    return dateVal;
                }
                else // hh, mm
                {
                    concatenatedByte += datetime[0];
                    concatenatedByte <<= 8;
                    concatenatedByte += datetime[1];
                    // Hour in bits 15-11 and minute in 10-5: 0x53C0 gives hour 10 and minute 30,
                    // with seconds set to zero.
                    hour = (concatenatedByte) >> 11;
                    minute = (concatenatedByte << 21) >> 26;

                    var dateVal = new DateTime(1900, 1, 1, (int)hour, (int)minute, 0);
                    return dateVal;
                }
            }
            // Reached only for a type value matching no branch.
            return DateTime.MinValue;
        }

        /// <summary>
        /// Discard the inital 0 valued byte added by the protocol.
        /// </summary>
        /// <param name="sourceBytes">Encoded data received from the panel</param>
        /// <returns></returns>
        public static byte[] DiscardBytesInArray(byte[] sourceBytes)
        {
            if (sourceBytes == null)
            {
                throw new ArgumentNullException("sourceBytes");
            }

            // Escape pairs only shrink the data, so length + 2 always fits; the result is trimmed
            // to j bytes at the end.
            var arrayDecoded = new byte[sourceBytes.Length + 2];

            // 0x7D is to replace existing byte value 0x7E (Frame start) 0x7F (Frame End)
            bool oneByteReplace = false;

            arrayDecoded[0] = 0x7E;

            int j = 1; // as we assign first byte above

            // Like DecodeBytes this writes its own markers and ignores the input's first and last
            // bytes, but it does not check that they are 0x7E and 0x7F; an input of two bytes or
            // fewer yields {0x7E, 0x7F}.
            for (var i = 1; i < sourceBytes.Length - 1; i++)
            {
                if (sourceBytes[i] == 0x7D)
                {
                    oneByteReplace = true;
                }

                // The non-short-circuit & still evaluates sourceBytes[i + 1]; this stays in range
                // because the loop stops before the last byte.
                if ((sourceBytes[i + 1] == 0x00) & oneByteReplace)
                {
                    arrayDecoded[j] = 0x7D;
                    j++;
                }
                else if ((sourceBytes[i + 1] == 0x01) & oneByteReplace)
                {
                    arrayDecoded[j] = 0x7E;
                    j++;
                }
                else if ((sourceBytes[i + 1] == 0x02) & oneByteReplace)
                {
                    arrayDecoded[j] = 0x7F;
                    j++;
                }
                else
                {
                    arrayDecoded[j] = sourceBytes[i];
                    j++;
                }

                // After a 0x7D the following byte is always skipped, so {7E, 05, 7D, 01, 7F} gives
                // {7E, 05, 7E, 7F}.
                if (oneByteReplace)
                {
                    i = i + 1;
                    oneByteReplace = false;
                }
            }

            //EndFrame

            arrayDecoded[j] = 0x7F;
            // j now counts every byte written, including both frame markers.
            j++;
            var arrayOut = new byte[j];
            Buffer.BlockCopy(arrayDecoded, 0, arrayOut, 0, j);

            return arrayOut;
        }

        /// <summary>
        /// Coverts byte to an array of bool according to 
        /// Itv2Protocol Bitmask standards.
        /// </summary>
        /// <param name="data">byte value.</param>
        /// <returns>array of bool values</returns>
        public static bool[] ConvertByteToItv2Bool(byte data)
        {
            var result = new bool[8];

            for (int i = 0; i < 8; i++)
            {
                // Element i is bit i, least significant first, so 0x05 gives true, false, true and
                // then five false values.
                result[i] = Convert.ToBoolean(data & (1 << i));
            }
            return result;
        }

        /// <summary>
        /// Converts byte to an array of bool representing bit mask.
        /// </summary>
        /// <param name="data">byte value</param>
        /// <returns>array of bool value.</returns>
        public static bool[] ConvertByteToBitMask(byte data)
        {
            var result = new bool[8];

            for (int i = 0; i < 8; i++)
            {
                // Same bit order as ConvertByteToItv2Bool; a byte argument binds to this overload
                // rather than the int one.
                result[i] = Convert.ToBoolean(data & (1 << i));
            }
            return result;
        }

        /// <summary>
        /// convert a byte(0-7) to bool array(8 elements)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        /// 
        public static bool[] ConvertByteToBitMask(int data)
        {
            var result = new bool[8];
            // Marks a single position, so data must be 0 to 7 or the array index throws.
            result[data] = true;
            return result;
        }

        /// <summary>
        /// Converts a number to a byte array, where each nimble
        /// value of a byte holds one digit
        /// </summary>
        /// <param name="numericValue"></param>
        /// <returns></returns>
        /// 
        public static byte[] BcdVariableBytesFromNumericAccessCode(int numericValue, bool includeLength = true)
        {
            List<byte> resultBytes = new List<byte>();
            byte tempByte = 0x00;
            int index = 0;

            // Digits come off least significant first; zero or a negative number skips the loop,
            // giving just the length byte 0x00, or an empty array without it.
            while (numericValue > 0)
            {
                byte remainder = (byte)(numericValue % 10);
                index = index + 1;

                // The first digit of each pair goes in the low nibble and the second in the high
                // nibble; for 1234 the digits 4, 3 form 0x34, then 2, 1 form 0x12.
                if (index == 2)
                {
                    tempByte = (byte)((remainder << 4) | tempByte);
                    index = 0;
                    resultBytes.Add(tempByte);
                    tempByte = 0x00;
                }
                else
                {
                    tempByte = remainder;
                }
                numericValue = numericValue / 10;
            }
            if (index == 1)
            {
                resultBytes.Add(tempByte);
            }
            // The count is added last so that after the reversal it leads: 1234 becomes {0x02,
            // 0x12, 0x34}, and 123 becomes {0x02, 0x01, 0x23} because a leftover odd digit fills a
            // byte on its own.
            if (includeLength)
            {
                resultBytes.Add((byte)resultBytes.Count);
            }
            // Reversal puts the most significant digit pair first.
            resultBytes.Reverse();

            return resultBytes.ToArray();
        }

        /// <summary>
        /// Converts a number to a byte array, where each nimble
        /// value of a byte holds one digit
        /// </summary>
        /// <param name="numericValue"></param>
        /// <returns></returns>
        public static IEnumerable<byte> GetBcdBytes(int numericValue)
        {
            byte currentByte = 0;
            bool isOddDigits = true;

            // Yields lazily, least significant byte first and without a length byte: 1234 gives
            // 0x34 then 0x12; zero or a negative value yields nothing.
            while (numericValue > 0)
            {
                if (isOddDigits)
                {
                    currentByte = 0;
                }

                int remainder = numericValue % 10;
                numericValue = (numericValue - remainder) / 10; //show as int

                // On the first digit of a pair the byte was reset, so the low nibble is set; on
                // the second digit it is ORed into the high nibble and the byte is yielded.
                currentByte |= isOddDigits ? (byte)remainder : (byte)((byte)remainder << 4);

                if (!isOddDigits)
                {
                    yield return currentByte;
                }

                isOddDigits = !isOddDigits;
            }

            // A trailing odd digit is yielded alone, so 123 gives 0x23 then 0x01.
            if (!isOddDigits)
            {
                yield return currentByte;
            }
        }

        /// <summary>
        /// This method completes the following sequential operation
        /// (1) Stripping the simple ack byte array from the itv2 packet,
        /// (2) Extracts the transport data
        /// (3) Parses the protocol context
        /// (4) Updates the App sequence
        /// (5) Parses the message data
        /// 
        /// </summary>
        /// <param name="data">ITV2 data</param>
        /// <param name="protocolLayerContext">protocol context parameter</param>
        /// <param name="hasAppSeq">application sequence indicator</param>
        /// <returns>parsed message data</returns>
        public static byte[] ExtractMessageData(byte[] data, ref object protocolLayerContext, bool hasAppSeq = true)
        {
            if (data != null)
            {
                // The copy isolates the caller's buffer; StripSimpleAckFromMessage can return the
                // same reference it is given.
                var dataCopy = new byte[data.Length];
                Buffer.BlockCopy(data, 0, dataCopy, 0, data.Length);
                //Strip the simple ack thats accompany in the data.
                var strippedData = MessageHelper.StripSimpleAckFromMessage(dataCopy);

                //Strip the frame and return just the transport data.
                var transportData = MessageHelper.ExtractTransportData(strippedData);

                // At least seven bytes are needed because strippedData[6] is read below, and two
                // transport bytes because both sequence bytes are inspected.
                if (strippedData == null || strippedData.Length <= 6 || transportData == null || transportData.Length < 2)
                {
                    return null;
                }

                //Update the protocol layer context if protocol context is not null.
                protocolLayerContext = ContextHelper.ParseProtocolLayerContext(protocolLayerContext, transportData[0]);

                //Update the app sequence
                UpdateAppSequence(ref protocolLayerContext, strippedData[6]);
                // The application sequence comes from strippedData[6], which is transport byte 4
                // only with a one-byte length header.
                var context = protocolLayerContext as Itv2ProtocolLayerContext;
                // The flag is set only when both incoming sequence bytes are zero.
                if ((transportData[0] == 0) && (transportData[1] == 0))
                    context.IsReceivedSeqNumberZero = true;
                else
                    context.IsReceivedSeqNumberZero = false;

                // Passing index 2 skips the two sequence bytes; ParseMessageData then also writes
                // the application sequence unconditionally and returns only the bytes after it.
                if (transportData.Length > 2)
                {
                    //Parse the message under the ITV2 message
                    return ParseMessageData(transportData, 2, ref protocolLayerContext, hasAppSeq);
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// generates byte array with bitmask values from list of integers
        /// </summary>
        /// <param name="values"></param>
        /// <returns></returns>
        /// @fn			 byte[] BitMaskArrayFromIntegerArray(int[] values)
        /// @brief 		 This method converts the List<int> to byte array
        /// @param values	Input List<Int>
        /// @return     BitMask array 

        public static byte[] BitMaskArrayFromIntegerArray(int[] values)
        {
            // Null or empty input gives a single zero byte, not an empty array.
            if (values == null || values.Count() <= 0)
            {
                return new byte[] { 0x00 };
            }
            // The caller's array is sorted in place and its values are rewritten in the loop
            // below.
            Array.Sort(values);
            int index = 0;
            int maxInt = values[values.Length - 1];
            int arrayLength = maxInt / 8;

            if (arrayLength < 0)
            {
                return null;
            }

            // Values are 1-based bit positions and the byte count is the largest value divided by
            // 8, rounded up; for {1, 3, 10} the maximum 10 needs two bytes.
            var actionBitMaskByteArray = maxInt % 8 == 0 ? new byte[arrayLength] : new byte[arrayLength + 1];
            for (int j = 0; j < actionBitMaskByteArray.Length; j++)
            {
                for (; index < values.Count(); index++)
                {
                    // Sorted input lets the inner loop stop at the first value beyond this byte,
                    // and index carries over so the next byte resumes there.
                    if (values[index] > (j + 1) * 8)
                    {
                        break;
                    }
                    // Converts the value to a 1-based position within byte j; for {1, 3, 10} byte
                    // 0 gets bits 0 and 2 (0x05) and 10 becomes 2, setting bit 1 of byte 1 (0x02).
                    values[index] = values[index] - (8 * j);
                    byte tempByte = 0x01;
                    tempByte <<= values[index] - 1;
                    actionBitMaskByteArray[j] = (byte)(actionBitMaskByteArray[j] | tempByte);
                }
            }
            return actionBitMaskByteArray;
        }

        /// <summary>
        /// Reverses BitMaskArrayFromIntegerArray, turning set bits into 1-based positions across
        /// all bytes, so {0x05, 0x02} gives {1, 3, 10}.
        /// </summary>
        public static byte[] BytesArrayFromBitMaskArray(byte[] bitMaskArray)
        {
            var parsedValues = new List<byte>();

            byte value = 0x01;
            foreach (var val in bitMaskArray)
            {
                // Bits are read least significant first, matching the order
                // BitMaskArrayFromIntegerArray sets them.
                foreach (var bValue in ConvertByteToBitMask(val))
                {
                    if (bValue)
                    {
                        parsedValues.Add(value);
                    }
                    // The counter is a byte, so positions past 255 wrap around to 0.
                    value++;
                }
            }
            return parsedValues.ToArray();
        }

        /// <summary>
        /// generates enum array from bitmask items
        /// </summary>
        /// <param name="bt"></param>
        /// <returns></returns>
        /// @fn			 T[] EnumArrayFromBitMask<T>(byte bt)
        /// @brief 		 This method converts the bitmask byte to enum array
        /// @param bt	Input bitmask byte

        public static T[] EnumArrayFromBitMask<T>(byte bt)
        {
            // Slots whose bit is clear, or whose enum member is named "Unknown", keep default(T).
            var enumAction = new T[8];

            var bitMasks = new[] { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80 };

            var i = 0;
            // Members are taken in Enum.GetValues order, sorted by value; the type must have at
            // most eight, or bitMasks[i] goes out of range.
            foreach (T enumValue in Enum.GetValues(typeof(T)))
            {
                if (enumValue.ToString() != "Unknown")
                {
                    if (((byte)bitMasks[i] & bt) != 0)
                    {
                        enumAction[i] = enumValue;
                    }
                }
                // i advances for "Unknown" as well, so that member still occupies a bit; for an
                // enum A, B, C and bt 0x05 the result holds A, default, C and then defaults.
                i++;
            }

            return enumAction;
        }

        /// <summary>
        /// The result is the BCD digits of input, padded on the left with zero bytes to length and
        /// optionally prefixed by the length: length 2 with 56 gives {0x00, 0x56}, or {0x02, 0x00,
        /// 0x56} with the prefix.
        /// </summary>
        public static byte[] GetAccessCodeBytes(int length, int input, bool includeLength)
        {
            var inputBytes = BcdVariableBytesFromNumericAccessCode(input, false);
            var outputBytes = includeLength ? new byte[length + 1] : new byte[length];
            int index = 0;

            if (includeLength)
                outputBytes[index++] = (byte)length;

            // Padding precedes the digits so that leading zeros lost when the code was parsed as
            // an int are restored.
            if (inputBytes.Length < length)
            {
                var zeroCount = length - inputBytes.Length;
                for (int i = 0; i < zeroCount; i++)
                {
                    outputBytes[index++] = 0x00;
                }
            }

            // The digits need at most length bytes; more would run past the end of outputBytes.
            foreach (var val in inputBytes)
            {
                outputBytes[index++] = val;
            }

            return outputBytes;
        }

        /// <summary>
        /// The byte count is half the string length, rounded down, and the string is parsed as a
        /// decimal int, so "0012" gives length 2, value 12 and {0x02, 0x00, 0x12}.
        /// </summary>
        public static byte[] GetAccessCodeBytes(string input, bool includeLength = true)
        {
            return GetAccessCodeBytes(input.Length / 2, Convert.ToInt32(input), includeLength);
        }
    }
}
