/*
 * Keeps an in-memory list of a person's ITV2 panel-user links, shows it in a grid and turns the
 * user's edits into actions on the panels. Setting DataObject loads the configured panels into a
 * map and the combo box, then loads the person's stored links as rows. Add and Remove edit the
 * rows and move unlinked stored rows into a removed list, tagging each row as create, update or
 * remove. Saving can cancel the save over a PIN clash. Saved runs delete, create and update
 * actions through the invoker, then reloads everything from the store, which clears the pending
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.Properties;
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component
{
    /// <summary>
    /// The ITV2 tab of a personnel record (the control ITV2PersonnelExtensionClientComponent builds). It lists
    /// the ITV2 panel users linked to the person; Add links the person to a panel: the person's PIN is checked
    /// (set, not disabled, as long as the panel's access code and not equal to it), an existing panel user
    /// with that PIN is linked, otherwise the next free user index is allocated. Remove unlinks. On save the
    /// rows run the user actions (create, update, delete).
    /// </summary>
    public class ITV2PersonnelExtensionClient : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Rows kept in the same order as the grid's rows, so a grid row index is also an index
        /// into this list. ShowRows keeps the two in step.
        /// </summary>
        private readonly List<ITV2PersonnelExtUserView> rows = new List<ITV2PersonnelExtUserView>();
        /// <summary>
        /// Stored rows the user unlinked in this edit. They are no longer shown, and Saved deletes
        /// them.
        /// </summary>
        private readonly List<ITV2PersonnelExtUserView> removed = new List<ITV2PersonnelExtUserView>();
        /// <summary>
        /// Configured panels keyed by device ID. Rows take their panel name from it, and it is
        /// passed on to the user index allocation.
        /// </summary>
        private readonly Dictionary<int, IntrusionPanelDataModel> validPanelMapFromDB = new Dictionary<int, IntrusionPanelDataModel>();
        /// <summary>
        /// Resolves the action name strings used in Run to action objects.
        /// </summary>
        private readonly UserActionInvoker invoker = new UserActionInvoker();
        /// <summary>
        /// Null until DataObject is set with a Personnel. AddPanel and Saved do nothing while it is
        /// null.
        /// </summary>
        private Personnel personnel;

        private readonly GroupBox groupBoxAddRemove;
        private readonly ComboBox comboBoxPanels;
        private readonly Button buttonAdd;
        private readonly Button buttonRemove;
        private readonly DataGridView dataGridViewUsers;
        private readonly ToolTip toolTip = new ToolTip();

        public ITV2PersonnelExtensionClient()
        {
            groupBoxAddRemove = new GroupBox { Name = "groupBoxAddRemove", Text = Resources.AddRemoveItv2UserGroupText, Dock = DockStyle.Top, Height = 56 };
            comboBoxPanels = new ComboBox { Name = "comboBoxPanels", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "PanelName", Width = 220, Location = new Point(8, 20) };
            buttonAdd = new Button { Name = "buttonAdd", Text = Resources.Add, Location = new Point(236, 18) };
            buttonRemove = new Button { Name = "buttonRemove", Text = Resources.Remove, Location = new Point(316, 18) };
            toolTip.SetToolTip(buttonAdd, Resources.AddToolTip);
            toolTip.SetToolTip(buttonRemove, Resources.RemoveToolTip);
            groupBoxAddRemove.Controls.AddRange(new Control[] { comboBoxPanels, buttonAdd, buttonRemove });

            dataGridViewUsers = new DataGridView
            {
                Name = "dataGridViewUsers", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, RowHeadersVisible = false,
            };
            dataGridViewUsers.Columns.Add(new DataGridViewTextBoxColumn { Name = "panelname", HeaderText = Resources.PanelName, ReadOnly = true });
            dataGridViewUsers.Columns.Add(new DataGridViewTextBoxColumn { Name = "paneltype", HeaderText = Resources.PanelType, ReadOnly = true });
            dataGridViewUsers.Columns.Add(new DataGridViewTextBoxColumn { Name = "username", HeaderText = Resources.UserName, ReadOnly = true, Width = 200 });
            dataGridViewUsers.Columns.Add(new DataGridViewTextBoxColumn { Name = "userindex", HeaderText = Resources.UserIndex, ReadOnly = true });
            dataGridViewUsers.Columns.Add(new DataGridViewCheckBoxColumn { Name = "issystemcontact", HeaderText = Resources.SystemContact });
            dataGridViewUsers.CellValueChanged += DataGridViewUsersCellValueChanged;
            // A checkbox edit is committed as soon as the cell turns dirty. Otherwise
            // CellValueChanged would fire only after the cell lost focus, and a click followed by
            // a save could miss the change.
            dataGridViewUsers.CurrentCellDirtyStateChanged += (s, e) => { if (dataGridViewUsers.IsCurrentCellDirty) dataGridViewUsers.CommitEdit(DataGridViewDataErrorContexts.Commit); };

            // Nothing happens when no panel is selected in the combo box.
            buttonAdd.Click += (s, e) => { var panel = comboBoxPanels.SelectedItem as IntrusionPanelDataModel; if (panel != null) AddPanel(panel.DeviceID); };
            // The grid's current row index is used directly as the rows index, which relies on the
            // grid and rows being in step.
            buttonRemove.Click += (s, e) => { if (dataGridViewUsers.CurrentRow != null) RemoveRow(dataGridViewUsers.CurrentRow.Index); };

            // The Fill grid is added before the Top group box. WinForms docks controls in reverse
            // order of addition, so the group box takes the top strip and the grid fills the rest.
            Controls.Add(dataGridViewUsers);
            Controls.Add(groupBoxAddRemove);
            Size = new Size(560, 300);
        }

        public ClientComponentFormBehavior Behavior
        {
            get { return new ClientComponentFormBehavior { ShowDefaultControls = true, Sizable = true }; }
        }

        /// <summary>The personnel record the tab belongs to.</summary>
        public IDataServiceObject DataObject
        {
            get
            {
                return personnel;
            }

            set
            {
                personnel = value as Personnel;
                // LoadPanels must run first, because LoadUsers looks up panel names in the map
                // that LoadPanels fills.
                LoadPanels();
                LoadUsers();
            }
        }

        /// <summary>The panel-user rows shown (removed ones are not shown).</summary>
        internal IList<ITV2PersonnelExtUserView> Rows { get { return rows; } }

        private void LoadPanels()
        {
            // Both are cleared so that reassigning DataObject does not keep panels from an earlier
            // load.
            validPanelMapFromDB.Clear();
            comboBoxPanels.Items.Clear();
            IDataServiceCollection panels = ITV2PersonnelExtensionDataAccessHelper.GetPanelConfigured();
            // With no panel collection, the map and combo box stay empty. Loaded rows then get an
            // empty panel name, and Add has nothing to pick.
            if (panels == null)
            {
                return;
            }

            // Objects in the collection that are not Itv2IntrusionPanel are skipped.
            foreach (Itv2IntrusionPanel panel in panels.Cast<DataServiceObject>().OfType<Itv2IntrusionPanel>())
            {
                var model = new IntrusionPanelDataModel
                {
                    DeviceID = panel.ObjectID,
                    AccessCode = panel.AccessCode,
                    PanelAccountNumber = panel.PanelAccountNumber,
                    PanelName = panel.Name,
                    MaxUsers = panel.MaxUsers,
                    AccessCodelength = panel.AccessCode == null ? 0 : panel.AccessCode.Length,
                };
                validPanelMapFromDB[model.DeviceID] = model;
                comboBoxPanels.Items.Add(model);
            }
        }

        private void LoadUsers()
        {
            // Pending changes are discarded along with the rows, since this also runs after Saved
            // to start again from the store.
            rows.Clear();
            removed.Clear();
            if (personnel != null)
            {
                IDataServiceCollection users = ITV2PersonnelExtensionDataAccessHelper.GetITv2UserPersonnelMappingForAllPanels(personnel.GUID);
                if (users != null)
                {
                    foreach (Itv2IntrusionUsers user in users.Cast<DataServiceObject>().OfType<Itv2IntrusionUsers>())
                    {
                        IntrusionPanelDataModel panel;
                        // TryGetValue leaves panel null for a device missing from the configured
                        // map, and the row then shows an empty panel name.
                        validPanelMapFromDB.TryGetValue(user.DeviceID, out panel);
                        rows.Add(new ITV2PersonnelExtUserView
                        {
                            panelname = panel == null ? string.Empty : panel.PanelName,
                            paneltype = PanelTypeText(user.DeviceID),
                            username = user.Name,
                            userindex = user.UserIndex.ToString(CultureInfo.InvariantCulture),
                            issystemcontact = user.SystemContact,
                            isAddedFromStore = true,
                            deviceID = user.DeviceID,
                        });
                    }
                }
            }

            ShowRows();
        }

        private static string PanelTypeText(int deviceId)
        {
            // A device that is missing, or not an Itv2CCurePanel, shows an empty type. A Neo
            // protocol shows the Neo text, and any other protocol shows the Pro text.
            var panel = ClientServerConnection().FindObject(typeof(Itv2CCurePanel), deviceId) as Itv2CCurePanel;
            if (panel == null)
            {
                return string.Empty;
            }

            return panel.ProtocolType == ProtocolTypeEnum.Neo ? Resources.PanelTypeNeo : Resources.PaneltypePro;
        }

        private static LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection ClientServerConnection()
        {
            return LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance;
        }

        private void ShowRows()
        {
            // The grid is rebuilt from rows every time, which keeps grid indexes equal to rows
            // indexes for the change handler and RemoveRow.
            dataGridViewUsers.Rows.Clear();
            foreach (ITV2PersonnelExtUserView row in rows)
            {
                dataGridViewUsers.Rows.Add(row.panelname, row.paneltype, row.username, row.userindex, row.issystemcontact);
            }
        }

        private void DataGridViewUsersCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The header row (index -1) and every column other than the system-contact checkbox
            // are ignored; the other columns are read-only anyway.
            if (e.RowIndex < 0 || e.RowIndex >= rows.Count || dataGridViewUsers.Columns[e.ColumnIndex].Name != "issystemcontact")
            {
                return;
            }

            ITV2PersonnelExtUserView row = rows[e.RowIndex];
            row.issystemcontact = Convert.ToBoolean(dataGridViewUsers.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, CultureInfo.InvariantCulture);
            // A row still waiting to be created keeps only its create flag. Saved checks isCreate
            // first and passes the new checkbox value through Model.
            if (!row.isCreate)
            {
                row.isUpdate = true;
            }
        }

        /// <summary>Links the person to the panel (as Add does for the chosen panel); false, with a message,
        /// when a check refuses it.</summary>
        public bool AddPanel(int deviceId)
        {
            // A missing person or a disabled feature returns false without showing a message,
            // unlike the checks below.
            if (personnel == null || !ITV2PersonnelExtensionDataAccessHelper.isCCureMasterAndPINFeatureEnabled())
            {
                return false;
            }

            // The checks run from person to panel to PIN-against-panel. The first one that fails
            // shows its message through Refuse and returns false, leaving the rows unchanged.
            if (ITV2PersonnelExtensionDataAccessHelper.IsPersonnelPINempty(personnel))
            {
                return Refuse(Resources.InvalidPIN);
            }

            if (ITV2PersonnelExtensionDataAccessHelper.IsPersonnelDisabled(personnel))
            {
                return Refuse(Resources.DisabledPersonnel);
            }

            if (!ITV2PersonnelExtensionDataAccessHelper.IsDscPanelValid(deviceId))
            {
                return Refuse(Resources.Panelstateinvalid);
            }

            if (!ITV2PersonnelExtensionDataAccessHelper.IsDscPanelOnline(deviceId))
            {
                return Refuse(Resources.Itv2PanelNotOnlineError);
            }

            if (!ITV2PersonnelExtensionDataAccessHelper.IsPersonnelPINValid(personnel, deviceId))
            {
                return Refuse(Resources.Itv2PanelAccessCodeLengthErr);
            }

            // A person gets at most one row per panel, whether that row was loaded or added in
            // this edit.
            if (rows.Any(r => r.deviceID == deviceId))
            {
                return Refuse(Resources.DuplicateUserForpanel);
            }

            IntrusionPanelDataModel panel;
            validPanelMapFromDB.TryGetValue(deviceId, out panel);
            // The decoded PIN is formatted invariantly and used to look for an existing panel user
            // with the same code.
            string pin = personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture);
            ITV2PersonnelExtUserView row = new ITV2PersonnelExtUserView
            {
                panelname = panel == null ? string.Empty : panel.PanelName,
                paneltype = PanelTypeText(deviceId),
                deviceID = deviceId,
            };

            Itv2CCureUser existing = ITV2PersonnelExtensionDataAccessHelper.FindItv2UserForPanel(pin, deviceId);
            if (existing != null)
            {
                // The panel already holds a user with this PIN: it is linked, unless it belongs to
                // another person.
                if (existing.PersonnelGUID != Guid.Empty && existing.PersonnelGUID != personnel.GUID)
                {
                    return Refuse(Resources.UserPinAlreadyExists);
                }

                row.userindex = existing.UserIndex.ToString(CultureInfo.InvariantCulture);
                row.username = existing.Name;
                row.issystemcontact = existing.SystemContact;
                // Marking the row as an update makes Saved update the existing panel user instead
                // of creating a new one.
                row.isUpdate = true;
            }
            else
            {
                string userindex;
                // When no free index is found, the add ends with false; no message is shown here.
                if (!ITV2PersonnelExtensionDataAccessHelper.GetNextUserIndex(deviceId, out userindex, validPanelMapFromDB))
                {
                    return false;
                }

                row.userindex = userindex;
                // For example, last name "L", first name "F", panel "P1" and index "7" give
                // "L_F_P1_7". With an unmapped panel the name part is empty, giving "L_F__7".
                row.username = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", personnel.LastName, personnel.FirstName, row.panelname, userindex);
                row.isCreate = true;
            }

            // A panel removed earlier in this edit and added again is no longer removed.
            removed.RemoveAll(r => r.deviceID == deviceId);
            // The row is added only after every check has passed, so a refused add leaves rows and
            // removed untouched.
            rows.Add(row);
            ShowRows();
            return true;
        }

        /// <summary>Unlinks the person from the panel of the row (as Remove does for the selected row).</summary>
        public void RemoveRow(int index)
        {
            if (index < 0 || index >= rows.Count)
            {
                return;
            }

            ITV2PersonnelExtUserView row = rows[index];
            rows.RemoveAt(index);
            // A row added in this edit and never saved simply disappears. A stored row is flagged
            // and kept in removed so that Saved deletes it on the panel.
            if (!row.isCreate)
            {
                row.isRemove = true;
                removed.Add(row);
            }

            ShowRows();
        }

        private bool Refuse(string message)
        {
            MessageBox.Show(message, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Builds the model an action works on from the row and the person. Name, PIN, GUID and
        /// object ID always come from personnel, not from the row.
        /// </summary>
        private ITV2PersonnelExtUserModel Model(ITV2PersonnelExtUserView row)
        {
            int index;
            // An index that fails to parse leaves index at 0.
            int.TryParse(row.userindex, NumberStyles.Integer, CultureInfo.InvariantCulture, out index);
            return new ITV2PersonnelExtUserModel
            {
                UserName = row.username,
                FirstName = personnel.FirstName,
                LastName = personnel.LastName,
                Userindex = index,
                Userpin = personnel.DecodedPIN.ToString(CultureInfo.InvariantCulture),
                guid = personnel.GUID,
                UserObjectID = personnel.ObjectID,
                PanelName = row.panelname,
                DeviceID = row.deviceID,
                IsSystemContact = row.issystemcontact,
            };
        }

        /// <summary>A new panel user whose PIN another user of the panel already holds stops the save.</summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Only rows to be created are checked. The first clash cancels the save and shows a
            // single message.
            foreach (ITV2PersonnelExtUserView row in rows.Where(r => r.isCreate))
            {
                if (ITV2PersonnelExtensionDataAccessHelper.CheckDuplicatUserObject(Model(row), -1))
                {
                    args.CancelArgs.Cancel = true;
                    Refuse(Resources.UserPinAlreadyExists);
                    return;
                }
            }
        }

        /// <summary>Runs the user actions for the changed rows, once the personnel record is saved.</summary>
        public void Saved(object sender, SaveObjectEventArgs args)
        {
            if (personnel == null)
            {
                return;
            }

            // Deletes run before creates and updates, and each action is fetched fresh from the
            // invoker by its name.
            foreach (ITV2PersonnelExtUserView row in removed)
            {
                Run("DeleteItv2User", row);
            }

            foreach (ITV2PersonnelExtUserView row in rows)
            {
                // The else-if means a row flagged both create and update is only created.
                if (row.isCreate)
                {
                    Run("CreateItv2User", row);
                }
                else if (row.isUpdate)
                {
                    Run("UpdateItv2User", row);
                }
            }

            // Reloading rebuilds rows from the store and empties removed, so the flags used above
            // are gone afterwards.
            LoadUsers();
        }

        private void Run(string command, ITV2PersonnelExtUserView row)
        {
            // An action name the invoker does not know returns null, and that row is skipped
            // without notice.
            IUserActionAbstractBase action = invoker.getCommand(command);
            if (action != null)
            {
                action.setUserDetails(row.userindex, Model(row));
                action.execute();
            }
        }

        public void Canceled(object sender, EventArgs args)
        {
        }
    }
}
