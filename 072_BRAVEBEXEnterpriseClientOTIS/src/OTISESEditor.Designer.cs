#pragma warning disable 1591

namespace BRAVEBEX.Enterprise.Client.OTIS
{
    partial class OTISESEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OTISESEditor));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabES = new System.Windows.Forms.TabControl();
            this.tabGeneralPage = new System.Windows.Forms.TabPage();
            this.OTISESbindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.iptxtPrimaryIP = new iptb.IPTextBox();
            this.lblSubNetMask = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.iptxtBackup = new iptb.IPTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.cmbDeviceType = new System.Windows.Forms.ComboBox();
            this.lblGroupID = new System.Windows.Forms.Label();
            this.tabLandingPage = new System.Windows.Forms.TabPage();
            this.dataGridViewFloorMapping = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView();
            this.grdClmnLandingIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grdClmnLandingName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabTriggerPage = new System.Windows.Forms.TabPage();
            this.groupBoxTriggers = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox();
            this.tabStatusPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.txtOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblMasterIPAddress = new System.Windows.Forms.Label();
            this.txtBackupOnlineStatus = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox();
            this.lblOnlineStatus = new System.Windows.Forms.Label();
            this.tabOverride = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.selectionControlPersonal = new LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl();
            this.lblEG = new System.Windows.Forms.Label();
            this.OTISESerrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.OTISEStoolTip = new System.Windows.Forms.ToolTip(this.components);
            this.OTISEShelpProvider = new System.Windows.Forms.HelpProvider();
            this.tabES.SuspendLayout();
            this.tabGeneralPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OTISESbindingSource)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.tabLandingPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFloorMapping)).BeginInit();
            this.tabTriggerPage.SuspendLayout();
            this.tabStatusPage.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tabOverride.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OTISESerrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tabES
            // 
            this.tabES.Controls.Add(this.tabGeneralPage);
            this.tabES.Controls.Add(this.tabLandingPage);
            this.tabES.Controls.Add(this.tabTriggerPage);
            this.tabES.Controls.Add(this.tabStatusPage);
            this.tabES.Controls.Add(this.tabOverride);
            resources.ApplyResources(this.tabES, "tabES");
            this.tabES.Name = "tabES";
            this.tabES.SelectedIndex = 0;
            this.OTISEShelpProvider.SetShowHelp(this.tabES, ((bool)(resources.GetObject("tabES.ShowHelp"))));
            // 
            // tabGeneralPage
            // 
            this.tabGeneralPage.Controls.Add(this.groupBox2);
            this.tabGeneralPage.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.tabGeneralPage, "tabGeneralPage");
            this.tabGeneralPage.Name = "tabGeneralPage";
            this.OTISEShelpProvider.SetShowHelp(this.tabGeneralPage, ((bool)(resources.GetObject("tabGeneralPage.ShowHelp"))));
            this.tabGeneralPage.UseVisualStyleBackColor = true;
            // 
            // OTISESbindingSource
            // 
            this.OTISESbindingSource.DataSource = typeof(BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects.OTISCCUREES);
            this.OTISESbindingSource.Filter = "ObjectKey=\'\'";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.OTISEShelpProvider.SetShowHelp(this.groupBox2, ((bool)(resources.GetObject("groupBox2.ShowHelp"))));
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.iptxtPrimaryIP, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.lblSubNetMask, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.iptxtBackup, 1, 1);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.OTISEShelpProvider.SetShowHelp(this.tableLayoutPanel5, ((bool)(resources.GetObject("tableLayoutPanel5.ShowHelp"))));
            // 
            // iptxtPrimaryIP
            // 
            resources.ApplyResources(this.iptxtPrimaryIP, "iptxtPrimaryIP");
            this.iptxtPrimaryIP.Name = "iptxtPrimaryIP";
            this.iptxtPrimaryIP.ToolTipText = "";
            // 
            // lblSubNetMask
            // 
            resources.ApplyResources(this.lblSubNetMask, "lblSubNetMask");
            this.lblSubNetMask.Name = "lblSubNetMask";
            this.OTISEShelpProvider.SetShowHelp(this.lblSubNetMask, ((bool)(resources.GetObject("lblSubNetMask.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.OTISEShelpProvider.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // iptxtBackup
            // 
            resources.ApplyResources(this.iptxtBackup, "iptxtBackup");
            this.iptxtBackup.Name = "iptxtBackup";
            this.iptxtBackup.ToolTipText = "";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel8);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.OTISEShelpProvider.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel8
            // 
            resources.ApplyResources(this.tableLayoutPanel8, "tableLayoutPanel8");
            this.tableLayoutPanel8.Controls.Add(this.cmbDeviceType, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.lblGroupID, 0, 0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.OTISEShelpProvider.SetShowHelp(this.tableLayoutPanel8, ((bool)(resources.GetObject("tableLayoutPanel8.ShowHelp"))));
            // 
            // cmbDeviceType
            // 
            resources.ApplyResources(this.cmbDeviceType, "cmbDeviceType");
            this.cmbDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDeviceType.FormattingEnabled = true;
            this.cmbDeviceType.Name = "cmbDeviceType";
            this.OTISEShelpProvider.SetShowHelp(this.cmbDeviceType, ((bool)(resources.GetObject("cmbDeviceType.ShowHelp"))));
            this.cmbDeviceType.SelectedIndexChanged += new System.EventHandler(this.cmbDeviceType_SelectedIndexChanged);
            // 
            // lblGroupID
            // 
            resources.ApplyResources(this.lblGroupID, "lblGroupID");
            this.lblGroupID.Name = "lblGroupID";
            this.OTISEShelpProvider.SetShowHelp(this.lblGroupID, ((bool)(resources.GetObject("lblGroupID.ShowHelp"))));
            // 
            // tabLandingPage
            // 
            this.tabLandingPage.Controls.Add(this.dataGridViewFloorMapping);
            resources.ApplyResources(this.tabLandingPage, "tabLandingPage");
            this.tabLandingPage.Name = "tabLandingPage";
            this.OTISEShelpProvider.SetShowHelp(this.tabLandingPage, ((bool)(resources.GetObject("tabLandingPage.ShowHelp"))));
            this.tabLandingPage.UseVisualStyleBackColor = true;
            // 
            // dataGridViewFloorMapping
            // 
            this.dataGridViewFloorMapping.AllowUserToAddRows = false;
            this.dataGridViewFloorMapping.AllowUserToCleanCell = false;
            this.dataGridViewFloorMapping.AllowUserToDeleteRows = false;
            this.dataGridViewFloorMapping.AllowUserToResizeColumns = false;
            this.dataGridViewFloorMapping.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewFloorMapping.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewFloorMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewFloorMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.grdClmnLandingIndex,
            this.grdClmnLandingName});
            this.dataGridViewFloorMapping.ControlChanged = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewFloorMapping.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewFloorMapping, "dataGridViewFloorMapping");
            this.dataGridViewFloorMapping.Name = "dataGridViewFloorMapping";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewFloorMapping.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.OTISEShelpProvider.SetShowHelp(this.dataGridViewFloorMapping, ((bool)(resources.GetObject("dataGridViewFloorMapping.ShowHelp"))));
            // 
            // grdClmnLandingIndex
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdClmnLandingIndex.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.grdClmnLandingIndex, "grdClmnLandingIndex");
            this.grdClmnLandingIndex.MaxInputLength = 40;
            this.grdClmnLandingIndex.Name = "grdClmnLandingIndex";
            this.grdClmnLandingIndex.ReadOnly = true;
            this.grdClmnLandingIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // grdClmnLandingName
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.Format = "N0";
            dataGridViewCellStyle6.NullValue = null;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdClmnLandingName.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.grdClmnLandingName, "grdClmnLandingName");
            this.grdClmnLandingName.MaxInputLength = 40;
            this.grdClmnLandingName.Name = "grdClmnLandingName";
            this.grdClmnLandingName.ReadOnly = true;
            this.grdClmnLandingName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabTriggerPage
            // 
            this.tabTriggerPage.Controls.Add(this.groupBoxTriggers);
            resources.ApplyResources(this.tabTriggerPage, "tabTriggerPage");
            this.tabTriggerPage.Name = "tabTriggerPage";
            this.OTISEShelpProvider.SetShowHelp(this.tabTriggerPage, ((bool)(resources.GetObject("tabTriggerPage.ShowHelp"))));
            this.tabTriggerPage.UseVisualStyleBackColor = true;
            // 
            // groupBoxTriggers
            // 
            this.groupBoxTriggers.ExtValue = ((long)(0));
            resources.ApplyResources(this.groupBoxTriggers, "groupBoxTriggers");
            this.groupBoxTriggers.Name = "groupBoxTriggers";
            this.OTISEShelpProvider.SetShowHelp(this.groupBoxTriggers, ((bool)(resources.GetObject("groupBoxTriggers.ShowHelp"))));
            this.groupBoxTriggers.TabStop = false;
            // 
            // tabStatusPage
            // 
            this.tabStatusPage.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.tabStatusPage, "tabStatusPage");
            this.tabStatusPage.Name = "tabStatusPage";
            this.OTISEShelpProvider.SetShowHelp(this.tabStatusPage, ((bool)(resources.GetObject("tabStatusPage.ShowHelp"))));
            this.tabStatusPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.txtOnlineStatus, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.lblMasterIPAddress, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.txtBackupOnlineStatus, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.lblOnlineStatus, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.OTISEShelpProvider.SetShowHelp(this.tableLayoutPanel4, ((bool)(resources.GetObject("tableLayoutPanel4.ShowHelp"))));
            // 
            // txtOnlineStatus
            // 
            resources.ApplyResources(this.txtOnlineStatus, "txtOnlineStatus");
            this.txtOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.OTISESbindingSource, "CommunicationStatus", true));
            this.txtOnlineStatus.Name = "txtOnlineStatus";
            this.OTISEShelpProvider.SetShowHelp(this.txtOnlineStatus, ((bool)(resources.GetObject("txtOnlineStatus.ShowHelp"))));
            // 
            // lblMasterIPAddress
            // 
            resources.ApplyResources(this.lblMasterIPAddress, "lblMasterIPAddress");
            this.lblMasterIPAddress.Name = "lblMasterIPAddress";
            this.OTISEShelpProvider.SetShowHelp(this.lblMasterIPAddress, ((bool)(resources.GetObject("lblMasterIPAddress.ShowHelp"))));
            // 
            // txtBackupOnlineStatus
            // 
            resources.ApplyResources(this.txtBackupOnlineStatus, "txtBackupOnlineStatus");
            this.txtBackupOnlineStatus.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.OTISESbindingSource, "BackupCommunicationStatus", true));
            this.txtBackupOnlineStatus.Name = "txtBackupOnlineStatus";
            this.OTISEShelpProvider.SetShowHelp(this.txtBackupOnlineStatus, ((bool)(resources.GetObject("txtBackupOnlineStatus.ShowHelp"))));
            // 
            // lblOnlineStatus
            // 
            resources.ApplyResources(this.lblOnlineStatus, "lblOnlineStatus");
            this.lblOnlineStatus.Name = "lblOnlineStatus";
            this.OTISEShelpProvider.SetShowHelp(this.lblOnlineStatus, ((bool)(resources.GetObject("lblOnlineStatus.ShowHelp"))));
            // 
            // tabOverride
            // 
            this.tabOverride.Controls.Add(this.tableLayoutPanel7);
            resources.ApplyResources(this.tabOverride, "tabOverride");
            this.tabOverride.Name = "tabOverride";
            this.tabOverride.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel7
            // 
            resources.ApplyResources(this.tableLayoutPanel7, "tableLayoutPanel7");
            this.tableLayoutPanel7.Controls.Add(this.selectionControlPersonal, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.lblEG, 0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.OTISEShelpProvider.SetShowHelp(this.tableLayoutPanel7, ((bool)(resources.GetObject("tableLayoutPanel7.ShowHelp"))));
            // 
            // selectionControlPersonal
            // 
            resources.ApplyResources(this.selectionControlPersonal, "selectionControlPersonal");
            this.selectionControlPersonal.ClientComp = null;
            this.selectionControlPersonal.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.OTISESbindingSource, "ExemptionGroupName", true));
            this.selectionControlPersonal.DisableNewOption = false;
            this.selectionControlPersonal.EnableGroupToolbar = true;
            this.selectionControlPersonal.GlobalOnlyOverride = false;
            this.selectionControlPersonal.GroupsEnabled = false;
            this.selectionControlPersonal.Info = null;
            this.selectionControlPersonal.Name = "selectionControlPersonal";
            this.selectionControlPersonal.ObjectCountThreshold = 2500;
            this.selectionControlPersonal.ObjectsEnabled = true;
            this.selectionControlPersonal.ReadOnly = false;
            this.selectionControlPersonal.SelectionColumns = null;
            this.OTISEShelpProvider.SetShowHelp(this.selectionControlPersonal, ((bool)(resources.GetObject("selectionControlPersonal.ShowHelp"))));
            this.selectionControlPersonal.StaticDisplayList = null;
            this.selectionControlPersonal.ValidPropertyList = new string[0];
            this.selectionControlPersonal.WhereClause = "Template=0";
            // 
            // lblEG
            // 
            resources.ApplyResources(this.lblEG, "lblEG");
            this.lblEG.Name = "lblEG";
            this.OTISEShelpProvider.SetShowHelp(this.lblEG, ((bool)(resources.GetObject("lblEG.ShowHelp"))));
            // 
            // OTISESerrorProvider
            // 
            this.OTISESerrorProvider.ContainerControl = this;
            // 
            // OTISESEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabES);
            this.Name = "OTISESEditor";
            this.OTISEShelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.OTISESEditor_Load);
            this.tabES.ResumeLayout(false);
            this.tabGeneralPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OTISESbindingSource)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tabLandingPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewFloorMapping)).EndInit();
            this.tabTriggerPage.ResumeLayout(false);
            this.tabStatusPage.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tabOverride.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OTISESerrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        private System.Windows.Forms.TabControl tabES;
        private System.Windows.Forms.TabPage tabGeneralPage;
        private System.Windows.Forms.TabPage tabTriggerPage;
        private System.Windows.Forms.TabPage tabStatusPage;
        private System.Windows.Forms.Label lblOnlineStatus;
        private System.Windows.Forms.BindingSource OTISESbindingSource;
        private System.Windows.Forms.ErrorProvider OTISESerrorProvider;
        private System.Windows.Forms.ToolTip OTISEStoolTip;
        private System.Windows.Forms.HelpProvider OTISEShelpProvider;
        private System.Windows.Forms.TabPage tabLandingPage;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridView dataGridViewFloorMapping;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtBackupOnlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox txtOnlineStatus;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.GroupBox groupBoxTriggers;
        private System.Windows.Forms.Label lblMasterIPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn grdClmnLandingIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn grdClmnLandingName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TabPage tabOverride;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl selectionControlPersonal;
        private System.Windows.Forms.Label lblEG;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.ComboBox cmbDeviceType;
        private System.Windows.Forms.Label lblGroupID;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label lblSubNetMask;
        private System.Windows.Forms.Label label1;
        private iptb.IPTextBox iptxtPrimaryIP;
        private iptb.IPTextBox iptxtBackup;
    }
}
#pragma warning restore 1591
