namespace BRAVEBEX.Enterprise.Client.OTIS
{
    partial class OTISDefaultLandingMatrixEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OTISDefaultLandingMatrixEditor));
            this.OTISDefaultLMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.OTISDefaultLMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.OTISDefaultLMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.OTISDefaultLMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.groupBox1 = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.dataGridDLMRear = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.tabControlDefaultLM = new System.Windows.Forms.TabControl();
            this.tabPageDefaultLM = new System.Windows.Forms.TabPage();
            this.gbLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.dataGridViewLandingMatrix = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.tabPageRearDLM = new System.Windows.Forms.TabPage();
            this.dataGridViewLandingMatrix1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix6 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix7 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewLandingMatrix8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.OTISDefaultLMbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OTISDefaultLMerrorProvider)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDLMRear)).BeginInit();
            this.tabControlDefaultLM.SuspendLayout();
            this.tabPageDefaultLM.SuspendLayout();
            this.gbLandingMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).BeginInit();
            this.tabPageRearDLM.SuspendLayout();
            this.SuspendLayout();
            // 
            // OTISDefaultLMerrorProvider
            // 
            this.OTISDefaultLMerrorProvider.ContainerControl = this;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridDLMRear);
            this.groupBox1.ExtValue = ((long)(0));
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.OTISDefaultLMhelpProvider.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // 
            // dataGridDLMRear
            // 
            this.dataGridDLMRear.AllowUserToAddRows = false;
            this.dataGridDLMRear.AllowUserToDeleteRows = false;
            this.dataGridDLMRear.AllowUserToResizeColumns = false;
            this.dataGridDLMRear.AllowUserToResizeRows = false;
            this.dataGridDLMRear.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridDLMRear.ControlChanged = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridDLMRear.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridDLMRear, "dataGridDLMRear");
            this.dataGridDLMRear.Name = "dataGridDLMRear";
            this.OTISDefaultLMhelpProvider.SetShowHelp(this.dataGridDLMRear, ((bool)(resources.GetObject("dataGridDLMRear.ShowHelp"))));
            this.dataGridDLMRear.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridDLMRear_CellContentClick);
            // 
            // tabControlDefaultLM
            // 
            this.tabControlDefaultLM.Controls.Add(this.tabPageDefaultLM);
            this.tabControlDefaultLM.Controls.Add(this.tabPageRearDLM);
            resources.ApplyResources(this.tabControlDefaultLM, "tabControlDefaultLM");
            this.tabControlDefaultLM.Name = "tabControlDefaultLM";
            this.tabControlDefaultLM.SelectedIndex = 0;
            this.OTISDefaultLMhelpProvider.SetShowHelp(this.tabControlDefaultLM, ((bool)(resources.GetObject("tabControlDefaultLM.ShowHelp"))));
            this.tabControlDefaultLM.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlDefaultLM_Selecting);
            // 
            // tabPageDefaultLM
            // 
            this.tabPageDefaultLM.Controls.Add(this.gbLandingMatrix);
            resources.ApplyResources(this.tabPageDefaultLM, "tabPageDefaultLM");
            this.tabPageDefaultLM.Name = "tabPageDefaultLM";
            this.OTISDefaultLMhelpProvider.SetShowHelp(this.tabPageDefaultLM, ((bool)(resources.GetObject("tabPageDefaultLM.ShowHelp"))));
            this.tabPageDefaultLM.UseVisualStyleBackColor = true;
            // 
            // gbLandingMatrix
            // 
            this.gbLandingMatrix.Controls.Add(this.dataGridViewLandingMatrix);
            this.gbLandingMatrix.ExtValue = ((long)(0));
            resources.ApplyResources(this.gbLandingMatrix, "gbLandingMatrix");
            this.gbLandingMatrix.Name = "gbLandingMatrix";
            this.OTISDefaultLMhelpProvider.SetShowHelp(this.gbLandingMatrix, ((bool)(resources.GetObject("gbLandingMatrix.ShowHelp"))));
            this.gbLandingMatrix.TabStop = false;
            // 
            // dataGridViewLandingMatrix
            // 
            this.dataGridViewLandingMatrix.AllowUserToAddRows = false;
            this.dataGridViewLandingMatrix.AllowUserToDeleteRows = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeColumns = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeRows = false;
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
            this.OTISDefaultLMhelpProvider.SetShowHelp(this.dataGridViewLandingMatrix, ((bool)(resources.GetObject("dataGridViewLandingMatrix.ShowHelp"))));
            this.dataGridViewLandingMatrix.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewLandingMatrix_CellContentClick);
            // 
            // tabPageRearDLM
            // 
            this.tabPageRearDLM.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabPageRearDLM, "tabPageRearDLM");
            this.tabPageRearDLM.Name = "tabPageRearDLM";
            this.OTISDefaultLMhelpProvider.SetShowHelp(this.tabPageRearDLM, ((bool)(resources.GetObject("tabPageRearDLM.ShowHelp"))));
            this.tabPageRearDLM.UseVisualStyleBackColor = true;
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
            // OTISDefaultLandingMatrixEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlDefaultLM);
            this.Name = "OTISDefaultLandingMatrixEditor";
            this.OTISDefaultLMhelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.OTISDefaultLandingMatrixEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.OTISDefaultLMbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OTISDefaultLMerrorProvider)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridDLMRear)).EndInit();
            this.tabControlDefaultLM.ResumeLayout(false);
            this.tabPageDefaultLM.ResumeLayout(false);
            this.gbLandingMatrix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).EndInit();
            this.tabPageRearDLM.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource OTISDefaultLMbindingSource;
        private System.Windows.Forms.ToolTip OTISDefaultLMtoolTip;
        private System.Windows.Forms.ErrorProvider OTISDefaultLMerrorProvider;
        private System.Windows.Forms.HelpProvider OTISDefaultLMhelpProvider;
        private System.Windows.Forms.TabControl tabControlDefaultLM;
        private System.Windows.Forms.TabPage tabPageDefaultLM;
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
        private System.Windows.Forms.TabPage tabPageRearDLM;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBox1;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridDLMRear;
    }
}
