namespace BRAVEBEX.Enterprise.Client.Veldadex.GridView
{
    partial class frmLifts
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.liftOk = new System.Windows.Forms.Button();
            this.groupBoxLifts = new System.Windows.Forms.GroupBox();
            this.dataGridViewLifts = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.Lifts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripVeldadexCallType = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddCallType = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemoveCallType = new System.Windows.Forms.ToolStripButton();
            this.groupBoxLifts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLifts)).BeginInit();
            this.toolStripVeldadexCallType.SuspendLayout();
            this.SuspendLayout();
            // 
            // liftOk
            // 
            this.liftOk.Location = new System.Drawing.Point(87, 267);
            this.liftOk.Name = "liftOk";
            this.liftOk.Size = new System.Drawing.Size(75, 23);
            this.liftOk.TabIndex = 11;
            this.liftOk.UseVisualStyleBackColor = true;
            this.liftOk.Click += new System.EventHandler(this.Ok_Click);
            // 
            // groupBoxLifts
            // 
            this.groupBoxLifts.Controls.Add(this.dataGridViewLifts);
            this.groupBoxLifts.Controls.Add(this.toolStripVeldadexCallType);
            this.groupBoxLifts.Location = new System.Drawing.Point(12, 12);
            this.groupBoxLifts.Name = "groupBoxLifts";
            this.groupBoxLifts.Size = new System.Drawing.Size(153, 250);
            this.groupBoxLifts.TabIndex = 10;
            this.groupBoxLifts.TabStop = false;
            // 
            // dataGridViewLifts
            // 
            this.dataGridViewLifts.AllowUserToAddRows = false;
            this.dataGridViewLifts.AllowUserToDeleteRows = false;
            this.dataGridViewLifts.AllowUserToResizeRows = false;
            this.dataGridViewLifts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewLifts.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Lifts});
            this.dataGridViewLifts.ControlChanged = true;
            this.dataGridViewLifts.InvalidValueText = null;
            this.dataGridViewLifts.Location = new System.Drawing.Point(8, 44);
            this.dataGridViewLifts.Name = "dataGridViewLifts";
            this.dataGridViewLifts.OutOfRangeErrorText = null;
            this.dataGridViewLifts.Size = new System.Drawing.Size(129, 200);
            this.dataGridViewLifts.TabIndex = 15;
            this.dataGridViewLifts.Text = "dataGridView1";
            // 
            // Lifts
            // 
            this.Lifts.HeaderText = "";
            this.Lifts.Name = "Lifts";
            this.Lifts.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Lifts.Width = 75;
            // 
            // toolStripVeldadexCallType
            // 
            this.toolStripVeldadexCallType.BackColor = System.Drawing.Color.Transparent;
            this.toolStripVeldadexCallType.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddCallType,
            this.toolStripButtonRemoveCallType});
            this.toolStripVeldadexCallType.Location = new System.Drawing.Point(3, 16);
            this.toolStripVeldadexCallType.Name = "toolStripVeldadexCallType";
            this.toolStripVeldadexCallType.Size = new System.Drawing.Size(147, 25);
            this.toolStripVeldadexCallType.TabIndex = 5;
            // 
            // toolStripButtonAddCallType
            // 
            this.toolStripButtonAddCallType.Image = global::BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Add_ico;
            this.toolStripButtonAddCallType.Name = "toolStripButtonAddCallType";
            this.toolStripButtonAddCallType.Size = new System.Drawing.Size(49, 22);
            this.toolStripButtonAddCallType.Text = "Add";
            this.toolStripButtonAddCallType.Click += new System.EventHandler(this.toolStripButtonAddCallType_Click);
            // 
            // toolStripButtonRemoveCallType
            // 
            this.toolStripButtonRemoveCallType.Image = global::BRAVEBEX.Enterprise.Client.Veldadex.Properties.Resources.Add_ico;
            this.toolStripButtonRemoveCallType.Name = "toolStripButtonRemoveCallType";
            this.toolStripButtonRemoveCallType.Size = new System.Drawing.Size(70, 22);
            this.toolStripButtonRemoveCallType.Text = "Remove";
            this.toolStripButtonRemoveCallType.Click += new System.EventHandler(this.toolStripButtonRemoveCallType_Click);
            // 
            // frmLifts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(177, 290);
            this.ControlBox = false;
            this.Controls.Add(this.liftOk);
            this.Controls.Add(this.groupBoxLifts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLifts";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Lifts_Load);
            this.groupBoxLifts.ResumeLayout(false);
            this.groupBoxLifts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLifts)).EndInit();
            this.toolStripVeldadexCallType.ResumeLayout(false);
            this.toolStripVeldadexCallType.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button liftOk;
        private System.Windows.Forms.GroupBox groupBoxLifts;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewLifts;
        private System.Windows.Forms.DataGridViewTextBoxColumn Lifts;
        private System.Windows.Forms.ToolStrip toolStripVeldadexCallType;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddCallType;
        private System.Windows.Forms.ToolStripButton toolStripButtonRemoveCallType;
    }
}
