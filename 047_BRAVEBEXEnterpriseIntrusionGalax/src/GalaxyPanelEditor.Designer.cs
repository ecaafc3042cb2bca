namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public partial class GalaxyPanelEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ErrorProvider GalaxyPanelErrorProvider;
        private System.Windows.Forms.ToolTip GalaxyPanelToolTipProvider;
        private System.Windows.Forms.HelpProvider GalaxyPanelHelpProvider;
        private System.Windows.Forms.BindingSource GalaxyCCurePanelBindingSource;
        private System.Windows.Forms.TabControl GalaxyPanelTabControl;
        private System.Windows.Forms.TabPage TabPageConfiguration;
        private System.Windows.Forms.TabPage TabPageDeviceInfo;
        private System.Windows.Forms.TabPage TabPageStatus;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblPanelType;
        private System.Windows.Forms.Label lblPanelAccountNumber;
        private System.Windows.Forms.Label lblIPAddress;
        private System.Windows.Forms.Label lblAlarmPort;
        private System.Windows.Forms.Label lblCommandPort;
        private System.Windows.Forms.TextBox txtPanelAccountNumber;
        private System.Windows.Forms.TextBox txtAlarmPort;
        private System.Windows.Forms.TextBox txtCommandPort;
        private System.Windows.Forms.TextBox txtPanelType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblDeviceSWVersion;
        private System.Windows.Forms.Label lblLastSyncedTime;
        private System.Windows.Forms.TextBox txtFirmwareVersion;
        private System.Windows.Forms.TextBox txtLastSyncedTime;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label lblCommunicationStatus;
        private System.Windows.Forms.Label lblAlarmChannelStatus;
        private System.Windows.Forms.Label lblSynchronizationStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtCommandChannelStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtAlarmChannelStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtSynchronizationStatus;
        private System.Windows.Forms.TabPage TabPageTriggers;
        private System.Windows.Forms.GroupBox groupBoxTriggers;
        private System.Windows.Forms.Label lblHostIPAddress;
        private System.Windows.Forms.TextBox txtHostIPAddress;
        private System.Windows.Forms.TextBox txtPanelIPAddress;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GalaxyPanelErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.GalaxyPanelToolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.GalaxyPanelHelpProvider = new System.Windows.Forms.HelpProvider();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.txtPanelIPAddress = new System.Windows.Forms.TextBox();
            this.txtPanelType = new System.Windows.Forms.TextBox();
            this.lblPanelType = new System.Windows.Forms.Label();
            this.lblPanelAccountNumber = new System.Windows.Forms.Label();
            this.lblIPAddress = new System.Windows.Forms.Label();
            this.lblHostIPAddress = new System.Windows.Forms.Label();
            this.lblAlarmPort = new System.Windows.Forms.Label();
            this.lblCommandPort = new System.Windows.Forms.Label();
            this.txtPanelAccountNumber = new System.Windows.Forms.TextBox();
            this.txtHostIPAddress = new System.Windows.Forms.TextBox();
            this.txtAlarmPort = new System.Windows.Forms.TextBox();
            this.txtCommandPort = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDeviceSWVersion = new System.Windows.Forms.Label();
            this.lblLastSyncedTime = new System.Windows.Forms.Label();
            this.txtFirmwareVersion = new System.Windows.Forms.TextBox();
            this.txtLastSyncedTime = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.lblCommunicationStatus = new System.Windows.Forms.Label();
            this.lblAlarmChannelStatus = new System.Windows.Forms.Label();
            this.lblSynchronizationStatus = new System.Windows.Forms.Label();
            this.txtCommandChannelStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtAlarmChannelStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtSynchronizationStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.groupBoxTriggers = new System.Windows.Forms.GroupBox();
            this.GalaxyPanelTabControl = new System.Windows.Forms.TabControl();
            this.TabPageConfiguration = new System.Windows.Forms.TabPage();
            this.TabPageDeviceInfo = new System.Windows.Forms.TabPage();
            this.TabPageStatus = new System.Windows.Forms.TabPage();
            this.TabPageTriggers = new System.Windows.Forms.TabPage();
            this.GalaxyCCurePanelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyPanelErrorProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.GalaxyPanelTabControl.SuspendLayout();
            this.TabPageConfiguration.SuspendLayout();
            this.TabPageDeviceInfo.SuspendLayout();
            this.TabPageStatus.SuspendLayout();
            this.TabPageTriggers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyCCurePanelBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // GalaxyPanelErrorProvider
            // 
            this.GalaxyPanelErrorProvider.ContainerControl = this;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.99999F));
            this.tableLayoutPanel1.Controls.Add(this.txtPanelIPAddress, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtPanelType, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPanelType, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblPanelAccountNumber, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblIPAddress, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblHostIPAddress, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblAlarmPort, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblCommandPort, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.txtPanelAccountNumber, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtHostIPAddress, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.txtAlarmPort, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtCommandPort, 1, 5);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.667068F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.667068F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.667068F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.667068F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.667068F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.667068F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.GalaxyPanelHelpProvider.SetShowHelp(this.tableLayoutPanel1, true);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(617, 172);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // txtPanelIPAddress
            // 
            this.txtPanelIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "IPAddress", true));
            this.txtPanelIPAddress.Location = new System.Drawing.Point(311, 59);
            this.txtPanelIPAddress.Name = "txtPanelIPAddress";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtPanelIPAddress, true);
            this.txtPanelIPAddress.Size = new System.Drawing.Size(272, 20);
            this.txtPanelIPAddress.TabIndex = 2;
            // 
            // txtPanelType
            // 
            this.txtPanelType.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "GalaxyPanelType", true));
            this.txtPanelType.Enabled = false;
            this.txtPanelType.Location = new System.Drawing.Point(311, 3);
            this.txtPanelType.MaxLength = 10;
            this.txtPanelType.Name = "txtPanelType";
            this.txtPanelType.ShortcutsEnabled = false;
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtPanelType, true);
            this.txtPanelType.Size = new System.Drawing.Size(272, 20);
            this.txtPanelType.TabIndex = 38;
            // 
            // lblPanelType
            // 
            this.lblPanelType.AutoSize = true;
            this.lblPanelType.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblPanelType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPanelType.Location = new System.Drawing.Point(305, 0);
            this.lblPanelType.Name = "lblPanelType";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblPanelType, true);
            this.lblPanelType.Size = new System.Drawing.Size(0, 28);
            this.lblPanelType.TabIndex = 0;
            this.lblPanelType.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPanelAccountNumber
            // 
            this.lblPanelAccountNumber.AutoSize = true;
            this.lblPanelAccountNumber.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblPanelAccountNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPanelAccountNumber.Location = new System.Drawing.Point(305, 28);
            this.lblPanelAccountNumber.Name = "lblPanelAccountNumber";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblPanelAccountNumber, true);
            this.lblPanelAccountNumber.Size = new System.Drawing.Size(0, 28);
            this.lblPanelAccountNumber.TabIndex = 1;
            this.lblPanelAccountNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblIPAddress
            // 
            this.lblIPAddress.AutoSize = true;
            this.lblIPAddress.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblIPAddress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblIPAddress.Location = new System.Drawing.Point(305, 56);
            this.lblIPAddress.Name = "lblIPAddress";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblIPAddress, true);
            this.lblIPAddress.Size = new System.Drawing.Size(0, 28);
            this.lblIPAddress.TabIndex = 3;
            this.lblIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblHostIPAddress
            // 
            this.lblHostIPAddress.AutoSize = true;
            this.lblHostIPAddress.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblHostIPAddress.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHostIPAddress.Location = new System.Drawing.Point(305, 84);
            this.lblHostIPAddress.Name = "lblHostIPAddress";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblHostIPAddress, true);
            this.lblHostIPAddress.Size = new System.Drawing.Size(0, 28);
            this.lblHostIPAddress.TabIndex = 4;
            this.lblHostIPAddress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAlarmPort
            // 
            this.lblAlarmPort.AutoSize = true;
            this.lblAlarmPort.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblAlarmPort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAlarmPort.Location = new System.Drawing.Point(305, 112);
            this.lblAlarmPort.Name = "lblAlarmPort";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblAlarmPort, true);
            this.lblAlarmPort.Size = new System.Drawing.Size(0, 28);
            this.lblAlarmPort.TabIndex = 5;
            this.lblAlarmPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCommandPort
            // 
            this.lblCommandPort.AutoSize = true;
            this.lblCommandPort.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblCommandPort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCommandPort.Location = new System.Drawing.Point(305, 140);
            this.lblCommandPort.Name = "lblCommandPort";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblCommandPort, true);
            this.lblCommandPort.Size = new System.Drawing.Size(0, 32);
            this.lblCommandPort.TabIndex = 6;
            this.lblCommandPort.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtPanelAccountNumber
            // 
            this.txtPanelAccountNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "PanelAccountNumber", true));
            this.txtPanelAccountNumber.Location = new System.Drawing.Point(311, 31);
            this.txtPanelAccountNumber.MaxLength = 10;
            this.txtPanelAccountNumber.Name = "txtPanelAccountNumber";
            this.txtPanelAccountNumber.ShortcutsEnabled = false;
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtPanelAccountNumber, true);
            this.txtPanelAccountNumber.Size = new System.Drawing.Size(272, 20);
            this.txtPanelAccountNumber.TabIndex = 1;
            // 
            // txtHostIPAddress
            // 
            this.txtHostIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "HostIPAddress", true));
            this.txtHostIPAddress.Location = new System.Drawing.Point(311, 87);
            this.txtHostIPAddress.Name = "txtHostIPAddress";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtHostIPAddress, true);
            this.txtHostIPAddress.Size = new System.Drawing.Size(272, 20);
            this.txtHostIPAddress.TabIndex = 3;
            // 
            // txtAlarmPort
            // 
            this.txtAlarmPort.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "AlarmPort", true));
            this.txtAlarmPort.Location = new System.Drawing.Point(311, 115);
            this.txtAlarmPort.MaxLength = 5;
            this.txtAlarmPort.Name = "txtAlarmPort";
            this.txtAlarmPort.ShortcutsEnabled = false;
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtAlarmPort, true);
            this.txtAlarmPort.Size = new System.Drawing.Size(272, 20);
            this.txtAlarmPort.TabIndex = 4;
            // 
            // txtCommandPort
            // 
            this.txtCommandPort.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "CommandPort", true));
            this.txtCommandPort.Location = new System.Drawing.Point(311, 143);
            this.txtCommandPort.MaxLength = 5;
            this.txtCommandPort.Name = "txtCommandPort";
            this.txtCommandPort.ShortcutsEnabled = false;
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtCommandPort, true);
            this.txtCommandPort.Size = new System.Drawing.Size(272, 20);
            this.txtCommandPort.TabIndex = 5;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.lblDeviceSWVersion, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblLastSyncedTime, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtFirmwareVersion, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtLastSyncedTime, 1, 1);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 8);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.11111F));
            this.GalaxyPanelHelpProvider.SetShowHelp(this.tableLayoutPanel2, true);
            this.tableLayoutPanel2.Size = new System.Drawing.Size(553, 55);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // lblDeviceSWVersion
            // 
            this.lblDeviceSWVersion.AutoSize = true;
            this.lblDeviceSWVersion.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblDeviceSWVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDeviceSWVersion.Location = new System.Drawing.Point(273, 0);
            this.lblDeviceSWVersion.Name = "lblDeviceSWVersion";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblDeviceSWVersion, true);
            this.lblDeviceSWVersion.Size = new System.Drawing.Size(0, 27);
            this.lblDeviceSWVersion.TabIndex = 0;
            this.lblDeviceSWVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLastSyncedTime
            // 
            this.lblLastSyncedTime.AutoSize = true;
            this.lblLastSyncedTime.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblLastSyncedTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLastSyncedTime.Location = new System.Drawing.Point(273, 27);
            this.lblLastSyncedTime.Name = "lblLastSyncedTime";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblLastSyncedTime, true);
            this.lblLastSyncedTime.Size = new System.Drawing.Size(0, 28);
            this.lblLastSyncedTime.TabIndex = 2;
            this.lblLastSyncedTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtFirmwareVersion
            // 
            this.txtFirmwareVersion.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "FirmwareVersion", true));
            this.txtFirmwareVersion.Enabled = false;
            this.txtFirmwareVersion.Location = new System.Drawing.Point(279, 3);
            this.txtFirmwareVersion.Name = "txtFirmwareVersion";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtFirmwareVersion, true);
            this.txtFirmwareVersion.Size = new System.Drawing.Size(271, 20);
            this.txtFirmwareVersion.TabIndex = 9;
            // 
            // txtLastSyncedTime
            // 
            this.txtLastSyncedTime.Enabled = false;
            this.txtLastSyncedTime.Location = new System.Drawing.Point(279, 30);
            this.txtLastSyncedTime.Name = "txtLastSyncedTime";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtLastSyncedTime, true);
            this.txtLastSyncedTime.Size = new System.Drawing.Size(271, 20);
            this.txtLastSyncedTime.TabIndex = 11;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.lblCommunicationStatus, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblAlarmChannelStatus, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblSynchronizationStatus, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.txtCommandChannelStatus, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.txtAlarmChannelStatus, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.txtSynchronizationStatus, 1, 2);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 6);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 3;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.GalaxyPanelHelpProvider.SetShowHelp(this.tableLayoutPanel4, true);
            this.tableLayoutPanel4.Size = new System.Drawing.Size(544, 80);
            this.tableLayoutPanel4.TabIndex = 1;
            // 
            // lblCommunicationStatus
            // 
            this.lblCommunicationStatus.AutoSize = true;
            this.lblCommunicationStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblCommunicationStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCommunicationStatus.Location = new System.Drawing.Point(269, 0);
            this.lblCommunicationStatus.Name = "lblCommunicationStatus";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblCommunicationStatus, true);
            this.lblCommunicationStatus.Size = new System.Drawing.Size(0, 25);
            this.lblCommunicationStatus.TabIndex = 0;
            this.lblCommunicationStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAlarmChannelStatus
            // 
            this.lblAlarmChannelStatus.AutoSize = true;
            this.lblAlarmChannelStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblAlarmChannelStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAlarmChannelStatus.Location = new System.Drawing.Point(269, 25);
            this.lblAlarmChannelStatus.Name = "lblAlarmChannelStatus";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblAlarmChannelStatus, true);
            this.lblAlarmChannelStatus.Size = new System.Drawing.Size(0, 25);
            this.lblAlarmChannelStatus.TabIndex = 1;
            this.lblAlarmChannelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblSynchronizationStatus
            // 
            this.lblSynchronizationStatus.AutoSize = true;
            this.lblSynchronizationStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblSynchronizationStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSynchronizationStatus.Location = new System.Drawing.Point(269, 50);
            this.lblSynchronizationStatus.Name = "lblSynchronizationStatus";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.lblSynchronizationStatus, true);
            this.lblSynchronizationStatus.Size = new System.Drawing.Size(0, 30);
            this.lblSynchronizationStatus.TabIndex = 2;
            this.lblSynchronizationStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtCommandChannelStatus
            // 
            this.txtCommandChannelStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "CommandChannelStatus", true));
            this.txtCommandChannelStatus.Location = new System.Drawing.Point(275, 3);
            this.txtCommandChannelStatus.Name = "txtCommandChannelStatus";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtCommandChannelStatus, true);
            this.txtCommandChannelStatus.Size = new System.Drawing.Size(194, 20);
            this.txtCommandChannelStatus.TabIndex = 4;
            // 
            // txtAlarmChannelStatus
            // 
            this.txtAlarmChannelStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "AlarmChannelStatus", true));
            this.txtAlarmChannelStatus.Location = new System.Drawing.Point(275, 28);
            this.txtAlarmChannelStatus.Name = "txtAlarmChannelStatus";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtAlarmChannelStatus, true);
            this.txtAlarmChannelStatus.Size = new System.Drawing.Size(194, 20);
            this.txtAlarmChannelStatus.TabIndex = 5;
            // 
            // txtSynchronizationStatus
            // 
            this.txtSynchronizationStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.GalaxyCCurePanelBindingSource, "SynchronizationStatus", true));
            this.txtSynchronizationStatus.Location = new System.Drawing.Point(275, 53);
            this.txtSynchronizationStatus.Name = "txtSynchronizationStatus";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.txtSynchronizationStatus, true);
            this.txtSynchronizationStatus.Size = new System.Drawing.Size(194, 20);
            this.txtSynchronizationStatus.TabIndex = 6;
            // 
            // groupBoxTriggers
            // 
            this.groupBoxTriggers.Location = new System.Drawing.Point(0, 8);
            this.groupBoxTriggers.Name = "groupBoxTriggers";
            this.GalaxyPanelHelpProvider.SetShowHelp(this.groupBoxTriggers, true);
            this.groupBoxTriggers.Size = new System.Drawing.Size(548, 231);
            this.groupBoxTriggers.TabIndex = 1;
            this.groupBoxTriggers.TabStop = false;
            // 
            // GalaxyPanelTabControl
            // 
            this.GalaxyPanelTabControl.Controls.Add(this.TabPageConfiguration);
            this.GalaxyPanelTabControl.Controls.Add(this.TabPageDeviceInfo);
            this.GalaxyPanelTabControl.Controls.Add(this.TabPageStatus);
            this.GalaxyPanelTabControl.Controls.Add(this.TabPageTriggers);
            this.GalaxyPanelTabControl.Location = new System.Drawing.Point(3, 3);
            this.GalaxyPanelTabControl.Name = "GalaxyPanelTabControl";
            this.GalaxyPanelTabControl.SelectedIndex = 0;
            this.GalaxyPanelTabControl.Size = new System.Drawing.Size(631, 326);
            this.GalaxyPanelTabControl.TabIndex = 0;
            // 
            // TabPageConfiguration
            // 
            this.TabPageConfiguration.Controls.Add(this.tableLayoutPanel1);
            this.TabPageConfiguration.Location = new System.Drawing.Point(4, 22);
            this.TabPageConfiguration.Name = "TabPageConfiguration";
            this.TabPageConfiguration.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageConfiguration.Size = new System.Drawing.Size(623, 300);
            this.TabPageConfiguration.TabIndex = 0;
            this.TabPageConfiguration.UseVisualStyleBackColor = true;
            // 
            // TabPageDeviceInfo
            // 
            this.TabPageDeviceInfo.Controls.Add(this.tableLayoutPanel2);
            this.TabPageDeviceInfo.Location = new System.Drawing.Point(4, 22);
            this.TabPageDeviceInfo.Name = "TabPageDeviceInfo";
            this.TabPageDeviceInfo.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageDeviceInfo.Size = new System.Drawing.Size(623, 300);
            this.TabPageDeviceInfo.TabIndex = 1;
            this.TabPageDeviceInfo.UseVisualStyleBackColor = true;
            // 
            // TabPageStatus
            // 
            this.TabPageStatus.Controls.Add(this.tableLayoutPanel4);
            this.TabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.TabPageStatus.Name = "TabPageStatus";
            this.TabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageStatus.Size = new System.Drawing.Size(623, 300);
            this.TabPageStatus.TabIndex = 2;
            this.TabPageStatus.UseVisualStyleBackColor = true;
            // 
            // TabPageTriggers
            // 
            this.TabPageTriggers.Controls.Add(this.groupBoxTriggers);
            this.TabPageTriggers.Location = new System.Drawing.Point(4, 22);
            this.TabPageTriggers.Name = "TabPageTriggers";
            this.TabPageTriggers.Padding = new System.Windows.Forms.Padding(3);
            this.TabPageTriggers.Size = new System.Drawing.Size(623, 300);
            this.TabPageTriggers.TabIndex = 3;
            this.TabPageTriggers.Text = "tabPage1";
            this.TabPageTriggers.UseVisualStyleBackColor = true;
            // 
            // GalaxyCCurePanelBindingSource
            // 
            this.GalaxyCCurePanelBindingSource.DataSource = typeof(BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects.GalaxyCCurePanel);
            // 
            // GalaxyPanelEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GalaxyPanelTabControl);
            this.Name = "GalaxyPanelEditor";
            this.Size = new System.Drawing.Size(651, 344);
            this.Load += new System.EventHandler(this.GalaxyPanelEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyPanelErrorProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.GalaxyPanelTabControl.ResumeLayout(false);
            this.TabPageConfiguration.ResumeLayout(false);
            this.TabPageDeviceInfo.ResumeLayout(false);
            this.TabPageStatus.ResumeLayout(false);
            this.TabPageTriggers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GalaxyCCurePanelBindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
