/*
 * Tests the elevator driver at two levels: unit tests serialize and parse controller messages,
 * compute a Wiegand number, and check a delete rule and a monitor state through the process-wide
 * ClientServerConnection. Run tests start the driver once per class through JalvaroDriverFixture,
 * feed it seeded data-service objects and notifications, and wait for the frames local controller
 * objects receive, the journal entries sent and the stored object state. Objects are seeded from
 * one-line texts; tagged names and random ids keep lookups in the shared journal and data from
 * matching another test's objects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using Host;
using JalvaroControllerDevice;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// Needs no running driver, though some tests still read or write the shared data service
    /// through Data.
    /// </summary>
    public class JalvaroDriverTests
    {
        /// <summary>
        /// Every access returns the same process-wide instance, so objects persisted here share one
        /// store with the driver tests.
        /// </summary>
        private static ClientServerConnection Data { get { return ClientServerConnection.Instance; } }

        /// <summary>
        /// One fixed value per field; the version decides which fields Serialize writes, as the two
        /// frame tests compare.
        /// </summary>
        private static InsertChangePerson Person(ProtocolVersionEnum version)
        {
            var msg = new InsertChangePerson { ProtocolVersion = version };
            // Packet id 7 is written as three digits, 007, at the start of the frame.
            msg.MessageHeader.PacketID = "7";
            msg.Personnel.PersonID = "100";
            msg.Personnel.FamilyName = "Doe";
            msg.Personnel.FirstName = "Jane";
            msg.Personnel.ProfileName = "Lobby";
            msg.Personnel.EntryDate = "2026-01-01 00:00:00";
            msg.Personnel.ExitDate = "2027-01-01 00:00:00";
            msg.Personnel.PhoneNumber = "555";
            msg.Personnel.HomeFloor = "3";
            return msg;
        }

        [Fact]
        public void Personnel_record_frame_is_packet_id_function_code_and_pipe_separated_fields()
        {
            // Old protocol version: no phone number or home floor in the frame.
            string frame = Encoding.ASCII.GetString(Person(ProtocolVersionEnum.Old).Serialize());

            // The header is the packet id padded to three digits, 007, then the two-digit function
            // code 06.
            Assert.StartsWith("00706", frame);
            // Every field ends in a pipe, so splitting after the header leaves an empty last
            // entry.
            string[] fields = frame.Substring(MessageHeader.HeaderLength).Split('|');
            Assert.Equal(13, fields.Length); // twelve fields, each closed by a pipe
            Assert.Equal(new[] { "100", "Doe", "Jane" }, fields.Take(3));
            // Index 6 is the profile and index 11 the exit date, the twelfth and last field.
            Assert.Equal("Lobby", fields[6]);
            Assert.Equal("2027-01-01 00:00:00", fields[11]);
            // The phone number appears nowhere in the frame, so the old version drops it rather
            // than moving it.
            Assert.DoesNotContain("555", frame);
        }

        [Fact]
        public void Personnel_record_of_protocol_v10_adds_phone_number_and_home_floor()
        {
            string[] fields = Encoding.ASCII.GetString(Person(ProtocolVersionEnum.v10).Serialize()).Substring(MessageHeader.HeaderLength).Split('|');

            // Fourteen fields plus the empty entry after the last pipe; the two added ones follow
            // the old twelve at indexes 12 and 13.
            Assert.Equal(15, fields.Length);
            Assert.Equal(new[] { "555", "3" }, fields.Skip(12).Take(2));
        }

        [Fact]
        public void Controller_reply_gives_packet_id_function_and_error_code_with_its_text()
        {
            // The header is created for one function type, but DeSerialize takes the type from the
            // received text.
            var reply = new MessageHeader(FunctionTypes.InsertChangePersonNack);
            // Packet id 042, function 07, then error code and text, each closed by a pipe; the
            // trailing NUL bytes must not reach the text.
            reply.DeSerialize(Encoding.ASCII.GetBytes("04207|14|User not found|\0\0"));

            Assert.Equal("042", reply.PacketID);
            Assert.Equal(FunctionTypes.InsertChangeNack, reply.TelegramType);
            // Code 14 maps to UserNotFound, and the text between the next pipes becomes
            // ErrorMessage.
            Assert.Equal(ErrorCodes.UserNotFound, reply.ErrorCode);
            Assert.Equal("User not found", reply.ErrorMessage);
        }

        [Fact]
        public void Delete_personnel_frame_carries_only_the_personnel_id()
        {
            var msg = new DeletePersonnel { PersonnelID = "100" };
            msg.MessageHeader.PacketID = "12";

            // 012 is packet id 12 padded, 08 the function code, then only the id field and its
            // pipe.
            Assert.Equal("01208100|", Encoding.ASCII.GetString(msg.Serialize()));
        }

        /// <summary>
        /// A 26-bit card format with fixed name and no reversed reading; the fields set per test
        /// decide the bits.
        /// </summary>
        private class Wiegand26 : LanneDex.NextGen.Common.SecurityObjectDefinitions.ICardFormat
        {
            public string Name { get { return "H10301"; } }
            public int Length { get { return 26; } }
            public LanneDex.NextGen.Common.SecurityObjectDefinitions.ReverseReadType ReversibleRead { get { return LanneDex.NextGen.Common.SecurityObjectDefinitions.ReverseReadType.None; } }
            public LanneDex.NextGen.Common.SecurityObjectDefinitions.ICardFormatField[] CardFormatFields { get; set; }
        }

        [Fact]
        public void Wiegand_26_card_number_gets_even_leading_and_odd_trailing_parity()
        {
            // facility 1 in bits 2-9, card 1 in bits 10-25: one 1 in each half, so the even bit is 1 and the odd bit 0
            var format = new Wiegand26
            {
                CardFormatFields = new LanneDex.NextGen.Common.SecurityObjectDefinitions.ICardFormatField[]
                {
                    new LanneDex.NextGen.Common.SecurityObjects.CardFormatField { FieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CardFormatFieldType.Even, ParityStart = 1, StartPosition = 1, FieldLength = 1, FieldData = new byte[] { 0xFF, 0x1F, 0x00, 0x00 } },
                    new LanneDex.NextGen.Common.SecurityObjects.CardFormatField { FieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CardFormatFieldType.FacilityCode, CredentialFieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CredentialFieldId.FacilityCode, StartPosition = 2, FieldLength = 8 },
                    new LanneDex.NextGen.Common.SecurityObjects.CardFormatField { FieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CardFormatFieldType.Checksum, CredentialFieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CredentialFieldId.CardNumber, StartPosition = 10, FieldLength = 16 },
                    new LanneDex.NextGen.Common.SecurityObjects.CardFormatField { FieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CardFormatFieldType.Odd, ParityStart = 26, StartPosition = 26, FieldLength = 1, FieldData = new byte[] { 0x00, 0xE0, 0xFF, 0x03 } },
                }
            };
            // Facility code 1 and card number 1 set one bit in each of their fields.
            var card = new LanneDex.NextGen.Common.SecurityObjects.Credential { FacilityCode = 1, CardNumber = 1 };
            string hex;

            // Counting bit 1 as the most significant of 26: the even bit 1 at bit 1, facility 1 at
            // bit 9 and card 1 at bit 25 give 2^25 + 2^17 + 2^1 = 0x2020002, and the 64-bit type
            // pads it to 16 hex digits; the call returns true for this card.
            Assert.True(new BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Utilities.WeigandCardFormat().GetWeigandCardNumber(CardFormatTypeEnum.FixedWieg64, card, format, out hex));
            // 1 00000001 0000000000000001 0, right-aligned in 64 bits
            Assert.Equal("0000000002020002", hex);
        }

        [Fact]
        public void Clearance_landing_matrix_cannot_be_deleted_while_its_schedule_is_active()
        {
            // The two schedules differ only in Active, so the refused and the allowed delete
            // isolate that one rule.
            var active = new ScheduleTimeZonePair { Name = "on", Active = true };
            var inactive = new ScheduleTimeZonePair { Name = "off", Active = false };
            Data.PersistObject(active);
            Data.PersistObject(inactive);
            // ScheduleIndex takes each schedule's ObjectID, read after it is persisted.
            var busy = new JalvaroClearanceLandingMatrixObject { ScheduleIndex = active.ObjectID, Name = "busy" };
            var idle = new JalvaroClearanceLandingMatrixObject { ScheduleIndex = inactive.ObjectID, Name = "idle" };
            Data.PersistObject(busy);
            Data.PersistObject(idle);

            // The refusal is a DataServiceException with reason CannotDeleteObject, while the
            // matrix on the inactive schedule deletes without error.
            var refused = Assert.Throws<DataServiceException>(() => Data.DeleteObject(busy.ObjectKey));
            Assert.Equal(DataServiceLayerExceptionCode.CannotDeleteObject, refused.ReasonCode);
            Data.DeleteObject(idle.ObjectKey);
        }

        [Fact]
        public void Elevator_monitor_state_follows_communication_then_emergency_recall_then_synchronization()
        {
            // Offline communication outranks an active emergency recall.
            var e = new BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroCCUREElevatorObject { CommunicationStatus = CommunicationStateEnum.Offline, EmergencyReCallStatus = EmergencyReCallStateEnum.On };
            Assert.Equal(BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroElevatorMonitorState.Offline, e.MonitorState);

            e.CommunicationStatus = CommunicationStateEnum.Online;
            // Once online, the recall state wins before any synchronization state is looked at.
            Assert.Equal(BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroElevatorMonitorState.EmergencyRecallON, e.MonitorState);

            e.EmergencyReCallStatus = EmergencyReCallStateEnum.Off;
            e.SynchronizingStatus = PersonnelSyncState.SendSchedule;
            // With recall off, a synchronization step such as SendSchedule shows as synchronizing.
            Assert.Equal(BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroElevatorMonitorState.Synchronizing, e.MonitorState);

            e.SynchronizingStatus = PersonnelSyncState.SyncDone;
            // SyncDone no longer counts as synchronizing, so the elevator shows as plainly online.
            Assert.Equal(BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroElevatorMonitorState.Online, e.MonitorState);
        }
    }

    /// <summary>One Jalvaro driver for the class (its state is process-wide), started through the stand-in host
    /// over seeded elevators, each with its own controller stand-in on 127.0.0.1.</summary>
    public class JalvaroDriverFixture : IDisposable
    {
        /// <summary>
        /// Main has call-type and live-report ports besides data exchange; Lost is created with
        /// null for both lists and is stopped by one test, so only that test relies on it.
        /// </summary>
        public readonly JalvaroController Main, Lost;
        public readonly JalvaroElevatorObject MainElevator, LostElevator;
        public readonly ServerComponentHost Host = new ServerComponentHost();
        /// <summary>
        /// Eight hex characters of a new GUID, added to names so that lookups by name find only
        /// this fixture's objects.
        /// </summary>
        public readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public JalvaroDriverFixture()
        {
            // The arguments that build each controller also give its ports, read back below as
            // DataExchangePort, CallTypePorts and LiveReportingPorts.
            Main = new JalvaroController(0, new[] { 0 }, new[] { 0 });
            Lost = new JalvaroController(0, null, null);
            // zones 1-16 and the XML protocol, under which 102 lists the zones it sends
            MainElevator = SeedElevator("JalvaroMain-" + Tag, Main, "CardFormatType=Proprietary NumberOfZones=16 ZoneStartRange=1 ProtocolVersion=XML");
            LostElevator = SeedElevator("JalvaroLost-" + Tag, Lost, "");
            // The main elevator's ports are also stored as map objects under its ObjectID, known
            // only once SeedElevator has returned.
            Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypePortMapObject ElevatorObjectID={0} CallTypePort={1}", MainElevator.ObjectID, Main.CallTypePorts[0]);
            Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroLiveReportingMapObject ElevatorObjectID={0} LiveReportingPort={1}", MainElevator.ObjectID, Main.LiveReportingPorts[0]);
            // A driver shut down earlier in this test process stopped the process-wide thread manager;
            // start from a fresh one, as a new server process does.
            typeof(BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor.ThreadManager).GetField("_currentInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // and fresh caches (079's: the first driver to cache a type, e.g. the events, keeps it)
            typeof(BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent).GetField("_dsoCache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, new Dictionary<string, ObservableDSOCollection>());
            // Starting comes last, so every object and reset static above is in place before the
            // driver runs.
            Host.Start(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ElevatorDriver).FullName, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Fills the template from the controller's ports; a controller with no call-type or
        /// live-report port gets 0 there through DefaultIfEmpty, and more appends further settings.
        /// </summary>
        private static JalvaroElevatorObject SeedElevator(string name, JalvaroController c, string more)
        {
            // stored as the C-CURE elevator the client (073) edits
            return (JalvaroElevatorObject)Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroCCUREElevatorObject Name={0} ServerIPAddress=127.0.0.1 DatabaseInterfacePort={1} CallTypePort={2} LiveReportingPort={3} Enabled=true Template=false CommunicationStatus=Offline EmergencyONText=FIRE-ON EmergencyOFFText=FIRE-OFF " + more,
                name, c.DataExchangePort, c.CallTypePorts.DefaultIfEmpty(0).First(), c.LiveReportingPorts.DefaultIfEmpty(0).First());
        }

        /// <summary>Waits until the elevator's online entry is journaled.</summary>
        public void WaitOnline(JalvaroElevatorObject elevator)
        {
            // Waits up to ten seconds and, on failure, puts the diagnostics into the assertion
            // message.
            Assert.True(WaitForJournal(j => j.MessageId == 221 && j.PrimaryObjectName == elevator.Name, TimeSpan.FromSeconds(10)) != null, Diag());
        }

        /// <summary>
        /// Formats with the invariant culture and returns the one object the line declares; Single
        /// throws if the text yields none or more than one.
        /// </summary>
        public static DataServiceObject Seed(string line, params object[] args)
        {
            return ServerComponentHost.Seed(new StringReader(string.Format(System.Globalization.CultureInfo.InvariantCulture, line, args))).Single();
        }

        public static Journaling WaitForJournal(Func<Journaling, bool> match, TimeSpan timeout)
        {
            // The loop checks at least once even for a zero timeout, then every 20 ms until the
            // deadline; null means no match in time.
            DateTime end = DateTime.UtcNow + timeout;
            do
            {
                // Journaling.Sent is a static list shared by every test, and the earliest match
                // wins, which is why matches use tagged names or fresh banks.
                var j = Journaling.Sent.FirstOrDefault(match);
                if (j != null) return j;
                Thread.Sleep(20);
            } while (DateTime.UtcNow < end);
            return null;
        }

        /// <summary>What to show when a wait fails: the errors logged, the frames received, the entries journaled.</summary>
        public string Diag()
        {
            // Each part is cut to its first 30 items.
            return "\nERR: " + string.Join("\n", LanneDex.CrossFire.Common.Core.ErrorLogger.Entries.Select(e => e.Value).Take(30)) +
                   "\nFRAMES: " + string.Join("; ", Main.Received.Concat(Lost.Received).Select(x => x.ToString()).Take(30)) +
                   "\nJOURNAL: " + string.Join("; ", Journaling.Sent.Select(j => j.MessageId + ":" + j.PrimaryObjectName).Take(30));
        }

        public void Dispose()
        {
            // The driver host goes first, before the controllers it talks to.
            Host.Dispose();
            Main.Dispose();
            Lost.Dispose();
        }
    }

    /// <summary>The driver tests run on their own: the drivers of one test process share the default Quartz
    /// scheduler (each runs in its own service process in production), so they must not overlap.</summary>
    [CollectionDefinition("Jalvaro driver", DisableParallelization = true)]
    public class JalvaroDriverCollection { }

    /// <summary>
    /// Joins the collection with parallelization off, so no two of its tests run at once.
    /// </summary>
    [Collection("Jalvaro driver")]
    public class JalvaroDriverRunTests : IClassFixture<JalvaroDriverFixture>
    {
        /// <summary>
        /// One fixture for the whole class: its driver, controllers and tag are shared by every
        /// test here, in whatever order they run.
        /// </summary>
        private readonly JalvaroDriverFixture f;
        public JalvaroDriverRunTests(JalvaroDriverFixture fixture) { f = fixture; }

        /// <summary>
        /// One bound for every wait on a frame, a journal entry or a state change.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void Driver_connects_and_the_elevator_comes_online_then_goes_offline_when_the_controller_stops()
        {
            // The Lost elevator, so that stopping its controller leaves the main elevator online
            // for the other tests.
            string name = f.LostElevator.Name;
            // 221 is the same online entry WaitOnline waits for; 222 below is checked once the
            // controller stops.
            var online = JalvaroDriverFixture.WaitForJournal(j => j.MessageId == 221 && j.PrimaryObjectName == name, Wait);
            Assert.True(online != null, f.Diag());
            // A heartbeat on the data-exchange port shows the driver talks to this controller
            // before it is stopped.
            Assert.NotNull(f.Lost.WaitFor(fr => fr.Port == ControllerPort.DataExchange && fr.Code == (int)FunctionTypes.HeartBeat, Wait));

            // After Stop the driver loses the controller and journals the elevator offline.
            f.Lost.Stop();

            var offline = JalvaroDriverFixture.WaitForJournal(j => j.MessageId == 222 && j.PrimaryObjectName == name, Wait);
            Assert.NotNull(offline);
        }

        private static object Item(Journaling entry, string tag)
        {
            // The last value recorded under the tag, or null when the entry has none.
            return entry.MessageItems.Where(i => i.Key == tag).Select(i => i.Value).LastOrDefault();
        }

        [Fact]
        public void Personnel_synchronization_sends_the_seeded_personnel_records_and_reports_progress()
        {
            f.WaitOnline(f.MainElevator);
            int id = f.MainElevator.ObjectID;
            // Stored-procedure rows keyed by @object_id are what the data service returns for this
            // elevator; the second person carries two badge numbers.
            JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.DataServiceLayer.StoredProcedureRow ProcedureName=dbo.JalvaroWiegandPersonnelRecords @object_id={0} PersonnelId=501 LastName=Doe FirstName=Jane CompanyName=Acme ClearanceName=Lobby Batch1=12345 ActivationDateTime=2026-01-01T00:00:00 ExpirationDateTime=2030-06-30T18:00:00 LastModifiedTime=2026-01-01T00:00:00", id);
            JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.DataServiceLayer.StoredProcedureRow ProcedureName=dbo.JalvaroWiegandPersonnelRecords @object_id={0} PersonnelId=502 LastName=Roe FirstName=Rick CompanyName=Acme ClearanceName=Roof Batch1=777 Batch2=778 ActivationDateTime=2026-02-01T00:00:00 ExpirationDateTime=2031-01-01T00:00:00 LastModifiedTime=2026-01-01T00:00:00", id);
            // A row for another elevator is not this elevator's personnel.
            JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.DataServiceLayer.StoredProcedureRow ProcedureName=dbo.JalvaroWiegandPersonnelRecords @object_id={0} PersonnelId=999 LastName=Other Batch1=1", id + 1000);

            // The notification starts a full synchronization of this one elevator id.
            ClientServerConnection.Instance.Engine.Notify(f.MainElevator, new BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs.SynchronizeEventArgs(new[] { id }, PersonnelSyncState.SynchronizingFull), true);

            // A personnel record is a data-exchange frame with the InsertChangePersonNack code
            // whose text after the 5-character header starts with the id and a pipe.
            Func<string, ReceivedFrame> record = pid => f.Main.WaitFor(fr => fr.Port == ControllerPort.DataExchange && fr.Code == (int)FunctionTypes.InsertChangePersonNack && fr.Text.Substring(5).StartsWith(pid + "|"), Wait);
            var first = record("501");
            Assert.True(first != null, f.Diag());
            // Empty fields stay as bare pipes, and each date-time is written with a space where
            // the seeded value had a T.
            Assert.Equal("501|Doe|Jane|Acme|||Lobby|12345|||2026-01-01 00:00:00|2030-06-30 18:00:00|", first.Text.Substring(5));
            var second = record("502");
            Assert.NotNull(second);
            // The second badge number fills the field the first record left empty.
            Assert.Equal("502|Roe|Rick|Acme|||Roof|777|778||2026-02-01 00:00:00|2031-01-01 00:00:00|", second.Text.Substring(5));
            // The row seeded for another elevator id is never sent.
            Assert.DoesNotContain(f.Main.Received, fr => fr.Text.Contains("999|"));

            // Collected from everything the engine has sent, kept only for this elevator.
            var progress = ClientServerConnection.Instance.Engine.Sent.Select(kv => kv.Value).OfType<BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs.SynchronizeProgress>().Where(p => p.ObjectID == id).ToList();
            Assert.NotEmpty(progress);
            // Every progress report counts 2 people, the rows for this elevator only.
            Assert.All(progress, p => Assert.Equal(2, p.TotalPersonnelCount));
        }

        /// <summary>An elevator of the test's own on controller c; its id is chosen here, so that its call-type port map
        /// (read as the driver takes the elevator up) is stored before it.</summary>
        private JalvaroElevatorObject SeedOwnElevator(JalvaroController c, int id)
        {
            // The map is stored under the chosen id while no elevator has it yet.
            JalvaroDriverFixture.Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypePortMapObject ElevatorObjectID={0} CallTypePort={1}", id, c.CallTypePorts[0]);
            // The elevator gets that same ObjectID and controller c's ports; its name carries both
            // id and tag.
            return (JalvaroElevatorObject)JalvaroDriverFixture.Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroElevatorObject ObjectID={0} Name=JalvaroOwn{0}-{1} ServerIPAddress=127.0.0.1 DatabaseInterfacePort={2} CallTypePort={3} Enabled=true Template=false CommunicationStatus=Offline CardFormatType=Proprietary", id, f.Tag, c.DataExchangePort, c.CallTypePorts[0]);
        }

        [Fact]
        public void Event_under_investigation_synchronizes_the_elevator_its_item_names()
        {
            f.WaitOnline(f.MainElevator);
            using (var c = new JalvaroController(0, new[] { 0 }, null))
            {
                // A random id from 100000 to 899999; the person takes the next number.
                int id = new Random().Next(100000, 900000);
                JalvaroDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel ObjectID={0} Name=Event,Eve FirstName=Eve LastName=Event", id + 1);
                // The row for elevator id lists personnel id + 1, the person seeded just above.
                JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.DataServiceLayer.StoredProcedureRow ProcedureName=dbo.JalvaroWiegandPersonnelRecords @object_id={0} PersonnelId={1} LastName=Event FirstName=Eve CompanyName=Acme ClearanceName=Lobby Batch1=4242 ActivationDateTime=2026-01-01T00:00:00 ExpirationDateTime=2030-06-30T18:00:00 LastModifiedTime=2026-01-01T00:00:00", id, id + 1);
                var elevator = SeedOwnElevator(c, id);
                // Reads the stored elevator again by id until the driver has it online, before the
                // event fires.
                Assert.True(SpinWait.SpinUntil(() => ((JalvaroElevatorObject)Find(typeof(JalvaroElevatorObject), id)).CommunicationStatus == CommunicationStateEnum.Online, Wait), f.Diag());
                // The text declares the event and, on its + line, an action item that runs the
                // synchronization command on this elevator; First takes the event.
                var xfEvent = ServerComponentHost.Seed(new StringReader(string.Format("LanneDex.CrossFire.Common.Objects.XFEvent Name=Sync-{0} ActiveStatus=Inactive\n+ LanneDex.CrossFire.Common.Objects.ActionItem TargetType=BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroCCUREElevatorObject TargetID={1} ActionType={2}", f.Tag, id, typeof(PersonnelSynchronizationCommand).FullName))).First();

                // Setting the event Under_Investigation through UpdateObject on that one field is
                // what fires its action.
                ClientServerConnection.Instance.UpdateObject(xfEvent.ObjectKey, new[] { "ActiveStatus" }, new object[] { LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Under_Investigation });

                // id + 1 is added before the strings are joined: for id 123456 the text must start
                // with 123457 and the name fields.
                var record = c.WaitFor(fr => fr.Port == ControllerPort.DataExchange && fr.Code == (int)FunctionTypes.InsertChangePersonNack && fr.Text.Substring(5).StartsWith(id + 1 + "|Event|Eve|"), Wait);
                Assert.True(record != null, f.Diag());
                // Deleted while its controller still runs, inside the using block.
                ClientServerConnection.Instance.DeleteObject(elevator.ObjectKey);
            }
        }

        [Fact]
        public void Synchronization_of_an_elevator_with_no_personnel_records_completes()
        {
            f.WaitOnline(f.MainElevator);
            using (var c = new JalvaroController(0, new[] { 0 }, null))
            {
                int id = new Random().Next(100000, 900000);
                // No stored-procedure rows exist for this id, so the synchronization has nothing
                // to send.
                var elevator = SeedOwnElevator(c, id);
                Assert.True(SpinWait.SpinUntil(() => ((JalvaroElevatorObject)Find(typeof(JalvaroElevatorObject), id)).CommunicationStatus == CommunicationStateEnum.Online, Wait), f.Diag());

                ClientServerConnection.Instance.Engine.Notify(elevator, new BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs.SynchronizeEventArgs(new[] { id }, PersonnelSyncState.SynchronizingFull), true);

                // Even with nothing to send, the stored status must reach SyncCompleted.
                Assert.True(SpinWait.SpinUntil(() => ((JalvaroElevatorObject)Find(typeof(JalvaroElevatorObject), id)).SynchronizingStatus == PersonnelSyncState.SyncCompleted, Wait), f.Diag());
                ClientServerConnection.Instance.DeleteObject(elevator.ObjectKey);
            }
        }

        [Fact]
        public void Unrestricted_car_zones_of_an_active_schedule_are_allowed_one_packet_each_as_the_elevator_comes_online()
        {
            f.WaitOnline(f.MainElevator);
            using (var c = new JalvaroController(0, new[] { 0 }, null))
            {
                // the matrix is stored before its schedule (so its own creation sends nothing), both before the elevator
                int id = new Random().Next(100000, 900000);
                // The matrix for elevator id points at schedule id + 1, not yet stored; both its
                // ports are c's call-type port.
                JalvaroDriverFixture.Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroUnrestrictedCLMObject ElevatorObjectID={0} ScheduleIndex={1} CallTypeID=Car UnrestrictedLandingMatrixValues=3,5 CallTypePort={2} RedundantCallTypePort={2} Template=false", id, id + 1, c.CallTypePorts[0]);
                // The schedule is stored active under the id the matrix points at.
                JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.Objects.ScheduleTimeZonePair ObjectID={0} Active=true", id + 1);
                // Bringing this elevator online sends the matrix's zones 3 and 5, each in its own
                // call-type frame ending in its Zone_n_Access_Allow text.
                var elevator = SeedOwnElevator(c, id);

                // zone 5 goes out only once the controller has acknowledged zone 3
                foreach (string zone in new[] { "3", "5" })
                    Assert.True(c.WaitFor(fr => fr.Port == ControllerPort.CallType && fr.Text.EndsWith("|Zone_" + zone + "_Access_Allow"), Wait) != null, f.Diag());
                // Deleted while c still runs.
                ClientServerConnection.Instance.DeleteObject(elevator.ObjectKey);
            }
        }

        [Fact]
        public void Live_report_availability_becomes_the_availability_journal_entry_with_or_without_SOM()
        {
            f.WaitOnline(f.MainElevator);
            // Live reports travel over the driver's connection to the live-report port, so the
            // test waits until one is open.
            Assert.True(SpinWait.SpinUntil(() => f.Main.LiveConnections > 0, Wait));
            // Unique per fixture; the journal entries are matched to this report by it.
            string bank = "Bank" + f.Tag;

            f.Main.SendLiveReport("<?xml version=\"1.0\"?><Report><" + bank + "><Availability state=\"SOM\" car=\"A1\" date=\"2026-12-13\" time=\"11:40:00\" som_code=\"7\" som_name=\"FireService\"/></" + bank + "></Report>");
            // An Availability record in SOM state becomes message 237, with the SOM name and code
            // and the car as Number.
            var som = JalvaroDriverFixture.WaitForJournal(j => j.MessageId == 237 && (string)Item(j, "TagBankName") == bank, Wait);
            Assert.True(som != null, f.Diag());
            Assert.Equal("FireService", Item(som, "TagSOMName"));
            Assert.Equal("7", Item(som, "TagSOMCode"));
            Assert.Equal("A1", Item(som, "Number"));

            f.Main.SendLiveReport("<?xml version=\"1.0\"?><Report><" + bank + "><Availability state=\"Normal\" car=\"A2\" date=\"2026-12-13\" time=\"11:41:00\"/></" + bank + "></Report>");
            // A record in Normal state becomes message 236.
            var plain = JalvaroDriverFixture.WaitForJournal(j => j.MessageId == 236 && (string)Item(j, "TagBankName") == bank, Wait);
            Assert.True(plain != null, f.Diag());
            Assert.Equal("A2", Item(plain, "Number"));
        }

        [Theory]
        [InlineData("<Access action=\"Up\" firstname=\"Ann\" lastname=\"Lift\" date=\"2026-12-13\" time=\"11:42:00\" from=\"1\" to=\"2\"/>", "Action", "Up")]
        [InlineData("<Availability state=\"SOM\" car=\"B1\" date=\"2026-12-13\" time=\"11:43:00\" som_code=\"8\" som_name=\"{Fire} Service\"/>", "TagSOMName", "{Fire} Service")]
        public void Live_report_access_events_and_texts_with_braces_are_journalled(string record, string tag, string value)
        {
            f.WaitOnline(f.MainElevator);
            Assert.True(SpinWait.SpinUntil(() => f.Main.LiveConnections > 0, Wait));
            // A fresh bank per case: both cases share the fixture, and one bank would let the
            // second case match the first case's entry.
            string bank = "Bank" + Guid.NewGuid().ToString("N").Substring(0, 8);

            f.Main.SendLiveReport("<?xml version=\"1.0\"?><Report><" + bank + ">" + record + "</" + bank + "></Report>");
            // Matched by bank only, since the two cases journal different message types.
            var entry = JalvaroDriverFixture.WaitForJournal(j => (string)Item(j, "TagBankName") == bank, Wait);
            Assert.True(entry != null, f.Diag());
            // The value, braces included, must come through unchanged.
            Assert.Equal(value, Item(entry, tag));
        }

        private static DataServiceObject Find(Type t, int id)
        {
            // Null when no object has that key or it is not a DataServiceObject.
            return ClientServerConnection.Instance.FindObject(new LanneDex.CrossFire.Common.Core.ObjectKey(t, id)) as DataServiceObject;
        }

        /// <summary>A cardholder in a personnel group mapped to a call type at a door of the main elevator.</summary>
        private int[] SeedCallType(CallType callType, bool inGroup)
        {
            // The door id is random and the group id is the next number; the cardholder's name
            // carries the door id to stay unique.
            int door = new Random().Next(100000, 900000);
            int group = door + 1;
            var person = JalvaroDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel Name=Card{0},Jane FirstName=Jane LastName=Card{0}", door);
            // The terminal is named T plus the door id and belongs to the main elevator, on its
            // first call-type port.
            var terminal = JalvaroDriverFixture.Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypeObject Name=T{0} DoorID={0} ElevatorObjectID={1} ElevatorGuid={2} CallTypePort={3}", door, f.MainElevator.ObjectID, f.MainElevator.GUID, f.Main.CallTypePorts[0]);
            // Ties the terminal's call type to members of the group.
            JalvaroDriverFixture.Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroCallTypeMapObject JalvaroCallTypeObjectID={0} CallTypeID={1} PersonalGroupID={2}", terminal.ObjectID, callType, group);
            // Only with inGroup is the cardholder a member, the case in which the tests expect a
            // call.
            if (inGroup) JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.Objects.GroupMember GroupID={0} TargetObjectID={1}", group, person.ObjectID);
            // Door id first, personnel id second, as callers index it.
            return new[] { door, person.ObjectID };
        }

        private static void SwipeCard(int personnelId, int door, DateTime when)
        {
            var person = Find(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), personnelId);
            var doorObject = new CoreDevice { ObjectID = door, Name = "Door" + door };
            // A CardValid event with the cardholder as primary object and a door device with the
            // given id as secondary; MessageTime lets a test date a swipe in the past.
            ClientServerConnection.Instance.Engine.Notify(new CoreDSO(person), new LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs
            {
                MessageType = "CardValid", MessageTime = when, StateCode = "1", SecondaryObject = new CoreDSO(doorObject),
            }, true);
        }

        [Fact]
        public void Card_admitted_at_a_reader_sends_the_call_by_id_for_the_cards_terminal()
        {
            f.WaitOnline(f.MainElevator);
            var ids = SeedCallType(CallType.CallByID, true);

            SwipeCard(ids[1], ids[0], DateTime.UtcNow);

            var call = f.Main.WaitFor(fr => fr.Port == ControllerPort.CallType && fr.Text.Contains("T" + ids[0] + "|"), Wait);
            Assert.True(call != null, f.Diag());
            // The call uses the CallbyIDWithNack code.
            Assert.Equal((int)CallByTypes.CallbyIDWithNack, call.Code);
            // After the header: the terminal name and the personnel id, each closed by a pipe.
            Assert.Equal("T" + ids[0] + "|" + ids[1] + "|", call.Text.Substring(5));
            // Journal message 224 names the terminal the call went to.
            Assert.NotNull(JalvaroDriverFixture.WaitForJournal(j => j.MessageId == 224 && (string)Item(j, "TagTerminalID") == "T" + ids[0], Wait));
        }

        [Fact]
        public void Card_of_a_cardholder_outside_the_call_types_group_or_swiped_long_ago_sends_no_call()
        {
            f.WaitOnline(f.MainElevator);
            var outside = SeedCallType(CallType.CallByID, false);
            var old = SeedCallType(CallType.CallByID, true);

            SwipeCard(outside[1], outside[0], DateTime.UtcNow);
            // Dated ten minutes back; the test expects no call for it.
            SwipeCard(old[1], old[0], DateTime.UtcNow - TimeSpan.FromMinutes(10));
            // A later valid swipe goes out, so the two before it had their turn in the queue.
            var later = SeedCallType(CallType.CallByID, true);
            SwipeCard(later[1], later[0], DateTime.UtcNow);

            Assert.NotNull(f.Main.WaitFor(fr => fr.Port == ControllerPort.CallType && fr.Text.Contains("T" + later[0] + "|"), Wait));
            // Neither earlier terminal appears in any frame the controller received.
            Assert.DoesNotContain(f.Main.Received, fr => fr.Text.Contains("T" + outside[0] + "|") || fr.Text.Contains("T" + old[0] + "|"));
        }

        [Fact]
        public void Clearance_landing_matrix_saved_in_073s_editor_sends_the_zone_access_of_its_cardholders()
        {
            f.WaitOnline(f.MainElevator);
            int es = f.MainElevator.ObjectID;
            var schedule = JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.Objects.ScheduleTimeZonePair Name=Zones-{0} Active=true", f.Tag);
            var person = JalvaroDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel Name=Zone{0},Ann", f.Tag);
            var clearance = JalvaroDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Clearance Name=Zones-{0}", f.Tag);
            // Links the clearance and the active schedule to the main elevator, with zone 1 set.
            var clm = JalvaroDriverFixture.Seed("BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroCCUREClearanceLandingMatrix Name=CLM-{0} ClearanceIndex={1} ScheduleIndex={2} ElevatorObjectID={3} LandingMatrixValues=1 Template=false", f.Tag, clearance.ObjectID, schedule.ObjectID, es);
            // then the database's zones for the schedule's cardholders (the stand-in data service answers from its rows), so the
            // matrix's creation sent none
            JalvaroDriverFixture.Seed("LanneDex.CrossFire.Common.DataServiceLayer.StoredProcedureRow ProcedureName=dbo.JalvaroFetchZoneNumberBasedOnActiveSchedules @elevator_object_id={0} @schedule_index={1} PersonnelID={2} ActiveList=1,3", es, schedule.ObjectID, person.ObjectID);

            // Opens the matrix's client component on the selected matrix.
            var host = new ClientComponentHost(typeof(BRAVEBEX.Enterprise.Client.Jalvaro.JalvaroClearanceLandingMatrixClientComponent).FullName);
            host.Select(clm);
            // Run with the edit menu id returns the editor form; disposing it closes the editor
            // after saving.
            using (var form = (LanneDex.CrossFire.Client.ClientComponentsFramework.ClientComponentForm)host.Run(LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor.MenuID))
            {
                // zone 3, the third box of the first row
                ((System.Windows.Forms.DataGridView)form.Controls.Find("dataGridViewLandingMatrix", true).Single()).Rows[0].Cells[2].Value = true;
                // The change reaches the driver only once the save succeeds.
                Assert.True(form.Save());
            }

            // A SetZoneAccess frame for the cardholder with the allowed zones of the seeded row,
            // then Always.
            var zones = f.Main.WaitFor(fr => fr.Port == ControllerPort.DataExchange && fr.Code == (int)FunctionTypes.SetZoneAccess && fr.Text.Contains(person.ObjectID + "|1,3|Always|"), Wait);
            Assert.True(zones != null, f.Diag());
            // With 16 zones from 1, set on the main elevator, the denied list is every zone but 1
            // and 3, 14 numbers, then None.
            Assert.EndsWith("|1,3|Always|2,4,5,6,7,8,9,10,11,12,13,14,15,16|None|", zones.Text);
        }

        [Fact]
        public void Emergency_recall_on_and_off_send_their_texts_on_the_call_type_port_and_set_the_recall_status()
        {
            f.WaitOnline(f.MainElevator);
            int id = f.MainElevator.ObjectID;

            // The last argument selects recall on (true) or off (false); the texts carry the tag
            // so only this test's frames match.
            ClientServerConnection.Instance.Engine.Notify(f.MainElevator, new BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs.EmergencyCommandEventArgs(id, "RECALL-ON-" + f.Tag, "RECALL-OFF-" + f.Tag, true), true);
            var on = f.Main.WaitFor(fr => fr.Port == ControllerPort.CallType && fr.Text.EndsWith("|RECALL-ON-" + f.Tag + "|"), Wait);
            Assert.True(on != null, f.Diag());
            // The recall text goes out with the CallbyIDWithNack code.
            Assert.Equal((int)CallByTypes.CallbyIDWithNack, on.Code);
            // The stored elevator's recall status follows the command; off is checked the same way
            // below.
            Assert.True(SpinWait.SpinUntil(() => ((JalvaroElevatorObject)Find(typeof(JalvaroElevatorObject), id)).EmergencyReCallStatus == EmergencyReCallStateEnum.On, Wait));

            ClientServerConnection.Instance.Engine.Notify(f.MainElevator, new BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs.EmergencyCommandEventArgs(id, "RECALL-ON-" + f.Tag, "RECALL-OFF-" + f.Tag, false), true);
            Assert.NotNull(f.Main.WaitFor(fr => fr.Port == ControllerPort.CallType && fr.Text.EndsWith("|RECALL-OFF-" + f.Tag + "|"), Wait));
            Assert.True(SpinWait.SpinUntil(() => ((JalvaroElevatorObject)Find(typeof(JalvaroElevatorObject), id)).EmergencyReCallStatus == EmergencyReCallStateEnum.Off, Wait));
        }
    }
}
