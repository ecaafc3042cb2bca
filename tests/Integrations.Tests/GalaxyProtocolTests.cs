/*
 * Checks the Galaxy protocol library end to end through its public entry points, the same way the
 * server component uses it. Outgoing tests get a command from the `ProtocolLayer` factory, fill
 * one message's parameters and compare the bytes from `PrepareData` with fixed hex frames.
 * Incoming tests set `LastSentMsg` on a `ProtocolLayerContext`, let `ProtocolLayer.ParseData` pick
 * the reply parser, and then read the values that parser returns. The context is the shared state:
 * preparing a frame records the command sent, and that record decides how the next reply is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaxyProtocolLibrary;
using GalaxyProtocolLibrary.Common;
using ProtocolInterface;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 049 Galaxy protocol library, driven as the Galaxy server component drives it: commands from the
    /// protocol layer's factory, frames from their messages, replies through the layer's parser choice.
    /// </summary>
    public class GalaxyProtocolTests
    {
        /// <summary>
        /// Turns a hex string into bytes two characters at a time, so "0001AB" gives 0x00, 0x01,
        /// 0xAB. Because the length is halved with integer division, a trailing odd character is
        /// dropped.
        /// </summary>
        private static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        /// <summary>
        /// Wraps an ASCII line as a panel packet. "#001234" becomes 2 + 7 + 1 = 10 bytes.
        /// </summary>
        private static byte[] Ascii(string text)
        {
            // Two header bytes, the text, one trailing (checksum) byte, as a panel packet.
            return new byte[] { 0x11, 0x84 }.Concat(System.Text.Encoding.ASCII.GetBytes(text)).Concat(new byte[] { 0x00 }).ToArray();
        }

        /// <summary>
        /// Every parameter set starts with AccountNumber 1234. A second key is added only when one
        /// is given, and passing "AccountNumber" again would make Add throw.
        /// </summary>
        private static Dictionary<string, object> Params(string key = null, object value = null)
        {
            var p = new Dictionary<string, object> { { "AccountNumber", 1234 } };
            if (key != null) p.Add(key, value);
            return p;
        }

        /// <summary>
        /// Builds one outgoing frame through a fresh `ProtocolLayer`. `messageIndex` picks the
        /// message within the command's sequence, so it must be below that sequence's count.
        /// </summary>
        private static byte[] Frame(string commandName, Dictionary<string, object> parameters, object context, int messageIndex = 0)
        {
            IProtocolCommand command = new ProtocolLayer().GetCommandFactory().GetCommand(commandName);
            IProtocolMessage message = command.GetMessageSequence()[messageIndex];
            message.Parameter = parameters;
            // The context is passed by ref only to this local parameter. Callers see what
            // `PrepareData` changes on the context object itself, such as `LastSentMsg`, but not a
            // replacement object assigned through the ref.
            return message.PrepareData(ref context);
        }

        /// <summary>
        /// Fixed logon, poll, arm, bypass and output frames, each ending in its checksum byte,
        /// using one context throughout.
        /// </summary>
        [Fact]
        public void CommandFrames_AreBuiltWithTheirChecksum()
        {
            // One context is shared so that, after each frame, the test can check the command type
            // that frame recorded.
            var context = new ProtocolLayerContext();

            // logon steps of the connect sequence (fixed frames, checksum last)
            Assert.Equal(Hex("0005A237129B"), Frame("ConnectToPanel", Params(), context, 1));
            Assert.Equal(Hex("0006B52F6DD5D8"), Frame("ConnectToPanel", Params(), context, 2));
            Assert.Equal(Hex("0006B52F6DD4D7"), Frame("ConnectToPanel", Params(), context, 3));
            Assert.Equal(Hex("0006B52F6DD7DA"), Frame("ConnectToPanel", Params(), context, 4));
            // After the fourth connect message, the context holds the third-logon command type,
            // spelled as the library spells it.
            Assert.Equal(CommandType.ThirdLogonComamnd, context.LastSentMsg);

            Assert.Equal(Hex("0001AB"), Frame("PollCommand", Params(), context));
            Assert.Equal(CommandType.PollCommand, context.LastSentMsg);

            // area 3 as the server component passes it ("previous/area"): area byte 02, 03 = arm, 00 = disarm
            Assert.Equal(Hex("0005FA03E81001080203B4"), Frame("ArmSystemCommand", Params("AreaNumberList", "2/3"), context));
            Assert.Equal(CommandType.ArmSystemCommand, context.LastSentMsg);
            // Only the part after the slash in "2/3" is stored as the area number.
            Assert.Equal(new[] { 3 }, context.AreaNumberList);
            Assert.Equal(Hex("0005FA03E81001080200B1"), Frame("DisarmSystemCommand", Params("AreaNumberList", "2/3"), context));

            // zone 21: 01 = bypass, 02 = reset
            Assert.Equal(Hex("0005FA03E81001001501BD"), Frame("BypassZoneCommand", Params("ZoneNumberList", 21), context));
            // A single int passed as the zone list is stored as a one-element array.
            Assert.Equal(new[] { 21 }, context.ZoneNumberList);
            Assert.Equal(Hex("0005FA03E81001001502BE"), Frame("ResetBypassedZoneCommand", Params("ZoneNumberList", 21), context));
            Assert.Equal(CommandType.ResetBypassedZoneCommand, context.LastSentMsg);

            // output 7: 01 = on, 02 = off
            Assert.Equal(Hex("0005FA03E81001040701B3"), Frame("OutputActiveCommand", Params("OutputNumberList", 7), context));
            Assert.Equal(Hex("0005FA03E81001040702B4"), Frame("OutputInActiveCommand", Params("OutputNumberList", 7), context));
            Assert.Equal(CommandType.OutputInActiveCommand, context.LastSentMsg);
        }

        /// <summary>
        /// The sync byte and the width of the zone number both change the bytes and the checksum
        /// that follows them.
        /// </summary>
        [Fact]
        public void CommandFrames_TakeTheSyncByteFromTheContext_AndLongZoneNumbersInTwoBytes()
        {
            // sync byte 21 instead of the default 10 changes the frame and its checksum
            var context = new ProtocolLayerContext { Syncbyte = "21" };
            // Same zone 21 bypass as in the first test, but sync byte 21 replaces 10 and the last
            // byte differs from the first test's frame.
            Assert.Equal(Hex("0005FA03E82101001501CE"), Frame("BypassZoneCommand", Params("ZoneNumberList", 21), context));

            // a zone number of three or more digits goes out as two bytes, without the 00 pad
            Assert.Equal(Hex("0005FA03E8100103E90195"), Frame("BypassZoneCommand", Params("ZoneNumberList", 1001), new ProtocolLayerContext()));
        }

        /// <summary>
        /// Command names are matched without regard to case. Unknown or null names return null
        /// rather than throwing.
        /// </summary>
        [Fact]
        public void CommandFactory_NamesIgnoreCase_AndUnknownNamesGiveNull()
        {
            IProtocolCommandFactory factory = new ProtocolLayer().GetCommandFactory();
            Assert.IsType<GalaxyProtocolLibrary.RemoteProgrammingCommands.ArmSystemcmd>(factory.GetCommand("armsystemcommand"));
            Assert.Null(factory.GetCommand("NoSuchCommand"));
            Assert.Null(factory.GetCommand(null));
        }

        /// <summary>
        /// A status reply is split into zone, output and area entries, with numbers and states in
        /// parallel string arrays.
        /// </summary>
        [Fact]
        public void StatusResponse_IsParsedIntoZoneOutputAndAreaNumbersAndStates()
        {
            IProtocolLayer layer = new ProtocolLayer();
            // `LastSentMsg` alone chooses the parser. The empty byte array is only there to get
            // the parser list back from the layer.
            object context = new ProtocolLayerContext { LastSentMsg = CommandType.StatusRequest };
            layer.ParseData(new byte[0], ref context, out IList<IProtocolMessage> messages, out byte[] next);
            IProtocolMessage parser = Assert.Single(messages);

            // 11 85, header 0000, zone 0x0015 state 01, output 0x0405 state 02, area 0x0802 state 03, trailing byte
            byte[] reply = Hex("1185" + "0000" + "0015" + "01" + "0405" + "02" + "0802" + "03" + "00");
            // The parser keeps the reply's order: zone, output, then area, each entry being an
            // address followed by a state byte.
            Dictionary<string, object> values = parser.ParseData(reply, ref context);

            Assert.Equal(1, values["ZoneCount"]);
            Assert.Equal("1026", ((string[])values["ZoneNumberList"])[0]);   // zone 21: line 1, module 2, zone 6
            Assert.Equal("01", ((string[])values["ZoneStatusList"])[0]);
            Assert.Equal(1, values["OutputCount"]);
            Assert.Equal("1012", ((string[])values["OutputNumberList"])[0]); // output 5: line 1, module 1, output 2
            Assert.Equal("02", ((string[])values["OutputStatusList"])[0]);
            Assert.Equal(1, values["AreaCount"]);
            Assert.Equal("3", ((string[])values["AreaNumberList"])[0]);      // area byte 02 is area 3
            Assert.Equal("03", ((string[])values["AreaStatusList"])[0]);
        }

        /// <summary>
        /// A reply whose second byte is 00 instead of 85 gives back an empty dictionary.
        /// </summary>
        [Fact]
        public void StatusResponse_FailedCommandReplyGivesNoValues()
        {
            object context = new ProtocolLayerContext();
            var parser = new GalaxyProtocolLibrary.RemoteProgrammingCommands.StatusRequestResponse();
            Assert.Empty(parser.ParseData(Hex("1100" + "0000" + "0015" + "01" + "00"), ref context));
        }

        /// <summary>
        /// An event report arrives as three separate packets, and only the last one produces the
        /// event.
        /// </summary>
        [Fact]
        public void EventReport_ThreeLinesAfterAPollBecomeAnEventInfo()
        {
            IProtocolLayer layer = new ProtocolLayer();
            object context = new ProtocolLayerContext { LastSentMsg = CommandType.PollCommand };
            var lines = new[] { "#001234", "NBA1026/ri01/id005", "A1INTRUDER  1026" };
            Dictionary<string, object> values = null;
            // Each line goes through the layer to choose a parser, then is parsed, so `values`
            // ends up holding the third line's result.
            foreach (var line in lines)
            {
                layer.ParseData(Ascii(line), ref context, out IList<IProtocolMessage> messages, out byte[] next);
                values = Assert.Single(messages).ParseData(Ascii(line), ref context);
            }

            // The single `EventInfo` brings together fields from the second line (code, zone,
            // group, user) and the third (message text), plus a description and a type.
            var info = Assert.IsType<EventInfo>(values["GalaxyEventInfo"]);
            Assert.Equal("BA", info.EventCode);
            Assert.Equal("1026", info.ZoneNumber);
            Assert.Equal("01", info.GroupModifier);
            Assert.Equal("005", info.UserModifier);
            Assert.Equal("INTRUDER  1026", info.EventMessage);
            Assert.Equal("Intruder zone alarm", info.ActualMessage);
            Assert.Equal("Zone", info.Type);
        }

        /// <summary>
        /// Lines are collected between calls. Here one parser instance and one context are reused,
        /// and an event appears only on the third line of a report.
        /// </summary>
        [Fact]
        public void EventReport_NoEventBeforeThreeLines_AndAHashLineStartsOver()
        {
            object context = new ProtocolLayerContext();
            var parser = new GalaxyProtocolLibrary.RemoteProgrammingCommands.DataAckResponse();
            Assert.Empty(parser.ParseData(Ascii("#001234"), ref context));
            Assert.Empty(parser.ParseData(Ascii("NBA1026/ri01"), ref context));
            // a new report restarts the collection, so the earlier two lines are dropped
            Assert.Empty(parser.ParseData(Ascii("#001234"), ref context));
            Assert.Empty(parser.ParseData(Ascii("NBR1026/ri01"), ref context));
            var info = (EventInfo)parser.ParseData(Ascii("A1INTRUDER  1026"), ref context)["GalaxyEventInfo"];
            Assert.Equal("BR", info.EventCode);
            Assert.Equal("Intruder zone restored", info.ActualMessage);

            // a video zone's and a part final zone's restores are described as such
            foreach (var (zone, description) in new[] { ("VIDEO     1027", "Video zone restored"), ("PRT FINAL 1028", "Partial final zone restored") })
            {
                parser.ParseData(Ascii("#001234"), ref context);
                // `Substring(10)` skips the ten-character label, so "VIDEO     1027" gives "1027"
                // and "PRT FINAL 1028" gives "1028". The second line then names the same zone as
                // the third.
                parser.ParseData(Ascii("NBR" + zone.Substring(10) + "/ri01"), ref context);
                Assert.Equal(description, ((EventInfo)parser.ParseData(Ascii("A1" + zone), ref context)["GalaxyEventInfo"]).ActualMessage);
            }

            // a zone's mask tamper restoral is described as a mask tamper, not a wall tamper
            parser.ParseData(Ascii("#001234"), ref context);
            // Event code TR, together with a third line that starts with "MASK TAMP", picks the
            // mask tamper description.
            parser.ParseData(Ascii("NTR1026/ri01"), ref context);
            Assert.Equal("Mask tamper zone restored", ((EventInfo)parser.ParseData(Ascii("A1MASK TAMP"), ref context)["GalaxyEventInfo"]).ActualMessage);
        }

        /// <summary>
        /// Names the server component uses map onto existing frames. The test checks both the bytes
        /// and the command type each call records.
        /// </summary>
        [Fact]
        public void ServerComponentCommands_HandshakeStatusAndAlarmFrames_RecordTheComponentsNames()
        {
            var context = new ProtocolLayerContext();

            // handshake: the panel identity request, then the keypad session (keypad command, no keys)
            Assert.Equal(2, new ProtocolLayer().GetCommandFactory().GetCommand("SystemInfoCommand").GetMessageSequence().Count);
            Assert.Equal(Hex("0005AD3715A9"), Frame("SystemInfoCommand", Params(), context, 0));
            Assert.Equal(CommandType.SystemInfoCommand, context.LastSentMsg);
            Assert.Equal(Hex("0002AC"), Frame("SystemInfoCommand", Params(), context, 1));
            Assert.Equal(CommandType.KeypadInitiateCommand, context.LastSentMsg);

            // status polls: the status request's frame (sync byte from the context) and the identity request's
            context.Syncbyte = "21";
            // With the same sync byte, SystemControlCommand must produce byte for byte the frame
            // StatusRequest produces, yet it records its own type.
            Assert.Equal(Frame("StatusRequest", Params(), new ProtocolLayerContext { Syncbyte = "21" }), Frame("SystemControlCommand", Params(), context));
            Assert.Equal(CommandType.SystemControlCommand, context.LastSentMsg);
            Assert.Equal(Hex("0005AD3715A9"), Frame("SystemStatusCommand", Params(), context));
            Assert.Equal(CommandType.SystemStatusCommand, context.LastSentMsg);

            // alarm channel: fixed frames, checksum last
            Assert.Equal(Hex("0001D07C"), Frame("DummyCommand", Params(), context));
            Assert.Equal(CommandType.DummyCommand, context.LastSentMsg);
            Assert.Equal(Hex("0001D17D"), Frame("OEMIdentifierCommand", Params(), context));
            Assert.Equal(Hex("0001D27E"), Frame("NewEventsCommand", Params(), context));
            Assert.Equal(CommandType.NewEventsCommand, context.LastSentMsg);
        }

        /// <summary>
        /// Each manual-action name must give the same frame as its group command when both get the
        /// same area, zone or output list {2, 5}.
        /// </summary>
        [Fact]
        public void ManualActionGroupNames_SendTheGroupCommandsFrames()
        {
            var names = new Dictionary<string, string[]>
            {
                { "SetAreas", new[] { "GroupArmSystemCommand", "AreaNumberList" } },
                { "UnsetAreas", new[] { "GroupDisarmSystemCommand", "AreaNumberList" } },
                { "DeactivateInputs", new[] { "GroupBypassZoneCommand", "ZoneNumberList" } },
                { "ClearinputMemory_SetInput", new[] { "GroupResetBypassedZoneCommand", "ZoneNumberList" } },
                { "ActivateOutputs", new[] { "GroupOutputActiveCommand", "OutputNumberList" } },
                { "DeactivateOutputs", new[] { "GroupOutputInActiveCommand", "OutputNumberList" } },
            };
            foreach (var name in names)
            {
                byte[] expected = Frame(name.Value[0], Params(name.Value[1], new[] { 2, 5 }), new ProtocolLayerContext());
                // Without this check, two null frames for an unknown name would still count as
                // equal, and the comparison would prove nothing.
                Assert.NotNull(expected);
                Assert.Equal(expected, Frame(name.Key, Params(name.Value[1], new[] { 2, 5 }), new ProtocolLayerContext()));
            }
        }

        /// <summary>
        /// A reply is read by the parser of the command it answers: control goes to status, system
        /// status to panel ID, new events to data ack.
        /// </summary>
        [Fact]
        public void ServerComponentReplies_AreParsedByTheCommandTheyAnswer()
        {
            IProtocolLayer layer = new ProtocolLayer();
            object context = new ProtocolLayerContext();
            // The lambda captures `layer` and `context`, so changing `LastSentMsg` through the
            // cast between calls changes the parser choice it returns.
            Func<Type> parser = () =>
            {
                layer.ParseData(new byte[0], ref context, out IList<IProtocolMessage> messages, out byte[] next);
                return Assert.Single(messages).GetType();
            };

            ((ProtocolLayerContext)context).LastSentMsg = CommandType.SystemControlCommand;
            Assert.Equal(typeof(GalaxyProtocolLibrary.RemoteProgrammingCommands.StatusRequestResponse), parser());
            ((ProtocolLayerContext)context).LastSentMsg = CommandType.SystemStatusCommand;
            Assert.Equal(typeof(GalaxyProtocolLibrary.RemoteProgrammingCommands.RequestForPanelIdResponse), parser());
            ((ProtocolLayerContext)context).LastSentMsg = CommandType.NewEventsCommand;
            Assert.Equal(typeof(GalaxyProtocolLibrary.RemoteProgrammingCommands.DataAckResponse), parser());
        }

        /// <summary>
        /// Download commands send the code string as it is and record `SynchronizationCommand`. The
        /// request is remembered, so the reply is read by the matching response type.
        /// </summary>
        [Fact]
        public void SynchronizationDownloads_GoOutAsSynchronizationCommands_AndTheReplyIsReadByTheRequestsType()
        {
            IProtocolLayer layer = new ProtocolLayer();
            object context = new ProtocolLayerContext();

            // area 17 as the server component asks for it: "29" + "00" + "11"
            IProtocolMessage request = layer.GetCommandFactory().GetCommand("Command_Download_Area_Config").GetMessageSequence().Single();
            request.Parameter = Params("SynchronizationCommand", "290011");
            // "290011" is sent as the bytes 29 00 11, between the 00 05 header and a checksum.
            Assert.Equal(Hex("0005290011E9"), request.PrepareData(ref context));
            Assert.Equal(CommandType.SynchronizationCommand, ((ProtocolLayerContext)context).LastSentMsg);

            layer.ParseData(new byte[0], ref context, out IList<IProtocolMessage> messages, out byte[] next);
            // The reply frame is built by the response type's own `PrepareData` from an area-info
            // block. A 0x00 is then appended as the trailing byte the parser expects.
            var reply = new GalaxyProtocolLibrary.RemoteProgrammingCommands.AreaInformationProgrammingResponse { Parameter = new Dictionary<string, object> { { "AreaInfo", new byte[] { 0x06, (byte)'S', (byte)'T', (byte)'O', (byte)'R', (byte)'E' } } } };
            object replyContext = null;
            byte[] frame = reply.PrepareData(ref replyContext).Concat(new byte[] { 0x00 }).ToArray();
            Dictionary<string, object> values = Assert.Single(messages).ParseData(frame, ref context);
            // The area number comes from the request sent earlier: 0x11 is 17, not from the reply
            // bytes.
            Assert.Equal(new[] { "17" }, values["AreaNumberList"]);
            Assert.Equal(new[] { "STORE" }, values["AreaNameList"]);

            // zone index 130: the reply names the zone asked for
            request = layer.GetCommandFactory().GetCommand("Command_Download_Zone_Config").GetMessageSequence().Single();
            // The number after the slash, 130, matches the request's last byte 0x82. The parser
            // the layer returns must be the zone information response.
            request.Parameter = Params("SynchronizationCommand", "060082/130");
            request.PrepareData(ref context);
            layer.ParseData(new byte[0], ref context, out messages, out next);
            Assert.IsType<GalaxyProtocolLibrary.RemoteProgrammingCommands.ZoneInformationProgrammingResponse>(Assert.Single(messages));
        }

        [Fact]
        public void StatusResponse_LaterFullAddressesAndLine0ModulesKeepTheirOwnNumbers()
        {
            // Wraps entries in the 11 85 / 0000 header and a 00 trailer. A fresh context each time
            // keeps one parse from affecting the next.
            Func<string, Dictionary<string, object>> parse = entries =>
            {
                object context = new ProtocolLayerContext();
                return new GalaxyProtocolLibrary.RemoteProgrammingCommands.StatusRequestResponse().ParseData(Hex("1185" + "0000" + entries + "00"), ref context);
            };

            // outputs 0x0405 and 0x0407, both as full addresses: outputs 5 and 7
            var values = parse("0405" + "02" + "0407" + "02");
            // A second full address is read on its own, not relative to the first entry.
            Assert.Equal(new[] { "1012", "1014" }, ((string[])values["OutputNumberList"]).Take(2));

            // line 0 zones 0x0E01 and 0x0E05: the second reads as 0x0E05 does alone
            values = parse("0E01" + "01" + "0E05" + "01");
            // The same line-0 zone parsed alone gives the reference number the two-entry reply
            // must repeat in second place.
            string zone0E05 = ((string[])parse("0E05" + "01")["ZoneNumberListLine0"])[0];
            Assert.Equal(zone0E05, ((string[])values["ZoneNumberListLine0"])[1]);

            // line 0 modules: 0x0EC1, then the next one as a delta of 1 (81)
            var modules = (string[])parse("0EC1" + "00" + "81" + "00")["RioNumberList0"];
            // A single byte after a full module address adds to the previous module number, so the
            // second number is the first plus one.
            Assert.Equal((int.Parse(modules[0]) + 1).ToString(), modules[1]);
        }

        /// <summary>
        /// A zero name length gives no name list, but the type and area still come through.
        /// </summary>
        [Fact]
        public void ZoneInformationReply_AZoneWithNoNameKeepsItsTypeAndArea()
        {
            // type 02, area byte 01 (area 2), three bytes, name length 00 (no name), supervised flag 01, checksum
            object context = new ProtocolLayerContext();
            Dictionary<string, object> values = new GalaxyProtocolLibrary.RemoteProgrammingCommands.ZoneInformationProgrammingResponse()
                .ParseData(Hex("1185" + "0201000000" + "00" + "01" + "00"), ref context);
            // Area byte 01 is given back as area "2", one more than the byte.
            Assert.Equal(new[] { "2" }, values["AreaNumberList"]);
            Assert.Single((string[])values["ZoneTypeList"]);
            Assert.False(values.ContainsKey("ZoneNameList"));
        }

        /// <summary>
        /// A user block with a PIN and a ten-character name, 24 bytes in all, passed through the
        /// response's own framing and parsing.
        /// </summary>
        [Fact]
        public void UserInformationReply_ANameOfNineOrMoreCharactersIsRead()
        {
            // seven leading bytes, PIN length 05 (PIN 1234 and one skipped byte), name length 0B (10 characters)
            byte[] userInfo = new byte[] { 0, 0, 0, 0, 0, 0, 0, 0x05 }
                .Concat(System.Text.Encoding.ASCII.GetBytes("1234")).Concat(new byte[] { 0x00, 0x0B })
                .Concat(System.Text.Encoding.ASCII.GetBytes("RECEPTION1")).ToArray();
            var reply = new GalaxyProtocolLibrary.RemoteProgrammingCommands.UserInformationProgrammingResponse { Parameter = new Dictionary<string, object> { { "UserInfo", userInfo } } };
            object context = null;
            // A null context is enough for building the frame. A trailing 00 is added as the
            // checksum position.
            byte[] frame = reply.PrepareData(ref context).Concat(new byte[] { 0x00 }).ToArray();

            // The same instance that built the frame parses it. The context passed in is the null
            // reference left by `PrepareData`.
            Dictionary<string, object> values = reply.ParseData(frame, ref context);
            Assert.Equal(new[] { "1234" }, values["UserPINCodeList"]);
            Assert.Equal(new[] { "RECEPTION1" }, values["UserNameList"]);
        }
    }
}
