namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.NextGen.Common.SecurityObjects;
    using ControlLibrary = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;

    // The designer part of DalroMexPanelEditor: the controls, fields and helpers the other
    // DalroMexPanelEditor pieces use. Tab order
    // follows InitializeControls: advanced configuration, late to open, device info, status, users,
    // triggers, virtual zones.
    partial class DalroMexPanelEditor
    {
        private IContainer components;
        private ToolTip DalroMexPanelToolTipProvider;
        private ErrorProvider DalroMexPanelErrorProvider;
        private HelpProvider DalroMexPanelHelpProvider;
        private BindingSource dalroMexCCurePanelBindingSource;
        private TabControl DalroMexTabControl;

        private Label lblConnectionType, lblPanelType, lblPanelAccountNumber, lblAccessCode, lblIPAddress, lblAlarmPort,
            lblInstallerCode, lblEnablePanelEventBuffer, labelLocalEncryptionKey, labelRemoteEncryptionKey;
        private ComboBox comboBoxConnectionType, comboBoxPanelType;
        private TextBox txtPanelAccountNumber, txtAccessCode, txtIPAddress, txtAlarmPort, txtInstallerCode,
            textBoxLocalEncryptionKey, textBoxRemoteEncryptionKey;
        private Button txtAccessCodeViewButton, txtInstallerCodeViewButton, txtlocalEncryptionKeyViewButton, txtremoteEncryptionKeyViewbutton;
        private CheckBox checkBoxEncryption, checkBoxEnablePanelEventBuffer;

        private Label lblLateToOpenControl, lblSundayHour, lblSundayMinute, lblMondayHour, lblMondayMinute, lblTuesdayHour,
            lblTuesdayMinute, lblWednesdayHour, lblWednesdayMinute, lblThursdayHour, lblThursdayMinute, lblFridayHour,
            lblFridayMinute, lblSaturdayHour, lblSaturdayMinute;
        private CheckBox checkBoxLateToOpenControl;
        private TextBox txtSundayHH, txtSundayMM, txtMondayHH, txtMondayMM, txtTuedayHH, txtTuedayMM, txtWednesdayHH,
            txtWednesdayMM, txtThursdayHH, txtThursdayMM, txtFridayHH, txtFridayMM, txtSaturdayHH, txtSaturdayMM;

        private Label lblDeviceSWVersion, lblProtocolVersion, lblLastSyncedTime, lblTimeZone, lblMaxZones, lblMaxUsers,
            lblMaxPartitions, lblMaxOutputs;
        private TextBox txtProtocolVersion;
        private ControlLibrary.SelectionControl selectionControlTimeZoneNew;

        private Label lblCommunicationStatus, lblSynchronizationStatus, lblSystemTrouble, lblCommunicationTrouble,
            lblSensorTrouble, lblSystemPeripheralTrouble;
        private ControlLibrary.TextBox txtCommunicationStatus, txtSynchronizationStatus, txtSystemTrouble,
            txtCommunicationTrouble, txtSensorTrouble, txtSystemPeripheralTrouble;

        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn dgvUserIndex, dgvUserName;
        private ControlLibrary.DataGridViewSelectionColumn dgvUsers;

        private ControlLibrary.ActionControl actionControlTriggers;

        private ToolStrip toolStripVirtualZones;
        private ToolStripButton toolStripButtonAddZone, toolStripButtonRemoveZone, toolStripButtonSaveZone;
        private DataGridView dataGridView2;
        private DataGridViewTextBoxColumn dgvVirtualZoneIndex;
        private ControlLibrary.DataGridViewSelectionColumn dgvVirtualZones;

        // State the pieces keep.
        private Itv2CCurePanel itv2PanelObject;
        private ClientComponentFormBehavior behavior;
        private CheckBox maintenanceModeCheckBox;
        private List<string> listTriggerProperty;
        private readonly List<Itv2IntrusionUsers> userCollection = new List<Itv2IntrusionUsers>();
        private readonly List<Itv2PanelZoneMapping> virtualZoneCollection = new List<Itv2PanelZoneMapping>();
        private readonly Dictionary<int, int> zoneMapping = new Dictionary<int, int>();
        private readonly Dictionary<int, int> virtualZonesTobeRemoved = new Dictionary<int, int>();
        private readonly List<VirtualZoneMapping> mappingTobeRemoved = new List<VirtualZoneMapping>();
        private readonly List<int> UpdatedUsersForPersonnelmapping = new List<int>();
        private List<int> personnelPinCache;

        /// <summary>A dotted IPv4 address: four numbers 0-255.</summary>
        private readonly Regex regEx = new Regex(@"^((25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[0-9]?[0-9])\.){3}(25[0-5]|2[0-4][0-9]|1[0-9][0-9]|[0-9]?[0-9])$");

        /// <summary>A virtual-zone slot and the zone it maps, queued for removal from the panel.</summary>
        private class VirtualZoneMapping
        {
            public int VirtualZoneIndex { get; set; }
            public int ZoneNumber { get; set; }
        }

        public DalroMexPanelEditor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.DalroMexPanelToolTipProvider = new ToolTip(this.components);
            this.DalroMexPanelErrorProvider = new ErrorProvider(this.components) { ContainerControl = this };
            this.DalroMexPanelHelpProvider = new HelpProvider();
            this.dalroMexCCurePanelBindingSource = new BindingSource(this.components);
            this.DalroMexTabControl = new TabControl { Name = "DalroMexTabControl", Dock = DockStyle.Fill };
            this.SuspendLayout();

            // Advanced panel configuration
            TableLayoutPanel config = NewTab();
            this.comboBoxConnectionType = new ComboBox { Name = "comboBoxConnectionType", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value", Width = 160 };
            this.comboBoxConnectionType.Items.AddRange(new object[]
            {
                new KeyValuePair<string, string>("TCP", Resources.TCP),
                new KeyValuePair<string, string>("UDP", "UDP"),
                new KeyValuePair<string, string>("Serial", "Serial"),
            });
            this.comboBoxPanelType = new ComboBox { Name = "comboBoxPanelType", DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            this.comboBoxPanelType.Items.AddRange(new object[] { ProtocolTypeEnum.Pro.ToString(), ProtocolTypeEnum.Neo.ToString() });
            this.txtPanelAccountNumber = NewTextBox("txtPanelAccountNumber");
            this.txtAccessCode = NewTextBox("txtAccessCode");
            this.txtAccessCode.UseSystemPasswordChar = true;
            this.txtIPAddress = NewTextBox("txtIPAddress");
            this.txtAlarmPort = NewTextBox("txtAlarmPort");
            this.txtInstallerCode = NewTextBox("txtInstallerCode");
            this.txtInstallerCode.UseSystemPasswordChar = true;
            this.checkBoxEncryption = new CheckBox { Name = "checkBoxEncryption", AutoSize = true };
            this.textBoxLocalEncryptionKey = NewTextBox("textBoxLocalEncryptionKey");
            this.textBoxLocalEncryptionKey.UseSystemPasswordChar = true;
            this.textBoxRemoteEncryptionKey = NewTextBox("textBoxRemoteEncryptionKey");
            this.textBoxRemoteEncryptionKey.UseSystemPasswordChar = true;
            this.checkBoxEnablePanelEventBuffer = new CheckBox { Name = "checkBoxEnablePanelEventBuffer", AutoSize = true };
            this.txtAccessCodeViewButton = NewViewButton("txtAccessCodeViewButton");
            this.txtInstallerCodeViewButton = NewViewButton("txtInstallerCodeViewButton");
            this.txtlocalEncryptionKeyViewButton = NewViewButton("txtlocalEncryptionKeyViewButton");
            this.txtremoteEncryptionKeyViewbutton = NewViewButton("txtremoteEncryptionKeyViewbutton");
            AddRow(config, this.lblConnectionType = NewLabel("lblConnectionType"), this.comboBoxConnectionType);
            AddRow(config, this.lblPanelType = NewLabel("lblPanelType"), this.comboBoxPanelType);
            AddRow(config, this.lblPanelAccountNumber = NewLabel("lblPanelAccountNumber"), this.txtPanelAccountNumber);
            AddRow(config, this.lblAccessCode = NewLabel("lblAccessCode"), this.txtAccessCode, this.txtAccessCodeViewButton);
            AddRow(config, this.lblIPAddress = NewLabel("lblIPAddress"), this.txtIPAddress);
            AddRow(config, this.lblAlarmPort = NewLabel("lblAlarmPort"), this.txtAlarmPort);
            AddRow(config, this.lblInstallerCode = NewLabel("lblInstallerCode"), this.txtInstallerCode, this.txtInstallerCodeViewButton);
            AddRow(config, new Label(), this.checkBoxEncryption);
            AddRow(config, this.labelLocalEncryptionKey = NewLabel("labelLocalEncryptionKey"), this.textBoxLocalEncryptionKey, this.txtlocalEncryptionKeyViewButton);
            AddRow(config, this.labelRemoteEncryptionKey = NewLabel("labelRemoteEncryptionKey"), this.textBoxRemoteEncryptionKey, this.txtremoteEncryptionKeyViewbutton);
            AddRow(config, this.lblEnablePanelEventBuffer = NewLabel("lblEnablePanelEventBuffer"), this.checkBoxEnablePanelEventBuffer);

            // Late to open
            TableLayoutPanel lateToOpen = NewTab();
            this.checkBoxLateToOpenControl = new CheckBox { Name = "checkBoxLateToOpenControl", AutoSize = true };
            AddRow(lateToOpen, this.lblLateToOpenControl = NewLabel("lblLateToOpenControl"), this.checkBoxLateToOpenControl);
            AddRow(lateToOpen, this.lblSundayHour = NewLabel("lblSundayHour"), this.txtSundayHH = NewTextBox("txtSundayHH"), this.lblSundayMinute = NewLabel("lblSundayMinute"), this.txtSundayMM = NewTextBox("txtSundayMM"));
            AddRow(lateToOpen, this.lblMondayHour = NewLabel("lblMondayHour"), this.txtMondayHH = NewTextBox("txtMondayHH"), this.lblMondayMinute = NewLabel("lblMondayMinute"), this.txtMondayMM = NewTextBox("txtMondayMM"));
            AddRow(lateToOpen, this.lblTuesdayHour = NewLabel("lblTuesdayHour"), this.txtTuedayHH = NewTextBox("txtTuedayHH"), this.lblTuesdayMinute = NewLabel("lblTuesdayMinute"), this.txtTuedayMM = NewTextBox("txtTuedayMM"));
            AddRow(lateToOpen, this.lblWednesdayHour = NewLabel("lblWednesdayHour"), this.txtWednesdayHH = NewTextBox("txtWednesdayHH"), this.lblWednesdayMinute = NewLabel("lblWednesdayMinute"), this.txtWednesdayMM = NewTextBox("txtWednesdayMM"));
            AddRow(lateToOpen, this.lblThursdayHour = NewLabel("lblThursdayHour"), this.txtThursdayHH = NewTextBox("txtThursdayHH"), this.lblThursdayMinute = NewLabel("lblThursdayMinute"), this.txtThursdayMM = NewTextBox("txtThursdayMM"));
            AddRow(lateToOpen, this.lblFridayHour = NewLabel("lblFridayHour"), this.txtFridayHH = NewTextBox("txtFridayHH"), this.lblFridayMinute = NewLabel("lblFridayMinute"), this.txtFridayMM = NewTextBox("txtFridayMM"));
            AddRow(lateToOpen, this.lblSaturdayHour = NewLabel("lblSaturdayHour"), this.txtSaturdayHH = NewTextBox("txtSaturdayHH"), this.lblSaturdayMinute = NewLabel("lblSaturdayMinute"), this.txtSaturdayMM = NewTextBox("txtSaturdayMM"));

            // Device information
            TableLayoutPanel deviceInfo = NewTab();
            this.txtProtocolVersion = NewTextBox("txtProtocolVersion");
            this.selectionControlTimeZoneNew = new ControlLibrary.SelectionControl { Name = "selectionControlTimeZoneNew", ObjectType = typeof(LanneDex.CrossFire.Common.DataServiceLayer.CoreTimeZone), Width = 200 };
            // The panel's time zone (its TimeZoneName key) shows in the selection control.
            this.selectionControlTimeZoneNew.DataBindings.Add("Value", this.dalroMexCCurePanelBindingSource, "TimeZoneName", true, DataSourceUpdateMode.OnPropertyChanged);
            AddRow(deviceInfo, this.lblDeviceSWVersion = NewLabel("lblDeviceSWVersion"), new Label());
            AddRow(deviceInfo, this.lblProtocolVersion = NewLabel("lblProtocolVersion"), this.txtProtocolVersion);
            AddRow(deviceInfo, this.lblLastSyncedTime = NewLabel("lblLastSyncedTime"), new Label());
            AddRow(deviceInfo, this.lblTimeZone = NewLabel("lblTimeZone"), this.selectionControlTimeZoneNew);
            AddRow(deviceInfo, this.lblMaxZones = NewLabel("lblMaxZones"), new Label());
            AddRow(deviceInfo, this.lblMaxUsers = NewLabel("lblMaxUsers"), new Label());
            AddRow(deviceInfo, this.lblMaxPartitions = NewLabel("lblMaxPartitions"), new Label());
            AddRow(deviceInfo, this.lblMaxOutputs = NewLabel("lblMaxOutputs"), new Label());

            // Status
            TableLayoutPanel status = NewTab();
            AddRow(status, this.lblCommunicationStatus = NewLabel("lblCommunicationStatus"), this.txtCommunicationStatus = NewStatusBox("txtCommunicationStatus"));
            AddRow(status, this.lblSynchronizationStatus = NewLabel("lblSynchronizationStatus"), this.txtSynchronizationStatus = NewStatusBox("txtSynchronizationStatus"));
            AddRow(status, this.lblSystemTrouble = NewLabel("lblSystemTrouble"), this.txtSystemTrouble = NewStatusBox("txtSystemTrouble"));
            AddRow(status, this.lblCommunicationTrouble = NewLabel("lblCommunicationTrouble"), this.txtCommunicationTrouble = NewStatusBox("txtCommunicationTrouble"));
            AddRow(status, this.lblSensorTrouble = NewLabel("lblSensorTrouble"), this.txtSensorTrouble = NewStatusBox("txtSensorTrouble"));
            AddRow(status, this.lblSystemPeripheralTrouble = NewLabel("lblSystemPeripheralTrouble"), this.txtSystemPeripheralTrouble = NewStatusBox("txtSystemPeripheralTrouble"));

            // Users: index, panel user name, linked personnel
            TabPage users = NewPage();
            this.dataGridView1 = new DataGridView { Name = "dataGridView1", Dock = DockStyle.Fill };
            this.dgvUserIndex = new DataGridViewTextBoxColumn { Name = "dgvUserIndex", ValueType = typeof(int), ReadOnly = true };
            this.dgvUserName = new DataGridViewTextBoxColumn { Name = "dgvUserName", ReadOnly = true };
            this.dgvUsers = new ControlLibrary.DataGridViewSelectionColumn { Name = "dgvUsers", Width = 200 };
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.dgvUserIndex, this.dgvUserName, this.dgvUsers });
            users.Controls.Add(this.dataGridView1);

            // Triggers
            TabPage triggers = NewPage();
            this.actionControlTriggers = new ControlLibrary.ActionControl { Name = "actionControlTriggers", Dock = DockStyle.Fill };
            triggers.Controls.Add(this.actionControlTriggers);

            // Virtual zones: slot index and the zone mapped to it
            TabPage virtualZones = NewPage();
            this.toolStripButtonAddZone = new ToolStripButton { Name = "toolStripButtonAddZone" };
            this.toolStripButtonRemoveZone = new ToolStripButton { Name = "toolStripButtonRemoveZone" };
            this.toolStripButtonSaveZone = new ToolStripButton { Name = "toolStripButtonSaveZone" };
            this.toolStripVirtualZones = new ToolStrip(this.toolStripButtonAddZone, this.toolStripButtonRemoveZone, this.toolStripButtonSaveZone) { Name = "toolStripVirtualZones" };
            this.dataGridView2 = new DataGridView { Name = "dataGridView2", Dock = DockStyle.Fill };
            this.dgvVirtualZoneIndex = new DataGridViewTextBoxColumn { Name = "dgvVirtualZoneIndex", ReadOnly = true };
            this.dgvVirtualZones = new ControlLibrary.DataGridViewSelectionColumn { Name = "dgvVirtualZones", Width = 200 };
            this.dataGridView2.Columns.AddRange(new DataGridViewColumn[] { this.dgvVirtualZoneIndex, this.dgvVirtualZones });
            virtualZones.Controls.Add(this.dataGridView2);
            virtualZones.Controls.Add(this.toolStripVirtualZones);

            // Events
            this.Load += this.DalroMexPanelEditorLoad;
            this.comboBoxConnectionType.SelectedValueChanged += this.ComboBoxConnectionTypeSelectedValueChanged;
            this.comboBoxPanelType.SelectedValueChanged += this.comboBoxPanelType_SelectedValueChanged;
            this.checkBoxEncryption.CheckedChanged += this.CheckBoxEncryptionCheckedChanged;
            this.checkBoxLateToOpenControl.CheckedChanged += this.CheckBoxLateToOpenControlCheckedChanged;
            this.txtAlarmPort.KeyPress += this.KeyPressValidation;
            foreach (TextBox t in new[] { this.txtSundayHH, this.txtSundayMM, this.txtMondayHH, this.txtMondayMM, this.txtTuedayHH, this.txtTuedayMM,
                this.txtWednesdayHH, this.txtWednesdayMM, this.txtThursdayHH, this.txtThursdayMM, this.txtFridayHH, this.txtFridayMM, this.txtSaturdayHH, this.txtSaturdayMM })
            {
                t.KeyPress += this.KeyPressValidation;
            }
            this.txtAccessCodeViewButton.MouseDown += this.txtAccessCodeViewButton_MouseDown;
            this.txtAccessCodeViewButton.MouseUp += this.txtAccessCodeViewButton_MouseUp;
            this.txtAccessCodeViewButton.KeyDown += this.txtAccessCodeViewButton_KeyDown;
            this.txtAccessCodeViewButton.KeyUp += this.txtAccessCodeViewButton_KeyUp;
            this.txtInstallerCodeViewButton.MouseDown += this.txtInstallerCodeViewButton_MouseDown;
            this.txtInstallerCodeViewButton.MouseUp += this.txtInstallerCodeViewButton_MouseUp;
            this.txtInstallerCodeViewButton.KeyDown += this.txtInstallerCodeViewButton_KeyDown;
            this.txtInstallerCodeViewButton.KeyUp += this.txtInstallerCodeViewButton_KeyUp;
            this.txtlocalEncryptionKeyViewButton.MouseDown += this.txtlocalEncryptionKeyViewButton_MouseDown;
            this.txtlocalEncryptionKeyViewButton.MouseUp += this.txtlocalEncryptionKeyViewButton_MouseUp;
            this.txtlocalEncryptionKeyViewButton.KeyDown += this.txtlocalEncryptionKeyViewButton_KeyDown;
            this.txtlocalEncryptionKeyViewButton.KeyUp += this.txtlocalEncryptionKeyViewButton_KeyUp;
            this.txtremoteEncryptionKeyViewbutton.MouseDown += this.txtremoteEncryptionKeyViewbutton_MouseDown;
            this.txtremoteEncryptionKeyViewbutton.MouseUp += this.txtremoteEncryptionKeyViewbutton_MouseUp;
            this.txtremoteEncryptionKeyViewbutton.KeyDown += this.txtremoteEncryptionKeyViewbutton_KeyDown;
            this.txtremoteEncryptionKeyViewbutton.KeyUp += this.txtremoteEncryptionKeyViewbutton_KeyUp;
            this.toolStripButtonAddZone.Click += this.toolStripButtonAddZone_Click;
            this.toolStripButtonRemoveZone.Click += this.toolStripButtonRemoveZone_Click;
            this.toolStripButtonSaveZone.Click += this.toolStripButtonSaveZone_Click;

            this.Controls.Add(this.DalroMexTabControl);
            this.Name = "DalroMexPanelEditor";
            this.Size = new Size(620, 460);
            this.ResumeLayout(false);
        }

        private TabPage NewPage()
        {
            var page = new TabPage { Padding = new Padding(6) };
            this.DalroMexTabControl.TabPages.Add(page);
            return page;
        }

        private TableLayoutPanel NewTab()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, ColumnCount = 5 };
            NewPage().Controls.Add(table);
            return table;
        }

        private static void AddRow(TableLayoutPanel table, params Control[] controls)
        {
            int row = table.RowCount++;
            for (int i = 0; i < controls.Length; i++) table.Controls.Add(controls[i], i, row);
        }

        private static Label NewLabel(string name)
        {
            return new Label { Name = name, AutoSize = true, Anchor = AnchorStyles.Left };
        }

        private static TextBox NewTextBox(string name)
        {
            return new TextBox { Name = name, Width = 160 };
        }

        private static ControlLibrary.TextBox NewStatusBox(string name)
        {
            return new ControlLibrary.TextBox { Name = name, Width = 200, ReadOnly = true };
        }

        private static Button NewViewButton(string name)
        {
            return new Button { Name = name, Size = new Size(24, 22) };
        }

        // Members the other pieces call, as in the panel's sibling editors (DalroMexOutputEditor,
        // DalroMexUserEditor) in this part.

        /// <summary>True (with a message) while the panel's synchronization is in progress or queued:
        /// the editor then saves nothing.</summary>
        private bool DoNotProceed()
        {
            if (this.itv2PanelObject == null || this.itv2PanelObject.State == LanneDex.CrossFire.Common.DataServiceLayer.ObjectState.New)
            {
                return false;
            }

            Itv2CCurePanel stored = ClientServerConnection.Instance.FindObject(this.itv2PanelObject.ObjectKey) as Itv2CCurePanel;
            if (stored != null && (stored.SynchronizationStatus == PanelSynchronizeStatus.Synchronizing || stored.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization))
            {
                MessageBox.Show(Resources.Itv2PanelSynchronizationInProgressError, Resources.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }

            return false;
        }

        /// <summary>Both CCURE system variables (UseCCureAsMasterUser, UseGeneralPINForPINOnly) must be on.</summary>
        private static bool isCCureMasterAndPINFeatureEnabled()
        {
            return CCureSystemVariables.GetSystemVariableBool("Personnel", "UseCCureAsMasterUser") && CCureSystemVariables.GetSystemVariableBool("Personnel", "UseGeneralPINForPINOnly");
        }

        /// <summary>The status fields only show the panel's state.</summary>
        private void DisableStatusControls()
        {
            foreach (Control c in new Control[] { this.txtCommunicationStatus, this.txtSynchronizationStatus, this.txtSystemTrouble, this.txtCommunicationTrouble, this.txtSensorTrouble, this.txtSystemPeripheralTrouble })
            {
                c.Enabled = false;
            }
        }

        /// <summary>The code-reveal buttons show only when the operator may run the view-encrypted-text action on the panel.</summary>
        private void InitializePrivileges()
        {
            IClientComponent panelComponent = ClientComponentsManager.GetComponent(typeof(Itv2CCurePanel));
            if (panelComponent == null || this.itv2PanelObject == null)
            {
                return;
            }

            bool canView = ClientComponentsManager.TheCurrentOperator.CanDo(panelComponent.GetType().ToString(), _ViewAccessCodeExecutorString, this.itv2PanelObject.ObjectKey);
            this.txtAccessCodeViewButton.Visible = canView;
            this.txtInstallerCodeViewButton.Visible = canView;
            this.txtlocalEncryptionKeyViewButton.Visible = canView;
            this.txtremoteEncryptionKeyViewbutton.Visible = canView;
        }

        /// <summary>A template panel has no address, codes or users to edit.</summary>
        private void LoadTemplateEditor()
        {
        }

        /// <summary>One row per virtual-zone mapping of the panel: the slot index and the zone mapped to it
        /// (the zone's key in the cell's Value and Tag).</summary>
        private void IntializeVirtualZoneGrid()
        {
            this.dataGridView2.Rows.Clear();
            foreach (Itv2PanelZoneMapping map in this.virtualZoneCollection)
            {
                int index = this.dataGridView2.Rows.Add();
                DataGridViewRow row = this.dataGridView2.Rows[index];
                row.Cells[0].Value = map.VirtualZoneIndex;
                Itv2CCureVirtualZone zone = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureVirtualZone), "ZoneNumber = ? and DeviceID = ?", map.ZoneNumber, this.itv2PanelObject.ObjectID) as Itv2CCureVirtualZone;
                if (zone != null)
                {
                    row.Cells[1].Value = zone.ObjectKey;
                    row.Cells[1].Tag = zone.ObjectKey;
                }
            }
        }

        /// <summary>Picking a personnel for a user row marks that user's association as changed, for
        /// SavePersonnelUserMapping.</summary>
        private void DataGridViewCallTypeEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewCell cell = this.dataGridView1.CurrentCell;
            if (cell == null || cell.OwningColumn != this.dgvUsers)
            {
                return;
            }

            object index = this.dataGridView1.Rows[cell.RowIndex].Cells[0].Value;
            if (index != null && !this.UpdatedUsersForPersonnelmapping.Contains(Convert.ToInt32(index)))
            {
                this.UpdatedUsersForPersonnelmapping.Add(Convert.ToInt32(index));
            }

            isChangeInUserAssociation = true;
        }

        /// <summary>Picking a zone for a virtual-zone slot offers only the panel's zones not already mapped.</summary>
        private void ZoneEditingControlHandler(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            this.ModifyFilterForVirtualZones();
        }

        // IClientComponentControlEvents: Saving (DalroMexPanelEditor.cs) does all the work; nothing
        // follows a save or a cancel.
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Canceled(object sender, EventArgs args)
        {
        }
    }
}
