/*
 * Checks the byte layout of TK messages and that each one serializes and deserializes back to the
 * same values. Data frames put the packet id at bytes 0-3, the command at bytes 4-5 and the group
 * at byte 6. AckNak and HeartBeat have fixed short lengths, and the driver tells frame kinds apart
 * by those lengths. Each round trip reads into a fresh object, so every value checked after
 * DeSerialize must have come from the bytes.
 */
using System;
using System.Linq;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages.TKMessages;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// The BelreRen/TK ES message library (lib/BRAVEBEX.Elevator.BelreRen.ProtocolMessages) as ElleTia (064)
    /// reads its frames: packet id in bytes 0-3, command in 4-5, group in 6; acks are 7 bytes and
    /// heartbeats 3, which is how the driver tells them from data frames.
    /// </summary>
    public class BelreRenProtocolTests
    {
        [Fact]
        public void CardSwipeFrameCarriesItsHeaderWhereTheDriverReadsItAndRoundTrips()
        {
            // Landing matrix bytes run 0 to 31, all distinct, so a shifted, reordered or truncated
            // copy fails the matrix comparison after the round trip.
            var swipe = new CardSwipe { UserID = 4242, SwipeValidity = 1, SpecialFeatures = 2, LandingMatrix = Enumerable.Range(0, 32).Select(i => (byte)i).ToArray() };
            // Four distinct bytes in the id show that BitConverter, in the machine's byte order,
            // finds the whole id at offset 0.
            swipe.TkMessageHeader.PacketID = 0x01020304;
            swipe.TkMessageHeader.GroupNumber = 7;
            swipe.TkMessageHeader.ObjectID = 99;
            byte[] frame = swipe.Serialize();

            // A card swipe frame longer than an ack can never be mistaken for one when dispatching
            // on length.
            Assert.True(frame.Length > AckNak.Size);
            Assert.Equal(0x01020304u, BitConverter.ToUInt32(frame, 0));
            Assert.Equal(TKCommands.CardSwipe, (TKCommands)BitConverter.ToUInt16(frame, 4));
            Assert.Equal(7, frame[6]);

            var read = new CardSwipe();
            read.DeSerialize(frame);
            Assert.Equal(4242u, read.UserID);
            Assert.Equal(99u, read.TkMessageHeader.ObjectID);
            Assert.Equal(swipe.LandingMatrix, read.LandingMatrix);
        }

        [Fact]
        public void AckNakAndHeartBeatHaveTheSizesTheDriverDispatchesOn()
        {
            // A non-default error code shows that Response is really carried by the frame and not
            // just left at its default.
            byte[] ack = new AckNak { PacketID = 77, Response = TKErrorCodes.OUT_OF_RANGE }.Serialize();
            Assert.Equal(7, ack.Length);
            Assert.Equal(TKCommands.AckNak, (TKCommands)BitConverter.ToUInt16(ack, 4));
            var readAck = new AckNak();
            readAck.DeSerialize(ack);
            Assert.Equal(77u, readAck.PacketID);
            Assert.Equal(TKErrorCodes.OUT_OF_RANGE, readAck.Response);

            // The 3-byte heartbeat holds the group number, which comes back as 3 after the round
            // trip.
            byte[] hb = new HeartBeat { GroupNumber = 3 }.Serialize();
            Assert.Equal(3, hb.Length);
            var readHb = new HeartBeat();
            readHb.DeSerialize(hb);
            Assert.Equal(3, readHb.GroupNumber);
        }

        [Fact]
        public void PinEntryRoundTripsAndAShortFrameIsRefused()
        {
            var pin = new PinEntry { pincode = new byte[] { 1, 2, 3, 4 } };
            var read = new PinEntry();
            read.DeSerialize(pin.Serialize());
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, read.pincode);

            // A 10-byte buffer is too short for ESStatus, so DeSerialize throws ArgumentException
            // instead of reading past the end.
            Assert.Throws<ArgumentException>(() => new ESStatus().DeSerialize(new byte[10]));
        }
    }
}
