/*
 * Drives the intrusion client components through their real WinForms editors, dialogs and menu
 * executors against the in-memory data service, then checks what was persisted and which event
 * args reached the server side. Each test builds its panels, zones, partitions, users and
 * personnel with Save. It opens a component through ClientComponentHost by calling Select and then
 * Run, finds controls by name with Field, and clicks their buttons. Sent requests are read from
 * Data.Engine.Sent, where each entry pairs the target object with its event args.
 * DismissingMessageBoxes keeps modal boxes from blocking a test, and PumpedContext with PumpUntil
 * lets async editor work finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using Host;
using Itv2 = BRAVEBEX.Intrusion.Client.ITV2CCureClient;
using Galaxy = BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient;
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// The intrusion client components in the CrossFire client stand-in (WinForms: run under xvfb-run):
    /// 124's ITV2 panel editor and operator commands, 047's Galaxy panel editor and manual actions, 052's
    /// ITV2 tab of a personnel record. Each test starts from an empty in-memory data service.
    /// </summary>
    public class IntrusionClientTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so this constructor runs once
        /// before each test method.
        /// </summary>
        public IntrusionClientTests()
        {
            // Every helper reads the connection through the static Instance. Without this reset,
            // one test's stored objects and Engine.Sent entries would be visible to the next, and
            // the Single and Empty assertions on sent args would see them.
            ClientServerConnection.Reset();
        }

        /// <summary>
        /// This property is expression-bodied, so every access reads Instance again and nothing
        /// here holds an instance across the reset.
        /// </summary>
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        /// <summary>
        /// Returns the very object it persisted, so a test can build, store and keep an object in
        /// one expression. Callers read ObjectID, GUID and ObjectKey from the returned instance
        /// right after the call.
        /// </summary>
        private static T Save<T>(T dso) where T : DataServiceObject
        {
            Data.PersistObject(dso);
            return dso;
        }

        /// <summary>
        /// Controls.Find with searchAllChildren true searches the whole control tree, and the first
        /// match that is a T is taken. If no control of that name and type exists, First throws and
        /// the test fails there.
        /// </summary>
        private static T Field<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).First(c => c is T);
        }

        /// <summary>Runs the action, closing every message box it opens; returns their captions.</summary>
        private static List<string> DismissingMessageBoxes(Action action)
        {
            // Captions are collected in the order the boxes are closed.
            var seen = new List<string>();
            // A System.Windows.Forms.Timer ticks only while a message loop runs on this thread, as
            // it does inside a modal MessageBox. A box therefore stays open for at most about one
            // 50 ms interval.
            var timer = new Timer { Interval = 50 };
            // The handler copies OpenForms into a list first, because closing a form changes the
            // collection being enumerated.
            timer.Tick += (s, e) =>
            {
                // A form counts as a message box when its type's full name contains "MessageBox".
                // Its Text, the caption, is recorded before the form is closed.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().FullName.Contains("MessageBox")) { seen.Add(f.Text); f.Close(); }
            };
            // The timer starts before the action, because a box opened by the action blocks until
            // something closes it.
            timer.Start();
            // The finally stops and disposes the timer even when the action throws, so it cannot
            // go on closing forms in later tests.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Callers assert on the count of captions, for example that exactly one refusal box
            // appeared.
            return seen;
        }

        /// <summary>
        /// Keeps only the event args, in the order they were sent, for tests that do not care which
        /// object each request targeted.
        /// </summary>
        private static EventArgs[] SentArgs()
        {
            return Data.Engine.Sent.Select(kv => kv.Value).ToArray();
        }

        // ---------------------------------------------------------------- 124: ITV2 panel editor

        private static Itv2CCurePanel NewItv2Panel(string name, string account, int alarmPort)
        {
            // The panel refers to its time zone by ObjectID, so the time zone is saved first. Each
            // call stores another "UTC" time zone, so two panels make two time zone objects.
            var timeZone = Save(new CoreTimeZone { Name = "UTC" });
            // OnlineStatus is not set here. Tests that need an online panel set it on the returned
            // object and save again.
            return Save(new Itv2CCurePanel
            {
                Name = name, Enabled = true, Template = false, ConnectionType = 0, HostIPAddress = "127.0.0.1", AlarmPort = alarmPort,
                PanelAccountNumber = account, AccessCode = "1234", InstallerCode = "5555", TimeZone = timeZone.ObjectID,
                ProtocolType = ProtocolTypeEnum.Neo,
            });
        }

        /// <summary>
        /// Reads strings by key from the resource set in the assembly that holds
        /// DalroMexPanelEditor. Expected error texts and the import file-type label are then the
        /// same localized text the component itself uses.
        /// </summary>
        private static string Itv2Text(string key)
        {
            return new System.Resources.ResourceManager("BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources", typeof(DalroMexPanelEditor).Assembly).GetString(key);
        }

        private static ClientComponentForm OpenItv2PanelEditor(Itv2CCurePanel panel)
        {
            // The host is keyed by the component type's full name.
            var host = new ClientComponentHost(typeof(DalroMexPanelClientComponent).FullName);
            // Selecting before Run makes the editor open on this panel instead of a new object.
            host.Select(panel);
            // The result of Run is cast to ClientComponentForm, which exposes Saved and Editor to
            // the assertions.
            var form = (ClientComponentForm)host.Run();
            // DoEvents lets messages queued while the form loaded run before the test reads or
            // changes any control.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Checks that the editor shows the stored address and port, and that a save stores the
        /// typed values.
        /// </summary>
        [Fact]
        public void The_itv2_panel_editor_saves_a_new_ip_address_and_alarm_port()
        {
            // The account "0000000A1234" is checked again after the save, to show that fields left
            // untouched in the editor survive it.
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);

            using (var form = OpenItv2PanelEditor(panel))
            {
                // The text boxes start with the values NewItv2Panel stored.
                Assert.Equal("127.0.0.1", Field<TextBox>(form, "txtIPAddress").Text);
                Assert.Equal("34500", Field<TextBox>(form, "txtAlarmPort").Text);
                Field<TextBox>(form, "txtIPAddress").Text = "10.1.2.3";
                Field<TextBox>(form, "txtAlarmPort").Text = "34600";
                Field<Button>(form, "saveButton").PerformClick();
                // Saved turns true only when the editor's validation lets the save through.
                Assert.True(form.Saved);
            }

            // The panel is fetched again by ObjectKey, so the assertions read what the data
            // service holds and not the object passed to the editor.
            var stored = (Itv2CCurePanel)Data.FindObject(panel.ObjectKey);
            Assert.Equal("10.1.2.3", stored.HostIPAddress);
            Assert.Equal(34600, stored.AlarmPort);
            // The account number was not edited, so it must come back unchanged.
            Assert.Equal("0000000A1234", stored.PanelAccountNumber);
        }

        [Fact]
        public void The_itv2_panel_editor_refuses_a_malformed_ip_address_an_out_of_range_port_and_a_taken_alarm_port()
        {
            // The second panel occupies alarm port 34700, the value the last case types, so the
            // editor's uniqueness check has a port to collide with.
            NewItv2Panel("ITV2 other", "0000000B5678", 34700);
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);

            foreach (var change in new[] { Tuple.Create("txtIPAddress", "10.1.2", "IPAddressNotInValidFormatError"), Tuple.Create("txtIPAddress", "0.1.2.3", "IPAddressInvalidOctetZeroError"),
                Tuple.Create("txtAlarmPort", "80", "AlarmPortNotInRangeError"), Tuple.Create("txtAlarmPort", "34700", "PanelAlarmPortExistsError") })
            {
                // Each case opens a fresh form, so text rejected in one case does not carry into
                // the next.
                using (var form = OpenItv2PanelEditor(panel))
                {
                    var box = Field<TextBox>(form, change.Item1);
                    box.Text = change.Item2;
                    Field<Button>(form, "saveButton").PerformClick();

                    // A refused save leaves Saved false.
                    Assert.False(form.Saved);
                    // Reflection reads the editor's private DalroMexPanelErrorProvider field by
                    // name. If that field is renamed, GetField returns null and this line throws.
                    var errors = (ErrorProvider)typeof(DalroMexPanelEditor).GetField("DalroMexPanelErrorProvider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form.Editor);
                    // The error must sit on the very box that was changed, with the localized text
                    // for that case.
                    Assert.Equal(Itv2Text(change.Item3), errors.GetError(box));
                }
            }

            // None of the four refused attempts changed the stored address or port.
            var stored = (Itv2CCurePanel)Data.FindObject(panel.ObjectKey);
            Assert.Equal("127.0.0.1", stored.HostIPAddress);
            Assert.Equal(34500, stored.AlarmPort);
        }

        /// <summary>
        /// Checks that removing a zone slot is held back while the panel is offline and sent once
        /// it is online.
        /// </summary>
        [Fact]
        public void Removing_the_last_virtual_zone_slot_in_the_itv2_panel_editor_waits_while_the_panel_is_offline_then_tells_the_server_the_slot_is_vacated()
        {
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            // Virtual zone 6 belongs to the panel through both DeviceID and DeviceGUID.
            Save(new Itv2CCureVirtualZone { Name = "Vent", ZoneNumber = 6, DeviceID = panel.ObjectID, DeviceGUID = panel.GUID });
            // Maps virtual slot 1 to zone 6. This mapping is the grid's only row.
            Save(new Itv2PanelZoneMapping { PanelID = panel.ObjectID, VirtualZoneIndex = 1, ZoneNumber = 6 });

            using (var form = OpenItv2PanelEditor(panel))
            {
                // Selects that row in the grid, so the remove button acts on slot 1.
                Field<DataGridView>(form, "dataGridView2").Rows[0].Selected = true;
                var tools = Field<ToolStrip>(form, "toolStripVirtualZones");
                // The removal happens only in the editor until a zone save runs.
                tools.Items["toolStripButtonRemoveZone"].PerformClick();
                // An offline panel's save stores nothing and keeps the removal for a later save.
                DismissingMessageBoxes(() => tools.Items["toolStripButtonSaveZone"].PerformClick());
                // The offline save sent no request of any kind.
                Assert.Empty(SentArgs());
                // The mapping for slot 1 is still stored.
                Assert.NotNull(Data.FindObject(typeof(Itv2PanelZoneMapping), "VirtualZoneIndex = ?", 1));
                // Zone 6 is still stored as a virtual zone.
                Assert.NotNull(Data.FindObject(typeof(Itv2CCureVirtualZone), "ZoneNumber = ?", 6));

                ((Itv2CCurePanel)typeof(DalroMexPanelEditor).GetField("itv2PanelObject", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form.Editor)).OnlineStatus = OnlineStatusEnum.Online;
                // The second save runs the removal that the first save held back.
                tools.Items["toolStripButtonSaveZone"].PerformClick();
            }

            // Exactly one CreateVirtualZoneEventArgs is sent. Its ZoneInfo pairs slot indexes with
            // zone numbers.
            var slots = SentArgs().OfType<BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.CreateVirtualZoneEventArgs>().Single().ZoneInfo;
            // Slot 1 is paired with 0, meaning slot 1 is left with no zone.
            Assert.Equal(new[] { new KeyValuePair<int, int>(1, 0) }, slots);
            // After the save, zone number 6 is stored as an ordinary Itv2CCureZone.
            Assert.NotNull(Data.FindObject(typeof(Itv2CCureZone), "ZoneNumber = ?", 6));
            // The mapping for slot 1 is gone.
            Assert.Null(Data.FindObject(typeof(Itv2PanelZoneMapping), "VirtualZoneIndex = ?", 1));
        }

        // Job (124): the user editor opens on a stored ITV2 user (its name in the window's name box, which the editor
        // greys) and saves the code typed.
        [Fact]
        public void The_itv2_user_editor_opens_on_a_stored_user_and_saves_its_new_code()
        {
            // NewItv2Panel stores the panel offline, so it is marked online and saved a second
            // time.
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            panel.OnlineStatus = OnlineStatusEnum.Online;
            Save(panel);
            // User index 4 with PIN "2468" on this panel.
            var user = Save(new Itv2CCureUser { Name = "User-4", DeviceID = panel.ObjectID, UserIndex = 4, UserPin = "2468", Enabled = true });
            // The component's type name is built from the user editor's namespace plus a class
            // name, not from a typeof.
            var host = new ClientComponentHost(typeof(DalroMexUserEditor).Namespace + ".DalroMexUserClientComponent");
            host.Select(user);

            using (var form = (ClientComponentForm)host.Run())
            {
                Application.DoEvents();
                // The name box shows the stored user's name.
                Assert.Equal("User-4", Field<TextBox>(form, "nameTextBox").Text);
                // The editor greys the name box for a stored user.
                Assert.False(Field<TextBox>(form, "nameTextBox").Enabled);
                Field<TextBox>(form, "txtUserPIN").Text = "8642";
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            // The stored user now holds the PIN typed into txtUserPIN.
            Assert.Equal("8642", ((Itv2CCureUser)Data.FindObject(user.ObjectKey)).UserPin);
        }

        // ---------------------------------------------------------------- 124: ITV2 operator commands

        [Fact]
        public void Synchronize_from_panel_sends_the_selected_panels_ids_to_the_server_and_shows_only_for_an_online_panel()
        {
            // One online panel and one offline panel.
            var online = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            online.OnlineStatus = OnlineStatusEnum.Online;
            Save(online);
            var offline = NewItv2Panel("ITV2 2", "0000000B5678", 34501);
            var host = new ClientComponentHost(typeof(DalroMexPanelClientComponent).FullName);
            // The synchronize executor is taken from the component's Executors by the action's
            // full name.
            var sync = (Itv2.SynchronizeAction)host.Component.Executors[typeof(Itv2.SynchronizeAction).FullName];
            // ClientComponent is wired by hand so that ShowOnContextMenu can read the host's
            // current selection.
            sync.ClientComponent = host.Component;

            // ShowOnContextMenu is worked out again for each selection: hidden for the offline
            // panel and shown for the online one.
            host.Select(offline);
            Assert.False(sync.ShowOnContextMenu);
            host.Select(online);
            Assert.True(sync.ShowOnContextMenu);
            // Runs the executor by its full name while the online panel is selected.
            host.Run(typeof(Itv2.SynchronizeAction).FullName);

            // Single fails if there is no SynchronizeEventArgs or more than one.
            var sent = Data.Engine.Sent.Single(kv => kv.Value is SynchronizeEventArgs);
            // The entry's key is the online panel itself.
            Assert.Equal(online.ObjectID, ((Itv2CCurePanel)sent.Key).ObjectID);
            Assert.Equal(new[] { online.ObjectID }, ((SynchronizeEventArgs)sent.Value).ObjectIds);
            // The ITV2 synchronize request carries synchronization type 1.
            Assert.Equal(1, ((SynchronizeEventArgs)sent.Value).SynchronizationType);
        }

        [Fact]
        public void A_global_away_arm_sends_the_access_code_to_each_selected_panel()
        {
            // The panel is offline; the global arm form is built from panel ids only.
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            // One panel id with the away-arm action.
            var form = new PanelAccessCodeForm(new List<int> { panel.ObjectID }, PanelAccessCodeForm.GlobalArmActions.AwayArm);
            // The form is shown so its controls are created before the test types into them.
            form.Show();
            Field<TextBox>(form, "textBoxAccessCode").Text = "4321";

            // ButtonOkClick is called directly rather than through a button click.
            form.ButtonOkClick();

            // One panel was listed, so exactly one request is sent, and its key is that panel.
            var sent = Data.Engine.Sent.Single();
            var arm = Assert.IsType<BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionArmEventArgs>(sent.Value);
            Assert.Equal(panel.ObjectID, ((Itv2CCurePanel)sent.Key).ObjectID);
            Assert.Equal("4321", arm.AccessCode);
            // The requested arm mode matches the AwayArm action the form was built with.
            Assert.Equal(PartitionArmedStateEnum.AwayArm, arm.ArmMode);
        }

        [Fact]
        public void The_partition_arm_disarm_dialog_sends_a_disarm_with_the_access_code_for_the_selected_partition()
        {
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            // One partition, group number 1, on the panel.
            var partition = Save(new Itv2CCurePartition { Name = "Partition 1", Enabled = true, GroupNumber = 1, DeviceID = panel.ObjectID });
            // The dialog is given the partition's ObjectID.
            var form = new PartitionOperationForm(new List<int> { partition.ObjectID });
            form.Show();
            // Choosing Disarm makes OK send a disarm request rather than an arm request.
            Field<RadioButton>(form, "radioButtonDisarm").Checked = true;
            Field<TextBox>(form, "textBoxAccessCode").Text = "4321";

            Field<Button>(form, "buttonOK").PerformClick();

            // Exactly one request is sent, and it is a PartitionDisarmEventArgs.
            var sent = Data.Engine.Sent.Single();
            var disarm = Assert.IsType<BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionDisarmEventArgs>(sent.Value);
            // The request targets the partition and not its panel.
            Assert.Equal(partition.ObjectID, ((Itv2CCurePartition)sent.Key).ObjectID);
            Assert.Equal("4321", disarm.AccessCode);
        }

        [Fact]
        public void A_system_test_of_listed_partitions_is_sent_again_once_per_echo_not_from_piled_up_callbacks()
        {
            // Checks that the system test is resent at most once per echo from the server.
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            var partition = Save(new Itv2CCurePartition { Name = "Partition 1", Enabled = true, GroupNumber = 1, DeviceID = panel.ObjectID });
            // The stopwatch starts before the action, so the elapsed time covers every echo that
            // could have arrived.
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // The test expects that building the action sends a system test for the listed
            // partition with code "4321".
            var test = new SystemTestManualAction(new List<int> { partition.ObjectID }, "4321");
            // The server's echo of each test reaches the first partition's callback a tenth of a second on.
            System.Threading.Thread.Sleep(450);
            // Unregistering stops further echoes from triggering more sends before the count is
            // taken.
            test.UnRegisterObjectKeyClientCallback();

            int tests = SentArgs().OfType<BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.PartitionSystemTestEventArgs>().Count();
            // At most one first request plus one per 100 ms echo is allowed. For example, 460 ms
            // elapsed gives 460 / 100 = 4 in integer division, so up to 5 requests; callbacks
            // piling up would send more than that.
            Assert.InRange(tests, 1, 1 + watch.ElapsedMilliseconds / 100);
        }

        [Fact]
        public void Arming_several_partitions_sends_no_arm_request_when_a_later_one_is_not_ready()
        {
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            // The first listed partition is ready.
            var ready = Save(new Itv2CCurePartition { Name = "Partition 1", Enabled = true, GroupNumber = 1, DeviceID = panel.ObjectID, ReadyState = PartitionReadyStateEnum.Ready });
            // The second partition is not ready, and it comes after the ready one in the list.
            var notReady = Save(new Itv2CCurePartition { Name = "Partition 2", Enabled = true, GroupNumber = 2, DeviceID = panel.ObjectID, ReadyState = PartitionReadyStateEnum.NotReady });
            // The order matters: the refusal must also hold back the ready partition listed first.
            var form = new PartitionOperationForm(new List<int> { ready.ObjectID, notReady.ObjectID });
            form.Show();
            Field<RadioButton>(form, "radioButtonAwayArm").Checked = true;
            Field<TextBox>(form, "textBoxAccessCode").Text = "4321";

            // The click is wrapped because the refusal appears as a modal box.
            var boxes = DismissingMessageBoxes(() => Field<Button>(form, "buttonOK").PerformClick());

            // Exactly one box is shown for the not-ready partition.
            Assert.Single(boxes);
            // No arm request was sent, not even for the ready partition.
            Assert.Empty(SentArgs());
        }

        [Fact]
        public void The_bypass_entry_is_hidden_for_a_disabled_zone_selected_before_a_ready_zone_group()
        {
            // The panel is stored online, so only the zone and group decide whether the bypass
            // entry shows.
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            panel.OnlineStatus = OnlineStatusEnum.Online;
            Save(panel);
            // Both zones are bypassable; only Zone 1 is enabled.
            var ready = Save(new Itv2CCureZone { Name = "Zone 1", Enabled = true, IsBypassable = true, DeviceID = panel.ObjectID });
            var disabled = Save(new Itv2CCureZone { Name = "Zone 2", Enabled = false, IsBypassable = true, DeviceID = panel.ObjectID });
            // A group whose single member is the enabled zone.
            var group = Save(new LanneDex.CrossFire.Common.Objects.Group { Name = "Zones" });
            Save(new LanneDex.CrossFire.Common.Objects.GroupMember { GroupID = group.ObjectID, TargetObjectID = ready.ObjectID });
            var host = new ClientComponentHost(typeof(DalroMexZoneClientComponent).FullName);
            // The bypass executor is taken from Executors and wired to the component, as for
            // synchronize.
            var bypass = (Itv2.ZoneBypassAction)host.Component.Executors[typeof(Itv2.ZoneBypassAction).FullName];
            bypass.ClientComponent = host.Component;

            // With the enabled zone and the group selected, the entry shows.
            host.Select(ready, group);
            Assert.True(bypass.ShowOnContextMenu);
            // With the disabled zone selected first and the same group after it, the entry is
            // hidden even though the group's member is enabled.
            host.Select(disabled, group);
            Assert.False(bypass.ShowOnContextMenu);
        }

        [Fact]
        public void A_user_import_csv_is_read_into_users_with_their_panel_accounts_and_a_malformed_row_is_reported()
        {
            // A directory name with a new Guid, so runs do not share files.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "itv2-import-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            string good = System.IO.Path.Combine(dir, "users.csv");
            // The header is followed by three rows. Card 1001 is on two accounts with contacts
            // Yes|No, card 1002 is on one account with an empty contact, and the third row has no
            // card number. The expected user count of 2 leaves that third row out.
            System.IO.File.WriteAllText(good, "CardNumber,PANELACCOUNTNUMBER,SYSTEMCONTACT\n1001,0000000A1234|0000000B5678,Yes|No\n1002,0000000A1234,\n,0000000C9999,\n");
            string bad = System.IO.Path.Combine(dir, "bad.csv");
            // The second file ends inside an open quote, so its row cannot be parsed.
            System.IO.File.WriteAllText(bad, "CardNumber,PANELACCOUNTNUMBER\n1001,\"0000000A1234\n");
            // The factory picks the importer by the localized "ImportCSV" label.
            var import = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportFileInstanceFactory.Create(Itv2Text("ImportCSV"));
            import.FileType = Itv2Text("ImportCSV");
            import.UserSelectedField = "CardNumber";

            import.FileName = good;
            // Validate returns a task, and .Result blocks until it completes.
            Assert.True(import.Validate(System.Threading.CancellationToken.None).Result);
            // Two rows carry a card number.
            Assert.Equal(2, import.GetUsersCountFromImportingFile());
            // The test expects the two account numbers of the first row, in file order.
            Assert.Equal(new[] { "0000000A1234", "0000000B5678" }, import.GetPanelNamesForUserFromImportingFile());

            import.FileName = bad;
            // Blocking on .Result wraps the task's failure in an AggregateException.
            var error = Assert.Throws<AggregateException>(() => import.Validate(System.Threading.CancellationToken.None).Result);
            // The wrapped failure is the importer's own ImportUserException.
            Assert.IsType<BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserException>(error.InnerException);
            // After the failed validation, the count is 0 and the earlier file's users are not
            // kept.
            Assert.Equal(0, import.GetUsersCountFromImportingFile());
        }

        [Fact]
        public void A_user_import_csv_row_repeating_a_user_flags_the_system_contact_on_its_own_panel()
        {
            // A file name with a new Guid, as above.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "itv2-import-" + Guid.NewGuid().ToString("N") + ".csv");
            // Card 1001 appears on two rows: with an empty contact on A1234, then with Yes on
            // B5678.
            System.IO.File.WriteAllText(file, "CardNumber,PANELACCOUNTNUMBER,SYSTEMCONTACT\n1001,0000000A1234,\n1001,0000000B5678,Yes\n");
            var import = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportFileInstanceFactory.Create(Itv2Text("ImportCSV"));
            import.FileType = Itv2Text("ImportCSV");
            import.UserSelectedField = "CardNumber";
            import.FileName = file;

            // The repeated card does not make validation fail.
            Assert.True(import.Validate(System.Threading.CancellationToken.None).Result);

            // Reaches into the importer: its validation field is read through the ImportFileBase
            // cast and then cast to CsvValidation.
            var csv = (BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.CsvValidation)((BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel.ImportFileBase)import).validation;
            // Users to be created are keyed by the card number string.
            var user = csv.ImportHelper.Itv2UsersToBeCreatedForPanels["1001"];
            // The two rows merge into one user, and its panel accounts are listed in row order.
            Assert.Equal(new[] { "0000000A1234", "0000000B5678" }, user.PAN);
            // The empty contact reads as "No", and the second row's "Yes" stays paired with its
            // own panel, B5678.
            Assert.Equal(new[] { "No", "Yes" }, user.SCN);
        }

        /// <summary>
        /// Mono's WinForms context posts to one control, made on the thread that first built a control, and a test may run
        /// on another thread, where the editor's awaits would never resume. Under this context they resume as PumpUntil pumps.
        /// </summary>
        private sealed class PumpedContext : System.Threading.SynchronizationContext
        {
            /// <summary>
            /// A concurrent queue, because Post can be called from pool threads where awaited work
            /// completes.
            /// </summary>
            internal readonly System.Collections.Concurrent.ConcurrentQueue<Action> Posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();
            /// <summary>
            /// Post only queues the callback and never runs it. Queued work runs only when
            /// PumpUntil drains the queue on the test's thread.
            /// </summary>
            public override void Post(System.Threading.SendOrPostCallback d, object state) { Posted.Enqueue(() => d(state)); }
        }

        /// <summary>
        /// Polls for at most 10 seconds.
        /// </summary>
        private static void PumpUntil(Func<bool> done)
        {
            // Deadline in UTC, so a change of local clock time cannot stretch or cut the wait.
            var until = DateTime.UtcNow.AddSeconds(10);
            // When the current context is not a PumpedContext, context is null and only DoEvents
            // pumps.
            var context = System.Threading.SynchronizationContext.Current as PumpedContext;
            Action posted;
            // Each pass checks done before the deadline, so the loop exits as soon as the
            // condition holds.
            while (!done() && DateTime.UtcNow < until)
            {
                // DoEvents runs queued WinForms messages; the line after it drains callbacks
                // posted to the PumpedContext.
                Application.DoEvents();
                while (context != null && context.Posted.TryDequeue(out posted)) posted();
                // Sleeps 10 ms between passes so the loop does not spin while background work
                // runs.
                System.Threading.Thread.Sleep(10);
            }
            // The final assert makes a timeout fail the test instead of returning quietly.
            Assert.True(done());
        }

        [Fact]
        public void A_user_import_creates_panel_users_for_the_matching_personnel_and_reports_the_rows_it_rejects()
        {
            // Panel A comes from the helper, which also stores the personnel system variables
            // turned on.
            var panelA = NewOnlineItv2PanelForUsers();
            // Panel B is a second online panel, also with room for 10 users.
            var panelB = NewItv2Panel("ITV2 2", "0000000B5678", 34501);
            panelB.OnlineStatus = OnlineStatusEnum.Online;
            panelB.MaxUsers = 10;
            // Both panels get firmware "1.20" and are saved again.
            foreach (var p in new[] { panelA, panelB }) { p.FirmwareVersion = "1.20"; Save(p); }
            // Each tuple holds last name, first name, PIN and the Text1 value that the file's
            // Text1 column matches on.
            var people = new[] { Tuple.Create("Doe", "Jane", 5678, "1001"), Tuple.Create("Roe", "John", 4321, "1002"), Tuple.Create("Poe", "Max", 1111, "1004") }.Select(t =>
            {
                var person = new Personnel { Name = t.Item1 + ", " + t.Item2, LastName = t.Item1, FirstName = t.Item2, PIN = t.Item3 };
                // Text1 is set through the personnel indexer.
                person["Text1"] = t.Item4;
                return Save(person);
            }).ToArray();
            // Holder takes index 9 on panel A with PIN "1111", the same PIN as Max Poe. That is
            // why row 1004 is rejected as a duplicate PIN.
            Save(new Itv2CCureUser { Name = "Holder", DeviceID = panelA.ObjectID, UserIndex = 9, UserPin = "1111", Enabled = true });
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "itv2-import-" + Guid.NewGuid().ToString("N") + ".csv");
            // Card 1001 goes on both panels with contacts No|Yes, 1002 on A, 1003 on the unknown
            // account C9999, and 1004 on A. That gives 3 created users (1001 on A and B, 1002 on
            // A) and 2 rejected rows (1003 and 1004).
            System.IO.File.WriteAllText(file, "Text1,PANELACCOUNTNUMBER,SYSTEMCONTACT\n1001,0000000A1234|0000000B5678,No|Yes\n1002,0000000A1234,\n1003,0000000C9999,\n1004,0000000A1234,\n");
            var host = new ClientComponentHost(typeof(BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient.DalroMexUserImportConfigurationClientComponent).FullName);
            // The import editor opens on a stored, saved import configuration.
            host.Select(Save(new Itv2CCureUserImportConfiguration { Name = "User import" }));

            // The current context is kept so it can be restored afterwards.
            var previous = System.Threading.SynchronizationContext.Current;
            // With AutoInstall off, creating the form does not replace the PumpedContext with a
            // WindowsFormsSynchronizationContext.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new PumpedContext());
            try
            {
                // The form is created after the context switch, so the editor's awaits post to the
                // PumpedContext.
                using (var form = (ClientComponentForm)host.Run())
                {
                    Application.DoEvents();
                    // These choices mirror the importer settings used above: CSV file type, this
                    // file, match on Text1.
                    Field<RadioButton>(form, "csvradiobutton").Checked = true;
                    Field<TextBox>(form, "FileNameTextbox").Text = file;
                    Field<TextBox>(form, "fieldSelectionTextBox").Text = "Text1";
                    Field<Button>(form, "validatebutton").PerformClick();
                    // Validation runs asynchronously; the Import button turning enabled marks its
                    // end.
                    PumpUntil(() => Field<Button>(form, "Importbutton").Enabled);
                    Field<Button>(form, "Importbutton").PerformClick();
                    // Waits until the status label reports completion.
                    PumpUntil(() => Field<Label>(form, "ImportProgressstatuslabel").Text.StartsWith("Import Completed"));

                    // The label text is matched exactly as the editor writes it, including the
                    // spacing around "=".
                    Assert.StartsWith("Import Completed: Created = 3, Updated =0, Rejected = 2", Field<Label>(form, "ImportProgressstatuslabel").Text);
                    // The per-row log is the editor's private importstatusList, read by
                    // reflection.
                    var log = (List<string>)typeof(DalroMexUserImportConfigurationEditor).GetField("importstatusList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form.Editor);
                    Assert.Contains(log, l => l.Contains("1003 - 0000000C9999 - Reject: Unidentified/Invalid panel account number"));
                    // This message has two spaces after "Reject:".
                    Assert.Contains(log, l => l.Contains("1004 - 0000000A1234 - Reject:  Personnel pin is invalid/duplicate pin"));
                }
            }
            finally
            {
                // Restored in finally so later tests get default WinForms context behaviour even
                // when this test fails.
                WindowsFormsSynchronizationContext.AutoInstall = true;
                System.Threading.SynchronizationContext.SetSynchronizationContext(previous);
            }

            // Holder is left out, and the other users on panel A are ordered by index.
            var onA = PanelUsers(panelA).Where(u => u.Name != "Holder").OrderBy(u => u.UserIndex).ToArray();
            // Jane and John are linked by their personnel GUIDs.
            Assert.Equal(new[] { people[0].GUID, people[1].GUID }, onA.Select(u => u.PersonnelGUID));
            // Names follow last_first_panel name_index; the suffixes 2 and 3 are the indexes these
            // users got.
            Assert.Equal(new[] { "Doe_Jane_ITV2 1_2", "Roe_John_ITV2 1_3" }, onA.Select(u => u.Name));
            // The panel PIN comes from each person's PIN.
            Assert.Equal(new[] { "5678", "4321" }, onA.Select(u => u.UserPin));
            // Panel B has exactly one user, Jane.
            var onB = PanelUsers(panelB).Single();
            Assert.Equal(people[0].GUID, onB.PersonnelGUID);
            // The "No|Yes" pair puts the system contact flag on panel B's user and not on panel
            // A's.
            Assert.True(onB.SystemContact && !onA[0].SystemContact);
            // Four users in all: Holder plus the three created.
            Assert.Equal(4, ((DataServiceCollection)Data.FindCollection(typeof(Itv2CCureUser), null, null)).Count);
            // The last Itv2UserImportArgs sent is the one that closes the import.
            var end = (BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.Itv2UserImportArgs)Data.Engine.Sent.Last(kv => kv.Value is BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs.Itv2UserImportArgs).Value;
            Assert.False(end.ImportEnabled);
            // Its index list for panel A holds the indexes 2 and 3 handed out.
            Assert.Equal(new[] { 2, 3 }, end.Itv2UserIndexIds[panelA.ObjectID]);
        }

        [Fact]
        public void A_user_import_reports_a_user_the_data_service_refuses_as_rejected_not_created()
        {
            // Person with PIN 2468 and Text1 "1005".
            var person = new Personnel { Name = "Kay, Ann", LastName = "Kay", FirstName = "Ann", PIN = 2468 };
            person["Text1"] = "1005";
            Save(person);
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "itv2-import-" + Guid.NewGuid().ToString("N") + ".csv");
            // A single row on account D2468, which no stored panel holds.
            System.IO.File.WriteAllText(file, "Text1,PANELACCOUNTNUMBER,SYSTEMCONTACT\n1005,0000000D2468,\n");
            var import = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportFileInstanceFactory.Create(Itv2Text("ImportCSV"));
            import.FileType = Itv2Text("ImportCSV");
            import.UserSelectedField = "Text1";
            import.FileName = file;
            // Both validation and import report success before the panels are replaced.
            Assert.True(import.Validate(System.Threading.CancellationToken.None).Result && import.Import());
            // The panels as Validate loaded them: panel 99 has been deleted since, so its user's save is refused.
            import.SetPanelsForUserImporting(new Dictionary<string, string> { { "0000000D2468", "99" } }, new Dictionary<int, BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel.IntrusionPanelDataModel>
                { { 99, new BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel.IntrusionPanelDataModel { DeviceID = 99, AccessCode = "1234", PanelAccountNumber = "0000000D2468", PanelName = "ITV2 4", MaxUsers = 10, AccessCodelength = 4 } } });
            // Status messages are collected from the helper's static ProgressEvent.
            var status = new List<string>();
            EventHandler<string> onStatus = (s, m) => status.Add(m);
            // The handler is removed in finally; a static event would otherwise keep it after the
            // test.
            BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel.ImportUserDataAccessHelper.ProgressEvent += onStatus;
            // Processes row 0 of the file and blocks until it finishes.
            try { import.ProcessUserFromImportFile(0, "Text1", System.Threading.CancellationToken.None).Wait(); }
            finally { BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel.ImportUserDataAccessHelper.ProgressEvent -= onStatus; }

            // Exactly one status message is raised, and it reports the row as rejected.
            Assert.Contains("1005 - 0000000D2468 - Reject : ITV2 User creation failed", Assert.Single(status));
        }

        // ---------------------------------------------------------------- 047: Galaxy panel editor and actions

        private static GalaxyCCurePanel NewGalaxyPanel(string name, string address, int alarmPort)
        {
            // Galaxy panels share command port 17101 and account "1234"; only the name, address
            // and alarm port vary.
            return Save(new GalaxyCCurePanel
            {
                Name = name, Enabled = true, Template = false, IPAddress = address, HostIPAddress = "127.0.0.1",
                CommandPort = 17101, AlarmPort = alarmPort, PanelAccountNumber = "1234",
            });
        }

        [Fact]
        public void The_galaxy_panel_editor_saves_ports_in_range_and_refuses_one_outside_or_a_taken_alarm_port()
        {
            // The other panel occupies alarm port 17200.
            NewGalaxyPanel("Galaxy other", "127.0.0.2", 17200);
            var panel = NewGalaxyPanel("Galaxy 1", "127.0.0.1", 17102);
            var host = new ClientComponentHost(typeof(GalaxyPanelClientComponent).FullName);
            host.Select(panel);

            // "1024" is refused as out of range, and "17200" because the other panel holds it.
            foreach (string refused in new[] { "1024", "17200" })
            {
                // The host keeps its selection, so every Run opens the same panel again.
                using (var form = (ClientComponentForm)host.Run())
                {
                    Application.DoEvents();
                    Field<TextBox>(form, "txtAlarmPort").Text = refused;
                    Field<Button>(form, "saveButton").PerformClick();
                    Assert.False(form.Saved);
                }
            }

            // A third form with a free, in-range port.
            using (var form = (ClientComponentForm)host.Run())
            {
                Application.DoEvents();
                Field<TextBox>(form, "txtAlarmPort").Text = "17300";
                Field<Button>(form, "saveButton").PerformClick();
                // Saved is true for 17300.
                Assert.True(form.Saved);
            }

            // Re-read from the data service: the new port is stored.
            Assert.Equal(17300, ((GalaxyCCurePanel)Data.FindObject(panel.ObjectKey)).AlarmPort);
        }

        [Fact]
        public void The_galaxy_panel_editor_refuses_a_port_that_is_not_a_number()
        {
            var panel = NewGalaxyPanel("Galaxy 1", "127.0.0.1", 17102);
            var host = new ClientComponentHost(typeof(GalaxyPanelClientComponent).FullName);
            host.Select(panel);

            using (var form = (ClientComponentForm)host.Run())
            {
                Application.DoEvents();
                // The account is changed along with a port that is not a number.
                Field<TextBox>(form, "txtPanelAccountNumber").Text = "5678";
                Field<TextBox>(form, "txtAlarmPort").Text = "17300a";
                Field<Button>(form, "saveButton").PerformClick();
                // The save is refused.
                Assert.False(form.Saved);
            }

            // Re-read from the data service.
            var stored = (GalaxyCCurePanel)Data.FindObject(panel.ObjectKey);
            // The refused save stored neither the account nor the port.
            Assert.Equal("1234", stored.PanelAccountNumber);
            Assert.Equal(17102, stored.AlarmPort);
        }

        // Job (047): a new panel is named in the window's name box and saved disabled, with the address and account typed;
        // a name another panel holds is refused on that box.
        [Fact]
        public void A_new_galaxy_panel_is_saved_disabled_with_its_name_address_and_account_and_a_taken_name_is_refused()
        {
            // "Galaxy 1" is taken before the loop starts.
            NewGalaxyPanel("Galaxy 1", "127.0.0.1", 17102);
            var host = new ClientComponentHost(typeof(GalaxyPanelClientComponent).FullName);

            // The first name is a taken name; the second is free.
            foreach (string name in new[] { "Galaxy 1", "Galaxy 2" })
            {
                // Running NewExecutor.MenuID opens the editor on a new panel instead of a selected
                // one.
                using (var form = (ClientComponentForm)host.Run(NewExecutor.MenuID))
                {
                    Application.DoEvents();
                    // A new panel's enabled box starts unchecked.
                    Assert.False(Field<CheckBox>(form, "enabledCheckBox").Checked);
                    Field<TextBox>(form, "nameTextBox").Text = name;
                    Field<TextBox>(form, "txtPanelAccountNumber").Text = "5678";
                    Field<TextBox>(form, "txtPanelIPAddress").Text = "127.0.0.3";
                    Field<TextBox>(form, "txtHostIPAddress").Text = "127.0.0.1";
                    Field<TextBox>(form, "txtCommandPort").Text = "17201";
                    Field<TextBox>(form, "txtAlarmPort").Text = "17202";
                    Field<Button>(form, "saveButton").PerformClick();

                    // Saved is true only for "Galaxy 2".
                    Assert.Equal(name == "Galaxy 2", form.Saved);
                    if (!form.Saved)
                        Assert.Equal("Name already exists. Enter a different name.", ((GalaxyPanelEditor)form.Editor).ComponentErrorProvider.GetError(Field<TextBox>(form, "nameTextBox")));
                }
            }

            // The new panel is looked up by name.
            var saved = (GalaxyCCurePanel)Data.FindObject(typeof(GalaxyCCurePanel), "Name = ?", "Galaxy 2");
            // It was saved disabled.
            Assert.False(saved.Enabled);
            Assert.Equal("127.0.0.3", saved.IPAddress);
            Assert.Equal("5678", saved.PanelAccountNumber);
            // Two panels: the refused attempt stored nothing.
            Assert.Equal(2, ((DataServiceCollection)Data.FindCollection(typeof(GalaxyCCurePanel), null, null)).Count);
        }

        // Job (047): the output editor opens on an output as 109's synchronization stores it (025's Output, its function set),
        // read as the C-CURE output, and saves it into that one output.
        [Fact]
        public void The_galaxy_output_editor_opens_on_a_synchronized_output_and_saves_its_flags()
        {
            var panel = NewGalaxyPanel("Galaxy 1", "127.0.0.1", 17102);
            // Stored as the common Output type, with function type 1, number 1001, index 0, and
            // the panel as its board.
            var synchronized = Save(new BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Output { Name = "Siren1001-RIO0-Galaxy 1", Enabled = true, DeviceID = panel.ObjectID, DeviceGUID = panel.GUID, OutputType = 1,
                OutputNumber = 1001, OutputIndex = 0, BoardID = panel.ObjectID, ActiveStatus = OutputActiveStatusEnum.Inactive, OpSendToJournal = true, OpSendToMonitorStation = true });
            var host = new ClientComponentHost(typeof(GalaxyOutputClientComponent).FullName);
            // The same ObjectID is read back as a GalaxyCCureOutput, and the editor opens on that
            // object.
            host.Select((DataServiceObject)Data.FindObject(typeof(GalaxyCCureOutput), synchronized.ObjectID, true));

            using (var form = (ClientComponentForm)host.Run())
            {
                Application.DoEvents();
                // The expected display text for function type 1 is "Bells".
                Assert.Equal("Bells", Field<TextBox>(form, "txtOutputFunctions").Text);
                // A board id equal to the panel's shows as "Main Board".
                Assert.Equal("Main Board", Field<TextBox>(form, "txtBoard").Text);
                Field<CheckBox>(form, "checkBoxSendToMonitoringStation").Checked = false;
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            // Exactly one output is stored, so the save updated the synchronized output rather
            // than adding another.
            var stored = (GalaxyCCureOutput)Assert.Single((DataServiceCollection)Data.FindCollection(typeof(GalaxyCCureOutput), null, null));
            // The cleared flag is stored.
            Assert.False(stored.OpSendToMonitorStation);
            // The untouched flag keeps its value.
            Assert.True(stored.OpSendToJournal);
        }

        [Fact]
        public void Galaxy_manual_actions_send_their_event_args_for_the_selected_object()
        {
            var panel = NewGalaxyPanel("Galaxy 1", "127.0.0.1", 17102);
            var partition = Save(new GalaxyCCurePartition { Name = "Area 1", Enabled = true, DeviceID = panel.ObjectID, GroupNumber = 3 });
            var zone = Save(new GalaxyCCureZone { Name = "Zone 1001", Enabled = true, DeviceID = panel.ObjectID, ZoneIndex = 7 });
            var output = Save(new GalaxyCCureOutput { Name = "Output 1", Enabled = true, DeviceID = panel.ObjectID, OutputIndex = 2 });
            // Each call uses a fresh host with one selected object. It returns the args of the
            // single request sent by that run.
            Func<Type, DataServiceObject, Type, EventArgs> run = (component, target, executor) =>
            {
                var host = new ClientComponentHost(component.FullName);
                host.Select(target);
                // The count before the run, so only this run's requests are checked.
                int before = Data.Engine.Sent.Length;
                host.Run(executor.FullName);
                // Single fails if the action sent no request or more than one.
                return Data.Engine.Sent.Skip(before).Single().Value;
            };

            // Numbers are keyed by panel ObjectID; partition group number 3 arrives as [3].
            Assert.Equal(new[] { 3 }, ((GalaxyPartitionArmEventArgs)run(typeof(GalaxyPartitionClientComponent), partition, typeof(Galaxy.PartitionArmAction))).AreaNumbers[panel.ObjectID]);
            Assert.Equal(new[] { 3 }, ((GalaxyPartitionDisarmEventArgs)run(typeof(GalaxyPartitionClientComponent), partition, typeof(Galaxy.PartitionDisarmAction))).AreaNumbers[panel.ObjectID]);
            // Zone index 7 arrives as zone number [7].
            Assert.Equal(new[] { 7 }, ((GalaxyZoneBypassEventArgs)run(typeof(GalaxyZoneClientComponent), zone, typeof(Galaxy.ZoneBypassAction))).ZoneNumbers[panel.ObjectID]);
            Assert.Equal(new[] { 7 }, ((GalaxyZoneResetEventArgs)run(typeof(GalaxyZoneClientComponent), zone, typeof(Galaxy.ZoneResetAction))).ZoneNumbers[panel.ObjectID]);
            // Output index 2 arrives as output number [2].
            Assert.Equal(new[] { 2 }, ((GalaxyOutputActivateEventArgs)run(typeof(GalaxyOutputClientComponent), output, typeof(Galaxy.OutputActiveAction))).OutputNumbers[panel.ObjectID]);
            var sync = (SynchronizeEventArgs)run(typeof(GalaxyPanelClientComponent), panel, typeof(Galaxy.SynchronizeAction));
            Assert.Equal(new[] { panel.ObjectID }, sync.ObjectIds);
            // The Galaxy synchronize request uses the Standard type.
            Assert.Equal((int)SynchronizationTypeEnum.Standard, sync.SynchronizationType);
        }

        [Fact]
        public void The_client_command_refuses_a_bypass_of_a_disabled_galaxy_zone_which_the_menu_hides()
        {
            var panel = NewGalaxyPanel("Galaxy 1", "127.0.0.1", 17102);
            // Zone 1004 is disabled.
            var zone = Save(new GalaxyCCureZone { Name = "Zone 1004", Enabled = false, DeviceID = panel.ObjectID, ZoneIndex = 3 });

            // The arguments follow the command-line form: the "client" verb, the component's
            // assembly path and type name, the zone's id in invariant culture, and the executor's
            // short name.
            int result = ClientComponentHost.RunCommand(new[] { "client", typeof(GalaxyZoneClientComponent).Assembly.Location, typeof(GalaxyZoneClientComponent).FullName,
                "--object", zone.ObjectID.ToString(System.Globalization.CultureInfo.InvariantCulture), "--executor", "ZoneBypassAction" });

            // A result of 1 means the command was refused.
            Assert.Equal(1, result);
            // No bypass request was sent.
            Assert.DoesNotContain(SentArgs(), a => a is GalaxyZoneBypassEventArgs);
        }

        // Job (047): a group selected with a single object of the same panel, in either order, sends the single object's
        // request and the group's batched request, also when the group's last member is no object of the component.
        [Fact]
        public void Galaxy_manual_actions_on_a_group_and_a_single_object_of_one_panel_send_both_requests()
        {
            var panel = NewGalaxyPanel("Galaxy 1", "127.0.0.1", 17102);
            // Builds a group holding the given object and then target id 999, so the group's last
            // member is no object of the component.
            Func<DataServiceObject, DataServiceObject> groupOf = member =>
            {
                var group = Save(new LanneDex.CrossFire.Common.Objects.Group { Name = "Group of " + member.Name });
                foreach (int target in new[] { member.ObjectID, 999 })
                    Save(new LanneDex.CrossFire.Common.Objects.GroupMember { GroupID = group.ObjectID, TargetObjectID = target });
                return group;
            };
            // Two areas on the same panel, group numbers 3 and 4.
            var areas = new DataServiceObject[] { Save(new GalaxyCCurePartition { Name = "Area 1", Enabled = true, DeviceID = panel.ObjectID, GroupNumber = 3 }),
                Save(new GalaxyCCurePartition { Name = "Area 2", Enabled = true, DeviceID = panel.ObjectID, GroupNumber = 4 }) };
            // Two zones on the same panel, indexes 3 and 4.
            var zones = new DataServiceObject[] { Save(new GalaxyCCureZone { Name = "Zone 1001", Enabled = true, DeviceID = panel.ObjectID, ZoneIndex = 3 }),
                Save(new GalaxyCCureZone { Name = "Zone 1002", Enabled = true, DeviceID = panel.ObjectID, ZoneIndex = 4 }) };
            // Two outputs on the same panel, indexes 3 and 4.
            var outputs = new DataServiceObject[] { Save(new GalaxyCCureOutput { Name = "Output 1", Enabled = true, DeviceID = panel.ObjectID, OutputIndex = 3 }),
                Save(new GalaxyCCureOutput { Name = "Output 2", Enabled = true, DeviceID = panel.ObjectID, OutputIndex = 4 }) };
            // Each case holds the component, the action, the two objects, and a function that
            // pulls the per-panel number lists from the sent args.
            var cases = new[]
            {
                Tuple.Create(typeof(GalaxyPartitionClientComponent), typeof(Galaxy.PartitionArmAction), areas, (Func<EventArgs, Dictionary<int, List<int>>>)(a => ((GalaxyPartitionArmEventArgs)a).AreaNumbers)),
                Tuple.Create(typeof(GalaxyPartitionClientComponent), typeof(Galaxy.PartitionDisarmAction), areas, (Func<EventArgs, Dictionary<int, List<int>>>)(a => ((GalaxyPartitionDisarmEventArgs)a).AreaNumbers)),
                Tuple.Create(typeof(GalaxyZoneClientComponent), typeof(Galaxy.ZoneBypassAction), zones, (Func<EventArgs, Dictionary<int, List<int>>>)(a => ((GalaxyZoneBypassEventArgs)a).ZoneNumbers)),
                Tuple.Create(typeof(GalaxyZoneClientComponent), typeof(Galaxy.ZoneResetAction), zones, (Func<EventArgs, Dictionary<int, List<int>>>)(a => ((GalaxyZoneResetEventArgs)a).ZoneNumbers)),
                Tuple.Create(typeof(GalaxyOutputClientComponent), typeof(Galaxy.OutputActiveAction), outputs, (Func<EventArgs, Dictionary<int, List<int>>>)(a => ((GalaxyOutputActivateEventArgs)a).OutputNumbers)),
                Tuple.Create(typeof(GalaxyOutputClientComponent), typeof(Galaxy.OutputInactiveAction), outputs, (Func<EventArgs, Dictionary<int, List<int>>>)(a => ((GalaxyOutputDeactivateEventArgs)a).OutputNumbers)),
            };

            // Each case makes a new group, so groups from one case do not affect another.
            foreach (var c in cases)
            {
                // The group holds the first object (number 3); the second (number 4) is selected
                // on its own.
                var group = groupOf(c.Item3[0]);
                // Both selection orders are tried: group first and group last.
                foreach (var selection in new[] { new[] { group, c.Item3[1] }, new[] { c.Item3[1], group } })
                {
                    var host = new ClientComponentHost(c.Item1.FullName);
                    host.Select(selection);
                    // Only requests sent by this run are counted.
                    int before = Data.Engine.Sent.Length;
                    host.Run(c.Item2.FullName);

                    // Each new request is turned into its per-panel number dictionary.
                    var sent = Data.Engine.Sent.Skip(before).Select(kv => c.Item4(kv.Value)).ToArray();
                    // Sorted, the numbers across requests are exactly 3 and 4, one number per
                    // request and one request for each.
                    Assert.Equal(new[] { 3, 4 }, sent.Select(n => n[panel.ObjectID].Single()).OrderBy(n => n));
                    // Each request holds a single panel entry, so member 999 adds no panel.
                    Assert.All(sent, n => Assert.Single(n));
                }
            }
        }

        // ---------------------------------------------------------------- 052: ITV2 tab of a personnel record

        private static Itv2CCurePanel NewOnlineItv2PanelForUsers()
        {
            // Both personnel system variables are stored on. The tab refuses panels while one of
            // them is off.
            foreach (string name in new[] { "UseCCureAsMasterUser", "UseGeneralPINForPINOnly" })
            {
                var variable = new CCureSystemVariables { Name = name, BoolValue = true };
                // The category is set through the indexer.
                variable["Category"] = "Personnel";
                Save(variable);
            }
            var panel = NewItv2Panel("ITV2 1", "0000000A1234", 34500);
            panel.OnlineStatus = OnlineStatusEnum.Online;
            // Room for 10 users, so user indexes are available.
            panel.MaxUsers = 10;
            return Save(panel);
        }

        private static Personnel NewPersonnel(int pin)
        {
            // The PIN is passed in, so tests can try PINs that the panel's access code rules
            // refuse.
            return Save(new Personnel { Name = "Doe, Jane", FirstName = "Jane", LastName = "Doe", PIN = pin });
        }

        [Fact]
        public void A_panel_user_saved_again_by_the_import_is_not_refused_as_a_duplicate_of_itself()
        {
            // The panel and person are created with matching PIN 5678.
            var panel = NewOnlineItv2PanelForUsers();
            var personnel = NewPersonnel(5678);
            var user = Save(new Itv2CCureUser { Name = "Imported", DeviceID = panel.ObjectID, UserIndex = 4, UserPin = "5678", Enabled = true, PersonnelGUID = personnel.GUID });

            // The import context marks this second save as coming from the import.
            user.ContextId = LanneDex.CrossFire.Common.DataServiceLayer.Import.ImportProcessor.Context;
            user.SystemContact = true;
            // Saving the same user again must not count it as a duplicate of its own PIN or index.
            Data.PersistObject(user);

            var stored = (Itv2CCureUser)Data.FindObject(user.ObjectKey);
            Assert.True(stored.SystemContact);
            Assert.Equal(4, stored.UserIndex);
            // The panel still has one user.
            Assert.Single(PanelUsers(panel));
        }

        private static ITV2PersonnelExtensionClient OpenTab(Personnel personnel)
        {
            // The tab is the edit UI that the component creates; setting DataObject loads the
            // personnel record.
            var tab = (ITV2PersonnelExtensionClient)new ClientComponentHost(typeof(ITV2PersonnelExtensionClientComponent).FullName).Component.CreateEditUI();
            tab.DataObject = personnel;
            return tab;
        }

        private static void SaveTab(ITV2PersonnelExtensionClient tab, Personnel personnel)
        {
            // Follows a save's order: Saving may cancel through CancelArgs, and Saved runs after
            // it with the same args.
            var args = new SaveObjectEventArgs(personnel);
            tab.Saving(tab, args);
            // A cancelled Saving would stop the save, so the test fails here if the tab cancels.
            Assert.False(args.CancelArgs.Cancel);
            tab.Saved(tab, args);
        }

        private static Itv2CCureUser[] PanelUsers(Itv2CCurePanel panel)
        {
            // All users whose DeviceID is the panel's ObjectID.
            return ((DataServiceCollection)Data.FindCollection(typeof(Itv2CCureUser), "DeviceID = ?", panel.ObjectID)).Cast<Itv2CCureUser>().ToArray();
        }

        [Fact]
        public void Adding_a_panel_on_the_itv2_tab_allocates_the_next_free_user_index_and_creates_the_panel_user()
        {
            var panel = NewOnlineItv2PanelForUsers();
            // Index 2 is already taken on the panel.
            Save(new Itv2CCureUser { Name = "Taken", DeviceID = panel.ObjectID, UserIndex = 2, UserPin = "1111", Enabled = true });
            var personnel = NewPersonnel(5678);
            var tab = OpenTab(personnel);

            // AddPanel returns true when the tab accepts the panel.
            Assert.True(tab.AddPanel(panel.ObjectID));
            SaveTab(tab, personnel);

            var created = PanelUsers(panel).Single(u => u.PersonnelGUID == personnel.GUID);
            // With index 2 taken, the test expects the new user to get index 3.
            Assert.Equal(3, created.UserIndex);
            Assert.Equal("5678", created.UserPin);
            // The raw UserPin field holds the encrypted PIN, while the UserPin property returns
            // "5678".
            Assert.Equal(EncryptDecryptEngine.Encrypt("5678", true), created["UserPin"]);
            // The name follows last_first_panel name_index.
            Assert.Equal("Doe_Jane_ITV2 1_3", created.Name);
        }

        [Fact]
        public void Adding_a_panel_links_the_panel_user_holding_the_same_pin_and_removing_it_deletes_that_user()
        {
            var panel = NewOnlineItv2PanelForUsers();
            // An unlinked user already holds PIN 5678 at index 5.
            var existing = Save(new Itv2CCureUser { Name = "Unlinked", DeviceID = panel.ObjectID, UserIndex = 5, UserPin = "5678", Enabled = true });
            var personnel = NewPersonnel(5678);
            var tab = OpenTab(personnel);

            Assert.True(tab.AddPanel(panel.ObjectID));
            SaveTab(tab, personnel);
            var linked = (Itv2CCureUser)Data.FindObject(existing.ObjectKey);
            // The existing user is linked rather than a new one created.
            Assert.Equal(personnel.GUID, linked.PersonnelGUID);
            // It is renamed to the pattern, keeping index 5.
            Assert.Equal("Doe_Jane_ITV2 1_5", linked.Name);
            // The panel still has one user.
            Assert.Single(PanelUsers(panel));

            tab = OpenTab(personnel);
            // A reopened tab shows the linked panel as row 0, and that row is removed.
            tab.RemoveRow(0);
            SaveTab(tab, personnel);
            // Saving the removal deletes the linked user.
            Assert.Null(Data.FindObject(existing.ObjectKey));
        }

        [Fact]
        public void The_itv2_tab_refuses_a_panel_while_a_personnel_system_variable_is_stored_off()
        {
            var panel = NewOnlineItv2PanelForUsers();
            var variable = Data.FindObject(typeof(CCureSystemVariables), "Name = ?", "UseGeneralPINForPINOnly");
            // Only BoolValue of one variable is turned off.
            Data.UpdateObject(variable.ObjectKey, new[] { "BoolValue" }, new object[] { false });
            var personnel = NewPersonnel(5678);
            var tab = OpenTab(personnel);
            // added starts true, so the later assertion proves that AddPanel returned false.
            bool added = true;

            var boxes = DismissingMessageBoxes(() => added = tab.AddPanel(panel.ObjectID));

            Assert.False(added);
            // The refusal shows exactly one box.
            Assert.Single(boxes);
        }

        [Fact]
        public void The_itv2_tab_refuses_a_pin_whose_length_differs_from_the_panel_access_code_or_equals_it()
        {
            var panel = NewOnlineItv2PanelForUsers();
            // 567 has 3 digits against the 4-digit access code "1234", and 1234 equals that access
            // code.
            foreach (int pin in new[] { 567, 1234 })
            {
                var personnel = NewPersonnel(pin);
                var tab = OpenTab(personnel);
                bool added = true;

                var boxes = DismissingMessageBoxes(() => added = tab.AddPanel(panel.ObjectID));

                Assert.False(added);
                Assert.Single(boxes);
                // The tab is still saved after the refusal, and Saving must not cancel.
                SaveTab(tab, personnel);
            }

            // No user was created for either PIN.
            Assert.Empty(PanelUsers(panel));
        }
    }
}
