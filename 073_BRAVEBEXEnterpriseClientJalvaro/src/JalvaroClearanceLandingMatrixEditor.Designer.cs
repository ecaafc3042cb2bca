namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    partial class JalvaroClearanceLandingMatrixEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JalvaroClearanceLandingMatrixEditor));
            this.JalvaroClearanceLMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.JalvaroClearanceLMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.JalvaroClearanceLMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.JalvaroClearanceLMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabControlClearanceLM = new System.Windows.Forms.TabControl();
            this.tabPageClearanceLM = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.txtEndZone = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblZoneRange = new System.Windows.Forms.Label();
            this.txtStartZone = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanelCLM = new System.Windows.Forms.TableLayoutPanel();
            this.selectionControlSchedule = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.lblZoneMatrixSchedule = new System.Windows.Forms.Label();
            this.selectionControlClearanceName = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.lblElevatorSystemID = new System.Windows.Forms.Label();
            this.txtElevatorSystemID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblClearanceID = new System.Windows.Forms.Label();
            this.gbLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.dataGridViewLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.dataGridViewLandingMatrix1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroClearanceLMbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroClearanceLMerrorProvider)).BeginInit();
            this.tabControlClearanceLM.SuspendLayout();
            this.tabPageClearanceLM.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanelCLM.SuspendLayout();
            this.gbLandingMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).BeginInit();
            this.SuspendLayout();
            // 
            // JalvaroClearanceLMerrorProvider
            // 
            this.JalvaroClearanceLMerrorProvider.ContainerControl = this;
            // 
            // tabControlClearanceLM
            // 
            this.tabControlClearanceLM.Controls.Add(this.tabPageClearanceLM);
            resources.ApplyResources(this.tabControlClearanceLM, "tabControlClearanceLM");
            this.tabControlClearanceLM.Name = "tabControlClearanceLM";
            this.tabControlClearanceLM.SelectedIndex = 0;
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.tabControlClearanceLM, ((bool)(resources.GetObject("tabControlClearanceLM.ShowHelp"))));
            // 
            // tabPageClearanceLM
            // 
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel2);
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanelCLM);
            this.tabPageClearanceLM.Controls.Add(this.gbLandingMatrix);
            resources.ApplyResources(this.tabPageClearanceLM, "tabPageClearanceLM");
            this.tabPageClearanceLM.Name = "tabPageClearanceLM";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.tabPageClearanceLM, ((bool)(resources.GetObject("tabPageClearanceLM.ShowHelp"))));
            this.tabPageClearanceLM.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.txtEndZone, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblZoneRange, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtStartZone, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.tableLayoutPanel2, ((bool)(resources.GetObject("tableLayoutPanel2.ShowHelp"))));
            // 
            // txtEndZone
            // 
            resources.ApplyResources(this.txtEndZone, "txtEndZone");
            this.txtEndZone.Name = "txtEndZone";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.txtEndZone, ((bool)(resources.GetObject("txtEndZone.ShowHelp"))));
            // 
            // lblZoneRange
            // 
            resources.ApplyResources(this.lblZoneRange, "lblZoneRange");
            this.lblZoneRange.Name = "lblZoneRange";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.lblZoneRange, ((bool)(resources.GetObject("lblZoneRange.ShowHelp"))));
            // 
            // txtStartZone
            // 
            resources.ApplyResources(this.txtStartZone, "txtStartZone");
            this.txtStartZone.Name = "txtStartZone";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.txtStartZone, ((bool)(resources.GetObject("txtStartZone.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // tableLayoutPanelCLM
            // 
            resources.ApplyResources(this.tableLayoutPanelCLM, "tableLayoutPanelCLM");
            this.tableLayoutPanelCLM.Controls.Add(this.selectionControlSchedule, 1, 2);
            this.tableLayoutPanelCLM.Controls.Add(this.lblZoneMatrixSchedule, 0, 2);
            this.tableLayoutPanelCLM.Controls.Add(this.selectionControlClearanceName, 1, 1);
            this.tableLayoutPanelCLM.Controls.Add(this.lblElevatorSystemID, 0, 0);
            this.tableLayoutPanelCLM.Controls.Add(this.txtElevatorSystemID, 1, 0);
            this.tableLayoutPanelCLM.Controls.Add(this.lblClearanceID, 0, 1);
            this.tableLayoutPanelCLM.Name = "tableLayoutPanelCLM";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.tableLayoutPanelCLM, ((bool)(resources.GetObject("tableLayoutPanelCLM.ShowHelp"))));
            // 
            // selectionControlSchedule
            // 
            this.selectionControlSchedule.ClientComp = null;
            this.selectionControlSchedule.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.JalvaroClearanceLMbindingSource, "ScheduleName", true));
            this.selectionControlSchedule.DisableNewOption = false;
            resources.ApplyResources(this.selectionControlSchedule, "selectionControlSchedule");
            this.selectionControlSchedule.EnableGroupToolbar = true;
            this.selectionControlSchedule.GlobalOnlyOverride = false;
            this.selectionControlSchedule.GroupsEnabled = false;
            this.selectionControlSchedule.GroupWhereClause = null;
            this.selectionControlSchedule.Info = null;
            this.selectionControlSchedule.Name = "selectionControlSchedule";
            this.selectionControlSchedule.ObjectCountThreshold = 2500;
            this.selectionControlSchedule.ObjectsEnabled = true;
            this.selectionControlSchedule.ReadOnly = false;
            this.selectionControlSchedule.SelectionColumns = null;
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.selectionControlSchedule, ((bool)(resources.GetObject("selectionControlSchedule.ShowHelp"))));
            this.selectionControlSchedule.StaticDisplayList = null;
            this.selectionControlSchedule.ValidPropertyList = new string[0];
            this.selectionControlSchedule.WhereClause = "";
            // 
            // lblZoneMatrixSchedule
            // 
            resources.ApplyResources(this.lblZoneMatrixSchedule, "lblZoneMatrixSchedule");
            this.lblZoneMatrixSchedule.Name = "lblZoneMatrixSchedule";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.lblZoneMatrixSchedule, ((bool)(resources.GetObject("lblZoneMatrixSchedule.ShowHelp"))));
            // 
            // selectionControlClearanceName
            // 
            this.selectionControlClearanceName.ClientComp = null;
            this.selectionControlClearanceName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.JalvaroClearanceLMbindingSource, "ClearanceName", true));
            this.selectionControlClearanceName.DisableNewOption = false;
            resources.ApplyResources(this.selectionControlClearanceName, "selectionControlClearanceName");
            this.selectionControlClearanceName.EnableGroupToolbar = true;
            this.selectionControlClearanceName.GlobalOnlyOverride = false;
            this.selectionControlClearanceName.GroupsEnabled = false;
            this.selectionControlClearanceName.GroupWhereClause = null;
            this.selectionControlClearanceName.Info = null;
            this.selectionControlClearanceName.Name = "selectionControlClearanceName";
            this.selectionControlClearanceName.ObjectCountThreshold = 2500;
            this.selectionControlClearanceName.ObjectsEnabled = true;
            this.selectionControlClearanceName.ReadOnly = false;
            this.selectionControlClearanceName.SelectionColumns = null;
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.selectionControlClearanceName, ((bool)(resources.GetObject("selectionControlClearanceName.ShowHelp"))));
            this.selectionControlClearanceName.StaticDisplayList = null;
            this.selectionControlClearanceName.ValidPropertyList = new string[0];
            this.selectionControlClearanceName.WhereClause = "Template=0";
            // 
            // lblElevatorSystemID
            // 
            resources.ApplyResources(this.lblElevatorSystemID, "lblElevatorSystemID");
            this.lblElevatorSystemID.Name = "lblElevatorSystemID";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.lblElevatorSystemID, ((bool)(resources.GetObject("lblElevatorSystemID.ShowHelp"))));
            // 
            // txtElevatorSystemID
            // 
            resources.ApplyResources(this.txtElevatorSystemID, "txtElevatorSystemID");
            this.txtElevatorSystemID.Name = "txtElevatorSystemID";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.txtElevatorSystemID, ((bool)(resources.GetObject("txtElevatorSystemID.ShowHelp"))));
            // 
            // lblClearanceID
            // 
            resources.ApplyResources(this.lblClearanceID, "lblClearanceID");
            this.lblClearanceID.Name = "lblClearanceID";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.lblClearanceID, ((bool)(resources.GetObject("lblClearanceID.ShowHelp"))));
            // 
            // gbLandingMatrix
            // 
            this.gbLandingMatrix.Controls.Add(this.dataGridViewLandingMatrix);
            this.gbLandingMatrix.ExtValue = ((long)(0));
            resources.ApplyResources(this.gbLandingMatrix, "gbLandingMatrix");
            this.gbLandingMatrix.Name = "gbLandingMatrix";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.gbLandingMatrix, ((bool)(resources.GetObject("gbLandingMatrix.ShowHelp"))));
            this.gbLandingMatrix.TabStop = false;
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
            resources.ApplyResources(this.dataGridViewLandingMatrix, "dataGridViewLandingMatrix");
            this.dataGridViewLandingMatrix.Name = "dataGridViewLandingMatrix";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this.dataGridViewLandingMatrix, ((bool)(resources.GetObject("dataGridViewLandingMatrix.ShowHelp"))));
            this.dataGridViewLandingMatrix1.Name = "dataGridViewLandingMatrix1";
            this.dataGridViewLandingMatrix1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLandingMatrix2.Name = "dataGridViewLandingMatrix2";
            this.dataGridViewLandingMatrix2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLandingMatrix3.Name = "dataGridViewLandingMatrix3";
            this.dataGridViewLandingMatrix3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLandingMatrix4.Name = "dataGridViewLandingMatrix4";
            this.dataGridViewLandingMatrix4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLandingMatrix5.Name = "dataGridViewLandingMatrix5";
            this.dataGridViewLandingMatrix5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLandingMatrix6.Name = "dataGridViewLandingMatrix6";
            this.dataGridViewLandingMatrix6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLandingMatrix7.Name = "dataGridViewLandingMatrix7";
            this.dataGridViewLandingMatrix7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewLandingMatrix8.Name = "dataGridViewLandingMatrix8";
            this.dataGridViewLandingMatrix8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // JalvaroClearanceLandingMatrixEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlClearanceLM);
            this.Name = "JalvaroClearanceLandingMatrixEditor";
            this.JalvaroClearanceLMhelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.JalvaroClearanceLandingMatrixEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroClearanceLMbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.JalvaroClearanceLMerrorProvider)).EndInit();
            this.tabControlClearanceLM.ResumeLayout(false);
            this.tabPageClearanceLM.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanelCLM.ResumeLayout(false);
            this.tableLayoutPanelCLM.PerformLayout();
            this.gbLandingMatrix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.BindingSource JalvaroClearanceLMbindingSource;
        private System.Windows.Forms.ToolTip JalvaroClearanceLMtoolTip;
        private System.Windows.Forms.ErrorProvider JalvaroClearanceLMerrorProvider;
        private System.Windows.Forms.HelpProvider JalvaroClearanceLMhelpProvider;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix7;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix8;
        private System.Windows.Forms.TabControl tabControlClearanceLM;
        private System.Windows.Forms.TabPage tabPageClearanceLM;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCLM;
        private System.Windows.Forms.Label lblElevatorSystemID;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystemID;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlSchedule;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlClearanceName;
        private System.Windows.Forms.Label lblClearanceID;
        private System.Windows.Forms.Label lblZoneMatrixSchedule;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtEndZone;
        private System.Windows.Forms.Label lblZoneRange;
        private System.Windows.Forms.TextBox txtStartZone;
        private System.Windows.Forms.Label label1;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gbLandingMatrix;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewLandingMatrix;
    }
}
