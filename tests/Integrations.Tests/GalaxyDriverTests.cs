/*
 * Runs the Galaxy intrusion driver end to end inside the test process. GalaxyDriverFixture clears
 * the shared static thread manager and DSO cache by reflection and seeds panel objects, each
 * paired with a GalaxyPanelStandIn listening on loopback, along with their zones, areas, outputs,
 * events and schedules. It then shortens the driver's timings, starts the server component in a
 * ServerComponentHost and connects each device's alarm channel. The tests drive the driver by
 * notifying client event args through Data.Engine, by updating stored objects, or by reporting
 * events from a device. They then poll the data service, the device's command log and
 * Journaling.Sent with WaitFor until the expected state appears. The fixture is shared by every
 * test in the class, so tests that reuse a panel use their own area, zone and output numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent;
using GalaxyPanelDevice;
using Host;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using Xunit;
using Partition = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Partition;
using Panel = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel;
using Zone = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Zone;

namespace Integrations.Tests
{
    /// <summary>
    /// The Galaxy driver (109) started once through the stand-in host as the host starts a server component
    /// (its shutdown stops the driver's shared schedulers and processors for good), over the in-memory data
    /// service, with one panel object and one panel stand-in on 127.0.0.1 per job, so the jobs do not meet.
    /// </summary>
    public class GalaxyDriverFixture : IDisposable
    {
        /// <summary>
        /// The order matters: the statics are cleared and every object and timing is set before
        /// Host.Start, so the driver starts against the seeded panels. The alarm channels are
        /// connected only after the start.
        /// </summary>
        public GalaxyDriverFixture()
        {
            // A fresh queue thread manager: another driver started earlier in this process shuts its own down.
            typeof(BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor.ThreadManager).GetField("_currentInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // and fresh caches (079's: the first driver to cache a type keeps it)
            typeof(BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent).GetField("_dsoCache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, ObservableDSOCollection>());

            // The Status panel gets one output. Seed returns the objects it created, and Single
            // throws unless the seed text produced exactly one.
            Status = new Seeded("status");
            // An output stored for the panel: the driver resets it as the panel connects.
            ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True Template=False OutputNumber=1 DeviceGUID={2} DeviceID={3}",
                typeof(Output).FullName, GalaxyDriverTests.Unique("output"), Status.Panel.GUID, Status.Panel.ObjectID))).Single();
            // The Events panel is the one the alarm-channel tests report events on.
            Events = new Seeded("events");
            // Zone 1001 is the enabled zone whose number the zone-alarm test's report carries.
            EventZone = (Zone)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False ZoneNumber=1001 DeviceGUID={2} DeviceID={3}",
                typeof(Zone).FullName, GalaxyDriverTests.Unique("zone"), Events.Panel.GUID, Events.Panel.ObjectID))).Single();
            // The Arm panel is shared by the client command tests, which each seed their own area,
            // zone or output number on it.
            Arm = new Seeded("arm");
            // Area 1 is the target of the single-area arm test, which expects the command "Arm
            // area 1".
            ArmPartition = (Partition)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False GroupNumber=1 DeviceGUID={2} DeviceID={3}",
                typeof(Partition).FullName, GalaxyDriverTests.Unique("area"), Arm.Panel.GUID, Arm.Panel.ObjectID))).Single();
            // Zone 1011 on the Events panel is seeded with Enabled=False. The zone-alarm test
            // reports it first and expects it neither in alarm nor journaled.
            DisabledZone = (Zone)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=False Template=False ZoneNumber=1011 DeviceGUID={2} DeviceID={3}",
                typeof(Zone).FullName, GalaxyDriverTests.Unique("zone"), Events.Panel.GUID, Events.Panel.ObjectID))).Single();
            // This device is stopped inside Seeded before its panel is stored, so no handshake
            // ever succeeds. It is left out of the alarm-connect loop below.
            Offline = new Seeded("offline", answer: false);
            // Area 1 on the panel that never answers, used to check that an arm request fails with
            // a journal entry.
            OfflinePartition = (Partition)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False GroupNumber=1 DeviceGUID={2} DeviceID={3}",
                typeof(Partition).FullName, GalaxyDriverTests.Unique("area"), Offline.Panel.GUID, Offline.Panel.ObjectID))).Single();
            // The Sync panel's device is given names for the synchronize test to read back.
            Sync = new Seeded("sync");
            // The synchronize test expects the partition with GroupNumber 2 to carry this name.
            Sync.Device.AreaNames[2] = "Stores";
            // The synchronize test expects zone number 1011 to carry this name. The bypass test
            // pairs that same number with ZoneIndex 8.
            Sync.Device.ZoneNames[8] = "Back door";
            // A separate panel for the manual-action test, so its synchronization status is not
            // already set by the client synchronize test.
            ManualSync = new Seeded("manual-sync");
            // A panel that finds, as it comes online, an Active event arming its area 1 and an Active schedule whose
            // action (its journal action for the Active state) force-synchronizes the panel.
            Reapply = new Seeded("reapply");
            // Set before Host.Start, so the driver already reads this short zone list when the
            // panel first comes online.
            Reapply.Device.ZoneCount = 1; // a short download: the synchronization runs while the other jobs start
            // The schedule GUID and the action GUID join the three seeded rows below: the
            // JournalActions row points at the action through ActionGUID and at the schedule
            // through SourceGUID.
            Guid schedule = Guid.NewGuid(), action = Guid.NewGuid();
            // Area 1 of the Reapply panel, which the event's action item targets through TargetID.
            var area = ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True Template=False GroupNumber=1 DeviceGUID={2} DeviceID={3}",
                typeof(Partition).FullName, GalaxyDriverTests.Unique("area"), Reapply.Panel.GUID, Reapply.Panel.ObjectID))).Single();
            // Every line of the seed text, the "+" action-item line included, becomes one element
            // of the result. So the elements are XFEvent at 0, ActionItem at 1, TimeSpec at 2,
            // GalaxyAction at 3 and JournalActions at 4.
            var reapply = ServerComponentHost.Seed(new StringReader(string.Format("{0} Name=Alert Enabled=True ActiveStatus=Active\n+ {1} TargetType={2} TargetID={3} ActionType={4}\n" +
                "{5} GUID={6} Name=Night Active=True\n{7} GUID={8} Name=Night-sync\n{9} ActionGUID={8} SourceGUID={6} EnumValue=Active",
                typeof(XFEvent).FullName, typeof(ActionItem).FullName, typeof(GalaxyCCurePartition).FullName, area.ObjectID, ConstantDefinition.GalaxyArmAction,
                typeof(TimeSpec).FullName, schedule, typeof(GalaxyAction).FullName, action, typeof(TORLEVO.Enterprise.Common.EventManagement.JournalActions).FullName)));
            // reapply[3] is the GalaxyAction, so this item hangs under the schedule's action and
            // targets the Reapply panel by its GUID.
            ServerComponentHost.Seed(new StringReader(string.Format("{0} ParentObjectID={1} DeviceType={2} DeviceGUID={3} ActionID=1",
                typeof(GalaxyActionItems).FullName, reapply[3].ObjectID, typeof(GalaxyCCurePanel).FullName, Reapply.Panel.GUID)));

            // Short timings for the tests: the offline threshold (minutes) and the reconnect wait of a
            // command to a panel not online (minutes) are 0, commands are spaced 20 ms apart.
            AppConfigReader.OfflineThreshold = 0;
            // Both values are in minutes. At 0 the heartbeat marks a silent panel Offline on its
            // first check, and a command to an offline panel does not wait for a reconnect.
            AppConfigReader.ConnectionTimeOut = 0;
            AppConfigReader.CommandInterval = 20;
            // All tests share this host. Its Dispose in the fixture's Dispose is the one shutdown
            // of the driver's shared schedulers.
            Host = new ServerComponentHost();
            Host.Start(typeof(GalaxyServerComponent).FullName, TimeSpan.FromSeconds(1));

            // Each stand-in connects in to its panel's alarm channel once the driver listens.
            foreach (var s in new[] { Status, Events, Arm, Sync, ManualSync, Reapply })
                GalaxyDriverTests.WaitFor(() => { try { s.Device.ConnectAlarm(s.AlarmPort); return true; } catch (SocketException) { return false; } });
        }

        /// <summary>A panel object as a seed file gives it (the stand-in's command port, a free alarm port) and its stand-in.</summary>
        public class Seeded
        {
            /// <summary>
            /// answer=false stops the device before its panel object is stored.
            /// </summary>
            public Seeded(string name, bool answer = true)
            {
                // The device is created first because the seed needs its CommandPort.
                Device = new GalaxyPanelStandIn();
                // The driver listens on the alarm port and the device connects to it, so a
                // currently unused local port is picked.
                AlarmPort = GalaxyDriverTests.FreePort();
                string seed = string.Format(
                    "{0} Name={1} Enabled=True Template=False IPAddress=127.0.0.1 CommandPort={2} HostIPAddress=127.0.0.1 AlarmPort={3} PanelAccountNumber=1234 PanelType=1 CommandChannelStatus=Unknown AlarmChannelStatus=Unknown",
                    typeof(Panel).FullName, GalaxyDriverTests.Unique("galaxy-" + name), Device.CommandPort, AlarmPort);
                // Stopped before Seed, so the driver finds nothing answering when it loads the
                // panel.
                if (!answer) Device.Stop();
                // The stored panel object; tests read its live state through Stored, keyed by this
                // object.
                Panel = (Panel)ServerComponentHost.Seed(new StringReader(seed)).Single();
            }

            /// <summary>
            /// The panel device: it records the commands it receives and sends the event reports
            /// the tests ask for.
            /// </summary>
            public GalaxyPanelStandIn Device { get; private set; }
            /// <summary>
            /// The port the device connects to once the driver listens; ConnectAlarm throws
            /// SocketException until then.
            /// </summary>
            public int AlarmPort { get; private set; }
            public Panel Panel { get; private set; }
        }

        public ServerComponentHost Host { get; private set; }
        public Seeded Status { get; private set; }
        public Seeded Events { get; private set; }
        public Zone EventZone { get; private set; }
        public Seeded Arm { get; private set; }
        public Partition ArmPartition { get; private set; }
        public Zone DisabledZone { get; private set; }
        public Seeded Offline { get; private set; }
        public Partition OfflinePartition { get; private set; }
        public Seeded Sync { get; private set; }
        public Seeded ManualSync { get; private set; }
        public Seeded Reapply { get; private set; }

        /// <summary>
        /// The host is disposed before the devices. The Offline device is also disposed here,
        /// though it was stopped in its constructor.
        /// </summary>
        public void Dispose()
        {
            Host.Dispose();
            // The Status device is disposed here too, after the status test has stopped it.
            foreach (var s in new[] { Status, Events, Arm, Offline, Sync, ManualSync, Reapply }) s.Device.Dispose();
        }
    }

    /// <summary>Runs alone: the driver shares the server core's static thread manager and caches (024, 079) with
    /// any other driver started in the same process, and its shutdown stops them.</summary>
    [CollectionDefinition("GalaxyDriver", DisableParallelization = true)]
    public class GalaxyDriverCollection { }

    /// <summary>
    /// Joins the collection defined above, so these tests never run in parallel with another
    /// collection's driver.
    /// </summary>
    [Collection("GalaxyDriver")]
    public class GalaxyDriverTests : IClassFixture<GalaxyDriverFixture>
    {
        /// <summary>
        /// One fixture instance for the whole class. State left by one test, such as commands and
        /// journals, is visible to the next.
        /// </summary>
        private readonly GalaxyDriverFixture driver;

        /// <summary>
        /// xUnit injects the class fixture created once for all tests here.
        /// </summary>
        public GalaxyDriverTests(GalaxyDriverFixture driver) { this.driver = driver; }

        private static ClientServerConnection Data { get { return ClientServerConnection.Instance; } }

        /// <summary>
        /// Adds the first 8 hex characters of a new GUID, e.g. "zone" becomes "zone-" plus 8
        /// characters. Names stay distinct in the shared data service, so JournalOf matches only
        /// one object's entries.
        /// </summary>
        internal static string Unique(string name) { return name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        /// <summary>
        /// Binds port 0 so the OS picks a free loopback port, reads the port number back, then
        /// releases it for the caller to use.
        /// </summary>
        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Polls every 50 ms until the deadline (10 s by default), then checks once more, so a
        /// condition that turns true during the last sleep still passes. Exceptions from the
        /// condition propagate, which is why callers wrap ConnectAlarm in a try/catch.
        /// </summary>
        internal static bool WaitFor(Func<bool> condition, int ms = 10000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(ms);
            // condition() is checked before each sleep, so an already true condition returns at
            // once.
            while (DateTime.UtcNow < until) { if (condition()) return true; Thread.Sleep(50); }
            return condition();
        }

        /// <summary>
        /// Reads the object back from the data service by its ObjectKey, so assertions see what the
        /// driver stored rather than the instance the test holds.
        /// </summary>
        private static T Stored<T>(T dso) where T : DataServiceObject { return (T)Data.FindObject(dso.ObjectKey); }

        /// <summary>
        /// Filters every journal entry sent so far by primary object name and message ID. ToArray
        /// takes a snapshot, so Last and Length refer to one list.
        /// </summary>
        private static Journaling[] JournalOf(string name, int messageId)
        {
            return Journaling.Sent.Where(j => j.PrimaryObjectName == name && j.MessageId == messageId).ToArray();
        }

        /// <summary>What the driver's heartbeat job does on each run, for every panel.</summary>
        private static void Heartbeat()
        {
            // Reads the driver's private static controller dictionary by reflection and calls
            // CheckHeartBeat on each controller.
            var controllers = (IDictionary)typeof(GalaxyServerComponent).GetField("PanelControllersCollection", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // Copies the controllers to an array first, so the loop does not enumerate the live
            // dictionary while heartbeats run.
            foreach (GalaxyPanelController controller in controllers.Values.Cast<GalaxyPanelController>().ToArray()) controller.CheckHeartBeat();
        }

        [Fact]
        public void Panel_comes_online_on_both_channels_and_goes_offline_when_the_stand_in_stops_answering()
        {
            // Only this test stops the Status device, so the panel stays offline for the rest of
            // the run.
            var s = driver.Status;

            // Handshake on the command channel (panel identity, keypad session), alarm channel connected in.
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            // The alarm channel comes online only once the device has connected in from the
            // fixture.
            Assert.True(WaitFor(() => Stored(s.Panel).AlarmChannelStatus == ChannelStatusEnum.Online));
            // The "is Online" text is journaled under message ID 1001 with the panel's name.
            Assert.True(WaitFor(() => JournalOf(s.Panel.Name, 1001).Any(j => j.Text.EndsWith("is Online"))));

            // The stand-in stops answering: both channels drop, the reconnects fail, and the heartbeat
            // marks the command channel Offline (threshold 0) and journals it.
            s.Device.Stop();
            // The alarm channel goes Offline on its own once the device stops. The command channel
            // needs the heartbeat below.
            Assert.True(WaitFor(() => Stored(s.Panel).AlarmChannelStatus == ChannelStatusEnum.Offline));
            // Heartbeat runs inside the condition, so each poll runs a heartbeat before reading
            // the status back.
            Assert.True(WaitFor(() => { Heartbeat(); return Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Offline; }));
            // Last is safe here because the Online entry above already exists, and it checks that
            // Offline is the latest status journaled.
            Assert.True(WaitFor(() => JournalOf(s.Panel.Name, 1001).Last().Text.EndsWith("is Offline")));
        }

        /// <summary>
        /// Uses the Offline panel, whose device never answered.
        /// </summary>
        [Fact]
        public void Panel_that_never_answers_is_offline_and_its_arm_and_synchronize_requests_fail_with_journal_entries()
        {
            var s = driver.Offline;
            // Nothing else moves this panel's command channel, so the heartbeat is run in the loop
            // until it reads Offline.
            Assert.True(WaitFor(() => { Heartbeat(); return Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Offline; }));
            // No entry for this panel may mention Online, so it was never connected at any point.
            Assert.DoesNotContain(JournalOf(s.Panel.Name, 1001), j => j.Text.Contains("Online"));

            // Arm: the driver tries the command channel again, then journals the arm as failed.
            var areas = new Dictionary<int, List<int>> { { s.Panel.ObjectID, new List<int> { 1 } } };
            // The args map the panel's ObjectID to the area numbers to arm, here area 1.
            Data.Engine.Notify(driver.OfflinePartition, new GalaxyPartitionArmEventArgs(typeof(Partition), areas), true);
            // The failure is journaled under the partition's name with message ID 9004, not under
            // the panel's name.
            Assert.True(WaitFor(() => JournalOf(driver.OfflinePartition.Name, 9004).Any(j => j.Text.Contains("ArmSystemFailed"))));

            // Synchronize: marked failed and journaled.
            Data.Engine.Notify(s.Panel, new SynchronizeEventArgs(typeof(Panel), new List<int> { s.Panel.ObjectID }, (int)SynchronizationTypeEnum.All), true);
            // A synchronize of type All on an offline panel ends as SynchronizationFailed rather
            // than staying pending.
            Assert.True(WaitFor(() => Stored(s.Panel).SynchronizationStatus == PanelSynchronizeStatus.SynchronizationFailed));
            Assert.Contains(JournalOf(s.Panel.Name, 1001), j => j.Text.EndsWith("is SynchronizationFailed"));
        }

        /// <summary>
        /// Runs on the Events panel, whose zones 1001 (enabled) and 1011 (disabled) come from the
        /// fixture.
        /// </summary>
        [Fact]
        public void Zone_alarm_reported_on_the_alarm_channel_sets_the_zone_in_alarm_and_is_journaled()
        {
            var s = driver.Events;
            // Waits until the driver polls the device for events; a report made before that could
            // be missed.
            Assert.True(WaitFor(() => s.Device.PollingEvents));

            // A report for a disabled zone first, then for the enabled one: events are handled in order.
            s.Device.ReportEvent("#001234", "NBA1011/ri01/id005", "A1INTRUDER  1011");
            // The code carries zone number 1001, which matches EventZone's ZoneNumber.
            s.Device.ReportEvent("#001234", "NBA1001/ri01/id005", "A1INTRUDER  1001");

            Assert.True(WaitFor(() => Stored(driver.EventZone).AlarmStatus == ZoneAlarmStatus.Alarm));
            // Exactly one 9004 entry for the zone.
            Assert.True(WaitFor(() => JournalOf(driver.EventZone.Name, 9004).Length == 1));
            // Checked without waiting: the in-order handling shown above means the disabled zone's
            // report is already done.
            Assert.NotEqual(ZoneAlarmStatus.Alarm, Stored(driver.DisabledZone).AlarmStatus);
            Assert.Empty(JournalOf(driver.DisabledZone.Name, 9004));
        }

        /// <summary>
        /// Uses the Arm panel and its fixture area 1.
        /// </summary>
        [Fact]
        public void Client_partition_arm_request_goes_to_the_panel_as_the_arm_command_and_the_reported_state_is_stored()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));

            // A client arms area 1 of the panel (021's event args, through the host's notification service).
            var areas = new Dictionary<int, List<int>> { { s.Panel.ObjectID, new List<int> { 1 } } };
            // The event is raised on the partition object, and the args name the panel and area
            // number.
            Data.Engine.Notify(driver.ArmPartition, new GalaxyPartitionArmEventArgs(typeof(Partition), areas), true);

            // The device logs each command it receives as text, here "Arm area 1".
            Assert.True(WaitFor(() => s.Device.Commands.Contains("Arm area 1")));
            // The panel reports the area full set on the next status poll.
            Assert.True(WaitFor(() => Stored(driver.ArmPartition).ArmedState == (int)GalaxyModeStatus.Set));
        }

        /// <summary>
        /// Areas 2 and 3 are seeded on the Arm panel inside this test.
        /// </summary>
        [Fact]
        public void Client_partition_arm_request_for_two_areas_sets_both()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            // Seeded after the panel is online, and read through Stored like the fixture's areas.
            var areas = new[] { 2, 3 }.Select(n => (Partition)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False GroupNumber={2} DeviceGUID={3} DeviceID={4}",
                typeof(Partition).FullName, Unique("area"), n, s.Panel.GUID, s.Panel.ObjectID))).Single()).ToArray();

            // Two areas go to the panel as one group arm; the panel reports both full set.
            var request = new Dictionary<int, List<int>> { { s.Panel.ObjectID, new List<int> { 2, 3 } } };
            // Raised on the first area only; the args list both area numbers.
            Data.Engine.Notify(areas[0], new GalaxyPartitionArmEventArgs(typeof(Partition), request), true);

            // Both areas must reach Set from the panel's report, though the event was raised on
            // the first area only.
            Assert.True(WaitFor(() => areas.All(a => Stored(a).ArmedState == (int)GalaxyModeStatus.Set)));
            // Exactly one "Arm area 2" command reached the device for the two-area request.
            Assert.Single(s.Device.Commands, "Arm area 2");
        }

        /// <summary>
        /// The request carries ZoneIndex, not ZoneNumber: zone 1011 has index 8, and the command
        /// sent is "Bypass zone 8".
        /// </summary>
        [Fact]
        public void Client_zone_bypass_request_is_answered_once_and_the_panel_reports_the_zone_bypassed()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            // ZoneIndex=8 is what the request and the expected command use.
            var zone = (Zone)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False ZoneNumber=1011 ZoneIndex=8 DeviceGUID={2} DeviceID={3}",
                typeof(Zone).FullName, Unique("zone"), s.Panel.GUID, s.Panel.ObjectID))).Single();

            // Panel ObjectID mapped to the zone index 8.
            var zones = new Dictionary<int, List<int>> { { s.Panel.ObjectID, new List<int> { 8 } } };
            Data.Engine.Notify(zone, new GalaxyZoneBypassEventArgs(typeof(Zone), zones), true);

            // The bypassed state comes back from the panel and is polled from the stored zone.
            Assert.True(WaitFor(() => Stored(zone).GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.Bypassed));
            Assert.Single(s.Device.Commands, "Bypass zone 8");
        }

        /// <summary>
        /// Zone 1013 with index 10 is bypassed first, so the reset then has a bypass to undo.
        /// </summary>
        [Fact]
        public void Client_zone_reset_request_is_answered_once_and_the_panel_unbypass_event_resets_the_zone()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            var zone = (Zone)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False ZoneNumber=1013 ZoneIndex=10 DeviceGUID={2} DeviceID={3}",
                typeof(Zone).FullName, Unique("zone"), s.Panel.GUID, s.Panel.ObjectID))).Single();
            var zones = new Dictionary<int, List<int>> { { s.Panel.ObjectID, new List<int> { 10 } } };
            // Bypass first; the reset is only sent once Bypassed is stored.
            Data.Engine.Notify(zone, new GalaxyZoneBypassEventArgs(typeof(Zone), zones), true);
            Assert.True(WaitFor(() => Stored(zone).GalaxyInputSupervisionStatus == GalaxyInputSupervisionStatusEnum.Bypassed));

            // The reset's reply is taken as the reset's; the panel's unbypass event brings the zone back.
            Data.Engine.Notify(zone, new GalaxyZoneResetEventArgs(typeof(Zone), zones), true);
            // The reset is journaled under the zone's name with message ID 9004 and the Reset
            // sub-code text.
            Assert.True(WaitFor(() => JournalOf(zone.Name, 9004).Any(j => j.Text.Contains("JournalLogStateSubCode_Reset"))));
            // Read without waiting: once the reset entry is journaled, the zone is expected to be
            // back at Omitted.
            Assert.Equal(GalaxyInputSupervisionStatusEnum.Omitted, Stored(zone).GalaxyInputSupervisionStatus);
            // Exactly one "Reset zone 10", so the reset's reply did not trigger a second reset.
            Assert.Single(s.Device.Commands, "Reset zone 10");
        }

        /// <summary>
        /// Area 5 is armed, then disarmed, and both states are journaled under message ID 9003.
        /// </summary>
        [Fact]
        public void Client_partition_arm_and_disarm_are_journaled_as_the_status_the_area_holds()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            var area = (Partition)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False GroupNumber=5 DeviceGUID={2} DeviceID={3}",
                typeof(Partition).FullName, Unique("area"), s.Panel.GUID, s.Panel.ObjectID))).Single();
            var request = new Dictionary<int, List<int>> { { s.Panel.ObjectID, new List<int> { 5 } } };

            Data.Engine.Notify(area, new GalaxyPartitionArmEventArgs(typeof(Partition), request), true);
            // TrimEnd('.') lets the check match with or without a closing period.
            Assert.True(WaitFor(() => JournalOf(area.Name, 9003).Any(j => j.Text.TrimEnd('.').EndsWith("is Set"))));
            Data.Engine.Notify(area, new GalaxyPartitionDisarmEventArgs(typeof(Partition), request), true);
            // Last: the disarm must be the latest 9003 entry, after the earlier "is Set".
            Assert.True(WaitFor(() => JournalOf(area.Name, 9003).Last().Text.TrimEnd('.').EndsWith("is Unset")));
        }

        // The area state as the Galaxy partition lite (111) carries it, through the data contract serializer.
        [Fact]
        public void Area_state_of_the_partition_lite_goes_through_the_data_contract_serializer()
        {
            // The serializer is built for the lite enum type alone.
            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects.GalaxyModeStatusLiteEnum));
            // Each value is written and read back and must come back equal.
            foreach (var state in new[] { BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects.GalaxyModeStatusLiteEnum.Set, BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects.GalaxyModeStatusLiteEnum.DisarmedReady })
            {
                using (var stream = new MemoryStream())
                {
                    serializer.WriteObject(stream, state);
                    // The position is rewound so ReadObject starts at the written data.
                    stream.Position = 0;
                    Assert.Equal(state, serializer.ReadObject(stream));
                }
            }
        }

        /// <summary>
        /// Output number 1004 has OutputIndex 3, and the request and command use the index, as the
        /// zone bypass does.
        /// </summary>
        [Fact]
        public void Client_output_activate_request_switches_the_output_on_as_the_panel_reports_it()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            var output = (Output)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False OutputNumber=1004 OutputIndex=3 DeviceGUID={2} DeviceID={3}",
                typeof(Output).FullName, Unique("output"), s.Panel.GUID, s.Panel.ObjectID))).Single();

            // Panel ObjectID mapped to output index 3.
            var outputs = new Dictionary<int, List<int>> { { s.Panel.ObjectID, new List<int> { 3 } } };
            Data.Engine.Notify(output, new GalaxyOutputActivateEventArgs(typeof(Output), outputs), true);

            // ActiveStatus is stored from the panel's report and polled for.
            Assert.True(WaitFor(() => Stored(output).ActiveStatus == OutputActiveStatusEnum.Active));
            Assert.Single(s.Device.Commands, "Activate output 3");
        }

        /// <summary>
        /// Reads the Sync panel's areas and zones into stored objects.
        /// </summary>
        [Fact]
        public void Synchronize_from_the_client_reads_areas_and_zones_from_the_panel_into_objects()
        {
            var s = driver.Sync;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));

            // The client's synchronize (047's SyncEnum.ObjectSync) and the manual action's are Standard.
            Data.Engine.Notify(s.Panel, new SynchronizeEventArgs(typeof(Panel), new List<int> { s.Panel.ObjectID }, (int)SynchronizationTypeEnum.Standard), true);

            // A longer 30 s wait, because a full zone download takes longer than the default.
            Assert.True(WaitFor(() => Stored(s.Panel).SynchronizationStatus == PanelSynchronizeStatus.Synchronized, 30000));
            // Partitions and zones are found by the panel's DeviceGUID, so objects of other panels
            // are not counted.
            var partitions = ((DataServiceCollection)Data.FindCollection(typeof(Partition), "DeviceGUID = ?", new object[] { s.Panel.GUID })).Cast<Partition>().ToArray();
            var zones = ((DataServiceCollection)Data.FindCollection(typeof(Zone), "DeviceGUID = ?", new object[] { s.Panel.GUID })).Cast<Zone>().ToArray();
            // Exactly eight partitions. The Sync panel had none seeded beforehand, so all of them
            // come from the panel.
            Assert.Equal(8, partitions.Length);
            // The name set on the device for area 2 shows up in that partition's Name.
            Assert.Contains(partitions, p => p.GroupNumber == 2 && p.Name.Contains("Stores"));
            // The name set for zone index 8 arrives on zone number 1011.
            Assert.Contains(zones, z => z.ZoneNumber == 1011 && z.Name.Contains("Back door"));
            Assert.True(zones.Count(z => z.ZoneNumber > 1000) >= 48);
            // The synchronization's end is journaled under message ID 1001 as "is Synchronized".
            Assert.Contains(JournalOf(s.Panel.Name, 1001), j => j.Text.EndsWith("is Synchronized"));
        }

        /// <summary>
        /// Uses a panel of its own, so this synchronization is the only one that can set its
        /// status.
        /// </summary>
        [Fact]
        public void Manual_action_triggered_with_a_synchronize_item_synchronizes_its_panel()
        {
            // The ManualSync panel's status is not touched by the other synchronize tests.
            var s = driver.ManualSync;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            // A manual action with one action item, the Galaxy synchronize command on the panel (109 registers its handler with New).
            var action = (ManualAction)ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Status=Pending\n+ {2} TargetType={3} TargetID={4} ActionType={5}",
                typeof(ManualAction).FullName, Unique("manual-sync"), typeof(ActionItem).FullName, typeof(GalaxyCCurePanel).FullName, s.Panel.ObjectID,
                "BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.SyncCommand"))).First();

            // Changing Status to Triggered in the data service is the only trigger; the driver
            // runs the item from that update.
            Data.UpdateObject(action.ObjectKey, new[] { "Status" }, new object[] { LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus.Triggered });

            // Success is read from the panel's synchronization status, with the same 30 s
            // allowance as a client synchronize.
            Assert.True(WaitFor(() => Stored(s.Panel).SynchronizationStatus == PanelSynchronizeStatus.Synchronized, 30000));
        }

        // Job (047 → 109): a panel saved with 047's New, enabled, while the driver runs is connected and journaled Online.
        [Fact]
        public void Panel_created_with_the_client_while_the_driver_runs_comes_online()
        {
            // This device is not in the fixture, so using disposes it at the end of the test.
            using (var device = new GalaxyPanelStandIn(0, "127.0.0.9"))
            {
                // The alarm port is chosen before the form is filled, because the saved panel must
                // name it.
                int alarmPort = FreePort();
                string name = Unique("galaxy-new");
                // The client form is hosted, opened on its New menu entry, and disposed after the
                // save.
                using (var form = (ClientComponentForm)new ClientComponentHost(typeof(GalaxyPanelClientComponent).FullName).Run(NewExecutor.MenuID))
                {
                    // Pumps pending window messages once before the form's controls are looked up
                    // and filled.
                    System.Windows.Forms.Application.DoEvents();
                    foreach (string entry in new[] { "nameTextBox=" + name, "txtPanelAccountNumber=1234", "txtPanelIPAddress=127.0.0.9", "txtHostIPAddress=127.0.0.1", "txtCommandPort=" + device.CommandPort, "txtAlarmPort=" + alarmPort })
                        form.Controls.Find(entry.Split('=')[0], true)[0].Text = entry.Split('=')[1];
                    ((System.Windows.Forms.CheckBox)form.Controls.Find("enabledCheckBox", true)[0]).Checked = true;
                    ((System.Windows.Forms.Button)form.Controls.Find("saveButton", true)[0]).PerformClick();
                    // form.Saved confirms the save went through before the driver is awaited.
                    Assert.True(form.Saved);
                }

                // The alarm port only accepts once the driver has picked up the new panel and
                // listens for it.
                Assert.True(WaitFor(() => { try { device.ConnectAlarm(alarmPort); return true; } catch (SocketException) { return false; } }));
                // Journaled Online under the panel name typed into the form.
                Assert.True(WaitFor(() => JournalOf(name, 1001).Any(j => j.Text.EndsWith("is Online"))));
            }
        }

        /// <summary>
        /// Area 3 on the Reapply panel is the event's action item target.
        /// </summary>
        [Fact]
        public void Event_going_active_arms_the_area_of_its_action_item_and_going_inactive_disarms_it()
        {
            var s = driver.Reapply;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            var area = ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True Template=False GroupNumber=3 DeviceGUID={2} DeviceID={3}",
                typeof(Partition).FullName, Unique("area"), s.Panel.GUID, s.Panel.ObjectID))).Single();
            // First() takes the XFEvent; the "+" line's ActionItem is the second element.
            var xfEvent = ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True\n+ {2} TargetType={3} TargetID={4} ActionType={5}",
                typeof(XFEvent).FullName, Unique("event"), typeof(ActionItem).FullName, typeof(GalaxyCCurePartition).FullName, area.ObjectID, ConstantDefinition.GalaxyArmAction))).First();

            // Setting ActiveStatus in the data service is what makes the event go active.
            Data.UpdateObject(xfEvent.ObjectKey, new[] { "ActiveStatus" }, new object[] { LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Active });
            Assert.True(WaitFor(() => s.Device.Commands.Contains("Arm area 3")));
            // Going back to Inactive runs the reverse action on the same area.
            Data.UpdateObject(xfEvent.ObjectKey, new[] { "ActiveStatus" }, new object[] { LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Inactive });
            Assert.True(WaitFor(() => s.Device.Commands.Contains("Disarm area 3")));
        }

        /// <summary>
        /// The action item targets a group whose member is area 6, with the disarm action.
        /// </summary>
        [Fact]
        public void Event_going_active_disarms_the_areas_of_its_group_disarm_item_and_going_inactive_arms_them()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            var area = ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True Template=False GroupNumber=6 DeviceGUID={2} DeviceID={3}",
                typeof(Partition).FullName, Unique("area"), s.Panel.GUID, s.Panel.ObjectID))).Single();
            // A group with just a name.
            var group = ServerComponentHost.Seed(new StringReader(typeof(Group).FullName + " Name=" + Unique("group"))).Single();
            // The member links the group to area 6 by its ObjectID, with GalaxyCCurePartition as
            // the group type.
            ServerComponentHost.Seed(new StringReader(string.Format("{0} GroupID={1} TargetObjectID={2} GroupType={3}",
                typeof(GroupMember).FullName, group.ObjectID, area.ObjectID, typeof(GalaxyCCurePartition).FullName)));
            // The item's TargetType is Group, so the driver resolves the areas through the group
            // members.
            var xfEvent = ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True\n+ {2} TargetType={3} TargetID={4} ActionType={5}",
                typeof(XFEvent).FullName, Unique("event"), typeof(ActionItem).FullName, typeof(Group).FullName, group.ObjectID, ConstantDefinition.GalaxyDisarmAction))).First();

            Data.UpdateObject(xfEvent.ObjectKey, new[] { "ActiveStatus" }, new object[] { LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Active });
            Assert.True(WaitFor(() => s.Device.Commands.Contains("Disarm area 6")));
            // Checked right after the disarm shows up: no arm may come before the event goes
            // inactive.
            Assert.DoesNotContain("Arm area 6", s.Device.Commands);
            Data.UpdateObject(xfEvent.ObjectKey, new[] { "ActiveStatus" }, new object[] { LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Inactive });
            // Inactive reverses the disarm into "Arm area 6".
            Assert.True(WaitFor(() => s.Device.Commands.Contains("Arm area 6")));
        }

        /// <summary>
        /// Area 7 with a schedule whose action holds one item on the area.
        /// </summary>
        [Fact]
        public void Schedule_actions_for_one_area_run_that_areas_action_items()
        {
            var s = driver.Arm;
            Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
            var area = (Partition)ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True Template=False GroupNumber=7 DeviceGUID={2} DeviceID={3}",
                typeof(Partition).FullName, Unique("area"), s.Panel.GUID, s.Panel.ObjectID))).Single();
            Guid schedule = Guid.NewGuid(), action = Guid.NewGuid();
            // Here the elements are TimeSpec at 0, GalaxyAction at 1 and JournalActions at 2, so
            // seeded[1] is the action.
            var seeded = ServerComponentHost.Seed(new StringReader(string.Format("{0} GUID={1} Name={2} Active=True\n{3} GUID={4} Name={2}\n{5} ActionGUID={4} SourceGUID={1} EnumValue=Active",
                typeof(TimeSpec).FullName, schedule, Unique("schedule"), typeof(GalaxyAction).FullName, action, typeof(TORLEVO.Enterprise.Common.EventManagement.JournalActions).FullName)));
            // Set (0) on the area.
            ServerComponentHost.Seed(new StringReader(string.Format("{0} ParentObjectID={1} DeviceType={2} DeviceGUID={3} ActionID=0",
                typeof(GalaxyActionItems).FullName, seeded[1].ObjectID, typeof(GalaxyCCurePartition).FullName, area.GUID)));

            // Called directly with the area's GUID and ObjectID, without waiting for a schedule
            // change.
            GalaxyActionObject.DoAction4ScheduleOnPartition(area.GUID, area.ObjectID);
            // The action item's Set on area 7 reaches the device as "Arm area 7".
            Assert.True(WaitFor(() => s.Device.Commands.Contains("Arm area 7")));
        }

        /// <summary>
        /// Uses the Events panel; the zone 1002 for the second half is seeded in this test.
        /// </summary>
        [Fact]
        public void Panel_tamper_alarm_and_restoral_without_a_module_set_and_restore_the_panels_tamper_status()
        {
            var s = driver.Events;
            Assert.True(WaitFor(() => s.Device.PollingEvents));

            // A module-type tamper with an empty peripheral modifier is the panel's own.
            s.Device.ReportEvent("#001234", "NTA/ri01/pi", "A1MAX TAMP");
            // The alarm report sets the panel's own TamperStatus, since no module is named.
            Assert.True(WaitFor(() => Stored(s.Panel).TamperStatus == PanelTamperStatusEnum.Tamper));
            s.Device.ReportEvent("#001234", "NTR/ri01/pi", "A1MAX TAMP");
            // The restoral report moves it to TamperRestored, not back to a plain state.
            Assert.True(WaitFor(() => Stored(s.Panel).TamperStatus == PanelTamperStatusEnum.TamperRestored));

            // A zone's short-circuit tamper and its restoral.
            var zone = (Zone)ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Enabled=True Template=False ZoneNumber=1002 DeviceGUID={2} DeviceID={3}",
                typeof(Zone).FullName, Unique("zone"), s.Panel.GUID, s.Panel.ObjectID))).Single();
            // The code carries the new zone's number 1002.
            s.Device.ReportEvent("#001234", "NTA1002/ri01/id005", "A1TAMP S/C");
            Assert.True(WaitFor(() => Stored(zone).InputStateStatus == InputStateStatusEnum.ALARM));
            s.Device.ReportEvent("#001234", "NTR1002/ri01/id005", "A1TAMP S/C");
            Assert.True(WaitFor(() => Stored(zone).InputStateStatus == InputStateStatusEnum.OK));
            // The last word of each 9004 entry gives exactly two entries in order, alarm then
            // restoral.
            Assert.Equal(new[] { "JournalLogStateSubCode_ShortCircuit.", "JournalLogStateSubCode_ShortCircuitRestored." }, JournalOf(zone.Name, 9004).Select(j => j.Text.Split(' ').Last()));
        }

        /// <summary>
        /// The trouble report comes twice in one batch, then its restoral.
        /// </summary>
        [Fact]
        public void Panel_trouble_event_reported_twice_stores_AC_failure_and_journals_it_once_until_its_restoral()
        {
            var s = driver.Events;
            Assert.True(WaitFor(() => s.Device.PollingEvents));

            // An event-type AC trouble twice, then its restoral.
            s.Device.ReportEvent("#001234", "NAT/ri01/pi", "A1CU FUSE", "#001234", "NAT/ri01/pi", "A1CU FUSE", "#001234", "NAR/ri01/pi", "A1CU FUSE");
            // Waiting for the restoral's "is NoTroublesPresent" ensures all three reports have
            // been handled.
            Assert.True(WaitFor(() => JournalOf(s.Panel.Name, 1001).Any(j => j.Text.EndsWith("is NoTroublesPresent"))));
            // The duplicate report added no second "is ACFailure" entry.
            Assert.Single(JournalOf(s.Panel.Name, 1001), j => j.Text.EndsWith("is ACFailure"));
        }

        /// <summary>
        /// Module 5 under the Events panel, linked through ParentId.
        /// </summary>
        [Fact]
        public void Module_missing_then_back_then_missing_again_stores_and_journals_one_module_status_each_time()
        {
            var s = driver.Events;
            Assert.True(WaitFor(() => s.Device.PollingEvents));
            var module = (SecondaryDevice)ServerComponentHost.Seed(new StringReader(string.Format("{0} Name={1} Template=False DeviceNumber=5 ParentId={2}",
                typeof(SecondaryDevice).FullName, Unique("module"), s.Panel.ObjectID))).Single();

            // Module 5 missing, back, missing: each event's handler journals it, and the stored status is journaled as it changes.
            s.Device.ReportEvent("#001234", "NTA/ri01/pi05", "A1MISSING", "#001234", "NTR/ri01/pi05", "A1MISSING", "#001234", "NTA/ri01/pi05", "A1MISSING");
            // Waits for at least six 9003 entries, two for each of the three reports.
            Assert.True(WaitFor(() => JournalOf(module.Name, 9003).Length >= 6));
            // Each report gives a pair of identical entries, and the pairs follow the missing,
            // back, missing order.
            Assert.Equal(new[] { "CommunicationFailure", "CommunicationFailure", "MissingSpuriousPackets", "MissingSpuriousPackets", "CommunicationFailure", "CommunicationFailure" },
                JournalOf(module.Name, 9003).Select(j => j.Text.Split(' ').Last().TrimEnd('.')));
            // The stored status ends at CommunicationFailure, from the last missing report.
            Assert.Equal((int)GalaxyDeviceModuleStatus.CommunicationFailure, Stored(module).ModuleStatus);
        }

        /// <summary>
        /// Relies wholly on the fixture's Reapply seeds: the active event and the schedule are
        /// found as the panel comes online.
        /// </summary>
        [Fact]
        public void Panel_coming_online_rearms_the_area_of_an_active_event_and_runs_the_active_schedules_synchronize()
        {
            var s = driver.Reapply;
            // Area 1 is armed because of the already active event.
            Assert.True(WaitFor(() => s.Device.Commands.Contains("Arm area 1")));
            // The schedule's synchronize finishes; up to 30 s is allowed.
            Assert.True(WaitFor(() => JournalOf(s.Panel.Name, 1001).Any(j => j.Text.EndsWith("is Synchronized")), 30000));
        }

        /// <summary>
        /// Disabled panels have no controller, and three of them are requested at once.
        /// </summary>
        [Fact]
        public void Synchronize_requested_for_panels_without_a_controller_does_not_hold_back_a_later_synchronize()
        {
            // Three disabled panels (no controller), as many as the synchronizations run at once.
            var disabled = Enumerable.Range(0, 3).Select(i => ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=False Template=False IPAddress=127.0.0.1 PanelType=1", typeof(Panel).FullName, Unique("galaxy-disabled")))).Single()).ToList();
            // One notification names all three disabled panel IDs.
            Data.Engine.Notify(disabled[0], new SynchronizeEventArgs(typeof(Panel), disabled.Select(p => p.ObjectID).ToList(), (int)SynchronizationTypeEnum.Standard), true);

            // This panel is seeded after the driver started, so it is not in the fixture's Dispose
            // and the using below disposes its device.
            var s = new GalaxyDriverFixture.Seeded("late");
            using (s.Device)
            {
                // A short zone list, so the synchronization ends within the wait.
                s.Device.ZoneCount = 1;
                // Connecting in succeeds only once the driver has picked up the late panel and
                // listens on its alarm port.
                Assert.True(WaitFor(() => { try { s.Device.ConnectAlarm(s.AlarmPort); return true; } catch (SocketException) { return false; } }));
                Assert.True(WaitFor(() => Stored(s.Panel).CommandChannelStatus == ChannelStatusEnum.Online));
                // Requested after the controllerless ones; it must still finish.
                Data.Engine.Notify(s.Panel, new SynchronizeEventArgs(typeof(Panel), new List<int> { s.Panel.ObjectID }, (int)SynchronizationTypeEnum.Standard), true);
                Assert.True(WaitFor(() => Stored(s.Panel).SynchronizationStatus == PanelSynchronizeStatus.Synchronized, 30000));
            }
        }

        /// <summary>
        /// Calls the zone builder directly on a disabled panel, so no driver connection is
        /// involved.
        /// </summary>
        [Fact]
        public void Zones_reported_after_a_short_number_a_gap_number_and_a_module_zone_are_all_created()
        {
            // PanelType Premis_747_rev4 is the panel type whose zone numbers these inputs are
            // built for.
            var panel = (Panel)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=False Template=False IPAddress=127.0.0.1 PanelType={2}",
                typeof(Panel).FullName, Unique("galaxy-zones"), (int)PanelType.Premis_747_rev4))).Single();

            // Board zone 11, 1161 in the PC-33 gap, module zone 2001, then board zone 1001.
            new GalaxyZone().CreateGalaxyZoneObjects(panel, new[] { "11", "1161", "2001", "1001" }, new[] { "Hall", "Gap", "Store", "Door" },
                new[] { "Intruder", "Intruder", "Intruder", "Intruder" }, new[] { "01", "01", "01", "01" }, 0, string.Empty, string.Empty);
            // An unnamed zone's reply carries no name list at all.
            new GalaxyZone().CreateGalaxyZoneObjects(panel, new[] { "12" }, null, new[] { "Intruder" }, new[] { "01" }, 0, string.Empty, string.Empty);

            // Reads back only the zone numbers stored for this panel's GUID.
            var numbers = ((DataServiceCollection)Data.FindCollection(typeof(Zone), "DeviceGUID = ?", new object[] { panel.GUID })).Cast<Zone>().Select(z => z.ZoneNumber).ToArray();
            Assert.Contains(11, numbers);
            Assert.Contains(12, numbers);
            Assert.Contains(2001, numbers);
            Assert.Contains(1001, numbers);
            // 1161 lies in the gap, so it is the one number not created, while 1001 after it still
            // is.
            Assert.DoesNotContain(1161, numbers);
        }

        [Fact]
        public void Galaxy_panel_object_refuses_a_second_panel_with_the_same_IP_address()
        {
            // The address gets a random last octet and a GUID suffix, so no panel stored earlier
            // in the shared data service has it.
            string ip = "127.0.0." + new Random().Next(2, 250) + ":" + Guid.NewGuid().ToString("N").Substring(0, 4);
            var first = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = ip };
            Data.PersistObject(first);

            var second = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = ip };
            // The second persist throws a DataServiceException with the message
            // "IPAddressNotUnique".
            var e = Assert.Throws<DataServiceException>(() => Data.PersistObject(second));
            Assert.Equal("IPAddressNotUnique", e.Message);
            // Exactly one panel with that address stays stored.
            Assert.Single((DataServiceCollection)Data.FindCollection(typeof(GalaxyCCurePanel), "IPAddress = ?", new object[] { ip }));
        }

        [Fact]
        public void Deleting_a_galaxy_panel_object_removes_its_partition_zone_links_and_user_mappings()
        {
            // A GUID as IPAddress keeps the uniqueness rule from refusing these panels.
            var panel = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = Guid.NewGuid().ToString("N") };
            Data.PersistObject(panel);
            var other = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = Guid.NewGuid().ToString("N") };
            Data.PersistObject(other);
            // Each panel gets one zone link and one user mapping, keyed by the panel's ObjectID.
            foreach (var owner in new[] { panel, other })
            {
                Data.PersistObject(new PartitionZoneLink { DeviceID = owner.ObjectID });
                Data.PersistObject(new PartitionUserMapping { DeviceID = owner.ObjectID });
            }

            // Deleting the first panel removes its links and mappings as well.
            Data.DeleteObject(panel.ObjectKey);

            Assert.Null(Data.FindObject(panel.ObjectKey));
            Assert.Empty((DataServiceCollection)Data.FindCollection(typeof(PartitionZoneLink), "DeviceID = ?", new object[] { panel.ObjectID }));
            Assert.Empty((DataServiceCollection)Data.FindCollection(typeof(PartitionUserMapping), "DeviceID = ?", new object[] { panel.ObjectID }));
            // The other panel keeps exactly one of each, so the delete only touches rows of the
            // deleted panel's ObjectID.
            Assert.Single((DataServiceCollection)Data.FindCollection(typeof(PartitionZoneLink), "DeviceID = ?", new object[] { other.ObjectID }));
            Assert.Single((DataServiceCollection)Data.FindCollection(typeof(PartitionUserMapping), "DeviceID = ?", new object[] { other.ObjectID }));
        }
    }
}
