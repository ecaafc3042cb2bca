using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public partial class PrgressbarDialogboxwindow
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblNoOfPSyn;
        private System.Windows.Forms.Button BtnClose;
        private System.Windows.Forms.Label lblmsgforclearnotmapping;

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
            progressBar1 = new ProgressBar();
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            lblHeader = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            lblmsgforclearnotmapping = new System.Windows.Forms.Label();
            lblNoOfPSyn = new System.Windows.Forms.Label();
            BtnClose = new System.Windows.Forms.Button();
            panel1.SuspendLayout();
            SuspendLayout();
            progressBar1.Location = new Point(-1, 80);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(341, 21);
            progressBar1.TabIndex = 0;
            progressBar1.UseWaitCursor = true;
            lblHeader.AutoSize = true;
            lblHeader.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblHeader.Location = new System.Drawing.Point(14, 10);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new System.Drawing.Size(10, 13);
            lblHeader.TabIndex = 1;
            lblHeader.Text = ".";
            panel1.Controls.Add(lblmsgforclearnotmapping);
            panel1.Controls.Add(lblNoOfPSyn);
            panel1.Controls.Add(lblHeader);
            panel1.Location = new System.Drawing.Point(-1, 12);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(333, 55);
            panel1.TabIndex = 2;
            lblmsgforclearnotmapping.AutoSize = true;
            lblmsgforclearnotmapping.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblmsgforclearnotmapping.ForeColor = Color.Red;
            lblmsgforclearnotmapping.Location = new System.Drawing.Point(12, 38);
            lblmsgforclearnotmapping.Name = "lblmsgforclearnotmapping";
            lblmsgforclearnotmapping.Size = new System.Drawing.Size(0, 13);
            lblmsgforclearnotmapping.TabIndex = 2;
            lblNoOfPSyn.AutoSize = true;
            lblNoOfPSyn.Location = new System.Drawing.Point(14, 38);
            lblNoOfPSyn.Name = "lblNoOfPSyn";
            lblNoOfPSyn.Size = new System.Drawing.Size(0, 13);
            lblNoOfPSyn.TabIndex = 0;
            BtnClose.DialogResult = DialogResult.Cancel;
            BtnClose.Location = new System.Drawing.Point(113, 125);
            BtnClose.Name = "BtnClose";
            BtnClose.Size = new System.Drawing.Size(105, 32);
            BtnClose.TabIndex = 3;
            BtnClose.Text = "Close";
            BtnClose.UseVisualStyleBackColor = true;
            BtnClose.Click += BtnClose_Click;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = BtnClose;
            ClientSize = new System.Drawing.Size(335, 159);
            ControlBox = false;
            Controls.Add(BtnClose);
            Controls.Add(panel1);
            Controls.Add(progressBar1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "PrgressbarDialogboxwindow";
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
