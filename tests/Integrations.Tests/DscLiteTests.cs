/*
 * Stores panel, partition, zone, mapping and command objects in the shared ClientServerConnection
 * and wraps reloaded copies in their lite classes through CoreDSO. The tests check what the lites
 * report: names of related objects, folded health states, and converted fields such as baud rate
 * and installer code. Edits made through a lite are written back by persisting
 * GetCoreDso().ToDataServiceObject() and read again with Reload. The last tests call the panel
 * lite's save check, once with no network and once against a loopback TcpListener that AnswerOnce
 * serves with a fixed reply line.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;
using ConnectedPro.Common.DSC.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 135's DSC lite objects over their data-service objects (lib ConnectedPro.Common.DSC.Objects), as
    /// the DSC add-ins (121, 132, 133) use them: a stored object read into its lite, edited through
    /// the lite and written back; new action-item lites stored as their commands; the panel's
    /// save-time checks, including the command sent to an online panel (a panel stand-in on 127.0.0.1).
    /// </summary>
    public class DscLiteTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        /// <summary>
        /// Queries by ObjectID instead of using the instance in hand, so asserts see what the data
        /// service returns; Single throws unless exactly one object matches.
        /// </summary>
        private static T Reload<T>(int objectId) where T : DataServiceObject
        {
            return ((DataServiceCollection)Data.FindCollection(typeof(T), "ObjectID = ?", new object[] { objectId }))
                .Cast<T>().Single();
        }

        /// <summary>
        /// Objects come from Data.CreateObject rather than a constructor, are filled by the
        /// caller's action and are persisted before being returned.
        /// </summary>
        private static T Store<T>(Action<T> fill) where T : DataServiceObject
        {
            var dso = (T)Data.CreateObject(typeof(T));
            fill(dso);
            Data.PersistObject(dso);
            return dso;
        }

        [Fact]
        public void StoredPanelIsReadAndEditedThroughItsLiteAndWrittenBack()
        {
            string name = "DSC panel " + Guid.NewGuid();
            var stored = Store<DSCPanel>(p =>
            {
                p.Name = name;
                p.PortType = DSCPortType.Ethernet;
                p.IPAddress = "127.0.0.1";
                p.TCPPort = 3062;
                // The stored baud rate is an index: the lite reads index 2 back as 38400, as
                // asserted below.
                p.BaudRate = 2;
                // The password is stored as UTF-16 bytes, and the lite exposes it as the
                // InstallerCode string "5555".
                p.Password = Encoding.Unicode.GetBytes("5555");
                p.OnlineStatus = DSCPanelOnlineStatus.Online;
                p.TroubleStatus = DSCPanelTroubleStatus.Trouble;
            });

            var lite = new PanelLite(new CoreDSO(Reload<DSCPanel>(stored.ObjectID)));
            Assert.Equal(name, lite.Name);
            Assert.Equal(DSCPortType.Ethernet, lite.PortType);
            Assert.Equal("127.0.0.1", lite.IPAddress);
            Assert.Equal(3062, lite.TCPPort);
            Assert.Equal(38400, lite.BaudRate);
            Assert.Equal("5555", lite.InstallerCode);
            Assert.Equal(DSCPanelOnlineStatus.Online, lite.OnlineStatus);
            // Online (normal) with a trouble (warning) and no tamper state folds to Warning.
            Assert.Equal(HealthStates.Warning, lite.HealthStatus);

            // Setting 115200 stores index 4, as checked after the reload; the 14400 that follows
            // leaves that index in place.
            lite.BaudRate = 115200;
            lite.BaudRate = 14400;          // not a panel rate: the stored index stays
            lite.PortType = DSCPortType.Serial;
            lite.ComPortNumber = 3;
            lite.InstallerCode = "1234";
            lite.TroubleStatus = DSCPanelTroubleStatus.Normal;
            // The write-back goes from the lite's core object to a data-service object, which is
            // then persisted.
            Data.PersistObject(lite.GetCoreDso().ToDataServiceObject());

            var reloaded = Reload<DSCPanel>(stored.ObjectID);
            Assert.Equal(4, reloaded.BaudRate);
            Assert.Equal(DSCPortType.Serial, reloaded.PortType);
            Assert.Equal("", reloaded.IPAddress);    // leaving Ethernet clears the address
            Assert.Equal(3, reloaded.ComPortNumber);
            Assert.Equal("1234", Encoding.Unicode.GetString(reloaded.Password));
            Assert.Equal(DSCPanelTroubleStatus.Normal, reloaded.TroubleStatus);
            Assert.Equal(name, reloaded.Name);
            // With the trouble status back to Normal, a new lite over the reloaded object reports
            // Normal health.
            Assert.Equal(HealthStates.Normal, new PanelLite(new CoreDSO(reloaded)).HealthStatus);
        }

        [Fact]
        public void StoredPartitionAndZoneAreReadWithTheirPanelAndHealthAndWrittenBack()
        {
            var panel = Store<DSCPanel>(p => p.Name = "Panel " + Guid.NewGuid());
            var partition = Store<DSCPartition>(p =>
            {
                p.Name = "Partition 1";
                p.PanelID = panel.ObjectID;
                p.PartitionNumber = 1;
                // An alarm partition status makes the lite report Error health below.
                p.PartitionStatus = DSCPartitionStatus.Alarm;
                p.ArmedStatus = DSCPartitionArmedStatus.Armed;
            });
            var zone = Store<DSCZone>(z =>
            {
                z.Name = "Zone 7";
                z.PanelID = panel.ObjectID;
                z.ZoneNumber = 7;
                z.ZoneStatus = DSCZoneStatus.Fault;
                // A fault zone with an active fault status reports Warning health below.
                z.FaultStatus = DSCZoneFaultStatus.Active;
            });

            var partitionLite = new PartitionLite(new CoreDSO(Reload<DSCPartition>(partition.ObjectID)));
            Assert.Equal(partition.ObjectID, partitionLite.ObjectID);
            Assert.Equal(1, partitionLite.PartitionNumber);
            Assert.Equal(DSCPartitionArmedStatus.Armed, partitionLite.ArmedStatus);
            // PanelName is found through PanelID, so the panel has to be stored first.
            Assert.Equal(panel.Name, partitionLite.PanelName);
            Assert.Equal(HealthStates.Error, partitionLite.HealthStatus);

            var zoneLite = new ZoneLite(new CoreDSO(Reload<DSCZone>(zone.ObjectID)));
            Assert.Equal(7, zoneLite.ZoneNumber);
            Assert.Equal(DSCZoneFaultStatus.Active, zoneLite.FaultStatus);
            Assert.Equal(panel.Name, zoneLite.PanelName);
            Assert.Equal(HealthStates.Warning, zoneLite.HealthStatus);

            partitionLite.PartitionStatus = DSCPartitionStatus.Disarmed;
            partitionLite.ArmedStatus = DSCPartitionArmedStatus.Disarmed;
            zoneLite.ZoneStatus = DSCZoneStatus.Normal;
            zoneLite.SendToMonitorStation = true;
            Data.PersistObject(partitionLite.GetCoreDso().ToDataServiceObject());
            Data.PersistObject(zoneLite.GetCoreDso().ToDataServiceObject());

            // Each Reload reads the object again, so every field is checked on what was persisted.
            Assert.Equal(DSCPartitionArmedStatus.Disarmed, Reload<DSCPartition>(partition.ObjectID).ArmedStatus);
            Assert.Equal(DSCPartitionStatus.Disarmed, Reload<DSCPartition>(partition.ObjectID).PartitionStatus);
            Assert.Equal(DSCZoneStatus.Normal, Reload<DSCZone>(zone.ObjectID).ZoneStatus);
            Assert.True(Reload<DSCZone>(zone.ObjectID).SendToMonitorStation);
        }

        [Fact]
        public void PartitionLoadedWithItsAggregatesListsItsZoneMappings()
        {
            // What 133's partition editor zone list (PartitionZoneList.CreateDataView) walks: the
            // partition lite's object Container, its DSCPartitionZoneMapping rows and their zones.
            var panel = Store<DSCPanel>(p => p.Name = "Panel " + Guid.NewGuid());
            var partition = Store<DSCPartition>(p => { p.Name = "Partition 2"; p.PanelID = panel.ObjectID; p.PartitionNumber = 2; });
            var other = Store<DSCPartition>(p => { p.Name = "Partition 3"; p.PanelID = panel.ObjectID; p.PartitionNumber = 3; });
            var zone = Store<DSCZone>(z => { z.Name = "Front door"; z.PanelID = panel.ObjectID; z.ZoneNumber = 4; z.ZoneStatus = DSCZoneStatus.Open; });
            Store<DSCPartitionZoneMapping>(m => { m.PanelID = panel.ObjectID; m.DSCPartitionID = partition.ObjectID; m.DSCZoneID = zone.ObjectID; m.DSCZoneNumber = 4; });
            // The zone is mapped into a second partition as well, so the partition's side must
            // show one mapping and the zone's side two.
            Store<DSCPartitionZoneMapping>(m => { m.PanelID = panel.ObjectID; m.DSCPartitionID = other.ObjectID; m.DSCZoneID = zone.ObjectID; m.DSCZoneNumber = 4; });

            var lite = new PartitionLite(new CoreDSO(Reload<DSCPartition>(partition.ObjectID)));
            // Container holds rows of several classes, and only the mapping rows are kept, matched
            // by their ClassType string.
            var mappings = lite.GetDso().Container
                .Where(c => c["ClassType"].ToString() == "ConnectedPro.Common.DSC.Objects.DSCPartitionZoneMapping").ToList();
            Assert.Single(mappings);
            // The mapping row names its zone only by id, so the zone is looked up by ObjectID.
            var mappedZone = (CoreDSO)Data.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCZone", "ObjectID = ?", new object[] { mappings[0]["DSCZoneID"] }, false);
            Assert.Equal("Front door", mappedZone["Name"]);
            Assert.Equal(4, mappedZone["ZoneNumber"]);
            Assert.Equal(DSCZoneStatus.Open, (DSCZoneStatus)mappedZone["ZoneStatus"]);

            // And from the zone's side, as 121's zone-partition list (ZonePartitionList.CreateDataView)
            // asks: every mapping naming the zone, each leading to its partition.
            var zoneLite = new ZoneLite(new CoreDSO(Reload<DSCZone>(zone.ObjectID)));
            // PageSize int.MaxValue puts every matching mapping on page 1.
            var criteria = new ObservableCollectionCriteria
            {
                TypeFullName = "ConnectedPro.Common.DSC.Objects.DSCPartitionZoneMapping",
                WhereClause = "DSCZoneID = ?",
                Arguments = new object[] { zoneLite.GetDso()["ObjectID"] },
                PageNumber = 1,
                PageSize = int.MaxValue
            };
            // Each mapping leads to its partition through its partition id. The numbers are sorted
            // because row order is not part of the check.
            var partitions = ((ObservableDSOCollection)Data.FindObservableCollection(criteria, false))
                .Select(m => (CoreDSO)Data.FindCoreDSO("ConnectedPro.Common.DSC.Objects.DSCPartition", "ObjectID = ?", new object[] { m["DSCPartitionID"] }, false))
                .Select(p => (int)p["PartitionNumber"]).OrderBy(n => n).ToArray();
            Assert.Equal(new[] { 2, 3 }, partitions);
        }

        [Fact]
        public void NewCommandLitesAreStoredAsTheirCommandsAndNameTheirTargets()
        {
            var panel = Store<DSCPanel>(p => p.Name = "Panel " + Guid.NewGuid());
            var partition = Store<DSCPartition>(p => { p.Name = "Partition " + Guid.NewGuid(); p.PanelID = panel.ObjectID; });

            // Lites name their targets by GUID; PartitionName and PanelName are resolved from the
            // stored objects with those GUIDs.
            var arm = new DSCArmedCommandLite { PartitionGuid = partition.GUID, Modes = PartitionOperationMode.AwayArmed, AccessCode = "1234" };
            var output = new DSCCommandOutputCommandLite { PartitionGuid = partition.GUID, OutputNumber = DSCOutputNumber.Output3 };
            var fap = new DSCFAPAlarmCommandLite { PanelGuid = panel.GUID, KeyType = DSCKeyType.Panic };
            Assert.Equal(partition.Name, arm.PartitionName);
            Assert.Equal(panel.Name, fap.PanelName);

            var storedArm = (DSCArmedCommand)arm.GetCoreDso().ToDataServiceObject();
            // Only the arm command gets a Name, because the action-name lookup at the end reads
            // it.
            storedArm.Name = "Arm away " + Guid.NewGuid();
            Data.PersistObject(storedArm);
            var storedOutput = (DSCCommandOutputCommand)output.GetCoreDso().ToDataServiceObject();
            Data.PersistObject(storedOutput);
            var storedFap = (DSCFAPAlarmCommand)fap.GetCoreDso().ToDataServiceObject();
            Data.PersistObject(storedFap);

            var armAgain = Reload<DSCArmedCommand>(storedArm.ObjectID);
            Assert.Equal(partition.GUID, armAgain.PartitionGuid);
            Assert.Equal(PartitionOperationMode.AwayArmed, armAgain.Modes);
            Assert.Equal("1234", armAgain.AccessCode);
            Assert.Equal(DSCOutputNumber.Output3, Reload<DSCCommandOutputCommand>(storedOutput.ObjectID).OutputNumber);
            Assert.Equal(DSCKeyType.Panic, Reload<DSCFAPAlarmCommand>(storedFap.ObjectID).KeyType);

            // A panel's offline action is named through the stored action item's lite.
            Assert.Equal(storedArm.Name, PanelLite.GetLocalizedActionName(armAgain.GUID));
            // Guid.Empty gives the fixed "NoneSelected" name.
            Assert.Equal("NoneSelected", PanelLite.GetLocalizedActionName(Guid.Empty));
        }

        [Fact]
        public void PanelSaveCheckRejectsAMissingAddressOrCodeAndPassesAnOfflineSerialPanel()
        {
            var lite = new PanelLite { PortType = DSCPortType.Ethernet };
            // The check throws a plain Exception whose message is a key. An Ethernet panel without
            // an address fails on the address before the code is looked at.
            Assert.Equal("DSCInputIpAddress", Assert.Throws<Exception>(() => lite.ValidateForSave()).Message);

            lite.PortType = DSCPortType.Serial;
            // A serial port type drops the address requirement, leaving only the missing installer
            // code.
            Assert.Equal("DSCInputInstallerCode", Assert.Throws<Exception>(() => lite.ValidateForSave()).Message);
            // The setter itself refuses an empty code, separately from the save check.
            Assert.Throws<Exception>(() => lite.InstallerCode = "");

            lite.InstallerCode = "5555";
            // A new lite has no online status set. The check passes without contacting a panel,
            // and CommnicationStatus stays Unknown.
            lite.ValidateForSave();
            Assert.Equal(DSCPanelCommunicationStatus.Unknown, lite.CommnicationStatus);
        }

        [Fact]
        public void OnlinePanelSaveSendsTheTestCommandAndReadsThePanelsAnswer()
        {
            // Port 0 picks a free port, which the stored panel then uses as its TCPPort.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var panel = Store<DSCPanel>(p =>
                {
                    p.Name = "Panel " + Guid.NewGuid();
                    p.PortType = DSCPortType.Ethernet;
                    p.IPAddress = "127.0.0.1";
                    p.TCPPort = port;
                    p.Password = Encoding.Unicode.GetBytes("5555");
                    p.OnlineStatus = DSCPanelOnlineStatus.Online;
                });

                // Accepted: the marker at index 13 is '1'.
                Task<string> request = AnswerOnce(listener, "0170000555500" + "1" + "00" + "\r\n");
                // The lite is built only after the answering task is running, so the connection
                // the save check opens is accepted; each AnswerOnce call accepts exactly one.
                var lite = new PanelLite(new CoreDSO(Reload<DSCPanel>(panel.ObjectID)));
                // For this online Ethernet panel the check sends a command line to the stored
                // address and port and reads one reply.
                lite.ValidateForSave();
                // Result blocks until the task has read the request line, which it returns with
                // any trailing '\r' trimmed.
                Assert.StartsWith("017", request.Result);
                // The installer code goes out inside the request.
                Assert.Contains("5555", request.Result);
                // An accepted reply sets CommnicationStatus to OK.
                Assert.Equal(DSCPanelCommunicationStatus.OK, lite.CommnicationStatus);

                // Rejected: marker '3' and error code 24 at indices 15-16.
                request = AnswerOnce(listener, "0170000555500" + "3" + "0" + "24" + "4F\r\n");
                lite = new PanelLite(new CoreDSO(Reload<DSCPanel>(panel.ObjectID)));
                // A rejected reply comes back as an Exception carrying a readable message rather
                // than a key.
                Assert.Equal("The partition is not ready to arm.", Assert.Throws<Exception>(() => lite.ValidateForSave()).Message);
                // Lets the answering task finish before the finally block stops the listener; its
                // result is not checked.
                request.Wait(2000);
            }
            finally
            {
                // Stopping the listener in finally frees the port even when an assert fails.
                listener.Stop();
            }
        }

        /// <summary>The panel stand-in: accepts one connection, reads the command line, answers with the reply.</summary>
        private static Task<string> AnswerOnce(TcpListener listener, string reply)
        {
            // Runs on a pool thread, so the test can call ValidateForSave while this side waits in
            // AcceptTcpClient.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    // The 2-second read timeout makes a silent client end the task with an error
                    // instead of blocking it for good.
                    stream.ReadTimeout = 2000;
                    var line = new StringBuilder();
                    int b;
                    // Reads byte by byte up to '\n' or end of stream, so the reply is written only
                    // after the whole request line is in.
                    while ((b = stream.ReadByte()) >= 0 && b != '\n') { line.Append((char)b); }
                    byte[] answer = Encoding.ASCII.GetBytes(reply);
                    stream.Write(answer, 0, answer.Length);
                    // The reply goes out as ASCII. The returned request never holds the '\n', and
                    // TrimEnd drops any trailing '\r'.
                    return line.ToString().TrimEnd('\r');
                }
            });
        }
    }
}
