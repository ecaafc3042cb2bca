namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    #region UsingDirectives

    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;

    #endregion

    /// <summary>
    /// class for output operation form
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class OutputOperationForm
    {
        /// <summary>
        /// contain the required components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// button for the accept feed backs form
        /// </summary>
        private Button btnOk;

        /// <summary>
        /// button for the decline feed back form
        /// </summary>
        private Button btnCancel;

        /// <summary>
        /// label to show text of select output
        /// </summary>
        private Label lblOutput;

        /// <summary>
        /// to hold the error provider display
        /// </summary>
        private ErrorProvider errorProvider1;

        /// <summary>
        /// text box for access code
        /// </summary>
        private TextBox textBoxAccessCode;

        /// <summary>
        /// label for access code.
        /// </summary>
        private Label labelAccessCode;

        /// <summary>
        /// method to dispose
        /// </summary>
        /// <param name="disposing">parameter</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// method to initilize partition
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.lblOutput = new Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.textBoxAccessCode = new System.Windows.Forms.TextBox();
            this.labelAccessCode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonOk
            // 
            this.btnOk.Location = new System.Drawing.Point(9, 51);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(133, 50);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // lableOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(27, 13);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(0, 13);
            this.lblOutput.TabIndex = 3;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // textBoxAccessCode
            // 
            this.textBoxAccessCode.Location = new System.Drawing.Point(91, 9);
            this.textBoxAccessCode.Name = "textBoxAccessCode";
            this.textBoxAccessCode.Size = new System.Drawing.Size(117, 20);
            this.textBoxAccessCode.TabIndex = 8;
            this.textBoxAccessCode.UseSystemPasswordChar = true;
            // 
            // labelAccessCode
            // 
            this.labelAccessCode.AutoSize = true;
            this.labelAccessCode.Location = new System.Drawing.Point(12, 13);
            this.labelAccessCode.Name = "labelAccessCode";
            this.labelAccessCode.Size = new System.Drawing.Size(73, 13);
            this.labelAccessCode.TabIndex = 9;
            this.labelAccessCode.Text = "Access Code:";
            // 
            // OutputOperationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(254, 92);
            this.Controls.Add(this.labelAccessCode);
            this.Controls.Add(this.textBoxAccessCode);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "OutputOperationForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PartitionOperationFormFormClosing);
            this.Load += new System.EventHandler(this.OutputOperationFormLoad);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
