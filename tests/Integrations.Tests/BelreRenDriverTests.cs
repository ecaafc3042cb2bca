/*
 * Integration tests that run one ElleTia driver inside ServerComponentHost and exercise it through
 * simulated elevator-system endpoints (BelreRenES) on loopback UDP. The fixture first picks free
 * ports and writes them, with short timings, into the static AppConfigReader settings. It then
 * creates the group-1 endpoint, whose own ports are read back into the settings, seeds the stored
 * objects, and only then starts the host, so the driver starts against a complete configuration
 * and data set. Each test acts through ClientServerConnection, frames sent from an endpoint, or
 * journal and notification calls. It then polls the endpoint's received frames or the process-wide
 * Journaling.Sent list until a match appears or a ten-second wait runs out. All tests share the
 * fixture, the driver and those statics, and the collection runs them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BelreRenESDevice;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages;
using BRAVEBEX.Elevator.BelreRen.ProtocolMessages.TKMessages;
using BRAVEBEX.Elevator.ServerComponent.ElleTia;
using Host;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>One ElleTia driver for the class (its state is process-wide and its caches load once a process),
    /// started through the stand-in host as 007 starts it, over a seeded ES object (group 1 on 127.0.0.1, so the
    /// 192.168.0.1 fallback is never taken) with the ES stand-in on 127.0.0.1; the UDP ports are free ones.</summary>
    public class BelreRenDriverFixture : IDisposable
    {
        /// <summary>
        /// Endpoint for group 1, paired with Main; most tests send frames from it and read the
        /// driver's frames from its Received list.
        /// </summary>
        public readonly BelreRenES ES;
        /// <summary>
        /// Endpoint for group 2, paired with Lost; its heartbeats keep Lost online until a test
        /// switches them off.
        /// </summary>
        public readonly BelreRenES Quiet;
        /// <summary>
        /// Endpoint for group 3, paired with LateES; it is built with heartbeats off, so LateES
        /// stays offline until a test turns them on.
        /// </summary>
        public readonly BelreRenES Late;
        /// <summary>
        /// Stored ES objects for groups 1, 2 and 3, as returned by SeedES, used for name matching,
        /// GUIDs and ObjectIDs.
        /// </summary>
        public readonly DataServiceObject Main, Lost, LateES;
        public readonly ServerComponentHost Host = new ServerComponentHost();
        /// <summary>
        /// The first eight hex digits of a new GUID are appended to every seeded name, so journal
        /// entries can be matched by a name unique to this fixture.
        /// </summary>
        public readonly string Tag = System.Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Binding to port 0 on loopback makes the OS assign an unused port; the port number is
        /// read back and the socket is released when the using block ends.
        /// </summary>
        private static int FreeUdpPort()
        {
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) return ((IPEndPoint)u.Client.LocalEndPoint).Port;
        }

        public BelreRenDriverFixture()
        {
            // The two ports are taken one after the other: the driver listens for ES heartbeats on
            // the first and incoming messages on the second, and every endpoint is built with
            // both.
            int esHeartBeatPort = FreeUdpPort(), incomingPort = FreeUdpPort();
            // The settings the driver reads its ports and timings from (AppConfigReader, from its configuration).
            AppConfigReader.ESHeartBeatUnicastUDPPort = esHeartBeatPort;
            AppConfigReader.IncomingMessagesUDPPort = incomingPort;
            // Short timings keep the tests inside their ten-second waits: heartbeats every 200 ms,
            // an ES counted silent after 1000 ms, and an unanswered frame resent twice at 300 ms,
            // so three sends come in about a second.
            AppConfigReader.ESHeartbeatIntervalinMiliseconds = 200;
            AppConfigReader.ESHeartbeatTimeoutinMiliseconds = 1000;
            AppConfigReader.RetryTimeOutMilliseconds = 300;
            AppConfigReader.NumberOfRetries = 2;
            // The endpoint must exist before the next two settings, which take the
            // server-heartbeat and outgoing ports it exposes; the driver's frames to every group
            // therefore arrive at this one endpoint.
            ES = new BelreRenES(1, esHeartBeatPort, incomingPort, 0, 0);
            AppConfigReader.SSHeartBeatBroadcastUDPPort = ES.ServerHeartBeatPort;
            AppConfigReader.OutgoingMessagesUDPPort = ES.OutgoingPort;

            // The object assemblies load before the seed names their types.
            GC.KeepAlive(new[] { typeof(BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelES), typeof(BRAVEBEX.Enterprise.Client.CCUREElevatorJournalMessageType.JournalElevatorMessageType), typeof(BRAVEBEX.Enterprise.Common.CCUREElevatorJournalHelper.ElevatorMessage), typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel) });
            // Global settings with CommunicationMode Broadcast, created once per fixture under a
            // tagged name.
            Seed("BRAVEBEX.Enterprise.Objects.LanlaVel.TKECCUREGlobalSettings Name=TK-{0} CommunicationMode=Broadcast Template=false", Tag);
            Main = SeedES("ES1-" + Tag, 1);
            Lost = SeedES("ES2-" + Tag, 2);
            LateES = SeedES("ES3-" + Tag, 3);
            // Quiet shares both ports with ES and differs only in its group number, 2.
            Quiet = new BelreRenES(2, esHeartBeatPort, incomingPort, 0, 0);
            // The third ES stays silent until a test brings it online.
            Late = new BelreRenES(3, esHeartBeatPort, incomingPort, 0, 0) { HeartbeatsOn = false };
            // The credentials, cardholders and their clearances the driver caches at start come from its stored
            // procedure, which the stand-in host answers from the stored objects: a cardholder with an active credential
            // (PIN 1234) and one whose credential is lost (PIN 5678), both holding clearance PinClearance.
            Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel ObjectID={0} Name=Holder-{1}", PinHolder, Tag);
            Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel ObjectID={0} Name=Loser-{1}", LostHolder, Tag);
            Seed("LanneDex.NextGen.Common.SecurityObjects.Credential ObjectID=8861 PersonnelID={0} PIN=1234 Active=true ActivationDateTime=2020-01-01 ExpirationDateTime=2099-01-01", PinHolder);
            Seed("LanneDex.NextGen.Common.SecurityObjects.Credential ObjectID=40861 PersonnelID={0} PIN=5678 Lost=true Active=true ActivationDateTime=2020-01-01 ExpirationDateTime=2099-01-01", LostHolder);
            // Both cardholders get a PersonnelClearancePair with PinClearance, so the PIN test can
            // separate a lost credential from a missing clearance.
            foreach (int holder in new[] { PinHolder, LostHolder })
                Seed("LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePair PersonnelID={0} ClearanceID={1}", holder, PinClearance);
            // The host starts last, so the caches the driver loads at start already contain every
            // object seeded above.
            Host.Start(typeof(ElleTia).FullName, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Fixed IDs let tests compare the user ID the driver sends in a CardSwipe frame (bytes
        /// 14-17) against a known value.
        /// </summary>
        public const int PinHolder = 90001, LostHolder = 90002, PinClearance = 90010;

        public static DataServiceObject SeedES(string name, int group)
        {
            return Seed("BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelES Name={0} GroupID={1} ServerIPAddress=127.0.0.1 ServerIPAddressSubnetMask=255.255.255.255 Enabled=true Template=false CommunicationStatus=Off", name, group);
        }

        /// <summary>
        /// Formatting uses the invariant culture, so numbers and dates in a line are written the
        /// same under any locale. Single throws unless the line yields exactly one object, so a
        /// line passed here must describe one object with no children.
        /// </summary>
        public static DataServiceObject Seed(string line, params object[] args)
        {
            return ServerComponentHost.Seed(new StringReader(string.Format(System.Globalization.CultureInfo.InvariantCulture, line, args))).Single();
        }

        /// <summary>
        /// The do-while checks at least once, even with a zero timeout, then polls every 20 ms
        /// until the deadline and returns null on timeout. Journaling.Sent accumulates over all
        /// tests, so match must pick out this test's entry, usually by a tagged name.
        /// </summary>
        public static Journaling WaitForJournal(Func<Journaling, bool> match, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            do
            {
                var j = Journaling.Sent.FirstOrDefault(match);
                if (j != null) return j;
                Thread.Sleep(20);
            } while (DateTime.UtcNow < end);
            return null;
        }

        /// <summary>
        /// Builds the assertion message shown on failure: communication status and master IP of
        /// Main and Lost, heartbeat counts at ES and Quiet, the newest 20 error-log entries, the
        /// first 20 non-heartbeat frames at ES, and the newest 20 journal entries.
        /// </summary>
        public string Diag()
        {
            // Reads the live object through the client connection; "none" covers both an object
            // that is not found and one of another type.
            Func<DataServiceObject, string> st = o => { var e = ClientServerConnection.Instance.FindObject(o.ObjectKey) as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES; return e == null ? "none" : e.CommunicationStatus + "/" + e.MasterIPAddress; };
            return "\nES: " + st(Main) + " " + st(Lost) + " server heartbeats at ES1 " + ES.Received.Count(r => r.HeartBeat) + ", at ES2 " + Quiet.Received.Count(r => r.HeartBeat) +
                   "\nERR: " + string.Join("\n", LanneDex.CrossFire.Common.Core.ErrorLogger.Entries.Select(e => e.Value).Reverse().Take(20)) +
                   "\nFRAMES: " + string.Join("; ", ES.Received.Where(f => !f.HeartBeat).Select(x => x.ToString()).Take(20)) +
                   "\nJOURNAL: " + string.Join("; ", Journaling.Sent.Select(j => j.MessageId + ":" + j.PrimaryObjectName + ":" + j.Text).Reverse().Take(20));
        }

        /// <summary>
        /// The host is disposed before the three endpoints.
        /// </summary>
        public void Dispose()
        {
            Host.Dispose();
            ES.Dispose();
            Quiet.Dispose();
            Late.Dispose();
        }

        /// <summary>
        /// The cast throws InvalidCastException when the object is not a BelreRenES, for example a
        /// floor or a kiosk.
        /// </summary>
        public Guid EsGuid(DataServiceObject es) { return ((BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES)es).GUID; }

        /// <summary>Waits until the ES's online entry is journaled.</summary>
        public void WaitOnline(DataServiceObject es)
        {
            // An entry ending in "is Online" for the ES's name from any earlier test also
            // satisfies this, so it returns at once for an ES that has already come online.
            Assert.True(WaitForJournal(j => j.PrimaryObjectName == es.Name && (j.Text ?? "").EndsWith("is Online"), TimeSpan.FromSeconds(10)) != null, Diag());
        }

        /// <summary>A landing of the ES and a kiosk on it (connected, behind door doorId, with this default landing matrix if
        /// given): (floor, kiosk).</summary>
        public Tuple<DataServiceObject, DataServiceObject> SeedKiosk(DataServiceObject es, int group, int landing, int kiosk, int doorId, int? defaultLandingMatrixId = null)
        {
            // The floor is named L{landing}-{Tag} and is tied to the ES by both its GUID and its
            // ObjectID.
            var floor = Seed("BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor Name=L{0}-{1} LandingIndex={0} ElevatorGUID={2} ElevatorObjectID={3} Template=false", landing, Tag, EsGuid(es), es.ObjectID);
            // KioskIndex packs the group into the top byte: group 1, kiosk 31 gives 1 << 24 | 31 =
            // 16777216 + 31 = 16777247. Shift binds tighter than OR, so no parentheses are needed.
            // DefaultLandingMatrixID is appended only when an ID is given; otherwise argument 8 is
            // passed but never formatted.
            var k = Seed("BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelKiosk Name=K{0}-{1} KioskIndex={2} ElevatorGUID={3} ElevatorObjectID={4} LandingGUID={5} LandingObjectID={6} DoorID={7} Enabled=true Template=false CommunicationStatus=Connected"
                + (defaultLandingMatrixId != null ? " DefaultLandingMatrixID={8}" : ""),
                kiosk, Tag, group << 24 | kiosk, EsGuid(es), es.ObjectID, ((BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESFloor)floor).GUID, floor.ObjectID, doorId, defaultLandingMatrixId);
            return Tuple.Create(floor, k);
        }
    }

    /// <summary>
    /// With parallelization disabled, tests in this collection never run at the same time, which
    /// they need because they share one driver, the static AppConfigReader settings and the journal
    /// list.
    /// </summary>
    [CollectionDefinition("BelreRen driver", DisableParallelization = true)]
    public class BelreRenDriverCollection { }

    [Collection("BelreRen driver")]
    public class BelreRenDriverTests : IClassFixture<BelreRenDriverFixture>
    {
        private readonly BelreRenDriverFixture f;
        /// <summary>
        /// xUnit passes in the single fixture instance built for this class.
        /// </summary>
        public BelreRenDriverTests(BelreRenDriverFixture fixture) { f = fixture; }

        /// <summary>
        /// Upper bound for every poll of frames or journal entries.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void ES_heartbeats_bring_it_online_and_silence_takes_it_offline()
        {
            // Lost is served by Quiet (group 2), so its state changes only through Quiet's
            // heartbeats.
            string name = f.Lost.Name;
            var online = BelreRenDriverFixture.WaitForJournal(j => j.PrimaryObjectName == name && (j.Text ?? "").EndsWith("is Online"), Wait);
            Assert.True(online != null, f.Diag());

            // Quiet's heartbeats stay off for the rest of the run, so Lost remains offline for any
            // test that runs later.
            f.Quiet.HeartbeatsOn = false;

            var offline = BelreRenDriverFixture.WaitForJournal(j => j.PrimaryObjectName == name && (j.Text ?? "").EndsWith("is Offline"), Wait);
            Assert.True(offline != null, f.Diag());
            // Besides the journal entry, the live ES object must show CommunicationStatus Off.
            Assert.Equal(CommunicationStateEnum.Off, ((BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES)ClientServerConnection.Instance.FindObject(f.Lost.ObjectKey)).CommunicationStatus);
        }

        [Fact]
        public void ES_moved_to_another_group_goes_offline_and_comes_back_online_with_that_groups_ES()
        {
            // Two extra endpoints for groups 4 and 5 on the shared ports; they are disposed when
            // the test ends.
            using (new BelreRenES(4, AppConfigReader.ESHeartBeatUnicastUDPPort, AppConfigReader.IncomingMessagesUDPPort, 0, 0))
            using (new BelreRenES(5, AppConfigReader.ESHeartBeatUnicastUDPPort, AppConfigReader.IncomingMessagesUDPPort, 0, 0))
            {
                var es = BelreRenDriverFixture.SeedES("ES4-" + f.Tag, 4);
                f.WaitOnline(es);
                // Moving ES4 to group 5 while it is online should take it offline and then back
                // online through group 5's heartbeats.
                ClientServerConnection.Instance.UpdateObject(es.ObjectKey, new[] { "GroupID" }, new object[] { 5 });
                Assert.True(BelreRenDriverFixture.WaitForJournal(j => j.PrimaryObjectName == es.Name && (j.Text ?? "").EndsWith("is Offline"), Wait) != null, f.Diag());
                // Exactly two "is Online" entries are expected: the one from before the move and
                // one after it.
                Func<bool> backOnline = () => Journaling.Sent.Count(j => j.PrimaryObjectName == es.Name && (j.Text ?? "").EndsWith("is Online")) == 2;
                // Polls every 20 ms until the second entry appears or the wait ends.
                for (DateTime end = DateTime.UtcNow + Wait; !backOnline() && DateTime.UtcNow < end; ) Thread.Sleep(20);
                Assert.True(backOnline(), f.Diag());
                // The live object must end with CommunicationStatus On.
                Assert.Equal(CommunicationStateEnum.On, ((BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES)ClientServerConnection.Instance.FindObject(es.ObjectKey)).CommunicationStatus);
            }
        }

        [Fact]
        public void ES_added_while_heartbeats_run_keeps_the_running_heartbeat_timer()
        {
            // Heartbeats are already running once Main is online; the private static flag is then
            // reset by reflection, where a renamed field would make GetField return null and
            // SetValue throw.
            f.WaitOnline(f.Main);
            // the state ReInitializeHeartBeat leaves when neither of its mode branches completes
            typeof(BelreRenServerBusinessLogic).GetField("_heartbeatInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            // An ES for group 6, which has no endpoint, is added while the flag is false; ES must
            // keep receiving server heartbeats afterwards.
            var es = BelreRenDriverFixture.SeedES("ES6-" + f.Tag, 6);
            try
            {
                // Two one-second windows: the heartbeat count taken after the first must grow
                // during the second.
                Thread.Sleep(1000);
                int heartbeats = f.ES.Received.Count(r => r.HeartBeat);
                Thread.Sleep(1000);
                Assert.True(f.ES.Received.Count(r => r.HeartBeat) > heartbeats, f.Diag());
            }
            finally
            {
                // The group-6 ES is deleted even when the assert fails, so later tests do not see
                // it.
                ClientServerConnection.Instance.DeleteObject(es.ObjectKey);
            }
        }

        [Fact]
        public void ES_status_frame_naming_a_new_landing_and_kiosk_creates_their_objects()
        {
            f.WaitOnline(f.Main);
            Guid es = f.EsGuid(f.Main);
            // Group 1, kiosk 21: 16777216 + 21 = 16777237.
            uint kioskIndex = 1u << 24 | 21;
            // The first argument is the landing index, 21, which the floor lookup below matches.
            uint packet = f.ES.SendStatus(21, 2, 2, kioskIndex, 2);

            // The reply is found as a non-heartbeat frame of AckNak size carrying the same packet
            // ID.
            var ack = f.ES.WaitFor(r => !r.HeartBeat && r.Bytes.Length == AckNak.Size && r.PacketID == packet, Wait);
            Assert.True(ack != null, f.Diag());
            // The test reads the error code from byte 6 of the reply.
            Assert.Equal((byte)TKErrorCodes.NO_ERROR, ack.Bytes[6]);
            // New landings and kiosks are written together once the discovery burst is over (5 s).
            BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk kiosk = null;
            // Polls up to 15 s because creation waits for the discovery burst to end; the
            // assignment inside the lambda keeps the found kiosk for the checks below.
            Assert.True(SpinWait.SpinUntil(() => (kiosk = Find<BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk>("KioskIndex = ?", (int)kioskIndex)) != null, TimeSpan.FromSeconds(15)), f.Diag());
            // The floor is looked up by landing index and the ES's GUID, and the kiosk must point
            // to it.
            var floor = Find<BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESFloor>("LandingIndex = ? AND ElevatorGUID = ?", 21, es);
            Assert.NotNull(floor);
            Assert.Equal(floor.GUID, kiosk.LandingGUID);
            Assert.Equal(es, kiosk.ElevatorGUID);
            Assert.Equal("Kiosk_1.21.2.R", kiosk.Name);
            Assert.Equal(CommunicationStateEnum.Connected, kiosk.CommunicationStatus);
        }

        [Fact]
        public void Frame_out_of_range_is_refused_and_creates_nothing()
        {
            f.WaitOnline(f.Main);
            uint kioskIndex = 1u << 24 | 22;
            // Landing 200 is expected to be refused with OUT_OF_RANGE.
            uint packet = f.ES.SendStatus(200, 1, 1, kioskIndex, 2);

            var nak = f.ES.WaitFor(r => !r.HeartBeat && r.Bytes.Length == AckNak.Size && r.PacketID == packet, Wait);
            Assert.True(nak != null, f.Diag());
            Assert.Equal((byte)TKErrorCodes.OUT_OF_RANGE, nak.Bytes[6]);
            // The lookup covers every ES, so no floor with landing 200 may exist anywhere.
            Assert.Null(Find<BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESFloor>("LandingIndex = ?", 200));
        }

        [Fact]
        public void Card_admitted_at_a_kiosk_reader_sends_the_card_swipe_to_the_ES()
        {
            f.WaitOnline(f.Main);
            // Random.Next(800) returns 0 to 799, so the door ID falls between 7100 and 7899.
            int door = 7100 + new Random().Next(800);
            // The kiosk sits on landing 31 of Main, behind the chosen door.
            f.SeedKiosk(f.Main, 1, 31, 31, door);
            var person = BelreRenDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel Name=Rider-{0} FirstName=Jane LastName=Doe", f.Tag);
            // An in-memory door object carrying only the ID and a name, used as the secondary
            // object of the event.
            var doorObject = new CoreDevice { ObjectID = door, Name = "Door" + door };
            Thread.Sleep(300); // the kiosk reaches the driver's live cache

            // A CardAccessOk event for the person at that door is fed to the engine, as if a
            // reader had admitted the card.
            ClientServerConnection.Instance.Engine.Notify(new CoreDSO(person), new LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs
            {
                MessageType = "CardAccessOk", MessageTime = DateTime.UtcNow, StateCode = "1", SecondaryObject = new CoreDSO(doorObject),
            }, true);

            uint kioskIndex = 1u << 24 | 31;
            // The test reads the kiosk index from bytes 10-13 of a CardSwipe frame; 16777216 + 31
            // = 16777247.
            var swipe = f.ES.WaitFor(r => r.Command == TKCommands.CardSwipe && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex, Wait);
            Assert.True(swipe != null, f.Diag());
            var message = new CardSwipe();
            message.DeSerialize(swipe.Bytes);
            // The swipe must carry the person's ObjectID as UserID and SwipeValidity 0.
            Assert.Equal((uint)person.ObjectID, message.UserID);
            Assert.Equal(0, message.SwipeValidity);
        }

        [Fact]
        public void Floor_secured_by_a_manual_action_sends_the_locked_landing_which_is_retried_then_given_up()
        {
            // Landing 3 and kiosk 3 of LateES (group 3) with door 0; LateES is still offline at
            // this point.
            var seeded = f.SeedKiosk(f.LateES, 3, 3, 3, 0);
            // The ManualAction is stored already Executing; the item below links to it through
            // SourceType and SourceID.
            var action = BelreRenDriverFixture.Seed("LanneDex.CrossFire.Common.Objects.ManualAction Name=Lock-{0} Status=Executing", f.Tag);
            var item = new ActionItem
            {
                TargetType = typeof(BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor), TargetID = seeded.Item1.ObjectID,
                ActionType = typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESSecureCommand).FullName,
            };
            item["SourceType"] = typeof(LanneDex.CrossFire.Common.Objects.ManualAction).FullName;
            item["SourceID"] = action.ObjectID.ToString(System.Globalization.CultureInfo.InvariantCulture);
            // The item is persisted on its own, before LateES comes online.
            ClientServerConnection.Instance.PersistObject(item);
            // Group 3, kiosk 3: 3 << 24 = 50331648, plus 3 = 50331651.
            uint kioskIndex = 3u << 24 | 3;
            // With Silent set, the endpoint leaves the configuration frames unanswered, so the
            // resends can be counted.
            f.ES.Silent = true;
            try
            {
                // Active manual actions are applied when an ES comes online.
                f.Late.HeartbeatsOn = true;
                // Waits for LateES's online entry.
                f.WaitOnline(f.LateES);

                var config = f.ES.WaitFor(r => r.Command == TKCommands.ESConfiguration && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex, Wait);
                Assert.True(config != null, f.Diag());
                var message = new ESConfiguration();
                message.DeSerialize(config.Bytes);
                // Landing 3 secured: bit 2 of the front (byte 0) and of the rear half (byte 16).
                Assert.Equal(0x04, message.LandingMatrix[0] & 0x04);
                // Byte 16 is the start of the rear half of the 32-byte matrix.
                Assert.Equal(0x04, message.LandingMatrix[16] & 0x04);
                // Unanswered, it is sent again NumberOfRetries (2) times, then given up.
                Assert.True(SpinWait.SpinUntil(() => f.ES.Received.Count(r => r.PacketID == config.PacketID && r.Command == TKCommands.ESConfiguration) >= 3, Wait), f.Diag());
                // After a further second no fourth send may appear, showing that the packet was
                // given up.
                Thread.Sleep(1000);
                Assert.Equal(3, f.ES.Received.Count(r => r.PacketID == config.PacketID && r.Command == TKCommands.ESConfiguration));
            }
            finally
            {
                // Silent is cleared even on failure, so later tests get their replies.
                f.ES.Silent = false;
            }
        }

        [Fact]
        public void Floor_secured_by_an_operators_manual_action_while_the_ES_is_online_sends_the_locked_landing()
        {
            f.WaitOnline(f.Main);
            // Landing 5, kiosk 45 on Main, with door 0 and no default matrix.
            var floor = f.SeedKiosk(f.Main, 1, 5, 45, 0).Item1;
            var action = new ManualAction { Name = "Lock5-" + f.Tag, Status = ManualActionStatus.Pending };
            action.Container.Add(new ActionItem { TargetType = typeof(BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor), TargetID = floor.ObjectID, ActionType = typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESSecureCommand).FullName });
            ClientServerConnection.Instance.PersistObject(action);
            Thread.Sleep(300); // the kiosk reaches the driver's live cache

            // The host's action engine runs it.
            DateTime start = DateTime.UtcNow;
            // Frames sent before the Status change are excluded by the r.At >= start filter below.
            ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.Executing });
            try
            {
                // Group 1, kiosk 45: 16777216 + 45 = 16777261.
                var config = f.ES.WaitFor(r => r.At >= start && r.Command == TKCommands.ESConfiguration && BitConverter.ToUInt32(r.Bytes, 10) == (1u << 24 | 45), Wait);
                Assert.True(config != null, f.Diag());
                var message = new ESConfiguration();
                message.DeSerialize(config.Bytes);
                // Landing 5 secured: bit 4 of the front (byte 0) and of the rear half (byte 16).
                Assert.Equal(0x10, message.LandingMatrix[0] & 0x10);
                // A landing n maps to bit n - 1: landing 5 gives bit 4, so 1 << 4 = 0x10.
                Assert.Equal(0x10, message.LandingMatrix[16] & 0x10);
                // the manual action's entry (015's, handed to the client interface engine) is listed in the journal
                Assert.True(BelreRenDriverFixture.WaitForJournal(j => j.PrimaryObjectName == action.Name && j.MessageId == (int)LanneDex.CrossFire.Common.Shared.JournalLogActionCode.FloorSetSecure, Wait) != null, f.Diag());
            }
            finally
            {
                // The action is set to Canceled even when an assert fails.
                ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.Canceled });
            }
        }

        [Fact]
        public void PIN_at_a_kiosk_is_admitted_by_an_active_credential_with_clearance_and_rejected_when_lost_and_journaled()
        {
            f.WaitOnline(f.Main);
            // Landing 51, kiosk 51 on Main.
            var seeded = f.SeedKiosk(f.Main, 1, 51, 51, 0);
            // An active TimeSpec used as the schedule of the clearance map below.
            var schedule = BelreRenDriverFixture.Seed("LanneDex.CrossFire.Common.Objects.TimeSpec Name=Always-{0} Active=true Template=false", f.Tag);
            // The map grants PinClearance at this kiosk under that schedule; both seeded
            // cardholders hold this clearance.
            BelreRenDriverFixture.Seed("BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKDecClearanceMapObject KioskObjectID={0} ClearanceObjectID={1} ScheduleID={2}", seeded.Item2.ObjectID, BelreRenDriverFixture.PinClearance, schedule.ObjectID);
            Thread.Sleep(300); // the kiosk and its clearance map reach the driver's live caches
            uint kioskIndex = 1u << 24 | 51;
            string kioskName = seeded.Item2.Name;

            // PIN 1234 belongs to the active credential of PinHolder.
            f.ES.SendPin(51, 1, 1, kioskIndex, "1234");
            var admitted = BelreRenDriverFixture.WaitForJournal(j => j.LogType == typeof(LanneDex.NextGen.Common.LogMessageFormats.CardAdmitted) && j.SecondaryObjectName == kioskName, Wait);
            Assert.True(admitted != null, f.Diag());
            Assert.Equal("Holder-" + f.Tag, admitted.PrimaryObjectName);
            // The reply must carry PinHolder's ID in bytes 14-17 and, read below, validity 0 in
            // byte 18.
            var allow = f.ES.WaitFor(r => r.Command == TKCommands.CardSwipe && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex && BitConverter.ToUInt32(r.Bytes, 14) == BelreRenDriverFixture.PinHolder, Wait);
            Assert.True(allow != null, f.Diag());
            Assert.Equal(0, allow.Bytes[18]);

            // PIN 5678 belongs to LostHolder's credential, which is flagged Lost.
            f.ES.SendPin(51, 1, 1, kioskIndex, "5678");
            var rejected = BelreRenDriverFixture.WaitForJournal(j => j.LogType == typeof(LanneDex.NextGen.Common.LogMessageFormats.CardRejected) && j.SecondaryObjectName == kioskName, Wait);
            Assert.True(rejected != null, f.Diag());
            Assert.Equal("Loser-" + f.Tag, rejected.PrimaryObjectName);
            // LastOrDefault takes the last RejectCode item if more than one is listed.
            Assert.Equal("CredentialLost", rejected.MessageItems.Where(i => i.Key == "RejectCode").Select(i => i.Value as string).LastOrDefault());
            var deny = f.ES.WaitFor(r => r.Command == TKCommands.CardSwipe && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex && BitConverter.ToUInt32(r.Bytes, 14) == BelreRenDriverFixture.LostHolder, Wait);
            Assert.True(deny != null, f.Diag());
            // Validity 1 in byte 18 marks the refusal.
            Assert.Equal(1, deny.Bytes[18]);
        }

        [Fact]
        public void Cardholder_added_while_running_is_admitted_by_PIN_and_a_PIN_changed_replaces_the_old_one()
        {
            f.WaitOnline(f.Main);
            // Landing 52, kiosk 52 on Main, with its own schedule and clearance map below.
            var seeded = f.SeedKiosk(f.Main, 1, 52, 52, 0);
            var schedule = BelreRenDriverFixture.Seed("LanneDex.CrossFire.Common.Objects.TimeSpec Name=Always52-{0} Active=true Template=false", f.Tag);
            BelreRenDriverFixture.Seed("BRAVEBEX.Enterprise.Common.IxteRex.Objects.TKDecClearanceMapObject KioskObjectID={0} ClearanceObjectID={1} ScheduleID={2}", seeded.Item2.ObjectID, BelreRenDriverFixture.PinClearance, schedule.ObjectID);
            // the host's editors save a new cardholder, a credential and its clearance while the driver runs
            var holder = BelreRenDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel Name=Newcomer-{0}", f.Tag);
            // The holder, credential and clearance pair are all created after the host started, so
            // they reach the driver only through its change notices.
            var credential = BelreRenDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Credential PersonnelID={0} PIN=1470 Active=true ActivationDateTime=2020-01-01 ExpirationDateTime=2099-01-01", holder.ObjectID);
            BelreRenDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePair PersonnelID={0} ClearanceID={1}", holder.ObjectID, BelreRenDriverFixture.PinClearance);
            Thread.Sleep(500); // the driver's queue of data-service notices
            uint kioskIndex = 1u << 24 | 52;
            // the ES's answer at the kiosk for a user (bytes 14-17; byte 18 the validity) after a given frame
            Func<int, ReceivedFrame, ReceivedFrame> swipe = (user, after) => f.ES.WaitFor(r => r.Command == TKCommands.CardSwipe && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex
                && BitConverter.ToUInt32(r.Bytes, 14) == user && Array.IndexOf(f.ES.Received, r) > Array.IndexOf(f.ES.Received, after), Wait);

            // With a null 'after', Array.IndexOf returns -1, so any CardSwipe for the user is
            // accepted.
            f.ES.SendPin(52, 1, 1, kioskIndex, "1470");
            Assert.True(swipe(holder.ObjectID, null) != null, f.Diag());
            // The credential's PIN changes from 1470 to 2580.
            ClientServerConnection.Instance.UpdateObject(credential.ObjectKey, new[] { "PIN" }, new object[] { 2580 });
            Thread.Sleep(500);
            f.ES.SendPin(52, 1, 1, kioskIndex, "1470");
            // The old PIN must now produce a swipe for user 0 with validity 1.
            var unknown = swipe(0, null);
            Assert.True(unknown != null, f.Diag());
            Assert.Equal(1, unknown.Bytes[18]);
            f.ES.SendPin(52, 1, 1, kioskIndex, "2580");
            // Only a frame received after the user-0 reply counts, so the earlier admission of PIN
            // 1470 cannot satisfy this wait.
            var admitted = swipe(holder.ObjectID, unknown);
            Assert.True(admitted != null, f.Diag());
            Assert.Equal(0, admitted.Bytes[18]);
        }

        [Fact]
        public void Floor_secured_by_an_active_event_is_released_when_the_event_is_deleted()
        {
            f.WaitOnline(f.Main);
            // Landing 6, kiosk 46 on Main, with the low default matrix.
            var floor = SeedKioskOnLowMatrix(6, 46);
            // The second line, starting with "+", adds an ActionItem as a child of the event; Seed
            // returns both, so First takes the event rather than Single.
            var ev = ServerComponentHost.Seed(new StringReader(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "LanneDex.CrossFire.Common.Objects.XFEvent Name=Lockdown6-{0} ActiveStatus=Inactive Priority=5\n" +
                "+ LanneDex.CrossFire.Common.Objects.ActionItem TargetType=BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor TargetID={1} ActionType=BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESSecureCommand",
                f.Tag, floor.ObjectID))).First();
            // Group 1, kiosk 46 gives 16777262.
            Thread.Sleep(300); // the kiosk reaches the driver's live cache
            uint kioskIndex = 1u << 24 | 46;

            // Landing 6 secured: bit 5 of the front (byte 0) and of the rear half (byte 16).
            DateTime activated = DateTime.UtcNow;
            // Activating the event should send a configuration with landing 6 secured: bit 5, so 1
            // << 5 = 0x20 at the matrix offset.
            ClientServerConnection.Instance.UpdateObject(ev.ObjectKey, new[] { "ActiveStatus" }, new object[] { LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Activate });
            Assert.True(f.ES.WaitFor(r => r.At >= activated && r.Command == TKCommands.ESConfiguration && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex
                && (r.Bytes[ESConfigurationMatrixOffset] & 0x20) == 0x20, Wait) != null, f.Diag());
            Thread.Sleep(1000); // the secured configuration's retries are over

            // the event deleted while still active: the floor it secured goes back to normal
            DateTime deleted = DateTime.UtcNow;
            // The event is deleted without being deactivated first.
            ClientServerConnection.Instance.DeleteObject(ev.ObjectKey);
            // The release shows as a configuration sent after the deletion with bit 0x20 cleared.
            var released = f.ES.WaitFor(r => r.At >= deleted && r.Command == TKCommands.ESConfiguration && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex
                && (r.Bytes[ESConfigurationMatrixOffset] & 0x20) == 0, Wait);
            Assert.True(released != null, f.Diag());
        }

        [Fact]
        public void Floor_manual_action_completed_stays_completed_and_releases_the_floor()
        {
            f.WaitOnline(f.Main);
            // Landing 7, kiosk 47: bit 6, so 1 << 6 = 0x40, and 16777263 as the index.
            var floor = SeedKioskOnLowMatrix(7, 47);
            var action = new ManualAction { Name = "Lock7-" + f.Tag, Status = ManualActionStatus.Pending };
            action.Container.Add(new ActionItem { TargetType = typeof(BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelFloor), TargetID = floor.ObjectID, ActionType = typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESSecureCommand).FullName });
            ClientServerConnection.Instance.PersistObject(action);
            Thread.Sleep(300); // the kiosk reaches the driver's live cache
            uint kioskIndex = 1u << 24 | 47;

            DateTime start = DateTime.UtcNow;
            // Setting Executing runs the action through the host's action engine.
            ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.Executing });
            Assert.True(f.ES.WaitFor(r => r.At >= start && r.Command == TKCommands.ESConfiguration && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex
                && (r.Bytes[ESConfigurationMatrixOffset] & 0x40) == 0x40, Wait) != null, f.Diag());
            Thread.Sleep(1000); // the secured configuration's retries are over

            DateTime completed = DateTime.UtcNow;
            // Setting Completed should send a configuration with the bit cleared.
            ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.Completed });
            // Landing 7 (bit 6) is released ...
            Assert.True(f.ES.WaitFor(r => r.At >= completed && r.Command == TKCommands.ESConfiguration && BitConverter.ToUInt32(r.Bytes, 10) == kioskIndex
                && (r.Bytes[ESConfigurationMatrixOffset] & 0x40) == 0, Wait) != null, f.Diag());
            // A short pause so any later status write would be visible before the status is read.
            Thread.Sleep(300);
            // ... and the action keeps the status it was given.
            Assert.Equal(ManualActionStatus.Completed, ((ManualAction)ClientServerConnection.Instance.FindObject(action.ObjectKey)).Status);
        }

        [Fact]
        public void Packet_added_again_under_an_id_still_pending_keeps_one_timer_entry()
        {
            // A SharedTimerLogic used directly, apart from the driver.
            var timer = new SharedTimerLogic();
            // 4000000001 is above int.MaxValue and still fits in a uint.
            uint packet = 4000000001u;
            // Both adds run on a pool thread, so a blocked second add shows as a timeout of Wait
            // instead of hanging the test.
            var add = System.Threading.Tasks.Task.Run(() =>
            {
                timer.AddToSharedTimer("127.0.0.1", new byte[AckNak.Size], packet);
                timer.AddToSharedTimer("127.0.0.1", new byte[AckNak.Size], packet);
            });
            bool done = add.Wait(TimeSpan.FromSeconds(2));
            // one entry waits for the packet's acknowledgement (none is left behind to fire a resend of its own)
            int entries = timer.TimerCallback.Count();
            // Entries are counted and the packet removed before any assert, so the entry is
            // cleared even if an assert fails.
            timer.RemoveFromSharedTimer(packet);
            Assert.True(done);
            Assert.Equal(1, entries);
            Assert.Equal(0, timer.TimerCallback.Count());
        }

        /// <summary>A landing of the first ES and a kiosk on it whose default landing matrix opens landings 1 and 2 only
        /// (bits 0-1 of bytes 0 and 16), so a landing the kiosk is sent secured shows as its own bit; returns the landing.</summary>
        private DataServiceObject SeedKioskOnLowMatrix(int landing, int kiosk)
        {
            // A default landing matrix stored under a tagged name; the hex value is passed as
            // written.
            var matrix = BelreRenDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.LanlaVel.LanlaVelDefaultLandingMatrix Name=DLM{0}-{1} Template=false LandingMatrixValues=0x0300000000000000000000000000000003000000000000000000000000000000", landing, f.Tag);
            // The kiosk on Main (group 1) behind door 0 uses this matrix, and the landing object
            // is returned.
            return f.SeedKiosk(f.Main, 1, landing, kiosk, 0, matrix.ObjectID).Item1;
        }

        /// <summary>Where an ESConfiguration frame carries its landing matrix (its front half's first byte).</summary>
        private static readonly int ESConfigurationMatrixOffset = new ESConfiguration { LandingMatrix = new byte[32] }.Serialize().Length - 32;

        /// <summary>
        /// Queries by a where clause with "?" placeholders filled from args in order. A null or
        /// non-enumerable result gives null, and otherwise the first item of type T, or null when
        /// there is none.
        /// </summary>
        private static T Find<T>(string where, params object[] args) where T : DataServiceObject
        {
            var found = ClientServerConnection.Instance.FindCollection(typeof(T), where, args) as System.Collections.IEnumerable;
            return found == null ? null : found.OfType<T>().FirstOrDefault();
        }
    }
}
