namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    partial class JalvaroUnrestrictedCLMEditor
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.selectionControlSchedule = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.JalvaroULMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblZoneMatrixSchedule = new System.Windows.Forms.Label();
            this.dataGridViewLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.gbLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.txtTerminalID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblElevatorSystemID = new System.Windows.Forms.Label();
            this.tableLayoutPanelCLM = new System.Windows.Forms.TableLayoutPanel();
            this.txtElevatorSystemID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblClearanceID = new System.Windows.Forms.Label();
            this.ddlCallType = new System.Windows.Forms.ComboBox();
            this.tabPageClearanceLM = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.txtSecureTemplate = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.txtFreeTemplate = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblFreeTemplate = new System.Windows.Forms.Label();
            this.lblSecureTemplate = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ddCallTypePort = new System.Windows.Forms.ComboBox();
            this.CallTypeRedundantPort = new System.Windows.Forms.ComboBox();
            this.lblPrimaryCallTypePort = new System.Windows.Forms.Label();
            this.lblRedundantCallTypePort = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtEndZone = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblZoneRange = new System.Windows.Forms.Label();
            this.txtStartZone = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControlClearanceLM = new System.Windows.Forms.TabControl();
            this.JalvaroULMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.JalvaroULMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.JalvaroULMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridViewLandingMatrix8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroULMbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).BeginInit();
            this.gbLandingMatrix.SuspendLayout();
            this.tableLayoutPanelCLM.SuspendLayout();
            this.tabPageClearanceLM.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabControlClearanceLM.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroULMerrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // selectionControlSchedule
            // 
            this.selectionControlSchedule.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.selectionControlSchedule.ClientComp = null;
            this.selectionControlSchedule.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.JalvaroULMbindingSource, "ScheduleName", true));
            this.selectionControlSchedule.DisableNewOption = false;
            this.selectionControlSchedule.EnableGroupToolbar = true;
            this.selectionControlSchedule.GlobalOnlyOverride = false;
            this.selectionControlSchedule.GroupsEnabled = false;
            this.selectionControlSchedule.Info = null;
            this.selectionControlSchedule.Location = new System.Drawing.Point(272, 57);
            this.selectionControlSchedule.Name = "selectionControlSchedule";
            this.selectionControlSchedule.ObjectCountThreshold = 2500;
            this.selectionControlSchedule.ObjectsEnabled = true;
            this.selectionControlSchedule.ReadOnly = false;
            this.selectionControlSchedule.SelectionColumns = null;
            this.JalvaroULMhelpProvider.SetShowHelp(this.selectionControlSchedule, true);
            this.selectionControlSchedule.Size = new System.Drawing.Size(182, 21);
            this.selectionControlSchedule.StaticDisplayList = null;
            this.selectionControlSchedule.TabIndex = 28;
            this.selectionControlSchedule.ValidPropertyList = new string[0];
            this.selectionControlSchedule.WhereClause = "";
            // 
            // lblZoneMatrixSchedule
            // 
            this.lblZoneMatrixSchedule.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblZoneMatrixSchedule.AutoSize = true;
            this.lblZoneMatrixSchedule.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblZoneMatrixSchedule.Location = new System.Drawing.Point(239, 61);
            this.lblZoneMatrixSchedule.Name = "lblZoneMatrixSchedule";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblZoneMatrixSchedule, true);
            this.lblZoneMatrixSchedule.Size = new System.Drawing.Size(0, 13);
            this.lblZoneMatrixSchedule.TabIndex = 29;
            this.lblZoneMatrixSchedule.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dataGridViewLandingMatrix
            // 
            this.dataGridViewLandingMatrix.AllowUserToAddRows = false;
            this.dataGridViewLandingMatrix.AllowUserToDeleteRows = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeColumns = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewLandingMatrix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewLandingMatrix.ControlChanged = true;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewLandingMatrix.InvalidValueText = null;
            this.dataGridViewLandingMatrix.Location = new System.Drawing.Point(12, 19);
            this.dataGridViewLandingMatrix.Name = "dataGridViewLandingMatrix";
            this.dataGridViewLandingMatrix.OutOfRangeErrorText = null;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.JalvaroULMhelpProvider.SetShowHelp(this.dataGridViewLandingMatrix, true);
            this.dataGridViewLandingMatrix.Size = new System.Drawing.Size(473, 284);
            this.dataGridViewLandingMatrix.TabIndex = 25;
            // 
            // gbLandingMatrix
            // 
            this.gbLandingMatrix.Controls.Add(this.dataGridViewLandingMatrix);
            this.gbLandingMatrix.Controls.Add(this.txtTerminalID);
            this.gbLandingMatrix.ExtValue = ((long)(0));
            this.gbLandingMatrix.Location = new System.Drawing.Point(11, 234);
            this.gbLandingMatrix.Name = "gbLandingMatrix";
            this.JalvaroULMhelpProvider.SetShowHelp(this.gbLandingMatrix, true);
            this.gbLandingMatrix.Size = new System.Drawing.Size(502, 309);
            this.gbLandingMatrix.TabIndex = 26;
            this.gbLandingMatrix.TabStop = false;
            // 
            // txtTerminalID
            // 
            this.txtTerminalID.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtTerminalID.Location = new System.Drawing.Point(304, 277);
            this.txtTerminalID.Name = "txtTerminalID";
            this.JalvaroULMhelpProvider.SetShowHelp(this.txtTerminalID, true);
            this.txtTerminalID.Size = new System.Drawing.Size(181, 20);
            this.txtTerminalID.TabIndex = 32;
            this.txtTerminalID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTerminalID_KeyPress);
            // 
            // lblElevatorSystemID
            // 
            this.lblElevatorSystemID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblElevatorSystemID.AutoSize = true;
            this.lblElevatorSystemID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblElevatorSystemID.Location = new System.Drawing.Point(239, 7);
            this.lblElevatorSystemID.Name = "lblElevatorSystemID";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblElevatorSystemID, true);
            this.lblElevatorSystemID.Size = new System.Drawing.Size(0, 13);
            this.lblElevatorSystemID.TabIndex = 21;
            this.lblElevatorSystemID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tableLayoutPanelCLM
            // 
            this.tableLayoutPanelCLM.ColumnCount = 2;
            this.tableLayoutPanelCLM.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.99873F));
            this.tableLayoutPanelCLM.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50.00127F));
            this.tableLayoutPanelCLM.Controls.Add(this.lblZoneMatrixSchedule, 0, 2);
            this.tableLayoutPanelCLM.Controls.Add(this.txtElevatorSystemID, 1, 0);
            this.tableLayoutPanelCLM.Controls.Add(this.lblClearanceID, 0, 1);
            this.tableLayoutPanelCLM.Controls.Add(this.ddlCallType, 1, 1);
            this.tableLayoutPanelCLM.Controls.Add(this.selectionControlSchedule, 1, 2);
            this.tableLayoutPanelCLM.Controls.Add(this.lblElevatorSystemID, 0, 0);
            this.tableLayoutPanelCLM.Location = new System.Drawing.Point(20, 12);
            this.tableLayoutPanelCLM.Name = "tableLayoutPanelCLM";
            this.tableLayoutPanelCLM.RowCount = 3;
            this.tableLayoutPanelCLM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 32.32323F));
            this.tableLayoutPanelCLM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30.30303F));
            this.tableLayoutPanelCLM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.36364F));
            this.tableLayoutPanelCLM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCLM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCLM.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.JalvaroULMhelpProvider.SetShowHelp(this.tableLayoutPanelCLM, true);
            this.tableLayoutPanelCLM.Size = new System.Drawing.Size(485, 84);
            this.tableLayoutPanelCLM.TabIndex = 26;
            // 
            // txtElevatorSystemID
            // 
            this.txtElevatorSystemID.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtElevatorSystemID.Enabled = false;
            this.txtElevatorSystemID.Location = new System.Drawing.Point(272, 3);
            this.txtElevatorSystemID.Name = "txtElevatorSystemID";
            this.JalvaroULMhelpProvider.SetShowHelp(this.txtElevatorSystemID, true);
            this.txtElevatorSystemID.Size = new System.Drawing.Size(182, 20);
            this.txtElevatorSystemID.TabIndex = 22;
            // 
            // lblClearanceID
            // 
            this.lblClearanceID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblClearanceID.AutoSize = true;
            this.lblClearanceID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblClearanceID.Location = new System.Drawing.Point(239, 33);
            this.lblClearanceID.Name = "lblClearanceID";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblClearanceID, true);
            this.lblClearanceID.Size = new System.Drawing.Size(0, 13);
            this.lblClearanceID.TabIndex = 23;
            this.lblClearanceID.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ddlCallType
            // 
            this.ddlCallType.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ddlCallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlCallType.FormattingEnabled = true;
            this.ddlCallType.Location = new System.Drawing.Point(272, 30);
            this.ddlCallType.Name = "ddlCallType";
            this.ddlCallType.Size = new System.Drawing.Size(182, 21);
            this.ddlCallType.TabIndex = 31;
            this.ddlCallType.SelectedValueChanged += new System.EventHandler(this.ddlCallType_SelectedValueChanged);
            // 
            // tabPageClearanceLM
            // 
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel3);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel1);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel2);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanelCLM);
            this.tabPageClearanceLM.Controls.Add(this.gbLandingMatrix);
            this.tabPageClearanceLM.Location = new System.Drawing.Point(4, 22);
            this.tabPageClearanceLM.Name = "tabPageClearanceLM";
            this.tabPageClearanceLM.Padding = new System.Windows.Forms.Padding(3);
            this.JalvaroULMhelpProvider.SetShowHelp(this.tabPageClearanceLM, true);
            this.tabPageClearanceLM.Size = new System.Drawing.Size(525, 550);
            this.tabPageClearanceLM.TabIndex = 0;
            this.tabPageClearanceLM.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.txtSecureTemplate, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.txtFreeTemplate, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblFreeTemplate, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.lblSecureTemplate, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(20, 177);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.JalvaroULMhelpProvider.SetShowHelp(this.tableLayoutPanel3, true);
            this.tableLayoutPanel3.Size = new System.Drawing.Size(485, 56);
            this.tableLayoutPanel3.TabIndex = 40;
            // 
            // txtSecureTemplate
            // 
            this.txtSecureTemplate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtSecureTemplate.Location = new System.Drawing.Point(272, 4);
            this.txtSecureTemplate.Name = "txtSecureTemplate";
            this.JalvaroULMhelpProvider.SetShowHelp(this.txtSecureTemplate, true);
            this.txtSecureTemplate.Size = new System.Drawing.Size(182, 20);
            this.txtSecureTemplate.TabIndex = 42;
            // 
            // txtFreeTemplate
            // 
            this.txtFreeTemplate.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.txtFreeTemplate.Location = new System.Drawing.Point(272, 32);
            this.txtFreeTemplate.Name = "txtFreeTemplate";
            this.JalvaroULMhelpProvider.SetShowHelp(this.txtFreeTemplate, true);
            this.txtFreeTemplate.Size = new System.Drawing.Size(182, 20);
            this.txtFreeTemplate.TabIndex = 43;
            // 
            // lblFreeTemplate
            // 
            this.lblFreeTemplate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFreeTemplate.AutoSize = true;
            this.lblFreeTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFreeTemplate.Location = new System.Drawing.Point(239, 35);
            this.lblFreeTemplate.Name = "lblFreeTemplate";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblFreeTemplate, true);
            this.lblFreeTemplate.Size = new System.Drawing.Size(0, 13);
            this.lblFreeTemplate.TabIndex = 45;
            // 
            // lblSecureTemplate
            // 
            this.lblSecureTemplate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSecureTemplate.AutoSize = true;
            this.lblSecureTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSecureTemplate.Location = new System.Drawing.Point(239, 7);
            this.lblSecureTemplate.Name = "lblSecureTemplate";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblSecureTemplate, true);
            this.lblSecureTemplate.Size = new System.Drawing.Size(0, 13);
            this.lblSecureTemplate.TabIndex = 46;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.ddCallTypePort, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.CallTypeRedundantPort, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblPrimaryCallTypePort, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblRedundantCallTypePort, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(20, 122);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.JalvaroULMhelpProvider.SetShowHelp(this.tableLayoutPanel1, true);
            this.tableLayoutPanel1.Size = new System.Drawing.Size(485, 56);
            this.tableLayoutPanel1.TabIndex = 39;
            // 
            // ddCallTypePort
            // 
            this.ddCallTypePort.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ddCallTypePort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddCallTypePort.FormattingEnabled = true;
            this.ddCallTypePort.Location = new System.Drawing.Point(271, 3);
            this.ddCallTypePort.Name = "ddCallTypePort";
            this.JalvaroULMhelpProvider.SetShowHelp(this.ddCallTypePort, true);
            this.ddCallTypePort.Size = new System.Drawing.Size(184, 21);
            this.ddCallTypePort.TabIndex = 35;
            // 
            // CallTypeRedundantPort
            // 
            this.CallTypeRedundantPort.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.CallTypeRedundantPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CallTypeRedundantPort.FormattingEnabled = true;
            this.CallTypeRedundantPort.Location = new System.Drawing.Point(271, 31);
            this.CallTypeRedundantPort.Name = "CallTypeRedundantPort";
            this.JalvaroULMhelpProvider.SetShowHelp(this.CallTypeRedundantPort, true);
            this.CallTypeRedundantPort.Size = new System.Drawing.Size(184, 21);
            this.CallTypeRedundantPort.TabIndex = 35;
            // 
            // lblPrimaryCallTypePort
            // 
            this.lblPrimaryCallTypePort.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPrimaryCallTypePort.AutoSize = true;
            this.lblPrimaryCallTypePort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPrimaryCallTypePort.Location = new System.Drawing.Point(239, 7);
            this.lblPrimaryCallTypePort.Name = "lblPrimaryCallTypePort";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblPrimaryCallTypePort, true);
            this.lblPrimaryCallTypePort.Size = new System.Drawing.Size(0, 13);
            this.lblPrimaryCallTypePort.TabIndex = 36;
            // 
            // lblRedundantCallTypePort
            // 
            this.lblRedundantCallTypePort.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRedundantCallTypePort.AutoSize = true;
            this.lblRedundantCallTypePort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRedundantCallTypePort.Location = new System.Drawing.Point(239, 35);
            this.lblRedundantCallTypePort.Name = "lblRedundantCallTypePort";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblRedundantCallTypePort, true);
            this.lblRedundantCallTypePort.Size = new System.Drawing.Size(0, 13);
            this.lblRedundantCallTypePort.TabIndex = 37;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 4;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.Controls.Add(this.txtEndZone, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblZoneRange, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtStartZone, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(20, 95);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.JalvaroULMhelpProvider.SetShowHelp(this.tableLayoutPanel2, true);
            this.tableLayoutPanel2.Size = new System.Drawing.Size(485, 28);
            this.tableLayoutPanel2.TabIndex = 38;
            // 
            // txtEndZone
            // 
            this.txtEndZone.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtEndZone.Enabled = false;
            this.txtEndZone.Location = new System.Drawing.Point(390, 4);
            this.txtEndZone.Name = "txtEndZone";
            this.JalvaroULMhelpProvider.SetShowHelp(this.txtEndZone, true);
            this.txtEndZone.Size = new System.Drawing.Size(37, 20);
            this.txtEndZone.TabIndex = 36;
            // 
            // lblZoneRange
            // 
            this.lblZoneRange.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblZoneRange.AutoSize = true;
            this.lblZoneRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblZoneRange.Location = new System.Drawing.Point(239, 7);
            this.lblZoneRange.Name = "lblZoneRange";
            this.JalvaroULMhelpProvider.SetShowHelp(this.lblZoneRange, true);
            this.lblZoneRange.Size = new System.Drawing.Size(0, 13);
            this.lblZoneRange.TabIndex = 37;
            // 
            // txtStartZone
            // 
            this.txtStartZone.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.txtStartZone.Enabled = false;
            this.txtStartZone.Location = new System.Drawing.Point(295, 4);
            this.txtStartZone.Name = "txtStartZone";
            this.JalvaroULMhelpProvider.SetShowHelp(this.txtStartZone, true);
            this.txtStartZone.Size = new System.Drawing.Size(41, 20);
            this.txtStartZone.TabIndex = 38;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(356, 0);
            this.label1.Name = "label1";
            this.JalvaroULMhelpProvider.SetShowHelp(this.label1, true);
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "_";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControlClearanceLM
            // 
            this.tabControlClearanceLM.Controls.Add(this.tabPageClearanceLM);
            this.tabControlClearanceLM.Location = new System.Drawing.Point(18, 16);
            this.tabControlClearanceLM.Name = "tabControlClearanceLM";
            this.tabControlClearanceLM.SelectedIndex = 0;
            this.JalvaroULMhelpProvider.SetShowHelp(this.tabControlClearanceLM, true);
            this.tabControlClearanceLM.Size = new System.Drawing.Size(533, 576);
            this.tabControlClearanceLM.TabIndex = 27;
            // 
            // JalvaroULMerrorProvider
            // 
            this.JalvaroULMerrorProvider.ContainerControl = this;
            // 
            // dataGridViewLandingMatrix8
            // 
            this.dataGridViewLandingMatrix8.Name = "dataGridViewLandingMatrix8";
            this.dataGridViewLandingMatrix8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix6
            // 
            this.dataGridViewLandingMatrix6.Name = "dataGridViewLandingMatrix6";
            this.dataGridViewLandingMatrix6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix5
            // 
            this.dataGridViewLandingMatrix5.Name = "dataGridViewLandingMatrix5";
            this.dataGridViewLandingMatrix5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix4
            // 
            this.dataGridViewLandingMatrix4.Name = "dataGridViewLandingMatrix4";
            this.dataGridViewLandingMatrix4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix3
            // 
            this.dataGridViewLandingMatrix3.Name = "dataGridViewLandingMatrix3";
            this.dataGridViewLandingMatrix3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix2
            // 
            this.dataGridViewLandingMatrix2.Name = "dataGridViewLandingMatrix2";
            this.dataGridViewLandingMatrix2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix1
            // 
            this.dataGridViewLandingMatrix1.Name = "dataGridViewLandingMatrix1";
            this.dataGridViewLandingMatrix1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix7
            // 
            this.dataGridViewLandingMatrix7.Name = "dataGridViewLandingMatrix7";
            this.dataGridViewLandingMatrix7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // JalvaroUnrestrictedCLMEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlClearanceLM);
            this.Name = "JalvaroUnrestrictedCLMEditor";
            this.Size = new System.Drawing.Size(559, 597);
            this.Load += new System.EventHandler(this.JalvaroUnrestrictedCLMEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroULMbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).EndInit();
            this.gbLandingMatrix.ResumeLayout(false);
            this.gbLandingMatrix.PerformLayout();
            this.tableLayoutPanelCLM.ResumeLayout(false);
            this.tableLayoutPanelCLM.PerformLayout();
            this.tabPageClearanceLM.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabControlClearanceLM.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroULMerrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource JalvaroUnrestrictedZonebindingSource;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix8;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix1;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlSchedule;
        private System.Windows.Forms.BindingSource JalvaroULMbindingSource;
        private System.Windows.Forms.HelpProvider JalvaroULMhelpProvider;
        private System.Windows.Forms.Label lblZoneMatrixSchedule;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewLandingMatrix;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gbLandingMatrix;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix7;
        private System.Windows.Forms.Label lblElevatorSystemID;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCLM;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystemID;
        private System.Windows.Forms.Label lblClearanceID;
        private System.Windows.Forms.TabPage tabPageClearanceLM;
        private System.Windows.Forms.TabControl tabControlClearanceLM;
        private System.Windows.Forms.ErrorProvider JalvaroULMerrorProvider;
        private System.Windows.Forms.ToolTip JalvaroULMtoolTip;
        private System.Windows.Forms.ComboBox ddlCallType;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtTerminalID;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEndZone;
        private System.Windows.Forms.Label lblZoneRange;
        private System.Windows.Forms.TextBox txtStartZone;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox ddCallTypePort;
        private System.Windows.Forms.ComboBox CallTypeRedundantPort;
        private System.Windows.Forms.Label lblPrimaryCallTypePort;
        private System.Windows.Forms.Label lblRedundantCallTypePort;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtSecureTemplate;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtFreeTemplate;
        private System.Windows.Forms.Label lblFreeTemplate;
        private System.Windows.Forms.Label lblSecureTemplate;
    }
}
