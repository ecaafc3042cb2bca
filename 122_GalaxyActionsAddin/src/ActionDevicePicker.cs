/*
 * Edits the device part of a Galaxy action: one device type, one command and any number of devices
 * of that type. The constructor builds the UI and, for an existing action, restores the stored
 * choice. Picking a device type runs LoadDeviceType, which refills both the command list and the
 * device list. Save replaces the action's item children with one item per picked device.
 * ValidateName checks that the action's name is unique across all actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace GalaxyActionsAddin
{
    /// <summary>
    /// Picks the Galaxy devices of one type (panel, partition, zone or output) and the command an
    /// action sends them; Save writes one GalaxyActionItemsLite per picked device into the action.
    /// </summary>
    public class ActionDevicePicker : UserControl
    {
        /// <summary>Device types an action can drive, with the commands each offers.</summary>
        private static readonly Dictionary<string, Type> DeviceCommands = new Dictionary<string, Type>
        {
            { Types.PanelTypeFullName, typeof(GalaxyPanelActions) },
            { Types.PartitionTypeFullName, typeof(GalaxyPartitionActions) },
            { Types.ZoneTypeFullName, typeof(GalaxyZoneActions) },
            { Types.OutputTypeFullName, typeof(GalaxyOutputActions) },
        };

        /// <summary>
        /// The action whose container holds the items that the constructor reads and Save rewrites.
        /// </summary>
        private readonly GalaxyActionLite actionLite;
        private readonly ComboBox cmbDeviceType = new ComboBox();
        private readonly ComboBox cmbAction = new ComboBox();
        /// <summary>
        /// Multiple selection lets Save write one item for each of several devices.
        /// </summary>
        private readonly ListBox lstDevices = new ListBox { SelectionMode = SelectionMode.Multiple };

        public ActionDevicePicker(GalaxyActionLite liteobj, bool showExpanded)
        {
            actionLite = liteobj;
            var panel = new StackPanel();
            panel.Children.Add(new Label { Content = ManagedResources.FindResourceString("DeviceType") });
            panel.Children.Add(cmbDeviceType);
            panel.Children.Add(new Label { Content = ManagedResources.FindResourceString("Action") });
            panel.Children.Add(cmbAction);
            panel.Children.Add(new Label { Content = ManagedResources.FindResourceString("Devices") });
            panel.Children.Add(lstDevices);
            // The whole form sits in an Expander whose initial state the caller chooses.
            Content = new Expander { IsExpanded = showExpanded, Content = panel };

            // The handler is attached after ItemsSource is set, so filling the list triggers no
            // load. The restore below then triggers one by setting SelectedItem.
            cmbDeviceType.ItemsSource = DeviceCommands.Keys.ToList();
            cmbDeviceType.SelectionChanged += (s, e) => LoadDeviceType();

            // An existing action shows its stored items: their device type, command and devices.
            var items = actionLite.Container.ToCollection().OfType<GalaxyActionItemsLite>().ToList();
            // The order matters. Setting the type fires SelectionChanged, which synchronously
            // fills the command and device lists that the next two steps select from. Only the
            // first item's type and command are restored.
            if (items.Count > 0)
            {
                cmbDeviceType.SelectedItem = items[0].DeviceType;
                cmbAction.SelectedIndex = items[0].ActionID;
                foreach (DeviceEntry entry in lstDevices.Items)
                {
                    // Stored items are matched to offered devices by GUID. A stored device that no
                    // longer exists is silently not selected.
                    if (items.Any(i => i.DeviceGUID == entry.Guid)) { lstDevices.SelectedItems.Add(entry); }
                }
            }
        }

        /// <summary>The device type picked (a Types full name), or null.</summary>
        public string SelectedDeviceType { get { return cmbDeviceType.SelectedItem as string; } set { cmbDeviceType.SelectedItem = value; } }

        /// <summary>The command picked, as its value in the device type's actions enum (-1 for none).</summary>
        public int SelectedActionID { get { return cmbAction.SelectedIndex; } set { cmbAction.SelectedIndex = value; } }

        /// <summary>The devices offered for the picked type.</summary>
        public IList<DeviceEntry> Devices { get { return lstDevices.Items.Cast<DeviceEntry>().ToList(); } }

        /// <summary>Picks or unpicks an offered device.</summary>
        public void SelectDevice(Guid guid, bool selected)
        {
            var entry = lstDevices.Items.Cast<DeviceEntry>().FirstOrDefault(d => d.Guid == guid);
            // A GUID that is not offered is ignored.
            if (entry == null) { return; }
            if (selected) { lstDevices.SelectedItems.Add(entry); } else { lstDevices.SelectedItems.Remove(entry); }
        }

        private void LoadDeviceType()
        {
            // Clearing first means a type change drops the previous device and command choices,
            // and clearing the type leaves both lists empty.
            lstDevices.Items.Clear();
            cmbAction.ItemsSource = null;
            string deviceType = SelectedDeviceType;
            if (deviceType == null) { return; }
            // Commands are listed in Enum.GetNames order and translated through resources. The
            // combo's index is what SelectedActionID reports.
            cmbAction.ItemsSource = Enum.GetNames(DeviceCommands[deviceType]).Select(ManagedResources.FindResourceString).ToList();

            // A page size of int.MaxValue fetches every object of the type in one page.
            var collection = ClientServerConnection.Instance.FindCollection(new CollectionCriteria
            {
                TypeFullName = deviceType,
                PageSize = int.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Client
            }) as DataServiceCollection;
            // If the lookup returns no collection, the command list stays filled but no devices
            // are offered.
            if (collection == null) { return; }
            foreach (DataServiceObject dso in collection)
            {
                object guid = dso["GUID"];
                object id = dso["ObjectID"];
                lstDevices.Items.Add(new DeviceEntry
                {
                    Name = Convert.ToString(dso["Name"]),
                    Guid = guid is Guid ? (Guid)guid : Guid.Empty,
                    ObjectID = id == null ? 0 : Convert.ToInt32(id)
                });
            }
        }

        /// <summary>
        /// Replaces the action's items with one per picked device, all sending the picked command.
        /// </summary>
        public void Save()
        {
            foreach (var old in actionLite.Container.ToCollection().OfType<GalaxyActionItemsLite>())
            {
                // Existing items are marked rather than removed, and this happens before the new
                // items are added. With no devices picked, Save leaves the action with no live
                // items.
                old.MarkForDeletion(true, false);
            }
            // The selection is copied first, so adding to the container cannot change the sequence
            // while it is being walked.
            foreach (DeviceEntry device in lstDevices.SelectedItems.Cast<DeviceEntry>().ToList())
            {
                actionLite.Container.Add(new GalaxyActionItemsLite
                {
                    DeviceType = SelectedDeviceType,
                    DeviceID = device.ObjectID,
                    DeviceGUID = device.Guid,
                    ActionID = SelectedActionID
                });
            }
        }

        /// <summary>
        /// False (with a message) when the action is new or renamed and another action already
        /// has its name.
        /// </summary>
        public bool ValidateName(CoreDSO dso, string[] changedProps)
        {
            // New objects are always checked. Saved ones are checked only when "Name" is among the
            // changed properties, and null changedProps counts as no change.
            bool nameChanged = dso.State == ObjectState.New || (changedProps != null && changedProps.Contains("Name"));
            if (!nameChanged) { return true; }
            var collection = ClientServerConnection.Instance.FindCollection(new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyActionLite)),
                WhereClause = "Name = ?",
                Arguments = new object[] { actionLite.Name },
                PageSize = int.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.Client
            }) as DataServiceCollection;
            // Any match other than dso itself counts as a clash, shows the warning and refuses the
            // save.
            if (collection != null && collection.Any(o => !ReferenceEquals(o, dso)))
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("ActionNameExists"), ManagedResources.FindResourceString("GalaxyMessageBoxCaption"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
            return true;
        }

        /// <summary>One device offered in the list.</summary>
        public class DeviceEntry
        {
            public string Name { get; set; }
            public Guid Guid { get; set; }
            public int ObjectID { get; set; }
            /// <summary>
            /// The list shows each device by its Name.
            /// </summary>
            public override string ToString() { return Name; }
        }
    }
}
