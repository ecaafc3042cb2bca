namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    partial class DalroMexUserEditor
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
            this.DalroMexUserHelpProvider = new System.Windows.Forms.HelpProvider();
            this.DalroMexUserToolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.DalroMexUserErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.DalroMexUserbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.UserConfigurationTab = new System.Windows.Forms.TabPage();
            this.txtUserPinViewbutton = new System.Windows.Forms.Button();
            this.SystemcontactCheckbox = new System.Windows.Forms.CheckBox();
            this.PersonnelNameLabel = new System.Windows.Forms.Label();
            this.PersonnelNameTextbox = new System.Windows.Forms.TextBox();
            this.chbxIsOnetimeUser = new System.Windows.Forms.CheckBox();
            this.chbxIsRemoteAccess = new System.Windows.Forms.CheckBox();
            this.chbxIsDuressCode = new System.Windows.Forms.CheckBox();
            this.chbxIsBellSquack = new System.Windows.Forms.CheckBox();
            this.chbxIsZoneByPass = new System.Windows.Forms.CheckBox();
            this.chbxIsSupervisor = new System.Windows.Forms.CheckBox();
            this.txtUserPIN = new System.Windows.Forms.TextBox();
            this.lbPIN = new System.Windows.Forms.Label();
            this.txtUserIndex = new System.Windows.Forms.TextBox();
            this.lbUserIndex = new System.Windows.Forms.Label();
            this.DalromexUserprofilesTabControl = new System.Windows.Forms.TabControl();
            ((System.ComponentModel.ISupportInitialize)(this.DalroMexUserErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DalroMexUserbindingSource)).BeginInit();
            this.UserConfigurationTab.SuspendLayout();
            this.DalromexUserprofilesTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // DalroMexUserErrorProvider
            // 
            this.DalroMexUserErrorProvider.ContainerControl = this;
            // 
            // UserConfigurationTab
            // 
            this.UserConfigurationTab.Controls.Add(this.txtUserPinViewbutton);
            this.UserConfigurationTab.Controls.Add(this.SystemcontactCheckbox);
            this.UserConfigurationTab.Controls.Add(this.PersonnelNameLabel);
            this.UserConfigurationTab.Controls.Add(this.PersonnelNameTextbox);
            this.UserConfigurationTab.Controls.Add(this.chbxIsOnetimeUser);
            this.UserConfigurationTab.Controls.Add(this.chbxIsRemoteAccess);
            this.UserConfigurationTab.Controls.Add(this.chbxIsDuressCode);
            this.UserConfigurationTab.Controls.Add(this.chbxIsBellSquack);
            this.UserConfigurationTab.Controls.Add(this.chbxIsZoneByPass);
            this.UserConfigurationTab.Controls.Add(this.chbxIsSupervisor);
            this.UserConfigurationTab.Controls.Add(this.txtUserPIN);
            this.UserConfigurationTab.Controls.Add(this.lbPIN);
            this.UserConfigurationTab.Controls.Add(this.txtUserIndex);
            this.UserConfigurationTab.Controls.Add(this.lbUserIndex);
            this.UserConfigurationTab.Location = new System.Drawing.Point(4, 22);
            this.UserConfigurationTab.Name = "UserConfigurationTab";
            this.UserConfigurationTab.Padding = new System.Windows.Forms.Padding(3);
            this.UserConfigurationTab.Size = new System.Drawing.Size(523, 293);
            this.UserConfigurationTab.TabIndex = 1;
            this.UserConfigurationTab.Text = "Configuration";
            this.UserConfigurationTab.UseVisualStyleBackColor = true;
            // 
            // txtUserPinViewbutton
            // 
            this.txtUserPinViewbutton.Location = new System.Drawing.Point(460, 49);
            this.txtUserPinViewbutton.Name = "txtUserPinViewbutton";
            this.txtUserPinViewbutton.Size = new System.Drawing.Size(36, 20);
            this.txtUserPinViewbutton.TabIndex = 4;
            this.txtUserPinViewbutton.UseVisualStyleBackColor = true;
            this.txtUserPinViewbutton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUserPinViewbutton_KeyDown);
            this.txtUserPinViewbutton.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtUserPinViewbutton_KeyUp);
            this.txtUserPinViewbutton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtUserPinViewbutton_MouseDown);
            this.txtUserPinViewbutton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtUserPinViewbutton_MouseUp);
            // 
            // SystemcontactCheckbox
            // 
            this.SystemcontactCheckbox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SystemcontactCheckbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SystemcontactCheckbox.Location = new System.Drawing.Point(35, 247);
            this.SystemcontactCheckbox.Name = "SystemcontactCheckbox";
            this.SystemcontactCheckbox.Size = new System.Drawing.Size(130, 20);
            this.SystemcontactCheckbox.TabIndex = 13;
            this.SystemcontactCheckbox.Text = "IsSystemContact";
            this.SystemcontactCheckbox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SystemcontactCheckbox.UseVisualStyleBackColor = true;
            // 
            // PersonnelNameLabel
            // 
            this.PersonnelNameLabel.AutoSize = true;
            this.PersonnelNameLabel.Location = new System.Drawing.Point(44, 78);
            this.PersonnelNameLabel.Name = "PersonnelNameLabel";
            this.PersonnelNameLabel.Size = new System.Drawing.Size(85, 13);
            this.PersonnelNameLabel.TabIndex = 5;
            this.PersonnelNameLabel.Text = "Personnel Name";
            // 
            // PersonnelNameTextbox
            // 
            this.PersonnelNameTextbox.Location = new System.Drawing.Point(151, 75);
            this.PersonnelNameTextbox.Name = "PersonnelNameTextbox";
            this.PersonnelNameTextbox.Size = new System.Drawing.Size(304, 20);
            this.PersonnelNameTextbox.TabIndex = 6;
            // 
            // chbxIsOnetimeUser
            // 
            this.chbxIsOnetimeUser.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsOnetimeUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxIsOnetimeUser.Location = new System.Drawing.Point(49, 221);
            this.chbxIsOnetimeUser.Name = "chbxIsOnetimeUser";
            this.chbxIsOnetimeUser.Size = new System.Drawing.Size(116, 20);
            this.chbxIsOnetimeUser.TabIndex = 12;
            this.chbxIsOnetimeUser.Text = "IsOnetimeUse";
            this.chbxIsOnetimeUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsOnetimeUser.UseVisualStyleBackColor = true;
            // 
            // chbxIsRemoteAccess
            // 
            this.chbxIsRemoteAccess.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsRemoteAccess.Checked = true;
            this.chbxIsRemoteAccess.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxIsRemoteAccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxIsRemoteAccess.Location = new System.Drawing.Point(35, 197);
            this.chbxIsRemoteAccess.Name = "chbxIsRemoteAccess";
            this.chbxIsRemoteAccess.Size = new System.Drawing.Size(130, 20);
            this.chbxIsRemoteAccess.TabIndex = 11;
            this.chbxIsRemoteAccess.Text = "IsRemoteAccess";
            this.chbxIsRemoteAccess.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsRemoteAccess.UseVisualStyleBackColor = true;
            // 
            // chbxIsDuressCode
            // 
            this.chbxIsDuressCode.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsDuressCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxIsDuressCode.Location = new System.Drawing.Point(52, 173);
            this.chbxIsDuressCode.Name = "chbxIsDuressCode";
            this.chbxIsDuressCode.Size = new System.Drawing.Size(113, 20);
            this.chbxIsDuressCode.TabIndex = 20;
            this.chbxIsDuressCode.Text = "IsDuressCode";
            this.chbxIsDuressCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsDuressCode.UseVisualStyleBackColor = true;
            // 
            // chbxIsBellSquack
            // 
            this.chbxIsBellSquack.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsBellSquack.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxIsBellSquack.Location = new System.Drawing.Point(49, 149);
            this.chbxIsBellSquack.Name = "chbxIsBellSquack";
            this.chbxIsBellSquack.Size = new System.Drawing.Size(116, 20);
            this.chbxIsBellSquack.TabIndex = 9;
            this.chbxIsBellSquack.Text = "IsBellSquawk";
            this.chbxIsBellSquack.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsBellSquack.UseVisualStyleBackColor = true;
            // 
            // chbxIsZoneByPass
            // 
            this.chbxIsZoneByPass.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsZoneByPass.Checked = true;
            this.chbxIsZoneByPass.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxIsZoneByPass.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxIsZoneByPass.Location = new System.Drawing.Point(50, 125);
            this.chbxIsZoneByPass.Name = "chbxIsZoneByPass";
            this.chbxIsZoneByPass.Size = new System.Drawing.Size(115, 20);
            this.chbxIsZoneByPass.TabIndex = 8;
            this.chbxIsZoneByPass.Text = "IsZoneByPass";
            this.chbxIsZoneByPass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsZoneByPass.UseVisualStyleBackColor = true;
            // 
            // chbxIsSupervisor
            // 
            this.chbxIsSupervisor.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsSupervisor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chbxIsSupervisor.Location = new System.Drawing.Point(63, 103);
            this.chbxIsSupervisor.Name = "chbxIsSupervisor";
            this.chbxIsSupervisor.Size = new System.Drawing.Size(102, 20);
            this.chbxIsSupervisor.TabIndex = 7;
            this.chbxIsSupervisor.Text = "IsSupervisor";
            this.chbxIsSupervisor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chbxIsSupervisor.UseVisualStyleBackColor = true;
            // 
            // txtUserPIN
            // 
            this.txtUserPIN.Location = new System.Drawing.Point(151, 49);
            this.txtUserPIN.Name = "txtUserPIN";
            this.txtUserPIN.Size = new System.Drawing.Size(304, 20);
            this.txtUserPIN.TabIndex = 3;
            this.txtUserPIN.UseSystemPasswordChar = true;
            this.txtUserPIN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUserPIN_KeyPress);
            // 
            // lbPIN
            // 
            this.lbPIN.AutoSize = true;
            this.lbPIN.Location = new System.Drawing.Point(72, 49);
            this.lbPIN.Name = "lbPIN";
            this.lbPIN.Size = new System.Drawing.Size(57, 13);
            this.lbPIN.TabIndex = 2;
            this.lbPIN.Text = "User Code";
            // 
            // txtUserIndex
            // 
            this.txtUserIndex.Location = new System.Drawing.Point(151, 19);
            this.txtUserIndex.Name = "txtUserIndex";
            this.txtUserIndex.ReadOnly = true;
            this.txtUserIndex.Size = new System.Drawing.Size(304, 20);
            this.txtUserIndex.TabIndex = 1;
            // 
            // lbUserIndex
            // 
            this.lbUserIndex.AutoSize = true;
            this.lbUserIndex.Location = new System.Drawing.Point(71, 19);
            this.lbUserIndex.Name = "lbUserIndex";
            this.lbUserIndex.Size = new System.Drawing.Size(58, 13);
            this.lbUserIndex.TabIndex = 0;
            this.lbUserIndex.Text = "User Index";
            // 
            // DalromexUserprofilesTabControl
            // 
            this.DalromexUserprofilesTabControl.Controls.Add(this.UserConfigurationTab);
            this.DalromexUserprofilesTabControl.Location = new System.Drawing.Point(10, 19);
            this.DalromexUserprofilesTabControl.Name = "DalromexUserprofilesTabControl";
            this.DalromexUserprofilesTabControl.SelectedIndex = 0;
            this.DalromexUserprofilesTabControl.Size = new System.Drawing.Size(531, 319);
            this.DalromexUserprofilesTabControl.TabIndex = 6;
            // 
            // DalroMexUserEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DalromexUserprofilesTabControl);
            this.Name = "DalroMexUserEditor";
            this.Size = new System.Drawing.Size(541, 341);
            this.Load += new System.EventHandler(this.DalroMexUserEditorLoad);
            ((System.ComponentModel.ISupportInitialize)(this.DalroMexUserErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DalroMexUserbindingSource)).EndInit();
            this.UserConfigurationTab.ResumeLayout(false);
            this.UserConfigurationTab.PerformLayout();
            this.DalromexUserprofilesTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.HelpProvider DalroMexUserHelpProvider;
        private System.Windows.Forms.ToolTip DalroMexUserToolTipProvider;
        private System.Windows.Forms.ErrorProvider DalroMexUserErrorProvider;
        private System.Windows.Forms.TabControl DalromexUserprofilesTabControl;
        private System.Windows.Forms.TabPage UserConfigurationTab;
        private System.Windows.Forms.BindingSource DalroMexUserbindingSource;
        private System.Windows.Forms.TextBox txtUserPIN;
        private System.Windows.Forms.Label lbPIN;
        private System.Windows.Forms.TextBox txtUserIndex;
        private System.Windows.Forms.Label lbUserIndex;
        private System.Windows.Forms.CheckBox chbxIsOnetimeUser;
        private System.Windows.Forms.CheckBox chbxIsRemoteAccess;
        private System.Windows.Forms.CheckBox chbxIsDuressCode;
        private System.Windows.Forms.CheckBox chbxIsBellSquack;
        private System.Windows.Forms.CheckBox chbxIsZoneByPass;
        private System.Windows.Forms.CheckBox chbxIsSupervisor;
        private System.Windows.Forms.TextBox PersonnelNameTextbox;
        private System.Windows.Forms.CheckBox SystemcontactCheckbox;
        private System.Windows.Forms.Label PersonnelNameLabel;
        private System.Windows.Forms.Button txtUserPinViewbutton;
    }
}
