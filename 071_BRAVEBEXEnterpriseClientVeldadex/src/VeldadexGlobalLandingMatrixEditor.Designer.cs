namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    partial class VeldadexGlobalLandingMatrixEditor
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
            this.VeldadexGLMErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.VeldadexGLMHelpProvider = new System.Windows.Forms.HelpProvider();
            this.VeldadexGLMBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.VeldadexGLMToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControlGLM = new System.Windows.Forms.TabControl();
            this.tabPageGeneralGLM = new System.Windows.Forms.TabPage();
            this.GlobalLMGrpBox = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.GlobalLMDataGridView = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn2 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn3 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewCheckBoxColumn4 = new System.Windows.Forms.DataGridViewCheckBoxColumn();

            ((System.ComponentModel.ISupportInitialize)(this.VeldadexGLMErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexGLMBindingSource)).BeginInit();
            this.tabControlGLM.SuspendLayout();
            this.tabPageGeneralGLM.SuspendLayout();
            this.GlobalLMGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GlobalLMDataGridView)).BeginInit();
            this.SuspendLayout();

            // 
            // VeldadexGLMErrorProvider
            // 
            this.VeldadexGLMErrorProvider.ContainerControl = this;

            // 
            // tabControlGLM
            // 
            this.tabControlGLM.Controls.Add(this.tabPageGeneralGLM);
            this.tabControlGLM.Location = new System.Drawing.Point(4, 4);
            this.tabControlGLM.Name = "tabControlGLM";
            this.tabControlGLM.SelectedIndex = 0;
            this.tabControlGLM.Size = new System.Drawing.Size(455, 420);
            this.tabControlGLM.TabIndex = 0;
            // 
            // tabPageGeneralGLM
            // 
            this.tabPageGeneralGLM.Controls.Add(this.GlobalLMGrpBox);
            this.tabPageGeneralGLM.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneralGLM.Name = "tabPageGeneralGLM";
            this.tabPageGeneralGLM.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneralGLM.Size = new System.Drawing.Size(447, 394);
            this.tabPageGeneralGLM.TabIndex = 0;
            this.tabPageGeneralGLM.UseVisualStyleBackColor = true;
            // 
            // GlobalLMGrpBox
            // 
            this.GlobalLMGrpBox.Controls.Add(this.GlobalLMDataGridView);
            this.GlobalLMGrpBox.ExtValue = ((long)(0));
            this.GlobalLMGrpBox.Location = new System.Drawing.Point(7, 7);
            this.GlobalLMGrpBox.Name = "GlobalLMGrpBox";
            this.GlobalLMGrpBox.Size = new System.Drawing.Size(434, 382);
            this.GlobalLMGrpBox.TabIndex = 0;
            this.GlobalLMGrpBox.TabStop = false;
            // 
            // GlobalLMDataGridView
            // 
            this.GlobalLMDataGridView.AllowUserToAddRows = false;
            this.GlobalLMDataGridView.AllowUserToDeleteRows = false;
            this.GlobalLMDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GlobalLMDataGridView.InvalidValueText = null;
            this.GlobalLMDataGridView.Location = new System.Drawing.Point(7, 20);
            this.GlobalLMDataGridView.Name = "GlobalLMDataGridView";
            this.GlobalLMDataGridView.OutOfRangeErrorText = null;
            this.GlobalLMDataGridView.RowHeadersVisible = false;
            this.GlobalLMDataGridView.Size = new System.Drawing.Size(421, 351);
            this.GlobalLMDataGridView.TabIndex = 0;
            this.GlobalLMDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GlobalLMDataGridView_CellContentClick);
            // 
			// dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "Column1";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
			// dataGridViewCheckBoxColumn2
            // 
            this.dataGridViewCheckBoxColumn2.HeaderText = "Column2";
            this.dataGridViewCheckBoxColumn2.Name = "dataGridViewCheckBoxColumn2";
            this.dataGridViewCheckBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
			// dataGridViewCheckBoxColumn3
            // 
            this.dataGridViewCheckBoxColumn3.HeaderText = "Column3";
            this.dataGridViewCheckBoxColumn3.Name = "dataGridViewCheckBoxColumn3";
            this.dataGridViewCheckBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
			// dataGridViewCheckBoxColumn4
            // 
            this.dataGridViewCheckBoxColumn4.HeaderText = "Column4";
            this.dataGridViewCheckBoxColumn4.Name = "dataGridViewCheckBoxColumn4";
            this.dataGridViewCheckBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;

            // 
            // VeldadexGlobalLandingMatrixEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlGLM);
            this.Name = "VeldadexGlobalLandingMatrixEditor";
            this.Size = new System.Drawing.Size(463, 431);
            this.Load += new System.EventHandler(this.VeldadexGlobalLandingMatrixEditor_Load);

            ((System.ComponentModel.ISupportInitialize)(this.VeldadexGLMErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VeldadexGLMBindingSource)).EndInit();
            this.tabControlGLM.ResumeLayout(false);
            this.tabPageGeneralGLM.ResumeLayout(false);
            this.GlobalLMGrpBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GlobalLMDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider VeldadexGLMErrorProvider;
        private System.Windows.Forms.HelpProvider VeldadexGLMHelpProvider;
        private System.Windows.Forms.BindingSource VeldadexGLMBindingSource;
        private System.Windows.Forms.ToolTip VeldadexGLMToolTip;
        private System.Windows.Forms.TabControl tabControlGLM;
        private System.Windows.Forms.TabPage tabPageGeneralGLM;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox GlobalLMGrpBox;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView GlobalLMDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
    }
}
