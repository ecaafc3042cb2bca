/*
 * Edits a CCureAlarmFilter in a WinForms control. Assigning DataObject casts the object and fills
 * the fields, the host's Saving call copies the fields back, and Load adds the filter-capable
 * device names to the type list. Fields are filled only when DataObject is set to a filter; any
 * other object leaves whatever the controls showed before. Saved and Canceled take no action.
 */
using System;
using System.Windows.Forms;
using BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects;
using BRAVEBEX.Enterprise.Common.AlarmFWCommonUILibrary;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Client.AlarmFWCCureClient
{
    /// <summary>
    /// The editor in which users view and modify a C-CURE alarm filter: name, description, enabled,
    /// filter type and where matched alarms go (journal, activity viewer). The alarms and devices of
    /// a filter are assigned in the alarm-filter add-in (066), not here.
    /// </summary>
    public class AlarmFilterEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        /// <summary>
        /// Set only through DataObject; stays null if the assigned object is not a CCureAlarmFilter.
        /// </summary>
        private CCureAlarmFilter alarmFilterObject;

        public AlarmFilterEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The editor shows name, description and enabled itself, so the window's default fields
        /// are off.
        /// </summary>
        public ClientComponentFormBehavior Behavior =>
            new ClientComponentFormBehavior()
            {
                ShowDefaultControls = false,
                Sizable = false
            };

        /// <summary>
        /// The filter edited. Setting it fills the fields from the filter.
        /// </summary>
        public IDataServiceObject DataObject
        {
            // This returns the cast field, so it reads null after a non-filter object has been
            // assigned.
            get { return alarmFilterObject; }
            set
            {
                // The as cast gives null for any other type. InitializeControls then returns
                // without touching the fields.
                alarmFilterObject = value as CCureAlarmFilter;
                InitializeControls();
            }
        }

        /// <summary>
        /// Copies the fields into the filter before it is saved.
        /// </summary>
        public void Saving(object sender, SaveObjectEventArgs args)
        {
            // Nothing is written when no filter was assigned, so the object being saved is left
            // unchanged.
            if (alarmFilterObject == null)
            {
                return;
            }
            alarmFilterObject.Name = txtName.Text;
            alarmFilterObject.Description = txtDescription.Text;
            alarmFilterObject.Enabled = chkEnabled.Checked;
            // The combo box text is stored as is, so a typed value that is not in the list is
            // kept.
            alarmFilterObject.FilterType = cmbFilterType.Text;
            // Same pairing as the alarm-filter add-in (066): the journal box is SendToDB and the
            // activity viewer box is SendToJournal.
            alarmFilterObject.SendToDB = chkSendToJournal.Checked;
            alarmFilterObject.SendToJournal = chkSendToActivityViewer.Checked;
        }

        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }

        public void Canceled(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// Fills the fields from the filter; a new filter has no FilterType yet, so it is read
        /// through the indexer rather than the property.
        /// </summary>
        private void InitializeControls()
        {
            if (alarmFilterObject == null)
            {
                return;
            }
            txtName.Text = alarmFilterObject.Name;
            txtDescription.Text = alarmFilterObject.Description;
            chkEnabled.Checked = alarmFilterObject.Enabled;
            object filterType = alarmFilterObject["FilterType"];
            // A null type shows as empty text rather than throwing on ToString.
            cmbFilterType.Text = filterType == null ? string.Empty : filterType.ToString();
            // These boxes are read back with the same crossed pairing used in Saving, so a filter
            // that is saved and reopened shows the same boxes ticked.
            chkSendToJournal.Checked = alarmFilterObject.SendToDB;
            chkSendToActivityViewer.Checked = alarmFilterObject.SendToJournal;
        }

        /// <summary>
        /// Offers the device types that support alarm filtering (found in the client's folder, as
        /// the alarm-filter add-in does); the filter's own type stays as it was.
        /// </summary>
        private void AlarmFilterEditor_Load(object sender, EventArgs e)
        {
            try
            {
                // The text is captured and set again afterwards, so the type filled in from
                // DataObject still shows once the list is filled.
                string current = cmbFilterType.Text;
                foreach (AlarmSupportedDevice device in new Common.AlarmFWCommonUILibrary.Common().GetDevices(AppDomain.CurrentDomain.BaseDirectory))
                {
                    // The Contains check stops a name from appearing twice when two devices report
                    // the same name.
                    if (!cmbFilterType.Items.Contains(device.Name))
                    {
                        cmbFilterType.Items.Add(device.Name);
                    }
                }
                cmbFilterType.Text = current;
            }
            catch (Exception ex)
            {
                // If reading the devices fails, the list is only left shorter; the editor still
                // opens showing the current type.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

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
        /// This container owns the tooltip provider, and Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.Label lblFilterType;
        private System.Windows.Forms.ComboBox cmbFilterType;
        private System.Windows.Forms.CheckBox chkSendToJournal;
        private System.Windows.Forms.CheckBox chkSendToActivityViewer;
        private System.Windows.Forms.ToolTip AlarmFilterToolTipProvider;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.lblFilterType = new System.Windows.Forms.Label();
            this.cmbFilterType = new System.Windows.Forms.ComboBox();
            this.chkSendToJournal = new System.Windows.Forms.CheckBox();
            this.chkSendToActivityViewer = new System.Windows.Forms.CheckBox();
            this.AlarmFilterToolTipProvider = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.txtName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblDescription, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtDescription, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.chkEnabled, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblFilterType, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbFilterType, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.chkSendToJournal, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.chkSendToActivityViewer, 1, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(440, 196);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName.Name = "lblName";
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtName.MaxLength = 100;
            this.txtName.Name = "txtName";
            this.txtName.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description:";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDescription
            // 
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.TabIndex = 3;
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.TabIndex = 4;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            // 
            // lblFilterType
            // 
            this.lblFilterType.AutoSize = true;
            this.lblFilterType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFilterType.Name = "lblFilterType";
            this.lblFilterType.TabIndex = 5;
            this.lblFilterType.Text = "Filter type:";
            this.lblFilterType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbFilterType
            // 
            this.cmbFilterType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbFilterType.FormattingEnabled = true;
            this.cmbFilterType.Name = "cmbFilterType";
            this.cmbFilterType.TabIndex = 6;
            // 
            // chkSendToJournal
            // 
            this.chkSendToJournal.AutoSize = true;
            this.chkSendToJournal.Name = "chkSendToJournal";
            this.chkSendToJournal.TabIndex = 7;
            this.chkSendToJournal.Text = "Send to journal";
            this.chkSendToJournal.UseVisualStyleBackColor = true;
            // 
            // chkSendToActivityViewer
            // 
            this.chkSendToActivityViewer.AutoSize = true;
            this.chkSendToActivityViewer.Name = "chkSendToActivityViewer";
            this.chkSendToActivityViewer.TabIndex = 8;
            this.chkSendToActivityViewer.Text = "Send to activity viewer";
            this.chkSendToActivityViewer.UseVisualStyleBackColor = true;
            // 
            // AlarmFilterToolTipProvider
            // 
            this.AlarmFilterToolTipProvider.SetToolTip(this.cmbFilterType, "The device type whose alarms this filter covers");
            this.AlarmFilterToolTipProvider.SetToolTip(this.chkSendToJournal, "Matched alarms are written to the journal");
            this.AlarmFilterToolTipProvider.SetToolTip(this.chkSendToActivityViewer, "Matched alarms are shown in the activity viewer");
            // 
            // AlarmFilterEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "AlarmFilterEditor";
            this.Size = new System.Drawing.Size(440, 196);
            this.Load += new System.EventHandler(this.AlarmFilterEditor_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
