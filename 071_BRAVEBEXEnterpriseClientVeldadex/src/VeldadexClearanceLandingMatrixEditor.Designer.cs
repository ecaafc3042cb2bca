namespace BRAVEBEX.Enterprise.Client.Veldadex {
    partial class VeldadexClearanceLandingMatrixEditor {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VeldadexClearanceLandingMatrixEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtElevatorSystemID = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.VeldadexClearanceLMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblElevatorSystemID = new System.Windows.Forms.Label();
            this.lblClearanceID = new System.Windows.Forms.Label();
            this.VeldadexClearanceLMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.VeldadexClearanceLMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.VeldadexClearanceLMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabControlClearanceLM = new System.Windows.Forms.TabControl();
            this.tabPageClearanceLM = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.selectionControlClearanceName = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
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
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexClearanceLMbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexClearanceLMerrorProvider)).BeginInit();
            this.tabControlClearanceLM.SuspendLayout();
            this.tabPageClearanceLM.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbLandingMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).BeginInit();
            this.SuspendLayout();
            // 
            // txtElevatorSystemID
            // 
            resources.ApplyResources(this.txtElevatorSystemID, "txtElevatorSystemID");
            this.txtElevatorSystemID.Name = "txtElevatorSystemID";
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.txtElevatorSystemID, ((bool)(resources.GetObject("txtElevatorSystemID.ShowHelp"))));
            // 
            // lblElevatorSystemID
            // 
            resources.ApplyResources(this.lblElevatorSystemID, "lblElevatorSystemID");
            this.lblElevatorSystemID.Name = "lblElevatorSystemID";
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.lblElevatorSystemID, ((bool)(resources.GetObject("lblElevatorSystemID.ShowHelp"))));
            // 
            // lblClearanceID
            // 
            resources.ApplyResources(this.lblClearanceID, "lblClearanceID");
            this.lblClearanceID.Name = "lblClearanceID";
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.lblClearanceID, ((bool)(resources.GetObject("lblClearanceID.ShowHelp"))));
            // 
            // VeldadexClearanceLMerrorProvider
            // 
            this.VeldadexClearanceLMerrorProvider.ContainerControl = this;
            // 
            // tabControlClearanceLM
            // 
            this.tabControlClearanceLM.Controls.Add(this.tabPageClearanceLM);
            resources.ApplyResources(this.tabControlClearanceLM, "tabControlClearanceLM");
            this.tabControlClearanceLM.Name = "tabControlClearanceLM";
            this.tabControlClearanceLM.SelectedIndex = 0;
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.tabControlClearanceLM, ((bool)(resources.GetObject("tabControlClearanceLM.ShowHelp"))));
            // 
            // tabPageClearanceLM
            // 
            this.tabPageClearanceLM.Controls.Add(this.tableLayoutPanel1);
            this.tabPageClearanceLM.Controls.Add(this.gbLandingMatrix);
            resources.ApplyResources(this.tabPageClearanceLM, "tabPageClearanceLM");
            this.tabPageClearanceLM.Name = "tabPageClearanceLM";
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.tabPageClearanceLM, ((bool)(resources.GetObject("tabPageClearanceLM.ShowHelp"))));
            this.tabPageClearanceLM.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.selectionControlClearanceName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblClearanceID, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblElevatorSystemID, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtElevatorSystemID, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.tableLayoutPanel1, ((bool)(resources.GetObject("tableLayoutPanel1.ShowHelp"))));
            // 
            // selectionControlClearanceName
            // 
            resources.ApplyResources(this.selectionControlClearanceName, "selectionControlClearanceName");
            this.selectionControlClearanceName.ClientComp = null;
            this.selectionControlClearanceName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.VeldadexClearanceLMbindingSource, "ClearanceName", true));
            this.selectionControlClearanceName.GlobalOnlyOverride = false;
            this.selectionControlClearanceName.Name = "selectionControlClearanceName";
            this.selectionControlClearanceName.ReadOnly = false;
            this.selectionControlClearanceName.SelectionColumns = null;
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.selectionControlClearanceName, ((bool)(resources.GetObject("selectionControlClearanceName.ShowHelp"))));
            this.selectionControlClearanceName.ValidPropertyList = new string[0];
            // 
            // gbLandingMatrix
            // 
            this.gbLandingMatrix.Controls.Add(this.dataGridViewLandingMatrix);
            this.gbLandingMatrix.ExtValue = ((long)(0));
            resources.ApplyResources(this.gbLandingMatrix, "gbLandingMatrix");
            this.gbLandingMatrix.Name = "gbLandingMatrix";
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.gbLandingMatrix, ((bool)(resources.GetObject("gbLandingMatrix.ShowHelp"))));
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
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this.dataGridViewLandingMatrix, ((bool)(resources.GetObject("dataGridViewLandingMatrix.ShowHelp"))));
            this.dataGridViewLandingMatrix.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewLandingMatrix_CellContentClick);
            // 
            // dataGridViewLandingMatrix1
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix1, "dataGridViewLandingMatrix1");
            this.dataGridViewLandingMatrix1.Name = "dataGridViewLandingMatrix1";
            this.dataGridViewLandingMatrix1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix2
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix2, "dataGridViewLandingMatrix2");
            this.dataGridViewLandingMatrix2.Name = "dataGridViewLandingMatrix2";
            this.dataGridViewLandingMatrix2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix3
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix3, "dataGridViewLandingMatrix3");
            this.dataGridViewLandingMatrix3.Name = "dataGridViewLandingMatrix3";
            this.dataGridViewLandingMatrix3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix4
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix4, "dataGridViewLandingMatrix4");
            this.dataGridViewLandingMatrix4.Name = "dataGridViewLandingMatrix4";
            this.dataGridViewLandingMatrix4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix5
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix5, "dataGridViewLandingMatrix5");
            this.dataGridViewLandingMatrix5.Name = "dataGridViewLandingMatrix5";
            this.dataGridViewLandingMatrix5.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix6
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix6, "dataGridViewLandingMatrix6");
            this.dataGridViewLandingMatrix6.Name = "dataGridViewLandingMatrix6";
            this.dataGridViewLandingMatrix6.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix7
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix7, "dataGridViewLandingMatrix7");
            this.dataGridViewLandingMatrix7.Name = "dataGridViewLandingMatrix7";
            this.dataGridViewLandingMatrix7.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewLandingMatrix8
            // 
            resources.ApplyResources(this.dataGridViewLandingMatrix8, "dataGridViewLandingMatrix8");
            this.dataGridViewLandingMatrix8.Name = "dataGridViewLandingMatrix8";
            this.dataGridViewLandingMatrix8.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // VeldadexClearanceLandingMatrixEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlClearanceLM);
            this.Name = "VeldadexClearanceLandingMatrixEditor";
            this.VeldadexClearanceLMhelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.VeldadexClearanceLandingMatrixEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexClearanceLMbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexClearanceLMerrorProvider)).EndInit();
            this.tabControlClearanceLM.ResumeLayout(false);
            this.tabPageClearanceLM.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbLandingMatrix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtElevatorSystemID;
        private System.Windows.Forms.Label lblElevatorSystemID;
        private System.Windows.Forms.Label lblClearanceID;
        private System.Windows.Forms.BindingSource VeldadexClearanceLMbindingSource;
        private System.Windows.Forms.ToolTip VeldadexClearanceLMtoolTip;
        private System.Windows.Forms.ErrorProvider VeldadexClearanceLMerrorProvider;
        private System.Windows.Forms.HelpProvider VeldadexClearanceLMhelpProvider;
        private System.Windows.Forms.TabControl tabControlClearanceLM;
        private System.Windows.Forms.TabPage tabPageClearanceLM;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewLandingMatrix;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix5;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix6;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix7;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewLandingMatrix8;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox gbLandingMatrix;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlClearanceName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    }
}
