/*
 * Runs the OTIS elevator driver end to end inside the test process and checks what it sends to the
 * OTIS dispatcher and what it stores and journals. The fixture seeds an elevator system, a
 * disabled system, a kiosk with its DEC record and reader door, and a cardholder whose clearance
 * maps to a landing matrix. It then starts the driver through the host and waits until the driver
 * has loaded the enabled system. Each test switches the dispatcher's heartbeats on or off and
 * injects a door admit, a raw card read or a manual action. It then polls the dispatcher's
 * received packets or the journal until a matching entry appears or the wait runs out.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver;
using Host;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using OtisDispatcherDevice;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>One OTIS driver for the class (its state is process-wide: ElevatorDriver.Instance), started through
    /// the stand-in host as its service host 060 starts it, over a seeded elevator system whose dispatcher is the
    /// stand-in on 127.0.0.1 (unicast heartbeats: ICD 2, heartbeat type 2).</summary>
    public class OtisDriverFixture : IDisposable
    {
        /// <summary>
        /// Created with heartbeats off, so the seeded system stays offline until a test sets
        /// Beating to true.
        /// </summary>
        public readonly OtisDispatcher Dispatcher;
        /// <summary>
        /// The system the driver should drive, and one seeded with Enabled=false that the heartbeat
        /// test expects the driver to have skipped.
        /// </summary>
        public readonly OTISCCUREES Es, Disabled;
        public readonly BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREDOP Kiosk;
        /// <summary>
        /// The OTISDEC record pointing at the kiosk by KioskObjectID; the reconnect test changes
        /// its OperationMode to provoke a DEC settings update.
        /// </summary>
        public readonly DataServiceObject Dec;
        public readonly ServerComponentHost Host = new ServerComponentHost();
        /// <summary>
        /// The first 8 hex characters of a new GUID, appended to every seeded name so this run's
        /// objects can be told apart in the journal and in Diag.
        /// </summary>
        public readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public OtisDriverFixture()
        {
            // A fresh data service: earlier test classes (the ICD editor's save among them) leave objects and callbacks on the old one.
            ClientServerConnection.Reset();
            // Beating starts false so no test inherits an online system from the constructor; each
            // test sets it as it needs.
            Dispatcher = new OtisDispatcher(new DispatcherPorts(), 200) { Beating = false };
            Seed("BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREICDHeartBeatConfig Name=ICD-{0} MajorICDVersion=2 MinorICDVersion=0 HeartBeatType=2 Encryption=false", Tag);
            Es = (OTISCCUREES)Seed("BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREES Name=OTIS-{0} ServerIPAddress=127.0.0.1 BackupIPAddress=0.0.0.0 MasterIPAddress=1 Enabled=true Template=false CommunicationStatus=Offline BackupCommunicationStatus=Offline", Tag);
            Disabled = (OTISCCUREES)Seed("BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREES Name=OTIS-D-{0} ServerIPAddress=127.0.0.8 BackupIPAddress=0.0.0.0 MasterIPAddress=1 Enabled=false Template=false CommunicationStatus=Offline BackupCommunicationStatus=Offline", Tag);
            // A DEC (kiosk) at 127.0.0.1: its address is its default-landing-matrix id (first two octets, 127.0)
            // and kiosk index (last two, 0.1 = 256), as the driver reads it.
            Kiosk = (BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREDOP)Seed("BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREDOP Name=DEC-{0} KioskIndex=256 DefaultLandingMatrixID=127 ElevatorObjectID={1} ElevatorGUID={2} Enabled=true Template=false CommunicationStatus=Online", Tag, Es.ObjectID, Es.GUID);
            // Seeded after the kiosk because it needs Kiosk.ObjectID.
            Dec = Seed("BRAVEBEX.Enterprise.OTISDataServiceObjects.OTISDEC Name=DECX-{0} KioskObjectID={1} IpAddress=127.0.0.1", Tag, Kiosk.ObjectID);
            // The cardholder data is keyed to the kiosk, so it must come after the kiosk is saved
            // and before the driver starts.
            SeedCardholder();
            // The kiosk's card reader (a door): the host's card admits at it reach the driver through 116.
            Reader = Save(new LanneDex.NextGen.Common.SecurityObjects.Door { Name = "Reader-" + Tag });
            // Links the door to the kiosk.
            Save(new BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OtisDecDoorMapObject { DoorObjectID = Reader.ObjectID, KioskObjectID = Kiosk.ObjectID });
            // The one-second argument is the start timeout; the loop below waits separately for
            // the driver to finish loading.
            Host.Start(ServerComponentHost.StaticInstance(typeof(ElevatorDriver).FullName), TimeSpan.FromSeconds(1));
            DateTime end = DateTime.UtcNow.AddSeconds(10);
            // Polls every 20 ms, for up to 10 s, until the driver's interface exists and has Es in
            // its system dictionary; a disabled or unloaded system never appears there.
            while ((ElevatorDriver.ElevatorInterface == null || !ElevatorDriver.ElevatorInterface._dictElevatorSystem.ContainsKey(Es.ObjectID)) && DateTime.UtcNow < end)
                Thread.Sleep(20);
            // A further short pause after loading, before the timeout below is changed.
            Thread.Sleep(300);
            // Offline after 1 s without a heartbeat (the shipped setting is 10 s).
            ElevatorDriver.Instance.AppConfigReader.HeartBeatTimeOut = 1000;
        }

        /// <summary>A cardholder whose 26-bit card (number 12345) the kiosk's card format reads, with a clearance
        /// the kiosk honours (active schedule) whose landing matrix allows front landings 1 and 3, rear landing 2.</summary>
        public LanneDex.NextGen.Common.SecurityObjects.Personnel Cardholder;
        public LanneDex.NextGen.Common.SecurityObjects.Door Reader;
        public const int CardNumber = 12345;
        /// <summary>
        /// Read as one 32-bit value this is 0x000C0E40 = 790080; 790080 / 64 = 12345, so dropping
        /// the last 6 bits leaves the card number in the leading 26.
        /// </summary>
        public static readonly byte[] CardData = { 0x00, 0x0C, 0x0E, 0x40 }; // 12345 in the first 26 bits

        /// <summary>
        /// Persists the object through the shared connection and returns the same instance, so its
        /// ObjectID can be read in the next statement.
        /// </summary>
        private static T Save<T>(T dso) where T : DataServiceObject
        {
            ClientServerConnection.Instance.PersistObject(dso);
            return dso;
        }

        private void SeedCardholder()
        {
            // The three ids come from separate ranges (7000-7999, 8000-8999, 9000-9999), so a
            // clearance id never equals a format id.
            int clearance = 7000 + new Random().Next(1000), cardFormat = 8000 + new Random().Next(1000), chuidFormat = 9000 + new Random().Next(1000);
            Cardholder = Save(new LanneDex.NextGen.Common.SecurityObjects.Personnel { Name = "Rider-" + Tag, FirstName = "Otis", LastName = "Rider-" + Tag });
            // The CHUID is the card number left-padded with zeros to 80 characters; the active
            // window runs from 2020 to 2099, so the credential is valid whenever the test runs.
            Save(new LanneDex.NextGen.Common.SecurityObjects.Credential
            {
                PersonnelID = Cardholder.ObjectID, CardNumber = CardNumber, CHUIDFormatID = chuidFormat, CHUID = CardNumber.ToString().PadLeft(80, '0'),
                Active = true, ActivationDateTime = new DateTime(2020, 1, 1), ExpirationDateTime = new DateTime(2099, 1, 1), DecodedPIN = 0,
            });
            Save(new LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePair { PersonnelID = Cardholder.ObjectID, ClearanceID = clearance });
            var schedule = Save(new TimeSpec { Name = "Always-" + Tag, Active = true });
            // Ties the clearance to the kiosk under the schedule saved just above.
            Save(new BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OtisDecClearanceMapObject { KioskObjectID = Kiosk.ObjectID, ClearanceObjectID = clearance, ScheduleID = schedule.ObjectID });
            // Ties the kiosk's GUID to the 26-bit card format and the CHUID format, which is how a
            // card read at this kiosk finds its formats.
            Save(new BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISDECCardLink { DecGuid = Kiosk.GUID, CardFormatID = cardFormat, CardFormatLength = 26, CHUIDFormatID = chuidFormat });
            // One field covering all 26 bits from position 1, with no parity, carrying the card
            // number.
            Save(new LanneDex.NextGen.Common.SecurityObjects.CardFormatField
            {
                CardFormatID = cardFormat, StartPosition = 1, FieldLength = 26, ParityLength = 0,
                FieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CardFormatFieldType.FixedNumber,
                CredentialFieldType = LanneDex.NextGen.Common.SecurityObjectDefinitions.CredentialFieldId.CardNumber,
            });
            Save(new LanneDex.NextGen.Common.SecurityObjects.CHUIDField { CHUIDFormatID = chuidFormat, FieldNumber = (int)LanneDex.NextGen.Common.SecurityObjectDefinitions.CredentialFieldId.CardNumber, FieldLength = 10, FieldPosition = 1 });
            // The 64 bytes split into 32 front and 32 rear bytes: the admit test reads byte 32
            // back as byte 0 of AuthorizedRearDoor.
            var floors = new byte[64];
            floors[0] = 0x0A; // front landings 1 and 3
            floors[32] = 0x04; // rear landing 2
            // The floor bytes the admit test expects in the DEC call come from this matrix.
            var matrix = Save(new OTISCCUREDefaultLandingMatrix { Name = "DLM-" + Tag, Template = false, LandingMatrixValues = floors });
            // The clearance landing matrix maps its default matrices as aggregate children (saved with it).
            var clm = new OTISCCUREDOPClearanceLandingMatrix { Name = "CLM-" + Tag, Template = false, ElevatorObjectID = Es.ObjectID, ClearanceIndex = clearance };
            // The map child points at the default matrix saved above, so the matrix must be saved
            // first to have an ObjectID.
            clm.Container.Add(new BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDOPClearanceLandingMatrixMap { LandingMatrixID = matrix.ObjectID });
            Save(clm);
            // The database's answer to "which of these clearances have an active schedule at this kiosk".
            var row = new StoredProcedureRow { ProcedureName = "dbo.GetClearancesForActiveSchedules" };
            // The row pairs the two parameter values with the ClearanceID result, so this
            // clearance comes back for this kiosk.
            row["@clearanceIds"] = clearance.ToString();
            row["@kioskObjectId"] = Kiosk.ObjectID;
            row["ClearanceID"] = clearance;
            Save(row);
        }

        public static DataServiceObject Seed(string line, params object[] args)
        {
            // Formats with the invariant culture so ids and GUIDs are written the same on any
            // locale; Single throws unless the line yields exactly one object.
            return ServerComponentHost.Seed(new StringReader(string.Format(global::System.Globalization.CultureInfo.InvariantCulture, line, args))).Single();
        }

        /// <summary>
        /// Returns the first journal entry that passes match, or null when the timeout passes
        /// first, so callers can assert non-null with Diag as the message.
        /// </summary>
        public static Journaling WaitForJournal(Func<Journaling, bool> match, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            // A do-while, so the journal is checked at least once even with a zero timeout.
            do
            {
                var j = Journaling.Sent.FirstOrDefault(match);
                if (j != null) return j;
                Thread.Sleep(20);
            } while (DateTime.UtcNow < end);
            return null;
        }

        public string Diag()
        {
            // Rereads the system from the data service, since the Es field holds the seeded
            // object.
            var es = (OTISCCUREES)ClientServerConnection.Instance.FindObject(Es.ObjectKey);
            // Caps the dump at 30 error entries, 30 packets and 40 journal entries, so a failure
            // message stays readable.
            return "\nSTATUS: " + es.CommunicationStatus + "/" + es.BackupCommunicationStatus + " ERR: " + string.Join("\n", LanneDex.CrossFire.Common.Core.ErrorLogger.Entries.Select(e => e.Value).Take(30)) +
                   "\nPACKETS: " + string.Join("; ", Dispatcher.Received.Select(x => x.ToString()).Take(30)) +
                   "\nJOURNAL: " + string.Join("\n", Journaling.Sent.Select(j => j.MessageId + ":" + j.PrimaryObjectName + ":" + j.LogType + ":" + string.Join(",", j.MessageItems.Select(i => i.Key + "=" + i.Value))).Take(40));
        }

        public void Dispose()
        {
            // Stops the driver host first and then the dispatcher.
            Host.Dispose();
            Dispatcher.Dispose();
        }
    }

    /// <summary>
    /// The name contains "driver", so DriversLastOrderer in TestAssembly.cs puts this collection
    /// after all others.
    /// </summary>
    [CollectionDefinition("OTIS driver", DisableParallelization = true)]
    public class OtisDriverCollection { }

    [Collection("OTIS driver")]
    public class OtisDriverRunTests : IClassFixture<OtisDriverFixture>
    {
        private readonly OtisDriverFixture f;
        public OtisDriverRunTests(OtisDriverFixture fixture) { f = fixture; }

        /// <summary>
        /// How long each test polls for a packet, journal entry or status before giving up.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(8);

        /// <summary>
        /// Any exception while building the text is returned as its message, so a journal predicate
        /// using Txt never throws.
        /// </summary>
        private static string Txt(Journaling j) { try { return j.Text + " " + string.Join(",", j.MessageItems.Select(i => i.Key + "=" + i.Value)); } catch (Exception e) { return e.Message; } }

        /// <summary>
        /// Reads the system's current stored state rather than the fixture's copy.
        /// </summary>
        private OTISCCUREES Stored() { return (OTISCCUREES)ClientServerConnection.Instance.FindObject(f.Es.ObjectKey); }

        [Fact]
        public void Card_admitted_at_a_kiosk_reader_sends_the_DEC_the_floors_its_clearance_allows()
        {
            // Turns heartbeats on in case an earlier test left them off.
            f.Dispatcher.Beating = true;
            // A kiosk online at a system online (an earlier test's silence may have taken both offline; the kiosk's DEC
            // is NotConnected until the dispatcher reports it again).
            DateTime end = DateTime.UtcNow + Wait;
            while (Stored().CommunicationStatus != CommunicationStateEnum.Online && DateTime.UtcNow < end) Thread.Sleep(20);
            // Forces the kiosk online, since the driver's view of the kiosk may still be
            // NotConnected after an earlier test's silence.
            ClientServerConnection.Instance.UpdateObject(f.Kiosk.ObjectKey, new[] { "CommunicationStatus" }, new object[] { CommunicationStateEnum.Online });
            // The host's journal reports the admit at the kiosk's reader, as it delivers one to the server components.
            ClientServerConnection.Instance.Engine.Notify(new CoreDSO(f.Cardholder), new LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs
            {
                MessageType = "DoorAccessGranted", MessageTime = DateTime.UtcNow, SecondaryObject = new CoreDSO(f.Reader),
            }, true);

            // Waits for a DecAuthorizedFloors packet with CredentialValid true; packets from a
            // rejected read in another test fail the filter.
            var call = OtisDispatcher.Call(f.Dispatcher.WaitFor(p => p.Port == "DEC" && p.Type == OTISElevatorProtocolMessages.Messages.PacketType.DecAuthorizedFloors
                                                                     && (bool)OtisDispatcher.Call(p)["CredentialValid"], Wait));
            Assert.True(call != null, f.Diag());
            // The DEC receives the cardholder's ObjectID as the credential number.
            Assert.Equal(f.Cardholder.ObjectID.ToString(), call["CredentialNumber"]);
            // Byte 0 of each door array matches floors[0] and floors[32] from the seeded matrix.
            Assert.Equal(0x0A, ((byte[])call["AuthorizedFrontDoor"])[0]);
            Assert.Equal(0x04, ((byte[])call["AuthorizedRearDoor"])[0]);
            // Only landings from the matrix are sent: every other front byte is zero.
            Assert.All(((byte[])call["AuthorizedFrontDoor"]).Skip(1), b => Assert.Equal(0, b));
        }

        private OTISCCUREDOP StoredKiosk() { return (OTISCCUREDOP)ClientServerConnection.Instance.FindObject(f.Kiosk.ObjectKey); }

        /// <summary>
        /// Polls done every 20 ms until it holds or Wait passes; it does not fail on its own, so
        /// the assert that follows it does.
        /// </summary>
        private void Until(Func<bool> done) { DateTime end = DateTime.UtcNow + Wait; while (!done() && DateTime.UtcNow < end) Thread.Sleep(20); }

        [Fact]
        public void After_the_system_reconnects_its_kiosk_is_online_again_and_a_door_admit_sends_the_DEC_call()
        {
            f.Dispatcher.Beating = true;
            Until(() => Stored().CommunicationStatus == CommunicationStateEnum.Online);
            // Silence for longer than the 1 s heartbeat timeout takes the system offline, and with
            // it the kiosk.
            f.Dispatcher.Beating = false;
            Until(() => StoredKiosk().CommunicationStatus == CommunicationStateEnum.NotConnected);
            // The dispatcher beats again: on hearing the driver it reports its DEC (127.0.0.1) online, which brings the
            // kiosk back; then a DEC setting changes (the kiosk's status is set again).
            f.Dispatcher.Beating = true;
            Until(() => Stored().CommunicationStatus == CommunicationStateEnum.Online);
            // The kiosk must come back only through the dispatcher's DEC report, with no forced
            // status update in this test.
            Until(() => StoredKiosk().CommunicationStatus == CommunicationStateEnum.Online);
            ClientServerConnection.Instance.UpdateObject(f.Dec.ObjectKey, new[] { "OperationMode" }, new object[] { 3 });
            // Gives the driver time to handle the DEC change before the kiosk's status is checked.
            Thread.Sleep(300);
            Assert.True(StoredKiosk().CommunicationStatus == CommunicationStateEnum.Online, StoredKiosk().CommunicationStatus + f.Diag());

            // Packets in before are skipped by the wait below, so a DEC call from an earlier admit
            // cannot pass this test.
            var before = f.Dispatcher.Received;
            ClientServerConnection.Instance.Engine.Notify(new CoreDSO(f.Cardholder), new LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs
            {
                MessageType = "DoorAccessGranted", MessageTime = DateTime.UtcNow, SecondaryObject = new CoreDSO(f.Reader),
            }, true);
            var call = OtisDispatcher.Call(f.Dispatcher.WaitFor(p => !before.Contains(p) && p.Port == "DEC" && p.Type == OTISElevatorProtocolMessages.Messages.PacketType.DecAuthorizedFloors, Wait));
            Assert.True(call != null, f.Diag());
            Assert.True((bool)call["CredentialValid"]);
        }

        [Fact]
        public void Unknown_card_at_a_kiosk_reader_is_journaled_as_rejected_and_the_DEC_gets_no_floors()
        {
            f.Dispatcher.Beating = true;
            // A raw card read from the dispatcher side with bytes no seeded credential matches.
            f.Dispatcher.SendCardRead(0, 1, 26, new byte[] { 0xDE, 0xAD, 0xBE, 0xC0 });

            var rejected = OtisDriverFixture.WaitForJournal(j => j.LogType == typeof(LanneDex.NextGen.Common.LogMessageFormats.CardRejected) && j.PrimaryObjectName == f.Kiosk.Name, Wait);
            Assert.True(rejected != null, f.Diag());
            // The journaled card number is the four raw bytes written as hex.
            Assert.Contains(rejected.MessageItems, i => i.Key == "cardnumber" && (string)i.Value == "DEADBEC0");
            // The rejection still produces a DEC call, carrying CredentialValid false.
            var call = OtisDispatcher.Call(f.Dispatcher.WaitFor(p => p.Port == "DEC" && p.Type == OTISElevatorProtocolMessages.Messages.PacketType.DecAuthorizedFloors, Wait));
            Assert.True(call != null, f.Diag());
            Assert.False((bool)call["CredentialValid"]);
            Assert.All((byte[])call["AuthorizedFrontDoor"], b => Assert.Equal(0, b));
        }

        [Fact]
        public void Floor_secured_by_an_operators_manual_action_is_stored_secure_and_the_DEC_sent_its_matrix()
        {
            // A floor at landing index 2 of the driven system, seeded here because only this test
            // uses it.
            var floor = (OTISCCUREFloor)OtisDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREFloor Name=F2-{0} LandingIndex=2 ElevatorGUID={1} ElevatorObjectID={2} Template=false", f.Tag, f.Es.GUID, f.Es.ObjectID);
            var action = new ManualAction { Name = "Lock2-" + f.Tag, Status = ManualActionStatus.Pending };
            // One action item targeting the floor with the secure command type.
            action.Container.Add(new ActionItem { TargetType = typeof(OTISCCUREFloor), TargetID = floor.ObjectID, ActionType = typeof(BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISEsSecureCommand).FullName });
            ClientServerConnection.Instance.PersistObject(action);
            // Forces the kiosk online so the driver has a DEC to send the changed matrix to.
            ClientServerConnection.Instance.UpdateObject(f.Kiosk.ObjectKey, new[] { "CommunicationStatus" }, new object[] { CommunicationStateEnum.Online });
            Thread.Sleep(300);

            // The host's action engine runs it.
            ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.Activate });
            // The action is ended in finally, even when an assert fails, so no later test runs
            // with the floor action still active.
            try
            {
                Assert.True(f.Dispatcher.WaitFor(p => p.Port == "DEC" && p.Type == OTISElevatorProtocolMessages.Messages.PacketType.DecAllowedFloors, Wait) != null, f.Diag());
                Assert.Equal(BRAVEBEX.Enterprise.Common.ElevatorObjects.FloorStatus.Secure, ((OTISCCUREFloor)ClientServerConnection.Instance.FindObject(floor.ObjectKey)).FloorStatus);
            }
            finally
            {
                ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.CancelorEnd });
            }
        }

        [Fact]
        public void Dispatcher_heartbeat_brings_the_system_online_and_silence_takes_it_offline()
        {
            f.Dispatcher.Beating = true;
            // Matching on "nline" catches both "Online" and "online" in the entry's text or items.
            var online = OtisDriverFixture.WaitForJournal(j => j.PrimaryObjectName == f.Es.Name && Txt(j).Contains("nline"), Wait);
            Assert.True(online != null, f.Diag());
            Assert.Equal(LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum.Online, Stored().CommunicationStatus);
            // A system disabled when the driver started is not driven.
            Assert.False(ElevatorDriver.ElevatorInterface._dictElevatorSystem.ContainsKey(f.Disabled.ObjectID));
            // The driver's own heartbeats reach the dispatcher (unicast, to its heartbeat port).
            Assert.NotNull(f.Dispatcher.WaitFor(p => p.Port == "heartbeat" && p.Type == OTISElevatorProtocolMessages.Messages.PacketType.HeartbeatV2, Wait));

            f.Dispatcher.Beating = false;
            // j != online keeps the online entry itself from counting as the offline one.
            var offline = OtisDriverFixture.WaitForJournal(j => j.PrimaryObjectName == f.Es.Name && j != online && Txt(j).Contains("ffline"), Wait);
            Assert.True(offline != null, f.Diag());

            // A system's own offline check, initialised twice, goes on checking after its first round.
            var other = (OTISCCUREES)OtisDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREES Name=OTIS-C-{0} ServerIPAddress=127.0.0.9 BackupIPAddress=0.0.0.0 MasterIPAddress=1 Enabled=false Template=false CommunicationStatus=Offline BackupCommunicationStatus=Offline", f.Tag);
            // Built directly rather than through the driver; the seeded system is disabled, so
            // only this instance's offline check acts on it.
            var system = new ElevatorSystem(other);
            system.InitializeOffilneCheck();
            system.InitializeOffilneCheck();
            // Waits 1.5 s, longer than the 1 s timeout, so the check has finished its first round
            // before the status is set.
            Thread.Sleep(1500);
            // Setting the status to Online with no heartbeats arriving should let the
            // still-running check set it back to Offline within Wait.
            ClientServerConnection.Instance.UpdateObject(other.ObjectKey, new[] { "CommunicationStatus" }, new object[] { CommunicationStateEnum.Online });
            Until(() => ((OTISCCUREES)ClientServerConnection.Instance.FindObject(other.ObjectKey)).CommunicationStatus == CommunicationStateEnum.Offline);
            Assert.Equal(CommunicationStateEnum.Offline, ((OTISCCUREES)ClientServerConnection.Instance.FindObject(other.ObjectKey)).CommunicationStatus);
        }
    }
}
