using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using System.ComponentModel;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using BRAVEBEX.Enterprise.Client.Veldadex.Properties;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    partial class VeldadexESEditor
    {
        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor. 
        /// </summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VeldadexESEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabES = new System.Windows.Forms.TabControl();
            this.tabGeneralPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.lblGlobalLandingMatrix = new System.Windows.Forms.Label();
            this.selectionControlGlobalLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.VeldadexESbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupDisconnectLM = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.checkFloorOpen = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox();
            this.checkFloorLock = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDisconnectGLM = new System.Windows.Forms.Label();
            this.selectionControlDisconnectGLM = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.chkSendToDOP = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox();
            this.lblNoOfFloors = new System.Windows.Forms.Label();
            this.chkSendToCOP = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox();
            this.lblGroupId = new System.Windows.Forms.Label();
            this.txtGroupId = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.numForFloors = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown();
            this.txtPolltime = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblPollTime = new System.Windows.Forms.Label();
            this.tabMaskPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblServerIPAddress = new System.Windows.Forms.Label();
            this.lblEIPAddress = new System.Windows.Forms.Label();
            this.lblDIPAddress = new System.Windows.Forms.Label();
            this.lblCIPAddress = new System.Windows.Forms.Label();
            this.lblBackupIPAddress = new System.Windows.Forms.Label();
            this.txtServerEIPAddress = new System.Windows.Forms.TextBox();
            this.txtBackupIPAddress = new System.Windows.Forms.TextBox();
            this.txtServerIPAddress = new System.Windows.Forms.TextBox();
            this.txtServerCIPAddress = new System.Windows.Forms.TextBox();
            this.txtServerDIPAddress = new System.Windows.Forms.TextBox();
            this.tabLandingPage = new System.Windows.Forms.TabPage();
            this.dataGridViewFloorMapping = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.grdClmnLandingIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdClmnLandingName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabTriggerPage = new System.Windows.Forms.TabPage();
            this.groupBoxTriggers = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.tabStatusPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.txtEDAOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtEDABackupOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblRCGIFCommStatus = new System.Windows.Forms.Label();
            this.lblELICommStatus = new System.Windows.Forms.Label();
            this.lblServers = new System.Windows.Forms.Label();
            this.txtOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblMasterIPAddress = new System.Windows.Forms.Label();
            this.txtBackupOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblOnlineStatus = new System.Windows.Forms.Label();
            this.txtEDAEOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtEDADOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtEDACOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblConlineStatus = new System.Windows.Forms.Label();
            this.lblDonlineStatus = new System.Windows.Forms.Label();
            this.lblEonlineStatus = new System.Windows.Forms.Label();
            this.txtCOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtDOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtEOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.grpELI = new System.Windows.Forms.GroupBox();
            this.tabOverride = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.selectionControlPersonal = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.lblEG = new System.Windows.Forms.Label();
            this.VeldadexESerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.VeldadexEStoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.VeldadexEShelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabES.SuspendLayout();
            this.tabGeneralPage.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexESbindingSource)).BeginInit();
            this.groupDisconnectLM.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numForFloors)).BeginInit();
            this.tabMaskPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabLandingPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFloorMapping)).BeginInit();
            this.tabTriggerPage.SuspendLayout();
            this.tabStatusPage.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tabOverride.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexESerrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tabES
            // 
            this.tabES.Controls.Add(this.tabGeneralPage);
            this.tabES.Controls.Add(this.tabMaskPage);
            this.tabES.Controls.Add(this.tabLandingPage);
            this.tabES.Controls.Add(this.tabTriggerPage);
            this.tabES.Controls.Add(this.tabStatusPage);
            this.tabES.Controls.Add(this.tabOverride);
            resources.ApplyResources(this.tabES, "tabES");
            this.tabES.Name = "tabES";
            this.tabES.SelectedIndex = 0;
            this.VeldadexEShelpProvider.SetShowHelp(this.tabES, ((bool)(resources.GetObject("tabES.ShowHelp"))));
            // 
            // tabGeneralPage
            // 
            this.tabGeneralPage.Controls.Add(this.tableLayoutPanel8);
            this.tabGeneralPage.Controls.Add(this.groupDisconnectLM);
            this.tabGeneralPage.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.tabGeneralPage, "tabGeneralPage");
            this.tabGeneralPage.Name = "tabGeneralPage";
            this.VeldadexEShelpProvider.SetShowHelp(this.tabGeneralPage, ((bool)(resources.GetObject("tabGeneralPage.ShowHelp"))));
            this.tabGeneralPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.lblGlobalLandingMatrix, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.selectionControlGlobalLandingMatrix, 1, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.VeldadexEShelpProvider.SetShowHelp(this.tableLayoutPanel8, ((bool)(resources.GetObject("tableLayoutPanel8.ShowHelp"))));
            // 
            // lblGlobalLandingMatrix
            // 
            resources.ApplyResources(this.lblGlobalLandingMatrix, "lblGlobalLandingMatrix");
            this.lblGlobalLandingMatrix.Name = "lblGlobalLandingMatrix";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblGlobalLandingMatrix, ((bool)(resources.GetObject("lblGlobalLandingMatrix.ShowHelp"))));
            // 
            // selectionControlGlobalLandingMatrix
            // 
            resources.ApplyResources(this.selectionControlGlobalLandingMatrix, "selectionControlGlobalLandingMatrix");
            this.selectionControlGlobalLandingMatrix.ClientComp = null;
            this.selectionControlGlobalLandingMatrix.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "GlobalLandingMatrixName", true));
            this.selectionControlGlobalLandingMatrix.DisableNewOption = false;
            this.selectionControlGlobalLandingMatrix.EnableGroupToolbar = true;
            this.selectionControlGlobalLandingMatrix.GlobalOnlyOverride = false;
            this.selectionControlGlobalLandingMatrix.GroupsEnabled = false;
            this.selectionControlGlobalLandingMatrix.GroupWhereClause = null;
            this.selectionControlGlobalLandingMatrix.Info = null;
            this.selectionControlGlobalLandingMatrix.Name = "selectionControlGlobalLandingMatrix";
            this.selectionControlGlobalLandingMatrix.ObjectCountThreshold = 2500;
            this.selectionControlGlobalLandingMatrix.ObjectsEnabled = true;
            this.selectionControlGlobalLandingMatrix.ReadOnly = false;
            this.selectionControlGlobalLandingMatrix.SelectionColumns = null;
            this.VeldadexEShelpProvider.SetShowHelp(this.selectionControlGlobalLandingMatrix, ((bool)(resources.GetObject("selectionControlGlobalLandingMatrix.ShowHelp"))));
            this.selectionControlGlobalLandingMatrix.StaticDisplayList = null;
            this.selectionControlGlobalLandingMatrix.ValidPropertyList = new string[0];
            this.selectionControlGlobalLandingMatrix.WhereClause = "Template=0";
            // 
            // groupDisconnectLM
            // 
            this.groupDisconnectLM.Controls.Add(this.tableLayoutPanel3);
            this.groupDisconnectLM.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupDisconnectLM, "groupDisconnectLM");
            this.groupDisconnectLM.Name = "groupDisconnectLM";
            this.VeldadexEShelpProvider.SetShowHelp(this.groupDisconnectLM, ((bool)(resources.GetObject("groupDisconnectLM.ShowHelp"))));
            this.groupDisconnectLM.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.checkFloorOpen, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.checkFloorLock, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.VeldadexEShelpProvider.SetShowHelp(this.tableLayoutPanel3, ((bool)(resources.GetObject("tableLayoutPanel3.ShowHelp"))));
            // 
            // checkFloorOpen
            // 
            resources.ApplyResources(this.checkFloorOpen, "checkFloorOpen");
            this.checkFloorOpen.Name = "checkFloorOpen";
            this.checkFloorOpen.ReadOnlyProperty = false;
            this.VeldadexEShelpProvider.SetShowHelp(this.checkFloorOpen, ((bool)(resources.GetObject("checkFloorOpen.ShowHelp"))));
            this.checkFloorOpen.UseVisualStyleBackColor = true;
            this.checkFloorOpen.CheckedChanged += new System.EventHandler(this.checkFloorOpen_CheckedChanged);
            // 
            // checkFloorLock
            // 
            resources.ApplyResources(this.checkFloorLock, "checkFloorLock");
            this.checkFloorLock.Name = "checkFloorLock";
            this.checkFloorLock.ReadOnlyProperty = false;
            this.VeldadexEShelpProvider.SetShowHelp(this.checkFloorLock, ((bool)(resources.GetObject("checkFloorLock.ShowHelp"))));
            this.checkFloorLock.CheckedChanged += new System.EventHandler(this.checkFloorLock_CheckedChanged);
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.lblDisconnectGLM, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.selectionControlDisconnectGLM, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.VeldadexEShelpProvider.SetShowHelp(this.tableLayoutPanel2, ((bool)(resources.GetObject("tableLayoutPanel2.ShowHelp"))));
            // 
            // lblDisconnectGLM
            // 
            resources.ApplyResources(this.lblDisconnectGLM, "lblDisconnectGLM");
            this.lblDisconnectGLM.Name = "lblDisconnectGLM";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblDisconnectGLM, ((bool)(resources.GetObject("lblDisconnectGLM.ShowHelp"))));
            // 
            // selectionControlDisconnectGLM
            // 
            resources.ApplyResources(this.selectionControlDisconnectGLM, "selectionControlDisconnectGLM");
            this.selectionControlDisconnectGLM.ClientComp = null;
            this.selectionControlDisconnectGLM.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "GlobalDisconnectedLandingMatrixName", true));
            this.selectionControlDisconnectGLM.DisableNewOption = false;
            this.selectionControlDisconnectGLM.EnableGroupToolbar = true;
            this.selectionControlDisconnectGLM.GlobalOnlyOverride = false;
            this.selectionControlDisconnectGLM.GroupsEnabled = false;
            this.selectionControlDisconnectGLM.GroupWhereClause = null;
            this.selectionControlDisconnectGLM.Info = null;
            this.selectionControlDisconnectGLM.Name = "selectionControlDisconnectGLM";
            this.selectionControlDisconnectGLM.ObjectCountThreshold = 2500;
            this.selectionControlDisconnectGLM.ObjectsEnabled = true;
            this.selectionControlDisconnectGLM.ReadOnly = false;
            this.selectionControlDisconnectGLM.SelectionColumns = null;
            this.VeldadexEShelpProvider.SetShowHelp(this.selectionControlDisconnectGLM, ((bool)(resources.GetObject("selectionControlDisconnectGLM.ShowHelp"))));
            this.selectionControlDisconnectGLM.StaticDisplayList = null;
            this.selectionControlDisconnectGLM.ValidPropertyList = new string[0];
            this.selectionControlDisconnectGLM.WhereClause = "Template=0";
            this.selectionControlDisconnectGLM.AcceptHandler += new System.EventHandler(this.selectionControlDisconnectGLM_AcceptHandler);
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.chkSendToDOP, 1, 4);
            this.tableLayoutPanel5.Controls.Add(this.lblNoOfFloors, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.chkSendToCOP, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.lblGroupId, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.txtGroupId, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.numForFloors, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.txtPolltime, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.lblPollTime, 0, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.VeldadexEShelpProvider.SetShowHelp(this.tableLayoutPanel5, ((bool)(resources.GetObject("tableLayoutPanel5.ShowHelp"))));
            // 
            // chkSendToDOP
            // 
            resources.ApplyResources(this.chkSendToDOP, "chkSendToDOP");
            this.chkSendToDOP.Name = "chkSendToDOP";
            this.chkSendToDOP.ReadOnlyProperty = false;
            this.VeldadexEShelpProvider.SetShowHelp(this.chkSendToDOP, ((bool)(resources.GetObject("chkSendToDOP.ShowHelp"))));
            // 
            // lblNoOfFloors
            // 
            resources.ApplyResources(this.lblNoOfFloors, "lblNoOfFloors");
            this.lblNoOfFloors.Name = "lblNoOfFloors";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblNoOfFloors, ((bool)(resources.GetObject("lblNoOfFloors.ShowHelp"))));
            // 
            // chkSendToCOP
            // 
            resources.ApplyResources(this.chkSendToCOP, "chkSendToCOP");
            this.chkSendToCOP.Name = "chkSendToCOP";
            this.chkSendToCOP.ReadOnlyProperty = false;
            this.VeldadexEShelpProvider.SetShowHelp(this.chkSendToCOP, ((bool)(resources.GetObject("chkSendToCOP.ShowHelp"))));
            this.chkSendToCOP.UseVisualStyleBackColor = true;
            // 
            // lblGroupId
            // 
            resources.ApplyResources(this.lblGroupId, "lblGroupId");
            this.lblGroupId.Name = "lblGroupId";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblGroupId, ((bool)(resources.GetObject("lblGroupId.ShowHelp"))));
            // 
            // txtGroupId
            // 
            resources.ApplyResources(this.txtGroupId, "txtGroupId");
            this.txtGroupId.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "GroupID", true));
            this.txtGroupId.Name = "txtGroupId";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtGroupId, ((bool)(resources.GetObject("txtGroupId.ShowHelp"))));
            // 
            // numForFloors
            // 
            resources.ApplyResources(this.numForFloors, "numForFloors");
            this.numForFloors.ControlChanged = true;
            this.numForFloors.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.VeldadexESbindingSource, "NumberOfFloors", true));
            this.numForFloors.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.numForFloors.Minimum = new decimal(new int[] {
            -2147483648,
            0,
            0,
            -2147483648});
            this.numForFloors.Name = "numForFloors";
            this.VeldadexEShelpProvider.SetShowHelp(this.numForFloors, ((bool)(resources.GetObject("numForFloors.ShowHelp"))));
            // 
            // txtPolltime
            // 
            resources.ApplyResources(this.txtPolltime, "txtPolltime");
            this.txtPolltime.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "PollTime", true));
            this.txtPolltime.Name = "txtPolltime";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtPolltime, ((bool)(resources.GetObject("txtPolltime.ShowHelp"))));
            // 
            // lblPollTime
            // 
            resources.ApplyResources(this.lblPollTime, "lblPollTime");
            this.lblPollTime.Name = "lblPollTime";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblPollTime, ((bool)(resources.GetObject("lblPollTime.ShowHelp"))));
            // 
            // tabMaskPage
            // 
            this.tabMaskPage.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.tabMaskPage, "tabMaskPage");
            this.tabMaskPage.Name = "tabMaskPage";
            this.VeldadexEShelpProvider.SetShowHelp(this.tabMaskPage, ((bool)(resources.GetObject("tabMaskPage.ShowHelp"))));
            this.tabMaskPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblServerIPAddress, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblEIPAddress, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblDIPAddress, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblCIPAddress, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblBackupIPAddress, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtServerEIPAddress, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.txtBackupIPAddress, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtServerIPAddress, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtServerCIPAddress, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtServerDIPAddress, 1, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.VeldadexEShelpProvider.SetShowHelp(this.tableLayoutPanel1, ((bool)(resources.GetObject("tableLayoutPanel1.ShowHelp"))));
            // 
            // lblServerIPAddress
            // 
            resources.ApplyResources(this.lblServerIPAddress, "lblServerIPAddress");
            this.lblServerIPAddress.Name = "lblServerIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblServerIPAddress, ((bool)(resources.GetObject("lblServerIPAddress.ShowHelp"))));
            // 
            // lblEIPAddress
            // 
            resources.ApplyResources(this.lblEIPAddress, "lblEIPAddress");
            this.lblEIPAddress.Name = "lblEIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblEIPAddress, ((bool)(resources.GetObject("lblEIPAddress.ShowHelp"))));
            // 
            // lblDIPAddress
            // 
            resources.ApplyResources(this.lblDIPAddress, "lblDIPAddress");
            this.lblDIPAddress.Name = "lblDIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblDIPAddress, ((bool)(resources.GetObject("lblDIPAddress.ShowHelp"))));
            // 
            // lblCIPAddress
            // 
            resources.ApplyResources(this.lblCIPAddress, "lblCIPAddress");
            this.lblCIPAddress.Name = "lblCIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblCIPAddress, ((bool)(resources.GetObject("lblCIPAddress.ShowHelp"))));
            // 
            // lblBackupIPAddress
            // 
            resources.ApplyResources(this.lblBackupIPAddress, "lblBackupIPAddress");
            this.lblBackupIPAddress.Name = "lblBackupIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblBackupIPAddress, ((bool)(resources.GetObject("lblBackupIPAddress.ShowHelp"))));
            // 
            // txtServerEIPAddress
            // 
            resources.ApplyResources(this.txtServerEIPAddress, "txtServerEIPAddress");
            this.txtServerEIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerEELIIPAddress", true));
            this.txtServerEIPAddress.Name = "txtServerEIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtServerEIPAddress, ((bool)(resources.GetObject("txtServerEIPAddress.ShowHelp"))));
            this.txtServerEIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateIPAddress_KeyPress);
            // 
            // txtBackupIPAddress
            // 
            resources.ApplyResources(this.txtBackupIPAddress, "txtBackupIPAddress");
            this.txtBackupIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "BackupIPAddress", true));
            this.txtBackupIPAddress.Name = "txtBackupIPAddress";
            this.txtBackupIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateIPAddress_KeyPress);
            // 
            // txtServerIPAddress
            // 
            resources.ApplyResources(this.txtServerIPAddress, "txtServerIPAddress");
            this.txtServerIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerIPAddress", true));
            this.txtServerIPAddress.Name = "txtServerIPAddress";
            this.txtServerIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateIPAddress_KeyPress);
            // 
            // txtServerCIPAddress
            // 
            resources.ApplyResources(this.txtServerCIPAddress, "txtServerCIPAddress");
            this.txtServerCIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerCELIIPAddress", true));
            this.txtServerCIPAddress.Name = "txtServerCIPAddress";
            this.txtServerCIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateIPAddress_KeyPress);
            // 
            // txtServerDIPAddress
            // 
            resources.ApplyResources(this.txtServerDIPAddress, "txtServerDIPAddress");
            this.txtServerDIPAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerDELIIPAddress", true));
            this.txtServerDIPAddress.Name = "txtServerDIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtServerDIPAddress, ((bool)(resources.GetObject("txtServerDIPAddress.ShowHelp"))));
            this.txtServerDIPAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ValidateIPAddress_KeyPress);
            // 
            // tabLandingPage
            // 
            this.tabLandingPage.Controls.Add(this.dataGridViewFloorMapping);
            resources.ApplyResources(this.tabLandingPage, "tabLandingPage");
            this.tabLandingPage.Name = "tabLandingPage";
            this.VeldadexEShelpProvider.SetShowHelp(this.tabLandingPage, ((bool)(resources.GetObject("tabLandingPage.ShowHelp"))));
            this.tabLandingPage.UseVisualStyleBackColor = true;
            // 
            // dataGridViewFloorMapping
            // 
            this.dataGridViewFloorMapping.AllowUserToAddRows = false;
            this.dataGridViewFloorMapping.AllowUserToCleanCell = false;
            this.dataGridViewFloorMapping.AllowUserToDeleteRows = false;
            this.dataGridViewFloorMapping.AllowUserToResizeColumns = false;
            this.dataGridViewFloorMapping.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewFloorMapping.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewFloorMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewFloorMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.grdClmnLandingIndex,
            this.grdClmnLandingName});
            this.dataGridViewFloorMapping.ControlChanged = true;
            resources.ApplyResources(this.dataGridViewFloorMapping, "dataGridViewFloorMapping");
            this.dataGridViewFloorMapping.Name = "dataGridViewFloorMapping";
            this.VeldadexEShelpProvider.SetShowHelp(this.dataGridViewFloorMapping, ((bool)(resources.GetObject("dataGridViewFloorMapping.ShowHelp"))));
            // 
            // grdClmnLandingIndex
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdClmnLandingIndex.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.grdClmnLandingIndex, "grdClmnLandingIndex");
            this.grdClmnLandingIndex.MaxInputLength = 40;
            this.grdClmnLandingIndex.Name = "grdClmnLandingIndex";
            this.grdClmnLandingIndex.ReadOnly = true;
            this.grdClmnLandingIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // grdClmnLandingName
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdClmnLandingName.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.grdClmnLandingName, "grdClmnLandingName");
            this.grdClmnLandingName.MaxInputLength = 40;
            this.grdClmnLandingName.Name = "grdClmnLandingName";
            this.grdClmnLandingName.ReadOnly = true;
            this.grdClmnLandingName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabTriggerPage
            // 
            this.tabTriggerPage.Controls.Add(this.groupBoxTriggers);
            resources.ApplyResources(this.tabTriggerPage, "tabTriggerPage");
            this.tabTriggerPage.Name = "tabTriggerPage";
            this.VeldadexEShelpProvider.SetShowHelp(this.tabTriggerPage, ((bool)(resources.GetObject("tabTriggerPage.ShowHelp"))));
            this.tabTriggerPage.UseVisualStyleBackColor = true;
            // 
            // groupBoxTriggers
            // 
            this.groupBoxTriggers.ExtValue = ((long)(0));
            resources.ApplyResources(this.groupBoxTriggers, "groupBoxTriggers");
            this.groupBoxTriggers.Name = "groupBoxTriggers";
            this.VeldadexEShelpProvider.SetShowHelp(this.groupBoxTriggers, ((bool)(resources.GetObject("groupBoxTriggers.ShowHelp"))));
            this.groupBoxTriggers.TabStop = false;
            // 
            // tabStatusPage
            // 
            this.tabStatusPage.Controls.Add(this.tableLayoutPanel4);
            this.tabStatusPage.Controls.Add(this.grpELI);
            resources.ApplyResources(this.tabStatusPage, "tabStatusPage");
            this.tabStatusPage.Name = "tabStatusPage";
            this.VeldadexEShelpProvider.SetShowHelp(this.tabStatusPage, ((bool)(resources.GetObject("tabStatusPage.ShowHelp"))));
            this.tabStatusPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.txtEDAOnlineStatus, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.txtEDABackupOnlineStatus, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.lblRCGIFCommStatus, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblELICommStatus, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblServers, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.txtOnlineStatus, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblMasterIPAddress, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.txtBackupOnlineStatus, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.lblOnlineStatus, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.txtEDAEOnlineStatus, 2, 5);
            this.tableLayoutPanel4.Controls.Add(this.txtEDADOnlineStatus, 2, 4);
            this.tableLayoutPanel4.Controls.Add(this.txtEDACOnlineStatus, 2, 3);
            this.tableLayoutPanel4.Controls.Add(this.lblConlineStatus, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.lblDonlineStatus, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.lblEonlineStatus, 0, 5);
            this.tableLayoutPanel4.Controls.Add(this.txtCOnlineStatus, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.txtDOnlineStatus, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.txtEOnlineStatus, 1, 5);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.VeldadexEShelpProvider.SetShowHelp(this.tableLayoutPanel4, ((bool)(resources.GetObject("tableLayoutPanel4.ShowHelp"))));
            // 
            // txtEDAOnlineStatus
            // 
            resources.ApplyResources(this.txtEDAOnlineStatus, "txtEDAOnlineStatus");
            this.txtEDAOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "EDAPrimaryCommunicationStatus", true));
            this.txtEDAOnlineStatus.Name = "txtEDAOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtEDAOnlineStatus, ((bool)(resources.GetObject("txtEDAOnlineStatus.ShowHelp"))));
            // 
            // txtEDABackupOnlineStatus
            // 
            resources.ApplyResources(this.txtEDABackupOnlineStatus, "txtEDABackupOnlineStatus");
            this.txtEDABackupOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "EDABackupCommunicationStatus", true));
            this.txtEDABackupOnlineStatus.Name = "txtEDABackupOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtEDABackupOnlineStatus, ((bool)(resources.GetObject("txtEDABackupOnlineStatus.ShowHelp"))));
            // 
            // lblRCGIFCommStatus
            // 
            resources.ApplyResources(this.lblRCGIFCommStatus, "lblRCGIFCommStatus");
            this.lblRCGIFCommStatus.Name = "lblRCGIFCommStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblRCGIFCommStatus, ((bool)(resources.GetObject("lblRCGIFCommStatus.ShowHelp"))));
            // 
            // lblELICommStatus
            // 
            resources.ApplyResources(this.lblELICommStatus, "lblELICommStatus");
            this.lblELICommStatus.Name = "lblELICommStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblELICommStatus, ((bool)(resources.GetObject("lblELICommStatus.ShowHelp"))));
            // 
            // lblServers
            // 
            resources.ApplyResources(this.lblServers, "lblServers");
            this.lblServers.Name = "lblServers";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblServers, ((bool)(resources.GetObject("lblServers.ShowHelp"))));
            // 
            // txtOnlineStatus
            // 
            resources.ApplyResources(this.txtOnlineStatus, "txtOnlineStatus");
            this.txtOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "CommunicationStatus", true));
            this.txtOnlineStatus.Name = "txtOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtOnlineStatus, ((bool)(resources.GetObject("txtOnlineStatus.ShowHelp"))));
            // 
            // lblMasterIPAddress
            // 
            resources.ApplyResources(this.lblMasterIPAddress, "lblMasterIPAddress");
            this.lblMasterIPAddress.Name = "lblMasterIPAddress";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblMasterIPAddress, ((bool)(resources.GetObject("lblMasterIPAddress.ShowHelp"))));
            // 
            // txtBackupOnlineStatus
            // 
            resources.ApplyResources(this.txtBackupOnlineStatus, "txtBackupOnlineStatus");
            this.txtBackupOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "BackupCommunicationStatus", true));
            this.txtBackupOnlineStatus.Name = "txtBackupOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtBackupOnlineStatus, ((bool)(resources.GetObject("txtBackupOnlineStatus.ShowHelp"))));
            // 
            // lblOnlineStatus
            // 
            resources.ApplyResources(this.lblOnlineStatus, "lblOnlineStatus");
            this.lblOnlineStatus.Name = "lblOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblOnlineStatus, ((bool)(resources.GetObject("lblOnlineStatus.ShowHelp"))));
            // 
            // txtEDAEOnlineStatus
            // 
            resources.ApplyResources(this.txtEDAEOnlineStatus, "txtEDAEOnlineStatus");
            this.txtEDAEOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerEDAECommStatus", true));
            this.txtEDAEOnlineStatus.Name = "txtEDAEOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtEDAEOnlineStatus, ((bool)(resources.GetObject("txtEDAEOnlineStatus.ShowHelp"))));
            // 
            // txtEDADOnlineStatus
            // 
            resources.ApplyResources(this.txtEDADOnlineStatus, "txtEDADOnlineStatus");
            this.txtEDADOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerEDADCommStatus", true));
            this.txtEDADOnlineStatus.Name = "txtEDADOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtEDADOnlineStatus, ((bool)(resources.GetObject("txtEDADOnlineStatus.ShowHelp"))));
            // 
            // txtEDACOnlineStatus
            // 
            resources.ApplyResources(this.txtEDACOnlineStatus, "txtEDACOnlineStatus");
            this.txtEDACOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerEDACCommStatus", true));
            this.txtEDACOnlineStatus.Name = "txtEDACOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtEDACOnlineStatus, ((bool)(resources.GetObject("txtEDACOnlineStatus.ShowHelp"))));
            // 
            // lblConlineStatus
            // 
            resources.ApplyResources(this.lblConlineStatus, "lblConlineStatus");
            this.lblConlineStatus.Name = "lblConlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblConlineStatus, ((bool)(resources.GetObject("lblConlineStatus.ShowHelp"))));
            // 
            // lblDonlineStatus
            // 
            resources.ApplyResources(this.lblDonlineStatus, "lblDonlineStatus");
            this.lblDonlineStatus.Name = "lblDonlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblDonlineStatus, ((bool)(resources.GetObject("lblDonlineStatus.ShowHelp"))));
            // 
            // lblEonlineStatus
            // 
            resources.ApplyResources(this.lblEonlineStatus, "lblEonlineStatus");
            this.lblEonlineStatus.Name = "lblEonlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblEonlineStatus, ((bool)(resources.GetObject("lblEonlineStatus.ShowHelp"))));
            // 
            // txtCOnlineStatus
            // 
            resources.ApplyResources(this.txtCOnlineStatus, "txtCOnlineStatus");
            this.txtCOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerCELICommStatus", true));
            this.txtCOnlineStatus.Name = "txtCOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtCOnlineStatus, ((bool)(resources.GetObject("txtCOnlineStatus.ShowHelp"))));
            // 
            // txtDOnlineStatus
            // 
            resources.ApplyResources(this.txtDOnlineStatus, "txtDOnlineStatus");
            this.txtDOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerDELICommStatus", true));
            this.txtDOnlineStatus.Name = "txtDOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtDOnlineStatus, ((bool)(resources.GetObject("txtDOnlineStatus.ShowHelp"))));
            // 
            // txtEOnlineStatus
            // 
            resources.ApplyResources(this.txtEOnlineStatus, "txtEOnlineStatus");
            this.txtEOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ServerEELICommStatus", true));
            this.txtEOnlineStatus.Name = "txtEOnlineStatus";
            this.VeldadexEShelpProvider.SetShowHelp(this.txtEOnlineStatus, ((bool)(resources.GetObject("txtEOnlineStatus.ShowHelp"))));
            // 
            // grpELI
            // 
            resources.ApplyResources(this.grpELI, "grpELI");
            this.grpELI.Name = "grpELI";
            this.VeldadexEShelpProvider.SetShowHelp(this.grpELI, ((bool)(resources.GetObject("grpELI.ShowHelp"))));
            this.grpELI.TabStop = false;
            // 
            // tabOverride
            // 
            this.tabOverride.Controls.Add(this.tableLayoutPanel7);
            resources.ApplyResources(this.tabOverride, "tabOverride");
            this.tabOverride.Name = "tabOverride";
            this.VeldadexEShelpProvider.SetShowHelp(this.tabOverride, ((bool)(resources.GetObject("tabOverride.ShowHelp"))));
            this.tabOverride.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.selectionControlPersonal, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblEG, 0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.VeldadexEShelpProvider.SetShowHelp(this.tableLayoutPanel7, ((bool)(resources.GetObject("tableLayoutPanel7.ShowHelp"))));
            // 
            // selectionControlPersonal
            // 
            resources.ApplyResources(this.selectionControlPersonal, "selectionControlPersonal");
            this.selectionControlPersonal.ClientComp = null;
            this.selectionControlPersonal.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexESbindingSource, "ExemptionGroupName", true));
            this.selectionControlPersonal.DisableNewOption = false;
            this.selectionControlPersonal.EnableGroupToolbar = true;
            this.selectionControlPersonal.GlobalOnlyOverride = false;
            this.selectionControlPersonal.GroupsEnabled = false;
            this.selectionControlPersonal.GroupWhereClause = null;
            this.selectionControlPersonal.Info = null;
            this.selectionControlPersonal.Name = "selectionControlPersonal";
            this.selectionControlPersonal.ObjectCountThreshold = 2500;
            this.selectionControlPersonal.ObjectsEnabled = true;
            this.selectionControlPersonal.ReadOnly = false;
            this.selectionControlPersonal.SelectionColumns = null;
            this.VeldadexEShelpProvider.SetShowHelp(this.selectionControlPersonal, ((bool)(resources.GetObject("selectionControlPersonal.ShowHelp"))));
            this.selectionControlPersonal.StaticDisplayList = null;
            this.selectionControlPersonal.ValidPropertyList = new string[0];
            this.selectionControlPersonal.WhereClause = "Template=0";
            // 
            // lblEG
            // 
            resources.ApplyResources(this.lblEG, "lblEG");
            this.lblEG.Name = "lblEG";
            this.VeldadexEShelpProvider.SetShowHelp(this.lblEG, ((bool)(resources.GetObject("lblEG.ShowHelp"))));
            // 
            // VeldadexESerrorProvider
            // 
            this.VeldadexESerrorProvider.ContainerControl = this;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabES);
            this.Name = "VeldadexESEditor";
            this.VeldadexEShelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.VeldadexESEditor_Load);
            this.tabES.ResumeLayout(false);
            this.tabGeneralPage.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexESbindingSource)).EndInit();
            this.groupDisconnectLM.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numForFloors)).EndInit();
            this.tabMaskPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabLandingPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFloorMapping)).EndInit();
            this.tabTriggerPage.ResumeLayout(false);
            this.tabStatusPage.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tabOverride.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexESerrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        private TabControl tabES;
        private TabPage tabGeneralPage;
        private TabPage tabTriggerPage;
        private TabPage tabStatusPage;
        private Label lblOnlineStatus;
        private TabPage tabLandingPage;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewFloorMapping;
        private DataGridViewTextBoxColumn grdClmnLandingIndex;
        private DataGridViewTextBoxColumn grdClmnLandingName;
        private BindingSource VeldadexESbindingSource;
        private ErrorProvider VeldadexESerrorProvider;
        private ToolTip VeldadexEStoolTip;
        private HelpProvider VeldadexEShelpProvider;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel5;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtGroupId;
        private Label lblGroupId;
        private Label lblMasterIPAddress;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtOnlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtBackupOnlineStatus;
        private System.Windows.Forms.GroupBox grpELI;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEDAOnlineStatus;//EDA workgroup
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEDABackupOnlineStatus;//EDA workgroup
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBoxTriggers;
        private TabPage tabOverride;
        private TableLayoutPanel tableLayoutPanel7;
        private SelectionControl selectionControlPersonal;
        private Label lblEG;
        private Label lblNoOfFloors;
        private TabPage tabMaskPage;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown numForFloors;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtPolltime;
        private Label lblPollTime;
        private TableLayoutPanel tableLayoutPanel1;
        private Label lblServerIPAddress;
        private Label lblBackupIPAddress;
        private System.Windows.Forms.TextBox txtServerEIPAddress;
        private System.Windows.Forms.TextBox txtBackupIPAddress;
        private System.Windows.Forms.TextBox txtServerIPAddress;
        private System.Windows.Forms.TextBox txtServerCIPAddress;
        private System.Windows.Forms.TextBox txtServerDIPAddress;
        private Label lblCIPAddress;
        private Label lblDIPAddress;
        private Label lblEIPAddress;
        private Label lblConlineStatus;
        private Label lblDonlineStatus;
        private Label lblEonlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtCOnlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtDOnlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEOnlineStatus;
        private Label lblServers;
        private Label lblELICommStatus;
        private Label lblRCGIFCommStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEDACOnlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEDADOnlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEDAEOnlineStatus;
        private TableLayoutPanel tableLayoutPanel8;
        private Label lblGlobalLandingMatrix;
        private SelectionControl selectionControlGlobalLandingMatrix;
        private System.Windows.Forms.GroupBox groupDisconnectLM;
        private TableLayoutPanel tableLayoutPanel3;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox checkFloorOpen;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox checkFloorLock;
        private TableLayoutPanel tableLayoutPanel2;
        private Label lblDisconnectGLM;
        private SelectionControl selectionControlDisconnectGLM;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox chkSendToDOP;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox chkSendToCOP;
    }
}
