using ControlLibrary = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    partial class BelreRenKioskEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelreRenKioskEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControlKiosk = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtElevatorSystemID = new ControlLibrary.TextBox();
            this.lblElevatorSystemID = new System.Windows.Forms.Label();
            this.lblLandingID = new System.Windows.Forms.Label();
            this.txtLandingID = new ControlLibrary.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblDoorName = new System.Windows.Forms.Label();
            this.selectionControlDoorName = new ControlLibrary.SelectionControl();
            this.TKKioskbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblDefaultLandingMatrix = new System.Windows.Forms.Label();
            this.selectionControlDefaultLandingMatrix = new ControlLibrary.SelectionControl();
            this.groupBoxKioskID = new ControlLibrary.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.lblGroupID = new System.Windows.Forms.Label();
            this.lblLandingIndex = new System.Windows.Forms.Label();
            this.lblFloorIndex = new System.Windows.Forms.Label();
            this.lblSide = new System.Windows.Forms.Label();
            this.cmbSide = new ControlLibrary.ComboBox();
            this.txtKioskID3 = new ControlLibrary.TextBox();
            this.txtKioskID2 = new ControlLibrary.TextBox();
            this.txtKioskID1 = new ControlLibrary.TextBox();
            this.groupBoxScheduleLandingMap = new ControlLibrary.GroupBox();
            this.dataGridViewScheduleLandingMap = new ControlLibrary.DataGridView();
            this.ColumnLandingIndex = new ControlLibrary.DataGridViewSelectionColumn();
            this.ColumnSchedule = new ControlLibrary.DataGridViewSelectionColumn();
            this.toolStripDRATENEXFloorMap = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddScheduleLanding = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveScheduleLanding = new System.Windows.Forms.ToolStripButton();
            this.tabPageScheduledMode = new System.Windows.Forms.TabPage();
            this.groupBoxOpMdoeSchedule = new ControlLibrary.GroupBox();
            this.dataGridViewOpModeSchedule = new ControlLibrary.DataGridView();
            this.dataGridViewOpModeComboBox = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewScheduleSelectionColumn = new ControlLibrary.DataGridViewSelectionColumn();
            this.toolStripOpModeSchedule = new System.Windows.Forms.ToolStrip();
            this.OpModeScheduleAdd = new System.Windows.Forms.ToolStripButton();
            this.OpModeScheduleDelete = new System.Windows.Forms.ToolStripButton();
            this.tabTriggerPage = new System.Windows.Forms.TabPage();
            this.groupBoxTriggers = new ControlLibrary.GroupBox();
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.txtStatus = new ControlLibrary.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.tabPageClearanceMap = new System.Windows.Forms.TabPage();
            this.groupBox2 = new ControlLibrary.GroupBox();
            this.dataGridViewClearances = new ControlLibrary.DataGridView();
            this.dataGridViewClearanceMapSelectionColumn = new ControlLibrary.DataGridViewSelectionColumn();
            this.dataGridColumnScheduleClearance = new ControlLibrary.DataGridViewSelectionColumn();
            this.toolStripClearances = new System.Windows.Forms.ToolStrip();
            this.ClearanceMapbtnAdd = new System.Windows.Forms.ToolStripButton();
            this.ClearanceMapbtnRemove = new System.Windows.Forms.ToolStripButton();
            this.TKKiosktoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TKKioskerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TKKioskhelpProvider = new System.Windows.Forms.HelpProvider();
            this.TKLandingMatrixScheduleMap = new System.Windows.Forms.BindingSource(this.components);
            this.tabControlKiosk.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKKioskbindingSource)).BeginInit();
            this.groupBoxKioskID.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBoxScheduleLandingMap.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScheduleLandingMap)).BeginInit();
            this.toolStripDRATENEXFloorMap.SuspendLayout();
            this.tabPageScheduledMode.SuspendLayout();
            this.groupBoxOpMdoeSchedule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOpModeSchedule)).BeginInit();
            this.toolStripOpModeSchedule.SuspendLayout();
            this.tabTriggerPage.SuspendLayout();
            this.tabPageStatus.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tabPageClearanceMap.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewClearances)).BeginInit();
            this.toolStripClearances.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKKioskerrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TKLandingMatrixScheduleMap)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlKiosk
            // 
            this.tabControlKiosk.Controls.Add(this.tabPageGeneral);
            this.tabControlKiosk.Controls.Add(this.tabPageScheduledMode);
            this.tabControlKiosk.Controls.Add(this.tabPageClearanceMap);
            this.tabControlKiosk.Controls.Add(this.tabTriggerPage);
            this.tabControlKiosk.Controls.Add(this.tabPageStatus);
            resources.ApplyResources(this.tabControlKiosk, "tabControlKiosk");
            this.tabControlKiosk.Name = "tabControlKiosk";
            this.tabControlKiosk.SelectedIndex = 0;
            this.TKKioskhelpProvider.SetShowHelp(this.tabControlKiosk, ((bool)(resources.GetObject("tabControlKiosk.ShowHelp"))));
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.tableLayoutPanel2);
            this.tabPageGeneral.Controls.Add(this.tableLayoutPanel1);
            this.tabPageGeneral.Controls.Add(this.groupBoxKioskID);
            this.tabPageGeneral.Controls.Add(this.groupBoxScheduleLandingMap);
            resources.ApplyResources(this.tabPageGeneral, "tabPageGeneral");
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.TKKioskhelpProvider.SetShowHelp(this.tabPageGeneral, ((bool)(resources.GetObject("tabPageGeneral.ShowHelp"))));
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.txtElevatorSystemID, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblElevatorSystemID, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblLandingID, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.txtLandingID, 1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.TKKioskhelpProvider.SetShowHelp(this.tableLayoutPanel2, ((bool)(resources.GetObject("tableLayoutPanel2.ShowHelp"))));
            // 
            // txtElevatorSystemID
            // 
            resources.ApplyResources(this.txtElevatorSystemID, "txtElevatorSystemID");
            this.txtElevatorSystemID.Name = "txtElevatorSystemID";
            this.TKKioskhelpProvider.SetShowHelp(this.txtElevatorSystemID, ((bool)(resources.GetObject("txtElevatorSystemID.ShowHelp"))));
            // 
            // lblElevatorSystemID
            // 
            resources.ApplyResources(this.lblElevatorSystemID, "lblElevatorSystemID");
            this.lblElevatorSystemID.Name = "lblElevatorSystemID";
            this.TKKioskhelpProvider.SetShowHelp(this.lblElevatorSystemID, ((bool)(resources.GetObject("lblElevatorSystemID.ShowHelp"))));
            // 
            // lblLandingID
            // 
            resources.ApplyResources(this.lblLandingID, "lblLandingID");
            this.lblLandingID.Name = "lblLandingID";
            // 
            // txtLandingID
            // 
            resources.ApplyResources(this.txtLandingID, "txtLandingID");
            this.txtLandingID.Name = "txtLandingID";
            this.TKKioskhelpProvider.SetShowHelp(this.txtLandingID, ((bool)(resources.GetObject("txtLandingID.ShowHelp"))));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.lblDoorName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.selectionControlDoorName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblDefaultLandingMatrix, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.selectionControlDefaultLandingMatrix, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // lblDoorName
            // 
            resources.ApplyResources(this.lblDoorName, "lblDoorName");
            this.lblDoorName.Name = "lblDoorName";
            // 
            // selectionControlDoorName
            // 
            resources.ApplyResources(this.selectionControlDoorName, "selectionControlDoorName");
            this.selectionControlDoorName.ClientComp = null;
            this.selectionControlDoorName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.TKKioskbindingSource, "DoorName", true));
            this.selectionControlDoorName.DisableNewOption = false;
            this.selectionControlDoorName.EnableGroupToolbar = true;
            this.selectionControlDoorName.GlobalOnlyOverride = false;
            this.selectionControlDoorName.GroupsEnabled = false;
            this.selectionControlDoorName.GroupWhereClause = null;
            this.selectionControlDoorName.Name = "selectionControlDoorName";
            this.selectionControlDoorName.ObjectCountThreshold = 2500;
            this.selectionControlDoorName.ObjectsEnabled = true;
            this.selectionControlDoorName.ReadOnly = false;
            this.selectionControlDoorName.SelectionColumns = null;
            this.TKKioskhelpProvider.SetShowHelp(this.selectionControlDoorName, ((bool)(resources.GetObject("selectionControlDoorName.ShowHelp"))));
            this.selectionControlDoorName.ValidPropertyList = new string[0];
            this.selectionControlDoorName.WhereClause = "Template=0";
            // 
            // lblDefaultLandingMatrix
            // 
            resources.ApplyResources(this.lblDefaultLandingMatrix, "lblDefaultLandingMatrix");
            this.lblDefaultLandingMatrix.Name = "lblDefaultLandingMatrix";
            this.TKKioskhelpProvider.SetShowHelp(this.lblDefaultLandingMatrix, ((bool)(resources.GetObject("lblDefaultLandingMatrix.ShowHelp"))));
            // 
            // selectionControlDefaultLandingMatrix
            // 
            resources.ApplyResources(this.selectionControlDefaultLandingMatrix, "selectionControlDefaultLandingMatrix");
            this.selectionControlDefaultLandingMatrix.ClientComp = null;
            this.selectionControlDefaultLandingMatrix.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.TKKioskbindingSource, "DefaultLandingMatrixName", true));
            this.selectionControlDefaultLandingMatrix.DisableNewOption = false;
            this.selectionControlDefaultLandingMatrix.EnableGroupToolbar = true;
            this.selectionControlDefaultLandingMatrix.GlobalOnlyOverride = false;
            this.selectionControlDefaultLandingMatrix.GroupsEnabled = false;
            this.selectionControlDefaultLandingMatrix.GroupWhereClause = null;
            this.selectionControlDefaultLandingMatrix.Name = "selectionControlDefaultLandingMatrix";
            this.selectionControlDefaultLandingMatrix.ObjectCountThreshold = 2500;
            this.selectionControlDefaultLandingMatrix.ObjectsEnabled = true;
            this.selectionControlDefaultLandingMatrix.ReadOnly = false;
            this.selectionControlDefaultLandingMatrix.SelectionColumns = null;
            this.TKKioskhelpProvider.SetShowHelp(this.selectionControlDefaultLandingMatrix, ((bool)(resources.GetObject("selectionControlDefaultLandingMatrix.ShowHelp"))));
            this.selectionControlDefaultLandingMatrix.ValidPropertyList = new string[0];
            this.selectionControlDefaultLandingMatrix.WhereClause = "Template=0";
            // 
            // groupBoxKioskID
            // 
            this.groupBoxKioskID.Controls.Add(this.tableLayoutPanel3);
            this.groupBoxKioskID.ExtValue = 0L;
            resources.ApplyResources(this.groupBoxKioskID, "groupBoxKioskID");
            this.groupBoxKioskID.Name = "groupBoxKioskID";
            this.TKKioskhelpProvider.SetShowHelp(this.groupBoxKioskID, ((bool)(resources.GetObject("groupBoxKioskID.ShowHelp"))));
            this.groupBoxKioskID.TabStop = false;
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.lblGroupID, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.lblLandingIndex, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblFloorIndex, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblSide, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.cmbSide, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.txtKioskID3, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.txtKioskID2, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.txtKioskID1, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // lblGroupID
            // 
            resources.ApplyResources(this.lblGroupID, "lblGroupID");
            this.lblGroupID.Name = "lblGroupID";
            // 
            // lblLandingIndex
            // 
            resources.ApplyResources(this.lblLandingIndex, "lblLandingIndex");
            this.lblLandingIndex.Name = "lblLandingIndex";
            // 
            // lblFloorIndex
            // 
            resources.ApplyResources(this.lblFloorIndex, "lblFloorIndex");
            this.lblFloorIndex.Name = "lblFloorIndex";
            // 
            // lblSide
            // 
            resources.ApplyResources(this.lblSide, "lblSide");
            this.lblSide.Name = "lblSide";
            // 
            // cmbSide
            // 
            resources.ApplyResources(this.cmbSide, "cmbSide");
            this.cmbSide.AutoSetDropDownWidth = true;
            this.cmbSide.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSide.FormattingEnabled = true;
            this.cmbSide.Name = "cmbSide";
            this.cmbSide.ProgressiveType = false;
            // 
            // txtKioskID3
            // 
            resources.ApplyResources(this.txtKioskID3, "txtKioskID3");
            this.txtKioskID3.Name = "txtKioskID3";
            this.TKKioskhelpProvider.SetShowHelp(this.txtKioskID3, ((bool)(resources.GetObject("txtKioskID3.ShowHelp"))));
            // 
            // txtKioskID2
            // 
            resources.ApplyResources(this.txtKioskID2, "txtKioskID2");
            this.txtKioskID2.Name = "txtKioskID2";
            this.TKKioskhelpProvider.SetShowHelp(this.txtKioskID2, ((bool)(resources.GetObject("txtKioskID2.ShowHelp"))));
            // 
            // txtKioskID1
            // 
            resources.ApplyResources(this.txtKioskID1, "txtKioskID1");
            this.txtKioskID1.Name = "txtKioskID1";
            this.TKKioskhelpProvider.SetShowHelp(this.txtKioskID1, ((bool)(resources.GetObject("txtKioskID1.ShowHelp"))));
            // 
            // groupBoxScheduleLandingMap
            // 
            this.groupBoxScheduleLandingMap.Controls.Add(this.dataGridViewScheduleLandingMap);
            this.groupBoxScheduleLandingMap.Controls.Add(this.toolStripDRATENEXFloorMap);
            this.groupBoxScheduleLandingMap.ExtValue = 0L;
            resources.ApplyResources(this.groupBoxScheduleLandingMap, "groupBoxScheduleLandingMap");
            this.groupBoxScheduleLandingMap.Name = "groupBoxScheduleLandingMap";
            this.TKKioskhelpProvider.SetShowHelp(this.groupBoxScheduleLandingMap, ((bool)(resources.GetObject("groupBoxScheduleLandingMap.ShowHelp"))));
            this.groupBoxScheduleLandingMap.TabStop = false;
            // 
            // dataGridViewScheduleLandingMap
            // 
            this.dataGridViewScheduleLandingMap.AllowUserToAddRows = false;
            this.dataGridViewScheduleLandingMap.AllowUserToDeleteRows = false;
            this.dataGridViewScheduleLandingMap.AllowUserToResizeRows = false;
            this.dataGridViewScheduleLandingMap.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewScheduleLandingMap.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnLandingIndex,
            this.ColumnSchedule});
            this.dataGridViewScheduleLandingMap.ControlChanged = true;
            resources.ApplyResources(this.dataGridViewScheduleLandingMap, "dataGridViewScheduleLandingMap");
            this.dataGridViewScheduleLandingMap.Name = "dataGridViewScheduleLandingMap";
            this.TKKioskhelpProvider.SetShowHelp(this.dataGridViewScheduleLandingMap, ((bool)(resources.GetObject("dataGridViewScheduleLandingMap.ShowHelp"))));
            this.TKKiosktoolTip.SetToolTip(this.dataGridViewScheduleLandingMap, resources.GetString("dataGridViewScheduleLandingMap.ToolTip"));
            // 
            // ColumnLandingIndex
            // 
            this.ColumnLandingIndex.DialogType = default(ControlLibrary.SelectionControlType);
            this.ColumnLandingIndex.EnableGroupButton = true;
            this.ColumnLandingIndex.EnableNewButton = false;
            this.ColumnLandingIndex.GlobalOnlyOverride = false;
            this.ColumnLandingIndex.GroupWhereClause = "";
            resources.ApplyResources(this.ColumnLandingIndex, "ColumnLandingIndex");
            this.ColumnLandingIndex.IsTemplate = false;
            this.ColumnLandingIndex.LocalOnly = false;
            this.ColumnLandingIndex.Name = "ColumnLandingIndex";
            this.ColumnLandingIndex.NoFilter = false;
            this.ColumnLandingIndex.ObjectType = null;
            this.ColumnLandingIndex.SelectionColumns = null;
            this.ColumnLandingIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnLandingIndex.WhereArgs = null;
            this.ColumnLandingIndex.WhereClause = "Template = 0";
            // 
            // ColumnSchedule
            // 
            this.ColumnSchedule.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnSchedule.DialogType = default(ControlLibrary.SelectionControlType);
            this.ColumnSchedule.EnableGroupButton = true;
            this.ColumnSchedule.EnableNewButton = false;
            this.ColumnSchedule.GlobalOnlyOverride = false;
            this.ColumnSchedule.GroupWhereClause = "";
            resources.ApplyResources(this.ColumnSchedule, "ColumnSchedule");
            this.ColumnSchedule.IsTemplate = false;
            this.ColumnSchedule.LocalOnly = false;
            this.ColumnSchedule.Name = "ColumnSchedule";
            this.ColumnSchedule.NoFilter = false;
            this.ColumnSchedule.ObjectType = null;
            this.ColumnSchedule.SelectionColumns = null;
            this.ColumnSchedule.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ColumnSchedule.WhereArgs = null;
            this.ColumnSchedule.WhereClause = "Template = 0";
            // 
            // toolStripDRATENEXFloorMap
            // 
            this.toolStripDRATENEXFloorMap.BackColor = System.Drawing.Color.Transparent;
            this.toolStripDRATENEXFloorMap.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddScheduleLanding,
            this.toolStripButtonRemoveScheduleLanding});
            resources.ApplyResources(this.toolStripDRATENEXFloorMap, "toolStripDRATENEXFloorMap");
            this.toolStripDRATENEXFloorMap.Name = "toolStripDRATENEXFloorMap";
            // 
            // toolStripButtonAddScheduleLanding
            // 
            this.toolStripButtonAddScheduleLanding.Image = Properties.Resources.Add_ico;
            resources.ApplyResources(this.toolStripButtonAddScheduleLanding, "toolStripButtonAddScheduleLanding");
            this.toolStripButtonAddScheduleLanding.Name = "toolStripButtonAddScheduleLanding";
            this.toolStripButtonAddScheduleLanding.Click += new System.EventHandler(this.toolStripButtonAddScheduleLanding_Click);
            // 
            // toolStripButtonRemoveScheduleLanding
            // 
            this.toolStripButtonRemoveScheduleLanding.Image = Properties.Resources.Remove_ico;
            resources.ApplyResources(this.toolStripButtonRemoveScheduleLanding, "toolStripButtonRemoveScheduleLanding");
            this.toolStripButtonRemoveScheduleLanding.Name = "toolStripButtonRemoveScheduleLanding";
            this.toolStripButtonRemoveScheduleLanding.Click += new System.EventHandler(this.toolStripButtonRemoveScheduleLanding_Click);
            // 
            // tabPageScheduledMode
            // 
            this.tabPageScheduledMode.Controls.Add(this.groupBoxOpMdoeSchedule);
            resources.ApplyResources(this.tabPageScheduledMode, "tabPageScheduledMode");
            this.tabPageScheduledMode.Name = "tabPageScheduledMode";
            this.tabPageScheduledMode.UseVisualStyleBackColor = true;
            // 
            // groupBoxOpMdoeSchedule
            // 
            this.groupBoxOpMdoeSchedule.Controls.Add(this.dataGridViewOpModeSchedule);
            this.groupBoxOpMdoeSchedule.Controls.Add(this.toolStripOpModeSchedule);
            this.groupBoxOpMdoeSchedule.ExtValue = 0L;
            resources.ApplyResources(this.groupBoxOpMdoeSchedule, "groupBoxOpMdoeSchedule");
            this.groupBoxOpMdoeSchedule.Name = "groupBoxOpMdoeSchedule";
            this.TKKioskhelpProvider.SetShowHelp(this.groupBoxOpMdoeSchedule, ((bool)(resources.GetObject("groupBoxOpMdoeSchedule.ShowHelp"))));
            this.groupBoxOpMdoeSchedule.TabStop = false;
            // 
            // dataGridViewOpModeSchedule
            // 
            this.dataGridViewOpModeSchedule.AllowUserToAddRows = false;
            this.dataGridViewOpModeSchedule.AllowUserToDeleteRows = false;
            this.dataGridViewOpModeSchedule.AllowUserToResizeRows = false;
            this.dataGridViewOpModeSchedule.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewOpModeSchedule.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewOpModeComboBox,
            this.dataGridViewScheduleSelectionColumn});
            this.dataGridViewOpModeSchedule.ControlChanged = true;
            resources.ApplyResources(this.dataGridViewOpModeSchedule, "dataGridViewOpModeSchedule");
            this.dataGridViewOpModeSchedule.Name = "dataGridViewOpModeSchedule";
            this.TKKioskhelpProvider.SetShowHelp(this.dataGridViewOpModeSchedule, ((bool)(resources.GetObject("dataGridViewOpModeSchedule.ShowHelp"))));
            this.TKKiosktoolTip.SetToolTip(this.dataGridViewOpModeSchedule, resources.GetString("dataGridViewOpModeSchedule.ToolTip"));
            // 
            // dataGridViewOpModeComboBox
            // 
            this.dataGridViewOpModeComboBox.HeaderText = Properties.Resources.OperationModes;
            resources.ApplyResources(this.dataGridViewOpModeComboBox, "dataGridViewOpModeComboBox");
            this.dataGridViewOpModeComboBox.Name = "dataGridViewOpModeComboBox";
            this.dataGridViewOpModeComboBox.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewOpModeComboBox.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewScheduleSelectionColumn
            // 
            this.dataGridViewScheduleSelectionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewScheduleSelectionColumn.DialogType = default(ControlLibrary.SelectionControlType);
            this.dataGridViewScheduleSelectionColumn.EnableGroupButton = true;
            this.dataGridViewScheduleSelectionColumn.EnableNewButton = false;
            this.dataGridViewScheduleSelectionColumn.FillWeight = 50F;
            this.dataGridViewScheduleSelectionColumn.GlobalOnlyOverride = false;
            this.dataGridViewScheduleSelectionColumn.GroupWhereClause = "";
            this.dataGridViewScheduleSelectionColumn.HeaderText = Properties.Resources.TK_Schedules;
            this.dataGridViewScheduleSelectionColumn.IsTemplate = false;
            this.dataGridViewScheduleSelectionColumn.LocalOnly = false;
            resources.ApplyResources(this.dataGridViewScheduleSelectionColumn, "dataGridViewScheduleSelectionColumn");
            this.dataGridViewScheduleSelectionColumn.Name = "dataGridViewScheduleSelectionColumn";
            this.dataGridViewScheduleSelectionColumn.NoFilter = false;
            this.dataGridViewScheduleSelectionColumn.ObjectType = null;
            this.dataGridViewScheduleSelectionColumn.SelectionColumns = null;
            this.dataGridViewScheduleSelectionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewScheduleSelectionColumn.WhereArgs = null;
            this.dataGridViewScheduleSelectionColumn.WhereClause = "Template = 0";
            // 
            // toolStripOpModeSchedule
            // 
            this.toolStripOpModeSchedule.BackColor = System.Drawing.Color.Transparent;
            this.toolStripOpModeSchedule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpModeScheduleAdd,
            this.OpModeScheduleDelete});
            resources.ApplyResources(this.toolStripOpModeSchedule, "toolStripOpModeSchedule");
            this.toolStripOpModeSchedule.Name = "toolStripOpModeSchedule";
            this.TKKioskhelpProvider.SetShowHelp(this.toolStripOpModeSchedule, ((bool)(resources.GetObject("toolStripOpModeSchedule.ShowHelp"))));
            this.toolStripOpModeSchedule.TabStop = true;
            // 
            // OpModeScheduleAdd
            // 
            this.OpModeScheduleAdd.Image = Properties.Resources.Add_ico;
            resources.ApplyResources(this.OpModeScheduleAdd, "OpModeScheduleAdd");
            this.OpModeScheduleAdd.Name = "OpModeScheduleAdd";
            this.OpModeScheduleAdd.Click += new System.EventHandler(this.OpModeScheduleAdd_Click);
            // 
            // OpModeScheduleDelete
            // 
            this.OpModeScheduleDelete.Image = Properties.Resources.Remove_ico;
            resources.ApplyResources(this.OpModeScheduleDelete, "OpModeScheduleDelete");
            this.OpModeScheduleDelete.Name = "OpModeScheduleDelete";
            this.OpModeScheduleDelete.Click += new System.EventHandler(this.OpModeScheduleDelete_Click);
            // 
            // tabTriggerPage
            // 
            this.tabTriggerPage.Controls.Add(this.groupBoxTriggers);
            resources.ApplyResources(this.tabTriggerPage, "tabTriggerPage");
            this.tabTriggerPage.Name = "tabTriggerPage";
            this.tabTriggerPage.UseVisualStyleBackColor = true;
            // 
            // groupBoxTriggers
            // 
            this.groupBoxTriggers.ExtValue = 0L;
            resources.ApplyResources(this.groupBoxTriggers, "groupBoxTriggers");
            this.groupBoxTriggers.Name = "groupBoxTriggers";
            this.groupBoxTriggers.TabStop = false;
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.tabPageStatus, "tabPageStatus");
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.txtStatus, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblStatus, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // txtStatus
            // 
            resources.ApplyResources(this.txtStatus, "txtStatus");
            this.txtStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.TKKioskbindingSource, "CommunicationStatus", true));
            this.txtStatus.Name = "txtStatus";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // tabPageClearanceMap
            // 
            this.tabPageClearanceMap.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPageClearanceMap, "tabPageClearanceMap");
            this.tabPageClearanceMap.Name = "tabPageClearanceMap";
            this.tabPageClearanceMap.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dataGridViewClearances);
            this.groupBox2.Controls.Add(this.toolStripClearances);
            this.groupBox2.ExtValue = 0L;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.TKKioskhelpProvider.SetShowHelp(this.groupBox2, ((bool)(resources.GetObject("groupBox2.ShowHelp"))));
            this.groupBox2.TabStop = false;
            // 
            // dataGridViewClearances
            // 
            this.dataGridViewClearances.AllowUserToAddRows = false;
            this.dataGridViewClearances.AllowUserToDeleteRows = false;
            this.dataGridViewClearances.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewClearances.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewClearances.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewClearances.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewClearanceMapSelectionColumn,
            this.dataGridColumnScheduleClearance});
            this.dataGridViewClearances.ControlChanged = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewClearances.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewClearances, "dataGridViewClearances");
            this.dataGridViewClearances.Name = "dataGridViewClearances";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewClearances.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.TKKioskhelpProvider.SetShowHelp(this.dataGridViewClearances, ((bool)(resources.GetObject("dataGridViewClearances.ShowHelp"))));
            this.TKKiosktoolTip.SetToolTip(this.dataGridViewClearances, resources.GetString("dataGridViewClearances.ToolTip"));
            // 
            // dataGridViewClearanceMapSelectionColumn
            // 
            this.dataGridViewClearanceMapSelectionColumn.DialogType = default(ControlLibrary.SelectionControlType);
            this.dataGridViewClearanceMapSelectionColumn.EnableGroupButton = true;
            this.dataGridViewClearanceMapSelectionColumn.EnableNewButton = false;
            this.dataGridViewClearanceMapSelectionColumn.FillWeight = 200F;
            this.dataGridViewClearanceMapSelectionColumn.GlobalOnlyOverride = false;
            this.dataGridViewClearanceMapSelectionColumn.GroupWhereClause = "";
            resources.ApplyResources(this.dataGridViewClearanceMapSelectionColumn, "dataGridViewClearanceMapSelectionColumn");
            this.dataGridViewClearanceMapSelectionColumn.IsTemplate = false;
            this.dataGridViewClearanceMapSelectionColumn.LocalOnly = false;
            this.dataGridViewClearanceMapSelectionColumn.Name = "dataGridViewClearanceMapSelectionColumn";
            this.dataGridViewClearanceMapSelectionColumn.NoFilter = false;
            this.dataGridViewClearanceMapSelectionColumn.ObjectType = null;
            this.dataGridViewClearanceMapSelectionColumn.SelectionColumns = null;
            this.dataGridViewClearanceMapSelectionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewClearanceMapSelectionColumn.WhereArgs = null;
            this.dataGridViewClearanceMapSelectionColumn.WhereClause = "Template = 0";
            // 
            // dataGridColumnScheduleClearance
            // 
            this.dataGridColumnScheduleClearance.DialogType = default(ControlLibrary.SelectionControlType);
            this.dataGridColumnScheduleClearance.EnableGroupButton = true;
            this.dataGridColumnScheduleClearance.EnableNewButton = false;
            this.dataGridColumnScheduleClearance.FillWeight = 200F;
            this.dataGridColumnScheduleClearance.GlobalOnlyOverride = false;
            this.dataGridColumnScheduleClearance.GroupWhereClause = "";
            resources.ApplyResources(this.dataGridColumnScheduleClearance, "dataGridColumnScheduleClearance");
            this.dataGridColumnScheduleClearance.IsTemplate = false;
            this.dataGridColumnScheduleClearance.LocalOnly = false;
            this.dataGridColumnScheduleClearance.Name = "dataGridColumnScheduleClearance";
            this.dataGridColumnScheduleClearance.NoFilter = false;
            this.dataGridColumnScheduleClearance.ObjectType = null;
            this.dataGridColumnScheduleClearance.SelectionColumns = null;
            this.dataGridColumnScheduleClearance.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridColumnScheduleClearance.WhereArgs = null;
            this.dataGridColumnScheduleClearance.WhereClause = "Template = 0";
            // 
            // toolStripClearances
            // 
            this.toolStripClearances.BackColor = System.Drawing.Color.Transparent;
            this.toolStripClearances.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ClearanceMapbtnAdd,
            this.ClearanceMapbtnRemove});
            resources.ApplyResources(this.toolStripClearances, "toolStripClearances");
            this.toolStripClearances.Name = "toolStripClearances";
            this.TKKioskhelpProvider.SetShowHelp(this.toolStripClearances, ((bool)(resources.GetObject("toolStripClearances.ShowHelp"))));
            this.toolStripClearances.TabStop = true;
            // 
            // ClearanceMapbtnAdd
            // 
            this.ClearanceMapbtnAdd.Image = Properties.Resources.Add_ico;
            resources.ApplyResources(this.ClearanceMapbtnAdd, "ClearanceMapbtnAdd");
            this.ClearanceMapbtnAdd.Name = "ClearanceMapbtnAdd";
            this.ClearanceMapbtnAdd.Click += new System.EventHandler(this.ClearanceMapbtnAdd_Click);
            // 
            // ClearanceMapbtnRemove
            // 
            this.ClearanceMapbtnRemove.Image = Properties.Resources.Remove_ico;
            resources.ApplyResources(this.ClearanceMapbtnRemove, "ClearanceMapbtnRemove");
            this.ClearanceMapbtnRemove.Name = "ClearanceMapbtnRemove";
            this.ClearanceMapbtnRemove.Click += new System.EventHandler(this.ClearanceMapbtnRemove_Click);
            // 
            // TKKioskerrorProvider
            // 
            this.TKKioskerrorProvider.ContainerControl = this;
            // 
            // BelreRenKioskEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlKiosk);
            this.Name = "BelreRenKioskEditor";
            this.TKKioskhelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.BelreRenKioskEditor_Load);
            this.tabControlKiosk.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKKioskbindingSource)).EndInit();
            this.groupBoxKioskID.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBoxScheduleLandingMap.ResumeLayout(false);
            this.groupBoxScheduleLandingMap.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScheduleLandingMap)).EndInit();
            this.toolStripDRATENEXFloorMap.ResumeLayout(false);
            this.toolStripDRATENEXFloorMap.PerformLayout();
            this.tabPageScheduledMode.ResumeLayout(false);
            this.groupBoxOpMdoeSchedule.ResumeLayout(false);
            this.groupBoxOpMdoeSchedule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOpModeSchedule)).EndInit();
            this.toolStripOpModeSchedule.ResumeLayout(false);
            this.toolStripOpModeSchedule.PerformLayout();
            this.tabTriggerPage.ResumeLayout(false);
            this.tabPageStatus.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tabPageClearanceMap.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewClearances)).EndInit();
            this.toolStripClearances.ResumeLayout(false);
            this.toolStripClearances.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TKKioskerrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TKLandingMatrixScheduleMap)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlKiosk;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageStatus;
        private System.Windows.Forms.TabPage tabTriggerPage;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ToolTip TKKiosktoolTip;
        private System.Windows.Forms.BindingSource TKKioskbindingSource;
        private System.Windows.Forms.ErrorProvider TKKioskerrorProvider;
        private System.Windows.Forms.HelpProvider TKKioskhelpProvider;
        private ControlLibrary.TextBox txtKioskID3;
        private ControlLibrary.TextBox txtKioskID2;
        private ControlLibrary.TextBox txtKioskID1;
        private ControlLibrary.TextBox txtLandingID;
        private ControlLibrary.TextBox txtElevatorSystemID;
        private ControlLibrary.TextBox txtStatus;
        private ControlLibrary.ComboBox cmbSide;
        private ControlLibrary.SelectionControl selectionControlDoorName;
        private ControlLibrary.SelectionControl selectionControlDefaultLandingMatrix;
        private ControlLibrary.GroupBox groupBoxScheduleLandingMap;
        private System.Windows.Forms.ToolStrip toolStripDRATENEXFloorMap;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddScheduleLanding;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveScheduleLanding;
        private ControlLibrary.DataGridView dataGridViewScheduleLandingMap;
        private System.Windows.Forms.BindingSource TKLandingMatrixScheduleMap;
        private ControlLibrary.GroupBox groupBoxTriggers;
        private ControlLibrary.GroupBox groupBoxKioskID;
        private System.Windows.Forms.Label lblLandingID;
        private System.Windows.Forms.Label lblElevatorSystemID;
        private System.Windows.Forms.Label lblSide;
        private System.Windows.Forms.Label lblFloorIndex;
        private System.Windows.Forms.Label lblLandingIndex;
        private System.Windows.Forms.Label lblGroupID;
        private System.Windows.Forms.Label lblDoorName;
        private System.Windows.Forms.Label lblDefaultLandingMatrix;
        private ControlLibrary.DataGridViewSelectionColumn ColumnLandingIndex;
        private ControlLibrary.DataGridViewSelectionColumn ColumnSchedule;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TabPage tabPageScheduledMode;
        private ControlLibrary.GroupBox groupBoxOpMdoeSchedule;
        private ControlLibrary.DataGridView dataGridViewOpModeSchedule;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewOpModeComboBox;
        private ControlLibrary.DataGridViewSelectionColumn dataGridViewScheduleSelectionColumn;
        private System.Windows.Forms.ToolStrip toolStripOpModeSchedule;
        private System.Windows.Forms.ToolStripButton OpModeScheduleAdd;
        private System.Windows.Forms.ToolStripButton OpModeScheduleDelete;
        private System.Windows.Forms.TabPage tabPageClearanceMap;
        private ControlLibrary.GroupBox groupBox2;
        private ControlLibrary.DataGridView dataGridViewClearances;
        private ControlLibrary.DataGridViewSelectionColumn dataGridViewClearanceMapSelectionColumn;
        private ControlLibrary.DataGridViewSelectionColumn dataGridColumnScheduleClearance;
        private System.Windows.Forms.ToolStrip toolStripClearances;
        private System.Windows.Forms.ToolStripButton ClearanceMapbtnAdd;
        private System.Windows.Forms.ToolStripButton ClearanceMapbtnRemove;
    }
}
