/*
 * Drives client components through ClientComponentHost against the in-memory
 * ClientServerConnection singleton. A test stores objects, selects one in the host and runs the
 * component's default or a named executor. For editors it fills the returned form's controls by
 * name and clicks its save button. Results are checked by reading the objects back from the same
 * data service. The singleton is shared across tests, so names carry a fresh Guid to keep lookups
 * unambiguous, and the elevator-system test resets the connection before storing.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Client.AlarmFWCCureClient;
using BRAVEBEX.Enterprise.Client.OTIS;
using BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects;
using BRAVEBEX.Enterprise.Common.AlarmFWObjects;
using BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects;
using Host;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using Xunit;

namespace Integrations.Tests
{
    /// <summary>
    /// 067's alarm-filter client component in the CrossFire client stand-in, started as the host's
    /// client command starts it (by type name, executors registered): its executors open the
    /// AlarmFilterEditor in the editor window over the in-memory data service (WinForms: run under
    /// xvfb-run), save into it and delete from it (076's Validate and Delete). Also an edited object saved from the
    /// editor window as a changed one (072's OTIS elevator-system editor).
    /// </summary>
    public class CrossFireClientTests
    {
        private static ClientServerConnection Data => ClientServerConnection.Instance;

        private static ClientComponentHost NewHost()
        {
            return new ClientComponentHost(typeof(AlarmFilterClientComponent).FullName);
        }

        /// <summary>
        /// Searches child controls recursively; Single throws when the name matches no control or
        /// more than one.
        /// </summary>
        private static T Field<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Returns the instance it was given, so a test can store an object and keep it in one
        /// step, then look it up later by its ObjectID or ObjectKey.
        /// </summary>
        private static T Save<T>(T dso) where T : DataServiceObject
        {
            Data.PersistObject(dso);
            return dso;
        }

        [Fact]
        public void Editing_a_filter_from_the_data_service_saves_its_new_name_and_flags()
        {
            Save(new HardwareFolder { Name = "Hardware" });
            var otherFolder = Save(new HardwareFolder { Name = "Site 2" });
            // SendToDB is true and SendToJournal false, so the form's checkboxes below can be
            // matched to these two flags.
            var stored = Save(new CCureAlarmFilter
            {
                Name = "Troubles " + Guid.NewGuid(), Description = "panel troubles", Enabled = true,
                FilterType = "ITV2 Panel", SendToDB = true, SendToJournal = false, FolderID = otherFolder.ObjectID,
            });
            var host = NewHost();
            host.Select(stored);
            string newName = "Renamed " + Guid.NewGuid();

            using (var form = (ClientComponentForm)host.Run())
            {
                Assert.Equal(stored.Name, Field<TextBox>(form, "txtName").Text);
                Assert.Equal("ITV2 Panel", Field<ComboBox>(form, "cmbFilterType").Text);
                // As these asserts and the ones after the save show, chkSendToJournal follows
                // SendToDB and chkSendToActivityViewer follows SendToJournal.
                Assert.True(Field<CheckBox>(form, "chkSendToJournal").Checked);
                Assert.False(Field<CheckBox>(form, "chkSendToActivityViewer").Checked);
                Field<TextBox>(form, "txtName").Text = newName;
                Field<CheckBox>(form, "chkEnabled").Checked = false;
                Field<CheckBox>(form, "chkSendToJournal").Checked = false;
                Field<CheckBox>(form, "chkSendToActivityViewer").Checked = true;
                // The click goes through the form's own save path, and Saved reports that it
                // completed.
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            // Read back by key from the data service rather than taken from the form's object.
            var reloaded = (CCureAlarmFilter)Data.FindObject(stored.ObjectKey);
            Assert.Equal(newName, reloaded.Name);
            Assert.False(reloaded.Enabled);
            // Unchecking chkSendToJournal cleared SendToDB, and checking chkSendToActivityViewer
            // set SendToJournal.
            Assert.False(reloaded.SendToDB);
            Assert.True(reloaded.SendToJournal);
            // Fields the form did not change keep their stored values.
            Assert.Equal("panel troubles", reloaded.Description);
            Assert.Equal("ITV2 Panel", reloaded.FilterType);
            // An existing filter keeps its folder: only new ones are placed in the first folder.
            Assert.Equal(otherFolder.ObjectID, reloaded.FolderID);
        }

        [Fact]
        public void A_new_filter_saved_with_no_folder_goes_into_the_first_hardware_folder()
        {
            // At least one hardware folder must exist for a new filter to be placed in.
            Save(new HardwareFolder { Name = "Hardware" });
            var host = NewHost();
            string name = "New " + Guid.NewGuid();

            CCureAlarmFilter created;
            // Running NewExecutor opens the editor on an object not yet stored; form.DataObject
            // then gives back what the save created.
            using (var form = (ClientComponentForm)host.Run(NewExecutor.MenuID))
            {
                Field<TextBox>(form, "txtName").Text = name;
                Field<ComboBox>(form, "cmbFilterType").Text = "ITV2 Panel";
                Field<Button>(form, "saveButton").PerformClick();
                created = (CCureAlarmFilter)form.DataObject;
            }

            var reloaded = (CCureAlarmFilter)Data.FindObject(created.ObjectKey);
            // Takes the first of the unfiltered folder collection; folders stored by earlier tests
            // in the shared data service may come before this one.
            var firstFolder = (HardwareFolder)((DataServiceCollection)Data.FindCollection(typeof(HardwareFolder), null, null))[0];
            Assert.Equal(name, reloaded.Name);
            Assert.Equal(firstFolder.ObjectID, reloaded.FolderID);
            Assert.Equal(typeof(HardwareFolder), reloaded.ParentObjectType);
        }

        [Fact]
        public void Deleting_a_filter_from_the_client_deletes_its_mappings_and_alarm_types()
        {
            // These filters are never opened in an editor, so FolderID only fills the field.
            var filter = Save(new CCureAlarmFilter { Name = "Doomed " + Guid.NewGuid(), FilterType = "ITV2 Panel", FolderID = 1 });
            var other = Save(new CCureAlarmFilter { Name = "Kept " + Guid.NewGuid(), FilterType = "ITV2 Panel", FolderID = 1 });
            Save(new AlarmFilterMapping { AlarmFilterID = filter.ObjectID, DeviceID = 11 });
            Save(new AlarmFilterMapping { AlarmFilterID = filter.ObjectID, DeviceID = 12 });
            Save(new AlarmType { AlarmFilterID = filter.ObjectID, Alarm = 3, AlarmDescription = "AC fail" });
            // The surviving filter has a mapping with the same DeviceID 11, so the checks show
            // that deletion goes by filter id and not by device.
            Save(new AlarmFilterMapping { AlarmFilterID = other.ObjectID, DeviceID = 11 });
            var host = NewHost();
            host.Select(filter);

            // DeleteExecutor runs without a form, so its effects are checked only through the data
            // service.
            host.Run(DeleteExecutor.MenuID);

            // Counts stored rows of the given type whose AlarmFilterID equals the given id.
            Func<Type, int, int> count = (t, id) => ((DataServiceCollection)Data.FindCollection(t, "AlarmFilterID = ?", new object[] { id })).Count;
            Assert.Null(Data.FindObject(filter.ObjectKey));
            Assert.Equal(0, count(typeof(AlarmFilterMapping), filter.ObjectID));
            Assert.Equal(0, count(typeof(AlarmType), filter.ObjectID));
            Assert.NotNull(Data.FindObject(other.ObjectKey));
            Assert.Equal(1, count(typeof(AlarmFilterMapping), other.ObjectID));
        }

        [Fact]
        public void The_filter_component_keeps_edit_as_its_default_verb_and_drops_the_view_executors()
        {
            // Executors is keyed by menu id, which is what the asserts look up.
            var executors = NewHost().Component.Executors;

            Assert.Equal(EditExecutor.MenuID, new AlarmFilterClientComponent().DefaultVerb);
            Assert.Contains(EditExecutor.MenuID, executors.Keys);
            Assert.DoesNotContain(ViewExecutor.MenuID, executors.Keys);
            Assert.DoesNotContain(PopupViewExecutor.MenuID, executors.Keys);
            Assert.DoesNotContain(ViewCurrentTabExecutor.MenuID, executors.Keys);
        }

        // Job (072): an elevator system saved from its editor is a changed one, so its editor refuses another system's
        // address as its primary and saves its own two addresses swapped.
        [Fact]
        public void The_otis_system_editor_refuses_another_systems_address_and_saves_its_own_swapped()
        {
            // Called first, so this test's two systems are stored into a freshly reset connection.
            ClientServerConnection.Reset();
            var east = Save(new OTISCCUREES { Name = "OTIS-East", ServerIPAddress = "127.0.0.11", BackupIPAddress = "127.0.0.12", MasterIPAddress = "1" });
            Save(new OTISCCUREES { Name = "OTIS-West", ServerIPAddress = "127.0.0.21", BackupIPAddress = "127.0.0.22", MasterIPAddress = "1" });
            var host = new ClientComponentHost(typeof(OTISESClientComponent).FullName);
            host.Select(east);

            using (var form = (ClientComponentForm)host.Run())
            {
                // West's server address entered as East's primary: the save must be refused and
                // the form stays open.
                Field<TextBox>(form, "iptxtPrimaryIP").Text = "127.0.0.21";
                Field<Button>(form, "saveButton").PerformClick();
                Assert.False(form.Saved);

                // East's own two addresses exchanged, which the editor accepts.
                Field<TextBox>(form, "iptxtPrimaryIP").Text = "127.0.0.12";
                Field<TextBox>(form, "iptxtBackup").Text = "127.0.0.11";
                Field<Button>(form, "saveButton").PerformClick();
                Assert.True(form.Saved);
            }

            var stored = (OTISCCUREES)Data.FindObject(east.ObjectKey);
            Assert.Equal("127.0.0.12", stored.ServerIPAddress);
            Assert.Equal("127.0.0.11", stored.BackupIPAddress);
        }
    }
}
