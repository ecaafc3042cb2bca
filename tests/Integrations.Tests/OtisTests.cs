/*
 * Tests the elevator integration's pieces on their own against the shared data service: how a
 * cardholder's clearances select landing matrices, how door-admit journal messages become card
 * swipes, the checks made when objects are saved, and the system's monitor state. The client tests
 * open each editor in a client component host, find its controls by name, and drive them the way
 * an operator would. They then reload the stored object to check what the save wrote. Fixed high
 * ids and GUID-tagged names keep each test's rows apart from those of other tests in the same data
 * service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Server.ProcessClearanceLandingMatrix;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using Xunit;
using CardSwipeActivityHandler = BRAVEBEX.Enterprise.Server.CardSwipeActivity.CardSwipeActivity;
using BaseServerComponent = BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent;
using CacheFilter = BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.OTIS;
using Host;
using LanneDex.CrossFire.Client.ClientComponentsFramework;

namespace Integrations.Tests
{
    public class OtisTests
    {
        /// <summary>
        /// Every test here shares this one process-wide connection and its data.
        /// </summary>
        private static ClientServerConnection Data { get { return ClientServerConnection.Instance; } }

        /// <summary>
        /// Persists the object and returns the same instance, so its assigned ObjectKey and
        /// ObjectID can be used directly.
        /// </summary>
        private static T Save<T>(T dso) where T : DataServiceObject
        {
            Data.PersistObject(dso);
            return dso;
        }

        // Job: a card's clearances select the OTIS clearance landing matrices (the floors) of the
        // elevator system the card is used on (118, as 117 calls it on a swipe).
        [Fact]
        public void Card_clearances_select_the_landing_matrices_of_that_elevator_system()
        {
            // High fixed ids that the seeded data does not otherwise use. es + 1 (90421) is a
            // second system that shares the allowed clearance.
            const int person = 90417, allowed = 90418, other = 90419, es = 90420;
            Save(new PersonnelClearancePair { PersonnelID = person, ClearanceID = allowed });
            Save(new OTISCCUREDOPClearanceLandingMatrix { Name = "otis-lobby-only", ElevatorObjectID = es, ClearanceIndex = allowed });
            Save(new OTISCCUREDOPClearanceLandingMatrix { Name = "otis-penthouse", ElevatorObjectID = es, ClearanceIndex = other });
            Save(new OTISCCUREDOPClearanceLandingMatrix { Name = "otis-other-system", ElevatorObjectID = es + 1, ClearanceIndex = allowed });
            // Loads the matrix cache, kept live, after the saves, so the process below finds the
            // three matrices just stored.
            BaseServerComponent.LoadCache(new CacheFilter { TypeFullName = typeof(OTISCCUREDOPClearanceLandingMatrix).FullName, KeepLive = true });

            var process = new ProcessClearenceLandingMatrix(null);
            var rows = process.ProcessClearanceLandingMatrix(person, es, typeof(OTISCCUREDOPClearanceLandingMatrix));

            // Only "otis-lobby-only" matches both the person's clearance and the system.
            // "otis-penthouse" carries a clearance the person lacks, and "otis-other-system"
            // belongs to system 90421.
            Assert.Equal(new[] { "otis-lobby-only" }, rows.Select(r => (string)r["Name"]).ToArray());
            // A card without clearances, or no matrix type, gets null (no floors), not an empty set.
            Assert.Null(process.ProcessClearanceLandingMatrix(person + 100, es, typeof(OTISCCUREDOPClearanceLandingMatrix)));
            Assert.Null(process.ProcessClearanceLandingMatrix(person, es, null));
        }

        // Job: a door-access-granted journal message becomes a card swipe (personnel, door) for the
        // driver; a stale message is dropped (116).
        [Fact]
        public void Granted_access_is_raised_as_a_card_swipe_and_stale_messages_are_dropped()
        {
            var personnel = Save(new Personnel { FirstName = "Otis", LastName = "Rider" });
            var reader = Save(new Door { Name = "otis-reader" });
            // Messages older than 30 s are ignored. The second notification is dated five minutes
            // back, well past that window.
            var config = new AppConfigReader { IgnoreTransactionsInterval = TimeSpan.FromSeconds(30) };
            var swipes = new List<Tuple<uint, int, JournalLogMessageTypes>>();
            var activity = new CardSwipeActivityHandler(config, null);
            // Records the personnel id, door id and swipe type of every swipe the handler raises.
            activity.CardSwipeReceived += (p, d, t, time) => swipes.Add(Tuple.Create(p, d, t));
            // The cache is loaded before any notification is sent and unloaded in finally, even
            // when a notification throws.
            activity.LoadCache();
            try
            {
                // This message uses the legacy granted type and is current, so it should become
                // the one swipe.
                Data.Engine.Notify(new CoreDSO(personnel), new MessageProxyEventArgs
                {
                    MessageType = JournalLogMessageTypes.LegacyDoorAccessGranted.ToString(),
                    MessageTime = DateTime.UtcNow,
                    SecondaryObject = new CoreDSO(reader),
                }, true);
                Data.Engine.Notify(new CoreDSO(personnel), new MessageProxyEventArgs
                {
                    MessageType = JournalLogMessageTypes.DoorAccessGranted.ToString(),
                    MessageTime = DateTime.UtcNow.AddMinutes(-5),
                    SecondaryObject = new CoreDSO(reader),
                }, true);
            }
            finally
            {
                activity.UnLoadCache();
            }

            // Exactly one swipe, the legacy one, raised as CardAdmitted. The stale
            // DoorAccessGranted message produced nothing.
            var swipe = Assert.Single(swipes);
            Assert.Equal((uint)personnel.ObjectID, swipe.Item1);
            Assert.Equal(reader.ObjectID, swipe.Item2);
            Assert.Equal(JournalLogMessageTypes.CardAdmitted, swipe.Item3);
            // The handler keeps the swiping personnel in its map, keyed by ObjectID.
            Assert.True(activity.PersonnelDsoMapdictionary.ContainsKey((uint)personnel.ObjectID));
        }

        [Fact]
        public void A_second_clearance_landing_matrix_of_the_same_name_on_one_system_is_refused()
        {
            // Names are unique per elevator system, so the same name on system 90431 is saved
            // without error.
            Save(new OTISCCUREDOPClearanceLandingMatrix { Name = "otis-unique-clm", ElevatorObjectID = 90430, ClearanceIndex = 1 });
            // The same name on another elevator system is fine.
            Save(new OTISCCUREDOPClearanceLandingMatrix { Name = "otis-unique-clm", ElevatorObjectID = 90431, ClearanceIndex = 1 });

            // Same name and system as the first matrix, so the save is refused even though the
            // clearance differs.
            var ex = Assert.Throws<DataServiceException>(() => Save(new OTISCCUREDOPClearanceLandingMatrix { Name = "otis-unique-clm", ElevatorObjectID = 90430, ClearanceIndex = 2 }));
            Assert.Equal("ClearanceNotUnique", ex.Message);
            Assert.Equal(DataServiceLayerExceptionCode.ObjectExists, ex.ReasonCode);
        }

        [Fact]
        public void Naming_an_unnamed_OTIS_floor_after_another_floor_of_its_system_is_refused()
        {
            var elevator = Guid.NewGuid();
            Save(new OTISCCUREFloor { Name = "otis-taken-floor", ElevatorGUID = elevator, LandingIndex = 1 });
            // The floor is saved with no name first, so the uniqueness check runs on the rename
            // below and not on insert.
            var unnamed = Save(new OTISCCUREFloor { ElevatorGUID = elevator, LandingIndex = 2 });

            var floor = (OTISCCUREFloor)Data.FindObject(unnamed.ObjectKey);
            floor.Name = "otis-taken-floor";
            // Marked Modified so that persisting runs the update path, where the landing-name
            // check is expected to refuse the duplicate.
            floor.State = ObjectState.Modified;
            var ex = Assert.Throws<DataServiceException>(() => Save(floor));
            Assert.Equal("LandingNotUnique", ex.Message);
        }

        [Fact]
        public void An_OTIS_action_with_a_blank_name_is_refused_as_a_validation_failure()
        {
            // A name made only of spaces counts as empty.
            var ex = Assert.Throws<DataServiceException>(() => Save(new OtisAction { Name = "   " }));
            Assert.Equal("ErrorNameEmpty", ex.Message);
            Assert.Equal(DataServiceLayerExceptionCode.ValidationFailure, ex.ReasonCode);
        }

        [Fact]
        public void The_elevator_system_is_online_while_either_dispatcher_link_is_up()
        {
            // The backup link alone being Online is enough. Once both links are down, the monitor
            // state turns Offline.
            var es = new OTISCCUREES { CommunicationStatus = CommunicationStateEnum.Offline, BackupCommunicationStatus = CommunicationStateEnum.Online };
            Assert.Equal(OTISESMonitorState.Online, es.MonitorState);
            es.BackupCommunicationStatus = CommunicationStateEnum.Disconnected;
            Assert.Equal(OTISESMonitorState.Offline, es.MonitorState);
        }
    }

    public class OtisClientTests
    {
        /// <summary>
        /// Searches child controls recursively. Single throws if the name is missing or appears
        /// more than once.
        /// </summary>
        private static T Field<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Job (072): the OTIS elevator-system editor, opened by its client component on a stored system,
        // shows and saves it; its IP check refuses a malformed address (the save is cancelled).
        [Fact]
        public void Elevator_system_editor_loads_and_saves_the_system_and_refuses_a_malformed_address()
        {
            var stored = new OTISCCUREES { Name = "OTIS-ed-" + Guid.NewGuid().ToString("N").Substring(0, 6), ServerIPAddress = "127.0.0.9", BackupIPAddress = "127.0.0.10", MasterIPAddress = "1" };
            ClientServerConnection.Instance.PersistObject(stored);
            var host = new ClientComponentHost(typeof(OTISESClientComponent).FullName);
            host.Select(stored);

            using (var form = (ClientComponentForm)host.Run())
            {
                Assert.Equal("127.0.0.9", Field<TextBox>(form, "iptxtPrimaryIP").Text);
                Assert.Equal("127.0.0.10", Field<TextBox>(form, "iptxtBackup").Text);
                Assert.Equal(1, Field<ComboBox>(form, "cmbDeviceType").SelectedValue);

                // A double dot makes the address malformed. The save must be cancelled, leaving
                // Saved false and the stored address unchanged.
                Field<TextBox>(form, "iptxtPrimaryIP").Text = "127..0.9";
                Field<Button>(form, "saveButton").PerformClick();
                Assert.False(form.Saved);
                Assert.Equal("127.0.0.9", ((OTISCCUREES)ClientServerConnection.Instance.FindObject(stored.ObjectKey)).ServerIPAddress);

                Field<TextBox>(form, "iptxtPrimaryIP").Text = "127.0.0.9";
                Field<ComboBox>(form, "cmbDeviceType").SelectedIndex = 1; // DER: no backup server
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            var reloaded = (OTISCCUREES)ClientServerConnection.Instance.FindObject(stored.ObjectKey);
            Assert.Equal("2", reloaded.MasterIPAddress);
            Assert.Equal("127.0.0.9", reloaded.ServerIPAddress);
            Assert.Equal("255.255.255.0", reloaded.ServerIPAddressSubnetMask);
        }

        // Job (072): the ICD heartbeat settings editor shows the stored ICD version and heartbeat type and
        // saves the ones picked (3.1 split into major and minor).
        [Fact]
        public void ICD_heartbeat_editor_shows_the_stored_settings_and_saves_a_new_version_and_type()
        {
            // Stored as 2.2 with unicast heartbeats. The editor shows these two parts as one
            // version entry.
            var stored = new OTISCCUREICDHeartBeatConfig { Name = "ICD-" + Guid.NewGuid().ToString("N").Substring(0, 6), MajorICDVersion = 2, MinorICDVersion = 2, HeartBeatType = (int)HeartBeatType.Unicast };
            ClientServerConnection.Instance.PersistObject(stored);
            var host = new ClientComponentHost(typeof(OTISICDHeartbeatConfigClientComponent).FullName);
            host.Select(stored);

            using (var form = (ClientComponentForm)host.Run())
            {
                // The version combo holds KeyValuePair<int, double> entries and the type combo
                // holds KeyValuePair<int, string> entries. The casts depend on those item types.
                Assert.Equal(2.2, ((KeyValuePair<int, double>)Field<ComboBox>(form, "cmbICDVersion").SelectedItem).Value);
                Assert.Equal((int)HeartBeatType.Unicast, ((KeyValuePair<int, string>)Field<ComboBox>(form, "cmbHeartBeatType").SelectedItem).Key);
                Field<ComboBox>(form, "cmbICDVersion").SelectedIndex = 4; // 3.1
                Field<ComboBox>(form, "cmbHeartBeatType").SelectedIndex = 0; // multicast
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            var reloaded = (OTISCCUREICDHeartBeatConfig)ClientServerConnection.Instance.FindObject(stored.ObjectKey);
            // The chosen 3.1 is saved as major 3 and minor 1, and the heartbeat type as multicast.
            Assert.Equal(3, reloaded.MajorICDVersion);
            Assert.Equal(1, reloaded.MinorICDVersion);
            Assert.Equal((int)HeartBeatType.Multicast, reloaded.HeartBeatType);
        }

        /// <summary>
        /// Takes the object from the host's own stored set, which is the instance the editor works
        /// on and saves through.
        /// </summary>
        private static T Stored<T>(ClientComponentHost host, int objectId) where T : DataServiceObject
        {
            return (T)host.StoredObjects().Single(o => o.ObjectID == objectId);
        }

        // What the operator does in a selection cell: picks the object in its selection control, then leaves the cell.
        private static void Pick(DataGridView grid, int row, IDataServiceObject picked)
        {
            // Moves to the row's first cell and opens its editing control. Setting the control's
            // value and then ending the edit commits the pick the way an operator's selection
            // would.
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.BeginEdit(false);
            ((LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl)grid.EditingControl).Value = picked.ObjectKey;
            grid.EndEdit();
        }

        // Job (072): the user-type editor's group cells show a stored row's personnel group by name and take a group
        // picked in their selection control; each row is saved with its group's id and its user type.
        [Fact]
        public void User_type_editor_keeps_a_stored_rows_group_and_saves_a_row_with_a_picked_group()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var es = new OTISCCUREES { Name = "OTIS-ut-" + tag, ServerIPAddress = "127.0.0.9", BackupIPAddress = "127.0.0.10", MasterIPAddress = "1" };
            ClientServerConnection.Instance.PersistObject(es);
            var riders = new LanneDex.CrossFire.Common.Objects.Group { Name = "Riders-" + tag, GroupType = typeof(Personnel) };
            var cleaners = new LanneDex.CrossFire.Common.Objects.Group { Name = "Cleaners-" + tag, GroupType = typeof(Personnel) };
            ClientServerConnection.Instance.PersistObject(riders);
            ClientServerConnection.Instance.PersistObject(cleaners);
            // The user-type object starts with one row: the cleaners group stored as DoorID, with
            // terminal 0x45.
            var userTypes = new OTISCCUREElevatorDirectCall { Name = "UserTypes-" + tag, ParentObjectID = es.ObjectID, ElevatorObjectID = es.ObjectID };
            userTypes.Container.Add(new OTISESElevatorDirectDoorMap { DoorID = cleaners.ObjectID, TerminalID = 0x45 });
            ClientServerConnection.Instance.PersistObject(userTypes);
            var host = new ClientComponentHost(typeof(OTISUserTypeClientComponent).FullName);
            host.Select(Stored<OTISCCUREElevatorDirectCall>(host, userTypes.ObjectID));

            using (var form = (ClientComponentForm)host.Run())
            {
                var grid = Field<DataGridView>(form, "dataGridViewUserTypeMap");
                Assert.Equal(cleaners.Name, grid.Rows[0].Cells[0].FormattedValue);
                // Adds a second row. The rider group is picked into it, and its cell-3 checkbox is
                // set before saving.
                Field<ToolStrip>(form, "toolStripOTISUserType").Items["toolStripButtonAddDoor"].PerformClick();
                Pick(grid, 1, riders);
                grid.Rows[1].Cells[3].Value = true; // TD08
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            // Keyed by DoorID, which here is the group's id, so two rows with the same group would
            // throw.
            var rows = Stored<OTISCCUREElevatorDirectCall>(host, userTypes.ObjectID).Container.Cast<OTISESElevatorDirectDoorMap>().ToDictionary(m => m.DoorID, m => m.TerminalID);
            Assert.Equal(2, rows.Count);
            // The stored row keeps its terminal value, and the new row's checked column is saved
            // as 0x09.
            Assert.Equal(0x45, rows[cleaners.ObjectID]);
            Assert.Equal(0x09, rows[riders.ObjectID]);
        }

        // Job (072): the DOP clearance landing-matrix editor shows a stored row's landing matrix by name, keeps it on
        // save and saves a row with the landing matrix picked in its selection cell.
        [Fact]
        public void DOP_clearance_editor_keeps_a_stored_landing_matrix_and_saves_a_picked_one()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var es = new OTISCCUREES { Name = "OTIS-dop-" + tag, ServerIPAddress = "127.0.0.9", BackupIPAddress = "127.0.0.10", MasterIPAddress = "1" };
            var clearance = new Clearance { Name = "Tenants-" + tag };
            var lobby = new OTISCCUREDefaultLandingMatrix { Name = "DLM-Lobby-" + tag };
            var roof = new OTISCCUREDefaultLandingMatrix { Name = "DLM-Roof-" + tag };
            foreach (DataServiceObject o in new DataServiceObject[] { es, clearance, lobby, roof }) ClientServerConnection.Instance.PersistObject(o);
            // The DOP matrix starts with one row pointing at the lobby matrix. The roof matrix is
            // picked into a new row below.
            var dop = new OTISCCUREDOPClearanceLandingMatrix { Name = "DOPCLM-" + tag, ClearanceIndex = clearance.ObjectID, HomeFloor = 1, ParentObjectID = es.ObjectID, ElevatorObjectID = es.ObjectID };
            dop.Container.Add(new OTISESDOPClearanceLandingMatrixMap { LandingMatrixID = lobby.ObjectID });
            ClientServerConnection.Instance.PersistObject(dop);
            var host = new ClientComponentHost(typeof(OTISDOPClearanceLandingMatrixClientComponent).FullName);
            host.Select(Stored<OTISCCUREDOPClearanceLandingMatrix>(host, dop.ObjectID));

            using (var form = (ClientComponentForm)host.Run())
            {
                var grid = Field<DataGridView>(form, "dataGridViewCallType");
                Assert.Equal(lobby.Name, grid.Rows[0].Cells[0].FormattedValue);
                Field<ToolStrip>(form, "toolStripOTISCallType").Items["toolStripButtonAddCallType"].PerformClick();
                Pick(grid, 1, roof);
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            var matrices = Stored<OTISCCUREDOPClearanceLandingMatrix>(host, dop.ObjectID).Container.Cast<OTISESDOPClearanceLandingMatrixMap>().Select(m => m.LandingMatrixID);
            // The ids are sorted before comparing, so the test does not depend on the order the
            // rows are stored in.
            Assert.Equal(new[] { lobby.ObjectID, roof.ObjectID }, matrices.OrderBy(id => id));
        }

        // Job (072): the default landing-matrix and ICD heartbeat windows open with Save inside them, the floor grid's
        // eight columns all shown, and the ICD lists inside.
        [Fact]
        public void Landing_matrix_and_ICD_windows_open_with_Save_and_their_controls_inside()
        {
            var matrix = new OTISCCUREDefaultLandingMatrix { Name = "DLM-win-" + Guid.NewGuid().ToString("N").Substring(0, 6) };
            var icd = new OTISCCUREICDHeartBeatConfig { Name = "ICD-win-" + Guid.NewGuid().ToString("N").Substring(0, 6), MajorICDVersion = 3, MinorICDVersion = 1, HeartBeatType = (int)HeartBeatType.Multicast };
            ClientServerConnection.Instance.PersistObject(matrix);
            ClientServerConnection.Instance.PersistObject(icd);
            // Each entry gives the client component type, the stored object to open, and the
            // control names that must lie wholly inside the window.
            foreach (var opened in new[] { Tuple.Create(typeof(OTISDefaultLandingMatrixClientComponent), (IDataServiceObject)matrix, new[] { "dataGridViewLandingMatrix", "saveButton" }),
                                           Tuple.Create(typeof(OTISICDHeartbeatConfigClientComponent), (IDataServiceObject)icd, new[] { "cmbICDVersion", "cmbHeartBeatType", "lblICDHeartBeatNote", "saveButton" }) })
            {
                var host = new ClientComponentHost(opened.Item1.FullName);
                host.Select(opened.Item2);
                using (var form = (ClientComponentForm)host.Run())
                {
                    foreach (string name in opened.Item3)
                    {
                        Control c = Field<Control>(form, name);
                        // Maps the control's client area to screen coordinates and then into the
                        // form's client coordinates. The whole rectangle must fall inside the
                        // form's client area.
                        Assert.True(form.ClientRectangle.Contains(form.RectangleToClient(c.RectangleToScreen(c.ClientRectangle))), name + " outside the window");
                    }
                    // The false argument counts only fully visible columns, so all eight floor
                    // columns must fit without being cut off.
                    if (opened.Item2 == matrix) Assert.Equal(8, Field<DataGridView>(form, "dataGridViewLandingMatrix").DisplayedColumnCount(false));
                    form.Close();
                }
            }
        }
    }
}
