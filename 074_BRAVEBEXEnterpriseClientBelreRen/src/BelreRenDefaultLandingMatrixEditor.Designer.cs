namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    partial class BelreRenDefaultLandingMatrixEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingSource TKDefaultLMbindingSource;
        private System.Windows.Forms.ToolTip TKDefaultLMtoolTip;
        private System.Windows.Forms.ErrorProvider TKDefaultLMerrorProvider;
        private System.Windows.Forms.HelpProvider TKDefaultLMhelpProvider;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BelreRenDefaultLandingMatrixEditor));
            this.TKDefaultLMbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.TKDefaultLMtoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TKDefaultLMerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TKDefaultLMhelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabControlDefaultLM = new System.Windows.Forms.TabControl();
            this.tabPageDefaultLM = new System.Windows.Forms.TabPage();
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
            ((System.ComponentModel.ISupportInitialize)(this.TKDefaultLMbindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TKDefaultLMerrorProvider)).BeginInit();
            this.tabControlDefaultLM.SuspendLayout();
            this.tabPageDefaultLM.SuspendLayout();
            this.gbLandingMatrix.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).BeginInit();
            this.SuspendLayout();
            // 
            // TKDefaultLMerrorProvider
            // 
            this.TKDefaultLMerrorProvider.ContainerControl = this;
            // 
            // tabControlDefaultLM
            // 
            this.tabControlDefaultLM.Controls.Add(this.tabPageDefaultLM);
            resources.ApplyResources(this.tabControlDefaultLM, "tabControlDefaultLM");
            this.tabControlDefaultLM.Name = "tabControlDefaultLM";
            this.tabControlDefaultLM.SelectedIndex = 0;
            // 
            // tabPageDefaultLM
            // 
            this.tabPageDefaultLM.Controls.Add(this.gbLandingMatrix);
            resources.ApplyResources(this.tabPageDefaultLM, "tabPageDefaultLM");
            this.tabPageDefaultLM.Name = "tabPageDefaultLM";
            this.tabPageDefaultLM.UseVisualStyleBackColor = true;
            // 
            // gbLandingMatrix
            // 
            this.gbLandingMatrix.Controls.Add(this.dataGridViewLandingMatrix);
            this.gbLandingMatrix.ExtValue = ((long)(0));
            resources.ApplyResources(this.gbLandingMatrix, "gbLandingMatrix");
            this.gbLandingMatrix.Name = "gbLandingMatrix";
            this.gbLandingMatrix.TabStop = false;
            // 
            // dataGridViewLandingMatrix
            // 
            this.dataGridViewLandingMatrix.AllowUserToAddRows = false;
            this.dataGridViewLandingMatrix.AllowUserToDeleteRows = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeColumns = false;
            this.dataGridViewLandingMatrix.AllowUserToResizeRows = false;
            this.dataGridViewLandingMatrix.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // 
            // dataGridViewLandingMatrix.ControlChanged
            // 
            this.dataGridViewLandingMatrix.ControlChanged = true;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLandingMatrix.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewLandingMatrix, "dataGridViewLandingMatrix");
            this.dataGridViewLandingMatrix.Name = "dataGridViewLandingMatrix";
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
            // BelreRenDefaultLandingMatrixEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlDefaultLM);
            this.Name = "BelreRenDefaultLandingMatrixEditor";
            this.Load += new System.EventHandler(this.BelreRenDefaultLandingMatrixEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TKDefaultLMbindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TKDefaultLMerrorProvider)).EndInit();
            this.tabControlDefaultLM.ResumeLayout(false);
            this.tabPageDefaultLM.ResumeLayout(false);
            this.gbLandingMatrix.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLandingMatrix)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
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
    }
}
