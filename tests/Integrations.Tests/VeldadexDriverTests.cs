using System;
using System.IO;
using System.Linq;
using System.Threading;
using BRAVEBEX.Elevator.ServerComponent.Veldadex;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using Host;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using VeldadexControllerDevice;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>The Veldadex elevator journal message type as a CCURE journal assembly would register it (none is in the
    /// tree); here it forwards to the journal stand-in. Found and created by 027's JournalProxyBase through TypeManager.</summary>
    public class VeldadexTestElevatorJournalContract : BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalMessageContract
    {
        public string MessageType() { return "JournalVeldadexElevatorMessageType"; }
        public BRAVEBEX.Intrusion.Common.JournalMessageContract.ContractType MessageContractType { get { return BRAVEBEX.Intrusion.Common.JournalMessageContract.ContractType.Message; } }
        public void JournalMessage(BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalHelper journalHelper)
        {
            var entry = new Journaling(typeof(VeldadexTestElevatorJournalContract)) { MessageType = journalHelper.MessageTypeProperty, PrimaryObjectName = journalHelper.MsgFormatParameterDictionary != null && journalHelper.MsgFormatParameterDictionary.ContainsKey("Object") ? Convert.ToString(journalHelper.MsgFormatParameterDictionary["Object"]) : null };
            entry.AddMessageItem("Format", journalHelper.MessageFormatProperty);
            entry.Send();
        }
    }

    /// <summary>One Veldadex driver for the class (its state is process-wide), started through the stand-in host
    /// over a seeded elevator system whose controller is the stand-in on 127.0.0.1.</summary>
    public class VeldadexDriverFixture : IDisposable
    {
        public readonly VeldadexController Controller;
        public readonly VeldadexCCUREES ElevatorSystem;
        public readonly ServerComponentHost Host = new ServerComponentHost();
        public readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public VeldadexDriverFixture()
        {
            Controller = new VeldadexController(0, 0);
            // The driver reads its ports and heartbeat timeout from the host's configuration; here they point at the stand-in.
            AppConfigReader.ServerPortNo = Controller.EliPort;
            AppConfigReader.RCGIFServerPortNo = Controller.RcgifPort;
            AppConfigReader.HeartBeatTimeOut = 3000;
            ElevatorSystem = (VeldadexCCUREES)Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREES Name=ES-{0} ServerIPAddress=127.0.0.1 Enabled=true Template=false PollTime=1 GroupID=1 NumberOfFloors=8 CommunicationStatus=Offline BackupCommunicationStatus=Offline EDAPrimaryCommunicationStatus=Offline EDABackupCommunicationStatus=Offline", Tag);
            Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREElevatorDirectCall Name=EDC-{0} ElevatorObjectID={1} ElevatorGUID={2}", Tag, ElevatorSystem.ObjectID, ElevatorSystem.GUID);
            Host.Start(typeof(VeldadexServerComponent).FullName, TimeSpan.FromSeconds(1));
        }

        public static DataServiceObject Seed(string line, params object[] args)
        {
            return ServerComponentHost.Seed(new StringReader(string.Format(System.Globalization.CultureInfo.InvariantCulture, line, args))).Single();
        }

        public VeldadexCCUREES Current()
        {
            return ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(VeldadexCCUREES), ElevatorSystem.ObjectID)) as VeldadexCCUREES;
        }

        public static bool WaitUntil(Func<bool> condition, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            do { if (condition()) return true; Thread.Sleep(20); } while (DateTime.UtcNow < end);
            return condition();
        }

        /// <summary>Waits until both primary channels are online.</summary>
        public void WaitOnline()
        {
            Assert.True(WaitUntil(() => Current().CommunicationStatus == CommunicationStateEnum.Online
                && Current().EDAPrimaryCommunicationStatus == CommunicationStateEnum.Online, TimeSpan.FromSeconds(10)), Diag());
        }

        /// <summary>Waits for the elevator system's journal entry of the format.</summary>
        public Journaling WaitForJournal(string format)
        {
            Journaling found = null;
            WaitUntil(() => (found = Journaling.Sent.FirstOrDefault(j => j.PrimaryObjectName == ElevatorSystem.Name
                && j.MessageItems.Any(i => i.Key == "Format" && (string)i.Value == format))) != null, TimeSpan.FromSeconds(10));
            return found;
        }

        public string Diag()
        {
            var es = Current();
            return "\nSTATUS: " + (es == null ? "none" : es.CommunicationStatus + "/" + es.EDAPrimaryCommunicationStatus) +
                   "\nERR: " + string.Join("\n", ErrorLogger.Entries.Select(e => e.Value).Take(30)) +
                   "\nFRAMES: " + string.Join("; ", Controller.Received.Select(x => x.ToString()).Take(30)) +
                   "\nJOURNAL: " + string.Join("; ", Journaling.Sent.Select(j => j.MessageType + ":" + j.PrimaryObjectName + ":" + j.MessageItems.FirstOrDefault().Value).Take(30));
        }

        public void Dispose()
        {
            Host.Dispose();
            Controller.Dispose();
        }
    }

    [CollectionDefinition("Veldadex driver", DisableParallelization = true)]
    public class VeldadexDriverCollection { }

    [Collection("Veldadex driver")]
    public class VeldadexDriverRunTests : IClassFixture<VeldadexDriverFixture>
    {
        private readonly VeldadexDriverFixture f;
        public VeldadexDriverRunTests(VeldadexDriverFixture fixture) { f = fixture; }

        [Fact]
        public void Eli_and_rcgif_channels_come_online_are_journaled_and_go_offline_when_heartbeats_stop()
        {
            f.WaitOnline();
            Assert.NotNull(f.WaitForJournal("JournalVeldadexElevatorMessageFormatString_2"));   // ELI primary online
            Assert.NotNull(f.WaitForJournal("JournalVeldadexElevatorMessageFormatString_13"));  // RCGIF primary online

            f.Controller.Answer = false;
            try
            {
                Assert.True(VeldadexDriverFixture.WaitUntil(() => f.Current().CommunicationStatus == CommunicationStateEnum.Offline
                    && f.Current().EDAPrimaryCommunicationStatus == CommunicationStateEnum.Offline, TimeSpan.FromSeconds(10)), f.Diag());
                Assert.NotNull(f.WaitForJournal("JournalVeldadexElevatorMessageFormatString_1"));   // ELI primary offline
                Assert.NotNull(f.WaitForJournal("JournalVeldadexElevatorMessageFormatString_11"));  // RCGIF primary offline
            }
            finally
            {
                f.Controller.Answer = true;
            }
            f.WaitOnline();
        }

        [Fact]
        public void Changing_a_default_landing_matrix_sends_the_new_mask()
        {
            f.WaitOnline();
            var lm = (VeldadexCCUREDefaultLandingMatrix)ClientServerConnection.Instance.CreateObject(typeof(VeldadexCCUREDefaultLandingMatrix));
            lm.Name = "DLM-" + f.Tag;
            lm.Template = false;
            lm.LandingMatrixValues = new byte[] { 1, 0, 1, 0, 0, 0, 0, 0 };
            ClientServerConnection.Instance.PersistObject(lm);
            var floor = VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREFloor Name=F2-{0} LandingIndex=2 ElevatorGUID={1} ElevatorObjectID={2} FloorStatus=Normal Template=false", f.Tag, f.ElevatorSystem.GUID, f.ElevatorSystem.ObjectID);
            var dop = VeldadexDriverFixture.Seed("BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREDOP Name=DOP-{0} KioskIndex=258 ElevatorGUID={1} LandingGUID={2} DefaultLandingMatrixID={3} DoorID=9001 DisconnectedMaskID=Specific Template=false Enabled=true", f.Tag, f.ElevatorSystem.GUID, floor.GUID, lm.ObjectID);
            // The DOP's connected matrix for call type 0, saved as part of the DOP (its aggregate).
            var dopMatrix = (BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix)ClientServerConnection.Instance.CreateObject(typeof(BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDOPConnectedDisconnectedLandingMatrix));
            dopMatrix.ConnectedLandingMatrixID = lm.ObjectID;
            dopMatrix.CallType = 0;
            dop.Container.Add(dopMatrix);
            ClientServerConnection.Instance.PersistObject(dop);
            Thread.Sleep(300);
            f.Controller.Clear();

            var changed = (VeldadexCCUREDefaultLandingMatrix)ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(VeldadexCCUREDefaultLandingMatrix), lm.ObjectID));
            changed.LandingMatrixValues = new byte[] { 1, 1, 1, 1, 0, 0, 0, 0 };
            ClientServerConnection.Instance.PersistObject(changed);

            var frame = f.Controller.WaitFor(fr => fr.MessageType == (ushort)BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities.CommonUtilClass.ApplicationMsgType.DOP_DEFAULT_MASK, TimeSpan.FromSeconds(5));
            Assert.True(frame != null, f.Diag());
            // DOP default mask body (after header and sub-header 1): system state, reserved, DOP id, floor id, number of floors, then one uint a floor.
            string bytes = BitConverter.ToString(frame.Bytes);
            Assert.True(frame.Bytes[29] == 0, bytes);   // connected
            Assert.True(frame.Bytes[31] == 1, bytes);   // DOP 1 (high byte of KioskIndex 0x0102) ...
            Assert.True(BitConverter.ToUInt16(frame.Bytes, 32) == 2, bytes);   // ... at floor 2
            Assert.Equal(new uint[] { 1, 1, 1, 1, 0, 0, 0, 0 }, Enumerable.Range(0, 8).Select(i => BitConverter.ToUInt32(frame.Bytes, 36 + 4 * i)).ToArray());
        }
    }
}
