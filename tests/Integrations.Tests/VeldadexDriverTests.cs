/*
 * Runs the Veldadex elevator driver inside ServerComponentHost against a VeldadexController on
 * loopback, and checks the frames it sends and the entries it journals. VeldadexDriverFixture
 * seeds an elevator system with its global landing matrix and direct-call object, points the
 * driver's ports at the controller, and starts the host once for the test class. Each test then
 * waits for both primary channels to come online and seeds its own objects, tagged with the
 * fixture's Tag. It sleeps briefly, clears the controller's received frames, makes one change, and
 * waits for the frame or journal entry that change should cause. A second class calls the elevator
 * journal plug-in directly and inspects Journaling.Sent.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BRAVEBEX.Elevator.ServerComponent.Veldadex;
using BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using Host;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using VeldadexControllerDevice;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>One Veldadex driver for the class (its state is process-wide), started through the stand-in host
    /// over a seeded elevator system whose controller is the stand-in on 127.0.0.1.</summary>
    public class VeldadexDriverFixture : IDisposable
    {
        public readonly VeldadexController Controller;
        public readonly VeldadexCCUREES ElevatorSystem;
        public readonly VeldadexCcureGlobalLandingMatrix GlobalMatrix;
        public readonly ServerComponentHost Host = new ServerComponentHost();
        /// <summary>
        /// Eight hex characters of a new GUID, appended to every seeded name. This tells this run's
        /// objects apart in the shared data service and in journal entries.
        /// </summary>
        public readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public VeldadexDriverFixture()
        {
            // A fresh data service: drivers started by earlier test classes keep their callbacks on the old one.
            ClientServerConnection.Reset();
            // Created before the configuration is set, because its EliPort and RcgifPort are the
            // values the driver must use.
            Controller = new VeldadexController(0, 0);
            // The driver reads its ports and heartbeat timeout from the host's configuration; here they point at the stand-in.
            AppConfigReader.ServerPortNo = Controller.EliPort;
            AppConfigReader.RCGIFServerPortNo = Controller.RcgifPort;
            AppConfigReader.HeartBeatTimeOut = 3000;
            // The elevator system's connected global landing matrix: every landing open (door open/close, open door block/confirm).
            GlobalMatrix = (VeldadexCcureGlobalLandingMatrix)ClientServerConnection.Instance.CreateObject(typeof(VeldadexCcureGlobalLandingMatrix));
            GlobalMatrix.Name = "GLM-" + Tag;
            GlobalMatrix.Template = false;
            // Eight entries, one per landing, matching NumberOfFloors=8 on the elevator system.
            GlobalMatrix.LandingMatrixValues = Enumerable.Repeat((byte)27, 8).ToArray();
            // Persisted before the elevator system is seeded, because the system's seed line needs
            // GlobalMatrix.ObjectID.
            ClientServerConnection.Instance.PersistObject(GlobalMatrix);
            // A seed line is a type name followed by Name=Value properties; {0} is the Tag and {1}
            // the matrix id. Every status field starts Offline, so WaitOnline sees the driver
            // bring them up.
            ElevatorSystem = (VeldadexCCUREES)Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREES Name=ES-{0} ServerIPAddress=127.0.0.1 Enabled=true Template=false PollTime=1 GroupID=1 NumberOfFloors=8 CommunicationStatus=Offline BackupCommunicationStatus=Offline EDAPrimaryCommunicationStatus=Offline EDABackupCommunicationStatus=Offline SendToDOP=true GlobalConnectedLandingMatrixID={1}", Tag, GlobalMatrix.ObjectID);
            // The direct-call object refers back to the system by both ObjectID and GUID.
            Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREElevatorDirectCall Name=EDC-{0} ElevatorObjectID={1} ElevatorGUID={2}", Tag, ElevatorSystem.ObjectID, ElevatorSystem.GUID);
            // Started only after every object and configuration value is in place, so the driver
            // starts with all of them present.
            Host.Start(typeof(VeldadexServerComponent).FullName, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Formats with the invariant culture, so numbers come out the same on any machine. Single
        /// throws unless the line yields exactly one object.
        /// </summary>
        public static DataServiceObject Seed(string line, params object[] args)
        {
            return ServerComponentHost.Seed(new StringReader(string.Format(System.Globalization.CultureInfo.InvariantCulture, line, args))).Single();
        }

        /// <summary>
        /// Looks the system up again on every call instead of using ElevatorSystem, the seeded
        /// copy, so status written by the driver is visible. It returns null when no object of that
        /// type is found.
        /// </summary>
        public VeldadexCCUREES Current()
        {
            return ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(VeldadexCCUREES), ElevatorSystem.ObjectID)) as VeldadexCCUREES;
        }

        /// <summary>
        /// Polls every 20 ms until the condition holds or the deadline passes, then checks once
        /// more. The final check counts a condition that became true during the last sleep. A 10 s
        /// timeout gives about 500 checks.
        /// </summary>
        public static bool WaitUntil(Func<bool> condition, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            do { if (condition()) return true; Thread.Sleep(20); } while (DateTime.UtcNow < end);
            return condition();
        }

        /// <summary>Waits until both primary channels are online.</summary>
        public void WaitOnline()
        {
            // Diag() is evaluated after WaitUntil returns, so a failure message shows the state at
            // the timeout.
            Assert.True(WaitUntil(() => Current().CommunicationStatus == CommunicationStateEnum.Online
                && Current().EDAPrimaryCommunicationStatus == CommunicationStateEnum.Online, TimeSpan.FromSeconds(10)), Diag());
        }

        /// <summary>Waits for the elevator system's journal entry of the Veldadex elevator log type with the message id
        /// (among the entries sent after the first <paramref name="after"/>).</summary>
        public Journaling WaitForJournal(int messageId, int after = 0)
        {
            // Skip(after) ignores entries already in Journaling.Sent, which every test in the
            // process shares. The WaitUntil result is discarded: on a timeout found stays null,
            // and the caller asserts on that.
            Journaling found = null;
            WaitUntil(() => (found = Journaling.Sent.Skip(after).FirstOrDefault(j => j.LogType == typeof(JournalVeldadexElevatorMessageType)
                && j.PrimaryObjectName == ElevatorSystem.Name && j.MessageId == messageId)) != null, TimeSpan.FromSeconds(10));
            return found;
        }

        /// <summary>A floor of the elevator system at the landing.</summary>
        public DataServiceObject Floor(string name, int landingIndex)
        {
            // The landing index given here is what the frames later report as the DOP's floor id,
            // for example 5 for Floor("Shared", 5).
            return Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREFloor Name={0}-{1} LandingIndex={2} ElevatorGUID={3} ElevatorObjectID={4} FloorStatus=Normal Template=false", name, Tag, landingIndex, ElevatorSystem.GUID, ElevatorSystem.ObjectID);
        }

        /// <summary>
        /// Builds the failure text: the current statuses, then at most 30 each of logged errors,
        /// received frames and journal entries.
        /// </summary>
        public string Diag()
        {
            var es = Current();
            return "\nSTATUS: " + (es == null ? "none" : es.CommunicationStatus + "/" + es.EDAPrimaryCommunicationStatus) +
                   "\nERR: " + string.Join("\n", ErrorLogger.Entries.Select(e => e.Value).Take(30)) +
                   "\nFRAMES: " + string.Join("; ", Controller.Received.Select(x => x.ToString()).Take(30)) +
                   "\nJOURNAL: " + string.Join("; ", Journaling.Sent.Select(j => j.LogType.Name + ":" + j.MessageId + ":" + j.PrimaryObjectName).Take(30));
        }

        /// <summary>
        /// The host is disposed first, then the controller.
        /// </summary>
        public void Dispose()
        {
            Host.Dispose();
            Controller.Dispose();
        }
    }

    /// <summary>
    /// Parallel runs are disabled for this collection, so no other collection's tests run while the
    /// process-wide driver is live.
    /// </summary>
    [CollectionDefinition("Veldadex driver", DisableParallelization = true)]
    public class VeldadexDriverCollection { }

    [Collection("Veldadex driver")]
    public class VeldadexDriverRunTests : IClassFixture<VeldadexDriverFixture>
    {
        /// <summary>
        /// One fixture, with one running driver, is shared by every test in the class.
        /// </summary>
        private readonly VeldadexDriverFixture f;
        public VeldadexDriverRunTests(VeldadexDriverFixture fixture) { f = fixture; }

        [Fact]
        public void Eli_and_rcgif_channels_come_online_are_journaled_and_go_offline_when_heartbeats_stop()
        {
            f.WaitOnline();
            // 063 journals a primary link going offline with formats "_2" (ELI) and "_13" (RCGIF), coming online with "_1"
            // and "_11"; 053 sends them as 070's messages 902/913 and 901/911, whose texts are these.
            f.Controller.Answer = false;
            try
            {
                Assert.True(VeldadexDriverFixture.WaitUntil(() => f.Current().CommunicationStatus == CommunicationStateEnum.Offline
                    && f.Current().EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline, TimeSpan.FromSeconds(10)), f.Diag());
                var eliOffline = f.WaitForJournal(902);
                Assert.True(eliOffline != null, f.Diag());
                Assert.Equal("'" + f.ElevatorSystem.Name + "' Destination Dispatch(ELI) Server A is Offline", eliOffline.Text);
                var rcgifOffline = f.WaitForJournal(913);
                Assert.True(rcgifOffline != null, f.Diag());
                Assert.Equal("'" + f.ElevatorSystem.Name + "' Elevator Direct Access(RCGIF) Server A is Offline", rcgifOffline.Text);
            }
            finally
            {
                // Restored in finally so that later tests in the class find the channels coming
                // online again, even if this test fails.
                f.Controller.Answer = true;
            }
            // Entries before this point include the offline and startup messages, so counting from
            // here makes the online checks see only the recovery.
            int before = Journaling.Sent.Length;
            f.WaitOnline();
            var eliOnline = f.WaitForJournal(901, before);
            Assert.True(eliOnline != null, f.Diag());
            Assert.Equal("'" + f.ElevatorSystem.Name + "' Destination Dispatch(ELI) Server A is Online", eliOnline.Text);
            var rcgifOnline = f.WaitForJournal(911, before);
            Assert.True(rcgifOnline != null, f.Diag());
            Assert.Equal("'" + f.ElevatorSystem.Name + "' Elevator Direct Access(RCGIF) Server A is Online", rcgifOnline.Text);
        }

        [Fact]
        public void Changing_a_default_landing_matrix_sends_the_new_mask()
        {
            f.WaitOnline();
            // Created and persisted directly, which assigns the ObjectID that the DOP's
            // DefaultLandingMatrixID refers to.
            var lm = (VeldadexCCUREDefaultLandingMatrix)ClientServerConnection.Instance.CreateObject(typeof(VeldadexCCUREDefaultLandingMatrix));
            lm.Name = "DLM-" + f.Tag;
            lm.Template = false;
            lm.LandingMatrixValues = new byte[] { 1, 0, 1, 0, 0, 0, 0, 0 };
            ClientServerConnection.Instance.PersistObject(lm);
            var floor = VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREFloor Name=F2-{0} LandingIndex=2 ElevatorGUID={1} ElevatorObjectID={2} FloorStatus=Normal Template=false", f.Tag, f.ElevatorSystem.GUID, f.ElevatorSystem.ObjectID);
            // The floor at landing 2 becomes the DOP's LandingGUID, and the frame later reports
            // that as floor id 2.
            var dop = VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOP Name=DOP-{0} KioskIndex=258 ElevatorGUID={1} LandingGUID={2} DefaultLandingMatrixID={3} DoorID=9001 DisconnectedMaskID=Specific Template=false Enabled=true", f.Tag, f.ElevatorSystem.GUID, floor.GUID, lm.ObjectID);
            // The DOP's connected matrix for call type 0, saved as part of the DOP (its aggregate).
            var dopMatrix = (BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix)ClientServerConnection.Instance.CreateObject(typeof(BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix));
            dopMatrix.ConnectedLandingMatrixID = lm.ObjectID;
            dopMatrix.CallType = 0;
            dop.Container.Add(dopMatrix);
            ClientServerConnection.Instance.PersistObject(dop);
            // The pause lets the driver handle the new objects, and Clear drops any frames they
            // caused. WaitFor below can then only match a frame caused by the matrix change.
            Thread.Sleep(300);
            f.Controller.Clear();

            // Fetched again and changed from 1,0,1,0 to 1,1,1,1 in its first four landings.
            var changed = (VeldadexCCUREDefaultLandingMatrix)ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(VeldadexCCUREDefaultLandingMatrix), lm.ObjectID));
            changed.LandingMatrixValues = new byte[] { 1, 1, 1, 1, 0, 0, 0, 0 };
            ClientServerConnection.Instance.PersistObject(changed);

            var frame = f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.DOP_DEFAULT_MASK, TimeSpan.FromSeconds(5));
            Assert.True(frame != null, f.Diag());
            // DOP default mask body (after header and sub-header 1): system state, reserved, DOP id, floor id, number of floors, then one uint a floor.
            string bytes = BitConverter.ToString(frame.Bytes);
            Assert.True(frame.Bytes[29] == 2, bytes);   // connected
            Assert.True(frame.Bytes[31] == 1, bytes);   // DOP 1 (high byte of KioskIndex 0x0102) ...
            Assert.True(BitConverter.ToUInt16(frame.Bytes, 32) == 2, bytes);   // ... at floor 2
            // Eight uints from offset 36, one per floor, each equal to the new matrix's byte for
            // that landing.
            Assert.Equal(new uint[] { 1, 1, 1, 1, 0, 0, 0, 0 }, Enumerable.Range(0, 8).Select(i => BitConverter.ToUInt32(frame.Bytes, 36 + 4 * i)).ToArray());
        }

        [Fact]
        public void A_default_landing_matrix_change_reaches_a_DOP_listed_after_one_whose_elevator_system_is_gone()
        {
            f.WaitOnline();
            // The hex value 0x0100000000000000 stands for the bytes 1,0,0,0,0,0,0,0, one per
            // landing.
            var lm = (VeldadexCCUREDefaultLandingMatrix)VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix Name=Shared-{0} Template=false LandingMatrixValues=0x0100000000000000", f.Tag);
            // A DOP left from an elevator system that no longer exists, then a DOP of this one (DOP 2 at landing 5), both using the matrix.
            var oldFloor = f.Floor("Orphan", 6);
            // The orphan's ElevatorGUID is a new GUID that matches no elevator system, and it is
            // persisted before the shared DOP.
            var orphan = VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOP Name=OrphanDOP-{0} KioskIndex=1798 ElevatorGUID={1} LandingGUID={2} Template=false Enabled=true", f.Tag, Guid.NewGuid(), oldFloor.GUID);
            orphan.Container.Add(new BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix { CallType = 0, ConnectedLandingMatrixID = lm.ObjectID });
            ClientServerConnection.Instance.PersistObject(orphan);
            var floor = f.Floor("Shared", 5);
            var dop = VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOP Name=SharedDOP-{0} KioskIndex=517 ElevatorGUID={1} LandingGUID={2} Template=false Enabled=true", f.Tag, f.ElevatorSystem.GUID, floor.GUID);
            dop.Container.Add(new BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix { CallType = 0, ConnectedLandingMatrixID = lm.ObjectID });
            ClientServerConnection.Instance.PersistObject(dop);
            Thread.Sleep(300);
            f.Controller.Clear();

            // UpdateObject changes only the stored matrix's LandingMatrixValues property.
            ClientServerConnection.Instance.UpdateObject(lm.ObjectKey, new[] { "LandingMatrixValues" }, new object[] { new byte[] { 1, 1, 0, 0, 1, 0, 0, 0 } });

            // Filtering on byte 31 == 2 picks the shared DOP's frame, because KioskIndex 517 is
            // 0x0205 with high byte 2. The frame's arrival shows the orphan listed before it did
            // not stop the change.
            var frame = f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.DOP_DEFAULT_MASK && fr.Bytes[31] == 2, TimeSpan.FromSeconds(5));
            Assert.True(frame != null, f.Diag());
            Assert.Equal(5, BitConverter.ToUInt16(frame.Bytes, 32));
            Assert.Equal(new uint[] { 1, 1, 0, 0, 1, 0, 0, 0 }, Enumerable.Range(0, 8).Select(i => BitConverter.ToUInt32(frame.Bytes, 36 + 4 * i)).ToArray());
        }

        [Fact]
        public void A_DOP_call_type_edit_sends_its_connected_and_disconnected_call_type_masks()
        {
            f.WaitOnline();
            // 0x1B1B... gives two landings of 27 and 0x1B00... gives one, as the asserted masks
            // below show.
            var day = (VeldadexCCUREDefaultLandingMatrix)VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix Name=Day-{0} Template=false LandingMatrixValues=0x1B1B000000000000", f.Tag);
            var night = (VeldadexCCUREDefaultLandingMatrix)VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDefaultLandingMatrix Name=Night-{0} Template=false LandingMatrixValues=0x1B00000000000000", f.Tag);
            var floor = f.Floor("CallType", 4);
            // KioskIndex 1540 is 0x0604, so this is DOP 6, the id the frames are filtered on.
            var dop = VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOP Name=CallTypeDOP-{0} KioskIndex=1540 ElevatorGUID={1} LandingGUID={2} Template=false Enabled=true", f.Tag, f.ElevatorSystem.GUID, floor.GUID);
            // One row holds both matrices for call type 3: day for connected, night for
            // disconnected.
            var row = new BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix { CallType = 3, ConnectedLandingMatrixID = day.ObjectID, DisconnectedLandingMatrixID = night.ObjectID };
            dop.Container.Add(row);
            ClientServerConnection.Instance.PersistObject(dop);
            Thread.Sleep(300);
            f.Controller.Clear();

            // The row's call type changed (a DOP edit): both call-type masks of DOP 6 at landing 4 are sent.
            ClientServerConnection.Instance.UpdateObject(row.ObjectKey, new[] { "CallType" }, new object[] { 7 });

            // Waits until exactly two call-type-mask frames for DOP 6 are received, one for each
            // system state.
            Assert.True(VeldadexDriverFixture.WaitUntil(() => f.Controller.Received.Count(fr => fr.CallTypeMasks != null && fr.DopId == 6) == 2, TimeSpan.FromSeconds(5)), f.Diag());
            // Keyed by system state. ToDictionary throws if two frames share a state, and Single
            // requires exactly one mask per frame, pairing the call type with its per-floor
            // values.
            var masks = f.Controller.Received.Where(fr => fr.CallTypeMasks != null).ToDictionary(fr => fr.SystemState, fr => fr.CallTypeMasks.Single());
            // The call type sent is the edited value 7, not the original 3.
            Assert.Equal(7, masks[2].Key);   // connected: the day matrix
            Assert.Equal(new uint[] { 27, 27, 0, 0, 0, 0, 0, 0 }, masks[2].Value);
            Assert.Equal(new uint[] { 27, 0, 0, 0, 0, 0, 0, 0 }, masks[1].Value);   // disconnected: the night matrix
        }

        [Fact]
        public void A_card_admitted_at_a_COP_door_opens_the_car_with_the_clearance_landing_matrix()
        {
            f.WaitOnline();
            var door = VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Door Name=CarReader-{0}", f.Tag);
            var person = VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel Name=Rider-{0} FirstName=Bo LastName=Car", f.Tag);
            var clearance = VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Clearance Name=CarClearance-{0}", f.Tag);
            VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePairBase PersonnelID={0} ClearanceID={1}", person.ObjectID, clearance.ObjectID);
            // The clearance's COP landing matrix allows landings 1 and 3 (front) and 2 (rear).
            VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREClearanceLandingMatrix Name=CarCLM-{0} Template=false ClearanceIndex={1} ElevatorObjectID={2} ElevatorGUID={3} LandingMatrixValues=0x0102010000000000", f.Tag, clearance.ObjectID, f.ElevatorSystem.ObjectID, f.ElevatorSystem.GUID);
            // FrontDoorID ties the car to the reader door, and ElevatorID 4 is the id the OPEN_COP
            // frame carries.
            VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCURECOP Name=Car-{0} ElevatorID=4 ElevatorGUID={1} ElevatorObjectID={2} FrontDoorID={3} NumberOfFloors=8 Template=false Enabled=true", f.Tag, f.ElevatorSystem.GUID, f.ElevatorSystem.ObjectID, door.ObjectID);
            Thread.Sleep(300);
            f.Controller.Clear();

            // Only landings with a non-zero matrix byte appear in the mask. The bytes 1,2,1 give
            // three entries: byte 1 sets bit 24 and byte 2 sets bit 25.
            Swipe(person, door, "CardSwipeAdmit");

            var open = f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.OPEN_COP, TimeSpan.FromSeconds(5));
            Assert.True(open != null, f.Diag());
            Assert.Equal(4, open.DopId);   // car 4 of group 1
            Assert.Equal(1, open.DopFloorId);
            // UserId carries the cardholder's ObjectID and is compared as a decimal.
            Assert.Equal((decimal)person.ObjectID, open.UserId);
            Assert.Equal(new uint[] { 1 | 1u << 24, 2 | 1u << 25, 3 | 1u << 24 }, open.Mask);
        }

        /// <summary>The host's card-swipe notification: the cardholder as primary object, the door (reader) as secondary.</summary>
        private static void Swipe(DataServiceObject person, DataServiceObject door, string messageType)
        {
            // Raised through the data service engine with state code 1 and the current UTC time;
            // each object is wrapped in a CoreDSO.
            ClientServerConnection.Instance.Engine.Notify(new CoreDSO(person), new LanneDex.CrossFire.Common.EventServer.MessageProxyEventArgs
            {
                MessageType = messageType, MessageTime = DateTime.UtcNow, StateCode = "1", SecondaryObject = new CoreDSO(door),
            }, true);
        }

        [Fact]
        public void A_card_admitted_at_a_DOP_reader_opens_the_DOP_with_the_clearance_mask_and_a_rejected_card_opens_nothing()
        {
            f.WaitOnline();
            // Access control: a cardholder holding a clearance, the DOP's reader door.
            var door = VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Door Name=Reader-{0}", f.Tag);
            var person = VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Personnel Name=Person-{0} FirstName=Ann LastName=Lift", f.Tag);
            var clearance = VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.Clearance Name=Clearance-{0}", f.Tag);
            VeldadexDriverFixture.Seed("LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePairBase PersonnelID={0} ClearanceID={1}", person.ObjectID, clearance.ObjectID);
            // The clearance's DOP landing matrix: call type 0 -> a default landing matrix allowing landings 1, 2 (front) and 4 (rear).
            var lm = (VeldadexCCUREDefaultLandingMatrix)ClientServerConnection.Instance.CreateObject(typeof(VeldadexCCUREDefaultLandingMatrix));
            lm.Name = "CardLM-" + f.Tag;
            lm.Template = false;
            // One byte per landing: 1,1,0,2 gives landings 1 and 2 front, nothing at landing 3,
            // and landing 4 rear.
            lm.LandingMatrixValues = new byte[] { 1, 1, 0, 2, 0, 0, 0, 0 };
            ClientServerConnection.Instance.PersistObject(lm);
            var clm = (VeldadexCCUREDOPClearanceLandingMatrix)ClientServerConnection.Instance.CreateObject(typeof(VeldadexCCUREDOPClearanceLandingMatrix));
            clm.Name = "CLM-" + f.Tag;
            clm.Template = false;
            clm.ClearanceIndex = clearance.ObjectID;
            clm.ElevatorObjectID = f.ElevatorSystem.ObjectID;
            clm.ElevatorGUID = f.ElevatorSystem.GUID;
            // The map row links call type 0, at priority 0, to lm for this clearance on this
            // elevator system.
            clm.Container.Add(new BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPClearanceLandingMatrixMap { LandingMatrixID = lm.ObjectID, CallType = 0, Priority = 0, Lifts = new byte[8] });
            ClientServerConnection.Instance.PersistObject(clm);
            // The DOP (id 3, KioskIndex 0x0301) at landing 1, read by the door.
            var floor = f.Floor("Lobby", 1);
            // DoorID makes the seeded door this DOP's reader, which is how the swipe on that door
            // reaches it.
            VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOP Name=CardDOP-{0} KioskIndex=769 ElevatorGUID={1} LandingGUID={2} DoorID={3} Template=false Enabled=true", f.Tag, f.ElevatorSystem.GUID, floor.GUID, door.ObjectID);
            Thread.Sleep(300);
            f.Controller.Clear();

            Swipe(person, door, "CardSwipeAdmit");

            var open = f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.OPEN_DOP, TimeSpan.FromSeconds(5));
            Assert.True(open != null, f.Diag());
            Assert.Equal(3, open.DopId);
            Assert.Equal(1, open.DopFloorId);
            Assert.Equal((decimal)person.ObjectID, open.UserId);
            // One entry an allowed landing: its number, bit 24 for the front door, bit 25 for the rear.
            Assert.Equal(new uint[] { 1 | 1u << 24, 2 | 1u << 24, 4 | 1u << 25 }, open.Mask);

            // Cleared so that the OPEN_DOP from the admitted swipe does not count against the
            // rejection check.
            f.Controller.Clear();
            Swipe(person, door, "CardRejected");
            // The DOP is told of the denial (a DOP message), and no DOP-open frame goes out.
            Assert.True(f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.DOP_MESSAGE, TimeSpan.FromSeconds(5)) != null, f.Diag());
            // The short pause after the DOP message gives a stray OPEN_DOP time to arrive before
            // the test asserts that none did.
            Thread.Sleep(300);
            Assert.DoesNotContain(f.Controller.Received, fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.OPEN_DOP);
        }

        [Fact]
        public void A_floor_secured_by_a_manual_action_sends_the_secure_command_and_is_journaled_and_cancelled_is_given_back()
        {
            f.WaitOnline();
            var floor = f.Floor("Secure", 3);
            // The operator's manual action: secure that floor (one action item).
            var action = new ManualAction { Name = "Secure-" + f.Tag, OperatorName = "operator", Status = ManualActionStatus.Pending };
            action.Container.Add(new ActionItem { TargetType = typeof(VeldadexCCUREFloor), TargetID = floor.ObjectID, ActionType = typeof(BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexEsSecureCommand).FullName, ActionObject = new BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexEsSecureCommand() });
            ClientServerConnection.Instance.PersistObject(action);
            Thread.Sleep(300);
            f.Controller.Clear();

            // The host's action engine runs it.
            ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.DoingNow });
            try
            {
                var frame = f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.DOP_GLOBAL_DEFAULT_MASK, TimeSpan.FromSeconds(5));
                Assert.True(frame != null, f.Diag());
                // Global mask body (after header and sub-header 1): system state, mask position, number of floors, then one uint a floor:
                // landing 3 has its door bits cleared, the others keep the global matrix's value.
                Assert.Equal(new uint[] { 27, 27, 0, 27, 27, 27, 27, 27 }, Enumerable.Range(0, 8).Select(i => BitConverter.ToUInt32(frame.Bytes, 33 + 4 * i)).ToArray());
                // the manual action's entry (015's, handed to the client interface engine) is listed in the journal
                Assert.True(VeldadexDriverFixture.WaitUntil(() => Journaling.Sent.Any(j => j.PrimaryObjectName == action.Name
                    && j.SecondaryObjectKey != null && j.SecondaryObjectKey.ObjectID == floor.ObjectID && j.MessageId == (int)LanneDex.CrossFire.Common.Shared.JournalLogActionCode.ManualActionSecuredLocked), TimeSpan.FromSeconds(5)), f.Diag());
            }
            finally
            {
                // Cleared before cancelling, so the frame awaited after the finally is the one
                // caused by the cancel and not the secure frame.
                f.Controller.Clear();
                ClientServerConnection.Instance.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { ManualActionStatus.Cancelled });
            }
            // Cancelled: the next global mask has landing 3's door bits back.
            var back = f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.DOP_GLOBAL_DEFAULT_MASK, TimeSpan.FromSeconds(5));
            Assert.True(back != null, f.Diag());
            // Offset 33 + 4 * 2 = 41 holds landing 3's value, which is 27 again, the global
            // matrix's byte.
            Assert.Equal(27u, BitConverter.ToUInt32(back.Bytes, 33 + 4 * 2));
        }
    }
}

namespace Integrations.Tests
{
    /// <summary>053's journal plug-in for the Veldadex elevator log type (070), called as 027's journal proxy calls it.</summary>
    public class VeldadexElevatorJournalMessageTests
    {
        /// <summary>
        /// Notes the length of Journaling.Sent, then returns the one entry the call added, or null
        /// if none. SingleOrDefault throws if more than one was added. The helper is set up with
        /// the elevator message type and with persistence turned off.
        /// </summary>
        private static Journaling Journal(string format, System.Collections.Generic.Dictionary<string, object> parameters)
        {
            int before = Journaling.Sent.Length;
            new BRAVEBEX.Enterprice.Elevator.Veldadex.Victor.JournalHelper.VeldadexElevatorJournalMessage().JournalMessage(new BRAVEBEX.Intrusion.Common.IjournalProxy.JournalHelper
            {
                MessageFormatProperty = format,
                MessageTypeProperty = "JournalVeldadexElevatorMessageType",
                MsgPersistOption = BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.DoNotPersistMessage,
                MsgFormatParameterDictionary = parameters
            });
            return Journaling.Sent.Skip(before).SingleOrDefault();
        }

        [Fact]
        public void A_dispatched_car_is_journaled_with_its_user_call_type_floor_and_side_in_the_format_order()
        {
            // A real Personnel object, so the entry's PrimaryObjectKey can be compared with its
            // key.
            var person = (DataServiceObject)ClientServerConnection.Instance.CreateObject(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel));
            person["Name"] = "Ann-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ClientServerConnection.Instance.PersistObject(person);
            // Format _15 becomes message id 915. The parameters are supplied in a different order
            // from the sentence's wording, which follows the format: elevator first, then the
            // user.
            var entry = Journal("JournalVeldadexElevatorMessageFormatString_15", new System.Collections.Generic.Dictionary<string, object>
            {
                { "User", person["Name"] }, { "ServingElevatorId", "B" }, { "UserType", "0" }, { "DestinationFloor", "5" }, { "FloorSide", "Front" },
                { "PrimaryObject", person }, { "MessageTime", new DateTime(2026, 5, 14, 13, 45, 0).ToString(System.Globalization.CultureInfo.InvariantCulture) },
                { "MessageUtc", new DateTime(2026, 5, 14, 11, 45, 0) }, { "stateCode", "7" },
            });

            Assert.NotNull(entry);
            Assert.Equal(typeof(JournalVeldadexElevatorMessageType), entry.LogType);
            Assert.Equal(915, entry.MessageId);
            Assert.Equal(person.ObjectKey, entry.PrimaryObjectKey);
            // MessageDateTime equals the parsed MessageTime string, not MessageUtc.
            Assert.Equal(new DateTime(2026, 5, 14, 13, 45, 0), entry.MessageDateTime);
            Assert.Equal("Elevator B is dispatched for User '" + person["Name"] + "' (Call Type 0) and is directed toward Floor 5, Front.", entry.Text);
            // The lower-case stateCode parameter appears among MessageItems under the key
            // StateCode.
            Assert.Contains(entry.MessageItems, i => i.Key == "StateCode" && (string)i.Value == "7");
        }

        [Fact]
        public void An_unknown_format_or_a_missing_parameter_sends_nothing()
        {
            // Both calls pass only an Object parameter, and neither may add a journal entry.
            Assert.Null(Journal("JournalVeldadexElevatorMessageFormatString_19", new System.Collections.Generic.Dictionary<string, object> { { "Object", "ES-1" } }));
            Assert.Null(Journal("JournalVeldadexElevatorMessageFormatString_5", new System.Collections.Generic.Dictionary<string, object> { { "Object", "ES-1" } }));
        }
    }
}
