/*
 * Round-trips Veldadex protocol frames. Each test builds a frame with a ProtocolLib Create method
 * and parses it back through a BinaryReader over the same bytes. It then checks that the parsed
 * parts hold the values that were given. The parse result is read by position: header first, then
 * sub-header, then status response, so each cast must match that order.
 */
using System.IO;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using Xunit;

namespace Integrations.Tests
{
    public class VeldadexProtocolTests
    {
        /// <summary>
        /// A fresh MemoryStream over the whole frame makes every parse start at offset zero.
        /// </summary>
        static BinaryReader Reader(byte[] frame) => new BinaryReader(new MemoryStream(frame));

        [Fact]
        public void EliDisconnectFrame_ParsesBackToTheSameFields()
        {
            var frame = ProtocolLib.Instance().CreateDisConnectCommand(2, 1, 77, 76,
                CommonUtilClass.ReasonOfDisconnect.No_Heartbeat);

            var parts = ProtocolLib.Instance().ParseDisConnectCommand(Reader(frame));

            var header = (HeaderEntity)parts[0];
            // MessageSize must equal the full byte count of the frame, so the size field counts
            // the header as well as the body.
            Assert.Equal((uint)frame.Length, header.MessageSize);
            Assert.Equal(0x8002, header.ApplicationID);
            Assert.Equal(0x8003, header.MessageType);
            var sub = (VeldadexSubHeader1Entity)parts[1];
            Assert.Equal(102, sub.ApplicationMsgType);
            Assert.Equal(2, sub.MajorVersion);
            Assert.Equal(1, sub.MinorVersion);
            Assert.Equal(77u, sub.MessageID);
            Assert.Equal(76u, sub.ResponseID);
            // The disconnect reason comes back as the status part's response code, so the enum is
            // cast to ushort before comparing.
            Assert.Equal((ushort)CommonUtilClass.ReasonOfDisconnect.No_Heartbeat, ((StatusResponseEntity)parts[2]).ResponseCode);
        }

        [Fact]
        public void RcgifFrames_ParseBackToTheSameFields()
        {
            var frame = ProtocolLib.Instance().CreateEDADisConnectCommand(0x0102, 9, 8,
                CommonUtilClass.ReasonOfDisconnect.Session_End);

            var parts = ProtocolLib.Instance().ParseRCGIFDisConnectCommand(Reader(frame));

            Assert.Equal((uint)frame.Length, ((HeaderEntity)parts[0]).MessageSize);
            var sub = (VeldadexRCGIFSubHeader1Entity)parts[1];
            Assert.Equal(102, sub.ApplicationMsgType);
            Assert.Equal(0x0102, sub.ProtocolVersion);
            Assert.Equal(9u, sub.MessageID);
            Assert.Equal(8u, sub.ResponseID);
            Assert.Equal((ushort)CommonUtilClass.ReasonOfDisconnect.Session_End, ((StatusResponseEntity)parts[2]).ResponseCode);

            // The heartbeat frame is read by the plain heartbeat parser, and only its header is
            // checked.
            var beat = ProtocolLib.Instance().CreateRCGIFHeartBEATCommand();
            var beatParts = ProtocolLib.Instance().ParseHeartBEATCommand(Reader(beat));
            Assert.Equal((uint)beat.Length, ((HeaderEntity)beatParts[0]).MessageSize);
            Assert.Equal(0x8000, ((HeaderEntity)beatParts[0]).ApplicationID);
        }
    }
}
