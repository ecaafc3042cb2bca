namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient
{
    partial class DalroMexUserImportStatusLogForm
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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.importstatuslogdatagridview = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.SerialNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelAccountNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cancelbutton = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.LogButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.importstatuslogdatagridview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // importstatuslogdatagridview
            // 
            this.importstatuslogdatagridview.AllowUserToAddRows = false;
            this.importstatuslogdatagridview.AllowUserToDeleteRows = false;
            this.importstatuslogdatagridview.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.importstatuslogdatagridview.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SerialNo,
            this.UserID,
            this.PanelAccountNumber,
            this.Status});
            this.importstatuslogdatagridview.InvalidValueText = null;
            this.importstatuslogdatagridview.Location = new System.Drawing.Point(2, -1);
            this.importstatuslogdatagridview.MultiSelect = false;
            this.importstatuslogdatagridview.Name = "importstatuslogdatagridview";
            this.importstatuslogdatagridview.OutOfRangeErrorText = null;
            this.importstatuslogdatagridview.RowHeadersWidth = 51;
            this.importstatuslogdatagridview.RowTemplate.Height = 24;
            this.importstatuslogdatagridview.Size = new System.Drawing.Size(1324, 380);
            this.importstatuslogdatagridview.TabIndex = 0;
            // 
            // SerialNo
            // 
            this.SerialNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.SerialNo.HeaderText = "Serial No";
            this.SerialNo.MinimumWidth = 6;
            this.SerialNo.Name = "SerialNo";
            this.SerialNo.ReadOnly = true;
            this.SerialNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SerialNo.Width = 69;
            // 
            // UserID
            // 
            this.UserID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.UserID.HeaderText = "UserID";
            this.UserID.MinimumWidth = 6;
            this.UserID.Name = "UserID";
            this.UserID.ReadOnly = true;
            this.UserID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UserID.Width = 55;
            // 
            // PanelAccountNumber
            // 
            this.PanelAccountNumber.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.PanelAccountNumber.HeaderText = "PanelAccountNumber";
            this.PanelAccountNumber.MinimumWidth = 6;
            this.PanelAccountNumber.Name = "PanelAccountNumber";
            this.PanelAccountNumber.ReadOnly = true;
            this.PanelAccountNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PanelAccountNumber.Width = 144;
            // 
            // Status
            // 
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Status.HeaderText = "Status";
            this.Status.MinimumWidth = 6;
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cancelbutton
            // 
            this.cancelbutton.Location = new System.Drawing.Point(1224, 397);
            this.cancelbutton.Name = "cancelbutton";
            this.cancelbutton.Size = new System.Drawing.Size(102, 32);
            this.cancelbutton.TabIndex = 1;
            this.cancelbutton.Text = "Cancel";
            this.cancelbutton.UseVisualStyleBackColor = true;
            this.cancelbutton.Click += new System.EventHandler(this.cancelbutton_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // LogButton
            // 
            this.LogButton.Location = new System.Drawing.Point(1109, 397);
            this.LogButton.Name = "LogButton";
            this.LogButton.Size = new System.Drawing.Size(97, 32);
            this.LogButton.TabIndex = 2;
            this.LogButton.Text = "Import Log ";
            this.LogButton.UseVisualStyleBackColor = true;
            // 
            // DalroMexUserImportStatusLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1338, 450);
            this.Controls.Add(this.LogButton);
            this.Controls.Add(this.cancelbutton);
            this.Controls.Add(this.importstatuslogdatagridview);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DalroMexUserImportStatusLogForm";
            this.Text = "ITV2 User Import Status Log";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DalroMexUserImportStatusLogForm_FormClosed);
            this.Load += new System.EventHandler(this.DalroMexUserImportStatusLogForm_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DalroMexUserImportStatusLogForm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.importstatuslogdatagridview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView importstatuslogdatagridview;
        private System.Windows.Forms.Button cancelbutton;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button LogButton;
        private System.Windows.Forms.DataGridViewTextBoxColumn SerialNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserID;
        private System.Windows.Forms.DataGridViewTextBoxColumn PanelAccountNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
    }
}
