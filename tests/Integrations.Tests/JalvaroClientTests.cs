/*
 * Drives the elevator editor form end to end. Each test stores its own elevator in the shared
 * in-memory data service and opens the form through a client component host with the Edit
 * executor's menu ID. It then sets controls by name as a user would, calls Save, and reloads the
 * object by its key to see what was written. The ports StoredElevator writes (14040, 15050, 16060)
 * serve both as expected values and, in the repeated-port case, as the clash.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.Jalvaro;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using Host;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 073's elevator client component in the CrossFire client stand-in: its Edit executor opens
    /// JalvaroElevatorEditor in the editor window over the in-memory data service (run under xvfb-run);
    /// Save writes the IP address and ports, or is refused by the editor's checks.
    /// </summary>
    public class JalvaroClientTests
    {
        /// <summary>
        /// Every test and helper goes through this one process-wide connection, so objects stored
        /// by one test stay visible to the others; unique names keep them apart.
        /// </summary>
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        /// <summary>
        /// Searches all nested controls (the true argument) and takes the first match by name;
        /// First throws if no control has that name and the cast throws on another type, so a
        /// renamed control fails the test at once.
        /// </summary>
        private static T Field<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).First();
        }

        /// <summary>Types an address into the four boxes of the IP field, as the user does.</summary>
        private static void TypeAddress(Form form, string address)
        {
            var parts = address.Split('.');
            // For "127.0.0" the split yields three parts, so box4 is set to an empty string
            // instead of keeping the loaded address; parts past the fourth are ignored.
            for (int i = 0; i < 4; i++)
                Field<TextBox>(form, "box" + (i + 1)).Text = i < parts.Length ? parts[i] : string.Empty;
        }

        /// <summary>
        /// The fresh GUID in the name makes every call a distinct stored object, so tests do not
        /// see each other's edits.
        /// </summary>
        private static JalvaroCCUREElevatorObject StoredElevator()
        {
            var elevator = (JalvaroCCUREElevatorObject)Data.CreateObject(typeof(JalvaroCCUREElevatorObject));
            elevator.Name = "Elevator " + Guid.NewGuid();
            elevator.ServerIPAddress = "127.0.0.1";
            elevator.DatabaseInterfacePort = 14040;
            elevator.CallTypePort = 15050;
            elevator.LiveReportingPort = 16060;
            Data.PersistObject(elevator);
            return elevator;
        }

        /// <summary>
        /// The cast assumes the Edit executor returns the editor form for the selected elevator.
        /// </summary>
        private static ClientComponentForm Edit(JalvaroCCUREElevatorObject elevator)
        {
            var host = new ClientComponentHost(typeof(JalvaroElevatorClientComponent).FullName);
            host.Select(elevator);
            return (ClientComponentForm)host.Run(EditExecutor.MenuID);
        }

        [Fact]
        public void Elevator_editor_shows_and_saves_the_ip_address_and_ports()
        {
            var elevator = StoredElevator();
            using (var form = Edit(elevator))
            {
                Assert.Equal("127.0.0.1", Field<IpTextBox>(form, "IP").Text);
                // The call-type port is only checked here, never changed, so the reload below
                // shows that Save keeps untouched fields: 15050 must survive.
                Assert.Equal(15050, Field<NumericUpDown>(form, "numCallTypePort").Value);
                TypeAddress(form, "127.0.0.2");
                Field<NumericUpDown>(form, "numDatabasePort").Value = 24040;
                Field<NumericUpDown>(form, "numLiveReportingPort").Value = 26060;
                Assert.True(form.Save());
            }

            // Read back by key after the form is disposed, so the asserts see what Save persisted
            // rather than the controls.
            var reloaded = (JalvaroCCUREElevatorObject)Data.FindObject(elevator.ObjectKey);
            Assert.Equal("127.0.0.2", reloaded.ServerIPAddress);
            Assert.Equal(24040, reloaded.DatabaseInterfacePort);
            Assert.Equal(15050, reloaded.CallTypePort);
            Assert.Equal(26060, reloaded.LiveReportingPort);
        }

        /// <summary>073 offers "Synchronize" for an online elevator unless a synchronization is under way: once 102 has
        /// finished one (SyncCompleted), it is offered again.</summary>
        [Theory]
        [InlineData(PersonnelSyncState.SyncCompleted, true)]
        [InlineData(PersonnelSyncState.Synchronizing, false)]
        public void Synchronize_is_on_the_menu_unless_a_synchronization_is_under_way(PersonnelSyncState status, bool offered)
        {
            var elevator = StoredElevator();
            // Writes in one update the three properties the menu check depends on: enabled,
            // online, and the synchronization status under test.
            Data.UpdateObject(elevator.ObjectKey, new[] { "Enabled", "CommunicationStatus", "SynchronizingStatus" }, new object[] { true, CommunicationStateEnum.Online, status });
            var host = new ClientComponentHost(typeof(JalvaroElevatorClientComponent).FullName);
            // The object is found again after the update so the host gets the updated values, not
            // the instance created before it.
            host.Select((JalvaroCCUREElevatorObject)Data.FindObject(elevator.ObjectKey));
            // First throws if the component registers no executor whose key ends in
            // "+SynchronizeAction".
            var synchronize = (ManualActionExecutor)host.Component.Executors.First(e => e.Key.EndsWith("+SynchronizeAction")).Value;
            // ShowOnContextMenu is read only after the executor is tied to the component holding
            // the selection.
            synchronize.ClientComponent = host.Component;
            Assert.Equal(offered, synchronize.ShowOnContextMenu);
        }

        [Theory]
        [InlineData("127.0.0", null, 0)]          // incomplete IP address
        [InlineData("127.0.0.1", "numCallTypePort", 0)]       // port out of range
        [InlineData("127.0.0.1", "numCallTypePort", 14040)]   // same port twice
        public void Elevator_editor_refuses_an_invalid_address_a_port_out_of_range_or_a_repeated_port(string ip, string port, int value)
        {
            var elevator = StoredElevator();
            using (var form = Edit(elevator))
            {
                // The port cases type an address equal to the stored one, so only the port can
                // cause the refusal.
                TypeAddress(form, ip);
                // 0 lies outside the accepted range; 14040 is the database port StoredElevator
                // set, so the call-type port would repeat it.
                if (port != null) Field<NumericUpDown>(form, port).Value = value;
                Assert.False(form.Save());
                // Save returned false, so the form is cancelled to close it without writing; the
                // reload then still finds the stored address and call-type port.
                form.Cancel();
            }

            var reloaded = (JalvaroCCUREElevatorObject)Data.FindObject(elevator.ObjectKey);
            Assert.Equal("127.0.0.1", reloaded.ServerIPAddress);
            Assert.Equal(15050, reloaded.CallTypePort);
        }
    }
}
