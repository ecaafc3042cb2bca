namespace BRAVEBEX.Enterprise.Client.OTIS
{
    partial class OTISDOPClearanceLandingMatrixEditor
    {
        private System.ComponentModel.IContainer components = null;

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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.selectionControlClearanceName = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.OTISDOPClearanceLMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblClearanceID = new System.Windows.Forms.Label();
            this.lblElevatorSystemID = new System.Windows.Forms.Label();
            this.tabControlClearanceLM = new System.Windows.Forms.TabControl();
            this.tabPageClearanceLM = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.txtElevatorSystemID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.grbFrontRear = new System.Windows.Forms.GroupBox();
            this.rdBoxFront = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton();
            this.rdBoxRear = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton();
            this.groupBoxCallType = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.dataGridViewCallType = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.LandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn();
            this.toolStripOTISCallType = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddCallType = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveCallType = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.lblHomeFloor = new System.Windows.Forms.Label();
            this.numForFloors = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown();
            this.OTISDOPClearanceLMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.OTISDOPClearanceLMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.OTISDOPClearanceLMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OTISDOPClearanceLMbindingSource)).BeginInit();
            this.tabControlClearanceLM.SuspendLayout();
            this.tabPageClearanceLM.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.grbFrontRear.SuspendLayout();
            this.groupBoxCallType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCallType)).BeginInit();
            this.toolStripOTISCallType.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numForFloors)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OTISDOPClearanceLMerrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.55231F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56.44769F));
            this.tableLayoutPanel1.Controls.Add(this.selectionControlClearanceName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblClearanceID, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(24, 55);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(411, 36);
            this.tableLayoutPanel1.TabIndex = 26;
            // 
            // selectionControlClearanceName
            // 
            this.selectionControlClearanceName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.selectionControlClearanceName.ClientComp = null;
            this.selectionControlClearanceName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.OTISDOPClearanceLMbindingSource, "ClearanceName", true));
            this.selectionControlClearanceName.GlobalOnlyOverride = false;
            this.selectionControlClearanceName.GroupWhereClause = null;
            this.selectionControlClearanceName.Location = new System.Drawing.Point(181, 5);
            this.selectionControlClearanceName.Name = "selectionControlClearanceName";
            this.selectionControlClearanceName.ReadOnly = false;
            this.selectionControlClearanceName.SelectionColumns = null;
            this.selectionControlClearanceName.Size = new System.Drawing.Size(181, 26);
            this.selectionControlClearanceName.TabIndex = 27;
            this.selectionControlClearanceName.ValidPropertyList = new string[0];
            // 
            // lblClearanceID
            // 
            this.lblClearanceID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblClearanceID.AutoSize = true;
            this.lblClearanceID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblClearanceID.Location = new System.Drawing.Point(175, 11);
            this.lblClearanceID.Name = "lblClearanceID";
            this.lblClearanceID.Size = new System.Drawing.Size(0, 13);
            this.lblClearanceID.TabIndex = 23;
            // 
            // lblElevatorSystemID
            // 
            this.lblElevatorSystemID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblElevatorSystemID.AutoSize = true;
            this.lblElevatorSystemID.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblElevatorSystemID.Location = new System.Drawing.Point(175, 11);
            this.lblElevatorSystemID.Name = "lblElevatorSystemID";
            this.lblElevatorSystemID.Size = new System.Drawing.Size(0, 13);
            this.lblElevatorSystemID.TabIndex = 0;
            this.lblElevatorSystemID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabControlClearanceLM
            // 
            this.tabControlClearanceLM.Controls.Add(this.tabPageClearanceLM);
            this.tabControlClearanceLM.Location = new System.Drawing.Point(14, 3);
            this.tabControlClearanceLM.Name = "tabControlClearanceLM";
            this.tabControlClearanceLM.SelectedIndex = 0;
            this.tabControlClearanceLM.Size = new System.Drawing.Size(464, 448);
            this.tabControlClearanceLM.TabIndex = 26;
            // 
            // tabPageClearanceLM
            // 
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel4);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel3);
            this.tabPageClearanceLM.Controls.Add(this.groupBoxCallType);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel2);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel1);
            this.tabPageClearanceLM.Location = new System.Drawing.Point(4, 22);
            this.tabPageClearanceLM.Name = "tabPageClearanceLM";
            this.tabPageClearanceLM.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageClearanceLM.Size = new System.Drawing.Size(456, 422);
            this.tabPageClearanceLM.TabIndex = 0;
            this.tabPageClearanceLM.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.55231F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56.44769F));
            this.tableLayoutPanel4.Controls.Add(this.txtElevatorSystemID, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblElevatorSystemID, 0, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(24, 13);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(411, 36);
            this.tableLayoutPanel4.TabIndex = 29;
            // 
            // txtElevatorSystemID
            // 
            this.txtElevatorSystemID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtElevatorSystemID.Enabled = false;
            this.txtElevatorSystemID.Location = new System.Drawing.Point(181, 8);
            this.txtElevatorSystemID.Name = "txtElevatorSystemID";
            this.OTISDOPClearanceLMhelpProvider.SetShowHelp(this.txtElevatorSystemID, true);
            this.txtElevatorSystemID.Size = new System.Drawing.Size(181, 20);
            this.txtElevatorSystemID.TabIndex = 23;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.55231F));
            this.tableLayoutPanel3.Controls.Add(this.grbFrontRear, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(254, 97);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(147, 48);
            this.tableLayoutPanel3.TabIndex = 27;
            // 
            // grbFrontRear
            // 
            this.grbFrontRear.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.grbFrontRear.Controls.Add(this.rdBoxFront);
            this.grbFrontRear.Controls.Add(this.rdBoxRear);
            this.grbFrontRear.Location = new System.Drawing.Point(3, 5);
            this.grbFrontRear.Name = "grbFrontRear";
            this.grbFrontRear.Size = new System.Drawing.Size(128, 37);
            this.grbFrontRear.TabIndex = 31;
            this.grbFrontRear.TabStop = false;
            // 
            // rdBoxFront
            // 
            this.rdBoxFront.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.rdBoxFront.AutoSize = true;
            this.rdBoxFront.Checked = true;
            this.rdBoxFront.Location = new System.Drawing.Point(4, 14);
            this.rdBoxFront.Name = "rdBoxFront";
            this.rdBoxFront.Size = new System.Drawing.Size(14, 13);
            this.rdBoxFront.TabIndex = 31;
            this.rdBoxFront.TabStop = true;
            this.rdBoxFront.UseVisualStyleBackColor = true;
            // 
            // rdBoxRear
            // 
            this.rdBoxRear.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.rdBoxRear.AutoSize = true;
            this.rdBoxRear.Location = new System.Drawing.Point(66, 14);
            this.rdBoxRear.Name = "rdBoxRear";
            this.rdBoxRear.Size = new System.Drawing.Size(14, 13);
            this.rdBoxRear.TabIndex = 32;
            this.rdBoxRear.UseVisualStyleBackColor = true;
            // 
            // groupBoxCallType
            // 
            this.groupBoxCallType.Controls.Add(this.dataGridViewCallType);
            this.groupBoxCallType.Controls.Add(this.toolStripOTISCallType);
            this.groupBoxCallType.ExtValue = 0L;
            this.groupBoxCallType.Location = new System.Drawing.Point(24, 148);
            this.groupBoxCallType.Name = "groupBoxCallType";
            this.groupBoxCallType.Size = new System.Drawing.Size(411, 240);
            this.groupBoxCallType.TabIndex = 28;
            this.groupBoxCallType.TabStop = false;
            // 
            // dataGridViewCallType
            // 
            this.dataGridViewCallType.AllowUserToAddRows = false;
            this.dataGridViewCallType.AllowUserToDeleteRows = false;
            this.dataGridViewCallType.AllowUserToResizeRows = false;
            this.dataGridViewCallType.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewCallType.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LandingMatrix});
            this.dataGridViewCallType.ControlChanged = true;
            this.dataGridViewCallType.InvalidValueText = null;
            this.dataGridViewCallType.Location = new System.Drawing.Point(6, 51);
            this.dataGridViewCallType.Name = "dataGridViewCallType";
            this.dataGridViewCallType.OutOfRangeErrorText = null;
            this.dataGridViewCallType.Size = new System.Drawing.Size(399, 183);
            this.dataGridViewCallType.TabIndex = 3;
            this.dataGridViewCallType.Text = "dataGridView1";
            // 
            // LandingMatrix
            // 
            this.LandingMatrix.DialogType = default(LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControlType);
            this.LandingMatrix.EnableGroupButton = true;
            this.LandingMatrix.EnableNewButton = false;
            this.LandingMatrix.GlobalOnlyOverride = false;
            this.LandingMatrix.HeaderText = "";
            this.LandingMatrix.IsTemplate = false;
            this.LandingMatrix.LocalOnly = false;
            this.LandingMatrix.MinimumWidth = 12;
            this.LandingMatrix.Name = "LandingMatrix";
            this.LandingMatrix.NoFilter = false;
            this.LandingMatrix.ObjectType = null;
            this.LandingMatrix.SelectionColumns = null;
            this.LandingMatrix.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.LandingMatrix.WhereArgs = null;
            this.LandingMatrix.WhereClause = "";
            this.LandingMatrix.FillWeight = 355F;
            this.LandingMatrix.Width = 355;
            // 
            // toolStripOTISCallType
            // 
            this.toolStripOTISCallType.BackColor = System.Drawing.Color.Transparent;
            this.toolStripOTISCallType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddCallType,
            this.toolStripButtonRemoveCallType});
            this.toolStripOTISCallType.Location = new System.Drawing.Point(3, 16);
            this.toolStripOTISCallType.Name = "toolStripOTISCallType";
            this.toolStripOTISCallType.Size = new System.Drawing.Size(405, 25);
            this.toolStripOTISCallType.TabIndex = 4;
            // 
            // toolStripButtonAddCallType
            // 
            this.toolStripButtonAddCallType.Image = global::BRAVEBEX.Enterprise.Client.OTIS.Properties.Resources.Add_ico;
            this.toolStripButtonAddCallType.Name = "toolStripButtonAddCallType";
            this.toolStripButtonAddCallType.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddCallType.Text = "Add";
            this.toolStripButtonAddCallType.Click += new System.EventHandler(this.toolStripButtonAddCallType_Click);
            // 
            // toolStripButtonRemoveCallType
            // 
            this.toolStripButtonRemoveCallType.Image = global::BRAVEBEX.Enterprise.Client.OTIS.Properties.Resources.Add_ico;
            this.toolStripButtonRemoveCallType.Name = "toolStripButtonRemoveCallType";
            this.toolStripButtonRemoveCallType.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonRemoveCallType.Text = "Remove";
            this.toolStripButtonRemoveCallType.Click += new System.EventHandler(this.toolStripButtonRemoveCallType_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.79562F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 56.20438F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.lblHomeFloor, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.numForFloors, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(24, 108);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(411, 32);
            this.tableLayoutPanel2.TabIndex = 27;
            // 
            // lblHomeFloor
            // 
            this.lblHomeFloor.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblHomeFloor.AutoSize = true;
            this.lblHomeFloor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHomeFloor.Location = new System.Drawing.Point(176, 9);
            this.lblHomeFloor.Name = "lblHomeFloor";
            this.lblHomeFloor.Size = new System.Drawing.Size(0, 13);
            this.lblHomeFloor.TabIndex = 30;
            // 
            // numForFloors
            // 
            this.numForFloors.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numForFloors.ControlChanged = true;
            this.numForFloors.DataBindings.Add(new System.Windows.Forms.Binding("Value", this.OTISDOPClearanceLMbindingSource, "HomeFloor", true));
            this.numForFloors.Location = new System.Drawing.Point(182, 6);
            this.numForFloors.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.numForFloors.Minimum = new decimal(new int[] {
            127,
            0,
            0,
            -2147483648});
            this.numForFloors.Name = "numForFloors";
            this.OTISDOPClearanceLMhelpProvider.SetShowHelp(this.numForFloors, true);
            this.numForFloors.Size = new System.Drawing.Size(42, 20);
            this.numForFloors.TabIndex = 36;
            // 
            // OTISDOPClearanceLMerrorProvider
            // 
            this.OTISDOPClearanceLMerrorProvider.ContainerControl = this;
            // 
            // OTISDOPClearanceLandingMatrixEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlClearanceLM);
            this.Name = "OTISDOPClearanceLandingMatrixEditor";
            this.Size = new System.Drawing.Size(494, 470);
            this.Load += new System.EventHandler(this.OTISDOPClearanceLandingMatrixEditor_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OTISDOPClearanceLMbindingSource)).EndInit();
            this.tabControlClearanceLM.ResumeLayout(false);
            this.tabPageClearanceLM.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.grbFrontRear.ResumeLayout(false);
            this.grbFrontRear.PerformLayout();
            this.groupBoxCallType.ResumeLayout(false);
            this.groupBoxCallType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCallType)).EndInit();
            this.toolStripOTISCallType.ResumeLayout(false);
            this.toolStripOTISCallType.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numForFloors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OTISDOPClearanceLMerrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlClearanceName;
        private System.Windows.Forms.TabControl tabControlClearanceLM;
        private System.Windows.Forms.TabPage tabPageClearanceLM;
        private System.Windows.Forms.Label lblClearanceID;
        private System.Windows.Forms.Label lblElevatorSystemID;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label lblHomeFloor;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton rdBoxFront;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.RadioButton rdBoxRear;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBoxCallType;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewCallType;
        private System.Windows.Forms.ToolStrip toolStripOTISCallType;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddCallType;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveCallType;
        private System.Windows.Forms.ErrorProvider OTISDOPClearanceLMerrorProvider;
        private System.Windows.Forms.HelpProvider OTISDOPClearanceLMhelpProvider;
        private System.Windows.Forms.BindingSource OTISDOPClearanceLMbindingSource;
        private System.Windows.Forms.ToolTip OTISDOPClearanceLMtoolTip;
        private System.Windows.Forms.GroupBox grbFrontRear;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.NumericUpDown numForFloors;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystemID;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewSelectionColumn LandingMatrix;
    }
}
