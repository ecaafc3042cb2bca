namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    partial class PartitionOperationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxAccessCode;
        private System.Windows.Forms.Label labelAccessCode;
        private System.Windows.Forms.GroupBox groupBoxOperationMode;
        public System.Windows.Forms.RadioButton radioButtonQuickArm;
        public System.Windows.Forms.RadioButton radioButtonNightArm;
        public System.Windows.Forms.RadioButton radioButtonAwayArm;
        public System.Windows.Forms.RadioButton radioButtonStayArm;
        public System.Windows.Forms.RadioButton radioButtonUserArm;
        public System.Windows.Forms.RadioButton radioButtonArmWithNoEntryDelay;
        public System.Windows.Forms.RadioButton radioButtonDisarm;
        private System.Windows.Forms.ErrorProvider errorProviderPartitionArmDisarm;
        public System.Windows.Forms.RadioButton radioButtonStayArmWithNoEntryDelay;
        public System.Windows.Forms.RadioButton radioButtonInstantStayArm;

        #region Windows Form Designer generated code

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartitionOperationForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.textBoxAccessCode = new System.Windows.Forms.TextBox();
            this.labelAccessCode = new System.Windows.Forms.Label();
            this.groupBoxOperationMode = new System.Windows.Forms.GroupBox();
            this.radioButtonInstantStayArm = new System.Windows.Forms.RadioButton();
            this.radioButtonStayArmWithNoEntryDelay = new System.Windows.Forms.RadioButton();
            this.radioButtonDisarm = new System.Windows.Forms.RadioButton();
            this.radioButtonArmWithNoEntryDelay = new System.Windows.Forms.RadioButton();
            this.radioButtonUserArm = new System.Windows.Forms.RadioButton();
            this.radioButtonQuickArm = new System.Windows.Forms.RadioButton();
            this.radioButtonNightArm = new System.Windows.Forms.RadioButton();
            this.radioButtonAwayArm = new System.Windows.Forms.RadioButton();
            this.radioButtonStayArm = new System.Windows.Forms.RadioButton();
            this.errorProviderPartitionArmDisarm = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBoxOperationMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPartitionArmDisarm)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(621, 121);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // buttonOK
            // 
            this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOK.Location = new System.Drawing.Point(535, 121);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // textBoxAccessCode
            // 
            this.textBoxAccessCode.Location = new System.Drawing.Point(114, 122);
            this.textBoxAccessCode.Name = "textBoxAccessCode";
            this.textBoxAccessCode.Size = new System.Drawing.Size(129, 20);
            this.textBoxAccessCode.TabIndex = 7;
            this.textBoxAccessCode.UseSystemPasswordChar = true;
            // 
            // labelAccessCode
            // 
            this.labelAccessCode.AutoSize = true;
            this.labelAccessCode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelAccessCode.Location = new System.Drawing.Point(22, 126);
            this.labelAccessCode.Name = "labelAccessCode";
            this.labelAccessCode.Size = new System.Drawing.Size(0, 13);
            this.labelAccessCode.TabIndex = 6;
            // 
            // groupBoxOperationMode
            // 
            this.groupBoxOperationMode.Controls.Add(this.radioButtonInstantStayArm);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonStayArmWithNoEntryDelay);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonDisarm);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonArmWithNoEntryDelay);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonUserArm);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonQuickArm);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonNightArm);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonAwayArm);
            this.groupBoxOperationMode.Controls.Add(this.radioButtonStayArm);
            this.groupBoxOperationMode.Location = new System.Drawing.Point(12, 12);
            this.groupBoxOperationMode.Name = "groupBoxOperationMode";
            this.groupBoxOperationMode.Size = new System.Drawing.Size(699, 97);
            this.groupBoxOperationMode.TabIndex = 5;
            this.groupBoxOperationMode.TabStop = false;
            // 
            // radioButtonInstantStayArm
            // 
            this.radioButtonInstantStayArm.AutoSize = true;
            this.radioButtonInstantStayArm.Location = new System.Drawing.Point(488, 43);
            this.radioButtonInstantStayArm.Name = "radioButtonInstantStayArm";

            this.radioButtonInstantStayArm.Size = new System.Drawing.Size(14, 13);
            this.radioButtonInstantStayArm.TabIndex = 12;
            this.radioButtonInstantStayArm.UseVisualStyleBackColor = true;
            // 
            // radioButtonStayArmWithNoEntryDelay
            // 
            this.radioButtonStayArmWithNoEntryDelay.AutoSize = true;
            this.radioButtonStayArmWithNoEntryDelay.Location = new System.Drawing.Point(249, 68);
            this.radioButtonStayArmWithNoEntryDelay.Name = "radioButtonStayArmWithNoEntryDelay";
            this.radioButtonStayArmWithNoEntryDelay.Size = new System.Drawing.Size(14, 13);
            this.radioButtonStayArmWithNoEntryDelay.TabIndex = 11;
            this.radioButtonStayArmWithNoEntryDelay.UseVisualStyleBackColor = true;
            // 
            // radioButtonDisarm
            // 
            this.radioButtonDisarm.AutoSize = true;
            this.radioButtonDisarm.Location = new System.Drawing.Point(488, 68);
            this.radioButtonDisarm.Name = "radioButtonDisarm";
            this.radioButtonDisarm.Size = new System.Drawing.Size(14, 13);
            this.radioButtonDisarm.TabIndex = 9;
            this.radioButtonDisarm.UseVisualStyleBackColor = true;
            // 
            // radioButtonArmWithNoEntryDelay
            // 
            this.radioButtonArmWithNoEntryDelay.AutoSize = true;
            this.radioButtonArmWithNoEntryDelay.Location = new System.Drawing.Point(13, 68);
            this.radioButtonArmWithNoEntryDelay.Name = "radioButtonArmWithNoEntryDelay";
            this.radioButtonArmWithNoEntryDelay.Size = new System.Drawing.Size(14, 13);
            this.radioButtonArmWithNoEntryDelay.TabIndex = 8;
            this.radioButtonArmWithNoEntryDelay.UseVisualStyleBackColor = true;
            // 
            // radioButtonUserArm
            // 
            this.radioButtonUserArm.AutoSize = true;
            this.radioButtonUserArm.Location = new System.Drawing.Point(13, 43);
            this.radioButtonUserArm.Name = "radioButtonUserArm";
            this.radioButtonUserArm.Size = new System.Drawing.Size(14, 13);
            this.radioButtonUserArm.TabIndex = 5;
            this.radioButtonUserArm.UseVisualStyleBackColor = true;
            // 
            // radioButtonQuickArm
            // 
            this.radioButtonQuickArm.AutoSize = true;
            this.radioButtonQuickArm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonQuickArm.Location = new System.Drawing.Point(249, 19);
            this.radioButtonQuickArm.Name = "radioButtonQuickArm";
            this.radioButtonQuickArm.Size = new System.Drawing.Size(14, 13);
            this.radioButtonQuickArm.TabIndex = 4;
            this.radioButtonQuickArm.UseVisualStyleBackColor = true;
            // 
            // radioButtonNightArm
            // 
            this.radioButtonNightArm.AutoSize = true;
            this.radioButtonNightArm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonNightArm.Location = new System.Drawing.Point(249, 43);
            this.radioButtonNightArm.Name = "radioButtonNightArm";
            this.radioButtonNightArm.Size = new System.Drawing.Size(14, 13);
            this.radioButtonNightArm.TabIndex = 3;
            this.radioButtonNightArm.UseVisualStyleBackColor = true;
            // 
            // radioButtonAwayArm
            // 
            this.radioButtonAwayArm.AutoSize = true;
            this.radioButtonAwayArm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonAwayArm.Location = new System.Drawing.Point(488, 19);
            this.radioButtonAwayArm.Name = "radioButtonAwayArm";
            this.radioButtonAwayArm.Size = new System.Drawing.Size(14, 13);
            this.radioButtonAwayArm.TabIndex = 1;
            this.radioButtonAwayArm.UseVisualStyleBackColor = true;
            // 
            // radioButtonStayArm
            // 
            this.radioButtonStayArm.AutoSize = true;
            this.radioButtonStayArm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonStayArm.Location = new System.Drawing.Point(13, 19);
            this.radioButtonStayArm.Name = "radioButtonStayArm";
            this.radioButtonStayArm.Size = new System.Drawing.Size(14, 13);
            this.radioButtonStayArm.TabIndex = 0;
            this.radioButtonStayArm.UseVisualStyleBackColor = true;
            // 
            // errorProviderPartitionArmDisarm
            // 
            this.errorProviderPartitionArmDisarm.ContainerControl = this;
            // 
            // PartitionOperationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 155);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxAccessCode);
            this.Controls.Add(this.labelAccessCode);
            this.Controls.Add(this.groupBoxOperationMode);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "PartitionOperationForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PartitionOperationFormFormClosing);
            this.Load += new System.EventHandler(this.PartitionOperationFormLoad);
            this.groupBoxOperationMode.ResumeLayout(false);
            this.groupBoxOperationMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPartitionArmDisarm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
