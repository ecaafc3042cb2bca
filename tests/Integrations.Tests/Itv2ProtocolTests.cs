/*
 * Round-trips frames through the protocol library: each test builds a Command Response with
 * BuildCommandResponse, whose context object numbers the frames it makes, then takes the bytes
 * apart with MessageHelper, CrcHelper and EncryptionUtil or hands them to a protocol layer to
 * parse or health-check. The receiving layer keeps what it learns from a panel, such as the last
 * remote sequence number, in its own context passed by ref, so every test makes fresh contexts.
 * The byte layout asserted: 0x7e starts and 0x7f ends a frame, 0x7d escapes, and inside come a
 * length, two sequence bytes, the command word, the data and a two-byte CRC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ITV2ProtocolLibrary;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 143 ITV2ProtocolLibrary: frames built by the library's messages, encrypted, framed with
    /// their CRC, checked and parsed back by the protocol layer.
    /// </summary>
    public class Itv2ProtocolTests
    {
        /// <summary>
        /// Sixteen key bytes used on both sides of the encryption test: sender and receiver each
        /// turn them into a key through EncryptionUtil.GetRijndaelKey, so decrypting with the same
        /// bytes undoes what the sending context encrypted.
        /// </summary>
        private static readonly byte[] PanelKey =
            { 0x10, 0x21, 0x32, 0x43, 0x54, 0x65, 0x76, 0x87, 0x98, 0xA9, 0xBA, 0xCB, 0xDC, 0xED, 0xFE, 0x0F };

        /// <summary>A Command Response (0x0502) built through the command factory, as 144 sends it.</summary>
        private static byte[] BuildCommandResponse(ref object context, byte responseCode)
        {
            // A new layer on each call; whatever carries over between calls lives in context, so
            // repeated calls on one context give frames with rising sequence numbers, 1, 2 and 3
            // in the health-check tests.
            IProtocolLayer layer = new Itv2ProtocolLayer(Itv2ProtocolVersion.ITv2VersionOne);
            IProtocolCommand command = layer.GetCommandFactory().GetCommand("COMMANDRESPONSE");
            // Only the first message of the command's sequence is prepared.
            IProtocolMessage message = command.GetMessageSequence()[0];
            // ResponseCode is the one value the message is given; tests choose it to put bytes
            // such as 0x7e or 0x7f inside the data.
            message.Parameter = new Dictionary<string, object> { { "ResponseCode", responseCode } };
            // PrepareData returns the framed, stuffed wire bytes and may update context, which is
            // why context is passed by ref and handed back to the caller.
            return message.PrepareData(ref context);
        }

        /// <summary>
        /// Drops the first and last byte, the frame delimiters: a 10-byte frame gives its 8 inner
        /// bytes. The input needs at least two bytes, or the array size is negative and the
        /// allocation throws.
        /// </summary>
        private static byte[] WithoutFrame(byte[] frame)
        {
            var inner = new byte[frame.Length - 2];
            Array.Copy(frame, 1, inner, 0, inner.Length);
            return inner;
        }

        [Fact]
        public void EncryptedFrame_IsDecryptedCrcCheckedAndParsedBack()
        {
            // The sender context is set up as after access was requested with encryption on, so
            // the prepared packet is encrypted with the key made from PanelKey.
            object sender = new Itv2ProtocolLayerContext
            {
                IsEncryptionEnabled = true,
                IsRequestAccessSent = true,
                RemoteInitEncryptionKey = EncryptionUtil.GetRijndaelKey(PanelKey)
            };

            // Response code 0x04 is checked at the end against its description text, so the whole
            // round trip is tested against a known value.
            byte[] sent = BuildCommandResponse(ref sender, 0x04);

            Assert.NotNull(sent);
            // Only the delimiters stay in clear around the encrypted block.
            Assert.Equal(0x7e, sent[0]);
            Assert.Equal(0x7f, sent[sent.Length - 1]);

            // What the panel does: unstuff, decrypt the block between the frame bytes with its key,
            // and frame the packet again (length byte + bytes it counts).
            byte[] cipher = WithoutFrame(MessageHelper.DecodeBytes(sent));
            // A length that is a multiple of 16 shows the packet was padded to whole 16-byte
            // blocks before encryption.
            Assert.Equal(0, cipher.Length % 16);
            // Index 3 is where plain text puts the high byte 0x05 of command word 0x0502, after
            // the length byte and the two sequence bytes.
            Assert.NotEqual(0x05, cipher[3]); // the command word is not sent in clear

            // plain starts with the length byte; bytes after the ones it counts are padding and
            // are left out of the rebuilt frame.
            byte[] plain = EncryptionUtil.Decrypt(cipher, EncryptionUtil.GetRijndaelKey(PanelKey));
            // Start byte, length byte, the plain[0] bytes it counts, end byte: with plain[0] = 8
            // the frame is 11 bytes, and 9 bytes (length plus 8) are copied to index 1.
            var frame = new byte[plain[0] + 3];
            frame[0] = 0x7e;
            Array.Copy(plain, 0, frame, 1, plain[0] + 1);
            frame[frame.Length - 1] = 0x7f;

            // The CRC is checked without delimiters; the transport check and the command-word
            // parse then run on the framed form, as the layer receives it.
            Assert.True(CrcHelper.IsValidCrc1(WithoutFrame(frame)));
            Assert.True(MessageHelper.ValidateTransportData(frame));
            Assert.Equal((int)Itv2ProtocolCommonDefinition.CommandResponseCommand,
                MessageHelper.ParseCommandIdentifier(MessageHelper.ExtractTransportData(frame), 0));

            // A fresh context, as the server creates per panel: its version is not known yet.
            object receiver = new Itv2ProtocolLayerContext();
            // Same protocol version as the sender, but the receiving context below carries no
            // version or keys of its own.
            var layer = new Itv2ProtocolLayer(Itv2ProtocolVersion.ITv2VersionOne);
            // ParseData classifies the frame and returns the messages it matched; the last out
            // value is not needed here.
            ProtocolMessageType type = layer.ParseData(frame, ref receiver, out IList<IProtocolMessage> messages, out _);

            Assert.Equal(ProtocolMessageType.Response, type);
            Assert.Single(messages);
            // The matched message decodes the frame into named values; the description value is
            // derived from the code, so 0x04 must give that text.
            Dictionary<string, object> values = messages[0].ParseData(frame, ref receiver);
            Assert.Equal(0x04, values["ResponseCode"]);
            Assert.Equal("Invalid Access Code", values["ResponseDescription"]);
        }

        [Fact]
        public void Crc_RefusesAChangedByte_AndChecksAStuffedFrameAfterUnstuffing()
        {
            // A fresh context, since only the bytes of this frame are checked, not its sequence.
            object context = new Itv2ProtocolLayerContext();
            // Response code 0x7e is the frame-start byte, so it travels stuffed as 0x7d 0x01.
            byte[] wire = BuildCommandResponse(ref context, 0x7e);
            // The escape byte in the output shows the 0x7e in the data was stuffed.
            Assert.Contains((byte)0x7d, wire);

            // The check passes on the still-stuffed inner bytes, so it undoes the escape itself
            // before computing the CRC.
            Assert.True(CrcHelper.IsValidCrc1(WithoutFrame(wire)));

            // Unstuffed and stripped, the last two bytes are the CRC and the byte before them is
            // the response code 0x7e; flipping its low bit makes it 0x7f while the CRC still
            // covers 0x7e.
            byte[] bad = WithoutFrame(MessageHelper.DecodeBytes(wire));
            bad[bad.Length - 3] ^= 0x01; // last data byte, CRC left as sent
            // One changed data byte must make the stored CRC disagree.
            Assert.False(CrcHelper.IsValidCrc1(bad));

            // Transport data from the unstuffed frame stops before the CRC, so its last byte is
            // the response code, back as a single 0x7e.
            byte[] transport = MessageHelper.ExtractTransportData(MessageHelper.DecodeBytes(wire));
            Assert.Equal(0x7e, transport[transport.Length - 1]);
        }

        [Fact]
        public void HealthCheck_AcksTheNextSequence_AndRefusesASkippedOne()
        {
            // One panel context numbers all three frames; the middle one never reaches the host,
            // which models a lost frame.
            object panel = new Itv2ProtocolLayerContext();
            byte[] first = BuildCommandResponse(ref panel, 0x00);   // sequence 1
            BuildCommandResponse(ref panel, 0x00);                  // sequence 2, lost
            byte[] third = BuildCommandResponse(ref panel, 0x00);   // sequence 3

            // Layer and host context both use V129 here, unlike the parse tests, which leave the
            // receiver's version unset.
            var layer = new Itv2ProtocolLayer(Itv2ProtocolVersion.V129);
            object host = new Itv2ProtocolLayerContext { ProtocolVersion = Itv2ProtocolVersion.V129 };

            // The return value is how many buffer bytes one frame used; ack holds the reply to
            // send when ackNeeded is true.
            int used = layer.CheckHealthOfPacketAndSendAck(first, first.Length, out byte[] ack, out bool ackNeeded, ref host);
            Assert.Equal(first.Length, used);
            Assert.True(ackNeeded);
            // The ack is itself a stuffed frame, so it is unstuffed and stripped before its CRC is
            // checked.
            Assert.True(CrcHelper.IsValidCrc1(WithoutFrame(MessageHelper.DecodeBytes(ack))));
            // The host has accepted sequence 1, which leaves 2 as the only next number it takes.
            Assert.Equal(1u, ((Itv2ProtocolLayerContext)host).RemoteSequenceNumber);

            // Frame 3 right after frame 1 skips a number, so the check throws instead of acking
            // it.
            Assert.Throws<InvalidDataException>(() =>
                layer.CheckHealthOfPacketAndSendAck(third, third.Length, out ack, out ackNeeded, ref host));
            // After the refusal the recorded remote sequence is 0, not 1: the host context is
            // reset rather than kept at the last good frame.
            Assert.Equal(0u, ((Itv2ProtocolLayerContext)host).RemoteSequenceNumber);
        }

        [Fact]
        public void SimpleAck_IsParsedAsAResponse_CarryingTheAckMessage()
        {
            // A panel's simple ack after one frame of its own: the sequence numbers only, no command word.
            object panel = new Itv2ProtocolLayerContext();
            // The panel context first makes a frame of its own, so the ack it prepares next has
            // sequence numbers to report.
            BuildCommandResponse(ref panel, 0x00);
            // The V129 simple ack takes its sequence numbers from the same panel context.
            byte[] ack = Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.SimpleAckMessage, Itv2ProtocolVersion.V129).PrepareData(ref panel);

            // With no command word in the ack, parsing its transport data at offset 0 yields the
            // ACK value of the common definitions.
            Assert.Equal((int)Itv2ProtocolCommonDefinition.ACK, MessageHelper.ParseCommandIdentifier(MessageHelper.ExtractTransportData(ack), 0));
            object host = new Itv2ProtocolLayerContext();
            var layer = new Itv2ProtocolLayer(Itv2ProtocolVersion.ITv2VersionOne);
            // A version-one layer with an empty context still recognizes the V129 ack and reports
            // it as a Response.
            ProtocolMessageType type = layer.ParseData(ack, ref host, out IList<IProtocolMessage> messages, out _);

            Assert.Equal(ProtocolMessageType.Response, type);
            // Assert.Single checks there is exactly one message and returns it for the type check.
            Assert.IsType<ITV2ProtocolLibrary.Messages.V129.SimpleAckMessage>(Assert.Single(messages));
            Assert.NotNull(messages[0].ParseData(ack, ref host));
        }

        [Fact]
        public void PartitionZoneBypassStatusNotification_IsParsedAsTheBypassStatus()
        {
            // Partition 2 (a length byte and the number), then its status: zones are bypassed.
            byte[] frame = MessageHelper.CreateMessageData(new byte[] { 0x02, 0x5B }, new byte[] { 0x01, 0x02, 0x01 }, false, false, new Itv2ProtocolLayerContext());
            object host = new Itv2ProtocolLayerContext();
            // Parsed straight through the factory's message, not the layer, so no sequence or
            // version check takes part; status byte 0x01 maps to ZonesAreBypassed.
            Dictionary<string, object> values = Itv2ProtocolMessageFactory.GetMessage(Itv2ProtocolMessage.PartitionZoneBypassStatusNotification, Itv2ProtocolVersion.V129).ParseData(frame, ref host);

            Assert.Equal(2, values["Partition"]);
            Assert.Equal(PartitionZoneBypassStatusProtocolEnum.ZonesAreBypassed, values["Status"]);
        }

        [Fact]
        public void HealthCheck_ConsumesOneFrame_AndLeavesTheStartOfTheNextForLater()
        {
            object panel = new Itv2ProtocolLayerContext();
            // Same panel context, so the two frames are numbered 1 and 2.
            byte[] first = BuildCommandResponse(ref panel, 0x00);   // sequence 1
            byte[] second = BuildCommandResponse(ref panel, 0x00);  // sequence 2
            // One read: the first frame and the start of the second.
            var read = new byte[first.Length + 3];
            Array.Copy(first, read, first.Length);
            Array.Copy(second, 0, read, first.Length, 3);

            var layer = new Itv2ProtocolLayer(Itv2ProtocolVersion.V129);
            object host = new Itv2ProtocolLayerContext { ProtocolVersion = Itv2ProtocolVersion.V129 };
            // Only first.Length bytes are reported used: the partial second frame is left for the
            // caller to complete later and does not advance the sequence.
            Assert.Equal(first.Length, layer.CheckHealthOfPacketAndSendAck(read, read.Length, out _, out bool ackNeeded, ref host));
            Assert.True(ackNeeded);
            Assert.Equal(1u, ((Itv2ProtocolLayerContext)host).RemoteSequenceNumber);
            // Given in full later, the second frame is accepted as the next sequence.
            Assert.Equal(second.Length, layer.CheckHealthOfPacketAndSendAck(second, second.Length, out _, out ackNeeded, ref host));
            Assert.Equal(2u, ((Itv2ProtocolLayerContext)host).RemoteSequenceNumber);

            // A frame as 144 hands it over, its escapes undone: a 0x7f inside it is data, not its end.
            object other = new Itv2ProtocolLayerContext();
            // Response code 0x7f puts the end byte inside the data; DecodeBytes undoes its escape,
            // so a bare 0x7f sits before the real end.
            byte[] decoded = MessageHelper.DecodeBytes(BuildCommandResponse(ref other, 0x7f));
            Assert.Contains((byte)0x7f, WithoutFrame(decoded));
            // A new host context, because this frame starts again at sequence 1 and would not
            // follow the 2 that host holds.
            object otherHost = new Itv2ProtocolLayerContext { ProtocolVersion = Itv2ProtocolVersion.V129 };
            // Every decoded byte is used, so the check does not end the frame at the inner 0x7f.
            Assert.Equal(decoded.Length, layer.CheckHealthOfPacketAndSendAck(decoded, decoded.Length, out _, out _, ref otherHost));
        }

        [Fact]
        public void LongFrame_HeaderCountsItsBytes_AndItsTransportDataEndsBeforeTheCrc()
        {
            // 194 data bytes, the command word, two sequence bytes and the CRC: 200 (0xC8), told in two length bytes.
            var payload = new byte[194];
            // Values run from 1 to 0x70 and repeat, so none is 0x7d, 0x7e or 0x7f and no byte
            // needs an escape; the last, at i = 193, is 193 % 112 + 1 = 82 (0x52).
            for (int i = 0; i < payload.Length; i++)
                payload[i] = (byte)(i % 0x70 + 1);
            // Decoded, so the header bytes sit at fixed indexes 1 and 2.
            byte[] frame = MessageHelper.DecodeBytes(MessageHelper.CreateMessageData(new byte[] { 0x05, 0x02 }, payload, false, false, new Itv2ProtocolLayerContext()));
            // The count goes in two bytes with the high bit of the first set: 0x80 0xC8, where
            // clearing that bit leaves 0x00C8 = 200.
            Assert.Equal(new byte[] { 0x80, 0xC8 }, new[] { frame[1], frame[2] });
            Assert.True(CrcHelper.IsValidCrc1(WithoutFrame(frame)));

            byte[] transport = MessageHelper.ExtractTransportData(frame);
            // Command word (2), sequence bytes (2) and payload (194) make 198 bytes: the counted
            // 200 minus the two CRC bytes.
            Assert.Equal(2 + 2 + payload.Length, transport.Length);
            // The last transport byte is the payload's last, 0x52, so the CRC is not part of it.
            Assert.Equal(payload[payload.Length - 1], transport[transport.Length - 1]);

            // 250 data bytes make 256 (0x0100).
            frame = MessageHelper.DecodeBytes(MessageHelper.CreateMessageData(new byte[] { 0x05, 0x02 }, new byte[250], false, false, new Itv2ProtocolLayerContext()));
            // 256 = 0x0100: high byte 0x01 with the long-form bit set gives 0x81, then 0x00.
            Assert.Equal(new byte[] { 0x81, 0x00 }, new[] { frame[1], frame[2] });
        }
    }
}
