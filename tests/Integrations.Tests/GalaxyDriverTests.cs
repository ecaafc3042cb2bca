using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent;
using GalaxyPanelDevice;
using Host;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using Xunit;
using Partition = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Partition;
using Panel = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel;

namespace Integrations.Tests
{
    /// <summary>
    /// The Galaxy driver (109) started through the stand-in host as the host starts a server component, over
    /// the in-memory data service, against the Galaxy panel stand-in on 127.0.0.1; and the Galaxy CCURE
    /// objects (038) saved and deleted through the data service.
    /// </summary>
    /// <summary>The driver started once through the stand-in host (the host runs one instance of a component per
    /// process: its shutdown stops the driver's shared schedulers and processors for good).</summary>
    public class GalaxyDriverFixture : IDisposable
    {
        public GalaxyDriverFixture()
        {
            // Two panels (each with its stand-in) as the seed file gives them, before the driver starts.
            StatusDevice = new GalaxyPanelStandIn();
            StatusAlarmPort = GalaxyDriverTests.FreePort();
            StatusPanel = GalaxyDriverTests.SeedPanel(StatusDevice, StatusAlarmPort, GalaxyDriverTests.Unique("galaxy-panel"));
            ArmDevice = new GalaxyPanelStandIn();
            ArmPanel = GalaxyDriverTests.SeedPanel(ArmDevice, GalaxyDriverTests.FreePort(), GalaxyDriverTests.Unique("galaxy-panel"));
            ArmPartition = (Partition)ServerComponentHost.Seed(new StringReader(string.Format(
                "{0} Name={1} Enabled=True Template=False GroupNumber=1 DeviceGUID={2}", typeof(Partition).FullName, GalaxyDriverTests.Unique("area"), ArmPanel.GUID))).Single();

            // Short timings for the tests: the offline threshold (minutes) and the reconnect wait of a
            // command to an offline panel (minutes) are 0, commands are spaced 10 ms apart.
            AppConfigReader.OfflineThreshold = 0;
            AppConfigReader.ConnectionTimeOut = 0;
            AppConfigReader.CommandInterval = 10;
            Host = new ServerComponentHost();
            Host.Start(typeof(GalaxyServerComponent).FullName, TimeSpan.FromSeconds(1));
        }

        public ServerComponentHost Host { get; private set; }
        public GalaxyPanelStandIn StatusDevice { get; private set; }
        public int StatusAlarmPort { get; private set; }
        public Panel StatusPanel { get; private set; }
        public GalaxyPanelStandIn ArmDevice { get; private set; }
        public Panel ArmPanel { get; private set; }
        public Partition ArmPartition { get; private set; }

        public void Dispose() { Host.Dispose(); StatusDevice.Dispose(); ArmDevice.Dispose(); }
    }

    /// <summary>Runs alone: the driver shares the server core's static thread manager and caches (024, 079) with
    /// any other driver started in the same process, and its shutdown stops them.</summary>
    [CollectionDefinition("GalaxyDriver", DisableParallelization = true)]
    public class GalaxyDriverCollection { }

    [Collection("GalaxyDriver")]
    public class GalaxyDriverTests : IClassFixture<GalaxyDriverFixture>
    {
        private readonly GalaxyDriverFixture driver;

        public GalaxyDriverTests(GalaxyDriverFixture driver) { this.driver = driver; }

        private static ClientServerConnection Data { get { return ClientServerConnection.Instance; } }

        internal static string Unique(string name) { return name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8); }

        internal static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static bool WaitFor(Func<bool> condition, int ms = 8000)
        {
            var until = DateTime.UtcNow.AddMilliseconds(ms);
            while (DateTime.UtcNow < until) { if (condition()) return true; Thread.Sleep(50); }
            return condition();
        }

        private static Panel Stored(Panel panel) { return (Panel)Data.FindObject(panel.ObjectKey); }

        /// <summary>A Galaxy panel object as a seed file gives it: the stand-in's command port, a free alarm port.</summary>
        internal static Panel SeedPanel(GalaxyPanelStandIn device, int alarmPort, string name)
        {
            string seed = string.Format(
                "{0} Name={1} Enabled=True Template=False IPAddress=127.0.0.1 CommandPort={2} HostIPAddress=127.0.0.1 AlarmPort={3} PanelAccountNumber=1234 CommandChannelStatus=Unknown AlarmChannelStatus=Unknown",
                typeof(Panel).FullName, name, device.CommandPort, alarmPort);
            return (Panel)ServerComponentHost.Seed(new StringReader(seed)).Single();
        }


        [Fact]
        public void Panel_connects_on_both_channels_and_goes_offline_with_a_journal_entry_when_the_stand_in_stops()
        {
            var device = driver.StatusDevice;
            var panel = driver.StatusPanel;

            // The driver connects out to the panel's command port and listens on the alarm port.
            Assert.True(WaitFor(() => device.CommandConnections >= 1));
            Assert.True(WaitFor(() => { try { device.ConnectAlarm(driver.StatusAlarmPort); return true; } catch (SocketException) { return false; } }));
            Assert.True(WaitFor(() => Stored(panel).AlarmChannelStatus == ChannelStatusEnum.Online));

            // No handshake completes with the protocol library in the tree, so the heartbeat job marks the
            // command channel Offline after the threshold, and journals the change for the panel.
            Assert.True(WaitFor(() => Stored(panel).CommandChannelStatus == ChannelStatusEnum.Offline));
            Assert.True(WaitFor(() => Journaling.Sent.Any(j => j.PrimaryObjectName == panel.Name && j.MessageId == 1001)));

            // The stand-in stops answering: the alarm channel drops to Offline.
            device.Stop();
            Assert.True(WaitFor(() => Stored(panel).AlarmChannelStatus == ChannelStatusEnum.Offline));
        }

        [Fact]
        public void Arm_request_for_a_partition_of_a_panel_not_online_reconnects_the_command_channel_and_journals_arm_failed()
        {
            var device = driver.ArmDevice;
            var panel = driver.ArmPanel;
            var partition = driver.ArmPartition;
            Assert.True(WaitFor(() => device.CommandConnections >= 1));
            Assert.True(WaitFor(() => Stored(panel).CommandChannelStatus == ChannelStatusEnum.Offline));
            int connections = device.CommandConnections;

            // A client arms area 1 of the panel (021's event args, sent through the host's notification service).
            var areas = new Dictionary<int, List<int>> { { panel.ObjectID, new List<int> { 1 } } };
            Data.Engine.Notify(partition, new GalaxyPartitionArmEventArgs(typeof(Partition), areas), true);

            // The panel is not online (no handshake completes with the protocol library in the tree): the
            // driver reconnects the command channel and journals the arm as failed for the partition.
            Assert.True(WaitFor(() => device.CommandConnections > connections));
            Assert.True(WaitFor(() => Journaling.Sent.Any(j => j.PrimaryObjectName == partition.Name && j.MessageId == 9004)));
            var entry = Journaling.Sent.Single(j => j.PrimaryObjectName == partition.Name && j.MessageId == 9004);
            Assert.Contains("JournalLogStateSubCode_ArmSystemFailed", entry.Text);
        }

        [Fact]
        public void Galaxy_panel_object_refuses_a_second_panel_with_the_same_IP_address()
        {
            string ip = "127.0.0." + new Random().Next(2, 250) + ":" + Guid.NewGuid().ToString("N").Substring(0, 4);
            var first = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = ip };
            Data.PersistObject(first);

            var second = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = ip };
            var e = Assert.Throws<DataServiceException>(() => Data.PersistObject(second));
            Assert.Equal("IPAddressNotUnique", e.Message);
            Assert.Single((DataServiceCollection)Data.FindCollection(typeof(GalaxyCCurePanel), "IPAddress = ?", new object[] { ip }));
        }

        [Fact]
        public void Deleting_a_galaxy_panel_object_removes_its_partition_zone_links_and_user_mappings()
        {
            var panel = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = Guid.NewGuid().ToString("N") };
            Data.PersistObject(panel);
            var other = new GalaxyCCurePanel { Name = Unique("ccure-panel"), IPAddress = Guid.NewGuid().ToString("N") };
            Data.PersistObject(other);
            foreach (var owner in new[] { panel, other })
            {
                Data.PersistObject(new PartitionZoneLink { DeviceID = owner.ObjectID });
                Data.PersistObject(new PartitionUserMapping { DeviceID = owner.ObjectID });
            }

            Data.DeleteObject(panel.ObjectKey);

            Assert.Null(Data.FindObject(panel.ObjectKey));
            Assert.Empty((DataServiceCollection)Data.FindCollection(typeof(PartitionZoneLink), "DeviceID = ?", new object[] { panel.ObjectID }));
            Assert.Empty((DataServiceCollection)Data.FindCollection(typeof(PartitionUserMapping), "DeviceID = ?", new object[] { panel.ObjectID }));
            Assert.Single((DataServiceCollection)Data.FindCollection(typeof(PartitionZoneLink), "DeviceID = ?", new object[] { other.ObjectID }));
            Assert.Single((DataServiceCollection)Data.FindCollection(typeof(PartitionUserMapping), "DeviceID = ?", new object[] { other.ObjectID }));
        }
    }
}
